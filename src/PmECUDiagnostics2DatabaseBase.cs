/*
 * Manages the settings of one diagnostics database: its name, its file list, its ODX version,
 * automatic version detection, binary optimization and ODX template. GetDatabaseInfo reads these
 * values from the device configuration and stores them as the old values in the shared
 * GeneralFlagTracker. The setters record new values in that tracker, and HasDatabaseChanged
 * compares old and new. Update and UpdateFromWizard apply a change in a fixed order:
 * UpdateDatabaseFilesAndOdxVersion renames, builds the project folder, resolves the ODX version,
 * checks comparams and transforms, then SetDatabaseInfoToDevice writes everything back.
 * DeviceConfiguration, DeviceStateAccess, DatabasesManagement and VehicleSelection are assigned
 * through properties after construction, and most members need them set.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.MessageHandler;
using torneTec.Common.UtilityForms;
using torneTec.Common.WindowServices;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.ExceptionLogger;
using System.Runtime.InteropServices;
using torneTec.Visualization.PropertyGrid;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Represents the platform manager object of the diagnostics-extension.
    /// </summary>
    [Guid("E08D98AE-64C5-4149-AEAA-E8864EAF866A")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2DatabaseBase : AECUDiagnostics2Object, IDiagExtensionValidableObject, IDisposable
    {
        #region Inner Types
        #endregion


        #region Fields

        /// <summary>
        /// Automation wrapper for template selection, built once in the constructor with a back
        /// reference to this object. The Valid setter keeps its validity in step with this
        /// object's.
        /// </summary>
        private readonly PmECUDiagnostics2DatabaseTemplateSelection odxTemplateSelectionToolAutomation;
        /// <summary>
        /// Set by Activate and cleared by SetDatabaseInfoToDevice once a change has been written.
        /// While it is set, HasDatabaseChanged reports a change.
        /// </summary>
        private bool activeDatabaseChanged;
        /// <summary>
        /// Loaded from the device in GetDatabaseInfo and written back in SetDatabaseInfoToDevice.
        /// DetermineOdxVersion reads it through the public property to choose between detecting the
        /// version and requiring one.
        /// </summary>
        private bool automaticOdxVersionDetection;
        /// <summary>
        /// File list whose Dirty flag and DatabaseType drive the update and optimization rules.
        /// Assign it through DatabaseFilesInternal so the automation wrapper is rebuilt with it.
        /// </summary>
        private PmECUDiagnostics2DatabaseFilesInternal databaseFiles;
        private PmECUDiagnostics2DatabaseFiles databaseFilesToolAutomation;
        /// <summary>
        /// Committed name, used for every device call. A pending rename lives in newDatabaseName
        /// until UpdateDatabaseFilesAndOdxVersion applies it with RenameDatabase.
        /// </summary>
        private string databaseName;
        /// <summary>
        /// True while a pending rename exists. It is cleared by SetName, GetDatabaseInfo,
        /// GenerateDbProjectFolder and SetDatabaseInfoToDevice, and it counts as a change in
        /// HasDatabaseChanged.
        /// </summary>
        private bool databaseNameChanged;
        /// <summary>
        /// Set by SetOptimizeDatabase when optimization is switched off while a BIN_DB folder
        /// exists. Update and UpdateFromWizard delete the folder and keep this flag true if the
        /// removal fails.
        /// </summary>
        private bool deleteBinaryFolder;
        private string newDatabaseName;
        private PlatformManagement.Automation.OdxVersionType odxVersion;
        /// <summary>
        /// Effective optimization flag, derived by UpdateOptimizeDatabase. It is false for i2s,
        /// true for V220 and equal to optimizeDatabase201 for V201.
        /// </summary>
        private bool optimizeDatabase;
        /// <summary>
        /// User choice for optimizing V201 databases. It only affects optimizeDatabase while the
        /// ODX version is V201.
        /// </summary>
        private bool optimizeDatabase201;
        /// <summary>
        /// Set by GenerateDbProjectFolder before generating and cleared only after a successful
        /// write to the device. Until then it forces HasDatabaseChanged true and a full
        /// SetDatabaseInfoToDevice write.
        /// </summary>
        private bool projectDeselected;
        private OdxTemplate selectedOdxTemplate;
        /// <summary>
        /// Assigned from outside through VehicleSelection. The Valid setter and Dispose dereference
        /// it, so it must be set before validity changes.
        /// </summary>
        private PmECUDiagnostics2VehicleSelection vehicleSelection;
        private DiagnosticsWizardPagesHelper wizardPagesHelper;

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2DatabaseBase"/> class.
        /// </summary>
        /// <param name="wizardPagesHelper">The wizard pages' helper.</param>
        /// <param name="wizardPagesProvider">The wizard pages' provider.</param>
        /// <param name="diagnosticsMessageHandler">The diagnostics' message handler.</param>
        /// <param name="comDeviceAdapter">The COM device adapter.</param>
        protected PmECUDiagnostics2DatabaseBase(
            DiagnosticsWizardPagesHelper wizardPagesHelper,
            WizardPagesProvider wizardPagesProvider, 
            IErrorHandler diagnosticsMessageHandler,
            ICOMDeviceAdapter comDeviceAdapter)
        {
            databaseNameChanged = false;
            this.wizardPagesHelper = wizardPagesHelper;

            WizardPagesProvider = wizardPagesProvider;
            DiagnosticsMessageHandler = diagnosticsMessageHandler;

            OdxTemplatesHelper odxTemplatesHelper = new OdxTemplatesHelper(diagnosticsMessageHandler.MessagesHandlerWrapper);
            // The wrapper receives this instance so that template selection done through
            // automation acts on this database.
            odxTemplateSelectionToolAutomation = new PmECUDiagnostics2DatabaseTemplateSelection(this);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PmECUDiagnostics2DatabaseBase"/> class.
        /// </summary>
        ~PmECUDiagnostics2DatabaseBase()
        {
            // The finalizer passes false, so Dispose(bool) releases nothing here. The vehicle
            // selection is only disposed through an explicit Dispose call.
            Dispose(false);
        }

        #endregion


        #region Events

        /// <summary>
        /// Occurs when a database has been changed.
        /// </summary>
        public event DatabaseChanged OnDatabaseChanged;

        /// <summary>
        /// Occurs when the odx template has changed.
        /// </summary>
        public event SelectedOdxTemplateChangedEventHandler SelectedOdxTemplateChangedEvent;

        /// <summary>
        /// Represents the method(s) that handle(s) the <see cref="SelectedOdxTemplateChangedEvent"/> event.
        /// </summary>
        /// <param name="selectOdxTemplate">The selected odx template.</param>
        public delegate void SelectedOdxTemplateChangedEventHandler(OdxTemplate selectOdxTemplate);

        #endregion


        #region ReadOnly Properties

        /// <summary>
        /// Gets a value indicating whether the active database has changed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the active database has changed; otherwise, <c>false</c>.
        /// </value>
        public bool ActiveDatabaseChanged
        {
            // Activate sets this to true, and SetDatabaseInfoToDevice sets it back to false after
            // writing a change.
            get { return activeDatabaseChanged; }
            set { activeDatabaseChanged = value; }
        }

        /// <summary>
        /// Gets the name of the current database.
        /// </summary>
        public string ActiveName
        {
            // Returns the committed name and ignores a pending rename, unlike Name.
            get { return databaseName; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the odx version is detected automatically.
        /// </summary>
        public bool AutomaticOdxVersionDetectionEnabled
        {
            get
            {
                // Every guarded public accessor runs IsValid first and then does its work inside a
                // DiagDeviceExtensionInnerCall scope that is disposed on exit.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return automaticOdxVersionDetection;
                }
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The device-state check runs before any change, so a refused call leaves the
                    // flag and the trackers untouched.
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    // Assigning the current value does nothing, so the trackers see no change.
                    if (automaticOdxVersionDetection != value)
                    {
                        automaticOdxVersionDetection = value;
                        COMDeviceAccess.FlagTracker.FlagTracker detectionTracker = DeviceConfiguration.GeneralFlagTracker.AutomaticOdxVersionDetectionTracker;
                        if (automaticOdxVersionDetection)
                        {
                            // When detection is switched back on, the version is restored from the
                            // device's old value only if detection was already on there and no
                            // version-relevant files changed. Otherwise it is reset to Undefined
                            // so DetermineOdxVersion detects it during the next update. Example:
                            // the device holds detection on with V220, the user switches it off
                            // and on again without file edits, and V220 is restored.
                            if (detectionTracker.IsOldValueAndInitialized(true) && !DatabaseFilesInternal.OdxVersionRelevantChanges)
                            {
                                // showWarnings is false, so the automation checks and the
                                // confirmation prompts in SetOdxVersion are skipped.
                                SetOdxVersion((PlatformManagement.Automation.OdxVersionType)DeviceConfiguration.GeneralFlagTracker.OdxVersionTracker.OldValue, false);
                            }
                            else
                            {
                                SetOdxVersion(PlatformManagement.Automation.OdxVersionType.Undefined, false);
                            }
                        }
                        // The new value goes into the tracker whose FlagChanged feeds
                        // HasDatabaseChanged.
                        detectionTracker.NewValue = automaticOdxVersionDetection;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of the automatic ODX version detection before a change was made.
        /// </summary>
        /// <value>
        ///  The last value from the device.
        /// </value>
        public bool AutomaticOdxVersionDetectionOldValue
        {
            // Unboxes the tracker's old value, which GetDatabaseInfo seeds. It is only meaningful
            // after that call.
            get { return (bool)DeviceConfiguration.GeneralFlagTracker.AutomaticOdxVersionDetectionTracker.OldValue; }
        }

        /// <summary>
        /// Gets the connection state of the current data logger object.
        /// </summary>
        public PlatformManagement.Automation.ConnectionState ConnectionState
        {
            get
            {
                // Defaults to offline. Any exception from the state service is logged and
                // swallowed, so this getter never throws, and Activate then skips the disconnect.
                PlatformManagement.Automation.ConnectionState connectionState = PlatformManagement.Automation.ConnectionState.EccsOffline;
                try
                {
                    connectionState = DeviceStateAccess.GetConnectionState();
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                }
                return connectionState;
            }
        }

        /// <summary>
        /// Gets the database files.
        /// </summary>
        public PmECUDiagnostics2DatabaseFiles DatabaseFiles
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return databaseFilesToolAutomation;
                }
            }
        }

        /// <summary>
        /// Gets or sets the database files.
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2DatabaseFilesInternal DatabaseFilesInternal
        {
            get { return databaseFiles; }
            set 
            { 
                databaseFiles = value;
                // The wrapper is rebuilt for the new list and receives the DeviceStateAccess value
                // current at this moment, so that property should be set first.
                databaseFilesToolAutomation = new PmECUDiagnostics2DatabaseFiles(DatabaseFilesInternal, this, DeviceStateAccess);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the database name has been changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if the database name has been changed; otherwise, <c>false</c>.
        /// </value>
        public bool DatabaseNameChanged
        {
            get { return databaseNameChanged; }
        }

        /// <summary>
        /// Gets or sets the databases management.
        /// </summary>
        /// <value>The databases management.</value>
        public IDatabasesManagement DatabasesManagement { get; set; }

        /// <summary>
        /// Gets or sets the device configuration.
        /// </summary>
        /// <value>The device configuration.</value>
        public IDeviceConfigurationAccess DeviceConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the device state service.
        /// </summary>
        /// <value>The device state service.</value>
        public IDeviceStateAccess DeviceStateAccess { get; set; }

        /// <summary>
        /// Gets or sets the diagnostics' message handler.
        /// </summary>
        /// <value>The diagnostics' message handler.</value>
        [Browsable(false)]
        public IErrorHandler DiagnosticsMessageHandler { get; set; }

        /// <summary>
        /// Gets whether the current database changed.
        /// </summary>
        /// <returns>
        /// <c>true</c>, if the current database changed.
        /// </returns>
        public bool HasDatabaseChanged
        {
            get
            {
                // Returns false only when every condition holds: no rename, no dirty files, no
                // deselected project, no database switch, unchanged optimize, version and
                // detection trackers, and either no optimization or a successful transformation.
                // Example: optimization is on but the last transformation failed, so this returns
                // true and Update tries again.
                if (!databaseNameChanged && !databaseFiles.Dirty
                    && !projectDeselected
                    && !activeDatabaseChanged
                    && !DeviceConfiguration.GeneralFlagTracker.OptimizeDatabaseTracker.FlagChanged
                    && (
                    (!OptimizeDatabase || TransformationSuccessful) &&
                    !DeviceConfiguration.GeneralFlagTracker.OdxVersionTracker.FlagChanged 
                    && !DeviceConfiguration.GeneralFlagTracker.AutomaticOdxVersionDetectionTracker.FlagChanged))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets whether this database is the active one.
        /// </summary>
        public bool IsActiveDatabase
        {
            get
            {
                // Plain string comparison against the committed name, so a pending rename is not
                // taken into account.
                string activeDatabase = DatabasesManagement.ActiveDatabaseName;
                if (databaseName == activeDatabase)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns whether the database is in the right mode for database optimization.
        /// </summary>
        [Browsable(false)]
        public bool IsDatabaseInModeToOptimize
        {
            get
            {
                // i2s and undefined databases cannot be optimized.
                // UpdateDatabaseFilesAndOdxVersion throws when optimization is on and this returns
                // false.
                if (databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s ||
                    databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.undefined)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns whether the database is in the right mode for creation of an update.
        /// </summary>
        [Browsable(false)]
        public bool IsDatabaseInModeToUpdate
        {
            get
            {
                // Update throws a COMException before touching anything when the type is
                // undefined.
                if (databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.undefined)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the name of the database.
        /// </summary>
        [Browsable(false)]
        public string Name
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // While a rename is pending, the pending name is shown instead of the
                    // committed one.
                    if (databaseNameChanged)
                    {
                        return newDatabaseName;
                    }
                    return databaseName;
                }
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The device-state check runs before the name is validated, so a busy device
                    // refuses even a valid name.
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    // A null committed name makes any assigned value count as a new name.
                    if ((databaseName == null || !databaseName.Equals(value)))
                    {
                        try
                        {
                            // An invalid name raises ArgumentException before any state changes.
                            DatabasesManagement.DiagnosticsDatabases.CheckDatabaseName(value);
                        }
                        catch (ArgumentException)
                        {
                            throw;
                        }
                        // Only the pending name is stored here. The committed name changes when
                        // UpdateDatabaseFilesAndOdxVersion applies the rename, for example
                        // committed "A" with pending "B" until the next update.
                        newDatabaseName = value;
                        databaseNameChanged = true;
                        DatabasesManagement.DiagnosticsDatabases.FireListChanged();
                        // Tells the wizard that its configuration changed so the change is picked
                        // up on its pages.
                        wizardPagesHelper.ConfigurationChanged = true;

                    }
                    else if (databaseName.Equals(value))
                    {
                        // Assigning the committed name again cancels the pending rename, for
                        // example committed "A" with pending "B", then assigning "A" clears "B".
                        newDatabaseName = null;
                        databaseNameChanged = false;
                        if (databaseName != null)
                        {
                            // Passes the committed name to the registry entry for this database,
                            // which validates it again through SetName.
                            DatabasesManagement.DiagnosticsDatabases.Item(databaseName).SetName(value);
                        }
                    }
                    else
                    {
                        throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_DATABASE_NAME_VALUE_INCORRECT);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name (used by the grid).
        /// </summary>
        public string Name4GUI
        {
            // Shows the committed name, so the grid displays the old name until the rename is
            // applied.
            get { return databaseName; }
            set
            {
                try
                {
                    // The wizard helper decides whether to go on although a reload of variable
                    // descriptions may be needed. An ArgumentException from an invalid name is
                    // swallowed, and the name stays as it was.
                    if (wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                    {
                        Name = value;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
        }

        /// <summary>
        /// Gets the odx version of this database.
        /// </summary>
        [Browsable(false)]
        public PlatformManagement.Automation.OdxVersionType OdxVersion
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return odxVersion;
                }
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    // The public setter passes showWarnings as true, so the automation checks and
                    // the confirmation prompt apply.
                    SetOdxVersion(value, true);
                }
            }
        }

        /// <summary>
        /// Gets the odx version of this database before a change was made.
        /// </summary>
        [Browsable(false)]
        public PlatformManagement.Automation.OdxVersionType OdxVersionOldValue
        {
            // Unboxes the tracker's old value, which GetDatabaseInfo seeds.
            get { return (PlatformManagement.Automation.OdxVersionType)DeviceConfiguration.GeneralFlagTracker.OdxVersionTracker.OldValue; }
        }

        /// <summary>
        /// Gets a value indicating if the database should be optimized.
        /// </summary>
        [Browsable(false)]
        public bool OptimizeDatabase
        {
            // Read only. It changes through SetOptimizeDatabase, UpdateOptimizeDatabase and
            // GetDatabaseInfo.
            get { return optimizeDatabase; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the database should be optimized for ODX version 2.0.1.
        /// </summary>
        [Browsable(false)]
        public bool OptimizeDatabaseEnabled
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return optimizeDatabase201;
                }
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                    // Interactive use only: switching V201 optimization off while it is on, the
                    // last transformation succeeded and the version is V201 asks for confirmation.
                    // Answering No keeps the current value.
                    if (!AutomationFlag.IsAutomated && !value && OptimizeDatabaseEnabled && TransformationSuccessful &&
                        odxVersion == PlatformManagement.Automation.OdxVersionType.V201)
                    {
                        IDS_WARN_DISABLE_I2S warningMessage = new IDS_WARN_DISABLE_I2S();

                        if (DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(warningMessage).DialogResultCode == DialogResultCode.No)
                        {
                            return;
                        }
                    }
                    // In automation, enabling optimization for an i2s database is logged and
                    // rejected with a COMException. Interactively, UpdateOptimizeDatabase forces
                    // the effective flag to false for i2s anyway.
                    if (value && databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s && AutomationFlag.IsAutomated)
                    {
                        IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S message = new IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S();
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_USE_I2S_IN_I2S);
                    }
                    optimizeDatabase201 = value;
                    // The stored choice only affects the effective flag for V201. Example: with
                    // V220, optimizeDatabase stays true whatever is assigned here.
                    UpdateOptimizeDatabase();
                }
            }
        }

        /// <summary>
        /// Gets the selected odx template.
        /// </summary>
        /// <value>
        /// The selected odx template.
        /// </value>
        [Browsable(false)]
        public OdxTemplate SelectedOdxTemplate
        {
            get { return selectedOdxTemplate; }
            set 
            { 
                selectedOdxTemplate = value;
                // The event fires on every assignment, including null and the same template.
                OnSelectedOdxTemplateChangedEvent(selectedOdxTemplate);
            }
        }

        /// <summary>
        /// Gets the odx template selection. For tool automation only.
        /// </summary>
        [Browsable(false)]
        public PmECUDiagnostics2SelectedDatabaseTemplate SelectedOdxTemplateToolAutomation
        {
            // The cast expects the wrapper's internal selection to be a
            // PmECUDiagnostics2SelectedDatabaseTemplate.
            get { return (PmECUDiagnostics2SelectedDatabaseTemplate)odxTemplateSelectionToolAutomation.SelectedTemplateInternal; }
        }

        /// <summary>
        /// Gets the odx template selection.
        /// </summary>
        [Browsable(false)]
        public PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection TemplateSelection
        {
            get { return odxTemplateSelectionToolAutomation; }
        }

        /// <summary>
        /// Gets a value indicating if the transformation worked, if the database was transformed.
        /// </summary>
        [Browsable(false)]
        public bool TransformationSuccessful
        {
            // The value lives in the shared GeneralFlagTracker, so HasDatabaseChanged and the rest
            // of the device configuration see the same value.
            get { return DeviceConfiguration.GeneralFlagTracker.TransformationSuccessful; }
            set { DeviceConfiguration.GeneralFlagTracker.TransformationSuccessful = value; }
        }

        /// <summary>
        /// Gets or sets the UI helper.	
        /// </summary>
        /// <value>The UI helper.</value>
        [Browsable(false)]
        public IuiHelper UiHelper { get; set; }

        /// <summary>
        /// Gets <c>true</c>, if the PmECUDiagnostics2DatabaseBase is valid.
        /// </summary>
        [Browsable(false)]
        public new bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                // Changes are passed on only when the value really differs. vehicleSelection and
                // databaseFilesToolAutomation are dereferenced without a null check, while the
                // template wrapper has one.
                if (value != base.Valid)
                {
                    base.Valid = value;
                    vehicleSelection.Valid = value;
                    databaseFilesToolAutomation.Valid = value;
                    if (odxTemplateSelectionToolAutomation != null)
                    {
                        odxTemplateSelectionToolAutomation.Valid = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the variable descriptions relevant modification.
        /// </summary>
        [Browsable(false)]
        public bool VarDescRelevantModification
        {
            get { return DeviceConfiguration.GeneralFlagTracker.DatabaseVarDescModification; }
        }

        /// <summary>
        /// Gets or sets the vehicle selection.
        /// </summary>
        /// <value>
        /// The vehicle selection.
        /// </value>
        [Browsable(false)]
        public PmECUDiagnostics2VehicleSelection VehicleSelection
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return vehicleSelection;
                }
            }
            set
            {
                // Unlike the getter, the setter runs no validity check, so dependency setup can
                // assign it before the object is valid.
                vehicleSelection = value;
            }
        }

        /// <summary>
        /// Gets the wizard pages helper.
        /// </summary>
        [Browsable(false)]
        public DiagnosticsWizardPagesHelper WizardPagesHelper
        {
            get { return wizardPagesHelper; }
            set { wizardPagesHelper = value; }
        }

        /// <summary>
        /// Gets the wizard pages provider.
        /// </summary>
        /// <value>
        /// The wizard pages provider.
        /// </value>
        [Browsable(false)]
        private WizardPagesProvider WizardPagesProvider { get; set; }

        #endregion


        #region Methods

        /// <summary>
        /// Activate the current database in the device.
        /// </summary>
        /// <param name="name">The name of the current database.</param>
        /// <param name="firstLoad">If this the first load of the database.</param>
        /// <param name="rollback">If the activation is part of a rollback.</param>
        public void Activate(string name, bool firstLoad, bool rollback)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The platform is fetched once. An online device is disconnected before the active
                // database is switched.
                DeviceExtensionBase deviceExtension = DeviceConfiguration.GetPlatform();

                if (ConnectionState == PlatformManagement.Automation.ConnectionState.EccsOnline)
                {
                    deviceExtension.Disconnect();
                }
                if (databaseName != null)
                {
                    // Reloads the registry entry of the database this object held before the
                    // switch.
                    DatabasesManagement.DiagnosticsDatabases.Item(databaseName).GetDatabaseInfo();
                }

                DatabasesManagement.ActiveDatabaseName = name;
                // Marks the switch so HasDatabaseChanged is true and the following Update writes
                // to the device.
                activeDatabaseChanged = true;
                if (databaseFiles.Count > 0)
                {
                    // With files present, Update also refreshes the variant index and logical
                    // links, unless rollback suppresses the reload. A COMException on reconnecting
                    // is swallowed, so Activate ends offline in that case.
                    Update(true, rollback);
                    try
                    {
                        DeviceConfiguration.GetPlatform().Connect();
                    }
                    catch (COMException) { }
                }
                else
                {
                    // Without files there is nothing to write: the running project is deselected,
                    // the command finishes with a reload except on first load, and the vehicle
                    // selection is reset.
                    DatabasesManagement.DeselectRunningProject();
                    DeviceConfiguration.ExecuteCommandFinish(!firstLoad, false);
                    GetDatabaseInfo();
                    VehicleSelection.ResetValues();
                    // Logical links are only reset when the selected vehicle is valid.
                    if (VehicleSelection.SelectedVehicle.Valid)
                    {
                        VehicleSelection.SelectedVehicle.LogicalLinkSelection.ResetValues();
                    }
                }

                // Listeners are notified in both branches.
                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged.Invoke();
                }
                // The property grid service may be absent. When it is present, the grid is pointed
                // at the platform object.
                IXGrid2 grid = ServiceProviderHelper.GetService<IXGrid2>();
                if (grid != null)
                {
                    grid.SelectedObjects = new object[] { DeviceConfiguration.GetPlatform() };
                }
            }
        }

        /// <summary>
        /// Cancels a file operation.
        /// </summary>
        /// <param name="restoreFileBackup">if set to <c>true</c> a back up is restored.</param>
        public void CancelFileOperation(bool restoreFileBackup)
        {
            // The command is cancelled first. The file list backup is restored only on request,
            // which UpdateDatabaseFilesAndOdxVersion makes only in wizard runs.
            DeviceConfiguration.ExecuteCommandCancel(true);
            if (restoreFileBackup)
            {
                databaseFiles.RestoreDatabaseFilesBackup();
            }
        }

        /// <summary>
        /// Checks if the binary folder exists.
        /// </summary>
        public void CheckIfBinaryFolderExsists()
        {
            // Derives TransformationSuccessful from the disk. It is true only when optimization is
            // on, files exist and the BIN_DB folder is present.
            if (OptimizeDatabase && DatabaseFiles.Count != 0)
            {
                if (ExistsBinaryFolder())
                {
                    TransformationSuccessful = true;
                }
                else
                {
                    // A missing folder while optimization is on shows a message and marks the
                    // transformation as failed, so HasDatabaseChanged forces a new update.
                    IDS_NO_BINARY_FOLDER_OR_FILE_EXSIST message = new IDS_NO_BINARY_FOLDER_OR_FILE_EXSIST();
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    TransformationSuccessful = false;
                }
            }
            else
            {
                TransformationSuccessful = false;
            }
        }
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Determines whether [is binary folder available].
        /// </summary>
        /// <returns></returns>
        public bool ExistsBinaryFolder()
        {
            string databasePath;
            // Looks up the project folder of the committed name. A null path counts as no folder.
            // Example: a folder Projects\DB1 is checked for Projects\DB1\BIN_DB.
            DeviceConfiguration.GetDBProjectFolder(out databasePath, databaseName);
            if (databasePath != null)
            {
                if (System.IO.Directory.Exists(System.IO.Path.Combine(databasePath, "BIN_DB")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Generates the data base project folder.
        /// </summary>
        /// <param name="databasePath">The data base path.</param>
        /// <param name="updateBinaryProject">if set to <c>true</c> also tries to update the transformed .pdx database.</param>
        /// <returns><c>true</c>, if the database files could be copied.</returns>
        public bool GenerateDbProjectFolder(out string databasePath, bool updateBinaryProject)
        {
            bool success = true;
            // Taken before generating, because a successful generation clears databaseNameChanged.
            bool databaseFilesReloadNeeded = databaseFiles.Dirty || databaseNameChanged;
            try
            {
                // Set before the attempt, so even after a failure HasDatabaseChanged stays true
                // and the next write to the device is a full one.
                projectDeselected = true;
                // Generates the folder under the committed name with the files to save and the
                // effective optimize flag.
                DeviceConfiguration.GenerateDBProjectFolder(databaseName, databaseFiles.GetAllFilesToSave(), OptimizeDatabase, out databasePath);
            }
            catch (COMException exception)
            {
                // On a COMException, the vehicle and logical link selections are reset only if
                // files or the name had changed. The error is reported, and the result is an empty
                // path and false. Other exceptions propagate.
                if (databaseFilesReloadNeeded)
                {
                    vehicleSelection.SelectedVehicle?.LogicalLinkSelection.ResetValues();
                    vehicleSelection.ResetValues();
                }
                DiagnosticsMessageHandler.HandleCOMException(exception, "GenerateDBProjectFolder");
                databasePath = string.Empty;
                return false;
            }

            if (updateBinaryProject)
            {
                // Only TryToOptimizeDatabase asks for this, to refresh the binary folder after
                // file changes.
                success = databaseFiles.UpdateBinaryFolder(databasePath);
            }
            // The rename counts as done once the folder is generated, even if the binary update
            // failed.
            databaseNameChanged = false;
            return success;
        }

        /// <summary>
        /// Update values from the device.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        public void GetDatabaseInfo(string name)
        {
            // Sets the committed name directly without CheckDatabaseName, unlike SetName.
            databaseName = name;
            GetDatabaseInfo();
        }
        /// <summary>
        /// Gets the information from the device.
        /// </summary>
        public void GetDatabaseInfo()
        {
            GetDatabaseInfo(false);
        }
        /// <summary>
        /// Update values from the device.
        /// </summary>
        public void GetDatabaseInfo(bool nestedCall)
        {
            // Stays empty when the device is not configurable, so the file list is then cleared by
            // UpdateValues.
            List<PmECUDiagnostics2DatabaseFile> databaseFilesArray = new List<PmECUDiagnostics2DatabaseFile>();

            // When any dependency is missing, the method does nothing and raises no event.
            if (DeviceStateAccess != null && DatabasesManagement != null && DeviceConfiguration != null)
            {
                try
                {
                    // If the device is not configurable, the device read is skipped, but the
                    // settings below are still loaded.
                    if (DeviceStateAccess.IsDeviceConfigurable(false))
                    {
                        // With no name yet, the active database name from the registry is used.
                        if (databaseName == null)
                        {
                            databaseName = DatabasesManagement.ActiveDatabaseName;
                        }
                        DeviceConfiguration.GetDatabaseInfoFromDevice(databaseName, out databaseFilesArray, this);
                    }
                    // Any pending rename is discarded because the values now come from the device.
                    databaseNameChanged = false;
                    // A nested refresh leaves the variable-description modification flag as it is.
                    if (!nestedCall)
                    {
                        DeviceConfiguration.GeneralFlagTracker.DatabaseVarDescModification = false;
                    }

                    SelectedOdxTemplate = DeviceConfiguration.GetOdxTemplate(databaseName);
                    // The automation template wrapper is valid only when a template is stored for
                    // this database.
                    SelectedOdxTemplateToolAutomation.Valid = (selectedOdxTemplate != null);
                    databaseFiles.UpdateValues(databaseFilesArray);

                    optimizeDatabase = DeviceConfiguration.GetOptimizeDatabase(databaseName);
                    // The V201 choice is read without a database name, unlike the other settings.
                    optimizeDatabase201 = DeviceConfiguration.GetOptimizeDatabase201();
                    odxVersion = DeviceConfiguration.GetOdxVersion(databaseName);
                    automaticOdxVersionDetection = DeviceConfiguration.GetAutomaticOdxVersionDetection(databaseName);

                    COMDeviceAccess.FlagTracker.IGeneralFlagTracker generalTracker = DeviceConfiguration.GeneralFlagTracker;
                    // The device values become the trackers' old values, so any earlier pending
                    // setting counts as changed against them.
                    generalTracker.OptimizeDatabaseTracker.OldValue = optimizeDatabase;

                    // Checked before OldValue is overwritten, so an unsaved version change still
                    // requests a reload of variable descriptions. Example: new value V220 and old
                    // value V201 set the modification flag, then the old value becomes the device
                    // value.
                    if (generalTracker.OdxVersionTracker.FlagChanged)
                    {
                        generalTracker.DatabaseVarDescModification = true;
                    }
                    generalTracker.OdxVersionTracker.OldValue = odxVersion;

                    generalTracker.AutomaticOdxVersionDetectionTracker.OldValue = automaticOdxVersionDetection;
                    // Recomputes TransformationSuccessful from the BIN_DB folder on disk.
                    CheckIfBinaryFolderExsists();
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                    // On failure the file list still gets whatever was read, possibly nothing. The
                    // exception is logged and rethrown, and OnDatabaseChanged is not raised.
                    databaseFiles.UpdateValues(databaseFilesArray);
                    throw;
                }
                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged.Invoke();
                }
            }
        }

        /// <summary>
        /// Handles the com exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <param name="functionName">Name of function.</param>
        public void HandleComException(COMException ex, string functionName)
        {
            DiagnosticsMessageHandler.HandleCOMException(ex, functionName);
        }

        /// <summary>
        /// Prepares for start wizard.
        /// </summary>
        public void PrepareForStartWizard()
        {
            // Device error messages are suppressed during the refresh and restored in finally,
            // even on failure.
            DiagnosticsMessageHandler.SuppressDeviceErrorMessages();
            try
            {
                GetDatabaseInfo();

                // With files, the vehicle and its logical links are loaded from the device.
                // Otherwise both are reset.
                if (DatabaseFiles.Count > 0)
                {
                    vehicleSelection.GetValuesFromDevice();
                    vehicleSelection.SelectedVehicle.LogicalLinkSelection.UpdateValues();
                }
                else
                {
                    vehicleSelection.ResetValues();
                    vehicleSelection.SelectedVehicle.LogicalLinkSelection.ResetValues();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so the wizard can start anyway.
                UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
            }
            finally
            {
                DiagnosticsMessageHandler.ShowDeviceErrorMessages();
            }
        }

        /// <summary>
        /// Provides a database files control.
        /// </summary>
        /// <returns>The control.</returns>
        [Browsable(false)]
        public Control ProvideWizardPage()
        {
            // The helper is reset before each new files page is handed out.
            wizardPagesHelper.Reset();
            return WizardPagesProvider.ProvideDatabaseFilesControl(this);
        }

        /// <summary>
        /// Removes a selected odx template.
        /// </summary>
        public void RemoveOdxTemplate()
        {
            // Does nothing when no template is selected. Otherwise it clears the template, removes
            // every file and notifies listeners.
            if (SelectedOdxTemplate != null)
            {
                SelectedOdxTemplate = null;
                databaseFiles.RemoveAll();
                SelectedOdxTemplateToolAutomation.Valid = false;
                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged.Invoke();
                }
            }
        }

        /// <summary>
        /// Select an odx template.
        /// </summary>
        /// <param name="odxTemplate">The odx template.</param>
        public void SelectOdxTemplate(OdxTemplate odxTemplate)
        {
            // A null template is ignored.
            if (odxTemplate != null)
            {
                // Existing files are removed first, so the template's files replace them rather
                // than add to them.
                databaseFiles.RemoveAll();
                bool addFilesOperationSuccessful = false;
                SelectedOdxTemplate = odxTemplate;
                // Each file is added on its own. ArgumentException and FileNotFoundException are
                // recorded as child messages and the loop goes on. Any other exception leaves a
                // partial list behind.
                foreach (string odxTemplateFile in odxTemplate.Files)
                {
                    try
                    {
                        databaseFiles.Add(odxTemplateFile, true);

                        IDS_FILE_ADD_SUCCESSFUL message = new IDS_FILE_ADD_SUCCESSFUL(System.IO.Path.GetFileName(odxTemplateFile), odxTemplateFile);
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                    }
                    catch (ArgumentException ex)
                    {
                        IDS_ADD_FILE_FAILED message = new IDS_ADD_FILE_FAILED(System.IO.Path.GetFileName(odxTemplateFile), ex.Message);
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.AddChildMessage(message);
                        // Set whenever a file could not be added, which makes the error tree below
                        // appear.
                        addFilesOperationSuccessful = true;

                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        IDS_ADD_FILE_FILE_NOT_FOUND message = new IDS_ADD_FILE_FILE_NOT_FOUND(System.IO.Path.GetFileName(odxTemplateFile), odxTemplateFile);
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.AddChildMessage(message);
                        addFilesOperationSuccessful = true;
                    }
                }

                IDS_ERROR_ON_SELECT_ODX_TEMPLATE errorMessage = new IDS_ERROR_ON_SELECT_ODX_TEMPLATE();
                // The collected child messages are only shown when at least one file failed.
                if (addFilesOperationSuccessful)
                {
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessageTree(errorMessage);
                }

                PlatformManagement.Automation.OdxVersionType selectedTemplateVersion = OdxHelper.ODXVersionFromString(odxTemplate.OdxVersion);
                // The template's version is applied without prompts, and only when detection is
                // off and the version string parses. With detection on, DetermineOdxVersion still
                // prefers the template version later.
                if (!AutomaticOdxVersionDetectionEnabled && selectedTemplateVersion != PlatformManagement.Automation.OdxVersionType.Undefined)
                {
                    SetOdxVersion(selectedTemplateVersion, false);
                }

                // The list change is raised once, after all files have been added.
                DatabaseFilesInternal.FireListChangedEvent();
                SelectedOdxTemplateToolAutomation.Valid = true;
                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged.Invoke();
                }
            }
        }

        /// <summary>
        /// Used internally by <see cref="DatabasesManagement" />. To change database name use <see cref="Name4GUI" />.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetName(string value)
        {
            // Validation comes first, so an invalid name leaves the state unchanged. After that,
            // the name is committed and any pending rename is dropped.
            DatabasesManagement.DiagnosticsDatabases.CheckDatabaseName(value);
            databaseName = value;
            databaseNameChanged = false;
            newDatabaseName = null;
        }

        /// <summary>
        /// Sets the odx version.
        /// </summary>
        /// <param name="value">The odx version.</param>
        /// <param name="showWarnings">If <c>true</c>, allows additional checks and warnings and exceptions.</param>
        public void SetOdxVersion(PlatformManagement.Automation.OdxVersionType value, bool showWarnings)
        {
            // Captures the previous version through the property. The local variable shadows the
            // field, so this.odxVersion is the one assigned below.
            PlatformManagement.Automation.OdxVersionType odxVersion = OdxVersion;
            // Internal callers pass false and skip every check below. Only the public OdxVersion
            // setter passes true.
            if (showWarnings)
            {
                // In automation, the version cannot be set while automatic detection is on.
                if (AutomaticOdxVersionDetectionEnabled && AutomationFlag.IsAutomated)
                {
                    IDS_ODX_VERSION_COULD_NOT_CHANGE_ON_AUTOMATIC_DETECTION message = new IDS_ODX_VERSION_COULD_NOT_CHANGE_ON_AUTOMATIC_DETECTION();
                    DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                    throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_ODX_VERSION_CHANGE_NOT_BY_AUTOMATIC_DETECTION);
                }

                // Automation accepts only Undefined, V201 and V220.
                if (value != PlatformManagement.Automation.OdxVersionType.Undefined &&
                    value != PlatformManagement.Automation.OdxVersionType.V201 &&
                    value != PlatformManagement.Automation.OdxVersionType.V220 && AutomationFlag.IsAutomated)
                {
                    throw new COMException(
                        DiagDeviceExtension2Resources.
                            PmECUDiagnostics2DatabaseBase_SetOdxVersion_ODX_version_is_not_valid__Valid_values_are_Undefined___1___V201__0__and_V220__1_);
                }

                // With warnings on, Undefined is never stored: automation throws, and interactive
                // use ignores it silently.
                if (value == PlatformManagement.Automation.OdxVersionType.Undefined)
                {
                    if (AutomationFlag.IsAutomated)
                    {
                        IDS_ODX_VERSION_UNDEFINED_NOT_ALLOWED_TO_SET message = new IDS_ODX_VERSION_UNDEFINED_NOT_ALLOWED_TO_SET();
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_NOT_ALLOWED_EXCEPTIONS);
                    }
                    return;
                }

                // Changing an already defined version of an odx or pdx database asks for
                // confirmation. Answering No keeps the old version.
                if (odxVersion != value && odxVersion != PlatformManagement.Automation.OdxVersionType.Undefined)
                {
                    if (databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.odx ||
                        databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.pdx)
                    {
                        IDS_CHANGE_ODX_VERSION message = new IDS_CHANGE_ODX_VERSION();

                        if (DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message).DialogResultCode == DialogResultCode.No)
                        {
                            return;
                        }
                    }
                }
            }

            this.odxVersion = value;

            // Only a real change recomputes optimization and records the tracker. Example: going
            // from V201 to V220 forces optimizeDatabase to true and sets the tracker's new value
            // to V220.
            if (this.odxVersion != odxVersion)
            {
                UpdateOptimizeDatabase();
                DeviceConfiguration.GeneralFlagTracker.OdxVersionTracker.NewValue = this.odxVersion;
            }
        }

        /// <summary>
        /// Sets the optimize database flag.
        /// </summary>
        /// <param name="optimizeDatabaseArg">if set to <c>true</c> the database will be optimized.</param>
        public void SetOptimizeDatabase(bool optimizeDatabaseArg)
        {
            // Runs the device-state check even when called from UpdateOptimizeDatabase.
            DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
            // In automation, optimizing an i2s database is logged and rejected.
            if (optimizeDatabaseArg && databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s && AutomationFlag.IsAutomated)
            {
                IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S message = new IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S();
                DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_USE_I2S_IN_I2S);
            }
            
            bool oldOptimizeDatabase = OptimizeDatabase;
            optimizeDatabase = optimizeDatabaseArg;
            if (optimizeDatabase != oldOptimizeDatabase)
            {
                // Switching off while BIN_DB exists schedules its deletion for the next update.
                // Switching on, or having no folder, cancels any scheduled deletion.
                if (!optimizeDatabase && ExistsBinaryFolder())
                {
                    deleteBinaryFolder = true;
                }
                else
                {
                    deleteBinaryFolder = false;
                }
                // The tracker is only touched on a real change.
                DeviceConfiguration.GeneralFlagTracker.OptimizeDatabaseTracker.NewValue = optimizeDatabase;
            }
        }

        /// <summary>
        /// Shows the odx template dialog and allows the user to select the odx template that should be used.
        /// </summary>
        /// <returns>The selected odx template or null if no odx template could be added.</returns>
        public OdxTemplate ShowOdxTemplateDialog()
        {
            OdxTemplate result = null;
            // Templates are loaded on each call, and the current selection is preselected in the
            // dialog.
            OdxTemplatesHelper helper = new OdxTemplatesHelper(DiagnosticsMessageHandler.MessagesHandlerWrapper);
            OdxTemplatesDialog odxTemplateDialog = new OdxTemplatesDialog(helper.OdxTemplates, helper.CustomOdxTemplates, selectedOdxTemplate);
            IOwnerWindowProvider service = ServiceProviderHelper.GetService<IOwnerWindowProvider>();

            // The dialog is owned by the default owner window of the platform service. Only OK
            // with a non-null template applies it, and Cancel returns null without changing
            // anything.
            if (odxTemplateDialog.ShowDialog(new PlatformManagement.Foundation.Utils.NativeWindowWrapper(service.GetDefaultOwnerWindowHandle())) == DialogResult.OK)
            {
                result = odxTemplateDialog.SelectedTemplate;
                if (result != null)
                {
                    SelectOdxTemplate(result);
                }
            }            
            return result;
        }
        /// <summary>
        /// Converts this instance to its readable form.
        /// </summary>
        /// <returns>The user-perceivable name representing this database.</returns>
        public override string ToString()
        {
            // Shows the committed name.
            return Name4GUI;
        }
        /// <summary>
        /// Transformes the database to binary and puts all the necessary files to the branch folder.
        /// </summary>
        [Browsable(false)]
        public void Update()
        {
            // No variant index or logical link refresh, and not part of a rollback.
            Update(false, false);
        }
        /// <summary>
        /// Transformes the database to binary and puts all the necessary files to the branch folder.
        /// </summary>
        /// <param name="updateViandLl">if true, the variant index and the logical link will be refreshed during the update.</param>
        /// <param name="rollback">if true, the update is part of a rollback.</param>
        [Browsable(false)]
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Method is not too complex.")]
        public void Update(bool updateViandLl, bool rollback)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                DeviceStateAccess.CheckDisconnectedAndPrimitivesIdle();

                // An undefined database type cannot be updated, and this check runs before any
                // state changes.
                if (!IsDatabaseInModeToUpdate)
                {
                    //There is not enough information provided to create an update.
                    throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_NO_DATABSE_FILES_FOUND);
                }
                // With nothing changed, the command is finished without a reload of variable
                // descriptions.
                if (HasDatabaseChanged)
                {
                    // Renames, generates the folder, resolves the version and transforms. Its
                    // COMExceptions leave Update uncaught.
                    UpdateDatabaseFilesAndOdxVersion(false);
                    try
                    {
                        // A failed write is reported but not rethrown, so the vehicle handling and
                        // the command finish below still run. With optimization on, the
                        // transformation is marked failed so the next update tries again.
                        SetDatabaseInfoToDevice(updateViandLl);
                    }
                    catch (COMException compilerException)
                    {
                        //Update database optimization value tracker
                        if (OptimizeDatabase)
                        {
                            TransformationSuccessful = false;
                        }
                        DiagnosticsMessageHandler.HandleCOMException(compilerException, "SetDatabaseInfo");
                    }

                    wizardPagesHelper.Reset();
                    // A valid vehicle, when the write did not refresh it, is selected again by
                    // short name and its logical links are reapplied, with device errors
                    // suppressed and logged. An invalid vehicle is removed from the configuration.
                    if (vehicleSelection.SelectedVehicle.Valid && !updateViandLl)
                    {
                        DiagnosticsMessageHandler.SuppressDeviceErrorMessages();
                        try
                        {
                            vehicleSelection.SelectVehicle(vehicleSelection.SelectedVehicle.ShortName);
                            vehicleSelection.SelectedVehicle.LogicalLinkSelection.SetLogicalLinks();
                        }
                        catch (Exception ex)
                        {
                            UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                        }
                        finally
                        {
                            DiagnosticsMessageHandler.ShowDeviceErrorMessages();
                        }
                    }
                    else if (!vehicleSelection.SelectedVehicle.Valid)
                    {
                        DeviceConfiguration.RemoveSelectedVehicle();
                    }

                    // A reload is needed when variable descriptions were modified or the variant
                    // index was refreshed, but never during a rollback. Example: a rollback with
                    // modifications gives false.
                    bool varDescReloadNeeded = (DeviceConfiguration.GeneralFlagTracker.DatabaseVarDescModification || updateViandLl) && !rollback;

                    DeviceConfiguration.ExecuteCommandFinish(varDescReloadNeeded, false);
                }
                else
                {
                    DeviceConfiguration.ExecuteCommandFinish(false, false);
                }

                // Listeners are notified in both branches.
                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged.Invoke();
                }

                if (!OptimizeDatabase && deleteBinaryFolder)
                {
                    // A scheduled deletion is done now. The flag stays true if the removal fails,
                    // so the next update tries again.
                    deleteBinaryFolder = !TransformatorAdapter.RemoveBinaryFolder(DeviceConfiguration, DiagnosticsMessageHandler.MessagesHandlerWrapper);
                }
            }
        }

        /// <summary>
        /// Updates the database from wizard.
        /// </summary>
        public bool UpdateFromWizard()
        {
            // When the device is not disconnected and idle, nothing happens and false is returned.
            if (DeviceStateAccess.IsDisconnectedAndPrimitivesIdle)
            {
                try
                {
                    // Wizard mode restores file backups on failure and displays comparam warnings
                    // instead of only logging them.
                    UpdateDatabaseFilesAndOdxVersion(true);
                }
                catch (COMException compilerException)
                {
                    // Failures are shown through the wizard helper and reported as false.
                    wizardPagesHelper.ShowExceptionMessage(compilerException, "Next or Finish");
                    return false;
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                    wizardPagesHelper.ShowExceptionMessage(ex, "Next or Finish");
                    return false;
                }

                try
                {
                    // Unlike Update, this always writes without checking HasDatabaseChanged and
                    // does not finish the device command itself.
                    SetDatabaseInfoToDevice(false);
                    if (!OptimizeDatabase && deleteBinaryFolder)
                    {
                        deleteBinaryFolder = !TransformatorAdapter.RemoveBinaryFolder(DeviceConfiguration, DiagnosticsMessageHandler.MessagesHandlerWrapper);
                    }

                    if (OnDatabaseChanged != null)
                    {
                        OnDatabaseChanged.Invoke();
                    }
                    return true;
                }
                catch (COMException compilerException)
                {
                    DiagnosticsMessageHandler.HandleCOMException(compilerException, "SetDatabaseInfo");
                    return false;
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                    WizardPagesHelper.ShowExceptionMessage(ex, "SetDatabaseInfo");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the optimize database flag according to odx version and odx-Parameters.
        /// </summary>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public void UpdateOptimizeDatabase()
        {
            // Example: an i2s database ends with false. V220 ends with true. V201 ends with the
            // user's optimizeDatabase201. Undefined leaves the flag unchanged.
            if (databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s)
            {
                SetOptimizeDatabase(false);
            }
            else if (odxVersion == PlatformManagement.Automation.OdxVersionType.V220)
            {
                SetOptimizeDatabase(true);
            }
            else if (odxVersion == PlatformManagement.Automation.OdxVersionType.V201)
			{
				SetOptimizeDatabase(optimizeDatabase201);
			}
        }
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only explicit disposal releases the vehicle selection. Setting Valid to false then
            // propagates to the wrappers.
            if (disposing && vehicleSelection != null)
            {
                vehicleSelection.Dispose();
                Valid = false;
            }
        }

        /// <summary>
        /// Called when the odx template has been changed.
        /// </summary>
        /// <param name="selectodxtemplate">The selected odx template.</param>
        protected virtual void OnSelectedOdxTemplateChangedEvent(OdxTemplate selectodxtemplate)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            SelectedOdxTemplateChangedEventHandler handler = SelectedOdxTemplateChangedEvent;
            if (handler != null)
            {
                handler(selectodxtemplate);
            }
        }

        /// <summary>
        /// Checks the comparam specifications of the database files and reports missing or non-ISO comparams.
        /// </summary>
        /// <param name="calledInWizard">if set to <c>true</c> we're called in wizard.</param>
        private void CheckComparamSpecCorrectness(bool calledInWizard)
        {
            try
            {
                // The check only runs when the configuration adapter's CheckComparamSpec setting
                // is nonzero. A new adapter is created on each call.
                if (((ICmnDSConfigurationAdapter)new CmnDSConfigurationAdapter()).CheckComparamSpec != 0)
                {
                    List<ComparamSpecInfos> comparamSpecInfos = DatabaseFilesInternal.DetermineComparamSpecInfos();

                    // Finding no comparam specs where analysis is possible is displayed in the
                    // wizard and only logged otherwise.
                    if (DatabaseFilesInternal.DatabaseAnalysisPossible() && comparamSpecInfos.Count == 0)
                    {
                        if (calledInWizard)
                        {
                            DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_NO_COMPARAMS_FOUND());
                        }
                        else
                        {
                            DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(new IDS_NO_COMPARAMS_FOUND());
                        }
                    }
                    else if (odxVersion != PlatformManagement.Automation.OdxVersionType.V220)
                    {
                        string filesWithFewIsoNames = string.Empty;
                        foreach (ComparamSpecInfos comparamSpecInfo in comparamSpecInfos)
                        {
                            IDS_COMPARAM_SPEC_INFOS infoMessage = new IDS_COMPARAM_SPEC_INFOS(comparamSpecInfo.FileName, comparamSpecInfo.Comparams,
                                comparamSpecInfo.ComparamsWithPduApiIndex, comparamSpecInfo.ComparamsWithIsoNames);
                            DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessageTree(infoMessage);
                            if (comparamSpecInfo.Comparams > 0 &&
                                (double)comparamSpecInfo.ComparamsWithIsoNames / (double)comparamSpecInfo.Comparams * 100d <= 10d)
                            {
                                filesWithFewIsoNames = filesWithFewIsoNames + comparamSpecInfo.FileName + ", ";
                            }
                        }

                        if (!string.IsNullOrEmpty(filesWithFewIsoNames))
                        {
                            // The trailing ", " separator is cut off before the list goes into the
                            // message.
                            IDS_MAJORITY_COMPARAMS_HAVE_NO_ISO_NAMES message = new IDS_MAJORITY_COMPARAMS_HAVE_NO_ISO_NAMES(
                                filesWithFewIsoNames.Substring(0, filesWithFewIsoNames.Length - 2));
                            if (calledInWizard)
                            {
                                DiagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                            }
                            else
                            {
                                DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed, so this check never stops an update.
                UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType?.Name).Error(ex);
            }
        }

        /// <summary>
        /// Determines the odx version of the database files.
        /// </summary>
        private void DetermineOdxVersion()
        {
            // A parseable template version wins. It is assigned to the field directly, so the
            // trackers and the optimization flag are not recomputed here.
            if (selectedOdxTemplate != null && 
                OdxHelper.ODXVersionFromString(selectedOdxTemplate.OdxVersion) != PlatformManagement.Automation.OdxVersionType.Undefined)
            {
                odxVersion = OdxHelper.ODXVersionFromString(selectedOdxTemplate.OdxVersion);
            }
            else if (AutomaticOdxVersionDetectionEnabled && HasDatabaseChanged)
            {
                if (!databaseFiles.DetermineOdxVersion())
                {
                    ShowOdxVersionUndefinedMessageAndException();
                }
            }
            else if (OdxVersion == PlatformManagement.Automation.OdxVersionType.Undefined)
            {
                ShowOdxVersionUndefinedMessageAndException();
            }
        }

        /// <summary>
        /// Writes database information to the device.
        /// </summary>
        /// <param name="updateViAndLl">if set to <c>true</c> will update Variant Index and VehicleSelection.</param>
        private void SetDatabaseInfoToDevice(bool updateViAndLl)
        {
            // Taken before the write, because the write clears projectDeselected and
            // databaseNameChanged, which changes HasDatabaseChanged.
            bool selectVehicleAfterDbChange = HasDatabaseChanged;
            try
            {
                // Every setting is stored under the committed name before the database information
                // itself is written.
                DeviceConfiguration.SetOptimizeDatabase(databaseName, optimizeDatabase);
                DeviceConfiguration.SetOptimizeDatabase201(databaseName, optimizeDatabase201);
                DeviceConfiguration.SetOdxVersion(databaseName, OdxVersion);
                DeviceConfiguration.SetOdxTemplate(databaseName, selectedOdxTemplate);
				DeviceConfiguration.SetAutomaticOdxVersionDetection(databaseName, AutomaticOdxVersionDetectionEnabled);
				// The first argument is true when files, project, name, optimization or version
				// changed. The second argument comes from the tracker's DatabaseFilesChanged.
				DeviceConfiguration.SetDatabaseInfoToDevice(
						databaseFiles.Dirty || projectDeselected || databaseNameChanged
                            || DeviceConfiguration.GeneralFlagTracker.OptimizeDatabaseTracker.FlagChanged
                            || DeviceConfiguration.GeneralFlagTracker.OdxVersionTracker.FlagChanged,
                        DeviceConfiguration.GeneralFlagTracker.DatabaseFilesChanged, databaseName, updateViAndLl);
                // Cleared only after a successful write, so a failure keeps the next write a full
                // one.
                projectDeselected = false;

            }
            catch (Exception)
            {
                // On failure, the vehicle and logical link selections are reset if a change was
                // pending, and the exception is rethrown.
                if (selectVehicleAfterDbChange)
                {
                    vehicleSelection.SelectedVehicle?.LogicalLinkSelection.ResetValues();
                    vehicleSelection.ResetValues();
                }
                throw;
            }

            databaseFiles.SyncItemsAfterWriteToDevice(false);

            databaseNameChanged = false;
            // After a change, the vehicle selection is read back from the device, and logical
            // links are refreshed when requested. Only then is the database switch considered
            // done.
            if (selectVehicleAfterDbChange)
            {
                vehicleSelection.GetValuesFromDevice();
                if (updateViAndLl)
                {
                    VehicleSelection.SelectedVehicle.LogicalLinkSelection.UpdateValues();
                }
                activeDatabaseChanged = false;
            }

			// Without a variant index refresh, the registry entry is reloaded from the device.
			if (!updateViAndLl)
			{
				DatabasesManagement.DiagnosticsDatabases.Item(databaseName).GetDatabaseInfo();
			}
        }

        /// <summary>
        /// Shows the odx version undefined message and exception.
        /// </summary>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        private void ShowOdxVersionUndefinedMessageAndException()
        {
            BaseMessage message;
            // i2s databases get their own wording. The text of the logged message tree becomes the
            // exception message, and the method always throws.
            if (DatabaseFilesInternal.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s)
            {
                message = new IDS_ODX_VERSION_IS_UNDEFINED_I2S();
            }
            else
            {
                message = new IDS_ODX_VERSION_IS_UNDEFINED();
            }

            throw new COMException(DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessageTree(message).Text);
        }

        /// <summary>
        /// Tries to transform the database.
        /// </summary>
        /// <param name="databasePath">The database path.</param>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        private bool TryToOptimizeDatabase(string databasePath)
        {
            // The shared tracker decides whether a transformation is needed.
            if (DeviceConfiguration.GeneralFlagTracker.IsDatabaseOptimizationNecessary)
            {
                if (AutomationFlag.IsAutomated)
                {
                    TransformatorAdapter transformatorAdapter = new TransformatorAdapter(DiagnosticsMessageHandler.MessagesHandlerWrapper);
                    // In automation the transformator runs without dialogs. On failure its output
                    // is logged, the transformation is marked failed and the binary folder is
                    // removed.
                    if (!transformatorAdapter.StartTransformatorWithoutEvenets(databasePath, OdxVersion))
                    {
                        IDS_TRANSFORMATION_NOT_SUCCESSFUL message = new IDS_TRANSFORMATION_NOT_SUCCESSFUL("\n" + transformatorAdapter.OutputText);
                        DiagnosticsMessageHandler.MessagesHandlerWrapper.LogMessage(message);
                        TransformationSuccessful = false;
                        TransformatorAdapter.RemoveBinaryFolder(DeviceConfiguration, DiagnosticsMessageHandler.MessagesHandlerWrapper);
                    }
                    else
                    {
                        TransformationSuccessful = true;
                    }
                }
                else
                {
                    // Interactively, a modal dialog runs the transformation and reports whether it
                    // succeeded.
                    GenerateBinaryDialog generateBinaryDialog = new GenerateBinaryDialog(DiagnosticsMessageHandler.MessagesHandlerWrapper, OdxVersion, databasePath);
                    generateBinaryDialog.ShowDialog();
                    TransformationSuccessful = generateBinaryDialog.TransformationSuccessful;
                }

                if (TransformationSuccessful)
                {
                    // After success, the transformator version is recorded: the V201 resource for
                    // V201 and the V220 resource otherwise.
                    DeviceConfiguration.SetTransformatorVersion(databaseName, OdxVersion == PlatformManagement.Automation.OdxVersionType.V201 ?
                        DiagDeviceExtension2Resources.TRANSFORMATOR_2_0_1_VERSION :
                        DiagDeviceExtension2Resources.TRANSFORMATOR_2_2_0_VERSION);
                }
            }
            else
            {
                //Check whether there are any file name changes and update the files in the BIN folder if necessary.
                if (OptimizeDatabase && databaseFiles.Dirty)
                {
                    string databasePathInternal;
                    if (GenerateDbProjectFolder(out databasePathInternal, true))
                    {
                        return true;
                    }
                    return false;
                }

                if (!OptimizeDatabase)
                {
                    // Without optimization, the failed state is cleared so HasDatabaseChanged
                    // ignores it.
                    TransformationSuccessful = false;
                }
            }

            // False only when optimization is on and the transformation did not succeed. Example:
            // with optimization off, the result is always true.
            if (OptimizeDatabase && !TransformationSuccessful)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the data base.
        /// </summary>
        /// <param name="executedInWizard">if set to <c>true</c> [executed in wizard].</param>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Complexity is intended.")]
        private void UpdateDatabaseFilesAndOdxVersion(bool executedInWizard)
        {
            string databasePath;
            // An impossible optimization is rejected before any rename or file operation.
            if (OptimizeDatabase && !IsDatabaseInModeToOptimize)
            {
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_TRANSFORMATION_NOT_ALLOWED);
            }

            // The rename is applied on the device and then committed. databaseNameChanged stays
            // true until GenerateDbProjectFolder clears it, so the folder is generated under the
            // new name.
            if (DatabaseNameChanged && newDatabaseName != null)
            {
                DeviceConfiguration.RenameDatabase(databaseName, newDatabaseName);
                databaseName = newDatabaseName;
            }

            // A failed folder generation, already reported there, marks the transformation failed,
            // cancels the command and throws.
            if (!GenerateDbProjectFolder(out databasePath, false))
            {
                TransformationSuccessful = false;
                CancelFileOperation(executedInWizard);
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_COPY_FILES_NOT_SUCCESSFUL);
            }

            try
            {
                // Version errors get the same cleanup and are rethrown. The version must be known
                // before the comparam check and the transformation use it.
                DetermineOdxVersion();
            }
            catch (Exception)
            {
                TransformationSuccessful = false;
                CancelFileOperation(executedInWizard);
                throw;
            }

            // The comparam messages are grouped under one message context, which ends when the
            // using block disposes it.
            using (var ignored = DiagnosticsMessageHandler.MessagesHandlerWrapper.CreateContext(new IDS_CHECK_COMPARAM_CORRECTNESS()))
            {
                CheckComparamSpecCorrectness(executedInWizard);
            }

            // i2s databases are not transformed. Only the transformator version is recorded, V201
            // or otherwise V220.
            if (databaseFiles.DatabaseType == PmECUDiagnostics2DatabaseFilesInternal.ODXDatabaseType.i2s)
            {
                DeviceConfiguration.SetTransformatorVersion(databaseName, OdxVersion == PlatformManagement.Automation.OdxVersionType.V201 ?
                        DiagDeviceExtension2Resources.TRANSFORMATOR_2_0_1_VERSION :
                        DiagDeviceExtension2Resources.TRANSFORMATOR_2_2_0_VERSION);
            }
            else if (TryToOptimizeDatabase(databasePath) == false)
            {
                // A failed transformation cancels the command, restoring backups in wizard mode,
                // and throws.
                CancelFileOperation(executedInWizard);
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_TRANSFORMATION_NOT_SUCCESSFUL);
            }
            // Reached only when every step succeeded. The wizard flag is passed on to the file
            // synchronization.
            databaseFiles.SyncItemsAfterWriteToDevice(executedInWizard);
        }
        #endregion
    }
}
