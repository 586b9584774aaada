// Stand-in for the host's exception logger (torneTec.ExceptionLogger): writes the exception to standard error.
using System;

namespace torneTec.ExceptionLogger
{
    public interface IExceptionLogger
    {
        void Error(Exception exception);
    }

    public static class ExceptionLogFactory
    {
        public static IExceptionLogger CreateLogger(string name) => new ConsoleExceptionLogger(name);
    }

    public static class UnexpectedExceptionLogFactory
    {
        public static IExceptionLogger CreateLogger(string name) => new ConsoleExceptionLogger(name);
    }

    internal sealed class ConsoleExceptionLogger : IExceptionLogger
    {
        private readonly string name;

        public ConsoleExceptionLogger(string name)
        {
            this.name = name;
        }

        public void Error(Exception exception)
        {
            try
            {
                Console.Error.WriteLine("[{0}] {1}", name, exception);
            }
            catch (ObjectDisposedException)
            {
                // standard error is closed when finalizers log at process exit
            }
        }
    }
}
