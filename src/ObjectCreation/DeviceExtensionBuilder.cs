using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation
{
    /// <summary>
    /// Builds the object graph of a diagnostics database.
    /// </summary>
    public interface IDeviceExtensionBuilder
    {
        /// <summary>
        /// Gets the database built last.
        /// </summary>
        PmECUDiagnostics2Database DatabaseResult { get; }

        /// <summary>
        /// Builds a new database with its vehicle selection, vehicles, selected vehicle, logical link selection,
        /// logical links and active logical links.
        /// </summary>
        void Build();
    }

    /// <summary>
    /// Builds the object graph of a diagnostics database on the device access of the platform, with the wizard pages
    /// provider its objects use.
    /// </summary>
    public class DeviceExtensionBuilder : IDeviceExtensionBuilder
    {
        private readonly ICOMDeviceAdapter deviceAdapter;
        private readonly PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceExtensionBuilder"/> class.
        /// </summary>
        /// <param name="deviceAdapter">The device adapter of the platform.</param>
        /// <param name="wizardPagesHelper">The helper of the configuration wizard.</param>
        /// <param name="diagnosticsSettings">The diagnostics settings of the platform.</param>
        public DeviceExtensionBuilder(ICOMDeviceAdapter deviceAdapter, DiagnosticsWizardPagesHelper wizardPagesHelper, PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings)
        {
            this.deviceAdapter = deviceAdapter;
            this.wizardPagesHelper = wizardPagesHelper;
            this.diagnosticsSettings = diagnosticsSettings;
            // The provider is created once per builder and shared by every database that Build
            // creates.
            WizardPagesProvider = new WizardPagesProvider(deviceAdapter, wizardPagesHelper);
        }

        /// <inheritdoc/>
        public PmECUDiagnostics2Database DatabaseResult { get; private set; }

        /// <summary>
        /// Gets the provider of the wizard pages.
        /// </summary>
        public WizardPagesProvider WizardPagesProvider { get; private set; }

        /// <inheritdoc/>
        public void Build()
        {
            // Configuration and state are read from the adapter once, so all objects of this graph
            // share the same instances.
            IDeviceConfigurationAccess configuration = deviceAdapter.DeviceConfigurationAccess;
            IDeviceStateAccess state = deviceAdapter.DeviceStateAccess;
            var database = new PmECUDiagnostics2Database(wizardPagesHelper, WizardPagesProvider, deviceAdapter.ErrorHandler, deviceAdapter)
            {
                DatabasesManagement = deviceAdapter.DatabasesManagement,
                DeviceConfiguration = configuration,
                DeviceStateAccess = state,
                DeviceConfigurableCheck = state,
                UiHelper = deviceAdapter.UiHelper,
            };
            // This is assigned after construction because it needs the finished database object
            // itself.
            database.DatabaseFilesInternal = new PmECUDiagnostics2DatabaseFilesInternal(database, wizardPagesHelper, deviceAdapter, state, deviceAdapter.UiHelper);

            var vehicleSelection = new PmECUDiagnostics2VehicleSelection(configuration, state, deviceAdapter.DisplayDefaultsChanged, WizardPagesProvider)
            {
                WizardPagesHelper = wizardPagesHelper,
            };
            vehicleSelection.Vehicles = new PmECUDiagnostics2Vehicles(vehicleSelection, wizardPagesHelper);
            // The selected vehicle must exist before its logical link selection is attached
            // further down.
            vehicleSelection.SelectedVehicle = new PmECUDiagnostics2SelectedVehicle();

            var logicalLinkSelection = new PmECUDiagnostics2LogicalLinkSelection(configuration, wizardPagesHelper, WizardPagesProvider)
            {
                DeviceConfigurableCheck = state,
                DeviceState = state,
                DiagnosticsMessageHandler = deviceAdapter.ErrorHandler,
                UiHelper = deviceAdapter.UiHelper,
            };
            logicalLinkSelection.LogicalLinks = new PmECUDiagnostics2LogicalLinks(configuration, wizardPagesHelper, logicalLinkSelection);
            // The active links get a factory over the same adapter, so each link uses the same
            // device accessors as the rest of the graph.
            logicalLinkSelection.ActiveLogicalLinks = new PmECUDiagnostics2ActiveLogicalLinks
            {
                ActiveLogicalLinksFactory = new ActiveLogicalLinksFactory(deviceAdapter),
                DiagnosticSettings = diagnosticsSettings,
                DisplayDefaultsChangedHandler = deviceAdapter.DisplayDefaultsChanged,
                LogicalLinksChanged = deviceAdapter.LogicalLinksChanged,
                ParametrizedServicesCreatedSubject = deviceAdapter.ParammeterizedServicesCreated,
            };
            // The logical link selection hangs under the selected vehicle, not directly under the
            // database.
            vehicleSelection.SelectedVehicle.LogicalLinkSelection = logicalLinkSelection;
            database.VehicleSelection = vehicleSelection;

            // The result is assigned only at the end. If any constructor above throws, the
            // previous result stays in place; a successful Build replaces it.
            DatabaseResult = database;
        }
    }
}
