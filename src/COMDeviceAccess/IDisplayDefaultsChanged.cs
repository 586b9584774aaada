namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handler for changed display defaults (display name and radix).
    /// </summary>
    public delegate void DisplayDefaultsChanged();

    /// <summary>
    /// Source of the event that the display defaults of the device changed.
    /// </summary>
    public interface IDisplayDefaultsChanged
    {
        /// <summary>Occurs when the display defaults changed.</summary>
        event DisplayDefaultsChanged DisplayDefaultsChangedEvent;
    }
}
