namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// The CAN interface of a logical link: the configured one and the one it is connected to.
    /// </summary>
    public interface ICANInterfaceInformations
    {
        bool Automatic { get; set; }

        string CANChannel { get; set; }

        string CANInterfaceName { get; set; }

        string CANVendorName { get; set; }

        /// <summary>
        /// The Connected properties are read-only and describe the interface actually in use. The
        /// settable ones hold the configured interface.
        /// </summary>
        string ConnectedCANChannel { get; }

        string ConnectedCANInterfaceName { get; }

        string ConnectedCANInterfaceSerialNumber { get; }

        string ConnectedVendorName { get; }

        bool OfflineConfiguration { get; set; }

        string SerialNumber { get; set; }
    }
}
