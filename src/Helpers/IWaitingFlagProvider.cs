namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Provides the flags that a <see cref="TimeoutHelper"/> waits on.
    /// </summary>
    public interface IWaitingFlagProvider
    {
        /// <summary>Gets or sets a value indicating whether progress was made since the last check.</summary>
        bool ProgressFlag { get; set; }

        /// <summary>Gets a value indicating whether the waiting is finished.</summary>
        bool WaitingFinishedFlag { get; }

        /// <summary>Called when the waiting timed out.</summary>
        void TimeoutAction();
    }
}
