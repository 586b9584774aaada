namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker
{
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

    /// <summary>
    /// Tracks if the logical link flags have changed.
    /// </summary>
    public class LogicalLinkFlagTracker
    {
        /// <summary>
        /// Gets a value indicating whether [do ip flags changed].
        /// </summary>
        /// <value><c>true</c> if [do ip flags changed]; otherwise, <c>false</c>.</value>
        private bool DoIpFlagsChanged
        {
            get
            {
                // Any changed DoIP field marks the link as changed.
                if (this.DoIpAutomaticTracker.FlagChanged || this.DoIpLaTracker.FlagChanged)
                {
                    return true;
                }

                if (this.DoIpEidTracker.FlagChanged || this.DoIpVinTracker.FlagChanged || this.DoIpGidTracker.FlagChanged)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [flag changed].
        /// </summary>
        /// <value><c>true</c> if [flag changed]; otherwise, <c>false</c>.</value>
        public bool FlagChanged
        {
            get
            {
                // ActiveProtocolTracker is intentionally outside this check; GeneralFlagTracker
                // evaluates it separately when deciding whether the variable description changed.
                if (this.SelectionTracker.FlagChanged || this.ProtocolTracker.FlagChanged || this.PhysicalTracker.FlagChanged ||
                   this.CanAutomaticTracker.FlagChanged || this.CanChannelTracker.FlagChanged || this.CanInterfaceNameTracker.FlagChanged ||
                   this.CanVendorNameTracker.FlagChanged || this.LogicalLinkCollapsedTracker.FlagChanged || this.CanOfflineConfigurationTracker.FlagChanged ||
                   this.CanSerialNumberTracker.FlagChanged || this.KlineInterfaceSelectionFlagsChanged || this.DoIpFlagsChanged)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [kline interface selection flags changed].
        /// </summary>
        /// <value><c>true</c> if [kline interface selection flags changed]; otherwise, <c>false</c>.</value>
        public bool KlineInterfaceSelectionFlagsChanged
        {
            get
            {
                // Any changed K-Line interface field counts, whether or not K-Line is the selected
                // physical connection.
                if (this.KlineAutomaticAssignmentTracker.FlagChanged || this.KlineChanelIndexTracker.FlagChanged || this.KlineInterfaceNameTracker.FlagChanged ||
                    this.KlineInterfaceSerialNumberTracker.FlagChanged || this.KlineVendorNameTracker.FlagChanged)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the active protocol tracker.
        /// </summary>
        /// <value>The active protocol tracker.</value>
        public FlagTracker ActiveProtocolTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can automatic tracker.
        /// </summary>
        /// <value>The can automatic tracker.</value>
        public FlagTracker CanAutomaticTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can channel tracker.
        /// </summary>
        /// <value>The can channel tracker.</value>
        public FlagTracker CanChannelTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can interface name tracker.
        /// </summary>
        /// <value>The can interface name tracker.</value>
        public FlagTracker CanInterfaceNameTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can offline configuration tracker.
        /// </summary>
        /// <value>The can offline configuration tracker.</value>
        public FlagTracker CanOfflineConfigurationTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can serial number tracker.
        /// </summary>
        /// <value>The can serial number tracker.</value>
        public FlagTracker CanSerialNumberTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the can vendor name tracker.
        /// </summary>
        /// <value>The can vendor name tracker.</value>
        public FlagTracker CanVendorNameTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the do ip automatic tracker.
        /// </summary>
        /// <value>The do ip automatic tracker.</value>
        public FlagTracker DoIpAutomaticTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the do ip la tracker.
        /// </summary>
        /// <value>The do ip la tracker.</value>
        public FlagTracker DoIpLaTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the do ip eid tracker.
        /// </summary>
        /// <value>The do ip eid tracker.</value>
        public FlagTracker DoIpEidTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the do ip vin tracker.
        /// </summary>
        /// <value>The do ip vin tracker.</value>
        public FlagTracker DoIpVinTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the do ip gid tracker.
        /// </summary>
        /// <value>The do ip gid tracker.</value>
        public FlagTracker DoIpGidTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the kline automatic assignment tracker.
        /// </summary>
        /// <value>The kline automatic assignment tracker.</value>
        public FlagTracker KlineAutomaticAssignmentTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the kline channel index tracker.
        /// </summary>
        /// <value>The kline channel index tracker.</value>
        public FlagTracker KlineChanelIndexTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the kline interface name tracker.
        /// </summary>
        /// <value>The kline interface name tracker.</value>
        public FlagTracker KlineInterfaceNameTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the kline interface serial number tracker.
        /// </summary>
        /// <value>The kline interface serial number tracker.</value>
        public FlagTracker KlineInterfaceSerialNumberTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the kline vendor name tracker.
        /// </summary>
        /// <value>The kline vendor name tracker.</value>
        public FlagTracker KlineVendorNameTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the logical link collapsed tracker.
        /// </summary>
        /// <value>The logical link collapsed tracker.</value>
        public FlagTracker LogicalLinkCollapsedTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the physical tracker.
        /// </summary>
        /// <value>The physical tracker.</value>
        public FlagTracker PhysicalTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the protocol tracker.
        /// </summary>
        /// <value>The protocol tracker.</value>
        public FlagTracker ProtocolTracker { get; } = new FlagTracker();

        /// <summary>
        /// Gets the selection tracker.
        /// </summary>
        /// <value>The selection tracker.</value>
        public FlagTracker SelectionTracker { get; } = new FlagTracker();

        /// <summary>
        /// Resets the flags to the unset state.
        /// </summary>
        public void Reset()
        {
            // Commits each pending value as the new baseline; trackers with nothing pending keep
            // their old value.
            this.ActiveProtocolTracker.Reset();
            this.ProtocolTracker.Reset();
            this.SelectionTracker.Reset();
            this.PhysicalTracker.Reset();
            this.LogicalLinkCollapsedTracker.Reset();
            this.CanAutomaticTracker.Reset();
            this.CanChannelTracker.Reset();
            this.CanInterfaceNameTracker.Reset();
            this.CanSerialNumberTracker.Reset();
            this.CanVendorNameTracker.Reset();
            this.CanOfflineConfigurationTracker.Reset();
            this.KlineAutomaticAssignmentTracker.Reset();
            this.KlineChanelIndexTracker.Reset();
            this.KlineInterfaceNameTracker.Reset();
            this.KlineInterfaceSerialNumberTracker.Reset();
            this.KlineVendorNameTracker.Reset();
            this.DoIpAutomaticTracker.Reset();
            this.DoIpLaTracker.Reset();
            this.DoIpEidTracker.Reset();
            this.DoIpVinTracker.Reset();
            this.DoIpGidTracker.Reset();
        }

        /// <summary>
        /// Updates the logical link data from a given <see cref="ILogicalLinkData"/> object.
        /// </summary>
        /// <param name="data">The data.</param>
        public void UpdateLogicalLinkData(ILogicalLinkData data)
        {
            // Protocol types without a mapping, including IPv6 UDS and both HSFZ types, leave
            // ProtocolTracker untouched, so an earlier pending value or "no change" remains.
            switch (data.ProtocolType)
            {
                case ProtocolTypes.PROTOCOL_TYPE_KWP2000:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_KWP2000;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_OBD_II:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_OBD2;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_ISO15765_3:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_UDS;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_GENERIC:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_Generic;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_SCP:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_SCP;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_FLEXRAYENABLEDUDS:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_FlexRayEnabledUDS;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_IPV4_UDS:
                    this.ProtocolTracker.NewValue = ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_IPv4_UDS;
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_IPV6_UDS:
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_IPV4_HSFZ:
                    break;
                case ProtocolTypes.PROTOCOL_TYPE_IPV6_HSFZ:
                    break;
            }

            // Physical types that are not listed leave PhysicalTracker untouched.
            switch (data.PhysicalConnection)
            {
                case PhysicalTypes.PHYSICAL_TYPE_ISKLINE:
                    this.PhysicalTracker.NewValue = torneTec.PlatformManagement.Automation.ECUDiagnosticsPhysicalConnection.ECUDiagnosticsPhysicalConnection_isKLine;
                    break;
                case PhysicalTypes.PHYSICAL_TYPE_VCICAN:
                    this.PhysicalTracker.NewValue = torneTec.PlatformManagement.Automation.ECUDiagnosticsPhysicalConnection.ECUDiagnosticsPhysicalConnection_VCICAN;
                    break;
                case PhysicalTypes.PHYSICAL_TYPE_AUTOSAR:
                    this.PhysicalTracker.NewValue = torneTec.PlatformManagement.Automation.ECUDiagnosticsPhysicalConnection.ECUDiagnosticsPhysicalConnection_AUTOSAR;
                    break;
                case PhysicalTypes.PHYSICAL_TYPE_FLEXRAY:
                    this.PhysicalTracker.NewValue = torneTec.PlatformManagement.Automation.ECUDiagnosticsPhysicalConnection.ECUDiagnosticsPhysicalConnection_FlexRay;
                    break;
                case PhysicalTypes.PHYSICAL_TYPE_DOIP:
                    this.PhysicalTracker.NewValue = torneTec.PlatformManagement.Automation.ECUDiagnosticsPhysicalConnection.ECUDiagnosticsPhysicalConnection_DoIp;
                    break;
            }

            // The CAN, Ethernet and K-Line values are always written, whatever the physical
            // connection is, so a change on an unused interface still sets FlagChanged. All three
            // interface objects must be non-null.
            this.CanAutomaticTracker.NewValue = data.CanInterface.AutomaticSelection;
            this.CanChannelTracker.NewValue = data.CanInterface.Channel;
            // A null name is stored as "nothing pending", which FlagTracker reports as no change.
            this.CanInterfaceNameTracker.NewValue = data.CanInterface.Name;
            this.CanVendorNameTracker.NewValue = data.CanInterface.Vendor;
            this.CanOfflineConfigurationTracker.NewValue = data.CanInterface.OfflineConfiguration;
            this.CanSerialNumberTracker.NewValue = data.CanInterface.SerialNumber;
            this.DoIpAutomaticTracker.NewValue = data.EthernetInterface.AutomaticAssignment;
            this.DoIpLaTracker.NewValue = data.EthernetInterface.La;
            this.DoIpEidTracker.NewValue = data.EthernetInterface.Eid;
            this.DoIpVinTracker.NewValue = data.EthernetInterface.Vin;
            this.DoIpGidTracker.NewValue = data.EthernetInterface.GroupId;
            // Selection, collapsed state and active protocol are not fed from this data and have
            // to be set by the caller.
            this.KlineAutomaticAssignmentTracker.NewValue = data.KLineInterface.AutomaticSelection;
            this.KlineChanelIndexTracker.NewValue = data.KLineInterface.Channel;
            this.KlineInterfaceNameTracker.NewValue = data.KLineInterface.Name;
            this.KlineInterfaceSerialNumberTracker.NewValue = data.KLineInterface.SerialNumber;
            this.KlineVendorNameTracker.NewValue = data.KLineInterface.Vendor;
        }
    }
}
