/*
 * Exposes the DoIP settings held in the current logical link data (automatic assignment, group id,
 * VIN, logical address, entity id) as properties. Each setter writes the link data, records the
 * value as NewValue in the matching flag tracker, then fires the dirty callback.
 * UpdateLogicalLinkFlagTracker copies the current values into the trackers' OldValue fields, so
 * later NewValue writes have a baseline to be compared against. GetAvailableEthernetInterfaces
 * parses the interface strings from device configuration, keeps only entity-type entries, removes
 * every entry that occurs more than once, and logs a message listing those duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.DoIP.Formatter;
using torneTec.PlatformObjects.DoIP.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces;

using ECUDiagnostics = torneTec.Common.ECUDiagnostics;
using InterfaceDefinitions = torneTec.Common.InterfaceDefinitions;

public class EthernetPlatform : InterfacePlatform, IDoIpInterfaceInformations
{
    /// <summary>
    /// Called on every read of IsPlatformConnectedToHardware, so the result reflects the connection
    /// info at that moment rather than a snapshot taken at construction.
    /// </summary>
    private readonly Func<InterfaceDefinitions.DiagnosticInterfacesLib.IDoIpInterface> getConnectionInfo;
    private readonly IMessageHandlerWrapper messageHandler;

    public EthernetPlatform(
        IDeviceStateAccess deviceStateAccess,
        IDeviceConfigurationAccess deviceConfigurationAccess,
        IMessageHandlerWrapper messageHandler,
        Func<InterfaceDefinitions.DiagnosticInterfacesLib.IDoIpInterface> getConnectionInfo,
        LogicalLinkFlagTracker logicalLinkFlagTracker,
        Func<InterfaceDefinitions.DiagnosticInterfacesLib.ILogicalLinkData> getLogicalLinkData,
        Action fireDirty)
            : base(deviceStateAccess, deviceConfigurationAccess, logicalLinkFlagTracker, getLogicalLinkData, fireDirty)
    {
        this.messageHandler = messageHandler;
        this.getConnectionInfo = getConnectionInfo;
    }



    /// <summary>
    /// All five DoIP setters follow the same order: write the link data, set the tracker's
    /// NewValue, then FireDirty. Getters resolve LogicalLinkData through its delegate on each read.
    /// </summary>
    public bool AutomaticAssignment
    {
        get => LogicalLinkData.EthernetInterface.AutomaticAssignment;
        set
        {
            LogicalLinkData.EthernetInterface.AutomaticAssignment = value;
            logicalLinkFlagTracker.DoIpAutomaticTracker.NewValue = value;
            FireDirty();
        }
    }
    public ulong GroupId
    {
        get => LogicalLinkData.EthernetInterface.GroupId;
        set
        {
            LogicalLinkData.EthernetInterface.GroupId = value;
            logicalLinkFlagTracker.DoIpGidTracker.NewValue = value;
            FireDirty();
        }
    }
    public string Vin
    {
        get => LogicalLinkData.EthernetInterface.Vin;
        set
        {
            LogicalLinkData.EthernetInterface.Vin = value;
            logicalLinkFlagTracker.DoIpVinTracker.NewValue = value;
            FireDirty();
        }
    }
    public ushort LogicalAddress
    {
        get => LogicalLinkData.EthernetInterface.La;
        set
        {
            LogicalLinkData.EthernetInterface.La = value;
            logicalLinkFlagTracker.DoIpLaTracker.NewValue = value;
            FireDirty();
        }
    }
    public ulong EntityId
    {
        get => LogicalLinkData.EthernetInterface.Eid;
        set
        {
            LogicalLinkData.EthernetInterface.Eid = value;
            logicalLinkFlagTracker.DoIpEidTracker.NewValue = value;
            FireDirty();
        }
    }

    public override bool IsPlatformConnectedToHardware => getConnectionInfo().Active;

    public IReadOnlyCollection<IDoIpInterfaceInfo> GetAvailableEthernetInterfaces()
    {
        // Duplicate detection uses DoIpInterfaceInfo equality as applied by HashSet; the second
        // and later occurrences of an equal entry go into invalidEntities.
        var validEntities = new HashSet<ECUDiagnostics.Base.DoIP.DoIpInterfaceInfo>();
        var invalidEntities = new HashSet<ECUDiagnostics.Base.DoIP.DoIpInterfaceInfo>();
        var doIpInfos = deviceConfigurationAccess.GetAvailableEthernetInterfaces()
                                                 .Select(ECUDiagnostics.Base.DoIP.DoIpInterfaceInfo.Parse)
                                                 .Where(x => x.IsEntityType)
                                                 .ToArray();
        foreach (var info in doIpInfos)
        {
            // Add returns false when an equal entry is already present. Example: entries A, B, A
            // give valid {A, B} and invalid {A}.
            if (validEntities.Add(info) == false)
            {
                invalidEntities.Add(info);
            }
        }

        // The message is logged only when at least one duplicate was found.
        if (invalidEntities.Count > 0)
        {
            var message = CreateDuplicatesMessage(doIpInfos, invalidEntities);
            messageHandler.LogMessage(message);
        }

        // This also drops the first occurrence, so in the A, B, A example the result is {B}:
        // duplicated entities are dropped entirely, not just their repeats.
        validEntities.ExceptWith(invalidEntities);
        // The result is a HashSet, so callers should not rely on its enumeration order.
        return validEntities;
    }

    public override void UpdateLogicalLinkFlagTracker()
    {
        // Reads go through the properties, so the logical link data must be available when this
        // runs.
        logicalLinkFlagTracker.DoIpAutomaticTracker.OldValue = AutomaticAssignment;
        logicalLinkFlagTracker.DoIpGidTracker.OldValue = GroupId;
        logicalLinkFlagTracker.DoIpVinTracker.OldValue = Vin;
        logicalLinkFlagTracker.DoIpLaTracker.OldValue = LogicalAddress;
        logicalLinkFlagTracker.DoIpEidTracker.OldValue = EntityId;
    }

    private IDS_FOUND_DUPLICATE_DOIP_ENTITIES
        CreateDuplicatesMessage(ECUDiagnostics.Base.DoIP.DoIpInterfaceInfo[] allEntities, HashSet<ECUDiagnostics.Base.DoIP.DoIpInterfaceInfo> duplicateEntities)
    {
        var duplicateStringBuilder = new StringBuilder();
        // This walks the full parsed array rather than the set, so duplicates appear in discovery
        // order and once per occurrence. A, B, A yields two groups for A.
        foreach (var entity in allEntities)
        {
            if (duplicateEntities.Contains(entity) == false)
            {
                continue;
            }

            if (duplicateStringBuilder.Length > 0)
            {
                duplicateStringBuilder.Append(' ');
            }

            // Each group is written as "(groupId vin entityId logicalAddress ip)", and groups are
            // separated by single spaces.
            duplicateStringBuilder.Append('(');
            duplicateStringBuilder.Append(DoIpIdentifierFormatter.Format(entity.GroupId));
            duplicateStringBuilder.Append(' ');
            duplicateStringBuilder.Append(entity.Vin);
            duplicateStringBuilder.Append(' ');
            duplicateStringBuilder.Append(DoIpIdentifierFormatter.Format(entity.EntityId));
            duplicateStringBuilder.Append(' ');
            duplicateStringBuilder.Append(DoIpLogicalAddressFormatter.Format(LogicalAddress, deviceConfigurationAccess.DisplayModeFlags));
            duplicateStringBuilder.Append(' ');
            duplicateStringBuilder.Append(entity.Ip);
            duplicateStringBuilder.Append(')');
        }

        return new IDS_FOUND_DUPLICATE_DOIP_ENTITIES(duplicateStringBuilder.ToString());
    }
}
