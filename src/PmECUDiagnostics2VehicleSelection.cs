/*
 * Manages the selected vehicle of the diagnostic device and the list it is chosen from, for
 * automation clients, property grids and the wizard UI. GetValuesFromDevice loads the list and the
 * current selection from the device configuration. SelectVehicle pushes a new choice to the device
 * and mirrors it into the selected-vehicle object and its logical link selection, resetting them
 * when a COM error occurs. The constructor does not assign vehicles or selectedVehicle, so both
 * must be set through their property setters before most members are used; setting Valid
 * propagates to both.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic object representing the vehicle selection in the diagnostic device extension.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2VehicleSelection))]
    [Guid("A6F830F5-11F7-475D-92AA-D5DF4E9735CE")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2VehicleSelection : AECUDiagnostics2Object, IPmECUDiagnostics2VehicleSelection,
        INeedsDeviceConfigurableCheck, IDisposable
    {
        #region IPmECUDiagnostics2VehicleSelection Members
        IPmECUDiagnostics2SelectedVehicle IPmECUDiagnostics2VehicleSelection.SelectedVehicle
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2SelectedVehicle>(() =>
                        ((IPmECUDiagnostics2VehicleSelection) this).SelectedVehicle);

                using (new AutomationFlag(true))
                    return SelectedVehicle;
            }
        }

        IPmECUDiagnostics2Vehicles IPmECUDiagnostics2VehicleSelection.Vehicles
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2Vehicles>(() =>
                        ((IPmECUDiagnostics2VehicleSelection) this).Vehicles);

                using (new AutomationFlag(true))
                    return Vehicles;
            }
        }
        #endregion

        #region Members
        private readonly IDeviceConfigurationAccess deviceConfiguration;
        private readonly IDeviceStateAccess deviceState;
        private PmECUDiagnostics2SelectedVehicle selectedVehicle;
        private PmECUDiagnostics2Vehicles vehicles;
        private DiagnosticsWizardPagesHelper wizardPagesHelper;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PmECUDiagnostics2VehicleSelection(IDeviceConfigurationAccess deviceConfiguration,
            IDeviceStateAccess deviceState, IDisplayDefaultsChanged displayDefaultsChangedSource,
            ObjectCreation.WizardPagesProvider wizardPagesProvider)
        {
            this.deviceConfiguration = deviceConfiguration;
            this.deviceState = deviceState;
            WizardPagesProvider = wizardPagesProvider;
        }

        /// <summary>
        /// Passes false, and Dispose(bool) does nothing for false, so finalization releases
        /// nothing.
        /// </summary>
        ~PmECUDiagnostics2VehicleSelection()
        {
            Dispose(false);
        }
        #endregion

        #region Delegates
        public delegate void SelectedVehicleChanged();
        #endregion

        #region Events
        public event SelectedVehicleChanged OnSelectedVehicleChanged;
        #endregion

        #region Properties
        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            // The device state access doubles as the IDeviceConfigurable used for the configurable
            // check.
            get { return (deviceState); }
        }

        [Browsable(false)]
        public PmECUDiagnostics2SelectedVehicle SelectedVehicle
        {
            get
            {
                IsValid();
                // Captured before the new inner call scope opens, so it reflects whether the
                // caller was already inside an inner or disposing call.
                bool isInInnerCall = InnerCall.Instance.IsInnerCall || InnerCall.Instance.IsDisposingCall;
                // An invalid selection is hidden only from external automated callers. For
                // example, an automated read from outside returns null when selectedVehicle.Valid
                // is false, while UI code or an inner call still gets the object.
                using (new DiagDeviceExtensionInnerCall())
                    return ((selectedVehicle.Valid || !AutomationFlag.IsAutomated) || isInInnerCall)
                        ? selectedVehicle
                        : null;
            }

            set { selectedVehicle = value; }
        }

        [Browsable(false)]
        public new bool Valid
        {
            get { return (base.Valid); }

            set
            {
                // Only a real change propagates, so repeating the current value does not touch the
                // selected vehicle or the list.
                if (base.Valid != value)
                {
                    base.Valid = value;
                    selectedVehicle.Valid = value;
                    vehicles.Valid = value;
                }
            }
        }

        public PmECUDiagnostics2Vehicles Vehicles
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return vehicles;
            }

            set { vehicles = value; }
        }

        public DiagnosticsWizardPagesHelper WizardPagesHelper
        {
            get { return (wizardPagesHelper); }
            set { wizardPagesHelper = value; }
        }

        private torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation.WizardPagesProvider WizardPagesProvider
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Disposing releases the logical link selection; suppressing finalization afterwards
        /// leaves the finalizer in place if Dispose(true) throws.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // .NET-Framework CA1816 - Call GC.SuppressFinalize correctly
            // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cacode/html/CA1816.asp?frame=true
            // SuppressFinalize should be called after disposing object to prevent finalizing if
            // an exception occurs inside Dispose
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Imports the available vehicles and the selected vehicle from the corresponding device.
        /// </summary>
        public void GetValuesFromDevice()
        {
            string vehicleShortName = string.Empty;
            var deviceVehicles = new System.Collections.Generic.List<PmECUDiagnostics2Vehicle>();
            try
            {
                // The device fills both outputs; an empty vehicleShortName means no vehicle is
                // selected on the device.
                deviceConfiguration.GetVehicleInformationsFromDevice(out vehicleShortName, out deviceVehicles);
                // The device's selection becomes the tracker's old value, the baseline that later
                // NewValue writes from SelectVehicle are compared against.
                deviceConfiguration.GeneralFlagTracker.VehicleSelectionTracker.OldValue = vehicleShortName;
                vehicles.UpdateValues(deviceVehicles, true, null);
                if (vehicleShortName.Length > 0)
                {
                    // The selected name is looked up in the list just loaded, and its names and
                    // description are copied into selectedVehicle.
                    PmECUDiagnostics2Vehicle currentVehicle = vehicles.Item(vehicleShortName);
                    selectedVehicle.UpdateValues(currentVehicle.ShortName, currentVehicle.LongName,
                        currentVehicle.Description);
                    selectedVehicle.Valid = true;
                }
                else
                {
                    selectedVehicle.Valid = false;
                    selectedVehicle.ResetValues();
                }
            }
            catch (Exception exc)
            {
                // On failure, the list is still refreshed from deviceVehicles (the empty list
                // created above unless the device call had replaced it) and the selection is
                // cleared. The original exception is then rethrown with its stack trace kept.
                vehicles.UpdateValues(deviceVehicles, true, null);
                selectedVehicle.Valid = false;
                selectedVehicle.ResetValues();
                ExceptionDispatchInfo.Capture(exc).Throw();
            }
        }

        /// <summary>
        /// Provides a user interface for the vehicle selection.
        /// </summary>
        /// <returns>User interface control for vehicle selection.</returns>
        [Browsable(false)]
        public Control ProvideWizardPage()
        {
            // The wizard helper is reset each time a new selection page is created.
            wizardPagesHelper.Reset();
            return WizardPagesProvider.ProvideVehicleSelectionControl(this);
        }

        /// <summary>
        /// Resets the selected vehicle.
        /// </summary>
        public void ResetValues()
        {
            // The selection is emptied before being marked invalid, and the vehicle collection is
            // cleared after both.
            selectedVehicle.ResetValues();
            selectedVehicle.Valid = false;
            vehicles.ResetCollection();
        }

        /// <summary>
        /// Select a vehicle which is in the list of all loaded variant coding information vehicles.
        /// </summary>
        /// <param name="vehicleName">Name of the selected vehicle.</param>
        public void SelectVehicle(string vehicleName)
        {
            string oldVehicleName = string.Empty;
            // A previous name counts only when the current selection is valid.
            if (selectedVehicle.Valid)
                oldVehicleName = selectedVehicle.ShortName;
            // For example, switching from a valid "A" to "B" while "A" is still listed gives true.
            // Reselecting "A", having no valid selection, or "A" no longer being listed gives
            // false.
            bool needsDeactivate = (oldVehicleName.Length > 0) && !oldVehicleName.Equals(vehicleName) &&
                                   vehicles.Contains(oldVehicleName);

            COMException exc = null;
            // The lookup happens before the try, so a failure here propagates without resetting
            // the current selection.
            var PmECUDiagnostics2Vehicle = vehicles.Item(vehicleName);

            try
            {
                // The selection object is updated only after the device accepts the vehicle; its
                // logical link selection is then refreshed for the new vehicle.
                deviceConfiguration.SelectVehicle(PmECUDiagnostics2Vehicle.VehicleInformationData, needsDeactivate);
                selectedVehicle.Valid = true;
                selectedVehicle.UpdateValues(PmECUDiagnostics2Vehicle.ShortName, PmECUDiagnostics2Vehicle.LongName,
                    PmECUDiagnostics2Vehicle.Description);
                selectedVehicle.LogicalLinkSelection.UpdateValues();
            }
            catch (COMException e)
            {
                // Only COMException is caught. The selection and its logical link selection are
                // reset, and the exception is kept so the finally block can run before it is
                // rethrown.
                exc = e;
                selectedVehicle.Valid = false;
                selectedVehicle.ResetValues();
                selectedVehicle.LogicalLinkSelection.ResetValues();
            }
            finally
            {
                // The tracker's NewValue and the OnSelectedVehicleChanged event occur only when
                // switching away from a previous valid vehicle. They run even when the device call
                // failed.
                if (needsDeactivate)
                {
                    deviceConfiguration.GeneralFlagTracker.VehicleSelectionTracker.NewValue = vehicleName;
                    OnSelectedVehicleChanged?.Invoke();
                }

                // The caught COMException is rethrown only after the tracker and the event have
                // been handled.
                if (exc != null)
                    throw exc;
            }
        }

        public override string ToString()
        {
            // Reads through SelectedVehicle, which may return null for automated callers, so both
            // null and an invalid selection give an empty string.
            var vehicle = SelectedVehicle;
            return (vehicle != null) && vehicle.Valid ? vehicle.DisplayName : string.Empty;
        }
        #endregion

        protected virtual void Dispose(bool disposing)
        {
            // Acts only on explicit disposal and only when a logical link selection exists. It
            // disposes that selection, and setting Valid to false then also invalidates
            // selectedVehicle and vehicles.
            if (disposing)
                if ((selectedVehicle != null) && (selectedVehicle.LogicalLinkSelection != null))
                {
                    selectedVehicle.LogicalLinkSelection.Dispose();
                    Valid = false;
                }
        }
    }
}
