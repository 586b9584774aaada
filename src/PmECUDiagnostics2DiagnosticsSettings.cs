/*
 * Holds the diagnostics settings of a device and exposes them to COM and to a property grid. Four
 * flags live in a connection-check object that is fetched lazily from the device configuration
 * access, changed in place and stored back as a clone after every change.
 * DiagComParameterLimitsCheck instead reads and writes an integer device property and then updates
 * the active logical links. Each explicit interface member either routes the call through
 * m_STAInvoker or, for setters, first consults the AppDomain's ConfigurationAllowed data and then
 * calls the public property.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using torneTec.PlatformManagement.Automation;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.Automation;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C30DA93B-3329-45F1-B657-852D1102CAE0")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DiagnosticsSettings))]
    public class PmECUDiagnostics2DiagnosticsSettings : AECUDiagnostics2Object,
                                                        IPmECUDiagnostics2DiagnosticsSettings,
                                                        INotifyPropertyChanged,
                                                        INeedsDeviceConfigurableCheck
    {
        /// <summary>
        /// Every explicit interface member consults this to decide whether the call must go through
        /// Call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Raised by the CyclicConnectionStateCheck setter and by OnActiveDatabaseChanged. The
        /// other DiagnosticSettingChanged events follow the same pattern for their own flags.
        /// </summary>
        public event DiagnosticSettingChanged CyclicConnectionstateCheckChanged;
        public event DiagnosticSettingChanged ExecuteStartCommChanged;
        public event DiagnosticSettingChanged ExecuteTesterChanged;
        /// <summary>
        /// Raised only for CyclicConnectionStateCheck and DiagComParameterLimitsCheck.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        public event DiagnosticSettingChanged StartUnpluggedChanged;

        /// <summary>
        /// Backing cache for ConnectionCheckData; null means not yet loaded.
        /// OnActiveDatabaseChanged refreshes it only when it is not null.
        /// </summary>
        private IConnectionCheckData connectionCheckData = null;
        /// <summary>
        /// May be null; UpdateActiveLogicalLinks then has no links to update.
        /// </summary>
        private readonly DiagPlatform2 diagPlatform = null;

        public PmECUDiagnostics2DiagnosticsSettings(IDeviceStateAccess deviceStateAccess, IDeviceConfigurationAccess deviceConfigurationAccess, DiagPlatform2 diagPlatform)
        {
            // The two accesses back every property below. DeviceState serves the configurability
            // check, and DeviceConfigurationAccess reads and stores the values.
            DeviceState = deviceStateAccess;
            DeviceConfigurationAccess = deviceConfigurationAccess;
            this.diagPlatform = diagPlatform;

        }

        [Browsable(false)]
        public bool CyclicConnectionStateCheck
        {
            get
            {
                // IsValid runs before each read and write. Every access then happens inside a
                // DiagDeviceExtensionInnerCall scope that is disposed when the using block ends.
                IsValid();

                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckData.CyclicConnectionCheck;
                }
            }
            set
            {
                IsValid();

                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Order matters: the cached object is changed first and then stored as a
                    // clone. So the stored copy already holds the new value when PropertyChanged
                    // and the event are raised. Both fire even when the value did not change.
                    ConnectionCheckData.CyclicConnectionCheck = value;
                    SerializeConnectionCheck();
                    FirePropertyChanged("CyclicConnectionStateCheck");

                    if (CyclicConnectionstateCheckChanged != null)
                        CyclicConnectionstateCheckChanged();
                }
            }
        }

        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            // Returns the device state access itself, seen through its IDeviceConfigurable side.
            get { return DeviceState; }
        }

        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // True only when the device is configurable (queried with false) and is
                    // disconnected with its primitives idle. For example, a device that is
                    // configurable but still connected gives false.
                    if ((DeviceState.IsDeviceConfigurable(false)) &&
                        (DeviceState.IsDisconnectedAndPrimitivesIdle))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    // Any exception from the two queries is reported as not possible rather than
                    // passed on.
                    return false;
                }
            }
        }

        /// <summary>
        /// DiagComParameterLimitsCheck is the only browsable setting here, and its
        /// DependencyInvokeBinding attribute names DeviceConfigurationPossible.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding("DeviceConfigurationPossible", true)]
        [SortOrder(100)]
        [HelpID(50409473)]
        [LocalizableCategory("PROPERTY_DIAGNOSTICS_SETTINGS_CATEGORY", //$NON-NLS-1$
                            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", //$NON-NLS-1$
                            "torneTec.Platform.DiagDevice2Extension", 10)] //$NON-NLS-1$
        [LocalizableDescription("PROPERTY_DIAGNOSTICS_SETTINGS_DIAG_COM_PARAMETER_LIMITS_CHECK_DESCRIPTION", //$NON-NLS-1$
                            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", //$NON-NLS-1$
                            "torneTec.Platform.DiagDevice2Extension")] //$NON-NLS-1$
        [LocalizableDisplayName("PROPERTY_DIAGNOSTICS_SETTINGS_DIAG_COM_PARAMETER_LIMITS_CHECK_DISPLAY_NAME", //$NON-NLS-1$
                            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", //$NON-NLS-1$
                            "torneTec.Platform.DiagDevice2Extension")] //$NON-NLS-1$
        public bool DiagComParameterLimitsCheck
        {
            get
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // The device returns an object that is unboxed to int, and any positive value
                    // means true. So 1 gives true, while 0 or a negative value gives false. A
                    // value that is not a boxed int makes the cast throw.
                    return ((int)DeviceConfigurationAccess.GetPropertyValueFromDevice("DiagComParameterLimitsCheck") > 0);
                }
            }
            set
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Stored as 1 or 0, which matches the getter's greater-than-zero test.
                    DeviceConfigurationAccess.SetPropertyValueToDevice("DiagComParameterLimitsCheck", (value) ? 1 : 0);
                    FirePropertyChanged("DiagComParameterLimitsCheck");

                    // Runs after the value is on the device and PropertyChanged has fired, and
                    // asks each active logical link to update its DiagCOM collections.
                    this.UpdateActiveLogicalLinks();
                }
            }
        }

        [Browsable(false)]
        public bool ExecuteStartCommDuringConnectionCheck
        {
            get
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckData.ExecuteStartComm;
                }
            }
            set
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Uses the same write-then-store order as CyclicConnectionStateCheck, but
                    // raises only ExecuteStartCommChanged and no PropertyChanged.
                    ConnectionCheckData.ExecuteStartComm = value;
                    SerializeConnectionCheck();

                    if (ExecuteStartCommChanged != null)
                        ExecuteStartCommChanged();
                }
            }
        }

        [Browsable(false)]
        public bool ExecuteTesterPresentDuringConnectionCheck
        {
            get
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckData.ExecuteTesterPresent;
                }
            }
            set
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Stored like the other connection-check flags; only ExecuteTesterChanged is
                    // raised.
                    ConnectionCheckData.ExecuteTesterPresent = value;
                    SerializeConnectionCheck();

                    if (ExecuteTesterChanged != null)
                        ExecuteTesterChanged();
                }
            }
        }

        [Browsable(false)]
        public bool StartUnplugged
        {
            get
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckData.StartUnplugged;
                }
            }
            set
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall innerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Unlike the other setters, this one compares first, reading through its own
                    // getter (a second IsValid and inner call). An unchanged value stores nothing
                    // and raises no event.
                    if (StartUnplugged != value)
                    {
                        ConnectionCheckData.StartUnplugged = value;
                        SerializeConnectionCheck();

                        if (StartUnpluggedChanged != null)
                            StartUnpluggedChanged();
                    }
                }
            }
        }

        bool IPmECUDiagnostics2DiagnosticsSettings.CyclicConnectionStateCheck
        {
            get
            {
                // When InvokeRequired is true, the lambda casts back to the interface so the call
                // re-enters this same member through Call. Otherwise the public property is read
                // inside an AutomationFlag scope.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(() => ((IPmECUDiagnostics2DiagnosticsSettings)this).CyclicConnectionStateCheck));
                else
                {
                    using (new AutomationFlag(true))
                        return CyclicConnectionStateCheck;
                }
            }
            set
            {
                // The routed call re-enters this setter, so the configuration check below runs on
                // the pass where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(v => ((IPmECUDiagnostics2DiagnosticsSettings)this).CyclicConnectionStateCheck = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Configuration is refused only when the AppDomain holds an object[] of
                        // exactly two items whose first is the bool false and whose second is a
                        // string; that string becomes the exception message. For example, {false,
                        // "text"} throws. {false, null}, {true, "text"}, no data, or three items
                        // all let the set go ahead.
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if ((data != null) && (data.Length == 2))
                        {
                            if (data[0] is bool && (bool)data[0] == false)
                            {
                                string message = data[1] as string;
                                if (message != null)
                                    throw new InvalidOperationException(message);
                            }
                        }

                        CyclicConnectionStateCheck = value;
                    }
                }
            }
        }

        bool IPmECUDiagnostics2DiagnosticsSettings.DiagComParameterLimitsCheck
        {
            get
            {
                // Routes the call the same way as the other interface getters. None of the getters
                // consult the ConfigurationAllowed data.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(() => ((IPmECUDiagnostics2DiagnosticsSettings)this).DiagComParameterLimitsCheck));
                else
                {
                    using (new AutomationFlag(true))
                        return DiagComParameterLimitsCheck;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(v => ((IPmECUDiagnostics2DiagnosticsSettings)this).DiagComParameterLimitsCheck = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed test as in CyclicConnectionStateCheck; a
                        // refusal throws before the device is touched.
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if ((data != null) && (data.Length == 2))
                        {
                            if (data[0] is bool && (bool)data[0] == false)
                            {
                                string message = data[1] as string;
                                if (message != null)
                                    throw new InvalidOperationException(message);
                            }
                        }

                        DiagComParameterLimitsCheck = value;
                    }
                }
            }
        }

        bool IPmECUDiagnostics2DiagnosticsSettings.ExecuteStartCommDuringConnectionCheck
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(() => ((IPmECUDiagnostics2DiagnosticsSettings)this).ExecuteStartCommDuringConnectionCheck));
                else
                {
                    using (new AutomationFlag(true))
                        return ExecuteStartCommDuringConnectionCheck;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(v => ((IPmECUDiagnostics2DiagnosticsSettings)this).ExecuteStartCommDuringConnectionCheck = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Same refusal test; on success the public setter stores the flag and
                        // raises ExecuteStartCommChanged.
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if ((data != null) && (data.Length == 2))
                        {
                            if (data[0] is bool && (bool)data[0] == false)
                            {
                                string message = data[1] as string;
                                if (message != null)
                                    throw new InvalidOperationException(message);
                            }
                        }

                        ExecuteStartCommDuringConnectionCheck = value;
                    }
                }
            }
        }

        bool IPmECUDiagnostics2DiagnosticsSettings.ExecuteTesterPresentDuringConnectionCheck
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool>(() => ((IPmECUDiagnostics2DiagnosticsSettings)this).ExecuteTesterPresentDuringConnectionCheck));
                else
                {
                    using (new AutomationFlag(true))
                        return ExecuteTesterPresentDuringConnectionCheck;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                    m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid<bool>(v => ((IPmECUDiagnostics2DiagnosticsSettings)this).ExecuteTesterPresentDuringConnectionCheck = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Same refusal test, run before the public setter.
                        object[] data = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if ((data != null) && (data.Length == 2))
                        {
                            if (data[0] is bool && (bool)data[0] == false)
                            {
                                string message = data[1] as string;
                                if (message != null)
                                    throw new InvalidOperationException(message);
                            }
                        }

                        ExecuteTesterPresentDuringConnectionCheck = value;
                    }
                }
            }
        }

        private IConnectionCheckData ConnectionCheckData
        {
            get
            {
                // Loaded on first use and then kept. If GetGlobalConnectionCheck returns null, the
                // next access asks again.
                if (connectionCheckData == null)
                {
                    connectionCheckData = this.DeviceConfigurationAccess.GetGlobalConnectionCheck();
                }

                return connectionCheckData;
            }
        }

        /// <summary>
        /// Set only in the constructor; it supplies the connection-check data and the
        /// DiagComParameterLimitsCheck device property.
        /// </summary>
        private IDeviceConfigurationAccess DeviceConfigurationAccess
        {
            get;
            set;
        }

        /// <summary>
        /// Set only in the constructor, and also returned by DeviceConfigurableCheck.
        /// </summary>
        private IDeviceStateAccess DeviceState
        {
            get;
            set;
        }

        public void OnActiveDatabaseChanged()
        {
            // When nothing has been loaded yet, nothing is stale: the next ConnectionCheckData
            // access fetches fresh data, so no events are raised.
            if (connectionCheckData != null)
            {
                // Reloaded before the events fire, so handlers that read the flags see the new
                // database's values. PropertyChanged is not raised here.
                connectionCheckData = this.DeviceConfigurationAccess.GetGlobalConnectionCheck();

                if (StartUnpluggedChanged != null)
                    StartUnpluggedChanged();

                if (CyclicConnectionstateCheckChanged != null)
                    CyclicConnectionstateCheckChanged();

                if (ExecuteStartCommChanged != null)
                    ExecuteStartCommChanged();

                if (ExecuteTesterChanged != null)
                    ExecuteTesterChanged();
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void SerializeConnectionCheck()
        {
            // Hands over Clone() of the cached object, not the cached instance that the setters
            // keep changing in place.
            this.DeviceConfigurationAccess.SetGlobalConnectionCheck(ConnectionCheckData.Clone());
        }

        /// <summary>
        /// Updates the active logical links.
        /// </summary>
        private void UpdateActiveLogicalLinks()
        {
            // Without a platform the update is skipped. Otherwise the foreach casts each item of
            // ActiveLogicalLinks to PmECUDiagnostics2ActiveLogicalLink.
            if (this.diagPlatform != null)
            {
                foreach (PmECUDiagnostics2ActiveLogicalLink alink in this.diagPlatform.ActiveLogicalLinks)
                {
                    alink.UpdateDiagCOMCollections();
                }
            }
        }
    }
}
