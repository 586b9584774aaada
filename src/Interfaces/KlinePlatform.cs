/*
 * Exposes the K-Line channel selection stored in the logical link data, the channel reported by
 * the current hardware connection info, and the channels listed by device configuration.
 * SelectedChannel builds a new identity from the link data on each read, parsing the stored
 * channel string as an integer. Its setter records the values in the flag trackers, writes them
 * back to the link data, and fires the dirty callback only when the tracker reports a change.
 * UpdateLogicalLinkFlagTracker stores the current selection as the trackers' old values.
 */
using System;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using torneTec.PlatformObjects.KLine;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces;

public class KlinePlatform : InterfacePlatform, IKLinePlatform
{
    private readonly Func<IHardwareInterface> getConnectionInfo;

    public KlinePlatform(IDeviceStateAccess deviceStateAccess, IDeviceConfigurationAccess deviceConfigurationAccess,
                         Func<IHardwareInterface> getConnectionInfo, LogicalLinkFlagTracker logicalLinkFlagTracker,
                         Func<torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.ILogicalLinkData> getLogicalLinkData, Action fireDirty)
        : base(deviceStateAccess, deviceConfigurationAccess, logicalLinkFlagTracker, getLogicalLinkData, fireDirty)
    {
        this.getConnectionInfo = getConnectionInfo;
    }

    /// <summary>
    /// A new array is built from the configuration on every read.
    /// </summary>
    public KLineChannelIdentity[] AvailableKLineChannels => deviceConfigurationAccess.GetAvailableKLineChannels().ToArray();

    private IHardwareInterface ConnectionInfo => getConnectionInfo();

    /// <summary>
    /// int.Parse throws if the connection info's channel is not a numeric string. For example, "2"
    /// gives 2, while an empty string throws FormatException.
    /// </summary>
    public KLineChannelIdentity ConnectedChannel
    {
        get
        {
            var info = ConnectionInfo;
            var channel = new KLineChannelIdentity
            {
                ChannelIndex = int.Parse(info.Channel),
                InterfaceName = info.Name,
                InterfaceSerialNumber = info.SerialNumber,
                VendorName = info.Vendor
            };

            return channel;
        }
    }

    public KLineSelectedChannelIdentity SelectedChannel
    {
        get
        {
            var logicalLinkData = LogicalLinkData;

            // A fresh object is built on each read, so edits to the returned instance do not reach
            // the link data. Changes must be assigned back through this setter.
            var selectedChannel = new KLineSelectedChannelIdentity
            {
                AutomaticAssignment = logicalLinkData.KLineInterface.AutomaticSelection,
                Channel = new KLineChannelIdentity
                {
                    ChannelIndex = int.Parse(logicalLinkData.KLineInterface.Channel),
                    InterfaceName = logicalLinkData.KLineInterface.Name,
                    InterfaceSerialNumber = logicalLinkData.KLineInterface.SerialNumber,
                    VendorName = logicalLinkData.KLineInterface.Vendor
                }
            };

            return selectedChannel;
        }
        set
        {
            // Trackers are updated before the dirty check below, which reads the tracker, so
            // NewValue must be set first.
            logicalLinkFlagTracker.KlineAutomaticAssignmentTracker.NewValue = value.AutomaticAssignment;
            logicalLinkFlagTracker.KlineChanelIndexTracker.NewValue = value.Channel.ChannelIndex;
            logicalLinkFlagTracker.KlineInterfaceNameTracker.NewValue = value.Channel.InterfaceName;
            logicalLinkFlagTracker.KlineInterfaceSerialNumberTracker.NewValue = value.Channel.InterfaceSerialNumber;
            logicalLinkFlagTracker.KlineVendorNameTracker.NewValue = value.Channel.VendorName;

            var logicalLinkData = LogicalLinkData;
            var klineInterface = logicalLinkData.KLineInterface;
            klineInterface.AutomaticSelection = value.AutomaticAssignment;
            // The channel index is stored as a string, and the getter parses it back. For example,
            // 3 becomes "3" and reads back as 3.
            klineInterface.Channel = value.Channel.ChannelIndex.ToString();
            klineInterface.Name = value.Channel.InterfaceName;
            klineInterface.SerialNumber = value.Channel.InterfaceSerialNumber;
            klineInterface.Vendor = value.Channel.VendorName;

            // Unlike the DoIP setters, which fire every time, this fires only when the tracker
            // flags a change in the K-Line selection.
            if (logicalLinkFlagTracker.KlineInterfaceSelectionFlagsChanged)
            {
                FireDirty();
            }
        }
    }

    public override bool IsPlatformConnectedToHardware => ConnectionInfo.Active;

    public override void UpdateLogicalLinkFlagTracker()
    {
        // Each line rereads SelectedChannel, rebuilding the identity and parsing the channel
        // string again. A non-numeric stored channel therefore throws here as well.
        logicalLinkFlagTracker.KlineAutomaticAssignmentTracker.OldValue = SelectedChannel.AutomaticAssignment;
        logicalLinkFlagTracker.KlineChanelIndexTracker.OldValue = SelectedChannel.Channel.ChannelIndex;
        logicalLinkFlagTracker.KlineInterfaceNameTracker.OldValue = SelectedChannel.Channel.InterfaceName;
        logicalLinkFlagTracker.KlineInterfaceSerialNumberTracker.OldValue = SelectedChannel.Channel.InterfaceSerialNumber;
        logicalLinkFlagTracker.KlineVendorNameTracker.OldValue = SelectedChannel.Channel.VendorName;
    }
}
