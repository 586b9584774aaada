namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// An object of the extension that can become invalid.
    /// </summary>
    public interface IDiagExtensionValidableObject
    {
        /// <summary>
        /// Gets or sets a value indicating whether the object is valid.
        /// </summary>
        bool Valid { get; set; }
    }
}
