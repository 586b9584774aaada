namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// Tells whether the current call comes from within the extension.
    /// </summary>
    public interface IInnerCall
    {
        /// <summary>
        /// Gets a value indicating whether the extension is disposing its objects.
        /// </summary>
        bool IsDisposingCall { get; }

        /// <summary>
        /// Gets a value indicating whether the call comes from within the extension.
        /// </summary>
        bool IsInnerCall { get; }
    }
}
