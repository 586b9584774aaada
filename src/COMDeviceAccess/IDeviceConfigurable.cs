namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Tells whether the device may be configured.
    /// </summary>
    public interface IDeviceConfigurable
    {
        /// <summary>
        /// Checks whether the device is configurable.
        /// </summary>
        /// <param name="throwExceptionOnFalse">Whether to throw when the device is not configurable.</param>
        /// <returns>True if the device is configurable.</returns>
        bool IsDeviceConfigurable(bool throwExceptionOnFalse);
    }
}
