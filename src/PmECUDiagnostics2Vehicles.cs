/*
 * A named collection of vehicles exposed to COM automation clients. Each explicit interface member
 * re-runs itself through m_STAInvoker when called from another thread. Otherwise it runs the base
 * collection's Count, Contains, GetEnumerator or Item inside an AutomationFlag(true) scope. The
 * ChangesAfterUpdate override links each vehicle handed to it back to the owning vehicle selection
 * and to the shared wizard helper.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic object representing a list of available vehicles in the diagnostic device extension.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName("PROPERTY_VEHCILE_SELECTION_VEHICLES_DISPLAY_NAME", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2Vehicles))]
    [Guid("8C9CD038-F993-4669-9811-0F73B0F3705A")]
    public class PmECUDiagnostics2Vehicles : ANamedCollection<PmECUDiagnostics2Vehicle>,
        IPmECUDiagnostics2Vehicles
    {
        #region IPmECUDiagnostics2Vehicles

        int IPmECUDiagnostics2Vehicles.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<int>(() => ((IPmECUDiagnostics2Vehicles) this).Count);

                using (new AutomationFlag(true))
                    return Count;
            }
        }

        bool IPmECUDiagnostics2Vehicles.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<bool, object>((itemArgument) =>
                    ((IPmECUDiagnostics2Vehicles) this).Contains(itemArgument), Item);

            using (new AutomationFlag(true))
                return Contains(Item);
        }

        System.Collections.IEnumerator IPmECUDiagnostics2Vehicles.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<System.Collections.IEnumerator>(() =>
                    ((IPmECUDiagnostics2Vehicles) this).GetEnumerator());

            // The enumerator is created on the invoker's thread and returned to the caller, who
            // then iterates it.
            using (new AutomationFlag(true))
                return GetEnumerator();
        }

        IPmECUDiagnostics2Vehicle IPmECUDiagnostics2Vehicles.Item(object Index)
        {
            // Index is passed through in the same way; the lookup itself is done by the base
            // collection's Item.
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IPmECUDiagnostics2Vehicle, object>((indexArgument) =>
                    ((IPmECUDiagnostics2Vehicles) this).Item(indexArgument), Index);

            using (new AutomationFlag(true))
                return Item(Index);
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PmECUDiagnostics2Vehicles(PmECUDiagnostics2VehicleSelection vehicleSelection,
            DiagnosticsWizardPagesHelper wizardPagesHelper)
        {
            this.vehicleSelection = vehicleSelection;
            this.wizardPagesHelper = wizardPagesHelper;
            // Sorting is enabled in the constructor, so it is in force before the first update.
            SortItems = true;
        }
        #endregion

        #region Members
        private readonly PmECUDiagnostics2VehicleSelection vehicleSelection;

        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region abstract method implementations
        protected override void ChangesAfterUpdate(PmECUDiagnostics2Vehicle vehicle)
        {
            // Each vehicle gets the same selection and helper as this collection, so all vehicles
            // in it share one owner.
            vehicle.SetVehicleSelection(vehicleSelection);
            vehicle.WizardPagesHelper = wizardPagesHelper;
        }
        #endregion
    }
}
