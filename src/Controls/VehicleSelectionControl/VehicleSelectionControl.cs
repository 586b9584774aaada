using System;
using System.Windows.Forms;
using torneTec.Common.HelpAccess;
using torneTec.Common.Wizard;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.VehicleSelectionControl
{
    /// <summary>
    /// Wizard page "vehicle": lists the vehicles of the active database; the chosen vehicle is selected when the
    /// wizard leaves the page forwards or finishes.
    /// </summary>
    public class VehicleSelectionControl : UserControl, IWizardPane, IWizardPaneFlowControl, IWizardInhibitNextPage,
        IWizardCaptionStringProvider, IHelpIDSupporter
    {
        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly IMessageHandlerWrapper messageHandlerWrapper;
        private readonly PmECUDiagnostics2VehicleSelection vehicleSelection;
        private readonly DataGridView vehiclesGridView;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSelectionControl"/> class.
        /// </summary>
        /// <param name="vehicleSelection">The vehicle selection of the active database.</param>
        /// <param name="wizardPagesHelper">The helper of the wizard pages.</param>
        /// <param name="messageHandlerWrapper">Shows the messages of the page.</param>
        /// <param name="deviceStateAccess">The state of the device.</param>
        public VehicleSelectionControl(PmECUDiagnostics2VehicleSelection vehicleSelection, DiagnosticsWizardPagesHelper wizardPagesHelper,
            IMessageHandlerWrapper messageHandlerWrapper, IDeviceStateAccess deviceStateAccess)
        {
            this.vehicleSelection = vehicleSelection;
            this.wizardPagesHelper = wizardPagesHelper;
            this.messageHandlerWrapper = messageHandlerWrapper;
            this.deviceStateAccess = deviceStateAccess;

            this.vehiclesGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = System.Drawing.SystemColors.Window,
            };
            this.vehiclesGridView.Columns.Add("ShortName", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_SN_COLUMN);
            this.vehiclesGridView.Columns.Add("LongName", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_LN_COLUMN);
            this.vehiclesGridView.Columns.Add("Description", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_DESC_COLUMN);
            this.vehiclesGridView.SelectionChanged += (sender, e) => this.PaneConfigurationChanged?.Invoke(this, EventArgs.Empty);
            this.Controls.Add(this.vehiclesGridView);
        }

        /// <summary>
        /// Occurs when the chosen vehicle changed.
        /// </summary>
        public event EventHandler PaneConfigurationChanged;

        /// <summary>
        /// Gets the caption of the page.
        /// </summary>
        public string CaptionString => DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_TITLE;

        /// <summary>
        /// Gets the help topic of the page.
        /// </summary>
        public int HelpID => 11179;

        /// <summary>
        /// Gets whether the chosen vehicle is selected (or could be).
        /// </summary>
        public bool IsSwitchToNextPageAllowed => this.SelectChosenVehicle();

        /// <summary>
        /// Gets whether a vehicle is chosen.
        /// </summary>
        public bool PaneConfigurationComplete => this.SelectedVehicleShortName.Length > 0;

        /// <summary>
        /// Gets the short name of the vehicle chosen on the page, or an empty string.
        /// </summary>
        public string SelectedVehicleShortName =>
            this.vehiclesGridView.SelectedRows.Count > 0 ? (string)this.vehiclesGridView.SelectedRows[0].Tag : string.Empty;

        /// <summary>
        /// Lists the vehicles and chooses the selected one.
        /// </summary>
        public void PaneEntered()
        {
            this.wizardPagesHelper.ActiveWizardPageID = this.HelpID;
            this.vehiclesGridView.Rows.Clear();
            try
            {
                foreach (PmECUDiagnostics2Vehicle vehicle in this.vehicleSelection.Vehicles)
                {
                    int index = this.vehiclesGridView.Rows.Add(vehicle.ShortName, vehicle.LongName, vehicle.Description);
                    this.vehiclesGridView.Rows[index].Tag = vehicle.ShortName;
                }

                var selectedVehicle = this.vehicleSelection.SelectedVehicle;
                var selectedName = selectedVehicle != null && selectedVehicle.Valid ? selectedVehicle.ShortName : string.Empty;
                foreach (DataGridViewRow row in this.vehiclesGridView.Rows)
                {
                    row.Selected = selectedName.Equals(row.Tag);
                }
            }
            catch (Exception e)
            {
                this.messageHandlerWrapper.DisplayMessage(new IDS_EXCEPTION_IN_FUNCTION("VehicleSelectionControl.PaneEntered", e.Message));
            }

            this.vehiclesGridView.Enabled = this.deviceStateAccess.IsDisconnectedAndPrimitivesIdle;
            this.PaneConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Is called after the page was left.
        /// </summary>
        public void PaneLeft()
        {
            this.wizardPagesHelper.ActiveWizardPageID = 0;
        }

        /// <summary>
        /// Is called when the wizard was canceled; a vehicle selected on this page is noted as a configuration change.
        /// </summary>
        public void WizardCanceled()
        {
        }

        /// <summary>
        /// Selects the chosen vehicle if the wizard finished before it was selected.
        /// </summary>
        public void WizardFinished()
        {
            this.SelectChosenVehicle();
        }

        /// <summary>
        /// Selects the chosen vehicle unless it is selected already.
        /// </summary>
        /// <returns>True if the chosen vehicle is the selected one.</returns>
        private bool SelectChosenVehicle()
        {
            var shortName = this.SelectedVehicleShortName;
            if (shortName.Length == 0)
            {
                return false;
            }

            var selectedVehicle = this.vehicleSelection.SelectedVehicle;
            if (selectedVehicle != null && selectedVehicle.Valid && selectedVehicle.ShortName == shortName)
            {
                return true;
            }

            if (!this.wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
            {
                return false;
            }

            if (!this.vehicleSelection.Vehicles.Item(shortName).SelectFromWizard(true))
            {
                return false;
            }

            this.wizardPagesHelper.ConfigurationChanged = true;
            this.wizardPagesHelper.LogicalLinkRelevantChange = true;
            return true;
        }
    }
}
