/*
 * A modal grid dialog for two conflicting logical links, the previously selected one and the newly
 * selected one. Each gets a row with a checkbox, an image, a name, a protocol combo and a
 * connection combo. Edits go straight into the matching PmECUDiagnostics2LogicalLink objects,
 * found by each source row's Tag key. Because the grid only edits programmatically, click and key
 * handlers call BeginEdit and open the combos themselves. A dropdown-closed handler attached to
 * each editing ComboBox writes the chosen protocol or connection back. CheckEnableButton
 * recomputes the OK button after every connection, checkbox or cell-edit change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

/*
 * This class implements the "Invalid Physical Connection" selection dialog.
 * It shows the two conflicting Logical Links and lets the user adapt their protocol, physical connection and selection.
 * The OK button is only enabled when the selections no longer conflict.
 */

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
    public class InvalidPhysicalConnectionOptionDialog : Form
    {
        /// <summary>
        /// Both rows start with this connection value, and CheckEnableButton compares against it:
        /// while both links are selected and still use it, OK stays disabled.
        /// </summary>
        private const ECUDiagnosticsPhysicalConnection ConflictingPhysicalConnection = (ECUDiagnosticsPhysicalConnection)3;

        private readonly KeyEventHandler comboboxKeyHandler;
        private readonly EventHandler comboboxSelectionHandler;
        /// <summary>
        /// Editing ComboBoxes that already carry the dropdown-closed and key handlers, so none gets
        /// them twice.
        /// </summary>
        private readonly HashSet<ComboBox> comboboxesWithEventHandler;
        private readonly PmECUDiagnostics2LogicalLinks logicalLinksCollection;
        /// <summary>
        /// Rows of the caller's grid: Tag holds the key into logicalLinksCollection, and Cells[0]
        /// of oldSelection is compared with the name cell to tell which dialog row is which link.
        /// </summary>
        private readonly DataGridViewRow newSelection;
        private readonly DataGridViewRow oldSelection;
        private IContainer components;
        private Label errorMessageLabel;
        private Button okButton;
        private Button cancelButton;
        private DataGridView linkDataGridView;
        private DataGridViewImageColumn pictureColumn;
        private DataGridViewCheckBoxColumn selectedColumn;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewComboBoxColumn protocolColumn;
        private PhysicalConnectionComboBoxColumn connectionColumn;

        public InvalidPhysicalConnectionOptionDialog(DataGridViewRow oldSelection, DataGridViewRow newSelection, PmECUDiagnostics2LogicalLinks logicalLinks,
                                                     int logicalLinkColumn, int protocolColumn)
        {
            // Must run first, because it creates the columns, buttons and label written below.
            InitializeComponent();

            //Set Localized string values
            this.protocolColumn.HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PROTOCOL_COLUMN_TITLE;
            nameColumn.HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_NAME_COLUM_TITLE;
            connectionColumn.HeaderText = DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PHYSICAL_COLUMN_TITLE;
            Text = DiagDeviceExtension2Resources.INVALID_SELECTION_DIALOG_TITLE;
            cancelButton.Text = DiagDeviceExtension2Resources.DIAGDIALOG_CANCEL_BUTTON;
            okButton.Text = DiagDeviceExtension2Resources.DIAGDIALOG_OK_BUTTON;
            errorMessageLabel.Text = DiagDeviceExtension2Resources.INVALID_SELECTION_DIALOG_MESSAGE;

            // Delegates are stored once so the same instances are attached to every editing
            // ComboBox.
            comboboxSelectionHandler = DataGridViewComboBoxDropDownClosed;
            comboboxesWithEventHandler = new HashSet<ComboBox>();
            comboboxKeyHandler = OnComboBoxKeyDown;

            this.oldSelection = oldSelection;
            this.newSelection = newSelection;

            //Fill the content of the two dropdown 
            foreach (ECUDiagnosticsProtocol protocol in ECUDiagnostics2EnumExtender.GetAllowedProtocols())
            {
                //Skip the empty protocol, as the user shouldn't be allowed to select an invalid protocol
                if (protocol == default(ECUDiagnosticsProtocol))
                {
                    continue;
                }
                // Each item pairs the enum value with its display name; the Display/ValueMember
                // settings below make the cell show the text but hold the raw enum.
                this.protocolColumn.Items.Add(new LocalizedEnumWrapper(protocol, protocol.GetDisplayName()));
            }
            this.protocolColumn.DisplayMember = LocalizedEnumWrapper.DisplayMember;
            this.protocolColumn.ValueMember = LocalizedEnumWrapper.ValueMember;
            this.protocolColumn.ValueType = typeof(ECUDiagnosticsProtocol);

            foreach (ECUDiagnosticsPhysicalConnection connection in ECUDiagnostics2EnumExtender.GetAllowedPhysicalConnections())
            {
                connectionColumn.Items.Add(new LocalizedEnumWrapper(connection, connection.GetDisplayName()));
            }
            connectionColumn.DisplayMember = LocalizedEnumWrapper.DisplayMember;
            connectionColumn.ValueMember = LocalizedEnumWrapper.ValueMember;
            connectionColumn.ValueType = typeof(ECUDiagnosticsPhysicalConnection);
            
            
            //Fill the content of the GridView
            if (oldSelection.Index > newSelection.Index)
            {
                // Rows follow the source grid's order: if old is at index 4 and new at 2, the new
                // link comes first. Values map to the columns in order: checkbox ticked, image by
                // link type, name, protocol, then the conflicting connection.
                linkDataGridView.Rows.Add(true, ECUDiagnostics2EnumExtender.GetImage(logicalLinks.Item(newSelection.Tag.ToString()!).Type),
                                          newSelection.Cells[logicalLinkColumn].Value, newSelection.Cells[protocolColumn].Value,
                                          ConflictingPhysicalConnection);

                linkDataGridView.Rows.Add(true, ECUDiagnostics2EnumExtender.GetImage(logicalLinks.Item(oldSelection.Tag.ToString()!).Type),
                                          oldSelection.Cells[logicalLinkColumn].Value, oldSelection.Cells[protocolColumn].Value,
                                          ConflictingPhysicalConnection);
            }
            else
            {
                linkDataGridView.Rows.Add(true, ECUDiagnostics2EnumExtender.GetImage(logicalLinks.Item(oldSelection.Tag.ToString()!).Type),
                                          oldSelection.Cells[logicalLinkColumn].Value, oldSelection.Cells[protocolColumn].Value,
                                          ConflictingPhysicalConnection);

                linkDataGridView.Rows.Add(true, ECUDiagnostics2EnumExtender.GetImage(logicalLinks.Item(newSelection.Tag.ToString()!).Type),
                                          newSelection.Cells[logicalLinkColumn].Value, newSelection.Cells[protocolColumn].Value,
                                          ConflictingPhysicalConnection);
            }

            // Stored for the event handlers, which look up both links through it on every change.
            logicalLinksCollection = logicalLinks;
        }

        /// <summary>
        /// Space or F2 toggles the dropdown of an open editing ComboBox; Handled keeps the key from
        /// also reaching the grid.
        /// </summary>
        public void OnComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            //Allow the user to use keyboard to open the dropdwons as well
            if (sender is ComboBox comboBox)
            {
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F2)
                {
                    comboBox.DroppedDown = !comboBox.DroppedDown;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Edit mode is programmatic, so a click must call BeginEdit itself. Combo columns also
        /// open their list at once, while the checkbox column only enters edit. Double-clicks are
        /// routed here too.
        /// </summary>
        public void OnLinkDataGridViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = linkDataGridView;
            
            //If the clicked cell is part of a column that doesn't display a checkbox, open the combobox display
            if (e.ColumnIndex == protocolColumn.Index || e.ColumnIndex == connectionColumn.Index)
            {
                dataGridView.BeginEdit(true);
                if (dataGridView.EditingControl is ComboBox comboBox)
                {
                    comboBox.DroppedDown = true;
                }
            }
            else if (e.ColumnIndex == selectedColumn.Index)
            {
                dataGridView.BeginEdit(true);
            }
        }

        public void OnLinkDataGridViewKeyDown(object sender, KeyEventArgs e)
        {
            var dataGridView = linkDataGridView;
            
            // SelectedCells[0] is read below, so an empty selection must leave early.
            if (dataGridView.SelectedCells.Count <= 0)
            {
                return;
            }

            //Allow the user to use keyboard to open comboboxes or interact with checkboxes
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Space)
            {
                if (dataGridView.SelectedCells[0].ColumnIndex == protocolColumn.Index || dataGridView.SelectedCells[0].ColumnIndex == connectionColumn.Index)
                {
                    dataGridView.BeginEdit(true);
                    if (dataGridView.EditingControl is ComboBox comboBox)
                    {
                        comboBox.DroppedDown = true;
                    }
                }
            }

            // Space on the checkbox column applies the current cell value to the link right away
            // through HandleSelection.
            if (e.KeyCode == Keys.Space && dataGridView.SelectedCells[0].ColumnIndex == selectedColumn.Index)
            {
                dataGridView.BeginEdit(true);
                HandleSelection(dataGridView.SelectedCells[0].RowIndex, selectedColumn.Index);
            }
        }

        /// <summary>
        /// Runs when an editing ComboBox's list closes; the column of the selected cell decides
        /// whether the chosen item is a protocol or a connection.
        /// </summary>
        private void DataGridViewComboBoxDropDownClosed(object sender, EventArgs e)
        {
            if (sender is not ComboBox comboBox || linkDataGridView.SelectedCells.Count == 0)
            {
                return;
            }

            //Get the currently selected cell
            var selected = linkDataGridView.SelectedCells[linkDataGridView.SelectedCells.Count - 1];
            
            if (selected.ColumnIndex == protocolColumn.Index)
            {
                var row = linkDataGridView.Rows[selected.RowIndex];
                // The wrapper's Value holds the enum itself, so it can be cast directly.
                var protocol = (ECUDiagnosticsProtocol)((LocalizedEnumWrapper)comboBox.SelectedItem).Value;
                var physConnection = (ECUDiagnosticsPhysicalConnection)row.Cells[connectionColumn.Index].Value;

                PmECUDiagnostics2LogicalLink link = null;
                //If the protocol selection behind the current combobox is the one of the previously selected logical link
                if (row.Cells[nameColumn.Index].Value.ToString()!.Equals(oldSelection.Cells[0].Value.ToString()))
                {
                    link = logicalLinksCollection.Item(oldSelection.Tag.ToString());
                }
                else
                {
                    link = logicalLinksCollection.Item(newSelection.Tag.ToString());
                }

                // Picking the protocol the link already has changes nothing, not even the OK
                // button.
                if (link.Protocol != protocol)
                {
                    link.Protocol = protocol;

                    row.Cells[protocolColumn.Index].Value = protocol;

                    //Adapt to default physical connection whenever the protocol changed to have valid values for the invalid selection problem
                    var defaultPhysConnection = protocol.GetDefaultPhysicalConnection();
                    if (physConnection != defaultPhysConnection)
                    {
                        row.Cells[connectionColumn.Index].Value = defaultPhysConnection;
                        link.PhysicalConnection = defaultPhysConnection;
                    }

                    //Re-enable the OK button
                    okButton.Enabled = true;
                }
            }
            else if (selected.ColumnIndex == connectionColumn.Index)
            {
                var row = linkDataGridView.Rows[selected.RowIndex];
                // Unlike the protocol branch, the connection is written even when unchanged, and
                // the button state is recomputed instead of simply enabled.
                var newConnection = (ECUDiagnosticsPhysicalConnection)((LocalizedEnumWrapper)comboBox.SelectedItem).Value;
                PmECUDiagnostics2LogicalLink? link = null;
                // A row whose name matches the old selection's first cell maps to the old link;
                // any other row maps to the new link.
                if (row.Cells[nameColumn.Index].Value.ToString()!.Equals(oldSelection.Cells[0].Value.ToString()))
                {
                    link = logicalLinksCollection.Item(oldSelection.Tag.ToString()!);
                    logicalLinksCollection.Item(newSelection.Tag.ToString()!);
                }
                else
                {
                    link = logicalLinksCollection.Item(newSelection.Tag.ToString()!);
                    logicalLinksCollection.Item(oldSelection.Tag.ToString()!);
                }
                // The link is updated before the cell, so CheckEnableButton below sees the new
                // connection.
                link.PhysicalConnection = newConnection;
                row.Cells[connectionColumn.Index].Value = newConnection;

                CheckEnableButton();
            }
        }

        /// <summary>
        /// Sets the OK button enabled (only) if the physical selections are valid.
        /// </summary>
        private void CheckEnableButton()
        {
            // Both links are fetched fresh by Tag key on each call, so the latest Select/Deselect
            // and connection changes count.
            var links = new[]
            {
                logicalLinksCollection.Item(oldSelection.Tag.ToString()!),
                logicalLinksCollection.Item(newSelection.Tag.ToString()!)
            };
            // Enabled when at least one link is unselected or uses another connection; e.g. both
            // selected with the conflicting value gives false for each, so OK is off.
            okButton.Enabled = links.Any(link => !link.IsSelected || link.PhysicalConnection != ConflictingPhysicalConnection);
        }

        /// <summary>
        /// Catches edits that end without a dropdown close, such as checkbox changes.
        /// </summary>
        private void LinkDataGridViewOnCellEndEdit(object sender, DataGridViewCellEventArgs dataGridViewCellEventArgs)
        {
            CheckEnableButton();
        }

        /// <summary>
        /// The grid can show the same editing ComboBox again for later cells; the set ensures its
        /// handlers are attached only once, so one close isn't processed twice.
        /// </summary>
        private void DataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox cb)
            {
                if (!comboboxesWithEventHandler.Contains(cb))
                {
                    cb.DropDownClosed += comboboxSelectionHandler;
                    cb.KeyDown += comboboxKeyHandler;
                    comboboxesWithEventHandler.Add(cb);
                }
            }
        }

        /// <summary>
        /// Wired to CellValueChanged, so it runs after a cell value is committed; checkbox changes
        /// get here because the dirty-state handler commits them at once.
        /// </summary>
        private void linkDataGridView_SelectionChanged(object sender, DataGridViewCellEventArgs e)
        {
            //Nothing to do if no cell is selected
            if (linkDataGridView.SelectedCells.Count == 0)
            {
                return;
            }
            // Only checkbox changes are handled here; combo changes go through the dropdown-closed
            // handler.
            if (e.ColumnIndex == selectedColumn.Index)
            {
                HandleSelection(e.RowIndex, e.ColumnIndex);
            }
        }

        private void LinkDataGridViewOnCurrentCellDirtyStateChanged(object sender, EventArgs eventArgs)
        {
            // Without this commit a checkbox toggle stays pending until the cell loses focus, so
            // the link and OK button would lag behind the tick.
            if (linkDataGridView.SelectedCells.Count > 0 && linkDataGridView.SelectedCells[0].ColumnIndex == selectedColumn.Index)
            {
                //If the "Select" checkbox has been ticked/unticked apply the changes immediately
                linkDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Applies a row's checkbox value to its logical link and then recomputes the OK button.
        /// </summary>
        private void HandleSelection(int rowIndex, int columnIndex)
        {
            var row = linkDataGridView.Rows[rowIndex];
            var cell = row.Cells[columnIndex];
            PmECUDiagnostics2LogicalLink? link = null;
            if (row.Cells[nameColumn.Index].Value.ToString()!.Equals(oldSelection.Cells[0].Value.ToString()))
            {
                link = logicalLinksCollection.Item(oldSelection.Tag.ToString()!);
            }
            else
            {
                link = logicalLinksCollection.Item(newSelection.Tag.ToString()!);
            }

            // An unticked box deselects the link and a ticked one selects it; the value must be a
            // bool for the cast.
            if ((bool)cell.Value == false)
            {
                link.Deselect();
            }
            else
            {
                link.Select();
            }
            CheckEnableButton();
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components exists only if designer code created it, hence the null check.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            errorMessageLabel = new Label();
            okButton = new Button();
            cancelButton = new Button();
            linkDataGridView = new DataGridView();
            pictureColumn = new DataGridViewImageColumn();
            selectedColumn = new DataGridViewCheckBoxColumn();
            nameColumn = new DataGridViewTextBoxColumn();
            protocolColumn = new DataGridViewComboBoxColumn();
            connectionColumn = new PhysicalConnectionComboBoxColumn();
            ((ISupportInitialize)linkDataGridView).BeginInit();
            SuspendLayout();
            //
            // errorMessageLabel
            //
            errorMessageLabel.AutoSize = true;
            errorMessageLabel.Location = new Point(12, 9);
            errorMessageLabel.Name = "errorMessageLabel";
            errorMessageLabel.Size = new Size(416, 13);
            errorMessageLabel.TabIndex = 0;
            errorMessageLabel.Text = "Your new selection is invalid. You can not select more than one simulated Logical Link.";
            //
            // okButton
            //
            okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.Location = new Point(486, 98);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            //
            // cancelButton
            //
            cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(567, 98);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            //
            // linkDataGridView
            //
            linkDataGridView.AllowUserToAddRows = false;
            linkDataGridView.AllowUserToDeleteRows = false;
            linkDataGridView.AllowUserToOrderColumns = false;
            linkDataGridView.AllowUserToResizeColumns = true;
            linkDataGridView.AllowUserToResizeRows = false;
            linkDataGridView.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            linkDataGridView.BackgroundColor = SystemColors.Window;
            linkDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            linkDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            linkDataGridView.Columns.AddRange(new DataGridViewColumn[] { selectedColumn, pictureColumn, nameColumn, protocolColumn, connectionColumn });
            linkDataGridView.Location = new Point(12, 25);
            linkDataGridView.MultiSelect = false;
            linkDataGridView.Name = "linkDataGridView";
            linkDataGridView.RowHeadersVisible = false;
            linkDataGridView.RowTemplate.DefaultCellStyle.Padding = new Padding(3, 0, 0, 0);
            linkDataGridView.ScrollBars = ScrollBars.None;
            linkDataGridView.Size = new Size(630, 67);
            linkDataGridView.StandardTab = true;
            linkDataGridView.TabIndex = 4;
            linkDataGridView.CellEndEdit += new DataGridViewCellEventHandler(LinkDataGridViewOnCellEndEdit);
            linkDataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(DataGridView_EditingControlShowing);
            linkDataGridView.CellValueChanged += new DataGridViewCellEventHandler(linkDataGridView_SelectionChanged);
            linkDataGridView.CurrentCellDirtyStateChanged += new EventHandler(LinkDataGridViewOnCurrentCellDirtyStateChanged);
            linkDataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            linkDataGridView.KeyDown += new KeyEventHandler(OnLinkDataGridViewKeyDown);
            linkDataGridView.CellClick += new DataGridViewCellEventHandler(OnLinkDataGridViewCellClick);
            linkDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(OnLinkDataGridViewCellClick);
            //
            // pictureColumn
            //
            pictureColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            pictureColumn.HeaderText = "";
            pictureColumn.Name = "pictureColumn";
            pictureColumn.Width = 5;
            //
            // selectedColumn
            //
            selectedColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            selectedColumn.HeaderText = "";
            selectedColumn.Name = "selectedColumn";
            selectedColumn.Width = 5;
            //
            // nameColumn
            //
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameColumn.FillWeight = 100F;
            nameColumn.HeaderText = "Logical Link Name";
            nameColumn.Name = "nameColumn";
            nameColumn.Resizable = DataGridViewTriState.True;
            nameColumn.Width = 120;
            nameColumn.ReadOnly = true;
            nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // protocolColumn
            //
            protocolColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            protocolColumn.FillWeight = 75F;
            protocolColumn.HeaderText = "Protocol";
            protocolColumn.Name = "protocolColumn";
            protocolColumn.Resizable = DataGridViewTriState.True;
            protocolColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            protocolColumn.FlatStyle = FlatStyle.Popup;
            protocolColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            protocolColumn.Width = 100;
            protocolColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // connectionColumn
            //
            connectionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            connectionColumn.FillWeight = 50F;
            connectionColumn.HeaderText = "Physical Connection";
            connectionColumn.Name = "connectionColumn";
            connectionColumn.Resizable = DataGridViewTriState.True;
            connectionColumn.FlatStyle = FlatStyle.Popup;
            connectionColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            connectionColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            connectionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // InvalidPhysicalConnectionOptionDialog
            //
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(654, 133);
            Controls.Add(linkDataGridView);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(errorMessageLabel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "InvalidPhysicalConnectionOptionDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Invalid Selection";
            ((ISupportInitialize)linkDataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
