/*
 * Exposes a device's general platform settings to a property grid and to COM automation: platform
 * enable, status display, start and resume online calibration, and automatic reconnect. Each
 * public override runs the access strategy's CheckAccessability before delegating to
 * GeneralSettingsBase. The explicit IPmECUDiagnostics2GeneralSettings members re-dispatch through
 * m_STAInvoker when it reports InvokeRequired. Otherwise their setters first honour a
 * configuration veto stored in the AppDomain, then go through the public properties. Turning
 * StartUnplugged on in the attached DiagnosticsSettings forces the start and reconnect behaviors
 * and saves the old pair, which is restored when it is turned off.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Represents value access to some relevant device configuration options
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(IPmECUDiagnostics2GeneralSettings)),
    ClassInterface(ClassInterfaceType.None),
    Guid("21EBAD5B-858E-47F3-B940-7C6F71C7ECC7"),
    System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2PlatformGeneralSettings : GeneralSettingsBase, IPmECUDiagnostics2GeneralSettings, INotifyPropertyChanged, IRestrictEnumeration, INeedsDeviceConfigurableCheck
    {
        /// <summary>
        /// Built once from this instance. Every public setting accessor calls its
        /// CheckAccessability, and Valid reads and writes its Valid flag, so the class keeps no
        /// validity state of its own.
        /// </summary>
        private readonly IAccessableStrategy accessStrategy;
        /// <summary>
        /// Start behavior to restore when StartUnplugged is switched off. Every
        /// StartOnlineCalibrationBehavior set overwrites it, which is why OnStartUnpluggedChanged
        /// writes it back after forcing its own value.
        /// </summary>
        private OnlineCalibrationBehavior previousOnlineCalibrationBehavior;
        /// <summary>
        /// Reconnect counterpart of previousOnlineCalibrationBehavior, overwritten by every
        /// AutomaticReconnectBehavior set.
        /// </summary>
        private AutomaticReconnectBehavior previousReconnectBehavior;
        /// <summary>
        /// Source of the StartUnplugged flag; stays null until DiagnosticsSettings is assigned, and
        /// StartUnpluggedDependentValueChangeable reports false while it is null.
        /// </summary>
        private PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;

        /// <summary>
        /// Consulted by every explicit interface member to decide whether the call must be
        /// re-dispatched through it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


        /// <summary>
        /// deviceConfigurable and deviceStateAccess are stored without checks. If either is null,
        /// DeviceConfigurationPossible catches the resulting exception and reports false, which
        /// makes the bound properties read-only in the grid.
        /// </summary>
        public PmECUDiagnostics2PlatformGeneralSettings(DeviceExtensionBase device, IDeviceConfigurable deviceConfigurable, IDeviceStateAccess deviceStateAccess)
            : base(device)
        {
            //standard access strategy
            accessStrategy = SimpleAccessabilityStrategyFactory.CreateAccessableStrategy(this);

            DeviceConfigurableCheck = deviceConfigurable;
            DeviceState = deviceStateAccess;
        }

        /// <summary>
        /// Enables/Disables the platform containing this ECUDiagnostics2 device.
        /// </summary>
        /// <value>true if the platform should be enabled, false if it should be disabled</value>
        public override bool EnablePlatform
        {
            get
            {
                AccessStrategy.CheckAccessability();
                return base.EnablePlatform;
            }

            set
            {
                // The check runs before the base assignment, so if it throws, the platform setting
                // is left unchanged.
                AccessStrategy.CheckAccessability();
                base.EnablePlatform = value;
            }
        }

        /// <summary>
        /// Specifies the automatic behavior when a reconnect on failure occurs.
        /// </summary>
        [BrowsableAttribute(true)]
        [DependencyInvokeBindingAttribute("StartUnpluggedDependentValueChangeable", true)]
        public override AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            get
            {
                AccessStrategy.CheckAccessability();
                return base.AutomaticReconnectBehavior;
            }

            set
            {
                AccessStrategy.CheckAccessability();

                base.AutomaticReconnectBehavior = value;
                // Recording the value here makes the most recent explicit choice the one that
                // OnStartUnpluggedChanged later restores.
                previousReconnectBehavior = value;

                // ResumeOnlineCalibrationBehaviorEnabled depends on this value, since OnOpen locks
                // the resume behavior, so both grid rows are refreshed after every set.
                UpdateGridProperty("AutomaticReconnectBehavior");
                UpdateGridProperty("ResumeOnlineCalibrationBehavior");
            }

        }

        /// <summary>
        /// Used for checking if device is configurable.
        /// </summary>
        [BrowsableAttribute(false)]
        public IDeviceConfigurable DeviceConfigurableCheck { get; set; }

        /// <summary>
        /// Returns true, if device configurable and no primitive running, otherwise false.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // Both conditions must hold. Any exception from either dependency, including
                    // one that is null, lands in the catch and yields false, so the grid shows the
                    // dependent properties as locked instead of failing.
                    if (DeviceConfigurableCheck.IsDeviceConfigurable(false) && (DeviceState.IsDisconnectedAndPrimitivesIdle == true))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the object which handles start unplugged behavior
        /// </summary>
        [BrowsableAttribute(false)]
        public PmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings
        {
            get
            {
                return diagnosticsSettings;
            }
            set
            {
                // The field is assigned before subscribing, so assigning null leaves it null and
                // then throws. Each assignment adds a subscription: setting the same object twice
                // runs the handler twice per change, and a replaced object keeps
                // OnStartUnpluggedChanged subscribed.
                diagnosticsSettings = value;
                diagnosticsSettings.StartUnpluggedChanged += OnStartUnpluggedChanged;
            }

        }

        /// <summary>
        /// Enables/Disables the status information display.
        /// </summary>
        [BrowsableAttribute(true)]
        [DependencyInvokeBindingAttribute("DeviceConfigurationPossible", true)]
        public override bool DisplayStatusInformation
        {
            get
            {
                AccessStrategy.CheckAccessability();
                return base.DisplayStatusInformation;
            }

            set
            {
                AccessStrategy.CheckAccessability();
                base.DisplayStatusInformation = value;
            }
        }


        /// <summary>
        /// Specifies the device online calibration behavior when a device is resumed.
        /// </summary>
        [BrowsableAttribute(true)]
        [DependencyInvokeBinding("ResumeOnlineCalibrationBehaviorEnabled", true)]
        public override OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get
            {
                AccessStrategy.CheckAccessability();
                return base.ResumeOnlineCalibrationBehavior;
            }
            set
            {
                AccessStrategy.CheckAccessability();
                base.ResumeOnlineCalibrationBehavior = value;
            }
        }


        /// <summary>
        /// Determines the edit state of the ResumeOnlineCalibrationBehavior property.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool ResumeOnlineCalibrationBehaviorEnabled
        {
            get
            {
                // Example: for a configurable, idle device with reconnect set to OnOpen this is
                // false, so the grid locks ResumeOnlineCalibrationBehavior; with UserActivity it
                // is true.
                return DeviceConfigurationPossible && (AutomaticReconnectBehavior != AutomaticReconnectBehavior.OnOpen);
            }
        }

        /// <summary>
        /// Specifies the device online calibration behavior when a device is started.
        /// </summary>
        [BrowsableAttribute(true)]
        [DependencyInvokeBindingAttribute("StartUnpluggedDependentValueChangeable", true)]
        public override OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get
            {
                AccessStrategy.CheckAccessability();
                return base.StartOnlineCalibrationBehavior;
            }
            set
            {
                AccessStrategy.CheckAccessability();
                // StartUnplugged is refused with ArgumentException only when the adapter reports
                // exactly 0. The test comes before the base assignment, so a refused set leaves
                // both the setting and previousOnlineCalibrationBehavior as they were.
                if (value == OnlineCalibrationBehavior.StartUnplugged)
                    if (new CmnDSConfigurationAdapter().EnableStartUnplugged == 0)
                        throw new ArgumentException();
                base.StartOnlineCalibrationBehavior = value;
                previousOnlineCalibrationBehavior = value;
            }
        }

        /// <summary>
        /// Handler for DiagnosticsSettings.StartUnpluggedChanged. It reads DiagnosticsSettings, so
        /// it must only run once that property holds an object.
        /// </summary>
        public void OnStartUnpluggedChanged()
        {
            if (DiagnosticsSettings.StartUnplugged)
            {
                // The current pair is captured first because the two setters below overwrite the
                // previous fields with the forced values; the captured pair is written back
                // afterwards. Example: Start X and reconnect OnOpen become StartUnplugged and
                // UserActivity, with previous fields X and OnOpen. If the start setter refuses
                // StartUnplugged, the exception leaves reconnect and the saved pair unchanged.
                OnlineCalibrationBehavior tmpOnlineBehavior = StartOnlineCalibrationBehavior;
                AutomaticReconnectBehavior tmpReconnectBehavior = AutomaticReconnectBehavior;
                StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.StartUnplugged;
                AutomaticReconnectBehavior = AutomaticReconnectBehavior.UserActivity;
                previousOnlineCalibrationBehavior = tmpOnlineBehavior;
                previousReconnectBehavior = tmpReconnectBehavior;
            }
            else
            {
                // Restores only while both settings still hold the forced pair; if either was
                // edited meanwhile, the current values stay. Restoring through the setters also
                // sets the previous fields to the restored values.
                if (StartOnlineCalibrationBehavior == OnlineCalibrationBehavior.StartUnplugged && AutomaticReconnectBehavior == AutomaticReconnectBehavior.UserActivity)
                {
                    StartOnlineCalibrationBehavior = previousOnlineCalibrationBehavior;
                    AutomaticReconnectBehavior = previousReconnectBehavior;
                }
            }

            // Both rows are refreshed in either branch, even when no value changed.
            UpdateGridProperty("AutomaticReconnectBehavior");
            UpdateGridProperty("StartOnlineCalibrationBehavior");
        }

        /// <summary>
        /// Determines the edit state of some dependent property values like: 
        /// StartOnlineCalibrationBehavior (exception Unplugged==true)
        /// </summary>
        [BrowsableAttribute(false)]
        public bool StartUnpluggedDependentValueChangeable
        {
            get
            {
                // Target of the DependencyInvokeBinding on StartOnlineCalibrationBehavior and
                // AutomaticReconnectBehavior. It is false while StartUnplugged is on, so the
                // forced pair cannot be edited in the grid.
                return DeviceConfigurationPossible && (DiagnosticsSettings != null) && (!DiagnosticsSettings.StartUnplugged);
            }
        }

        /// <summary>
        /// Gets or sets the valid state of the AccessableStrategy.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool Valid
        {
            get
            {
                return accessStrategy.Valid;
            }

            set
            {
                accessStrategy.Valid = value;
            }
        }

        /// <summary>
        /// Set once in the constructor and read only by DeviceConfigurationPossible.
        /// </summary>
        protected IDeviceStateAccess DeviceState { get; set; }

        private IAccessableStrategy AccessStrategy
        {
            get
            {
                return accessStrategy;
            }
        }

        #region Overrides
        /// <summary>
        /// Hides rather than overrides the base method. Only calls made through this class's type,
        /// such as the explicit interface member below, get the StartUnplugged check; calls through
        /// a GeneralSettingsBase reference reach the base method directly. A new
        /// CmnDSConfigurationAdapter is created on each call.
        /// </summary>
        public new bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
        {
            if (behavior == OnlineCalibrationBehavior.StartUnplugged)
            {
                if (new CmnDSConfigurationAdapter().EnableStartUnplugged == 0)
                    return false;
            }

            return base.SupportsStartOnlineCalibrationBehavior(behavior);
        }


        #endregion

        #region IPmECUDiagnostics2PlatformGeneralSettings Members

        bool IPmECUDiagnostics2GeneralSettings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior Behavior)
        {
            // Pattern shared by all explicit members. When InvokeRequired is true, a delegate
            // bound by name to this same explicit member is handed to m_STAInvoker.Call. Otherwise
            // the work runs inside an AutomationFlag scope that is disposed when the member
            // returns.
            if (m_STAInvoker.InvokeRequired == true)
            {
                STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.SupportsStartOnlineCalibrationBehavior");
                return m_STAInvoker.Call<bool, OnlineCalibrationBehavior>(myWrapper, Behavior);
            }
            else
                using (new AutomationFlag(true))
                    return this.SupportsStartOnlineCalibrationBehavior(Behavior);
        }

        /// <summary>
        /// Unlike the start variant, no StartUnplugged check is added here; the call goes straight
        /// to SupportsResumeOnlineCalibrationBehavior.
        /// </summary>
        bool IPmECUDiagnostics2GeneralSettings.SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior Behavior)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.SupportsResumeOnlineCalibrationBehavior");
                return m_STAInvoker.Call<bool, OnlineCalibrationBehavior>(myWrapper, Behavior);
            }
            else
                using (new AutomationFlag(true))
                    return SupportsResumeOnlineCalibrationBehavior(Behavior);
        }

        AutomaticReconnectBehavior IPmECUDiagnostics2GeneralSettings.AutomaticReconnectBehavior
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<AutomaticReconnectBehavior> myWrapper = (STAInvoker.STACallWrapper<AutomaticReconnectBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<AutomaticReconnectBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.get_AutomaticReconnectBehavior");
                    return m_STAInvoker.Call<AutomaticReconnectBehavior>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return AutomaticReconnectBehavior;
                    }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior> myWrapper = (STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<AutomaticReconnectBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.set_AutomaticReconnectBehavior");
                    m_STAInvoker.Call<AutomaticReconnectBehavior>(myWrapper, value);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        // An automation host can block configuration by storing a two-element
                        // object array under this AppDomain key. Element 0 false plus a string in
                        // element 1 throws InvalidOperationException with that string as the
                        // message. Any other shape lets the set proceed: no data, another length,
                        // a non-bool flag, true, or a non-string reason.
                        object[] conf = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (conf != null)
                        {
                            if (conf.Length == 2)
                            {
                                if (conf[0] is bool)
                                {
                                    if ((bool)conf[0] == false)
                                    {
                                        string reason = conf[1] as string;
                                        if (reason != null)
                                            throw new InvalidOperationException(reason);
                                    }
                                }
                            }
                        }
                        // Assigned through the public property, so the access check, the update of
                        // previousReconnectBehavior and both grid refreshes still apply.
                        AutomaticReconnectBehavior = value;
                    }
            }
        }

        OnlineCalibrationBehavior IPmECUDiagnostics2GeneralSettings.ResumeOnlineCalibrationBehavior
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapper<OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.get_ResumeOnlineCalibrationBehavior");
                    return m_STAInvoker.Call<OnlineCalibrationBehavior>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return ResumeOnlineCalibrationBehavior;
                    }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.set_ResumeOnlineCalibrationBehavior");
                    m_STAInvoker.Call<OnlineCalibrationBehavior>(myWrapper, value);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed veto as in the AutomaticReconnectBehavior
                        // setter, checked before any value is written.
                        object[] conf = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (conf != null)
                        {
                            if (conf.Length == 2)
                            {
                                if (conf[0] is bool)
                                {
                                    if ((bool)conf[0] == false)
                                    {
                                        string reason = conf[1] as string;
                                        if (reason != null)
                                            throw new InvalidOperationException(reason);
                                    }
                                }
                            }
                        }
                        // Assigned through the public override, so CheckAccessability still runs
                        // after the veto passes.
                        ResumeOnlineCalibrationBehavior = value;
                    }
            }
        }

        bool IPmECUDiagnostics2GeneralSettings.DisplayStatusInformation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<bool> myWrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.get_DisplayStatusInformation");
                    return m_STAInvoker.Call<bool>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return DisplayStatusInformation;
                    }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<bool> myWrapper = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.set_DisplayStatusInformation");
                    m_STAInvoker.Call<bool>(myWrapper, value);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed veto; a vetoed call throws before the status
                        // display setting is touched.
                        object[] conf = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (conf != null)
                        {
                            if (conf.Length == 2)
                            {
                                if (conf[0] is bool)
                                {
                                    if ((bool)conf[0] == false)
                                    {
                                        string reason = conf[1] as string;
                                        if (reason != null)
                                            throw new InvalidOperationException(reason);
                                    }
                                }
                            }
                        }
                        DisplayStatusInformation = value;
                    }
            }
        }

        bool IPmECUDiagnostics2GeneralSettings.EnablePlatform
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<bool> myWrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.get_EnablePlatform");
                    return m_STAInvoker.Call<bool>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return EnablePlatform;
                    }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<bool> myWrapper = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.set_EnablePlatform");
                    m_STAInvoker.Call<bool>(myWrapper, value);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed veto, applied before the platform is enabled
                        // or disabled.
                        object[] conf = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (conf != null)
                        {
                            if (conf.Length == 2)
                            {
                                if (conf[0] is bool)
                                {
                                    if ((bool)conf[0] == false)
                                    {
                                        string reason = conf[1] as string;
                                        if (reason != null)
                                            throw new InvalidOperationException(reason);
                                    }
                                }
                            }
                        }
                        EnablePlatform = value;
                    }
            }
        }

        OnlineCalibrationBehavior IPmECUDiagnostics2GeneralSettings.StartOnlineCalibrationBehavior
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapper<OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.get_StartOnlineCalibrationBehavior");
                    return m_STAInvoker.Call<OnlineCalibrationBehavior>(myWrapper);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        return StartOnlineCalibrationBehavior;
                    }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior> myWrapper = (STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings.set_StartOnlineCalibrationBehavior");
                    m_STAInvoker.Call<OnlineCalibrationBehavior>(myWrapper, value);
                }
                else
                    using (new AutomationFlag(true))
                    {
                        // Same ConfigurationAllowed veto, checked before the start behavior is
                        // changed.
                        object[] conf = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (conf != null)
                        {
                            if (conf.Length == 2)
                            {
                                if (conf[0] is bool)
                                {
                                    if ((bool)conf[0] == false)
                                    {
                                        string reason = conf[1] as string;
                                        if (reason != null)
                                            throw new InvalidOperationException(reason);
                                    }
                                }
                            }
                        }
                        // Going through the public setter means StartUnplugged is still refused
                        // with ArgumentException when the adapter reports 0, even after the veto
                        // check has passed.
                        StartOnlineCalibrationBehavior = value;
                    }
            }
        }
        #endregion

        #region IRestrictEnumeration Member

        /// <summary>
        /// Answers, per property and candidate value, whether the grid may offer that enum member.
        /// propertyName must not be null, and enumValue must be a boxed value of that property's
        /// enum, because it is unboxed directly.
        /// </summary>
        bool IRestrictEnumeration.IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            //String Processing 
            if (propertyName.Equals("AutomaticReconnectBehavior"))
            {
                // For the reconnect property only OnOpen and UserActivity are offered, and base is
                // not consulted; any other AutomaticReconnectBehavior member returns false.
                if ((AutomaticReconnectBehavior)enumValue == AutomaticReconnectBehavior.OnOpen || (AutomaticReconnectBehavior)enumValue == AutomaticReconnectBehavior.UserActivity)
                    return true;
                else
                    return false;
            }
            else
            {
                // An adapter is created for every other property name as well. StartUnplugged is
                // hidden for StartOnlineCalibrationBehavior when EnableStartUnplugged is 0 or
                // negative, which covers more values than the setter's exact 0 test. Every other
                // case is left to base.IsValidEnumValue. Example: adapter value 0 with
                // StartUnplugged gives false; adapter value 1 lets base decide.
                CmnDSConfigurationAdapter adap = new CmnDSConfigurationAdapter();
                return !(propertyName.Equals("StartOnlineCalibrationBehavior") && adap.EnableStartUnplugged <= 0 && ((OnlineCalibrationBehavior)enumValue == OnlineCalibrationBehavior.StartUnplugged)) && base.IsValidEnumValue(propertyName, enumType, enumValue);
            }
        }

        #endregion
    }
}
