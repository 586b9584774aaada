/*
 * Wraps the device data of one diagnostic logical link and exposes it both to COM automation
 * clients and to in-process callers. Each change to selection, protocol, physical connection or
 * collapse state is recorded in the link's flag tracker and, if the link is selected, raised as
 * LogicalLinkDirty. The constructor builds one interface platform per physical type (CAN, K-Line,
 * LAN) and gives each one callbacks into this object. Explicit interface members move the call
 * onto the STA thread, mark it as automation and forward it to the public members; configuring
 * members first check an AppDomain slot that can veto the change. SetParentCollection must run
 * before any member that reads Parent or walks the sibling links.
 */
#region Using directives

using torneTec.Common;
using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

#endregion Using directives

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    ///     Access to the configuration of one logical link and its associated interfaces
    /// </summary>
    [Guid("63EE615E-1B84-488A-A3E2-B05FAB272B0E")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2LogicalLink))]
    public class PmECUDiagnostics2LogicalLink : ANamedObject, IPmECUDiagnostics2LogicalLink
    {

        #region Delegates

        /// <summary>
        /// Carries no arguments, so a handler has to read back whatever state it needs from the
        /// link or its collection.
        /// </summary>
        public delegate void NotifyLogicalLinkDirty();

        #endregion Delegates

        #region Events

        /// <summary>
        /// Raised synchronously by FireDirty. Selecting or deselecting the link always raises it;
        /// other changes raise it only while the link is selected.
        /// </summary>
        public event NotifyLogicalLinkDirty LogicalLinkDirty;

        #endregion Events

        #region Fields

        /// <summary>
        /// Each explicit interface member checks InvokeRequired on this invoker and, when it is
        /// set, re-enters the same member through it.
        /// </summary>
        private STAInvoker m_STAInvoker;
        /// <summary>
        /// Has exactly three keys, one per supported physical type. Indexer lookups with any other
        /// type throw KeyNotFoundException, which is why the ConnectionInfo setter only indexes for
        /// K-Line and LAN and the selection getters test ContainsKey first.
        /// </summary>
        private readonly Dictionary<PhysicalTypes, InterfaceInformations> interfacePlatforms;
        /// <summary>
        /// Looked up once by the short name at construction and shared with all three platforms.
        /// Its old values form the baseline that UpdateLogicalLinkFlagTracker resets.
        /// </summary>
        private readonly LogicalLinkFlagTracker logicalLinkFlagTracker;
        /// <summary>
        /// Owns the cross-link operations: copying configuration values and identifying a variant.
        /// </summary>
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
        /// <summary>
        /// Never null after construction, because the ConnectionInfo setter replaces null with an
        /// inactive default object.
        /// </summary>
        private IHardwareInterfaceBase connectionInfo;
        private PmECUDiagnostics2LogicalLink identifiedVariant;
        /// <summary>
        /// Not readonly because UpdateValues replaces it. The platforms reach it through the bw, ca
        /// and ce callbacks, so they get whichever object is current when they call.
        /// </summary>
        private ILogicalLinkData logicalLinkData;
        /// <summary>
        /// Stays null until SetParentCollection is called. Parent, Select,
        /// VariantIdentificationPossible and the simulation check all enumerate or index it.
        /// </summary>
        private PmECUDiagnostics2LogicalLinks parentCollection;
        /// <summary>
        /// Created lazily by the VariantIdentification getter. The Valid setter passes its value on
        /// only once it exists.
        /// </summary>
        private PmECUDiagnostics2VariantIdentification variantIdentification;

        #endregion Fields

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="PmECUDiagnostics2LogicalLink" /> class from the device's data of the
        ///     logical link, with the interface platforms of its physical connections (CAN, K-Line, Ethernet).
        /// </summary>
        /// <param name="logicalLinkData">The device's data of the logical link.</param>
        /// <param name="uiHelper">The UI helper.</param>
        /// <param name="deviceConfigurationAccess">The access to the device configuration.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        /// <param name="messageHandlerWrapper">The message handler.</param>
        /// <param name="logicalLinkSelection">The logical link selection the logical link belongs to.</param>
        public PmECUDiagnostics2LogicalLink(ILogicalLinkData logicalLinkData, IuiHelper uiHelper, IDeviceConfigurationAccess deviceConfigurationAccess,
            IDeviceStateAccess deviceStateAccess, torneTec.MessageHandlerWrapper.Interfaces.IMessageHandlerWrapper messageHandlerWrapper,
            PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
            : base(logicalLinkData.ShortName, logicalLinkData.LongName, logicalLinkData.Description)
        {
            // One invoker per link. Every explicit interface member depends on it to reach the STA
            // thread.
            m_STAInvoker = new STAInvoker();
            this.logicalLinkData = logicalLinkData;
            this.logicalLinkSelection = logicalLinkSelection;
            DeviceConfigurationAccess = deviceConfigurationAccess;
            DeviceStateAccess = deviceStateAccess;
            // Must run before the platforms are built, since each platform constructor receives
            // this tracker.
            logicalLinkFlagTracker = deviceConfigurationAccess.GeneralFlagTracker.GetLogicalLinkFlagTracker(logicalLinkData.ShortName);

            // Passes the method groups bv, bw and bx, not their values. Each call of them returns
            // the link's connection info, data and selection state as they are at that moment.
            var canPlatform = new CANPlatform(deviceStateAccess, deviceConfigurationAccess, bv, logicalLinkFlagTracker, bw, bx);
            // Pairs the device platform with the CAN platform. This selection object, not the CAN
            // platform itself, is what InterfaceSelection returns for CAN.
            var canInterfaceSelection = new PmECUDiagnostics2CANInterfaceSelection(deviceConfigurationAccess.GetPlatform(), canPlatform);
            var klinePlatform = new KlinePlatform(deviceStateAccess, deviceConfigurationAccess, bz, logicalLinkFlagTracker, ca, cc);
            // Besides the link callbacks, the Ethernet platform gets the message handler, and its
            // connection callback cd casts the connection info to IDoIpInterface.
            var ethernetPlatform = new EthernetPlatform(deviceStateAccess, deviceConfigurationAccess, messageHandlerWrapper, cd, logicalLinkFlagTracker, ce, cf);
            // Every entry gets a no-op second argument and lambdas that return the public and
            // internal selection objects and set the valid flag. For CAN these point at the CAN
            // interface selection and write its Valid; K-Line and LAN return the platform itself
            // and ignore the flag.
            interfacePlatforms = new Dictionary<PhysicalTypes, InterfaceInformations>
            {
                [PhysicalTypes.PHYSICAL_TYPE_VCICAN] = new InterfaceInformations(canPlatform, () => { }, () => canInterfaceSelection,
                    () => canInterfaceSelection, valid => canInterfaceSelection.Valid = valid),
                [PhysicalTypes.KLine] = new InterfaceInformations(klinePlatform, () => { }, () => klinePlatform, () => klinePlatform, valid => { }),
                [PhysicalTypes.LAN] = new InterfaceInformations(ethernetPlatform, () => { }, () => ethernetPlatform, () => ethernetPlatform, valid => { }),
            };
            // Runs the setter on purpose: it installs an inactive default for the current physical
            // type and, for K-Line or LAN, refreshes that platform. It has to come after
            // interfacePlatforms is filled, because the setter indexes it.
            ConnectionInfo = null;
        }

        #endregion Constructor

        #region Automation access

        /// <summary>
        ///     Read access to the description of the logical link.
        /// </summary>
        string IPmECUDiagnostics2LogicalLink.Description
        {
            // Pattern shared by every explicit member: off the STA thread the member calls itself
            // again through the invoker; on the STA thread it reads the public member while an
            // AutomationFlag is held.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> method = () => ((IPmECUDiagnostics2LogicalLink)this).Description;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    // The flag lasts only for this using block. Code further down, such as
                    // CheckActiveSimulationLogicalLink, reads AutomationFlag.IsAutomated to apply
                    // rules that hold only for automation callers.
                    using (new AutomationFlag(true))
                    {
                        return Description;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to the display name of the logical link.
        /// </summary>
        string IPmECUDiagnostics2LogicalLink.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> method = () => ((IPmECUDiagnostics2LogicalLink)this).DisplayName;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return DisplayName;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to the selection data for the interface.
        /// </summary>
        object IPmECUDiagnostics2LogicalLink.InterfaceSelection
        {
            // Forwards to the public InterfaceSelection, which refreshes the available channels
            // before returning. Automation clients therefore always get a fresh selection object.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> method = () => ((IPmECUDiagnostics2LogicalLink)this).InterfaceSelection;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return InterfaceSelection;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to indicate whether the logical link is selected.
        /// </summary>
        bool IPmECUDiagnostics2LogicalLink.IsSelected
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> method = () => ((IPmECUDiagnostics2LogicalLink)this).IsSelected;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return IsSelected;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to the long name of the logical link.
        /// </summary>
        string IPmECUDiagnostics2LogicalLink.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> method = () => ((IPmECUDiagnostics2LogicalLink)this).LongName;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return LongName;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to the parent logical link.
        /// </summary>
        IPmECUDiagnostics2LogicalLink IPmECUDiagnostics2LogicalLink.Parent
        {
            // Returns null when the link has no parent short name or the name is not found in the
            // collection.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLink> method = () => ((IPmECUDiagnostics2LogicalLink)this).Parent;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return Parent;
                    }
                }
            }
        }

        /// <summary>
        ///     Access to indicate the physical connection for the logical link selection. This must only be used from an
        ///     automation application!.
        /// </summary>
        ECUDiagnosticsPhysicalConnection IPmECUDiagnostics2LogicalLink.PhysicalConnection
        {
            // Returns the connection converted from the device's PhysicalTypes value without any
            // further checks.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsPhysicalConnection> method = () => ((IPmECUDiagnostics2LogicalLink)this).PhysicalConnection;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return PhysicalConnection;
                    }
                }
            }
            // Like the getters, but the value is handed to the invoker so the cross-thread call
            // sets the same value.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ECUDiagnosticsPhysicalConnection> method = newValue => ((IPmECUDiagnostics2LogicalLink)this).PhysicalConnection = newValue;
                    m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Vetoes the change only when the slot holds an object array of length 2
                        // whose first item is false. In that case the second item, if it is a
                        // string, becomes the InvalidOperationException message, e.g. {false,
                        // "Locked"} throws "Locked". A missing slot, a true flag or a non-string
                        // message lets the set go ahead.
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] allowed &&
                            allowed.Length == 2 && allowed[0] is bool flag && !flag)
                        {
                            if (allowed[1] is string message)
                            {
                                throw new System.InvalidOperationException(message);
                            }
                        }
                        // The public setter adds the device-state check before
                        // PhysicalConnectionInternal validates and applies the value.
                        PhysicalConnection = value;
                    }
                }
            }
        }

        /// <summary>
        ///     Access to indicate the protocol for the logical link.
        /// </summary>
        ECUDiagnosticsProtocol IPmECUDiagnostics2LogicalLink.Protocol
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsProtocol> method = () => ((IPmECUDiagnostics2LogicalLink)this).Protocol;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return Protocol;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ECUDiagnosticsProtocol> method = newValue => ((IPmECUDiagnostics2LogicalLink)this).Protocol = newValue;
                    m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Same configuration veto as for PhysicalConnection, checked before any
                        // device-state check or validation.
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] allowed &&
                            allowed.Length == 2 && allowed[0] is bool flag && !flag)
                        {
                            if (allowed[1] is string message)
                            {
                                throw new System.InvalidOperationException(message);
                            }
                        }
                        Protocol = value;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to the short name of the logical link.
        /// </summary>
        string IPmECUDiagnostics2LogicalLink.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> method = () => ((IPmECUDiagnostics2LogicalLink)this).ShortName;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return ShortName;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to indicate the type of the logical link
        /// </summary>
        ECUDiagnosticsLogicalLinkType IPmECUDiagnostics2LogicalLink.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsLogicalLinkType> method = () => ((IPmECUDiagnostics2LogicalLink)this).Type;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return Type;
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to indicate if the variant identification has been configured for this logical link.
        /// </summary>
        IPmECUDiagnostics2VariantIdentification IPmECUDiagnostics2LogicalLink.VariantIdentification
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2VariantIdentification> method = () => ((IPmECUDiagnostics2LogicalLink)this).VariantIdentification;
                    return m_STAInvoker.Call(method);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return VariantIdentification;
                    }
                }
            }
        }

        /// <summary>
        ///     Deselect a logical link
        /// </summary>
        void IPmECUDiagnostics2LogicalLink.Deselect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // No value to pass on, so the parameterless void wrapper is used.
                STAInvoker.STACallWrapperVoid method = () => ((IPmECUDiagnostics2LogicalLink)this).Deselect();
                m_STAInvoker.Call(method);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Same configuration veto as the setters; Deselect itself then runs its own
                    // state checks.
                    if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] allowed &&
                        allowed.Length == 2 && allowed[0] is bool flag && !flag)
                    {
                        if (allowed[1] is string message)
                        {
                            throw new System.InvalidOperationException(message);
                        }
                    }
                    Deselect();
                }
            }
        }

        /// <summary>
        ///     Select a logical link
        /// </summary>
        void IPmECUDiagnostics2LogicalLink.Select()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid method = () => ((IPmECUDiagnostics2LogicalLink)this).Select();
                m_STAInvoker.Call(method);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Same configuration veto. Select may then deselect the parent and sibling
                    // links, so a veto here stops all of those changes too.
                    if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] allowed &&
                        allowed.Length == 2 && allowed[0] is bool flag && !flag)
                    {
                        if (allowed[1] is string message)
                        {
                            throw new System.InvalidOperationException(message);
                        }
                    }
                    Select();
                }
            }
        }

        #endregion Automation access

        /// <summary>
        ///     Access to the selection data for the interface.
        /// </summary>
        public IHardwareInterfaceBase ConnectionInfo
        {
            // Returns whatever the setter stored, never null.
            get => connectionInfo;
            set
            {
                // A non-null value is kept as given. For null the default type depends on the
                // connection: LAN gets an inactive DoIpInterfaceData, every other type an inactive
                // HardwareInterfaceData.
                if (value != null)
                {
                    connectionInfo = value;
                }
                else if (PhysicalConnectionInternal == ECUDiagnosticsPhysicalConnection.LAN)
                {
                    connectionInfo = new DoIpInterfaceData { Active = false };
                }
                else
                {
                    connectionInfo = new HardwareInterfaceData { Active = false };
                }

                // CAN is left out of this refresh. Restricting it to K-Line and LAN also keeps the
                // indexer from throwing for types that are not dictionary keys.
                if (logicalLinkData.PhysicalConnection == PhysicalTypes.KLine ||
                    logicalLinkData.PhysicalConnection == PhysicalTypes.LAN)
                {
                    interfacePlatforms[logicalLinkData.PhysicalConnection].UpdateAvailableChannelsAndCurrentSelection();
                }
            }
        }

        /// <summary>
        ///     Gets the variant identification.
        /// </summary>
        /// <value>The variant identification.</value>
        [Browsable(false)]
        public PmECUDiagnostics2LogicalLink IdentifiedVariant
        {
            get => identifiedVariant;
            set
            {
                // Assigning the current value does nothing. A different value is stored, and the
                // loop then needs parentCollection to be set, since it enumerates it.
                if (identifiedVariant != value)
                {
                    identifiedVariant = value;
                    foreach (PmECUDiagnostics2LogicalLink link in parentCollection)
                    {
                        if (link.Type == ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT && link.Parent == this)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Access to the selection data for the interface.
        /// </summary>
        public object InterfaceSelection
        {
            // Refreshes the platform's channels and current selection before returning the
            // selection object, so callers see the current hardware. Returns null for any physical
            // type outside the three keys.
            get
            {
                IsValid();
                // Wraps the lookup in the same DiagDeviceExtensionInnerCall scope the public
                // setters and Select/Deselect use.
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Converts between the automation and device enums by numeric value, so the
                    // two enums' values have to line up for the lookup to find the right platform.
                    var physicalConnection = (PhysicalTypes)PhysicalConnection;

                    if (interfacePlatforms.ContainsKey(physicalConnection))
                    {
                        var interfaceInformations = interfacePlatforms[physicalConnection];
                        interfaceInformations.UpdateAvailableChannelsAndCurrentSelection();
                        return interfaceInformations.InterfaceSelection;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        ///     Access to the selection data for the interface
        /// </summary>
        public object InterfaceSelectionInternal
        {
            // Unlike InterfaceSelection, this skips IsValid and the refresh and returns the
            // platform's internal selection object, or null when the type has no platform.
            get
            {
                var physicalConnection = (PhysicalTypes)PhysicalConnection;

                if (interfacePlatforms.ContainsKey(physicalConnection))
                {
                    return interfacePlatforms[physicalConnection].InternalInterfaceSelection;
                }

                return null;

            }
        }

        /// <summary>
        ///     controls the positive or negative logic of the display of a logical link in the data logger controls
        /// </summary>
        /// <returns>true = use positive logic</returns>
        [Browsable(false)]
        public bool IsIdentifiedEcuVariant => Type == ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT &&
                                              Parent.IdentifiedVariant != null &&
                                              Parent.IdentifiedVariant.ShortName.Equals(shortName);

        /// <summary>
        /// Calls IsValid before reading the flag, as the other public getters do.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                IsValid();
                return logicalLinkData.IsSelected;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logical link is collapsed.
        /// </summary>
        public bool LogicalLinkCollapsed
        {
            // Reads the device data directly, without IsValid.
            get => logicalLinkData.IsLogicalLinkCollapsed;
            set
            {
                // Only an actual change is written, tracked and reported. The tracker's NewValue
                // is set on every change, but the dirty event fires only for a selected link.
                if (logicalLinkData.IsLogicalLinkCollapsed != value)
                {
                    logicalLinkData.IsLogicalLinkCollapsed = value;
                    logicalLinkFlagTracker.LogicalLinkCollapsedTracker.NewValue = value;

                    if (IsSelected)
                    {
                        FireDirty();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the logical link data.
        /// </summary>
        /// <value>
        /// The logical link data.
        /// </value>
        public ILogicalLinkData LogicalLinkData => logicalLinkData;

        /// <summary>
        /// Looks the parent up by its short name each time it is read; nothing is cached.
        /// </summary>
        public PmECUDiagnostics2LogicalLink Parent
        {
            get
            {
                IsValid();
                PmECUDiagnostics2LogicalLink parent;
                // An empty parent short name means a top-level link, which returns null straight
                // away.
                if (logicalLinkData.ParentShortName.Length > 0)
                {
                    try
                    {
                        // A name that is not in the collection surfaces as
                        // ArgumentOutOfRangeException, which is turned into a null parent.
                        parent = parentCollection.Item(logicalLinkData.ParentShortName);
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        parent = null;
                    }
                }
                else
                {
                    return null;
                }

                return parent;
            }
        }

        /// <summary>
        ///     Access to indicate the physical connection for the logical link selection.
        /// </summary>
        public ECUDiagnosticsPhysicalConnection PhysicalConnection
        {
            get
            {
                // Calls IsValid, then reads the unchecked internal value.
                IsValid();
                return PhysicalConnectionInternal;
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The new value is applied only after this device-state check returns, so a
                    // failing check leaves the data, the trackers and the valid flags unchanged.
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    PhysicalConnectionInternal = value;
                }
            }
        }

        /// <summary>
        /// Skips IsValid and the device-state check. The ConnectionInfo setter reads it for that
        /// reason, and callers that write it directly take on the public setter's checks
        /// themselves.
        /// </summary>
        public ECUDiagnosticsPhysicalConnection PhysicalConnectionInternal
        {
            get => (ECUDiagnosticsPhysicalConnection)logicalLinkData.PhysicalConnection;
            set
            {
                // Rejects numbers outside the enum, e.g. a cast integer with no named member. The
                // exception message lists the allowed names.
                if (!Enum.IsDefined(typeof(ECUDiagnosticsPhysicalConnection), value))
                {
                    throw new System.ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_PHYSICAL_CONNECTION_NOT_ALLOWED
                                                                 + DiagDeviceExtension2Constants.GetAllowedEnumValues(
                                                                   typeof(ECUDiagnosticsPhysicalConnection)));
                }
                // Simulation check, write, tracking and dirty event happen only when the type
                // really changes.
                if (logicalLinkData.PhysicalConnection != (PhysicalTypes)value)
                {
                    // Switching a selected link to LOGFILE throws a COMException if another
                    // selected link already uses LOGFILE, but only for automation callers.
                    if ((value == ECUDiagnosticsPhysicalConnection.LOGFILE) && IsSelected)
                    {
                        CheckActiveSimulationLogicalLink();
                    }
                    logicalLinkData.PhysicalConnection = (PhysicalTypes)value;
                    // Fetches the tracker again by short name instead of using the cached field.
                    DeviceConfigurationAccess.GeneralFlagTracker.GetLogicalLinkFlagTracker(shortName).PhysicalTracker.NewValue = value;

                    if (IsSelected)
                    {
                        FireDirty();
                    }

                }
                // Runs even when the value did not change. It marks the platform of the current
                // type valid and all others invalid, whatever the link's own Valid state is.
                SetInterfaceValidFlag(true);
            }
        }

        /// <summary>
        ///     Access to indicate the protocol for the logical link.
        /// </summary>
        public ECUDiagnosticsProtocol Protocol
        {
            get
            {
                // Calls IsValid, then returns the unchecked internal value.
                IsValid();
                return ProtocolInternal;
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // As with PhysicalConnection, the protocol changes only after the device-state
                    // check returns.
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    ProtocolInternal = value;
                }
            }
        }

        /// <summary>
        ///     Access to indicate the protocol for the logical link.
        /// </summary>
        public ECUDiagnosticsProtocol ProtocolInternal
        {
            get
            {
                return (ECUDiagnosticsProtocol)logicalLinkData.ProtocolType;
            }
            set
            {
                // A value must both be a defined member and appear in the allowed protocol list. A
                // defined but disallowed protocol is rejected with the same exception.
                if (!Enum.IsDefined(typeof(ECUDiagnosticsProtocol), value)
                    || !ECUDiagnostics2EnumExtender.GetAllowedProtocols().Contains(value))
                {
                    throw new System.ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_PROTOCOL_VALUE_NOT_ALLOWED + DiagDeviceExtension2Constants.GetAllowedEnumValues(typeof(ECUDiagnosticsProtocol)));
                }
                if (logicalLinkData.ProtocolType != (ProtocolTypes)value)
                {

                    logicalLinkData.ProtocolType = (ProtocolTypes)value;
                    IGeneralFlagTracker flagTracker = DeviceConfigurationAccess.GeneralFlagTracker;
                    // The active-protocol tracker is updated only for a selected link. The
                    // configured-protocol tracker below is updated on every change.
                    if (IsSelected)
                    {
                        flagTracker.GetLogicalLinkFlagTracker(ShortName).ActiveProtocolTracker.NewValue = value;
                    }

                    flagTracker.GetLogicalLinkFlagTracker(shortName).ProtocolTracker.NewValue = value;

                    if (IsSelected)
                    {
                        FireDirty();
                    }
                }
            }
        }

        /// <summary>
        ///     Read access to indicate the type of the logical link
        /// </summary>
        public ECUDiagnosticsLogicalLinkType Type
        {
            get
            {
                // Reports the device data's location type, such as EQUIPMENT, VARIANT or
                // IDENTIFIEDVARIANT.
                IsValid();
                return logicalLinkData.LocationType;
            }
        }

        /// <summary>
        /// Keyed by short name, which is also the key Parent uses to find links in the collection.
        /// </summary>
        public override string UniqueIdentifier => shortName;

        public override bool Valid
        {
            // Only the setter is overridden, so reading Valid uses the base implementation.
            set
            {
                base.Valid = value;
                // False switches every platform's valid flag off. True switches on only the
                // platform of the current connection type.
                SetInterfaceValidFlag(value);

                if (variantIdentification != null)
                {
                    variantIdentification.Valid = value;
                }
            }
        }

        /// <summary>
        ///     Read access to indicate if the variant identification has been configured for this logical link.
        /// </summary>
        public IPmECUDiagnostics2VariantIdentification VariantIdentification
        {
            get
            {
                // A null field is re-checked on every read. A link that gains an
                // identified-variant child later gets its identification object on the next read.
                if (null == variantIdentification)
                {
                    if (VariantIdentificationPossible)
                    {
                        variantIdentification = new PmECUDiagnostics2VariantIdentification(this, DeviceStateAccess);
                    }
                    else
                    {
                        variantIdentification = null;
                    }
                }
                return variantIdentification;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the variant identification is possible.
        /// </summary>
        /// <value>
        ///     <c>true</c> if variant identification is possible; otherwise, <c>false</c>.
        /// </value>
        [Browsable(false)]
        public bool VariantIdentificationPossible
        {
            // True only for an EQUIPMENT link that has at least one IDENTIFIEDVARIANT link in the
            // collection whose Parent is this link. For example, equipment E with child variant V
            // typed IDENTIFIEDVARIANT gives true, and E with no such child gives false.
            get
            {
                if (Type == ECUDiagnosticsLogicalLinkType.EQUIPMENT)
                {
                    foreach (PmECUDiagnostics2LogicalLink link in parentCollection)
                    {
                        if (null != link)
                        {
                            // Each link's Parent is looked up by name again here, so this costs
                            // one collection lookup per identified-variant link.
                            if (link.Type == ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT &&
                                null != link.Parent && link.Parent.Equals(this))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the wizard pages helper.
        /// </summary>
        /// <value>
        /// The wizard pages helper used for the communication controller configuration dialog.
        /// </value>
        public DiagnosticsWizardPagesHelper WizardPagesHelper { get; set; }

        /// <summary>
        /// Gets or sets the device configuration access.
        /// </summary>
        /// <value>
        /// The device configuration access.
        /// </value>
        private IDeviceConfigurationAccess DeviceConfigurationAccess { get; set; }

        /// <summary>
        /// Gets or sets the device state access.
        /// </summary>
        /// <value>
        /// The device state access.
        /// </value>
        private IDeviceStateAccess DeviceStateAccess { get; set; }

        /// <summary>
        /// Copies the values of this instance to the provided <paramref name="targetLink" />.
        /// </summary>
        /// <param name="targetLink">
        /// The target logical link the values of this instance are copied to. This logical link has to be of type
        /// <see cref="torneTec.PlatformManagement.Automation.ECUDiagnosticsLogicalLinkType.EQUIPMENT" />,
        /// <see cref="torneTec.PlatformManagement.Automation.ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT" />
        /// or a <see cref="torneTec.PlatformManagement.Automation.ECUDiagnosticsLogicalLinkType.VARIANT" /> with equal protocol.
        /// </param>
        /// <exception cref="System.Runtime.InteropServices.COMException">Only equipment, identified variant and variant with equal protocol are possible for target logical link.</exception>
        public void CopyConfigurationValuesTo(PmECUDiagnostics2LogicalLink targetLink)
        {
            // The selection object checks the target's type and protocol, as the exception
            // documentation above describes.
            logicalLinkSelection.CopyConfigurationValues(this, targetLink);
        }

        /// <summary>
        ///     Deselect a logical link
        /// </summary>
        public void Deselect()
        {
            // A link that is already deselected causes no tracker write and no event, but the
            // device-state check still runs and can throw.
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                if (IsSelected)
                {
                    logicalLinkData.IsSelected = false;
                    DeviceConfigurationAccess.GeneralFlagTracker.GetLogicalLinkFlagTracker(ShortName).SelectionTracker.NewValue = false;
                    FireDirty();
                }
            }
        }

        /// <summary>
        /// Identifies the variant logical link.
        /// </summary>
        /// <returns></returns>
        public PmECUDiagnostics2LogicalLink IdentifyVariant()
        {
            // Delegates to the shared selection object, which has the context of all links.
            return logicalLinkSelection.IdentifyVariant(this);
        }

        #region private Methods

        /// <summary>
        /// Verifies that there is only one ECU Simulation LogicalLink with selection flag
        /// </summary>
        private void CheckActiveSimulationLogicalLink()
        {
            // Interactive callers skip the check entirely, so the single-simulation rule is
            // enforced only for automation calls.
            if (AutomationFlag.IsAutomated)
            {
                foreach (PmECUDiagnostics2LogicalLink link in parentCollection)
                {
                    // The first other selected LOGFILE link found is named in the exception
                    // message.
                    if (!link.Equals(this) && link.IsSelected && (link.PhysicalConnection == ECUDiagnosticsPhysicalConnection.LOGFILE))
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_ONLY_ONE_LOGICAL_LINK_WITH_SIMULATION + link.ShortName);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        ///     Select a logical link
        /// </summary>
        public void Select()
        {
            // Calls IsValid and the device-state check even when the link is already selected, in
            // which case nothing else happens.
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                if (!this.IsSelected)
                {
                    //if link is an equipment or an identified variant, deselect the parent and all other links below it
                    if (logicalLinkData.LocationType == ECUDiagnosticsLogicalLinkType.EQUIPMENT || logicalLinkData.LocationType == ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT)
                    {
                        // Holds the link whose children get deselected: the parent for an
                        // identified variant, this link itself for equipment.
                        PmECUDiagnostics2LogicalLink parent;
                        if (logicalLinkData.LocationType == ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT)
                        {
                            // The parent is deselected first, through its public Deselect with its
                            // own checks and dirty event.
                            parent = Parent;
                            parent.Deselect();
                        }
                        else
                        {
                            parent = this;
                        }

                        // E.g. equipment E with children V1 (selected) and V2: selecting V2 as
                        // identified variant deselects E and V1 before selecting V2, and selecting
                        // E deselects V1 and V2. Each link actually deselected raises its own
                        // dirty event.
                        foreach (PmECUDiagnostics2LogicalLink link in parentCollection)
                        {
                            if (null != link && !link.Equals(this) && null != link.Parent && link.Parent.Equals(parent))
                            {
                                link.Deselect();
                            }
                        }
                    }

                    // This check runs after the parent and siblings have been deselected, so a
                    // COMException here leaves those deselections in place and this link
                    // unselected.
                    if (this.PhysicalConnection == ECUDiagnosticsPhysicalConnection.LOGFILE)
                    {
                        CheckActiveSimulationLogicalLink();
                    }

                    // The data flag, the selection tracker and the event are updated together, the
                    // same way Deselect does it.
                    logicalLinkData.IsSelected = true;
                    DeviceConfigurationAccess.GeneralFlagTracker.GetLogicalLinkFlagTracker(ShortName).SelectionTracker.NewValue = true;
                    FireDirty();
                }
            }
        }

        /// <summary>
        /// Selects the identified variant logical link and copies all settings.
        /// </summary>
        /// <param name="identifiedVariant">The identified variant.</param>
        /// <returns></returns>
        public bool SelectIdentifiedVariant(PmECUDiagnostics2LogicalLink identifiedVariant)
        {
            // Null means no variant was identified and returns false without selecting anything.
            if (identifiedVariant != null)
            {
                // Copying happens before Select, so the variant already has the base configuration
                // when its selection raises the dirty event.
                if (LogicalLinkData.CopyBaseVariantConfiguration)
                {
                    CopyConfigurationValuesTo(identifiedVariant);
                }

                // Exceptions from Select, such as the simulation check, propagate instead of
                // producing false.
                identifiedVariant.Select();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Must be called before Parent, Select, IdentifiedVariant changes or
        /// VariantIdentificationPossible are used, since all of them read this collection.
        /// </summary>
        public void SetParentCollection(PmECUDiagnostics2LogicalLinks parentCollection)
        {
            this.parentCollection = parentCollection;
        }

        /// <summary>
        /// Updates the hardware info for the logical link.
        /// </summary>
        /// <param name="physicalTypes">The physical types.</param>
        public void UpdateAvailableChannelsAndCurrentSelection(PhysicalTypes physicalTypes)
        {
            // Throws KeyNotFoundException for physical types other than CAN, K-Line and LAN.
            interfacePlatforms[physicalTypes].UpdateAvailableChannelsAndCurrentSelection();
        }

        /// <summary>
        /// Resets the tracking baseline: each platform updates its own part, then the link's old
        /// values are set to the current state. The public getters used here run IsValid.
        /// </summary>
        public void UpdateLogicalLinkFlagTracker()
        {
            foreach (InterfaceInformations information in interfacePlatforms.Values)
            {
                information.InterfacePlatform.UpdateLogicalLinkFlagTracker();
            }
            logicalLinkFlagTracker.LogicalLinkCollapsedTracker.OldValue = LogicalLinkCollapsed;
            // The active-protocol and configured-protocol trackers get the same baseline, the
            // current protocol.
            logicalLinkFlagTracker.ActiveProtocolTracker.OldValue = Protocol;
            logicalLinkFlagTracker.ProtocolTracker.OldValue = Protocol;
            logicalLinkFlagTracker.SelectionTracker.OldValue = IsSelected;
            logicalLinkFlagTracker.PhysicalTracker.OldValue = PhysicalConnection;
        }

        /// <summary>
        /// Order matters: the names and data are replaced first, so the tracker update and the
        /// valid flags below work on the new data's physical connection.
        /// </summary>
        public void UpdateValues(ILogicalLinkData data)
        {
            UpdateValues(data.ShortName, data.LongName, data.Description);
            logicalLinkData = data;
            DeviceConfigurationAccess.GeneralFlagTracker.GetLogicalLinkFlagTracker(shortName).UpdateLogicalLinkData(data);
            // Clears any earlier identification result, because it belonged to the previous data.
            IdentifiedVariant = null;
            SetInterfaceValidFlag(true);
        }

        /// <summary>
        ///     Fires the LogicalLinkDirty event
        /// </summary>
        protected void FireDirty()
        {
            // The null check avoids a NullReferenceException when nothing is subscribed. Handlers
            // run synchronously on the caller's thread.
            if (LogicalLinkDirty != null)
            {
                LogicalLinkDirty();
            }
        }

        /// <summary>
        /// E.g. with the link on K-Line and valid true: the K-Line platform gets true, CAN and LAN
        /// get false. With valid false, all three get false.
        /// </summary>
        private void SetInterfaceValidFlag(bool valid)
        {
            foreach (KeyValuePair<PhysicalTypes, InterfaceInformations> interfaceInformation in interfacePlatforms)
            {
                if ((interfaceInformation.Key == logicalLinkData.PhysicalConnection) && valid)
                {
                    interfaceInformation.Value.SetValidFlag(true);
                }
                else
                {
                    interfaceInformation.Value.SetValidFlag(false);
                }
            }
        }

        /// <summary>
        /// Callbacks handed to the CAN platform. This one casts ConnectionInfo to
        /// IHardwareInterface, which throws InvalidCastException if the stored object does not
        /// implement it.
        /// </summary>
        private IHardwareInterface bv() { return this.HwConnectionInfo; }
        private ILogicalLinkData bw() { return this.LogicalLinkData; }
        /// <summary>
        /// Used by the platforms to report their own changes. Like the link's own setters, it fires
        /// the dirty event only while the link is selected.
        /// </summary>
        private void bx() { if (this.IsSelected) { this.FireDirty(); } }
        private IHardwareInterface bz() { return this.HwConnectionInfo; }
        private ILogicalLinkData ca() { return this.LogicalLinkData; }
        private void cc() { if (this.IsSelected) { this.FireDirty(); } }
        /// <summary>
        /// The Ethernet platform's callback returns ConnectionInfo as IDoIpInterface. This matches
        /// the DoIpInterfaceData default the ConnectionInfo setter installs for LAN.
        /// </summary>
        private IDoIpInterface cd() { return this.DoIpConnectionInfo; }
        private ILogicalLinkData ce() { return this.LogicalLinkData; }
        private void cf() { if (this.IsSelected) { this.FireDirty(); } }
        private DiagnosticsDefaultNumericDisplayMode cg() { return this.DeviceConfigurationAccess.DisplayModeFlags; }


        /// <summary>
        /// An explicit cast, so a stored object that does not implement IHardwareInterface throws
        /// InvalidCastException when read.
        /// </summary>
        private IHardwareInterface HwConnectionInfo { get => ((IHardwareInterface)this.ConnectionInfo); }

        /// <summary>
        /// Also an explicit cast, so a stored object that does not implement IDoIpInterface throws
        /// InvalidCastException when read.
        /// </summary>
        private IDoIpInterface DoIpConnectionInfo { get => ((IDoIpInterface)this.ConnectionInfo); }
    }
}
