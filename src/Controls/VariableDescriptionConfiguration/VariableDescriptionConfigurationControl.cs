using System;
using System.Windows.Forms;
using torneTec.Common.Help;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.VariableDescriptionConfiguration
{
    /// <summary>
    /// Dialog for adapting the variable description generation configuration settings.
    /// </summary>
    public partial class VariableDescriptionConfigurationControl : Form
    {
        #region fields

        /// <summary>
        /// Receives the COM exceptions raised while the help is being opened.
        /// </summary>
        private readonly IErrorHandler diagnosticsMessagesHandler;

        /// <summary>
        /// Content of the configuration dialog
        /// </summary>
        private readonly PmECUDiagnostics2VariableDescriptionConfiguration variableDescriptionConfiguration;

        /// <summary>
        /// Helper for the case that the assignment of the value of a check box should be forbidden (e.g. due to out of sync problems)
        /// </summary>
        private readonly DiagnosticsWizardPagesHelper wizardPageHelper;

        /// <summary>
        /// flag for forbidden eventhandling during form initialisation
        /// </summary>
        private bool init;

        #endregion

        #region constructors

        /// <summary>
        /// Constructs a new instance of <see cref="VariableDescriptionConfigurationControl"/>.
        /// </summary>
        /// <param name="deviceConfigurationAccess">Interface for the variable description generation.</param>
        /// <param name="variableDescriptionConfiguration">For the variable description generation relevant configuration</param>
        /// <param name="wizardPageHelper">Helper for controls situated inside the Diagnostics Wizard</param>
        /// <param name="diagnosticsMessagesHandler">Call back for the produced exceptions</param>
        public VariableDescriptionConfigurationControl(IDeviceConfigurationAccess deviceConfigurationAccess, PmECUDiagnostics2VariableDescriptionConfiguration variableDescriptionConfiguration,
            DiagnosticsWizardPagesHelper wizardPageHelper, IErrorHandler diagnosticsMessagesHandler)
        {
            // init is raised before InitializeComponent and kept up until the stored values are
            // copied into the check boxes. The CheckedChanged handlers then return at once and do
            // not ask the wizard helper about values that are only being loaded.
            init = true;
            InitializeComponent();
            this.diagnosticsMessagesHandler = diagnosticsMessagesHandler;
            this.DeviceConfigurationAccess = deviceConfigurationAccess;
            this.wizardPageHelper = wizardPageHelper;

            //init controls
            this.UseProtocolCheckbox.Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_PROTOCOL;
            this.GenerateDTCCheckbox.Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_DTC_MEAS;
            this.UseBaseVariantShortNameCheckBox.Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_USE_BASE_VARIANT_SHORT_NAME;
            this.OkButton.Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_OK_BUTTON;
            this.cancelButton.Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_CANCEL_BUTTON;
            this.helpButton.Text = DiagDeviceExtension2Resources.DIAGDIALOG_HELP_BUTTON;
            this.namingGroupBox.Text = DiagDeviceExtension2Resources.VariableDescriptionConfigurationControl_VariableDescriptionConfigurationControl_Naming_of_variable_groups;
            this.generationsOptionsGroupBox.Text = DiagDeviceExtension2Resources.VariableDescriptionConfigurationControl_VariableDescriptionConfigurationControl_Generation_options;
            this.variableDescriptionConfiguration = variableDescriptionConfiguration;
            this.addMeasurementscheckBox.Text = DiagDeviceExtension2Resources.VariableDescriptionConfigurationControl_VariableDescriptionConfigurationControl_Add_additional_measurements_for_parameters;

            // Set initial values to ControlDesk or Dialog
            UseProtocolCheckbox.Checked = variableDescriptionConfiguration.UseProtocolInformation;
            GenerateDTCCheckbox.Checked = variableDescriptionConfiguration.GenerateDTCVariables;
            UseBaseVariantShortNameCheckBox.Checked = variableDescriptionConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled;
            this.addMeasurementscheckBox.Checked = variableDescriptionConfiguration.AddMeasurementsAdditionalToParameters;
            // From here on every check box change goes through its handler, and the wizard helper
            // can veto it.
            init = false;
        }
        #endregion

        #region properties

        /// <summary>
        /// Interface for the variable description generation.
        /// </summary>
        protected IDeviceConfigurationAccess DeviceConfigurationAccess { get; set; }

        #endregion

        #region event handlers

        /// <summary>
        /// Called when the checkbox state for the generation of DTC variables changes.
        /// </summary>
        /// <param name="sender">The checkBox for the DTC generation.</param>
        /// <param name="e">Unused.</param>
        private void DTCMeasurementCheckboxCheckedChanged(object sender, EventArgs e)
        {
            // The sender is cast before the init test, so this handler must only be wired to a
            // CheckBox.
            CheckBox dtcMeasurementCheckbox = (CheckBox)sender;
            if (init)
            {
                return;
            }

            // use local variableDescriptionConfiguration as default , otherwise read out the value from ucd.
            if (!wizardPageHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
            {
                // If the wizard helper refuses the change, the box is set back to the value in the
                // configuration object. That object is written only by OK, so this is the value
                // the dialog opened with or the one last confirmed. init is raised around the
                // reset so the second CheckedChanged it causes returns early instead of asking the
                // helper again.
                init = true;
                dtcMeasurementCheckbox.Checked = variableDescriptionConfiguration.GenerateDTCVariables;
                init = false;
            }
        }

        /// <summary>
        /// Called when the Help button was clicked.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused.</param>
        private void HelpButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Only COMException is caught. Any other exception from the help service leaves
                // this handler.
                ServiceProviderHelper.GetService<IHelpDesk>().Open(string.Empty, 11180.ToString());
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                diagnosticsMessagesHandler.HandleCOMException(exception, nameof(ServiceProviderHelper.GetService));
            }
        }

        /// <summary>
        /// Called when the OK button was clicked.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused.</param>
        private void OkButtonClick(object sender, EventArgs e)
        {
            // All four states are read before any is written. The configuration object is written
            // only here, so closing the form any other way leaves it unchanged.
            bool useProtocolInformation = UseProtocolCheckbox.Checked;
            bool generateDTCVariables = GenerateDTCCheckbox.Checked;
            bool useECUBaseVariantNameInsteadOfECUVariantNameEnabled = this.UseBaseVariantShortNameCheckBox.Checked;
            bool addMeasurementsAdditionalToParameters = addMeasurementscheckBox.Checked;

            //Write values to ControlDesk or local dialog object.
            variableDescriptionConfiguration.UseProtocolInformation = useProtocolInformation;
            variableDescriptionConfiguration.GenerateDTCVariables = generateDTCVariables;
            variableDescriptionConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled = useECUBaseVariantNameInsteadOfECUVariantNameEnabled;
            variableDescriptionConfiguration.AddMeasurementsAdditionalToParameters = addMeasurementsAdditionalToParameters;
        }

        /// <summary>
        /// Called when the checkbox state for the usage of the protocol information in variable descriptions changes.
        /// </summary>
        /// <param name="sender">The checkBox for the protocol usage.</param>
        /// <param name="e">Unused.</param>
        private void UseProtocolCheckboxCheckedChanged(object sender, EventArgs e)
        {
            CheckBox useProtocolCheckbox = (CheckBox)sender;

            if (init)
            {
                return;
            }

            // use local variableDescriptionConfiguration as default , otherwise read out the value from ucd.
            if (!wizardPageHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
            {
                // Same veto and reset as for the DTC box; init keeps the reset from re-entering
                // this handler.
                init = true;
                useProtocolCheckbox.Checked = variableDescriptionConfiguration.UseProtocolInformation;
                init = false;
            }
        }

        /// <summary>
        /// Called when the checkbox state for the usage of the name of the base ecu variant for variable descriptions changes.
        /// </summary>
        /// <param name="sender">The checkBox for the usage of the name of the base ecu variant.</param>
        /// <param name="e">Unused.</param>
        private void UseBaseVariantShortNameCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // This local shadows the control member of the same name; below it means the sender.
            CheckBox UseBaseVariantShortNameCheckBox = (CheckBox)sender;

            if (init)
            {
                return;
            }

            // use local variableDescriptionConfiguration as default , otherwise read out the value from ucd.
            if (!wizardPageHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
            {
                // Same veto and reset as for the DTC box; init keeps the reset from re-entering
                // this handler.
                init = true;
                UseBaseVariantShortNameCheckBox.Checked = variableDescriptionConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled;
                init = false;
            }
        }

        /// <summary>
        /// Called when the checkbox state for adding measurements additional to parameters changes.
        /// </summary>
        /// <param name="sender">The checkBox for adding additional measurements.</param>
        /// <param name="e">Unused.</param>
        private void AddMeasurementscheckBoxCheckedChanged(object sender, EventArgs e)
        {
            CheckBox addMeasurementsCheckBox = (CheckBox)sender;

            if (init)
            {
                return;
            }

            // use local variableDescriptionConfiguration as default , otherwise read out the value from ucd.
            if (!wizardPageHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
            {
                // Same veto and reset as for the DTC box; init keeps the reset from re-entering
                // this handler.
                init = true;
                addMeasurementsCheckBox.Checked = variableDescriptionConfiguration.AddMeasurementsAdditionalToParameters;
                init = false;
            }
        }
        #endregion
    }
}
