using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Exception, that is thrown if the device is not configurable.
    /// </summary>
    internal class DeviceNotConfigurableException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotConfigurableException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DeviceNotConfigurableException(string message)
            : base(message)
        {
        }
    }
}
