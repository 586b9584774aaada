using System.ComponentModel;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The vehicle selection as the platform's property grid shows it: by the selected vehicle.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class VehicleSelectionPropertyGrid
    {
        private readonly PmECUDiagnostics2VehicleSelection vehicleSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSelectionPropertyGrid"/> class.
        /// </summary>
        /// <param name="vehicleSelection">The vehicle selection of the active database.</param>
        /// <param name="uiHelper">The UI helper.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        /// <param name="displayDefaultsChanged">The source of the display defaults changed event.</param>
        public VehicleSelectionPropertyGrid(PmECUDiagnostics2VehicleSelection vehicleSelection, IuiHelper uiHelper, IDeviceStateAccess deviceStateAccess,
            IDisplayDefaultsChanged displayDefaultsChanged)
        {
            this.vehicleSelection = vehicleSelection;
        }

        public override string ToString()
        {
            return vehicleSelection.ToString();
        }
    }
}
