using torneTec.Common.InterfaceDefinitions.Diagnostics;
using torneTec.PlatformData;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
    /// <summary>
    /// Used to back up some values of a <seealso cref="PmECUDiagnostics2LogicalLink"/> to ensure that 
    /// all undo and redo can be done. This is needed only for the properties that are not set using the
    /// database.
    /// </summary>
    public struct LogicalLinksBackup
    {
        /// <summary>
        /// Value of CANCHANNEL.
        /// </summary>
        public uint CANChannel;

        /// <summary>
        /// Value of CANCHANNELANDSERIALNUMBER.
        /// </summary>
        public string CANChannelAndSerialNumber;

        /// <summary>
        /// Value of CANINTERFACETYPE.
        /// </summary>
        public uint CANInterfaceType;

        /// <summary>
        /// Value of CANOFFLINEUSERID.
        /// </summary>
        public string CANOfflineUserId;

        /// <summary>
        /// Value of COMPORTANDSERIALNUMBER.
        /// </summary>
        public string COMPortAndSerialNumber;

        /// <summary>
        /// Value of ISCOLLAPSED.
        /// </summary>
        public bool IsCollapsed;

        /// <summary>
        /// Value of ISSELECTED.
        /// </summary>
        public bool IsSelected;

        /// <summary>
        /// Value of PHYSICALCONNECTION.
        /// </summary>
        public ECUDiagnosticsPhysicalConnection PhysicalConnection;

        /// <summary>
        /// Value of PROTOCOL.
        /// </summary>
        public ECUDiagnosticsProtocol Protocol;

        /// <summary>
        /// Value of SHORTNAME.
        /// </summary>
        public string ShortName;

        /// <summary>
        /// Initializes the <see cref="LogicalLinksBackup"/> struct with default values.
        /// </summary>
        /// <param name="logicalLinkBackup">Logical links data.</param>
        public static void InitData(out LogicalLinksBackup logicalLinkBackup)
        {
            // Every field must be assigned here because the parameter is out. A field added to the
            // struct has to be set in both overloads, or the code does not compile. Strings start
            // as empty rather than null.
            logicalLinkBackup.ShortName = string.Empty;
            logicalLinkBackup.IsSelected = false;
            logicalLinkBackup.IsCollapsed = false;
            // Defaults are a normal physical connection on K-Line, with CAN channel 0 and
            // interface type 0.
            logicalLinkBackup.PhysicalConnection = ECUDiagnosticsPhysicalConnection.Normal;
            logicalLinkBackup.Protocol = ECUDiagnosticsProtocol.K_Line;
            logicalLinkBackup.CANChannelAndSerialNumber = string.Empty;
            logicalLinkBackup.COMPortAndSerialNumber = string.Empty;
            logicalLinkBackup.CANOfflineUserId = string.Empty;
            logicalLinkBackup.CANChannel = 0;
            logicalLinkBackup.CANInterfaceType = 0;
        }

          /// <summary>
        /// Initializes the <see cref="LogicalLinksBackup"/> struct with a logical links.
        /// </summary>
        /// <param name="logicalLinkBackup">Logical links data.</param>
        /// <param name="logicalLink">Logical link whose values are backed up.</param>
        public static void InitData(out LogicalLinksBackup logicalLinkBackup, PmECUDiagnostics2LogicalLink logicalLink)
        {
            // This takes a snapshot of the link's current values. Because this is a struct and
            // strings are immutable, later edits to the link do not change the backup.
            logicalLinkBackup.ShortName = logicalLink.ShortName;
            logicalLinkBackup.IsSelected = logicalLink.IsSelected;
            // The collapsed state comes from LogicalLinkCollapsed, not from a property named
            // IsCollapsed.
            logicalLinkBackup.IsCollapsed = logicalLink.LogicalLinkCollapsed;
            logicalLinkBackup.PhysicalConnection = logicalLink.PhysicalConnection;
            logicalLinkBackup.Protocol = logicalLink.Protocol;
            logicalLinkBackup.CANChannelAndSerialNumber = logicalLink.CANChannelAndSerialNumber;
            logicalLinkBackup.COMPortAndSerialNumber = logicalLink.COMPortAndSerialNumber;
            logicalLinkBackup.CANOfflineUserId = logicalLink.CANOfflineUserId;
            logicalLinkBackup.CANChannel = logicalLink.CANChannel;
            logicalLinkBackup.CANInterfaceType = logicalLink.CANInterfaceType;
        }
    }
}
