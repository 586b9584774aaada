/*
 * Represents one selectable vehicle and exposes it to COM through IPmECUDiagnostics2Vehicle. Each
 * explicit interface member first moves the call onto the STA thread through STAInvoker when
 * needed. It then sets an automation flag and forwards to the matching public member. Public
 * members call IsValid and run inside a DiagDeviceExtensionInnerCall scope. Selection goes through
 * the shared vehicle selection: it checks device state, updates logical links with device error
 * messages held back, finishes the configuration command and resets the wizard pages.
 * SetVehicleSelection and the WizardPagesHelper setter must be called before any selection member
 * is used.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Only the declared COM interface is exposed, since no class interface is generated.
    /// </summary>
    [ComDefaultInterface(typeof(IPmECUDiagnostics2Vehicle))]
    [Guid("22D33464-011C-4F86-A237-D366DA111245")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2Vehicle : ANamedObject, IPmECUDiagnostics2Vehicle, INeedsDeviceConfigurableCheck
    {
        private readonly IDeviceConfigurable deviceConfigurableCheck;
        private readonly IDeviceConfigurationAccess deviceConfiguration;
        private readonly IDeviceStateAccess deviceState;
        private readonly IErrorHandler messageHandler;

        /// <summary>
        /// Shared selection object set through SetVehicleSelection; IsSelected, IsSelected4GUI,
        /// Select and SelectFromWizard all use it without a null check.
        /// </summary>
        private PmECUDiagnostics2VehicleSelection vehicleSelection;
        /// <summary>
        /// Set through the write-only WizardPagesHelper property; the GUI setter, Select and
        /// SelectFromWizard use it.
        /// </summary>
        private DiagnosticsWizardPagesHelper wizardPagesHelper;
        private IVehicleInformationData vehicleInformationData;
        /// <summary>
        /// Used by the explicit interface members to run their bodies on the STA thread when the
        /// caller is on another thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        public PmECUDiagnostics2Vehicle(
            IVehicleInformationData data,
            IDeviceConfigurable deviceConfigurableCheck,
            IDeviceStateAccess deviceState,
            IErrorHandler messageHandler,
            IDeviceConfigurationAccess deviceConfigurationAccess)
            : base(data.ShortName, data.LongName, data.Description)
        {
            this.vehicleInformationData = data;
            this.deviceConfigurableCheck = deviceConfigurableCheck;
            this.deviceState = deviceState;
            this.messageHandler = messageHandler;
            this.deviceConfiguration = deviceConfigurationAccess;
        }

        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Any exception from the device state is swallowed, and the property reports
                // Disconnected instead.
                ConnectionState state = ConnectionState.Disconnected;

                try
                {
                    state = this.deviceState.GetConnectionState();
                }
                catch (Exception)
                {
                }

                return state;
            }
        }

        public new string Description
        {
            get
            {
                // IsValid runs before the base value is read, and the read happens inside the
                // inner-call scope; the other new name properties follow the same pattern.
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.Description;
                }
            }
        }

        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            get
            {
                return this.deviceConfigurableCheck;
            }
        }

        public IVehicleInformationData VehicleInformationData
        {
            get
            {
                return this.vehicleInformationData;
            }

            set
            {
                this.vehicleInformationData = value;
            }
        }

        public new string DisplayName
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.DisplayName;
                }
            }
        }

        [Browsable(false)]
        public bool IsSelected
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // A vehicle counts as selected when its short name equals the selected
                    // vehicle's short name; with no vehicle selected the result is false.
                    return (this.vehicleSelection.SelectedVehicle != null)
                        ? this.ShortName.Equals(this.vehicleSelection.SelectedVehicle.ShortName)
                        : false;
                }
            }
        }

        /// <summary>
        /// For GUI only/Performance, shall not be used by external.
        /// </summary>
        public bool IsSelected4GUI
        {
            get
            {
                // Same comparison as IsSelected but without IsValid or the inner-call scope.
                return (this.vehicleSelection.SelectedVehicle != null)
                    ? this.ShortName.Equals(this.vehicleSelection.SelectedVehicle.ShortName)
                    : false;
            }

            set
            {
                // Only true has an effect; assigning false leaves the selection unchanged. The
                // wizard helper decides first whether the change may proceed, and any exception
                // from Select is shown through the helper instead of being thrown.
                if (value == true)
                {
                    if (this.wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                    {
                        try
                        {
                            this.Select();
                        }
                        catch (Exception ex)
                        {
                            this.wizardPagesHelper.ShowExceptionMessage(ex, "Vehicle.Select");
                        }
                    }
                }
            }
        }

        public new string LongName
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.LongName;
                }
            }
        }

        public new string ShortName
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.ShortName;
                }
            }
        }

        public override string UniqueIdentifier
        {
            get
            {
                // Reads the base field directly, so unlike ShortName it skips IsValid and the
                // inner-call scope.
                return this.shortName;
            }
        }

        public DiagnosticsWizardPagesHelper WizardPagesHelper
        {
            set
            {
                this.wizardPagesHelper = value;
            }
        }

        string IPmECUDiagnostics2Vehicle.Description
        {
            get
            {
                // When called off the STA thread, the same interface member is invoked again on
                // that thread through the invoker, and its result is returned.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2Vehicle)this).Description;
                    return m_STAInvoker.Call(callWrapper);
                }
                // The automation flag is set only while the public member runs, then released at
                // the end of the using block.
                using (new AutomationFlag(true))
                {
                    return this.Description;
                }
            }
        }


        bool IPmECUDiagnostics2Vehicle.IsSelected
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> callWrapper = () => ((IPmECUDiagnostics2Vehicle)this).IsSelected;
                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    return this.IsSelected;
                }
            }
        }


        string IPmECUDiagnostics2Vehicle.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2Vehicle)this).LongName;
                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    return this.LongName;
                }
            }
        }

        string IPmECUDiagnostics2Vehicle.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2Vehicle)this).ShortName;
                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    return this.ShortName;
                }
            }
        }

        IPmECUDiagnostics2SelectedVehicle IPmECUDiagnostics2Vehicle.Select()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2SelectedVehicle> callWrapper = () => ((IPmECUDiagnostics2Vehicle)this).Select();
                return m_STAInvoker.Call(callWrapper);
            }
            using (new AutomationFlag(true))
            {
                // The app domain slot is used only when it holds exactly two items: a bool and a
                // message string. Selection is refused only when the bool is false and the message
                // is a string; a missing or differently shaped slot lets selection go ahead.
                var currentDomainObjectArray = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                if (currentDomainObjectArray != null && currentDomainObjectArray.Length == 2)
                {
                    if (currentDomainObjectArray[0] is bool && (bool)currentDomainObjectArray[0] == false)
                    {
                        var strMessages = currentDomainObjectArray[1] as string;
                        if (strMessages != null)
                        {
                            throw new InvalidOperationException(strMessages);
                        }
                    }
                }

                // Calls the public Select, whose result is returned through the interface type.
                return Select();
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2SelectedVehicle Select()
        {
            this.IsValid();

            using (new DiagDeviceExtensionInnerCall())
            {
                // Checked before anything else, so a connected device or busy primitives stop the
                // selection before the selection object is touched.
                this.deviceState.CheckDisconnectedAndPrimitivesIdle();

                // When this vehicle is already selected, none of the device work runs, but the
                // wizard pages are still reset below.
                if (IsSelected == false)
                {
                    try
                    {
                        this.vehicleSelection.SelectVehicle(this.ShortName);
                    }
                    catch (COMException ex)
                    {
                        // A COM failure from the selection is handed to the message handler and
                        // the method goes on with the steps below.
                        this.messageHandler.HandleCOMException(ex, "Select Vehicle");
                    }

                    // Device error messages are held back while the logical links are updated, and
                    // the finally block below shows them again.
                    this.messageHandler.SuppressDeviceErrorMessages();

                    PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection = this.vehicleSelection.SelectedVehicle.LogicalLinkSelection;
                    try
                    {
                        // Logical links are set only when the selection reports them as
                        // updateable; any exception from this step is swallowed.
                        if (logicalLinkSelection.IsLogicalLinksUpdateable())
                        {
                            logicalLinkSelection.SetLogicalLinks();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        this.messageHandler.ShowDeviceErrorMessages();
                    }

                    // The first argument is true when either the database or the vehicle variable
                    // description was modified.
                    this.deviceConfiguration.ExecuteCommandFinish(this.deviceConfiguration.GeneralFlagTracker.DatabaseVarDescModification || this.deviceConfiguration.GeneralFlagTracker.VehicleVarDescModification, false);
                }

                // Runs on every successful pass, whether or not the selection changed.
                this.wizardPagesHelper.Reset();

                return this.vehicleSelection.SelectedVehicle;
            }
        }

        /// <summary>
        /// Special select for Wizard only - to suppress device error messages of offline analysis variable calculation.
        /// </summary>
        /// <param name="suppressErrorMessages">true: suppress COM exception messages of device</param>
        /// <returns>true if selection was OK</returns>
        [Browsable(false)]
        public bool SelectFromWizard(bool suppressErrorMessages)
        {
            // Unlike Select, this skips IsValid, the device-state check, the logical-link update
            // and the wizard reset; it only changes the selection.
            bool selectionOk = true;
            if (suppressErrorMessages)
            {
                this.messageHandler.SuppressDeviceErrorMessages();
            }

            try
            {
                this.vehicleSelection.SelectVehicle(this.ShortName);
            }
            catch (COMException ex)
            {
                // A COM failure goes to the message handler, while any other exception is shown
                // through the wizard helper; both make the result false.
                selectionOk = false;
                this.messageHandler.HandleCOMException(ex, "Vehicle.Select");
            }
            catch (Exception ex)
            {
                selectionOk = false;
                this.wizardPagesHelper.ShowExceptionMessage(ex, "Vehicle.Select");
            }
            finally
            {
                // Messages are restored only when this call suppressed them, so they stay balanced
                // even when the selection throws.
                if (suppressErrorMessages)
                {
                    this.messageHandler.ShowDeviceErrorMessages();
                }
            }

            return selectionOk;
        }

        public void SetVehicleSelection(PmECUDiagnostics2VehicleSelection selection)
        {
            this.vehicleSelection = selection;
        }

        public override string ToString()
        {
            // Uses DisplayName, so converting to a string also runs IsValid.
            return this.DisplayName;
        }
    }
}
