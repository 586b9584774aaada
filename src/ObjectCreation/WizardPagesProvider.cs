using torneTec.Common;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.SettingsPropertyPage;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.VehicleSelectionControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation
{
    /// <summary>
    /// Provides pages for the configuration wizard of the diagnostics Diag Ext device.
    /// </summary>
    public class WizardPagesProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPagesProvider"/> class.
        /// </summary>
        /// <param name="deviceAdapter">The adapter giving access to the device.</param>
        /// <param name="wizardPagesHelper">The helper for the wizard pages.</param>
        public WizardPagesProvider(ICOMDeviceAdapter deviceAdapter, DiagnosticsWizardPagesHelper wizardPagesHelper)
        {
            // Neither argument is null-checked. Every Provide method dereferences DeviceAdapter,
            // so a null fails on the first page request, not here.
            DeviceAdapter = deviceAdapter;
            WizardPagesHelper = wizardPagesHelper;
        }

        /// <summary>
        /// Get or set a <see cref="ICOMDeviceAdapter"/> accessor object.
        /// </summary>
        private ICOMDeviceAdapter DeviceAdapter { get; set; }

        /// <summary>
        /// Get or set a <see cref="DiagnosticsWizardPagesHelper"/> accessor object.
        /// </summary>
        private DiagnosticsWizardPagesHelper WizardPagesHelper { get; set; }

        /// <summary>
        /// Gives the page to set the logical link configuration.
        /// </summary>
        /// <param name="logicalLinkSelection"> An instance of <see cref="PmECUDiagnostics2LogicalLinkSelection"/>.</param>
        /// <param name="configurationType"> An instance of <see cref="ConfigurationType"/>.</param>
        /// <returns>The page for the logical link parameters.</returns>
        public ProtocolParametersControl ProvideActiveLogicalLinkSettings(
            PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection,
            ConfigurationType configurationType)
        {
            // This page takes the messages handler wrapper through DeviceAdapter.ErrorHandler. The
            // database files page takes it directly from DeviceAdapter.
            return new ProtocolParametersControl(WizardPagesHelper, DeviceAdapter.ErrorHandler.MessagesHandlerWrapper, DeviceAdapter.UiHelper, logicalLinkSelection, configurationType);
        }

        /// <summary>
        /// Gives the database file control, showing the database files with name and assigned file.
        /// </summary>
        /// <param name="databaseBase">Base object for the databases, which is either <see cref="PmECUDiagnostics2Database"/> or <see cref="PmECUDiagnostics2DatabaseFiles"/>.</param>
        /// <returns>The view, with a list of the needed FDX files.</returns>
        public DatabaseFilesControl ProvideDatabaseFilesControl(PmECUDiagnostics2DatabaseBase databaseBase)
        {
            // Called before the control is constructed, so the control is built over the prepared
            // database object.
            databaseBase.PrepareForStartWizard();
            // DatabasesManagement is passed through so the control can manage database files.
            return new DatabaseFilesControl(databaseBase, WizardPagesHelper, DeviceAdapter.UiHelper, DeviceAdapter.MessagesHandlerWrapper, DeviceAdapter.DeviceConfigurationAccess, DeviceAdapter.DeviceStateAccess, DeviceAdapter.DatabasesManagement);
        }

        /// <summary>
        /// Gives the page to set the diagnostic settings.
        /// </summary>
        /// <param name="diagnostics2DiagnosticsSettings">Represents <see cref="IPmECUDiagnostics2DiagnosticsSettings"/> which are the edited diagnostics settings.</param>
        /// <param name="generalSettings">Represents <see cref="IPmECUDiagnostics2PlatformGeneralSettings"/> which are the edited general settings.</param>
        /// <param name="deviceExtensionBase">The accessor object.</param>
        /// <returns>The page for the diagnostic settings.</returns>
        public SettingsPropertyPage ProvideDiagnosticSettingsControl(PmECUDiagnostics2DiagnosticsSettings diagnostics2DiagnosticsSettings, PmECUDiagnostics2PlatformGeneralSettings generalSettings, DeviceExtensionBase deviceExtensionBase)
        {
            // Every call creates a new page. Pages are not cached, so each caller owns the
            // instance it gets back.
            return new SettingsPropertyPage(diagnostics2DiagnosticsSettings, generalSettings, deviceExtensionBase, WizardPagesHelper, DeviceAdapter.DeviceStateAccess);
        }

        /// <summary>
        /// Gives the page to select logical links for configuration or to select connection check logical links.
        /// </summary>
        /// <param name="logicalLinkSelection">Is the page to display logical links.</param>
        /// <returns>The page for the logical link selection.</returns>
        public LogicalLinkSelectionControl ProvideLogicalLinkSelectionControl(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            // The same control serves both the configuration selection and the connection-check
            // selection. Which one is shown depends on the given selection object.
            return new LogicalLinkSelectionControl(logicalLinkSelection, WizardPagesHelper, DeviceAdapter.DeviceConfigurationAccess, DeviceAdapter.UiHelper, DeviceAdapter.DatabasesManagement, DeviceAdapter.ErrorHandler, DeviceAdapter.DeviceStateAccess);
        }

        /// <summary>
        /// Gives the page to select a vehicle.
        /// </summary>
        /// <param name="vehicleSelection">The <see cref="IPmECUDiagnostics2VehicleSelection"/> to have the accessor.</param>
        /// <returns>The page for the vehicle selection.</returns>
        public VehicleSelectionControl ProvideVehicleSelectionControl(PmECUDiagnostics2VehicleSelection vehicleSelection)
        {
            // Like the other pages, a new control is built on every call, over the given vehicle
            // selection.
            return new VehicleSelectionControl(vehicleSelection, WizardPagesHelper, DeviceAdapter.ErrorHandler.MessagesHandlerWrapper, DeviceAdapter.DeviceStateAccess);
        }
    }
}
