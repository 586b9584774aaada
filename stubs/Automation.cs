// Stand-in for the host's automation framework (torneTec.Common.Automation): STAInvoker marshals automation
// calls to the host's single-threaded apartment thread, AutomationFlag marks a call as made by automation.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>Runs calls on the host's STA thread; a caller on another thread waits for the result.</summary>
    public class STAInvoker
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly Thread StaThread = StartStaThread();

        public delegate TResult STACallWrapper<TResult>();

        public delegate TResult STACallWrapper<TResult, TArgument>(TArgument argument);

        public delegate void STACallWrapperVoid();

        public delegate void STACallWrapperVoid<TArgument>(TArgument argument);

        /// <summary>Gets whether the caller is not on the STA thread.</summary>
        public bool InvokeRequired => Thread.CurrentThread != StaThread;

        public TResult Call<TResult>(STACallWrapper<TResult> call) => Invoke(() => call());

        public TResult Call<TResult, TArgument>(STACallWrapper<TResult, TArgument> call, TArgument argument) => Invoke(() => call(argument));

        public void Call(STACallWrapperVoid call) => Invoke(() => { call(); return 0; });

        public void Call<TArgument>(STACallWrapperVoid<TArgument> call, TArgument argument) => Invoke(() => { call(argument); return 0; });

        private static TResult Invoke<TResult>(Func<TResult> call)
        {
            if (Thread.CurrentThread == StaThread)
            {
                return call();
            }

            TResult result = default(TResult);
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Queue.Add(() =>
                {
                    try
                    {
                        result = call();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            error?.Throw();
            return result;
        }

        private static Thread StartStaThread()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in Queue.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true, Name = "Host STA" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }
    }

    /// <summary>Marks the calls made within its scope as automation calls (or as not, for false).</summary>
    public sealed class AutomationFlag : IDisposable
    {
        private static readonly Stack<bool> Flags = new Stack<bool>();

        public AutomationFlag(bool isAutomated = true)
        {
            lock (Flags)
            {
                Flags.Push(isAutomated);
            }
        }

        public static bool IsAutomated
        {
            get
            {
                lock (Flags)
                {
                    return Flags.Count > 0 && Flags.Peek();
                }
            }
        }

        public void Dispose()
        {
            lock (Flags)
            {
                Flags.Pop();
            }
        }
    }
}

namespace torneTec.Common.ManagedResources
{
    /// <summary>The host's common texts.</summary>
    public static class Resource
    {
        public static string Invalidobject => "The object is no longer valid.";
    }
}
