namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// Strategy that decides whether an automation object may be accessed.
    /// </summary>
    public interface IAccessableStrategy
    {
        /// <summary>
        /// Gets or sets a value indicating whether the object is valid.
        /// </summary>
        bool Valid { get; set; }

        /// <summary>
        /// Throws if the object may not be accessed.
        /// </summary>
        void CheckAccessability();
    }
}
