using System;
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The vehicle selection as the platform's property grid shows it: the selected vehicle, chosen from the
    /// vehicles of the active database.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName(@"PROPERTY_VEHICLE_SELECTION_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    [LocalizableDescription(@"PROPERTY_VEHICLE_SELECTION_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    public class VehicleSelectionPropertyGrid
    {
        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly IuiHelper uiHelper;
        private readonly PmECUDiagnostics2VehicleSelection vehicleSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSelectionPropertyGrid"/> class.
        /// </summary>
        /// <param name="vehicleSelection">The vehicle selection of the active database.</param>
        /// <param name="uiHelper">The state of the user interface.</param>
        /// <param name="deviceStateAccess">The state of the device.</param>
        /// <param name="displayDefaultsChanged">Tells when display names change (the grid reads them anew each time).</param>
        public VehicleSelectionPropertyGrid(PmECUDiagnostics2VehicleSelection vehicleSelection, IuiHelper uiHelper, IDeviceStateAccess deviceStateAccess,
            IDisplayDefaultsChanged displayDefaultsChanged)
        {
            this.vehicleSelection = vehicleSelection;
            this.uiHelper = uiHelper;
            this.deviceStateAccess = deviceStateAccess;
        }

        /// <summary>
        /// Gets whether the vehicle can be changed now.
        /// </summary>
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // Same rule as the logical link selection: configurable, disconnected with
                    // idle primitives, and not in a wizard page. The ShortName setter is bound to
                    // this.
                    return this.deviceStateAccess.IsDeviceConfigurable(false) && this.deviceStateAccess.IsDisconnectedAndPrimitivesIdle
                        && !this.uiHelper.PropertyGridOpenedInWizardPage;
                }
                catch (Exception)
                {
                    // Any failure of the state query locks the vehicle choice instead of throwing
                    // out of the getter.
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the long name of the selected vehicle.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_SELECTED_VEHICLE_LONGNAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_SELECTED_VEHICLE_LONGNAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(20)]
        public string LongName => this.SelectedVehicle?.LongName ?? string.Empty;

        /// <summary>
        /// Gets or sets the short name of the selected vehicle; setting it selects that vehicle.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [TypeConverter(typeof(VehicleNameConverter))]
        [LocalizableDisplayName(@"PROPERTY_SELECTED_VEHICLE_SHORTNAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_SELECTED_VEHICLE_SHORTNAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(10)]
        public string ShortName
        {
            get => this.SelectedVehicle?.ShortName ?? string.Empty;
            // Selecting is done through the vehicle's IsSelected4GUI, looked up by short name in
            // the same Vehicles collection that VehicleNameConverter lists. What an unknown name
            // gives is decided by Vehicles.Item.
            set => this.vehicleSelection.Vehicles.Item(value).IsSelected4GUI = true;
        }

        private PmECUDiagnostics2SelectedVehicle SelectedVehicle
        {
            get
            {
                var selectedVehicle = this.vehicleSelection.SelectedVehicle;
                // A selected vehicle that is no longer Valid counts as none. LongName, ShortName
                // and ToString then give an empty string instead of reading it.
                return selectedVehicle != null && selectedVehicle.Valid ? selectedVehicle : null;
            }
        }

        public override string ToString()
        {
            return this.SelectedVehicle?.DisplayName ?? string.Empty;
        }

        /// <summary>
        /// Offers the short names of the vehicles of the database.
        /// </summary>
        private sealed class VehicleNameConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

            /// <summary>
            /// Exclusive values make the grid offer a fixed drop-down list, so the setter receives
            /// only names taken from that list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                var names = new List<string>();
                // Without a VehicleSelectionPropertyGrid as the instance, for example with a null
                // context, the list is empty.
                if (context?.Instance is VehicleSelectionPropertyGrid grid)
                {
                    // The names are read each time the list opens, so they follow the vehicles
                    // currently in the database.
                    foreach (PmECUDiagnostics2Vehicle vehicle in grid.vehicleSelection.Vehicles)
                    {
                        names.Add(vehicle.ShortName);
                    }
                }

                return new StandardValuesCollection(names);
            }
        }
    }
}
