/*
 * Wraps a COM diagnostics device as a platform object that automation clients, the property grid
 * and the wizard can use, and passes device callbacks on as .NET events. Each explicit
 * IPmECUDiagnostics2Platform member first checks m_STAInvoker; if it runs on the wrong thread, it
 * sends the same member to the STA thread. There it sets an AutomationFlag and hands the call to
 * the matching public member. Public members read the active database through
 * ActiveDiagnosticsDatabase, which runs Initialize once, guarded by firstLoadDone. Device
 * callbacks (connect, measurement, calibration, plug) go through FireEvent. The constructor
 * subscribes to the device connection point and to SignalAdded, and Dispose undoes both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.ECUDiagnostics.Base.VariableDescription.LegacyMapping;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.VariableDescription;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.VariableFramework.RasterService.Interfaces.Provider;
using torneTec.Common.VariableFramework.RasterService.Provider.Diagnose;
using torneTec.Common.VariableFramework.RasterService.Provider.OnChange;
using torneTec.Common.VariableFramework.VariableDescriptionModel;
using torneTec.ControlDesk.VariablesManagement.Interfaces;
using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionConverter;
using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionFormat;
using torneTec.DiagnosticsInterfaces;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Inheritance;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FaultreadServiceConfigurationDialog;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.SettingsPropertyPage;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.Common.ServiceProvider;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using System.Reflection.Metadata;
using torneTec.PlatformObjects.Common.Inheritance.ModelIsExecutedInRealTime;
using torneTec.PlatformObjects.Common.Inheritance.Settings;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.Common.VariableFramework.VariableDescriptionModel.Generation;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Implements the class with the additional functionalities for diagnostics device. 
    /// This class must be <see cref="ComVisibleAttribute"/> and the value for the <see cref="ClassInterfaceAttribute"/> must be <see cref="ClassInterfaceType.None"/>.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2Platform))]
    [GuidAttribute("DA4C735B-B6EE-4A57-8150-CE8E11069D99")]
    [ClassInterface(ClassInterfaceType.None)]
    [WizardPages(SupportedPages.UserDefined)]
    [Configure(false)]
    [MaximumOfExperimentInstances(1)]

    [SupportsGlobalPlatform(false)]
    public class DiagPlatform2 : InheritanceDeviceExtensionBase, IPmECUDiagnostics2Platform, IPlatformCalibration, IPlatformMeasurement, IDiagExtensionEvents,
                                         IConnectionEvents, ICalibrationEvents, IMeasurementEvents, torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IConnectionDeviceEvents,
                                         torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.ICalibrationDeviceEvents, torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib.IMeasurementDeviceEvents,
                                         torneTec.Common.Wizard.IWizardPane, INeedsDeviceConfigurableCheck, ISupportingOwnVariableDescriptionMigration
    {
        /// <summary>
        /// Created in the constructor from the device and its connection point container. Nearly
        /// every member goes through it to reach device state, configuration, error handling, UI
        /// helpers and database management. Dispose(true) disposes it.
        /// </summary>
        private readonly ICOMDeviceAdapter deviceAdapter;
        /// <summary>
        /// Cookie returned by Advise in the constructor and handed back to Unadvise in Dispose. It
        /// keeps its default value when the device has no connection point container or no matching
        /// connection point.
        /// </summary>
        private readonly int diagExtensionEventsConnectionPointCookie;
        /// <summary>
        /// Database collection built in the constructor. Initialize fills it from the device with
        /// GetDatabasesInfo. The database event callbacks (activate, add, remove, select) work on
        /// it by database name.
        /// </summary>
        private readonly PmECUDiagnostics2DatabaseConfigurations diagnosticsDatabases;
        /// <summary>
        /// Build is called once from Initialize, and its DatabaseResult becomes the active
        /// database. Its WizardPagesProvider produces the wizard page controls in
        /// ProvideWizardPages.
        /// </summary>
        private readonly DeviceExtensionBuilder extensionBuilder;
        /// <summary>
        /// Stays null when the service provider has no measurement configuration events service; in
        /// that case SignalAddedEventHandler is never subscribed.
        /// </summary>
        private readonly IMeasurementConfigurationEvents measurementConfigurationEvents;
        /// <summary>
        /// Null until Initialize assigns extensionBuilder.DatabaseResult. Read it through
        /// ActiveDiagnosticsDatabase so that initialization runs first.
        /// </summary>
        private PmECUDiagnostics2Database activeDiagnosticsDatabase;
        /// <summary>
        /// Created on the first read of ActiveDiagnosticsDatabase4GUI and reused afterwards. It
        /// keeps the database instance that was active at that moment.
        /// </summary>
        private ActiveDiagnosticsDatabasePropertyGrid databasePropertyGrid;
        private IConnectionPoint diagExtensionEventsConnectionPointInterface;
        private PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;
        /// <summary>
        /// False until Initialize starts. ActiveDiagnosticsDatabase and DiagnosticsDatabases check
        /// it, so that only the first read runs Initialize.
        /// </summary>
        private bool firstLoadDone;
        private PmECUDiagnostics2PlatformGeneralSettings generalSettings;
        /// <summary>
        /// Created on the first read of LogicalLinkSelection4GUI and bound to the logical link
        /// selection of the vehicle selected at that time.
        /// </summary>
        private LogicalLinkSelectionPropertyGrid logicalLinkSelectionPropertyGrid;
        /// <summary>
        /// Created on the first read of VehicleSelection4GUI and bound to the active database's
        /// vehicle selection at that time.
        /// </summary>
        private VehicleSelectionPropertyGrid vehicleSelectionPropertyGrid;
        /// <summary>
        /// Shared with the database collection and the extension builder, and reset and filled in
        /// ProvideWizardPages. Dispose(true) sets it to null, so WizardPagesHelper returns null
        /// afterwards.
        /// </summary>
        private DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Returns a fixed property name string to the base class. It goes with SupportIPAddress =
        /// true in InheritanceFeature, the only inheritance feature this platform turns on.
        /// </summary>
        public override string IPAddressPropertyName
        {
            get
            {
                return "CANInterface_SearchAttributes_IpAddresses_Inherited";
            }
        }

        /// <summary>
        /// Builds the object graph in dependency order. Subscribing to the device sink comes first.
        /// The adapter is created next, then the settings, the wizard helper and the general
        /// settings taken from or built on it. The builder needs the adapter, helper and settings,
        /// and the database collection needs the builder. Event wiring comes last, once every
        /// subscriber exists.
        /// </summary>
        public DiagPlatform2()
        {

            // When Device is not a connection point container, no sink is registered, and the
            // adapter is created with a null container.
            IConnectionPointContainer connectionPointContainer = Device as IConnectionPointContainer;
            if (connectionPointContainer != null)
            {
                var guid = typeof(IDiagExtensionEvents).GUID;
                // Looks up the connection point for the IDiagExtensionEvents interface by its
                // GUID. The result can be null, which is why Advise is called with the
                // null-conditional operator.
                connectionPointContainer.FindConnectionPoint(ref guid, out diagExtensionEventsConnectionPointInterface);
                // Registers this object as the event sink. Device callbacks such as
                // OnPlatformConnected and OnCheckBinaryDatabase then arrive on the members below.
                diagExtensionEventsConnectionPointInterface?.Advise(this, out diagExtensionEventsConnectionPointCookie);
            }

            var platformNameProvider = ServiceProvider.GetService(typeof(torneTec.Common.PlatformServices.IPlatformNameProvider).GUID);
            // The adapter receives this object and the container so it can reach the device for
            // the rest of the object's life.
            deviceAdapter = COMDeviceAdapter.CreateInstance(this, connectionPointContainer);
            diagnosticsSettings = deviceAdapter.DiagnosticsSettings;

            wizardPagesHelper = new DiagnosticsWizardPagesHelper(
              deviceAdapter.DeviceStateAccess,
              deviceAdapter.DeviceConfigurationAccess,
              this,
              deviceAdapter.ErrorHandler);

            CmnDSConfigurationAdapter configurationAccess = new CmnDSConfigurationAdapter();
            generalSettings = new PmECUDiagnostics2PlatformGeneralSettings(this, deviceAdapter.DeviceStateAccess, deviceAdapter.DeviceStateAccess);
            firstLoadDone = false;
            extensionBuilder = new DeviceExtensionBuilder(deviceAdapter, wizardPagesHelper, diagnosticsSettings);
            diagnosticsDatabases = new PmECUDiagnostics2DatabaseConfigurations(wizardPagesHelper, deviceAdapter, extensionBuilder);

            // Whenever the device configuration reports active database infos, the diagnostics
            // settings are updated through their OnActiveDatabaseChanged handler.
            deviceAdapter.DeviceConfigurationAccess.OnGetActiveDatabaseInfos +=
              new DatabaseChanged(diagnosticsSettings.OnActiveDatabaseChanged);
            generalSettings.DiagnosticsSettings = diagnosticsSettings;

            // Any signal added to the measurement configuration reaches SignalAddedEventHandler,
            // which keeps only signals of this platform. Dispose(true) removes the subscription
            // again.
            measurementConfigurationEvents = ServiceProvider.GetService(
                typeof(IMeasurementConfigurationEvents).GUID) as IMeasurementConfigurationEvents;
            if (measurementConfigurationEvents != null)
            {
                measurementConfigurationEvents.SignalAdded += SignalAddedEventHandler;
            }
        }

        /// <summary>
        /// The finalizer passes false. Only the connection point release and the base dispose then
        /// run, and the managed members are left alone.
        /// </summary>
        ~DiagPlatform2()
        {
            Dispose(false);
        }

        /// <summary>
        /// Takes the database short name from the container name and looks up that database's
        /// navigator item under this experiment's name.
        /// </summary>
        public override IDSNavigatorItem7 GetParentNavigatorItemForVariableDescription(IVariableDescriptionContainer container)
        {
            NavigatorItems navigatorItems = new NavigatorItems(torneTec.Common.ECUDiagnostics.Base.ServiceProviderHelper.GetService<IDSProjectManager>());
            string dbShortName = DatabaseNameExtractor.GetDatabaseName(container.Name);
            return navigatorItems.GetDatabaseItem(PoExperimentName, dbShortName);
        }

        /// <summary>
        /// Casts Device to IGenerateVariableDescription, so a device that does not implement it
        /// throws InvalidCastException here. After generating for the extracted database short
        /// name, it returns whatever VarDeskGenerator reports as its current variable description.
        /// </summary>
        public IVariableDescriptionContainer GenerateVariableDescription(string variableDescriptionName)
        {
            IGenerateVariableDescription generateVdInterface = (IGenerateVariableDescription)this.Device;
            string dbShortName = DatabaseNameExtractor.GetDatabaseName(variableDescriptionName);
            generateVdInterface.GenerateVariableDescription(dbShortName);
            return VarDeskGenerator.GetCurrentVariableDescription();
        }

        /// <summary>
        /// Raised by the matching On... callbacks through the base FireEvent, which returns the
        /// value handed back to the device.
        /// </summary>
        public event EventHandler<EventArgs> PlatformConnected;
        public event EventHandler<EventArgs> PlatformDisconnected;
        public event MeasurementEventHandler PlatformMeasurementDataLossDetected;
        public event EventHandler<EventArgs> PlatformMeasurementDataLost;
        public event EventHandler<EventArgs> PlatformMeasurementStarted;
        public event EventHandler<EventArgs> PlatformMeasurementStarting;
        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        public event EventHandler<EventArgs> PlatformMeasurementStopped;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarted;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStarting;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStartingFailed;
        public event EventHandler<EventArgs> PlatformOnlineCalibrationStopped;
        public event EventHandler<EventArgs> PlatformPlugged;
        public event EventHandler<EventArgs> PlatformUnplugged;



        #region IPmECUDiagnosticsPlatform impl
        /// <summary>
        /// Each explicit interface member asks InvokeRequired. If it returns true, the member calls
        /// itself again through Call on the invoker's thread, where the check fails and the else
        /// branch runs. Getters and boolean queries return Call's object result cast to the member
        /// type.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        #region Methods
        /// <summary>
        /// The delegate points to this explicit implementation, so the marshaled call runs this
        /// method again on the STA thread. The else branch sets AutomationFlag.IsAutomated for the
        /// inherited CanStartMeasurement. The result is marshaled as a Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        bool IPmECUDiagnostics2Platform.CanStartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapper<System.Boolean> call = ((IPmECUDiagnostics2Platform)this).CanStartMeasurement;

                return (System.Boolean)m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.CanStartMeasurement();
                }
            }
        }

        /// <summary>
        /// Same two-stage pattern as CanStartMeasurement: marshal to the STA thread if needed, then
        /// call the inherited query under an AutomationFlag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        bool IPmECUDiagnostics2Platform.CanStartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapper<System.Boolean> call = ((IPmECUDiagnostics2Platform)this).CanStartOnlineCalibration;

                return (System.Boolean)m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.CanStartOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Same marshaling pattern. While the AutomationFlag is set, IsValid and the database
        /// callbacks below take their automated branches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        bool IPmECUDiagnostics2Platform.CanStopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapper<System.Boolean> call = ((IPmECUDiagnostics2Platform)this).CanStopMeasurement;

                return (System.Boolean)m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.CanStopMeasurement();
                }
            }
        }

        /// <summary>
        /// Same marshaling pattern as the other boolean queries, marshaled as a Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Bool)]
        bool IPmECUDiagnostics2Platform.CanStopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapper<System.Boolean> call = ((IPmECUDiagnostics2Platform)this).CanStopOnlineCalibration;

                return (System.Boolean)m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.CanStopOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Unlike the boolean queries, the void commands run their marshaled call inside
        /// StaInvokerDecoration. The tool automation reentrancy lock is then held until the STA
        /// call returns. The direct branch calls the inherited Connect under an AutomationFlag.
        /// </summary>
        void IPmECUDiagnostics2Platform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).Connect;

                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.Connect();
                }
            }
        }

        /// <summary>
        /// Marshals Disconnect in the same way as Connect, holding the reentrancy lock during the
        /// STA call.
        /// </summary>
        void IPmECUDiagnostics2Platform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).Disconnect;
                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Same locked marshaling as Connect. On the STA thread, the inherited StartMeasurement
        /// runs with IsAutomated set.
        /// </summary>
        void IPmECUDiagnostics2Platform.StartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).StartMeasurement;

                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StartMeasurement();
                }
            }
        }

        /// <summary>
        /// Same locked marshaling as Connect, for the inherited StartOnlineCalibration.
        /// </summary>
        void IPmECUDiagnostics2Platform.StartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).StartOnlineCalibration;
                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StartOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Same locked marshaling as Connect, for the inherited StopMeasurement.
        /// </summary>
        void IPmECUDiagnostics2Platform.StopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).StopMeasurement;
                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StopMeasurement();
                }
            }
        }

        /// <summary>
        /// Same locked marshaling as Connect, for the inherited StopOnlineCalibration.
        /// </summary>
        void IPmECUDiagnostics2Platform.StopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                STAInvoker.STACallWrapperVoid call = ((IPmECUDiagnostics2Platform)this).StopOnlineCalibration;
                // für COM Methode [MTAThread] als Decorator einsetzen
                StaInvokerDecoration(() =>
                {
                    m_STAInvoker.Call(call);
                });
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StopOnlineCalibration();
                }
            }
        }

        #endregion // Methods

        #region Properties
        /// <summary>
        /// Properties use a lambda instead of a method group because a getter cannot be used as a
        /// delegate directly. The lambda reads this same explicit property again on the STA thread.
        /// </summary>
        IPmECUDiagnostics2Database IPmECUDiagnostics2Platform.ActiveDiagnosticsDatabase
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<IPmECUDiagnostics2Database> call = () => ((IPmECUDiagnostics2Platform)this).ActiveDiagnosticsDatabase;

                    IPmECUDiagnostics2Database retval = (IPmECUDiagnostics2Database)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Reading the public property can run Initialize, so the first automated
                        // access may build the whole database tree.
                        var val = this.ActiveDiagnosticsDatabase;
                        return (IPmECUDiagnostics2Database)val;
                    }
                }
            }
        }

        /// <summary>Returns the <see cref="torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ActiveLogicalLinks"/> object which represents
        /// the active logical links.</summary>
        /// <value>The active logical links.</value>
        /// <returns>The active logical links.</returns>
        IPmECUDiagnostics2ActiveLogicalLinks IPmECUDiagnostics2Platform.ActiveLogicalLinks
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // On the STA thread this resolves to the public ActiveLogicalLinks, which
                    // walks database, vehicle selection, selected vehicle and logical link
                    // selection.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLinks> call = () => ((IPmECUDiagnostics2Platform)this).ActiveLogicalLinks;

                    IPmECUDiagnostics2ActiveLogicalLinks retval = (IPmECUDiagnostics2ActiveLogicalLinks)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Runs IsValid under the AutomationFlag, so the device configurability
                        // check is made here.
                        var val = this.ActiveLogicalLinks;
                        return (IPmECUDiagnostics2ActiveLogicalLinks)val;
                    }
                }
            }
        }


        object IPmECUDiagnostics2Platform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Returns the inherited ActiveVariableDescription as a plain object for COM
                    // clients.
                    STAInvoker.STACallWrapper<object> call = () => ((IPmECUDiagnostics2Platform)this).ActiveVariableDescription;

                    object retval = (object)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.ActiveVariableDescription;
                        return (object)val;
                    }
                }
            }
        }


        /// <summary>Returns the actual calibration state.</summary>
        /// <returns>The actual calibration state.</returns>
        PlatformCalibrationState IPmECUDiagnostics2Platform.CalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Same pattern; the enum value comes back boxed from Call and is unboxed by
                    // the cast.
                    STAInvoker.STACallWrapper<PlatformCalibrationState> call = () => ((IPmECUDiagnostics2Platform)this).CalibrationState;

                    PlatformCalibrationState retval = (PlatformCalibrationState)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.CalibrationState;
                        return (PlatformCalibrationState)val;
                    }
                }
            }
        }

        /// <summary>Returns the <see cref="torneTec.PlatformManagement.Automation.Capabilities"/> object.</summary>
        /// <value>The capabilities.</value>
        /// <returns>The capabilities.</returns>

        PlatformManagement.Automation.Capabilities IPmECUDiagnostics2Platform.Capabilities
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.Capabilities> call = () => ((IPmECUDiagnostics2Platform)this).Capabilities;

                    PlatformManagement.Automation.Capabilities retval = (PlatformManagement.Automation.Capabilities)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.Capabilities;
                        return (PlatformManagement.Automation.Capabilities)val;
                    }
                }
            }
        }

        /// <summary>Returns the actual <see cref="torneTec.PlatformManagement.Automation.ConnectionState"/> object.</summary>
        /// <returns>The connection state of the platform.</returns>
        PlatformManagement.Automation.ConnectionState IPmECUDiagnostics2Platform.ConnectionState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.ConnectionState> call = () => ((IPmECUDiagnostics2Platform)this).ConnectionState;

                    PlatformManagement.Automation.ConnectionState retval = (PlatformManagement.Automation.ConnectionState)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.ConnectionState;
                        return (PlatformManagement.Automation.ConnectionState)val;
                    }
                }
            }
        }


        /// <summary>
        /// Resolves to the public DiagnosticsDatabases, which runs IsValid and, on first use,
        /// Initialize.
        /// </summary>
        IPmECUDiagnostics2DatabaseConfigurations IPmECUDiagnostics2Platform.DiagnosticsDatabases
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseConfigurations> call = () => ((IPmECUDiagnostics2Platform)this).DiagnosticsDatabases;

                    IPmECUDiagnostics2DatabaseConfigurations retval = (IPmECUDiagnostics2DatabaseConfigurations)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.DiagnosticsDatabases;
                        return (IPmECUDiagnostics2DatabaseConfigurations)val;
                    }
                }
            }
        }

        /// <summary>Returns the <see cref="torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DiagnosticsSettings"/> object.</summary>
        /// <value>The diagnostics settings.</value>
        /// <returns>The diagnostics settings.</returns>
        IPmECUDiagnostics2DiagnosticsSettings IPmECUDiagnostics2Platform.DiagnosticsSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Resolves to the public DiagnosticsSettings, which returns null after
                    // Dispose(true) has cleared the field.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DiagnosticsSettings> call = () => ((IPmECUDiagnostics2Platform)this).DiagnosticsSettings;

                    IPmECUDiagnostics2DiagnosticsSettings retval = (IPmECUDiagnostics2DiagnosticsSettings)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.DiagnosticsSettings;
                        return (IPmECUDiagnostics2DiagnosticsSettings)val;
                    }
                }
            }
        }


        string IPmECUDiagnostics2Platform.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<string> call = () => ((IPmECUDiagnostics2Platform)this).DisplayName;

                    string retval = (string)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.DisplayName;
                        return (string)val;
                    }
                }
            }
        }

        /// <summary>Returns the <see cref="torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GeneralSettings"/> object.</summary>
        /// <value>The general settings.</value>
        /// <returns>The general settings.</returns>
        IPmECUDiagnostics2GeneralSettings IPmECUDiagnostics2Platform.GeneralSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Resolves to the public GeneralSettings, which returns null after
                    // Dispose(true) has cleared the field.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2GeneralSettings> call = () => ((IPmECUDiagnostics2Platform)this).GeneralSettings;

                    IPmECUDiagnostics2GeneralSettings retval = (IPmECUDiagnostics2GeneralSettings)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.GeneralSettings;
                        return (IPmECUDiagnostics2GeneralSettings)val;
                    }
                }
            }
        }


        IPmInheritanceSettings IPmECUDiagnostics2Platform.InheritanceSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<IPmInheritanceSettings> call = () => ((IPmECUDiagnostics2Platform)this).InheritanceSettings;

                    IPmInheritanceSettings retval = (IPmInheritanceSettings)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.InheritanceSettings;
                        return (IPmInheritanceSettings)val;
                    }
                }
            }
        }


        bool IPmECUDiagnostics2Platform.IsAssignable
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // No cast is needed in the direct branch because the inherited IsAssignable is
                    // already a bool.
                    STAInvoker.STACallWrapper<System.Boolean> call = () => ((IPmECUDiagnostics2Platform)this).IsAssignable;
                    System.Boolean retval = (System.Boolean)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.IsAssignable;
                        return val;
                    }
                }
            }
        }


        IPmECUDiagnostics2LogicalLinkSelection IPmECUDiagnostics2Platform.LogicalLinkSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Resolves to the public LogicalLinkSelection, which reads the selection of
                    // the currently selected vehicle on every call.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinkSelection> call = () => ((IPmECUDiagnostics2Platform)this).LogicalLinkSelection;

                    IPmECUDiagnostics2LogicalLinkSelection retval = (IPmECUDiagnostics2LogicalLinkSelection)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.LogicalLinkSelection;
                        return (IPmECUDiagnostics2LogicalLinkSelection)val;
                    }
                }
            }
        }

        /// <summary>Returns the current <see cref="torneTec.PlatformManagement.Automation.MeasurementState"/> of the platform.</summary>
        /// <value>The measurement state.</value>
        /// <returns>The measurement state.</returns>
        PlatformManagement.Automation.MeasurementState IPmECUDiagnostics2Platform.MeasurementState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.MeasurementState> call = () => ((IPmECUDiagnostics2Platform)this).MeasurementState;

                    PlatformManagement.Automation.MeasurementState retval = (PlatformManagement.Automation.MeasurementState)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.MeasurementState;
                        return (PlatformManagement.Automation.MeasurementState)val;
                    }
                }
            }
        }


        string IPmECUDiagnostics2Platform.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<string> call = () => ((IPmECUDiagnostics2Platform)this).Name;

                    string retval = (string)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.Name;
                        return (string)val;
                    }
                }
            }
        }


        PlatformManagement.Automation.PlugState IPmECUDiagnostics2Platform.PlugState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.PlugState> call = () => ((IPmECUDiagnostics2Platform)this).PlugState;

                    PlatformManagement.Automation.PlugState retval = (PlatformManagement.Automation.PlugState)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.PlugState;
                        return (PlatformManagement.Automation.PlugState)val;
                    }
                }
            }
        }


        PlatformManagement.Automation.PlatformProposedCalibrationState IPmECUDiagnostics2Platform.ProposedCalibrationState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.PlatformProposedCalibrationState> call = () => ((IPmECUDiagnostics2Platform)this).ProposedCalibrationState;

                    PlatformManagement.Automation.PlatformProposedCalibrationState retval = (PlatformManagement.Automation.PlatformProposedCalibrationState)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.ProposedCalibrationState;
                        return (PlatformManagement.Automation.PlatformProposedCalibrationState)val;
                    }
                }
            }
        }


        PlatformManagement.Automation.PlatformType IPmECUDiagnostics2Platform.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<PlatformManagement.Automation.PlatformType> call = () => ((IPmECUDiagnostics2Platform)this).Type;

                    PlatformManagement.Automation.PlatformType retval = (PlatformManagement.Automation.PlatformType)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.Type;
                        return (PlatformManagement.Automation.PlatformType)val;
                    }
                }
            }
        }


        string IPmECUDiagnostics2Platform.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<string> call = () => ((IPmECUDiagnostics2Platform)this).UniqueName;

                    string retval = (string)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.UniqueName;
                        return (string)val;
                    }
                }
            }
        }


        object IPmECUDiagnostics2Platform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    STAInvoker.STACallWrapper<object> call = () => ((IPmECUDiagnostics2Platform)this).VariableDescriptions;

                    object retval = (object)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.VariableDescriptions;
                        return (object)val;
                    }
                }
            }
        }

        /// <summary>Returns the <see cref="torneTec.PlatformManagement.Automation.IPmECUDiagnostics2VehicleSelection"/> object.</summary>
        /// <value>The vehicle selection.</value>
        /// <returns>The vehicle selection.</returns>
        IPmECUDiagnostics2VehicleSelection IPmECUDiagnostics2Platform.VehicleSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // Resolves to the public VehicleSelection of the active database.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2VehicleSelection> call = () => ((IPmECUDiagnostics2Platform)this).VehicleSelection;

                    IPmECUDiagnostics2VehicleSelection retval = (IPmECUDiagnostics2VehicleSelection)m_STAInvoker.Call(call);

                    return retval;
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        var val = this.VehicleSelection;
                        return (IPmECUDiagnostics2VehicleSelection)val;
                    }
                }
            }
        }
        #endregion // Properties
        #endregion // IPmECUDiagnosticsPlatform impl
        #region STA-Invokes
        /// <summary>
        /// Runs the action while it holds the tool automation reentrancy lock. The using block
        /// releases the lock even when the action throws.
        /// </summary>
        private void StaInvokerDecoration(Action action)
        {
            using (var lck = torneTec.ControlDesk.ReentrancyLib.Sync.ReentrancyLock.GetToolautomationLock())
            {
                action();
            }
        }
        #endregion

        #region IPlatformConnection Members
        /// <summary>
        /// Unlike the other getters it calls no IsValid itself, but Initialize does so on first
        /// use. Because Initialize sets firstLoadDone before building, a failed build leaves this
        /// returning null, and no second attempt is made.
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2Database ActiveDiagnosticsDatabase
        {
            get
            {
                if (!firstLoadDone)
                {
                    Initialize();
                }
                return activeDiagnosticsDatabase;
            }
        }

        /// <summary>
        /// The property grid object is created on first read from the active database, the UI
        /// helper and the device state, and then reused.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("PROPERTY_DIAG_DATABASE_CATEGORY", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension", 100)]
        [SortOrder(80)]
        [HelpID(50409494)]
        public ActiveDiagnosticsDatabasePropertyGrid ActiveDiagnosticsDatabase4GUI
        {
            get
            {
                if (databasePropertyGrid == null)
                {
                    databasePropertyGrid = new ActiveDiagnosticsDatabasePropertyGrid(ActiveDiagnosticsDatabase, deviceAdapter.UiHelper, deviceAdapter.DeviceStateAccess);
                }
                return databasePropertyGrid;
            }
        }

        /// <summary>
        /// IsValid runs before the DiagDeviceExtensionInnerCall scope opens, so the check happens
        /// once for the outer call. IsValid skips its check whenever InnerCall.Instance.IsInnerCall
        /// is set.
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2ActiveLogicalLinks ActiveLogicalLinks
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ActiveLogicalLinks;
                }
            }
        }


        #endregion // IPlatformConnection Members

        #region IPlatformCalibration Members
        /// <summary>
        /// Exposes the device state object as the configurability check required by
        /// INeedsDeviceConfigurableCheck.
        /// </summary>
        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck => deviceAdapter.DeviceStateAccess;

        /// <summary>
        /// True only when three conditions hold together. The device must be configurable,
        /// disconnected with idle primitives, and not showing its property grid in a wizard page.
        /// Any exception from these checks yields false. ProvideWizardPages sets
        /// PropertyGridOpenedInWizardPage, which makes this false while the wizard is shown.
        /// </summary>
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    if (deviceAdapter.DeviceStateAccess.IsDeviceConfigurable(false) &&
                        deviceAdapter.DeviceStateAccess.IsDisconnectedAndPrimitivesIdle &&
                        !deviceAdapter.UiHelper.PropertyGridOpenedInWizardPage)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {

                    return false;
                }
            }
        }

        /// <summary>
        /// Checks validity, then makes sure Initialize has filled the collection before returning
        /// it.
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2DatabaseConfigurations DiagnosticsDatabases
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    if (!firstLoadDone)
                    {
                        Initialize();
                    }
                    return diagnosticsDatabases;
                }
            }
        }

        /// <summary>
        /// Grid-facing wrapper. If DiagnosticsDatabases throws, for example from IsValid or
        /// Initialize, the error is logged and the field is returned directly, so the grid still
        /// gets the collection.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("PROPERTY_DIAG_DATABASES", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension", 110)]
        [SortOrder(90)]
        [HelpID(50491413)]
        public PmECUDiagnostics2DatabaseConfigurations DiagnosticsDatabases4GUI
        {
            get
            {
                try
                {
                    return DiagnosticsDatabases;
                }
                catch (Exception e)
                {
                    torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(e);
                    return diagnosticsDatabases;
                }

            }



        }
        #endregion // IPlatformCalibration Members

        #region IPlatformMeasurement Members
        /// <summary>
        /// Returns the field inside an inner-call scope. The object is the one taken from the
        /// device adapter in the constructor.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        [HelpID(50491414)]
        [LocalizableCategory(
          "PROPERTY_DIAGNOSTICS_SETTINGS_CATEGORY",
          "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
          "torneTec.Platform.DiagDevice2Extension",
          -999)]
        public PmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    return diagnosticsSettings;
                }
            }
        }

        #endregion // IPlatformMeasurement Members

        /// <summary>
        /// Overridden only to hide the base value from the property grid; the value is unchanged.
        /// </summary>
        [Browsable(false)]
        public override string DisplayName
        {
            get
            {
                return base.DisplayName;
            }
        }

        /// <summary>
        /// Returns the general settings built in the constructor. The sort value -10000 in the
        /// category attribute places the category before the others.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("IDS_CATEGORY_GENERAL_SETTINGS", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", -10000)]
        [Browsable(true)]
        [HelpID(50491415)]
        public PmECUDiagnostics2PlatformGeneralSettings GeneralSettings
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    return generalSettings;
                }
            }
        }

        /// <summary>
        /// Walks the current database, vehicle selection and selected vehicle on every call, so it
        /// follows vehicle changes. LogicalLinkSelection4GUI does not follow them.
        /// </summary>
        [Browsable(false)]
        public IPmECUDiagnostics2LogicalLinkSelection LogicalLinkSelection
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection;
                }
            }
        }

        /// <summary>
        /// The grid is built once from the logical link selection of the vehicle selected on first
        /// read. It also gets the adapter's DisplayDefaultsChanged for later display updates.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("PROPERTY_LOGICAL_LINK_SELECTION_CATEGORY", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension", 60)]
        [HelpID(50491416)]
        public LogicalLinkSelectionPropertyGrid LogicalLinkSelection4GUI
        {
            get
            {
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    if (logicalLinkSelectionPropertyGrid == null)
                    {
                        logicalLinkSelectionPropertyGrid = new LogicalLinkSelectionPropertyGrid(
                            ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection,
                            deviceAdapter.UiHelper,
                            deviceAdapter.DeviceStateAccess,
                            deviceAdapter.DisplayDefaultsChanged);
                    }
                    return logicalLinkSelectionPropertyGrid;
                }
            }
        }

        /// <summary>
        /// Reports this platform as the ECUDiagnostics2 platform type to the platform management.
        /// </summary>
        [Browsable(false)]
        public override PfmPlatformType ProvidedPlatformType
        {
            get
            {
                return PfmPlatformType.ECUDiagnostics2;
            }
        }

        /// <summary>
        /// Overridden only to make the base value visible in the property grid.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get
            {
                return base.TypeInternal;
            }
        }

        /// <summary>
        /// Checks validity, then returns the active database's vehicle selection inside an
        /// inner-call scope.
        /// </summary>
        [Browsable(false)]
        public IPmECUDiagnostics2VehicleSelection VehicleSelection
        {
            get
            {
                IsValid();
                using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    return ActiveDiagnosticsDatabase.VehicleSelection;
                }
            }
        }

        /// <summary>
        /// Builds its grid on first read without an inner-call scope. Reading
        /// ActiveDiagnosticsDatabase may run Initialize, whose IsValid then performs the automation
        /// check.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableCategory("PROPERTY_SELECTED_VEHICLE_CATEGORY", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension", 80)]
        [HelpID(50491417)]
        public VehicleSelectionPropertyGrid VehicleSelection4GUI
        {
            get
            {
                if (vehicleSelectionPropertyGrid == null)
                {
                    vehicleSelectionPropertyGrid = new VehicleSelectionPropertyGrid(
                        ActiveDiagnosticsDatabase.VehicleSelection,
                        deviceAdapter.UiHelper,
                        deviceAdapter.DeviceStateAccess,
                        deviceAdapter.DisplayDefaultsChanged);
                }
                return vehicleSelectionPropertyGrid;
            }
        }

        /// <summary>
        /// Exposes the helper shared with the database collection and the builder; it is null after
        /// Dispose(true).
        /// </summary>
        [Browsable(false)]
        public DiagnosticsWizardPagesHelper WizardPagesHelper
        {
            get
            {
                return wizardPagesHelper;
            }
        }

        #region IDSDiagCmpActiveDatabaseEvents Members

        /// <summary>
        /// Forwards a property change raised by the device to the base Update, with this platform
        /// as the source.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            Update(this, propertyName);
        }

        /// <summary>
        /// Reading ActiveDiagnosticsDatabase into the local makes sure Initialize has run.
        /// Otherwise, looking up the database by name could meet an empty collection.
        /// </summary>
        public void OnActivateDatabase(string bstrDatabaseName)
        {
            if (diagnosticsDatabases != null)
            {
                var a = ActiveDiagnosticsDatabase;
                diagnosticsDatabases.Item(bstrDatabaseName).Activate();
            }
        }

        /// <summary>
        /// Forces initialization before New, so the new configuration is added to a loaded
        /// collection.
        /// </summary>
        public void OnAddDatabase()
        {
            if (diagnosticsDatabases != null)
            {
                var a = ActiveDiagnosticsDatabase;
                diagnosticsDatabases.New();
            }
        }

        /// <summary>
        /// Both out flags start at 0, and each of two independent stages can set one of them to 1.
        /// Stage one refreshes a built-in binary ODX template when the stored transformator version
        /// differs from the expected one. Stage two regenerates the binary database in the BIN_DB
        /// folder under the same version condition.
        /// </summary>
        public void OnCheckBinaryDatabase(out uint newBinaryProjectWasCreated, out uint regenerateVariableDescription)
        {
            regenerateVariableDescription = 0;
            newBinaryProjectWasCreated = 0;
            bool activeDatabaseIsBinary = deviceAdapter.DeviceConfigurationAccess.GetOptimizeDatabase();
            OdxVersionType odxVersion = deviceAdapter.DeviceConfigurationAccess.GetOdxVersion();
            deviceAdapter.DeviceConfigurationAccess.GetDBProjectFolder(out string dbContainerPath);
            string transformatorVersion = deviceAdapter.DeviceConfigurationAccess.GetTransformatorVersion();
            // The expected transformator version depends on the ODX version. OdxClassic2_X selects
            // the 2.0.1 resource, and every other ODX version selects the 2.2.0 resource.
            string transformatorOdxVersion = odxVersion == OdxVersionType.OdxClassic2_X ? DiagDeviceExtension2Resources.TRANSFORMATOR_2_0_1_VERSION : DiagDeviceExtension2Resources.TRANSFORMATOR_2_2_0_VERSION; 

            OdxTemplate odxTemplate = deviceAdapter.DeviceConfigurationAccess.GetOdxTemplate();
       
            // Only named templates that are binary and not custom take part; custom templates are
            // never refreshed here.
            if (odxTemplate != null && !String.IsNullOrEmpty(odxTemplate.Name) && odxTemplate.IsBinary && !odxTemplate.IsCustom)
            {
                OdxTemplate newOdxTemplate = null;
                OdxTemplatesHelper odxTemplateHelper = new OdxTemplatesHelper(deviceAdapter.MessagesHandlerWrapper);
                // Looks for an installed template equal to the configured one. If several match,
                // the last match wins because the loop does not stop.
                foreach (OdxTemplate singleOdxTemplate in odxTemplateHelper.OdxTemplates)
                {
                    if (singleOdxTemplate.IsEqual(odxTemplate))
                    {
                        newOdxTemplate = singleOdxTemplate;
                    }
                }

               // The template is refreshed only when a matching installed template exists and the
               // versions differ. When the versions match, the whole block does nothing.
               if (newOdxTemplate != null && transformatorVersion != transformatorOdxVersion)
                {
                    try
                    {
                        // Files are paired by file name alone. Each configured file gets normal
                        // attributes so a read-only flag cannot block the overwrite, and then it
                        // is replaced by the installed copy.
                        foreach (string odxTemplateFile in odxTemplate.Files)
                        {
                            foreach (string newOdxTemplateFile in newOdxTemplate.Files)
                            {
                                try
                                {
                                    if (Path.GetFileName(odxTemplateFile) == Path.GetFileName(newOdxTemplateFile))
                                    {
                                        File.SetAttributes(odxTemplateFile, FileAttributes.Normal);
                                        File.Copy(newOdxTemplateFile, odxTemplateFile, true);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // One failed file is logged and reported as a template update
                                    // warning, and the remaining pairs are still copied.
                                    torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(e);
                                    IDS_UPDATE_ODX_TEMPLATE warnMsg = new IDS_UPDATE_ODX_TEMPLATE(e.Message);
                                    deviceAdapter.MessagesHandlerWrapper.LogMessage(warnMsg);
                                }
                            }
                        }
                        // A minor version difference, as judged by CompareMinorVersion, asks the
                        // caller to regenerate the variable description.
                        if (newOdxTemplate.CompareMinorVersion(odxTemplate))
                        {
                            regenerateVariableDescription = 1;
                        }

                        // Storing the new template and the expected version makes the next call
                        // find equal versions and skip the refresh.
                        deviceAdapter.DeviceConfigurationAccess.SetOdxTemplate(newOdxTemplate);
                        deviceAdapter.DeviceConfigurationAccess.SetTransformatorVersion(transformatorOdxVersion);

                        IDS_ODX_TEMPLATED_RELOADED o = new IDS_ODX_TEMPLATED_RELOADED(newOdxTemplate.Name, newOdxTemplate.Version);
                        deviceAdapter.MessagesHandlerWrapper.LogMessage(o);
                    }
                    catch (Exception e)
                    {
                        torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(e);
                    }
                }
                else if(transformatorVersion != transformatorOdxVersion)
                {
                    IDS_TRANSFORMATOR_VERSION_NOT_CORRECT o = new IDS_TRANSFORMATOR_VERSION_NOT_CORRECT(odxTemplate.Name);
                    deviceAdapter.MessagesHandlerWrapper.LogMessage(o);
                }
            }
            // Uses the transformator version read at the start. A version stored by stage one does
            // not stop this stage in the same call. It runs only when the database is optimized,
            // the path is known and a BIN_DB folder exists.
            if (activeDatabaseIsBinary && transformatorVersion != transformatorOdxVersion && dbContainerPath != null && Directory.Exists(Path.Combine(dbContainerPath, "BIN_DB")))
            {
                bool transformationSuccessful = false;
                // Under automation the transformator runs without UI. Interactively, a modal
                // dialog runs it and reports the result.
                if (AutomationFlag.IsAutomated)
                {
                    TransformatorAdapter odxTransformerControl = new TransformatorAdapter(deviceAdapter.ErrorHandler.MessagesHandlerWrapper);
                    transformationSuccessful = odxTransformerControl.StartTransformatorWithoutEvenets(dbContainerPath, odxVersion);
                }
                else
                {
                    GenerateBinaryDialog dialog = new GenerateBinaryDialog(deviceAdapter.ErrorHandler.MessagesHandlerWrapper, odxVersion, dbContainerPath);
                    dialog.DatabasePath = dbContainerPath;
                    dialog.ShowDialog();
                    transformationSuccessful = dialog.TransformationSuccessful;
                }
                // The optimize setting follows the result, so a failed transformation switches
                // binary database use off.
                deviceAdapter.DeviceConfigurationAccess.SetOptimizeDatabase(transformationSuccessful);
                if (transformationSuccessful)
                {
                    deviceAdapter.DeviceConfigurationAccess.SetTransformatorVersion(transformatorOdxVersion);
                    // Only a successful run stores the new transformator version and tells the
                    // device that a new binary project was created.
                    newBinaryProjectWasCreated = 1;
                }
                else
                {
                    IDS_TRANSFORMATION_NOT_SUCCESSFUL o = new IDS_TRANSFORMATION_NOT_SUCCESSFUL(String.Empty);
                    deviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(o);
                }
            }
        }

        /// <summary>
        /// The database name is not used; the shared wizard opens on its own pages.
        /// </summary>
        public void OnConfigureDatabase(string bstrDatabaseName)
        {
            wizardPagesHelper.ShowWizard();
        }

        /// <summary>
        /// Looks up the active logical link by its short name twice: once for the fault read
        /// configuration and once for its display name. The dialog then edits that configuration
        /// for the given read service.
        /// </summary>
        public void OnConfigureReadService(string readServiceUniqueName, string logicalLinkShortName)
        {
            string displayName = String.Empty;
            PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration = ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ActiveLogicalLinks.Item(logicalLinkShortName).FaultreadServiceConfiguration;
            displayName = ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ActiveLogicalLinks.Item(logicalLinkShortName).DisplayName;
            FaultreadServiceConfigurationDialog faultreadServiceConfigurationDialog = new FaultreadServiceConfigurationDialog(faultreadServiceConfiguration, readServiceUniqueName, displayName);

            // The help handler is attached only while the modal dialog is open. Removing it with a
            // new delegate works because delegates compare equal by target and method.
            faultreadServiceConfigurationDialog.HelpRequested += new HelpEventHandler(this.OnStartHelp);
            faultreadServiceConfigurationDialog.ShowDialog();
            faultreadServiceConfigurationDialog.HelpRequested -= new HelpEventHandler(this.OnStartHelp);
        }

        /// <summary>
        /// Passes the main window visibility on to the flash dialog helper.
        /// </summary>
        public void OnMainWindowVisibleStateChanged(bool isVisible)
        {
            deviceAdapter.DiagComsAccess.FlashDialogHelper.SetMainWindowVisibleState(isVisible);
        }
        /// <summary>
        /// Event which indicate changing of multiple device properties. Called on setting multiple nodes property in the signal list control.
        /// This implementation does nothing and returns 0.
        /// </summary>
        /// <param name="propertyNames">references to be updated names of one or more properties</param>
        /// <returns>result</returns>
        public override int OnMultipleDevicePropertiesChanged(ref string[] propertyNames)
        {
            return 0;
        }

        /// <summary>
        /// For each active link with a physical connection, this fetches the connected interface
        /// and stores it on the logical link entry with the same short name. Links of type
        /// CanBusExt are looked up under their parent's short name. Any exception is logged, and
        /// PlatformConnected is still raised.
        /// </summary>
        public int OnPlatformConnected()
        {
            try
            {
                PmECUDiagnostics2LogicalLinks links = ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.LogicalLinks;
                foreach (PmECUDiagnostics2ActiveLogicalLink activeLL in ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ActiveLogicalLinks)
                {
                    if (activeLL.PhysicalConnection !=
                        ECUDiagnosticsPhysicalConnection.eDCecudiagPhysicalConnectionNone)
                    {
                      torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces.IHardwareInterfaceBase information = deviceAdapter.DeviceConfigurationAccess.GetConnectedInterfaceInfos(activeLL.Type == ECUDiagnosticsLogicalLinkType.eDCecudiagCanBusExt ? activeLL.ParentShortName : activeLL.ShortName);
                        links.Item(activeLL.ShortName).ConnectionInfo = information;
                    }
                }
            }
            catch (Exception e)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(e);
            }

            return FireEvent(PlatformConnected);
        }

        /// <summary>
        /// Marks every logical link that is also active with one shared interface record whose
        /// Active is false. Links that are not active keep their connection info. Errors are
        /// logged, and PlatformDisconnected is still raised.
        /// </summary>
        public int OnPlatformDisconnected()
        {
            try
            {
                {
                    IHardwareInterface interfaceData = new HardwareInterfaceData
                    {
                        Active = false
                    };

                    using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
                    {
                        PmECUDiagnostics2Database db = ActiveDiagnosticsDatabase;

                        // The null check covers an active database that was never built, for
                        // example when Initialize failed.
                        if (db != null)
                        {
                            PmECUDiagnostics2LogicalLinks links = db.VehicleSelection.SelectedVehicle.LogicalLinkSelection.LogicalLinks;
                            PmECUDiagnostics2ActiveLogicalLinks activeLogicalLinks = db.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ActiveLogicalLinks;
                            foreach (PmECUDiagnostics2LogicalLink link in links)
                            {
                                if (activeLogicalLinks.Contains(link.ShortName))
                                {
                                    link.ConnectionInfo = interfaceData;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(e);
            }
            return FireEvent(PlatformDisconnected);
        }

        #endregion // IConnectionEvents Members

        #region IMeasurementEvents Members

        /// <summary>
        /// Calls each subscriber separately, each with its own MeasurementEventArgs carrying the
        /// same timestamp. An exception from one handler is not caught here and stops the remaining
        /// ones. The device always receives 0.
        /// </summary>
        public int OnPlatformMeasurementBufferOverflowDetected(double timestamp)
        {
            if (PlatformMeasurementDataLossDetected != null)
            {
                foreach (Delegate del in PlatformMeasurementDataLossDetected.GetInvocationList())
                {
                    MeasurementEventHandler handler = (MeasurementEventHandler)del;
                    handler(this, new MeasurementEventArgs(timestamp));
                }
            }
            return 0;
        }
        /// <summary>
        /// Like the other pass-through callbacks below, this returns FireEvent's result to the
        /// device.
        /// </summary>
        public int OnPlatformMeasurementDataLost()
        {
            return FireEvent(PlatformMeasurementDataLost);
        }
        public int OnPlatformMeasurementStarted()
        {
            return FireEvent(PlatformMeasurementStarted);
        }

        public int OnPlatformMeasurementStarting()
        {
            return FireEvent(PlatformMeasurementStarting);
        }

        public int OnPlatformMeasurementStartingFailed()
        {
            return FireEvent(PlatformMeasurementStartingFailed);
        }

        public int OnPlatformMeasurementStopped()
        {
            return FireEvent(PlatformMeasurementStopped);
        }

        #endregion // IMeasurementEvents Members

        #region // ICalibrationEvents Members

        /// <summary>
        /// Raises PlatformOnlineCalibrationStarted and returns FireEvent's result to the device.
        /// </summary>
        public int OnPlatformOnlineCalibrationStarted()
        {
            return FireEvent(PlatformOnlineCalibrationStarted);
        }

        public int OnPlatformOnlineCalibrationStarting()
        {
            return FireEvent(PlatformOnlineCalibrationStarting);
        }

        public int OnPlatformOnlineCalibrationStartingFailed()
        {
            return FireEvent(PlatformOnlineCalibrationStartingFailed);
        }

        public int OnPlatformOnlineCalibrationStopped()
        {
            return FireEvent(PlatformOnlineCalibrationStopped);
        }

        /// <summary>
        /// Plug and unplug notifications are passed on in the same way as the calibration ones.
        /// </summary>
        public int OnPlatformPlugged()
        {
            return FireEvent(PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return FireEvent(PlatformUnplugged);
        }

        /// <summary>
        /// Runs when the device has executed a protocol parameter set. The link's current parameter
        /// values are read back first, and then the parameter set is told that they changed. A link
        /// without either object skips that step.
        /// </summary>
        public void OnProtocolParameterSetExecuted(string logicalLinkName)
        {
            PmECUDiagnostics2ActiveLogicalLink activeLL = ActiveLogicalLinks.Item(logicalLinkName);
            activeLL.ComparamsConfiguration?.GetActiveValues();
            activeLL.ProtocolParameterSet?.OnComparamValuesChanged();
        }


        /// <summary>
        /// In interactive use the user must confirm removal, and Cancel leaves the database in
        /// place. Under automation, removal happens without asking.
        /// </summary>
        public void OnRemoveDatabase(string bstrDatabaseName)
        {
            if (diagnosticsDatabases != null)
            {
                if (!AutomationFlag.IsAutomated)
                {
                    IDS_WARN_REMOVE_ODX_DATABASE message = new IDS_WARN_REMOVE_ODX_DATABASE(bstrDatabaseName);
                    if (deviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(message).DialogResultCode ==
                        torneTec.Common.MessageHandler.DialogResultCode.Cancel)
                    {
                        return;
                    }
                }
                // Forces initialization before removing, so the name is looked up in a loaded
                // collection.
                var a = ActiveDiagnosticsDatabase;
                diagnosticsDatabases.Remove(bstrDatabaseName);
            }
        }

        /// <summary>
        /// Resets only links present in the active set; an unknown name is ignored.
        /// </summary>
        public void OnResetComparamAndConnectionCheckConfiguration(string logicalLinkName)
        {
            if (ActiveLogicalLinks.Contains(logicalLinkName))
            {
                ActiveLogicalLinks.Item(logicalLinkName).ResetComParamAndConnectionCheckConfiguration();
            }
        }

        /// <summary>
        /// Does nothing without a property grid service. The active database is shown through this
        /// platform object, whose grid properties include ActiveDiagnosticsDatabase4GUI; an
        /// inactive one is shown as its own configuration object.
        /// </summary>
        public void OnSelectDatabase(string bstrDatabaseName)
        {
            var ixgrid = torneTec.Common.ECUDiagnostics.Base.ServiceProviderHelper.GetService<IXGrid2>();
            if (ixgrid != null)
            {
                // access the active database to ensure it is initialized
                var a = deviceAdapter.DatabasesManagement.ActiveDiagnosticsDatabase;
                var db = diagnosticsDatabases.Item(bstrDatabaseName);
                if (db.Active)
                {
                    ixgrid.SelectedObjects = new object[] { this };
                }
                else
                {
                    ixgrid.SelectedObjects = new object[] { db };
                }
            }
        }

        /// <summary>
        /// Shows the grid item for the named logical link. The first call builds
        /// LogicalLinkSelection4GUI, so the item comes from the selection of the vehicle selected
        /// at that time.
        /// </summary>
        public void OnSelectLL(string bstrDatabaseName, string bstrLLName)
        {
            var ixgrid = torneTec.Common.ECUDiagnostics.Base.ServiceProviderHelper.GetService<IXGrid2>();
            if (ixgrid != null)
            {
                ixgrid.SelectedObjects = new object[] { LogicalLinkSelection4GUI.ActiveLogicalLinksList.GetPropertyGridLogicalLink(bstrLLName) };
            }
        }

        /// <summary>
        /// Single property changes are acknowledged with 0 and need no handling here.
        /// </summary>
        public override int OnSingleDevicePropertyChanged(string propertyName)
        {
            return 0;
        }

        /// <summary>
        /// The flash dialog starts only when the device implements the flash interface; otherwise
        /// the command is ignored.
        /// </summary>
        public void OnStartFlashSessionMenuCommand()
        {
            IDSDiagDeviceFlashEcu flash = Device as IDSDiagDeviceFlashEcu;
            if (flash != null)
            {
                deviceAdapter.DiagComsAccess.FlashDialogHelper.StartFlashDialog(flash, true);
            }
        }

        #endregion // IDSDiagCmpActiveDatabaseEvents Members

        #region IWizardPane Members

        /// <summary>
        /// The platform takes part in the wizard as its last page but needs no action when the page
        /// is entered or left.
        /// </summary>
        public void PaneEntered()
        {

        }

        public void PaneLeft()
        {

        }

        #endregion // IWizardPane Members

        #region IPlatform3 Members

        /// <summary>
        /// Returns null when the device cannot be configured for wizard pages. Otherwise it resets
        /// the helper and fills six slots in a fixed page order: database files, vehicle selection,
        /// logical link selection, active link settings, diagnostics settings and this pane. Each
        /// page is bound to the selection that is current at this moment.
        /// </summary>
        public override object[] ProvideWizardPages(WizardPurpose purpose, int commandID)
        {
            if (wizardPagesHelper.CheckDeviceIsConfigurableForWizardPages())
            {
                object[] newWizardPageFactory = new object[6];

                wizardPagesHelper.Reset();
                newWizardPageFactory[0] = extensionBuilder.WizardPagesProvider.ProvideDatabaseFilesControl(ActiveDiagnosticsDatabase);
                newWizardPageFactory[1] = extensionBuilder.WizardPagesProvider.ProvideVehicleSelectionControl(ActiveDiagnosticsDatabase.VehicleSelection);
                newWizardPageFactory[2] = extensionBuilder.WizardPagesProvider.ProvideLogicalLinkSelectionControl(ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection);
                newWizardPageFactory[3] = extensionBuilder.WizardPagesProvider.ProvideActiveLogicalLinkSettings(ActiveDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection, ConfigurationType.Wizard);
                // Kept in a local so PrepareForWizardStart can run after the helper has received
                // the full page array.
                SettingsPropertyPage settingsPropertyPage = extensionBuilder.WizardPagesProvider.ProvideDiagnosticSettingsControl(diagnosticsSettings, generalSettings, this);
                newWizardPageFactory[4] = settingsPropertyPage;
                newWizardPageFactory[5] = this;
                wizardPagesHelper.WizardPages = newWizardPageFactory;
                settingsPropertyPage.PrepareForWizardStart();

                // The flags are set only when the device is configurable.
                // PropertyGridOpenedInWizardPage then makes DeviceConfigurationPossible return
                // false.
                if (deviceAdapter.DeviceStateAccess.IsDeviceConfigurable(false))
                {
                    deviceAdapter.UiHelper.PropertyGridOpenedInWizardPage = true;
                    wizardPagesHelper.WizardStarted = true;
                }


                return newWizardPageFactory;
            }

            return null;
        }

        /// <summary>
        /// Cancel and finish need no platform-side handling here; the wizard state lives in the
        /// helper.
        /// </summary>
        public void WizardCanceled()
        {
            return;
        }

        public void WizardFinished()
        {
            return;
        }

        #endregion // IPlatform3 Members

        #region Protected
        /// <summary>
        /// The Disposed check turns repeated calls into no-ops, and SyncRoot serializes cleanup.
        /// Managed members are released only when disposing is true, while the connection point and
        /// the base dispose are handled on both paths. IsValid skips its check whenever
        /// InnerCall.Instance.IsDisposingCall is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            using (new DiagDeviceExtension2DisposingCall())//dispose call
            {
                if (!this.Disposed)
                {
                    lock (SyncRoot)
                    {
                        if (disposing)
                        {
                            var platformNameProvider = ServiceProvider.GetService(typeof(torneTec.Common.PlatformServices.IPlatformNameProvider).GUID);

                            // Unsubscribes first, so no signal notification reaches a
                            // half-disposed object.
                            if (measurementConfigurationEvents != null)
                            {
                                measurementConfigurationEvents.SignalAdded -= SignalAddedEventHandler;
                            }

                            // The database collection is disposed only when an active database
                            // exists. An InvalidAccessException from either dispose is ignored,
                            // and any other exception is logged.
                            if (activeDiagnosticsDatabase != null)
                            {
                                try
                                {
                                    activeDiagnosticsDatabase.Dispose();
                                    diagnosticsDatabases?.Dispose();
                                }
                                catch (InvalidAccessException)
                                {
                                    // ignore
                                }
                                catch (Exception generalException)
                                {
                                    torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                                }
                            }

                            // The settings objects are marked invalid before the fields are
                            // cleared, so holders of a reference can see that they are stale. The
                            // public getters then return null.
                            try
                            {
                                generalSettings.Valid = false;
                                generalSettings = null;
                                diagnosticsSettings.Valid = false;
                                diagnosticsSettings = null;
                            }
                            catch (Exception generalException)
                            {
                                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                            }

                            try
                            {
                                ((IDisposable)deviceAdapter).Dispose();
                            }
                            catch (Exception generalException)
                            {
                                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                            }

                            try
                            {
                                wizardPagesHelper = null;
                            }
                            catch (Exception generalException)
                            {
                                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                            }
                        }

                        // always release COM object
                        try
                        {
                            // Unadvise uses the cookie from the constructor, and the connection
                            // point is then released and cleared. Any failure is logged, and the
                            // base dispose still runs.
                            diagExtensionEventsConnectionPointInterface.Unadvise(diagExtensionEventsConnectionPointCookie);
                            Marshal.ReleaseComObject(diagExtensionEventsConnectionPointInterface);
                            diagExtensionEventsConnectionPointInterface = null;
                        }
                        catch (Exception generalException)
                        {
                            torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                        }

                        try
                        {
                            base.Dispose(disposing);
                        }
                        catch (Exception generalException)
                        {
                            torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                        }
                    }
                    // Set only inside the Disposed check, so a second call skips all cleanup.
                    Disposed = true;
                    // Take this object off the finalization queue
                    // and prevent finalization code for this object
                    // from executing a second time.
                    GC.SuppressFinalize(this);
                }
            }
                
        }


        /// <summary>
        /// Converts the legacy description into the modern model through the variables management
        /// service. It then offers two raster providers on the same container: a diagnostic one and
        /// an on-change one.
        /// </summary>
        protected override IEnumerable<torneTec.Common.VariableFramework.RasterService.Interfaces.Provider.IRasterProvider> GetRasterProvider(torneTec.Common.BasicVarDesc.IVDVariableDescription legacyVariableDescription)
        {
            var variableManager = this.ServiceProvider.GetService<IVariablesManagement>();
            var variableDescription = variableManager.VarDescWrapperConverter.GetModernForLegacy(legacyVariableDescription);
            return new IRasterProvider[] { new DiagnosticRasterProvider(variableDescription.Container), new OnChangeRasterProvider(variableDescription.Container) };
        }
        /// <summary>
        /// Fixed device identifier returned to the base class.
        /// </summary>
        protected override Guid GetDeviceGuid()
        {
            return new Guid("E9F383FD-2A96-4C5F-A3D7-83458444D812");
        }

        /// <summary>
        /// Fixed sub-module number returned to the base class.
        /// </summary>
        protected override int GetSubModuleNumber()
        {
            return 0x154;
        }
        #endregion // Protected

        #region Private

        /// <summary>
        /// Runs once. It builds the extension, takes the active database and loads the database
        /// list. If no database exists, a new one is created and activated. Otherwise the active
        /// database loads its info and then its vehicle and link values, with device error messages
        /// held back meanwhile.
        /// </summary>
        private void Initialize()
        {
            IsValid();
            using (var varInInnerCall = new DiagDeviceExtensionInnerCall())
            {
                if (!firstLoadDone)
                {
                    firstLoadDone = true; // set first, because on exceptions the device could return back and try reinit every time
                    extensionBuilder.Build();
                    activeDiagnosticsDatabase = extensionBuilder.DatabaseResult;
                    diagnosticsDatabases.GetDatabasesInfo();
                    if (diagnosticsDatabases.Count == 0)
                    {
                        ((PmECUDiagnostics2DatabaseConfiguration)diagnosticsDatabases.New()).Activate(true);
                    }
                    else
                    {
                        try
                        {
                            // A COM error while loading the active database info is passed to the
                            // error handler. Initialization then continues with the files and
                            // selections.
                            activeDiagnosticsDatabase.GetDatabaseInfo(deviceAdapter.DatabasesManagement.ActiveDatabaseName);
                        }
                        catch (COMException comException)
                        {
                            deviceAdapter.ErrorHandler.HandleCOMException(comException, "ActiveDiagnosticsDatabase");
                        }

                        // comparams handled by browser components 
                        deviceAdapter.ErrorHandler.SuppressDeviceErrorMessages();
                        // Every failure in this block is logged, and the finally block turns
                        // device error messages back on, so suppression never outlives this call.
                        try
                        {
                            PmECUDiagnostics2DatabaseFiles databaseFiles = activeDiagnosticsDatabase.DatabaseFiles;

                            if (activeDiagnosticsDatabase.DatabaseFiles.Count > 0)
                            {
                                // Remembers the folder of the first database file in a static
                                // member of the wizard helper, shared by every instance.
                                DiagnosticsWizardPagesHelper.LastSourceFolder = Path.GetDirectoryName(databaseFiles.Item(0).SourcePath);
                                activeDiagnosticsDatabase.VehicleSelection.GetValuesFromDevice();
                                activeDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.UpdateValues();
                            }
                            else
                            {
                                // With no database files, the vehicle values are reset, and the
                                // link selection is reset only when the selected vehicle is still
                                // valid.
                                activeDiagnosticsDatabase.VehicleSelection.ResetValues();
                                if (activeDiagnosticsDatabase.VehicleSelection.SelectedVehicle.Valid)
                                {
                                    activeDiagnosticsDatabase.VehicleSelection.SelectedVehicle.LogicalLinkSelection.ResetValues();
                                }
                            }
                        }
                        catch (Exception generalException)
                        {
                            torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(generalException);
                        }
                        finally
                        {
                            deviceAdapter.ErrorHandler.ShowDeviceErrorMessages();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks only when the call is not part of disposal, runs under automation and is not an
        /// inner call. The value returned by IsDeviceConfigurable(true) is not used here; any
        /// effect comes from the call itself.
        /// </summary>
        private void IsValid()
        {
            if (!InnerCall.Instance.IsDisposingCall)
            {
                if (AutomationFlag.IsAutomated)
                {
                    if (!InnerCall.Instance.IsInnerCall)
                    {
                        deviceAdapter.DeviceStateAccess.IsDeviceConfigurable(true);
                    }
                }
            }
        }

        /// <summary>
        /// Help requests without a help ID are ignored. The null-conditional chain makes the
        /// request do nothing when the device lacks the diagnostics interface or its management
        /// object lacks the device access interface.
        /// </summary>
        private void OnStartHelp(object sender, HelpEventArgs e)
        {
            HelpIdEventArgs helpArgs = e as HelpIdEventArgs;
            if (helpArgs is not null)
            {
                (((Device as IDSDiagDeviceDiagnostics)?.DiagnosticsManagement) as IDSCDiagMngDeviceAccess)?.StartHelp(helpArgs.HelpId);
            }
        }
        #endregion // Private

        /// <summary>
        /// One provider instance is created per platform and returned by the override below.
        /// </summary>
        private readonly IModelIsExecutedInRealTimeBehaviorProvider modelIsExecutedInRealTimeBehaviorProvider = new DiagDevice2ModelIsExecutedInRealTimeBehaviorProvider();

        protected override IModelIsExecutedInRealTimeBehaviorProvider ModelIsExecutedInRealTimeBehaviorProvider => modelIsExecutedInRealTimeBehaviorProvider;

        /// <summary>
        /// A new feature object is built on each read. Of its three features, only IP address
        /// inheritance is turned on.
        /// </summary>
        protected override IInheritanceFeature InheritanceFeature => new InheritanceFeature
        {
            SupportIPAddress = true,
            SupportModelIsExecutedInRealTime = false,
            SupportSimulationTimeGroup = false
        };

        #region signal raster

        /// <summary>
        /// Passes on only signals whose origin platform name equals this experiment's name, sending
        /// the raster name and the origin's display name to the device adapter. The temporary
        /// argument is not used. Any exception, including a missing origin or raster, is logged and
        /// not rethrown to the event source.
        /// </summary>
        public void SignalAddedEventHandler(ISignal sender, bool temporary)
        {
            try
            {
                if (sender.Origin.Platform.Name == this.PoExperimentName)
                {
                    deviceAdapter.SignalAdded(sender.Raster.Name, sender.Origin.DisplayName);
                }
            }
            catch (System.Exception ex)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod()!.DeclaringType?.Name).Error(ex);
            }
        }
        #endregion
    }
}
