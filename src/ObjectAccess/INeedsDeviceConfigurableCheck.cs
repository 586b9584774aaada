using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// An automation object that may only be accessed while the device is configurable.
    /// </summary>
    public interface INeedsDeviceConfigurableCheck
    {
        /// <summary>
        /// Gets the check whether the device is configurable.
        /// </summary>
        IDeviceConfigurable DeviceConfigurableCheck { get; }
    }
}
