using torneTec.PlatformObjects.KLine;
using torneTec.Common.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Allows access to KLINE interface informations.
    /// </summary>
    public interface IKLineInterfaceInformations : IKLinePlatform
    {
        /// <summary>
        /// Gets or sets the COM port and serial number.
        /// </summary>
        /// <value>
        /// The COM port and serial number.
        /// </value>
        string COMPortAndSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the connection info.
        /// </summary>
        /// <value>
        /// The connection info.
        /// </value>
        LogicalLinkConnectionInfo ConnectionInfo { get; set; }

        /// <summary>
        /// Gets the kline channel identity from COM port string representation.
        /// </summary>
        /// <param name="interfaceString">The COM port string.</param>
        /// <returns>
        /// The KLineChannelIdentity for the specified string
        /// </returns>
        KLineChannelIdentity GetKLineChannelIdentityFromInterfaceString(string interfaceString);

        /// <summary>
        /// Updates the values.
        /// </summary>
        /// <param name="portAndSerialNumber">The port and serial number.</param>
        void UpdateValues(string portAndSerialNumber);
    }
}
