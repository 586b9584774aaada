/*
 * Exposes one diagnostics database's settings to a property grid and to COM automation, and
 * switches the active diagnostics database. The constructor stores injected services, and the
 * wrapped database object is assigned afterwards through Database, so the members that read it
 * must not be used before then. Public getters call IsValid and then read the database inside a
 * DiagDeviceExtensionInnerCall scope. Activate refuses to switch while calibration or measurement
 * is online or a flash session runs, and rolls back to the previous database when the switch
 * throws a COMException. The explicit interface members marshal onto an STA thread when STAInvoker
 * reports InvokeRequired, and otherwise run inside an AutomationFlag(true) scope.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// implementation of IPmECUDiagnostics2DatabaseConfiguration interface of device extension
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DatabaseConfiguration))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B16071CA-8F50-4CCC-BA19-FBFFFA5AC0B7")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
	[LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    public class PmECUDiagnostics2DatabaseConfiguration : AECUDiagnostics2Object, IPmECUDiagnostics2DatabaseConfiguration, INotifyPropertyChanged, INeedsDeviceConfigurableCheck
    {
        #region attributes

        /// <summary>
        /// Shows exceptions raised from the grid's activate button, receives the
        /// ConfigurationChanged mark after a successful activation, and is handed to each
        /// DatabaseFiles wrapper.
        /// </summary>
        readonly ECUDiagnostics2.Controls.DiagnosticsWizardPagesHelper wizardPageHelper;

        /// <summary>
        /// Wrapped database that almost every member dereferences; the constructor does not set it,
        /// so it stays null until the Database setter runs.
        /// </summary>
        private PmECUDiagnostics2DatabaseBase database;
        /// <summary>
        /// Used only by Activate, to refuse activation while a flash session is running.
        /// </summary>
        private readonly IDiagComsAccess diagComsAccess;
        #endregion

        #region members 
        /// <summary>
        /// One invoker per instance; its InvokeRequired decides whether an interface call is
        /// re-dispatched through Call or runs directly on the current thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region constructor
        /// <summary>
        /// Stores each service without null checks; the database itself is not passed here and must
        /// be assigned through Database.
        /// </summary>
        public PmECUDiagnostics2DatabaseConfiguration
        (
            ECUDiagnostics2.Controls.DiagnosticsWizardPagesHelper wizardPagesHelper,
            IDatabasesManagement databasesManagement,
            IDeviceConfigurationAccess deviceConfigurationAccess,
            IuiHelper uiHelper,
            IDeviceStateAccess deviceStateAccess,
            IErrorHandler diagnosticsMessagesHandler,
            IDiagComsAccess diagComsAccess)
        {
            DatabasesManagement = databasesManagement;
            DeviceConfiguration = deviceConfigurationAccess;

            DeviceStateAccess = deviceStateAccess;
            UiHelper = uiHelper;
            DiagnosticsMessageHandler = diagnosticsMessagesHandler;

            this.wizardPageHelper = wizardPagesHelper;

            this.diagComsAccess = diagComsAccess;
        }
        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Implementing INotifyPropertyChanged interface
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        #region properties 
        /// <summary>
        /// Activate the selected database
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding(@"ActivateDatabasePossible", true)]
		[LocalizableDescription(@"PROPERTY_DIAG_DATABASE_ACTIVATE_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_ACTIVATE_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[ActionButton(@"PROPERTY_DIAG_DATABASE_ACTIVATE_BUTTON_TEXT", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableCategory(@"PROPERTY_DIAG_DATABASE_CONFIGURATION_CATEGORY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[SortOrder(50)]
		[HelpIDAttribute(50458626)]
        public bool ActivateDatabase4GUI
        {
            // Always reports true; the value carries no state and only exists so the grid can show
            // the action button.
            get
            {
                return true;
            }
            set
            {
                // Assigning any value starts an activation; exceptions are caught and shown
                // through the wizard helper, so the grid setter itself never throws.
                try
                {
                    Activate();
                }
                catch (System.Exception ex)
                {
                    wizardPageHelper.ShowExceptionMessage(ex, "DiagnosticsDatabaseConfiguration.Activate");
                }
            }
        }

        /// <summary>
        /// State if the selected database can be activated
        /// </summary>
        [Browsable(false)]
        public bool ActivateDatabasePossible
        {
            // Named in the DependencyInvokeBinding on ActivateDatabase4GUI.
            get
            {
                try
                {
                    DeviceExtensionBase devExtension = DeviceConfiguration.GetPlatform();
                    // All four must hold: calibration not online, measurement not online, device
                    // configurable (called with false), and the grid not opened in a wizard page.
                    // If any of them is false, or any check throws, the result is false.
                    if
                        (
                            devExtension.CalibrationState != PlatformCalibrationState.PlatformCalibrationStateOnline &&
                            devExtension.MeasurementState != MeasurementState.MeasurementStateOnline &&
                            DeviceStateAccess.IsDeviceConfigurable(false) &&
                            ! UiHelper.PropertyGridOpenedInWizardPage
                        )
                    {
                        return true;
                    }

                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// State if the database is active
        /// </summary>
        [Browsable(false)]
        public bool Active
        {
            // Validates the platform object before touching the database; the getter fails if
            // database is still null.
            get
            {
                //check if platform object is still valid
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.database.IsActiveDatabase;
                }
            }
        }

        /// <summary>
        /// Get the belonging database
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2Database Database
        {
            get
            {
                // The field holds the base type, so this cast throws InvalidCastException if a
                // different subtype was stored.
                return (PmECUDiagnostics2Database)database;
            }
            set
            {
                // Assigns without validation and raises no PropertyChanged.
                database = value;
            }
        }

        /// <summary>
        /// Get the database Files
        /// </summary>
        [Browsable(true)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_FILES_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_FILES_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableCategory(@"PROPERTY_DIAG_DATABASE_CONFIGURATION_CATEGORY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[SortOrder(60)]
		[HelpIDAttribute(50409484)]
        public PmECUDiagnostics2DatabaseConfigurationFiles DatabaseFiles
        {
            get
            {
                //check if platform object is still valid
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // Builds a new wrapper on every read around the same DatabaseFilesInternal, so
                    // callers get distinct wrapper instances that share the underlying files.
                    return new PmECUDiagnostics2DatabaseConfigurationFiles(database.DatabaseFilesInternal, wizardPageHelper, DeviceStateAccess);
                }
            }
        }

        /// <summary>
        /// device config is used as interface for is device configurable check
        /// </summary>
        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            get
            {
                // Satisfies INeedsDeviceConfigurableCheck by handing out the device state service
                // as the IDeviceConfigurable used for the check.
                return DeviceStateAccess;
            }
        }

        /// <summary>
        /// State if the device configuration is possible
        /// </summary>
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // Unlike ActivateDatabasePossible, this needs the device disconnected with
                    // idle primitives instead of checking the calibration and measurement states;
                    // any exception again yields false.
                    if (DeviceStateAccess.IsDeviceConfigurable(false) &&
                        DeviceStateAccess.IsDisconnectedAndPrimitivesIdle &&
                       ! UiHelper.PropertyGridOpenedInWizardPage)
                    {
                        return true;
                    }

                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// get or set the database name
        /// </summary>
        [Browsable(false)]
        [SortOrder(200)]
        public string Name
        {
            // The automation-facing name: validated and read inside the inner-call scope, unlike
            // Name4GUI.
            get
            {
                //check if platform object is still valid
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.database.Name;
                }
            }
        }

        /// <summary>
        /// get or set the database name for grid
        /// </summary>
        [Browsable(true)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_NAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_NAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[LocalizableCategory(@"PROPERTY_DIAG_DATABASE_CONFIGURATION_CATEGORY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
		[SortOrder(100)]
		[HelpIDAttribute(50458625)]
        public string Name4GUI
        {
            get
            {
                // Read directly from the database, without IsValid or an inner-call scope.
                return this.database.Name4GUI;
            }
        }

        /// <summary>
        /// Get the odx version of the database
        /// </summary>
        [Browsable(true)]
        [DependencyInvokeBinding(@"OdxVersionPossible", true)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_ODX_VERSION_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_ODX_VERSION_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableCategory(@"PROPERTY_DIAG_DATABASE_CONFIGURATION_CATEGORY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(66)]
        [HelpIDAttribute(50458688)]
        public OdxVersionType OdxVersion
        {
            get
            {
                // Read directly from the database, without IsValid or an inner-call scope.
                return this.database.OdxVersion;
            }
        }

        /// <summary>
        /// Get the Activate database after optimization property
        /// </summary>
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_OPT_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_OPT_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableCategory(@"PROPERTY_DIAG_DATABASE_CONFIGURATION_CATEGORY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(65)]
        [Browsable(true)]
        [HelpIDAttribute(50458627)]
        public bool OptimizeDatabaseEnabled
        {
            get
            {
                // Read-only view of the database's OptimizeDatabase flag, with no validation step.
                return this.database.OptimizeDatabase;
            }
        }

        /// <summary>
        /// Database management 
        /// </summary>
        protected ECUDiagnostics2.COMDeviceAccess.IDatabasesManagement DatabasesManagement { get; set; }

        /// <summary>
        /// Device configuration Interface 
        /// </summary>
        protected IDeviceConfigurationAccess DeviceConfiguration { get; set; }

        /// <summary>
        /// interface for device configurable checks
        /// </summary>
        protected ECUDiagnostics2.COMDeviceAccess.IDeviceStateAccess DeviceStateAccess { get; set; }

        /// <summary>
        /// diagnostics message handlers interface
        /// </summary>
        protected ECUDiagnostics2.COMDeviceAccess.IErrorHandler DiagnosticsMessageHandler { get; set; }

        /// <summary>
        /// Ui called flag interface
        /// </summary>
        protected IuiHelper UiHelper { get; set; }
        #endregion

        /// <summary>
        /// Activate the database
        /// </summary>
        /// <returns>active database</returns>
        public IPmECUDiagnostics2Database Activate()
        {
            // Passes firstLoad false, so activating a database that is already active returns the
            // current active database without reloading it.
            return this.Activate(false);
        }

        /// <summary>
        /// Activate this database
        /// </summary>
        /// <param name="firstLoad"> true if it's first time loaded</param>
        /// <returns>active database</returns>
        public IPmECUDiagnostics2Database Activate(bool firstLoad)
        {
            //check if platform object is still valid
            IsValid();

            // Every step below runs inside this inner-call scope, including the early returns and
            // the rethrow.
            using (new DiagDeviceExtensionInnerCall())
            {
                // get active database
                PmECUDiagnostics2Database activeDatabase = DatabasesManagement.ActiveDiagnosticsDatabase;

                // Read once and used for both online checks below.
                DeviceExtensionBase platform = DeviceConfiguration.GetPlatform();

                // While calibration or measurement is online, no switch happens. The user gets a
                // message; under automation a COMException is thrown, otherwise null is returned.
                if (platform.CalibrationState == PlatformCalibrationState.PlatformCalibrationStateOnline ||
                    platform.MeasurementState == MeasurementState.MeasurementStateOnline)
                {
                    IDS_CALIBRATION_STARTED message = new IDS_CALIBRATION_STARTED();
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    if (AutomationFlag.IsAutomated)
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_ONLINE);
                    }

                    return null;
                }

                // A running flash session blocks activation in the same way: message, then throw
                // when automated or null otherwise.
                if (diagComsAccess.IsFlashSessionRunning)
                {
                    IDS_WRONG_STATE_FLASH_SESSION_RUNNING message = new IDS_WRONG_STATE_FLASH_SESSION_RUNNING();
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    if (AutomationFlag.IsAutomated)
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_FLASH_SESSION_EXECUTING);
                    }

                    return null;
                }

                // if not loaded for the first time and current database is already the active one 
                // do not try to reload the database
                if (!firstLoad && this.Active)
                {
                    // The already active database is returned unchanged. With firstLoad true this
                    // shortcut is skipped and the database is reloaded even if it is active.
                    return activeDatabase;
                }

                // if activation failes, old database is activated again.
                string name = activeDatabase.Name;

                // The previous name was captured just above, so the rollback knows what to
                // reactivate. The switch is requested on the currently active database object with
                // this configuration's name and false as the last argument.
                try
                {
                    //activate the database
                    activeDatabase.Activate(Database.Name, firstLoad, false);
                }
                catch (COMException cEx)
                {
                    // Activation has failed
                    IDS_DATABASE_ROLLBACK message = new IDS_DATABASE_ROLLBACK(name, cEx.Message);
                    // The failure is logged, not displayed. The rollback that follows repeats the
                    // call with the old name and true as the last argument; only COMException
                    // takes this path, so other exceptions propagate without a rollback.
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);

                    // rollback
                    activeDatabase.Activate(name, firstLoad, true);
                    // The bare throw passes the original COMException to automation callers with
                    // its stack intact; interactive callers get null.
                    if (AutomationFlag.IsAutomated)
                    {
                        throw;
                    }

                    return null;
                }

                // get information for the new database
                this.database.GetDatabaseInfo();

                // update the GUI
                FirePropertyChanged("ActivateDatabase4GUI");
                // Refreshes the new database's info and raises ActivateDatabase4GUI changed before
                // this list notification, so bound grids and lists redraw after the switch.
                DatabasesManagement.DiagnosticsDatabases.FireListChanged();

                // Marks the wizard configuration as changed so the new active database is picked
                // up as a pending change.
                this.wizardPageHelper.ConfigurationChanged = true;

                // Returns the active-database object fetched before the switch, not this
                // configuration's Database property.
                return activeDatabase;
            }
        }

        /// <summary>
        /// Raise the PropertyChanged event
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            // Raises nothing when there are no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Get database infos
        /// </summary>
        public void GetDatabaseInfo()
        {
            // Passes true, unlike the parameterless GetDatabaseInfo call that Activate makes after
            // a switch.
            database.GetDatabaseInfo(true);
        }

        /// <summary>
        /// Set the name of the database
        /// </summary>
        /// <param name="value">new name</param>
        public void SetName(string value)
        {
            // Delegates straight to the database; no PropertyChanged is raised here.
            database.SetName(value);
        }

        /// <summary>
        /// returns name and additionally the value of the property which is currently shown in PropertyGrid
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns only the fixed localized resource text, whatever the database's name is.
            return DiagDeviceExtension2Resources.PROPERTY_DIAG_DATABASE;
        }

        #region Implementation of IPmECUDiagnostics2DatabaseConfiguration
        /// <summary>
        /// Same pattern for all four interface members: when InvokeRequired, a lambda calls this
        /// same interface member again through Call, and that call takes the else branch on the STA
        /// side.
        /// </summary>
        bool IPmECUDiagnostics2DatabaseConfiguration.Active
        {
            get
            {
                // When false, the call is already on a thread that needs no marshaling and runs
                // directly.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> _stInvoker = () => ((IPmECUDiagnostics2DatabaseConfiguration)this).Active;
                    return m_STAInvoker.Call(_stInvoker);
                }
                else
                {
                    // The AutomationFlag(true) scope stays active only for this call and ends when
                    // the value is returned.
                    using (new AutomationFlag(true))
                    {
                        return (this.Active);
                    }
                }
            }
        }


        /// <summary>
        /// Same marshaling as Active; the returned wrapper is a new instance on each call.
        /// </summary>
        IPmECUDiagnostics2DatabaseConfigurationFiles IPmECUDiagnostics2DatabaseConfiguration.DatabaseFiles
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseConfigurationFiles> _stInvoker =
                        () => ((IPmECUDiagnostics2DatabaseConfiguration)this).DatabaseFiles;
                    return m_STAInvoker.Call(_stInvoker);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return (this.DatabaseFiles);
                    }
                }
            }
        }


        /// <summary>
        /// Same marshaling as Active; returns the validated name, not Name4GUI.
        /// </summary>
        string IPmECUDiagnostics2DatabaseConfiguration.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> _stInvoker = () => ((IPmECUDiagnostics2DatabaseConfiguration)this).Name;
                    return m_STAInvoker.Call(_stInvoker);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return (this.Name);
                    }
                }
            }
        }


        /// <summary>
        /// Automation entry point for activation. It always uses firstLoad false and runs under
        /// AutomationFlag(true), so when AutomationFlag.IsAutomated is set, the guard and rollback
        /// paths in Activate throw COMException instead of returning null.
        /// </summary>
        IPmECUDiagnostics2Database IPmECUDiagnostics2DatabaseConfiguration.Activate()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2Database> _stInvoker = () => ((IPmECUDiagnostics2DatabaseConfiguration)this).Activate();
                return m_STAInvoker.Call(_stInvoker);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // The result is the active database returned by Activate, or null when a guard
                    // stops the switch and no exception is thrown.
                    return (this.Activate());
                }
            }
        }

        #endregion
    }
}
