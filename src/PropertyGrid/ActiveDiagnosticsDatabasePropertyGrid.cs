/*
 * Presents a diagnostics database to the platform's property grid as one expandable object whose
 * properties all read straight from the wrapped database on every access. The ODX detection, ODX
 * version, optimization and update setters route their work through Change. Change runs the write
 * and gives any exception to the database's WizardPagesHelper to show, so an error never leaves
 * the setter. Name4GUI assigns directly, so its exceptions reach the caller.
 * DeviceConfigurationPossible combines the device state and the UI helper into one flag, is hidden
 * from the grid, and is the name given in the DependencyInvokeBinding of each editable property.
 * DatabaseFiles builds a new files wrapper on each read, passing the database's files, its
 * WizardPagesHelper and the device state.
 */
using System;
using System.ComponentModel;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The active diagnostics database as the platform's property grid shows it: name, files, ODX version,
    /// optimization and template, and the update of the database.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    public class ActiveDiagnosticsDatabasePropertyGrid
    {
        /// <summary>
        /// Source of every shown value and of the WizardPagesHelper that Change uses to report
        /// errors.
        /// </summary>
        private readonly PmECUDiagnostics2Database database;
        /// <summary>
        /// Queried by DeviceConfigurationPossible and handed to each new DatabaseFiles wrapper.
        /// </summary>
        private readonly IDeviceStateAccess deviceStateAccess;
        /// <summary>
        /// Read only for PropertyGridOpenedInWizardPage, which blocks configuration while the grid
        /// sits inside a wizard page.
        /// </summary>
        private readonly IuiHelper uiHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDiagnosticsDatabasePropertyGrid"/> class.
        /// </summary>
        /// <param name="database">The active database.</param>
        /// <param name="uiHelper">The state of the user interface.</param>
        /// <param name="deviceStateAccess">The state of the device.</param>
        public ActiveDiagnosticsDatabasePropertyGrid(PmECUDiagnostics2Database database, IuiHelper uiHelper, IDeviceStateAccess deviceStateAccess)
        {
            // Nothing is checked for null here; a null reference shows up later as an exception on
            // first use, except in DeviceConfigurationPossible, which turns it into false.
            this.database = database;
            this.uiHelper = uiHelper;
            this.deviceStateAccess = deviceStateAccess;
        }

        /// <summary>
        /// Gets or sets whether the ODX version is detected automatically.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_AUTOMATIC_ODX_VERSION_DETECTION_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_AUTOMATIC_ODX_VERSION_DETECTION_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(67)]
        public bool AutomaticOdxVersionDetection
        {
            get => this.database.AutomaticOdxVersionDetectionEnabled;
            // A failed write is shown under the label "AutomaticOdxVersionDetection" and not
            // rethrown, so the grid keeps showing whatever the database still holds.
            set => this.Change(() => this.database.AutomaticOdxVersionDetectionEnabled = value, "AutomaticOdxVersionDetection");
        }

        /// <summary>
        /// Gets the files of the database.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_FILES_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_FILES_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(60)]
        [HelpID(50409484)]
        public PmECUDiagnostics2DatabaseConfigurationFiles DatabaseFiles =>
            new PmECUDiagnostics2DatabaseConfigurationFiles(this.database.DatabaseFilesInternal, this.database.WizardPagesHelper, this.deviceStateAccess);

        /// <summary>
        /// Gets whether the database can be changed now.
        /// </summary>
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // All three checks must pass, and && stops at the first false one; for
                    // example, a configurable, disconnected and idle device still gives false when
                    // the grid is opened in a wizard page.
                    return this.deviceStateAccess.IsDeviceConfigurable(false) && this.deviceStateAccess.IsDisconnectedAndPrimitivesIdle
                        && !this.uiHelper.PropertyGridOpenedInWizardPage;
                }
                catch (Exception)
                {
                    // Any exception from the state queries counts as "not configurable" instead of
                    // reaching the grid.
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_NAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_NAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(50)]
        [HelpID(50458625)]
        public string Name4GUI
        {
            get => this.database.Name4GUI;
            // Unlike the other setters this does not go through Change, so an exception from the
            // database propagates to the grid.
            set => this.database.Name4GUI = value;
        }

        /// <summary>
        /// Gets or sets the ODX version of the database.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_ODX_VERSION_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_ODX_VERSION_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(66)]
        [HelpID(50458688)]
        public OdxVersionType OdxVersion
        {
            get => this.database.OdxVersion;
            // Same error path as the other Change-based setters, labelled "OdxVersion".
            set => this.Change(() => this.database.OdxVersion = value, "OdxVersion");
        }

        /// <summary>
        /// Gets or sets whether the database is optimized (binary database).
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_OPT_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_OPT_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(65)]
        [HelpID(50458627)]
        public bool OptimizeDatabase
        {
            get => this.database.OptimizeDatabaseEnabled;
            set => this.Change(() => this.database.OptimizeDatabaseEnabled = value, "OptimizeDatabase");
        }

        /// <summary>
        /// Gets the name of the ODX template the database was made from, or an empty string.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_SELECTED_ODX_TEMPLATE_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_SELECTED_ODX_TEMPLATE_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(68)]
        public string SelectedOdxTemplate => this.database.SelectedOdxTemplate?.Name ?? string.Empty;

        /// <summary>
        /// Gets true; setting it updates the database from its files.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_DIAG_DATABASE_UPDATE_FILES_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_DIAG_DATABASE_UPDATE_FILES_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [ActionButton(@"PROPERTY_DIAG_DATABASE_UPDATE_FILES_BUTTON_TEXT", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(70)]
        public bool UpdateFiles4GUI
        {
            // The getter is a constant and the setter ignores value, so any write, true or false,
            // runs database.Update(); a failure is shown under "DiagnosticsDatabase.Update".
            get => true;
            set => this.Change(() => this.database.Update(), "DiagnosticsDatabase.Update");
        }

        public override string ToString()
        {
            // Shows the same Name4GUI value as the Name4GUI property, so the object's own text
            // follows a rename.
            return this.database.Name4GUI;
        }

        /// <summary>
        /// functionName serves only as the label passed to ShowExceptionMessage; every exception
        /// type is caught, and none is rethrown.
        /// </summary>
        private void Change(Action change, string functionName)
        {
            try
            {
                change();
            }
            catch (Exception e)
            {
                this.database.WizardPagesHelper.ShowExceptionMessage(e, functionName);
            }
        }
    }
}
