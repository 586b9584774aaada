using System;
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The logical link selection as the platform's property grid shows it: the editors of the logical links, their
    /// comparams and connection checks, the active logical links and the update of the selection.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    public class LogicalLinkSelectionPropertyGrid
    {
        private readonly IDeviceStateAccess deviceStateAccess;
        /// <summary>
        /// LogicalLinks, Comparams and ConnectionCheck all return this one selection. Only their
        /// editors differ, and each editor works on the same object.
        /// </summary>
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
        private readonly IuiHelper uiHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalLinkSelectionPropertyGrid"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The logical link selection of the selected vehicle.</param>
        /// <param name="uiHelper">The state of the user interface.</param>
        /// <param name="deviceStateAccess">The state of the device.</param>
        /// <param name="displayDefaultsChanged">Tells when display names change (the grid reads them anew each time).</param>
        public LogicalLinkSelectionPropertyGrid(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection, IuiHelper uiHelper,
            IDeviceStateAccess deviceStateAccess, IDisplayDefaultsChanged displayDefaultsChanged)
        {
            this.logicalLinkSelection = logicalLinkSelection;
            this.uiHelper = uiHelper;
            this.deviceStateAccess = deviceStateAccess;
            // Made once, so the grid always expands the same list object, which itself reads the
            // selection live.
            this.ActiveLogicalLinksList = new ActiveLogicalLinksList(logicalLinkSelection);
        }

        /// <summary>
        /// Gets the active (selected) logical links.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizableDisplayName(@"PROPERTY_ACTIVE_LOGICAL_LINKS_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_ACTIVE_LOGICAL_LINKS_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(50)]
        public ActiveLogicalLinksList ActiveLogicalLinksList { get; }

        /// <summary>
        /// Gets the selection, whose comparams the editor edits.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [Editor(typeof(ComparamsUITypeEditor), typeof(UITypeEditor))]
        [LocalizableDisplayName(@"PROPERTY_ACTIVE_LOGICAL_LINK_COMPARAM_SETTINGS_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_ACTIVE_LOGICAL_LINK_COMPARAM_SETTINGS_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(30)]
        public PmECUDiagnostics2LogicalLinkSelection Comparams => this.logicalLinkSelection;

        /// <summary>
        /// Gets the selection, whose connection checks the editor edits.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [Editor(typeof(ConnectionCheckUITypeEditor), typeof(UITypeEditor))]
        [LocalizableDisplayName(@"PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(40)]
        public PmECUDiagnostics2LogicalLinkSelection ConnectionCheck => this.logicalLinkSelection;

        /// <summary>
        /// Gets or sets whether a variable description is created for the selected logical links.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_CREATE_VARDESC_DISPALY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_CREATE_VARDESC_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(20)]
        public bool CreateVariableDescription
        {
            get => this.logicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks;
            set
            {
                try
                {
                    // If the helper says no, neither the value nor the update flag changes.
                    // Because the getter reads the selection, the grid goes on showing the old
                    // value.
                    if (this.logicalLinkSelection.WizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                    {
                        // The new value is stored before UpdateLogicalLinks4GUI is set, in the
                        // same order Update4GUI relies on when the button is pressed.
                        this.logicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks = value;
                        this.logicalLinkSelection.UpdateLogicalLinks4GUI = true;
                    }
                }
                catch (Exception e)
                {
                    // The exception is shown to the user and does not reach the grid. The string
                    // names the property that failed.
                    this.logicalLinkSelection.WizardPagesHelper.ShowExceptionMessage(e, "LogicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks");
                }
            }
        }

        /// <summary>
        /// Gets whether the selection can be changed now.
        /// </summary>
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // All three must hold: the device is configurable, it is disconnected with
                    // idle primitives, and the grid is not in a wizard page. Properties bound by
                    // DependencyInvokeBinding can be edited only while this is true.
                    return this.deviceStateAccess.IsDeviceConfigurable(false) && this.deviceStateAccess.IsDisconnectedAndPrimitivesIdle
                        && !this.uiHelper.PropertyGridOpenedInWizardPage;
                }
                catch (Exception)
                {
                    // A failed state query counts as "not configurable". The bound properties are
                    // then locked instead of the getter throwing while the grid reads it.
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets the selection, whose logical links the editor edits.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [Editor(typeof(LogicalLinkSelectionUITypeEditor), typeof(UITypeEditor))]
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_LOGICAL_LINKS_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(10)]
        public PmECUDiagnostics2LogicalLinkSelection LogicalLinks => this.logicalLinkSelection;

        /// <summary>
        /// Gets true; setting it updates the selection at the device.
        /// </summary>
        [DependencyInvokeBinding(@"DeviceConfigurationPossible", true)]
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_UPDATE_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_UPDATE_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [ActionButton(@"PROPERTY_LOGICAL_LINK_SELECTION_UPDATE_BUTTON_TEXT", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(60)]
        public bool Update4GUI
        {
            // Always true. The getter only gives the action button a value to show.
            get => true;
            // The value is passed on as given, so a false would clear the flag rather than start
            // an update.
            set => this.logicalLinkSelection.UpdateLogicalLinks4GUI = value;
        }

        public override string ToString()
        {
            // The collapsed row shows the comma-joined names of the active links, or an empty
            // string when there are none.
            return this.ActiveLogicalLinksList.ToString();
        }
    }
}
