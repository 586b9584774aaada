/*
 * Base class for the interface platforms. It stores the device access objects, the shared flag
 * tracker and two delegates. It gives subclasses LogicalLinkData, which calls its delegate on
 * every access, and FireDirty, which forwards to the dirty callback. ConnectionState asks the
 * device state access and falls back to Idle if that call throws. Subclasses supply the
 * hardware-connection check and the way their settings are copied into the tracker's old values.
 */
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces;

using InterfaceDefinitions = torneTec.Common.InterfaceDefinitions;

public abstract class InterfacePlatform : IInterfacePlatform
{
    protected readonly IDeviceConfigurationAccess deviceConfigurationAccess;
    private readonly IDeviceStateAccess deviceStateAccess;
    private readonly Func<InterfaceDefinitions.DiagnosticInterfacesLib.ILogicalLinkData> getLogicalLinkData;
    /// <summary>
    /// Subclass setters write this tracker's NewValue fields, and their
    /// UpdateLogicalLinkFlagTracker overrides write its OldValue fields.
    /// </summary>
    protected readonly LogicalLinkFlagTracker logicalLinkFlagTracker;
    private readonly Action fireDirty;

    public InterfacePlatform(IDeviceStateAccess deviceStateAccess, IDeviceConfigurationAccess deviceConfigurationAccess,
                             LogicalLinkFlagTracker logicalLinkFlagTracker, Func<InterfaceDefinitions.DiagnosticInterfacesLib.ILogicalLinkData> getLogicalLinkData,
                             Action fireDirty)
    {
        this.deviceStateAccess = deviceStateAccess;
        this.getLogicalLinkData = getLogicalLinkData;
        this.logicalLinkFlagTracker = logicalLinkFlagTracker;
        this.fireDirty = fireDirty;
        this.deviceConfigurationAccess = deviceConfigurationAccess;
    }

    public ConnectionState ConnectionState
    {
        get
        {
            // Idle is also the result when GetConnectionState throws. The exception is swallowed,
            // so callers cannot tell a failed query from a real idle state.
            var state = ConnectionState.Idle;

            try
            {
                state = deviceStateAccess.GetConnectionState();
            }
            catch (Exception)
            {
            }

            return state;
        }
    }

    /// <summary>
    ///     Returns whether the real communication device (hardware) is connected to the platform. 
    /// </summary>
    public abstract bool IsPlatformConnectedToHardware { get; }

    /// <summary>
    /// Each access invokes the delegate, so consecutive reads may return different instances if the
    /// supplier changes what it returns.
    /// </summary>
    protected InterfaceDefinitions.DiagnosticInterfacesLib.ILogicalLinkData LogicalLinkData => getLogicalLinkData();

    protected void FireDirty()
    {
        fireDirty();
    }

    public abstract void UpdateLogicalLinkFlagTracker();
}
