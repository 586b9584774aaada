namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// Marks the begin and end of calls from within the extension.
    /// </summary>
    public interface IInnerCallSetter
    {
        /// <summary>
        /// Gets or sets a value indicating whether the extension is disposing its objects.
        /// </summary>
        bool IsDisposingCall { get; set; }

        /// <summary>
        /// Sets a value indicating whether an inner call begins (true) or ends (false).
        /// </summary>
        bool IsInnerCall { get; set; }
    }
}
