using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.HelpAccess;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.Common.Wizard;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.VariableDescriptionConfiguration;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
    /// <summary>
    /// Wizard page "logical links": the logical links of the selected vehicle as a tree, where the user selects the
    /// links and sets their protocol, physical connection and interface, identifies variants and configures the
    /// variable description. The selection is committed when the wizard leaves the page forwards; the wizard's finish
    /// and cancel end the configuration transaction of the device.
    /// </summary>
    public class LogicalLinkSelectionControl : UserControl, IWizardPane, IWizardPaneFlowControl, IWizardInhibitNextPage,
        IWizardCaptionStringProvider, IHelpIDSupporter
    {
        private readonly CheckBoxEx createVarDescCheckBox;
        private readonly IDeviceConfigurationAccess deviceConfigurationAccess;
        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly CheckBox hideCheckBox;
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
        private readonly DataGridTreeView logicalLinksTreeView;
        private readonly DataGridTreeViewColumn nameColumn;
        private readonly DataGridViewCheckBoxColumn selectedColumn;
        private readonly ProtocolComboboxColumn protocolColumn;
        private readonly PhysicalConnectionComboBoxColumn physicalConnectionColumn;
        private readonly DisableButtonColumn configureColumn;
        private readonly VariantIdentificationColumn variantIdentificationColumn;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;
        private bool filling;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalLinkSelectionControl"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The logical link selection of the selected vehicle.</param>
        /// <param name="wizardPagesHelper">The helper of the wizard pages.</param>
        /// <param name="deviceConfigurationAccess">The configuration access of the device.</param>
        /// <param name="uiHelper">The state of the user interface.</param>
        /// <param name="databasesManagement">The databases of the device.</param>
        /// <param name="errorHandler">Shows the messages and device errors of the page.</param>
        /// <param name="deviceStateAccess">The state of the device.</param>
        public LogicalLinkSelectionControl(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection, DiagnosticsWizardPagesHelper wizardPagesHelper,
            IDeviceConfigurationAccess deviceConfigurationAccess, IuiHelper uiHelper, IDatabasesManagement databasesManagement,
            IErrorHandler errorHandler, IDeviceStateAccess deviceStateAccess)
        {
            this.logicalLinkSelection = logicalLinkSelection;
            this.wizardPagesHelper = wizardPagesHelper;
            this.deviceConfigurationAccess = deviceConfigurationAccess;
            this.deviceStateAccess = deviceStateAccess;
            this.DiagnosticsMessageHandler = errorHandler;

            this.nameColumn = new DataGridTreeViewColumn { HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_NAME_COLUM_TITLE, ReadOnly = true, Width = 220 };
            this.selectedColumn = new DataGridViewCheckBoxColumn { HeaderText = DiagDeviceExtension2Resources.PROPERTY_LOGICAL_LINK_SELECTION_IS_SELECTED_DISPLAY_NAME, Width = 60 };
            this.protocolColumn = new ProtocolComboboxColumn { HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PROTOCOL_COLUMN_TITLE, Width = 130 };
            this.physicalConnectionColumn = new PhysicalConnectionComboBoxColumn { HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PHYSICAL_COLUMN_TITLE, Width = 130 };
            this.configureColumn = new DisableButtonColumn { HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_CONFIGURE_COLUMN_TITLE, Width = 90 };
            this.variantIdentificationColumn = new VariantIdentificationColumn { HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_VEHICLE_IDENTIFICATION_COLUMN_HEADER, Width = 90 };
            InitEnumColumn(this.protocolColumn, typeof(ECUDiagnosticsProtocol), ECUDiagnostics2EnumExtender.GetAllowedProtocols());
            InitEnumColumn(this.physicalConnectionColumn, typeof(ECUDiagnosticsPhysicalConnection), ECUDiagnostics2EnumExtender.GetAllowedPhysicalConnections());

            this.logicalLinksTreeView = new DataGridTreeView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.CellSelect,
                MultiSelect = false,
                BackgroundColor = SystemColors.Window,
                EditMode = DataGridViewEditMode.EditOnEnter,
            };
            this.logicalLinksTreeView.Columns.AddRange(this.nameColumn, this.selectedColumn, this.protocolColumn, this.physicalConnectionColumn,
                this.configureColumn, this.variantIdentificationColumn);
            foreach (DataGridViewColumn column in this.logicalLinksTreeView.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            this.logicalLinksTreeView.CurrentCellDirtyStateChanged += this.OnCurrentCellDirtyStateChanged;
            this.logicalLinksTreeView.CellValueChanged += this.OnCellValueChanged;
            this.logicalLinksTreeView.CellContentClick += this.OnCellContentClick;
            this.logicalLinksTreeView.DataError += (sender, e) => e.ThrowException = false;
            this.logicalLinksTreeView.NodeExpandedChanged += (sender, e) =>
            {
                if (!this.filling)
                {
                    this.LinkOfRow(e.Node).LogicalLinkCollapsed = !e.Node.IsExpanded;
                }
            };

            var contextMenu = new ContextMenuStrip();
            contextMenu.Items.Add(DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_CONTEXT_MENU_EXPAND_ALL, null, (s, e) => this.ExpandNodes(DiagnosticsWizardPagesHelper.TreeCollapseSetting.EXPANDALL));
            contextMenu.Items.Add(DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_CONTEXT_MENU_EXPAND_SELECTED, null, (s, e) => this.ExpandNodes(DiagnosticsWizardPagesHelper.TreeCollapseSetting.EXPAND_SELECTED));
            contextMenu.Items.Add(DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_CONTEXT_MENU_COLLAPSE_ALL, null, (s, e) => this.ExpandNodes(DiagnosticsWizardPagesHelper.TreeCollapseSetting.COLLAPSE_ALL));
            this.logicalLinksTreeView.ContextMenuStrip = contextMenu;

            this.createVarDescCheckBox = new CheckBoxEx { Text = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CREATE_VARDESC_CHECKBOX_TEXT, AutoSize = true };
            this.createVarDescCheckBox.BeforeCheck += (sender, e) => e.Cancel = !this.wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded();
            this.createVarDescCheckBox.CheckedChanged += this.OnCreateVarDescCheckedChanged;
            this.hideCheckBox = new CheckBox { Text = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_HIDE_CHECKBOX_TEXT, AutoSize = true };
            this.hideCheckBox.CheckedChanged += this.OnHideCheckedChanged;
            var varDescConfigButton = new Button { Text = DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_BUTTON, AutoSize = true };
            varDescConfigButton.Click += (sender, e) => this.ConfigureVariableDescription();

            var optionsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            optionsPanel.Controls.AddRange(new Control[] { this.createVarDescCheckBox, this.hideCheckBox, varDescConfigButton });
            this.Controls.Add(this.logicalLinksTreeView);
            this.Controls.Add(optionsPanel);
        }

        /// <summary>
        /// Occurs when the selection of the logical links changed.
        /// </summary>
        public event EventHandler PaneConfigurationChanged;

        /// <summary>
        /// Gets the caption of the page.
        /// </summary>
        public string CaptionString => this.wizardPagesHelper.StartedInUiTypeEditor
            ? DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_TITLE
            : DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_TITLE_WIZARD_PAGE;

        /// <summary>
        /// Gets the handler of the messages and device errors of the page.
        /// </summary>
        public IErrorHandler DiagnosticsMessageHandler { get; }

        /// <summary>
        /// Gets the help topic of the page.
        /// </summary>
        public int HelpID => 11180;

        /// <summary>
        /// Checks the selection and, in the wizard, sets the selected logical links at the device.
        /// </summary>
        public bool IsSwitchToNextPageAllowed
        {
            get
            {
                this.logicalLinksTreeView.EndEdit();
                try
                {
                    bool linkSelected = false;
                    foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinkSelection.LogicalLinks)
                    {
                        if (logicalLink.IsSelected)
                        {
                            linkSelected = true;
                            this.logicalLinkSelection.IsProtocolPhysicalConnectionCombinationAllowed(logicalLink, true);
                        }
                    }

                    if (!linkSelected)
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_ONE_LOGICAL_LINK_NEEDS_TO_BE_SELECTED);
                    }
                }
                catch (COMException e)
                {
                    this.wizardPagesHelper.ShowExceptionMessage(e, "LogicalLinkSelection");
                    return false;
                }

                return this.wizardPagesHelper.StartedInUiTypeEditor || this.logicalLinkSelection.SetLogicalLinksFromWizard();
            }
        }

        /// <summary>
        /// Gets whether a logical link is selected.
        /// </summary>
        public bool PaneConfigurationComplete
        {
            get
            {
                foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinkSelection.LogicalLinks)
                {
                    if (logicalLink.IsSelected)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Shows the logical links and options of the selected vehicle.
        /// </summary>
        public void PaneEntered()
        {
            this.wizardPagesHelper.ActiveWizardPageID = this.HelpID;
            this.filling = true;
            try
            {
                this.createVarDescCheckBox.Checked = this.logicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks;
                this.hideCheckBox.Checked = this.logicalLinkSelection.HideFunctionalGroup;
            }
            finally
            {
                this.filling = false;
            }

            this.FillTree();
            this.logicalLinksTreeView.Enabled = this.deviceStateAccess.IsDisconnectedAndPrimitivesIdle;
        }

        /// <summary>
        /// Is called after the page was left.
        /// </summary>
        public void PaneLeft()
        {
            this.wizardPagesHelper.ActiveWizardPageID = 0;
        }

        /// <summary>
        /// Rolls the configuration of the device back to before the wizard (not when the page is shown by the property grid's editor, which does that itself).
        /// </summary>
        public void WizardCanceled()
        {
            if (this.wizardPagesHelper.StartedInUiTypeEditor)
            {
                return;
            }

            try
            {
                this.wizardPagesHelper.cancelConfiguration();
                this.logicalLinkSelection.UpdateValues();
            }
            catch (COMException e)
            {
                this.DiagnosticsMessageHandler.HandleCOMException(e, "CancelConfiguration");
            }
        }

        /// <summary>
        /// Finishes the configuration of the device (not when the page is shown by the property grid's editor, which does that itself).
        /// </summary>
        public void WizardFinished()
        {
            if (this.wizardPagesHelper.StartedInUiTypeEditor)
            {
                return;
            }

            try
            {
                this.wizardPagesHelper.FinishConfiguration(this.wizardPagesHelper.LogicalLinkRelevantChange
                    || this.deviceConfigurationAccess.GeneralFlagTracker.DatabaseVarDescModification);
            }
            catch (COMException e)
            {
                this.DiagnosticsMessageHandler.HandleCOMException(e, "FinishConfiguration");
            }
        }

        private static void InitEnumColumn<T>(DataGridViewComboBoxColumn column, Type enumType, IEnumerable<T> values)
            where T : Enum
        {
            column.DisplayMember = LocalizedEnumWrapper.DisplayMember;
            column.ValueMember = LocalizedEnumWrapper.ValueMember;
            column.ValueType = enumType;
            foreach (var value in values)
            {
                AddEnumItem(column, value);
            }
        }

        private static void AddEnumItem(DataGridViewComboBoxColumn column, Enum value)
        {
            var item = new LocalizedEnumWrapper(value, ECUDiagnostics2EnumExtender.GetDisplayName(value));
            if (!column.Items.Contains(item))
            {
                column.Items.Add(item);
            }
        }

        private void ConfigureInterface(PmECUDiagnostics2LogicalLink logicalLink)
        {
            using (var dialog = new Form { Text = DiagDeviceExtension2Resources.PROPERTY_LOGICAL_LINK_SELECTION_INTERFACE_SELECTION_DISPLAY_NAME + " - " + logicalLink.DisplayName })
            {
                var okButton = new Button { Text = DiagDeviceExtension2Resources.DIAGDIALOG_OK_BUTTON, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = logicalLink.InterfaceSelection });
                dialog.Controls.Add(okButton);
                dialog.AcceptButton = okButton;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ShowDialog(this);
            }

            this.wizardPagesHelper.ConfigurationChanged = true;
        }

        private void ConfigureVariableDescription()
        {
            using (var dialog = new VariableDescriptionConfigurationControl(this.deviceConfigurationAccess,
                (PmECUDiagnostics2VariableDescriptionConfiguration)this.logicalLinkSelection.VariableDescriptionConfiguration,
                this.wizardPagesHelper, this.DiagnosticsMessageHandler))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.wizardPagesHelper.ConfigurationChanged = true;
                }
            }
        }

        private void ExpandNodes(DiagnosticsWizardPagesHelper.TreeCollapseSetting setting)
        {
            foreach (DataGridViewRow row in this.logicalLinksTreeView.Rows)
            {
                var node = (DataGridTreeViewNode)row;
                if (!node.HasChildren || setting == DiagnosticsWizardPagesHelper.TreeCollapseSetting.NONE)
                {
                    continue;
                }

                bool expand = setting == DiagnosticsWizardPagesHelper.TreeCollapseSetting.EXPANDALL;
                if (setting == DiagnosticsWizardPagesHelper.TreeCollapseSetting.EXPAND_SELECTED)
                {
                    expand = this.HasSelectedDescendant(node);
                }

                if (expand)
                {
                    node.Expand();
                }
                else
                {
                    node.Collapse();
                }
            }
        }

        private void FillTree()
        {
            this.filling = true;
            try
            {
                this.logicalLinksTreeView.Nodes.Clear();
                this.variantIdentificationColumn.LogicalLinks = this.logicalLinkSelection.LogicalLinks;
                this.AddNodes(this.logicalLinksTreeView.Nodes, null);
                foreach (DataGridViewRow row in this.logicalLinksTreeView.Rows)
                {
                    var node = (DataGridTreeViewNode)row;
                    if (node.HasChildren && !this.LinkOfRow(node).LogicalLinkCollapsed)
                    {
                        node.Expand();
                    }
                }
            }
            finally
            {
                this.filling = false;
            }

            this.UpdateRows();
        }

        private void AddNodes(DataGridTreeViewNodeCollection nodes, PmECUDiagnostics2LogicalLink parent)
        {
            foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinkSelection.LogicalLinks)
            {
                if (this.IsHidden(logicalLink) || !ReferenceEquals(this.ShownParent(logicalLink), parent))
                {
                    continue;
                }

                var node = nodes.Add(logicalLink.DisplayName, logicalLink.IsSelected, logicalLink.Protocol, logicalLink.PhysicalConnection,
                    DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_CONFIGURE_BTN, null);
                node.Tag = logicalLink.ShortName;
                node.Image = ECUDiagnostics2EnumExtender.GetImage(logicalLink.Type);
                this.AddNodes(node.Nodes, logicalLink);
            }
        }

        private bool HasSelectedDescendant(DataGridTreeViewNode node)
        {
            foreach (var child in node.Nodes)
            {
                if (this.LinkOfRow(child).IsSelected || this.HasSelectedDescendant(child))
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsHidden(PmECUDiagnostics2LogicalLink logicalLink)
        {
            return this.logicalLinkSelection.HideFunctionalGroup
                && (logicalLink.Type == ECUDiagnosticsLogicalLinkType.ProtocolLogicalLink || logicalLink.Type == ECUDiagnosticsLogicalLinkType.FunctionalGroupLogicalLink);
        }

        private PmECUDiagnostics2LogicalLink ShownParent(PmECUDiagnostics2LogicalLink logicalLink)
        {
            var parent = logicalLink.Parent;
            while (parent != null && this.IsHidden(parent))
            {
                parent = parent.Parent;
            }

            return parent;
        }

        private PmECUDiagnostics2LogicalLink LinkOfRow(DataGridViewRow row)
        {
            return this.logicalLinkSelection.LogicalLinks.Item((string)row.Tag);
        }

        private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            var row = this.logicalLinksTreeView.Rows[e.RowIndex];
            var logicalLink = this.LinkOfRow(row);
            if (e.ColumnIndex == this.configureColumn.Index && ((DisableButtonCell)row.Cells[e.ColumnIndex]).Enabled)
            {
                this.ConfigureInterface(logicalLink);
            }
            else if (e.ColumnIndex == this.variantIdentificationColumn.Index && logicalLink.VariantIdentificationPossible)
            {
                if (VariantIdentificationDialog.ShowIdentifyVariantDialog(logicalLink))
                {
                    this.wizardPagesHelper.ConfigurationChanged = true;
                    this.UpdateRows();
                }
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (this.filling || e.RowIndex < 0)
            {
                return;
            }

            var row = this.logicalLinksTreeView.Rows[e.RowIndex];
            var logicalLink = this.LinkOfRow(row);
            var value = row.Cells[e.ColumnIndex].Value;
            var before = LinkState.Of(logicalLink);
            try
            {
                if (!this.wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                {
                    this.UpdateRows();
                    return;
                }

                if (e.ColumnIndex == this.selectedColumn.Index)
                {
                    if ((bool)value)
                    {
                        logicalLink.Select();
                    }
                    else
                    {
                        logicalLink.Deselect();
                    }
                }
                else if (e.ColumnIndex == this.protocolColumn.Index)
                {
                    var protocol = (ECUDiagnosticsProtocol)value;
                    logicalLink.Protocol = protocol;
                    if (!ECUDiagnostics2EnumExtender.GetAvailablePhysicalConnections(protocol).Contains(logicalLink.PhysicalConnection))
                    {
                        logicalLink.PhysicalConnection = ECUDiagnostics2EnumExtender.GetDefaultPhysicalConnection(protocol);
                    }
                }
                else if (e.ColumnIndex == this.physicalConnectionColumn.Index)
                {
                    logicalLink.PhysicalConnection = (ECUDiagnosticsPhysicalConnection)value;
                }
                else
                {
                    return;
                }

                this.wizardPagesHelper.ConfigurationChanged = true;
                this.wizardPagesHelper.LogicalLinkRelevantChange = true;
                this.ResolvePhysicalConnectionConflict(row, before);
            }
            catch (Exception exception)
            {
                this.wizardPagesHelper.ShowExceptionMessage(exception, "LogicalLink");
            }

            this.UpdateRows();
        }

        private void OnCreateVarDescCheckedChanged(object sender, EventArgs e)
        {
            if (this.filling)
            {
                return;
            }

            try
            {
                this.logicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks = this.createVarDescCheckBox.Checked;
                this.wizardPagesHelper.ConfigurationChanged = true;
            }
            catch (Exception exception)
            {
                this.wizardPagesHelper.ShowExceptionMessage(exception, "LogicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks");
            }
        }

        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var column = this.logicalLinksTreeView.CurrentCell?.OwningColumn;
            if (this.logicalLinksTreeView.IsCurrentCellDirty && (column is DataGridViewCheckBoxColumn || column is DataGridViewComboBoxColumn))
            {
                this.logicalLinksTreeView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void OnHideCheckedChanged(object sender, EventArgs e)
        {
            if (this.filling)
            {
                return;
            }

            this.logicalLinkSelection.HideFunctionalGroup = this.hideCheckBox.Checked;
            this.FillTree();
        }

        /// <summary>
        /// Two selected logical links cannot share the K-Line: lets the user settle it in the
        /// <see cref="InvalidPhysicalConnectionOptionDialog"/>, or takes the change back.
        /// </summary>
        private void ResolvePhysicalConnectionConflict(DataGridViewRow changedRow, LinkState changedLinkBefore)
        {
            var changedLink = this.LinkOfRow(changedRow);
            if (!changedLink.IsSelected || changedLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.K_Line)
            {
                return;
            }

            foreach (DataGridViewRow row in this.logicalLinksTreeView.Rows)
            {
                var otherLink = this.LinkOfRow(row);
                if (row == changedRow || !otherLink.IsSelected || otherLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.K_Line)
                {
                    continue;
                }

                var otherLinkBefore = LinkState.Of(otherLink);
                using (var dialog = new InvalidPhysicalConnectionOptionDialog(row, changedRow, this.logicalLinkSelection.LogicalLinks,
                           this.nameColumn.Index, this.protocolColumn.Index))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        otherLinkBefore.Restore(otherLink);
                        changedLinkBefore.Restore(changedLink);
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Shows the values of the logical links in their rows.
        /// </summary>
        private void UpdateRows()
        {
            this.filling = true;
            try
            {
                foreach (DataGridViewRow row in this.logicalLinksTreeView.Rows)
                {
                    var logicalLink = this.LinkOfRow(row);
                    AddEnumItem(this.protocolColumn, logicalLink.Protocol);
                    AddEnumItem(this.physicalConnectionColumn, logicalLink.PhysicalConnection);
                    row.Cells[this.selectedColumn.Index].Value = logicalLink.IsSelected;
                    row.Cells[this.protocolColumn.Index].Value = logicalLink.Protocol;
                    row.Cells[this.physicalConnectionColumn.Index].Value = logicalLink.PhysicalConnection;
                    var configureCell = (DisableButtonCell)row.Cells[this.configureColumn.Index];
                    configureCell.Enabled = logicalLink.IsSelected && logicalLink.InterfaceSelectionInternal != null;
                    configureCell.ToolTipText = configureCell.Enabled ? string.Empty : DiagDeviceExtension2Resources.LogicalLinkSelectionControl_UpdateButtonCell_Only_automatic_assignment_available_;
                    row.Cells[this.variantIdentificationColumn.Index].ToolTipText = logicalLink.VariantIdentificationPossible
                        ? DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_VARIANT_IDENTIFICATION_TOOL_TIP
                        : logicalLink.IsIdentifiedEcuVariant ? DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_IDENTIFIED_VARIANT_TOOL_TIP : string.Empty;
                }
            }
            finally
            {
                this.filling = false;
            }

            this.logicalLinksTreeView.Invalidate();
            this.PaneConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// What the user can change on a logical link, to take a change back.
        /// </summary>
        private sealed class LinkState
        {
            private bool isSelected;
            private ECUDiagnosticsPhysicalConnection physicalConnection;
            private ECUDiagnosticsProtocol protocol;

            public static LinkState Of(PmECUDiagnostics2LogicalLink logicalLink)
            {
                return new LinkState { isSelected = logicalLink.IsSelected, protocol = logicalLink.Protocol, physicalConnection = logicalLink.PhysicalConnection };
            }

            public void Restore(PmECUDiagnostics2LogicalLink logicalLink)
            {
                logicalLink.Protocol = this.protocol;
                logicalLink.PhysicalConnection = this.physicalConnection;
                if (this.isSelected)
                {
                    logicalLink.Select();
                }
                else
                {
                    logicalLink.Deselect();
                }
            }
        }
    }
}
