using System;
using System.Windows.Forms;
using torneTec.Common.Wizard;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.VehicleSelectionControl
{
    /// <summary>
    /// Wizard page that lists the vehicles of the database and selects one of them.
    /// </summary>
    public class VehicleSelectionControl : UserControl, IWizardPane, IWizardCaptionStringProvider
    {
        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly PmECUDiagnostics2VehicleSelection vehicleSelection;
        private readonly DataGridView vehiclesGridView;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSelectionControl"/> class.
        /// </summary>
        /// <param name="vehicleSelection">The vehicle selection of the database.</param>
        /// <param name="wizardPagesHelper">The helper of the wizard.</param>
        /// <param name="messageHandlerWrapper">The message handler.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        public VehicleSelectionControl(PmECUDiagnostics2VehicleSelection vehicleSelection, DiagnosticsWizardPagesHelper wizardPagesHelper,
            IMessageHandlerWrapper messageHandlerWrapper, IDeviceStateAccess deviceStateAccess)
        {
            this.vehicleSelection = vehicleSelection;
            this.wizardPagesHelper = wizardPagesHelper;
            this.deviceStateAccess = deviceStateAccess;

            vehiclesGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                MultiSelect = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            vehiclesGridView.Columns.Add("ShortName", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_SN_COLUMN);
            vehiclesGridView.Columns.Add("LongName", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_LN_COLUMN);
            vehiclesGridView.Columns.Add("Description", DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_DESC_COLUMN);
            Controls.Add(vehiclesGridView);
        }

        /// <summary>
        /// Gets the caption of the wizard page.
        /// </summary>
        public string CaptionString => DiagDeviceExtension2Resources.VEHICLE_SELECTION_CONTROL_TITLE;

        /// <summary>
        /// Gets the short name of the vehicle selected on the page (empty if none is selected).
        /// </summary>
        public string SelectedVehicleShortName =>
            vehiclesGridView.SelectedRows.Count > 0 ? (string)vehiclesGridView.SelectedRows[0].Cells[0].Value : string.Empty;

        /// <summary>
        /// Lists the vehicles and selects the one selected in the database.
        /// </summary>
        public void PaneEntered()
        {
            vehiclesGridView.Rows.Clear();
            PmECUDiagnostics2SelectedVehicle selectedVehicle = vehicleSelection.SelectedVehicle;
            string selectedName = selectedVehicle != null && selectedVehicle.Valid ? selectedVehicle.ShortName : string.Empty;
            foreach (PmECUDiagnostics2Vehicle vehicle in vehicleSelection.Vehicles)
            {
                int row = vehiclesGridView.Rows.Add(vehicle.ShortName, vehicle.LongName, vehicle.Description);
                vehiclesGridView.Rows[row].Selected = vehicle.ShortName == selectedName;
            }
        }

        /// <summary>
        /// Selects the vehicle chosen on the page in the database.
        /// </summary>
        public void PaneLeft()
        {
            string shortName = SelectedVehicleShortName;
            PmECUDiagnostics2SelectedVehicle selectedVehicle = vehicleSelection.SelectedVehicle;
            if (shortName.Length == 0 || (selectedVehicle != null && selectedVehicle.Valid && selectedVehicle.ShortName == shortName))
            {
                return;
            }

            try
            {
                deviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                vehicleSelection.SelectVehicle(shortName);
                wizardPagesHelper.ConfigurationChanged = true;
            }
            catch (Exception e)
            {
                wizardPagesHelper.ShowExceptionMessage(e, "VehicleSelection.SelectVehicle");
            }
        }

        /// <summary>
        /// Does nothing: the selection is taken when the page is left.
        /// </summary>
        public void WizardCanceled()
        {
        }

        /// <summary>
        /// Does nothing: the selection is taken when the page is left.
        /// </summary>
        public void WizardFinished()
        {
        }
    }
}
