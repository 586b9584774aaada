/*
 * Polls a waiting-flag provider until it reports finished or a counter reaches TimeoutTime, then
 * calls TimeoutAction if it is still not finished. Each idle round adds WaitingTime to the counter
 * and blocks that many milliseconds. A progress report clears the flag and resets the counter to
 * zero.
 */
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using System.Threading;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    public class TimeoutHelper
    {
        const int DefaultWaitingTime = 5;

        int timeoutTime;
        IWaitingFlagProvider waitingFlagProvider;
        int waitingTime;

        public TimeoutHelper(IWaitingFlagProvider waitingFlagProvider)
        {
            this.waitingFlagProvider = waitingFlagProvider;
            this.timeoutTime = new CmnDSConfigurationAdapter().DefaultToolAutomationDiagComTimeout;
            this.waitingTime = DefaultWaitingTime;
        }

        public TimeoutHelper(IWaitingFlagProvider waitingFlagProvider, int timeoutTime, int waitingTime)
        {
            this.waitingFlagProvider = waitingFlagProvider;
            this.timeoutTime = timeoutTime;
            this.waitingTime = waitingTime;
        }

        public int TimeoutTime
        {
            get { return timeoutTime; }
            set { timeoutTime = value; }
        }

        public IWaitingFlagProvider WaitingFlagProvider
        {
            get { return waitingFlagProvider; }
            set { waitingFlagProvider = value; }
        }

        public int WaitingTime
        {
            get { return waitingTime; }
            set { waitingTime = value; }
        }

        /// <summary>
        /// With TimeoutTime 20 and WaitingTime 5, four idle rounds of 5 ms end the wait. Every
        /// progress flag restarts the count without sleeping, so steady progress can keep the wait
        /// going indefinitely.
        /// </summary>
        public void WaitUntilTimemout()
        {
            int timeoutCounter = 0;
            while (!waitingFlagProvider.WaitingFinishedFlag && timeoutCounter < timeoutTime)
            {
                if (waitingFlagProvider.ProgressFlag)
                {
                    waitingFlagProvider.ProgressFlag = false;
                    timeoutCounter = 0;
                }
                else
                {
                    timeoutCounter += waitingTime;
                    // Joining the current thread with a timeout never succeeds early, so this
                    // simply blocks for WaitingTime milliseconds.
                    Thread.CurrentThread.Join(waitingTime);
                }
            }
            if (!waitingFlagProvider.WaitingFinishedFlag)
            {
                waitingFlagProvider.TimeoutAction();
            }
        }
    }
}
