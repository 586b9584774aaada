using System;
using System.ComponentModel;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.HelpAccess;
using torneTec.Common.Wizard;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.SettingsPropertyPage
{
    /// <summary>
    /// PropertyGrid implementation for the Diagnostic device settings
    /// </summary>
    public class SettingsPropertyPage : GeneralSettingsBase, IWizardCaptionStringProvider, IWizardPane, IHelpIDSupporter, IRestrictEnumeration
    {
        #region Readonly Fields

        /// <summary>
        /// Interface for the Device-specific diagnostic settings
        /// </summary>
        private readonly PmECUDiagnostics2DiagnosticsSettings diagnosticSettings;

        /// <summary>
        /// Interface for the device-independent platform general settings
        /// </summary>
        private readonly PmECUDiagnostics2PlatformGeneralSettings generalSettings;

        /// <summary>
        /// Interface to the wizard pages
        /// </summary>
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        #endregion

        #region Fields

        /// <summary>
        /// Variable to backup automaticReconnectBehavior if Wizard is canceled
        /// </summary>
        private AutomaticReconnectBehavior automaticReconnectBehaviorBackup;

        /// <summary>
        /// Variable to backup cyclicConnectionStateCheck if Wizard is canceled
        /// </summary>
        private bool cyclicConnectionStateCheckBackup;

        /// <summary>
        /// Variable to backup displayStatusInformation if Wizard is canceled
        /// </summary>
        private bool displayStatusInformationBackup;

        /// <summary>
        /// Variable to backup executeStartCommDuringOnlineTransition if Wizard is canceled
        /// </summary>
        private bool executeStartCommDuringOnlineTransitionBackup;

        /// <summary>
        /// Variable to backup executeTesterPresentDuringOnlineTransition if Wizard is canceled
        /// </summary>
        private bool executeTesterPresentDuringOnlineTransitionBackup;

        /// <summary>
        /// Variable to backup startOnlineCalibrationBehavior if Wizard is canceled
        /// </summary>
        private OnlineCalibrationBehavior onlineCalibrationBehaviorBackup;

        /// <summary>
        /// Variable to backup diagComParameterLimitsCheck if Wizard is canceled
        /// </summary>
        private bool parameterLimitsCheckBackup;

        /// <summary>
        /// Variable to backup resumeOnlineCalibrationBehavior if Wizard is canceled
        /// </summary>
        private OnlineCalibrationBehavior resumeOnlineCalibrationBehaviorBackup;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructs a new instance of <see cref="SettingsPropertyPage"/>.
        /// </summary>
        /// <param name="diagSettings">Interface for the Device-specific diagnostic settings.</param>
        /// <param name="generalSettings">Interface for the device-independent platform general settings.</param>
        /// <param name="device">The device object, owner of the respective entry for the properties.</param>
        /// <param name="wizardPagesHelper">Interface to the wizard pages.</param>
        /// <param name="deviceStateAccess">for accessing Diag device state, i.e. online status or platform status.</param>
        public SettingsPropertyPage(PmECUDiagnostics2DiagnosticsSettings diagSettings, PmECUDiagnostics2PlatformGeneralSettings generalSettings,
            DeviceExtensionBase device, DiagnosticsWizardPagesHelper wizardPagesHelper, IDeviceStateAccess deviceStateAccess) : base(device)
        {
            // WizardCanceled reads this field, so it must be set before a cancel can happen.
            this.DeviceStateAccess = deviceStateAccess;
            this.generalSettings = generalSettings;
            diagnosticSettings = diagSettings;
            this.wizardPagesHelper = wizardPagesHelper;
            // This handler stays attached until WizardCanceled or WizardFinished removes it.
            diagnosticSettings.StartUnpluggedChanged += StartUnpluggedChanged;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set or read the reconnect behavior of the device during the change to online.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding("StartUnpluggedActive", false)]
        public override AutomaticReconnectBehavior AutomaticReconnectBehavior
        {
            // Reads and writes pass straight to the general settings with no local copy. The grid
            // therefore shows the current stored value, and a cancel restores it from the backup.
            get
            {
                return generalSettings.AutomaticReconnectBehavior;
            }

            set
            {
                generalSettings.AutomaticReconnectBehavior = value;
            }
        }

        /// <summary>
        /// Caption of the wizard page.
        /// </summary>
        [Browsable(false)]
        public string CaptionString
        {
            get
            {
                return DiagDeviceExtension2Resources.ADVANCED_SETTINGS_PROPERTY_PAGE_TITLE;
            }
        }

        /// <summary>
        /// Flag which determines if invalid ECU answers are treated as errors.
        /// </summary>
        [Browsable(true)]
        [LocalizableCategory("PROPERTY_DIAGNOSTICS_SETTINGS_CATEGORY", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension", 10)]
        [LocalizableDescription("PROPERTY_DIAGNOSTICS_SETTINGS_DIAG_COM_PARAMETER_LIMITS_CHECK_DESCRIPTION", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        [LocalizableDisplayName("PROPERTY_DIAGNOSTICS_SETTINGS_DIAG_COM_PARAMETER_LIMITS_CHECK_DISPLAY_NAME", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        [SortOrder(100)]
        [HelpID(50409473)]
        public bool DiagComParameterLimitsCheck
        {
            get
            {
                // Reads and writes go directly to the device-specific diagnostic settings. The
                // value is included in the cancel snapshot.
                return diagnosticSettings.DiagComParameterLimitsCheck;
            }

            set
            {
                diagnosticSettings.DiagComParameterLimitsCheck = value;
            }
        }

        /// <summary>
        /// Specifies whether additional status information is displayed in the output window of ControlDesk.
        /// </summary>
        [Browsable(true)]
        public override bool DisplayStatusInformation
        {
            get
            {
                return generalSettings.DisplayStatusInformation;
            }

            set
            {
                generalSettings.DisplayStatusInformation = value;
            }
        }

        #region IPlatformWizardPages Members

        /// <summary>
        /// Enables the platform-level settings.
        /// </summary>
        public override bool EnablePlatform
        {
            get
            {
                return generalSettings.EnablePlatform;
            }

            set
            {
                generalSettings.EnablePlatform = value;
            }
        }

        #endregion

        #region IHelpIDSupporter Members

        /// <summary>
        /// HelpID for the wizard page.
        /// </summary>
        [Browsable(false)]
        public int HelpID
        {
            get
            {
                // A fixed value that PaneEntered also writes as the active wizard page ID.
                return 11181;
            }
        }
        #endregion

        /// <summary>
        /// Set or read the online calibration behavior during resume from off-state.
        /// </summary>
        [Browsable(true)]
        public override OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior
        {
            get
            {
                return generalSettings.ResumeOnlineCalibrationBehavior;
            }

            set
            {
                generalSettings.ResumeOnlineCalibrationBehavior = value;
            }
        }

        /// <summary>
        /// Set or read the online calibration behavior of the device during the change to online.
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding("StartUnpluggedActive", false)]
        public override OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            // Refreshed by StartUnpluggedChanged. Its enum choices are filtered in
            // IsValidEnumValue.
            get
            {
                return generalSettings.StartOnlineCalibrationBehavior;
            }

            set
            {
                generalSettings.StartOnlineCalibrationBehavior = value;
            }
        }

        /// <summary>
        /// for accessing Diag device state, i.e. online status or platform status.
        /// </summary>
        protected IDeviceStateAccess DeviceStateAccess { get; set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Action when the wizard pane is entered.
        /// </summary>
        public void PaneEntered()
        {
            // The page is marked active under the same number it uses as its help ID, 11181.
            wizardPagesHelper.ActiveWizardPageID = HelpID;
        }

        /// <summary>
        /// Action when the wizard pane is left.
        /// </summary>
        public void PaneLeft()
        {
            // The active page ID is cleared to 0 when the pane is left.
            wizardPagesHelper.ActiveWizardPageID = 0;
        }

        /// <summary>
        /// Prepares the wizard pane for start.
        /// </summary>
        public void PrepareForWizardStart()
        {
            // This snapshot must be taken before the user edits anything, because WizardCanceled
            // writes these exact values back. The start-behavior backup field restores
            // StartOnlineCalibrationBehavior.
            automaticReconnectBehaviorBackup = generalSettings.AutomaticReconnectBehavior;
            onlineCalibrationBehaviorBackup = generalSettings.StartOnlineCalibrationBehavior;
            resumeOnlineCalibrationBehaviorBackup = generalSettings.ResumeOnlineCalibrationBehavior;
            cyclicConnectionStateCheckBackup = diagnosticSettings.CyclicConnectionStateCheck;
            parameterLimitsCheckBackup = diagnosticSettings.DiagComParameterLimitsCheck;
            displayStatusInformationBackup = generalSettings.DisplayStatusInformation;
            executeStartCommDuringOnlineTransitionBackup = diagnosticSettings.ExecuteStartCommDuringConnectionCheck;
            executeTesterPresentDuringOnlineTransitionBackup = diagnosticSettings.ExecuteTesterPresentDuringConnectionCheck;
        }

        /// <summary>
        /// Update Property Grid when StartUnplugged is changed
        /// </summary>
        public void StartUnpluggedChanged()
        {
            // These strings must match the property names. StartOnlineCalibrationBehavior and
            // AutomaticReconnectBehavior carry a DependencyInvokeBinding on StartUnpluggedActive,
            // so they are refreshed together with it.
            this.UpdateGridProperty("StartUnpluggedActive");
            this.UpdateGridProperty("AutomaticReconnectBehavior");
            this.UpdateGridProperty("StartOnlineCalibrationBehavior");
        }

        /// <summary>
        /// Cancel property changes
        /// </summary>
        public void WizardCanceled()
        {
            // With no platform, nothing is restored and the method returns straight away.
            if (!DeviceStateAccess.ExsitsPlatform)
            {
                return;
            }
            // Each backup field restores the setting it was copied from in PrepareForWizardStart.
            // A setting added to that snapshot must also be restored here, or cancelling leaves
            // its edit in place.
            generalSettings.AutomaticReconnectBehavior = automaticReconnectBehaviorBackup;
            generalSettings.StartOnlineCalibrationBehavior = onlineCalibrationBehaviorBackup;
            generalSettings.ResumeOnlineCalibrationBehavior = resumeOnlineCalibrationBehaviorBackup;
            diagnosticSettings.CyclicConnectionStateCheck = cyclicConnectionStateCheckBackup;
            diagnosticSettings.DiagComParameterLimitsCheck = parameterLimitsCheckBackup;
            generalSettings.DisplayStatusInformation = displayStatusInformationBackup;
            diagnosticSettings.ExecuteStartCommDuringConnectionCheck = executeStartCommDuringOnlineTransitionBackup;
            diagnosticSettings.ExecuteTesterPresentDuringConnectionCheck = executeTesterPresentDuringOnlineTransitionBackup;
            // Pairs with the subscription made in the constructor, so the page stops refreshing
            // the grid once the wizard is cancelled.
            diagnosticSettings.StartUnpluggedChanged -= this.StartUnpluggedChanged;
        }

        /// <summary>
        /// Accept property changes
        /// </summary>
        public void WizardFinished()
        {
            // Accepting keeps the edited values and only detaches the handler added in the
            // constructor.
            diagnosticSettings.StartUnpluggedChanged -= this.StartUnpluggedChanged;
        }

        #endregion

        #region IRestrictEnumeration Members

        bool IRestrictEnumeration.IsValidEnumValue(string propertyName, Type enumType, object enumValue)
        {
            // with start unplugged DiagCli CDiagDevPlatformCollection::Start waiting operates on dead lock
            // and never reach CDocument::Start, it blocks any further commands TID 216013.
            CmnDSConfigurationAdapter cmnDSConfigurationAdapter = new CmnDSConfigurationAdapter();
            // The && operators short-circuit, so enumValue is cast to OnlineCalibrationBehavior
            // only after the property name matches. Equals is an ordinal, case-sensitive
            // comparison, so the literal must match the property name exactly. Only this one value
            // is refused; every other case falls through to the base rule.
            if (propertyName.Equals("StartOnlineCalibrationBehavior")
                && cmnDSConfigurationAdapter.EnableStartUnplugged <= 0
                && ((OnlineCalibrationBehavior)enumValue == OnlineCalibrationBehavior.ApplyCalValuesFromRAMToMemory))
                return false;
            else
                return base.IsValidEnumValue(propertyName, enumType, enumValue);
        }

        #endregion
    }
}
