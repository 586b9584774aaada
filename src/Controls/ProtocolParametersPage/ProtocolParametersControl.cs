/*
 * Shows a wizard page for viewing and editing the communication parameters (comparams) of each
 * active logical link in a virtual-mode grid, and the connection check settings in a tree grid on
 * a second tab. The public constructor takes a snapshot of the links, builds the connection check
 * tree and removes the tab the configuration type does not use. When the page is entered, the
 * logical link combo box is refilled, and its selection change loads that link's comparams into
 * comparamsList, which the grid reads row by row through CellValueNeeded. Edits travel from
 * CellValuePushed into editingCellValue and are written to the comparam in CellEndEdit. Leaving
 * the page forward, cancelling or finishing serialises the configurations, and finishing also
 * activates values on connected links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.ComParams;
using torneTec.ExceptionLogger;
using torneTec.Common.HelpAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.Common.ServiceProvider;
using torneTec.Common.ServiceProviderInterfaces;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.Common.Types.DataGridTreeView.EventArgs;
using torneTec.Common.Wizard;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using IServiceProvider = torneTec.Common.ServiceProviderInterfaces.IServiceProvider;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;

/// <summary>
/// Also serves as its own IComparer&lt;IComparam&gt;, so sorting comparamsList follows the column
/// stored in sortingColumnIndex and the sort glyph on that column's header.
/// </summary>
public class ProtocolParametersControl : UserControl, IWizardPane, IWizardInhibitNextPage, IHelpIDSupporter,
    IWizardCaptionStringProvider, IComparer<IComparam>
{
    #region Constructors

    /// <summary>
    /// Chains to the private constructor, so the designer controls and the extra Value and Reset
    /// columns exist before the fields are set. The backup is taken once per instance from the
    /// links as they are now, and WizardCanceled restores from it.
    /// </summary>
    public ProtocolParametersControl(DiagnosticsWizardPagesHelper wizardPagesHelper,
        IMessageHandlerWrapper messagesHandlerWrapper, IuiHelper uiHelper,
        PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection, ConfigurationType configurationType)
        : this()
    {
        this.configurationType = configurationType;
        this.wizardPagesHelper = wizardPagesHelper;
        this.logicalLinkSelection = logicalLinkSelection;
        backup = new BackupHelper();
        messageHandlerWrapper = messagesHandlerWrapper;
        comparamsList = new List<IComparam>();
        backup.Backup(this.logicalLinkSelection.ActiveLogicalLinks);
        // Fills the connection check tree now; the method does nothing in
        // ConfigurationType.Comparams mode.
        InitConnectionCheckData();

        if (this.configurationType == ConfigurationType.Comparams)
        {
            // Index 1 is the connection check tab, the second page added in InitializeComponent,
            // so only the comparam tab remains.
            TabbedPane.Controls.Remove(TabbedPane.Controls[1]);
        }
        else if (this.configurationType == ConfigurationType.ConnectionCheck)
        {
            // After this removal the connection check tab moves to index 0, which is why
            // ShowCorrectDescription branches on configurationType rather than trusting the tab
            // index alone.
            TabbedPane.Controls.Remove(TabbedPane.Controls[0]);
        }
        else if (this.configurationType == ConfigurationType.Flash)
        {
            // In Flash mode the active value and its difference icon are hidden; the click and
            // end-edit handlers check DifferenceActiveColumn.Visible before writing that icon.
            ActiveValueColumn.Visible = false;
            DifferenceActiveColumn.Visible = false;
        }

        // Copying with header text is the resting clipboard mode; CellBeginEdit turns it off and
        // OnComparamsGridViewCellEndEdit turns it back on.
        comparamsGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
    }

    /// <summary>
    /// Builds the designer layout, adds the Value and Reset columns in code and replaces the
    /// designer's literal texts with resource strings.
    /// </summary>
    private ProtocolParametersControl()
    {
        InitializeComponent();

        // -1 stands for no previously left connection check cell, so IsSameCellEntering is false
        // for every real cell until one has been left.
        connectionCheckPreviousColumnIndex = -1;
        connectionCheckPreviousRowIndex = -1;

        // The Value column is created in code; its ReadOnly flag is later switched between
        // configured-values mode and ODX mode.
        ValueColumn = new DataGridViewColumn
        {
            CellTemplate = new DataGridViewTextBoxCell(),
            SortMode = DataGridViewColumnSortMode.Automatic,
            HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_VALUE_COLUMNS_HEADER,
            ReadOnly = false,
        };

        // The Reset column's Enabled state follows the Use Configured Values checkbox, together
        // with the Value column and the Reset All button.
        ResetColumn = new DisableButtonColumn
        {
            FlatStyle = FlatStyle.Popup,
            HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_RESET_VALUE_COLUMN_HEADER,
            Name = "ResetColumn",
            ReadOnly = true,
            SortMode = DataGridViewColumnSortMode.Automatic,
            Text = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_RESET_VALUE_COLUMN_BUTTON_TEXT
        };

        ResetColumn.DefaultCellStyle.BackColor = SystemColors.Control;
        ResetColumn.Width = 50;

        // The same number is returned as HelpID and written to ActiveWizardPageID while the page
        // is shown.
        helpId = 11182;
        caption = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_HEADER;
        labelLogicalLinks.Text = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_SELECT_LOGICAL_LINK_LABEL_TEXT;
        NameColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_NAME_COLUMN_HEADER;
        UnitColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_UNIT_COLUMN_HEADER;
        DifferenceColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_DIFFERENCE_COLUMN_HEADER;
        ClassColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_CLASS_COLUMN_HEADER;
        ValueRangeColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_VALUERANGE_COLUMN_HEADER;
        DefaultValueColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_ODX_VALUE_COLUMN_HEADER;
        DifferenceActiveColumn.HeaderText = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_DIFFERENCE_COLUMN_HEADER;
        ActiveValueColumn.HeaderText =
            DiagDeviceExtension2Resources.PROPERTY_ACTIVE_LOGICAL_LINK_COMPARAM_SETTINGS_COMPARAM_ACTIVE_VALUE_DISPLAY_NAME;
        checkboxUseConfiguredValues.Text =
            DiagDeviceExtension2Resources.PROPERTY_ACTIVE_LOGICAL_LINK_COMPARAM_SETTINGS_USE_CONFIGURED_VALUES_DISPLAY_NAME;

        // The designer adds Name, Active Value, Diff Active, Diff, Default, Unit, Value Range and
        // Class as columns 0 to 7. Inserting at 3 and 4 gives Value 3, Reset 4, Diff 5, Default 6,
        // Unit 7, Value Range 8 and Class 9. Every handler looks columns up by Index, so the order
        // can change without breaking them.
        comparamsGridView.Columns.Insert(3, ValueColumn);
        comparamsGridView.Columns.Insert(4, ResetColumn);
        // No rows exist until a link is selected. With VirtualMode on, the rows hold no data and
        // every value comes from comparamsGridView_CellValueNeeded.
        comparamsGridView.RowCount = 0;
        comparamsGridView.VirtualMode = true;

        comparamsGridView.GridColor = SystemColors.ControlDark;
        comparamsGridView.BackgroundColor = SystemColors.Control;
        comparamsGridView.ShowCellErrors = true;

        // Tooltips for the three radio buttons that set how far the connection check tree is
        // expanded.
        var toolTip = new ToolTip();
        toolTip.SetToolTip(CollapseAll, DiagDeviceExtension2Resources.CONNECTION_CHECK_CONTROL_COLLAPSE_ALL_TOOL_TIP);
        toolTip.SetToolTip(ExpandAll, DiagDeviceExtension2Resources.CONNECTION_CHECK_CONTROL_EXPAND_ALL_TOOL_TIP);
        toolTip.SetToolTip(ExpandTopLevel,
            DiagDeviceExtension2Resources.CONNECTION_CHECK_CONTROL_EXPAND_TOP_LEVEL_TOOL_TIP);
    }

    #endregion Constructors

    #region Private Fields

    /// <summary>
    /// Snapshot of the active logical links taken in the constructor; it is restored on cancel in
    /// every mode except Comparams.
    /// </summary>
    private readonly BackupHelper backup;
    private readonly string caption;
    /// <summary>
    /// Row source of the virtual grid: row i shows comparamsList[i]. It is rebuilt on each link
    /// selection and reordered only by Sort(this).
    /// </summary>
    private readonly List<IComparam> comparamsList;
    private readonly ConfigurationType configurationType;

    private readonly int helpId;
    private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
    private readonly IMessageHandlerWrapper messageHandlerWrapper;
    private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;
    /// <summary>
    /// Link currently chosen in the combo box; null until a selection is made.
    /// </summary>
    private PmECUDiagnostics2ActiveLogicalLink activeLogicalLink;
    /// <summary>
    /// Configuration of activeLogicalLink; most grid handlers do nothing while it is null.
    /// </summary>
    private IComparamsConfiguration comparamsConfiguration;
    /// <summary>
    /// Last connection check cell that was left; CellEnter and CellLeave skip work when the same
    /// cell comes up again.
    /// </summary>
    private int connectionCheckPreviousColumnIndex;
    private int connectionCheckPreviousRowIndex;
    /// <summary>
    /// Text last pushed for the Value cell being edited; OnComparamsGridViewCellEndEdit writes it
    /// into the comparam.
    /// </summary>
    private string editingCellValue;
    /// <summary>
    /// True while the page or the connection check tree is being filled, so cell enter and leave
    /// events raised by that filling do not start or end edits.
    /// </summary>
    private bool initializing;
    /// <summary>
    /// Column the comparer sorts by. It starts at 0, and any index outside the grid falls back to
    /// NameColumn.
    /// </summary>
    private int sortingColumnIndex;

    #endregion Private Fields

    #region Public Properties

    ///<inheritdoc />
    public string CaptionString => caption;

    ///<inheritdoc />
    public int HelpID => helpId;

    ///<inheritdoc />
    public bool IsSwitchToNextPageAllowed
    {
        // Commits any open cell edit and serialises the current link's configuration before the
        // wizard moves on; the page never blocks the move.
        get
        {
            comparamsGridView.EndEdit();
            comparamsConfiguration?.SerializeValues();
            return true;
        }
    }

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Chooses the equals or not-equals icon used by both difference columns.
    /// </summary>
    public static Bitmap GetIconToDisplay(bool equals)
    {
        return equals ? DiagDeviceExtension2Resources.EqualsIcon : DiagDeviceExtension2Resources.NotEqualsIcon;
    }

    ///<inheritdoc />
    public int Compare(IComparam x, IComparam y)
    {
        // In every branch except the last, equal keys fall back to DisplayName, so rows sharing a
        // key stay in name order.
        if (!CheckColumnValid(sortingColumnIndex))
        {
            sortingColumnIndex = NameColumn.Index;
        }

        // The direction is read from the header glyph, which the header-click branch of
        // OnComparamsGridViewCellClick flips before it calls Sort.
        var direction = comparamsGridView.Columns[sortingColumnIndex].HeaderCell.SortGlyphDirection;

        // Diff column key: whether the configured value text equals the ODX default text. In
        // ascending order an equal x returns 1, so differing rows come first; in descending order
        // equal rows come first.
        if (sortingColumnIndex == DifferenceColumn.Index)
        {
            var eqX = x.ValueAsString.Equals(x.DefaultValueAsString);
            var eqY = y.ValueAsString.Equals(y.DefaultValueAsString);

            if (eqX == eqY)
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            if (direction == SortOrder.Descending)
            {
                return eqX ? -1 : 1;
            }

            return eqX ? 1 : -1;
        }

        // Same scheme as the Diff column, but compares the configured value with the value
        // currently active on the link.
        if (sortingColumnIndex == DifferenceActiveColumn.Index)
        {
            var eqX = x.ValueAsString.Equals(x.CurrentValueAsString);
            var eqY = y.ValueAsString.Equals(y.CurrentValueAsString);

            if (eqX == eqY)
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            if (direction == SortOrder.Descending)
            {
                return eqX ? -1 : 1;
            }

            return eqX ? 1 : -1;
        }

        // The class comparison is negated for descending order, while ties always fall to
        // DisplayName in ascending order.
        if (sortingColumnIndex == ClassColumn.Index)
        {
            var compareResult = (direction == SortOrder.Descending
                ? x.ComparamClass.CompareTo(y.ComparamClass) * -1
                : x.ComparamClass.CompareTo(y.ComparamClass));

            if (compareResult == 0)
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return compareResult;
        }


        // Default values are compared as text, so "10" sorts before "9"; the direction decides
        // which side is compared against the other.
        if (sortingColumnIndex == DefaultValueColumn.Index)
        {
            var defaultX = x.DefaultValueAsString;
            var defaultY = y.DefaultValueAsString;

            if (defaultX.Equals(defaultY))
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return direction == SortOrder.Descending ? defaultX.CompareTo(defaultY) : defaultY.CompareTo(defaultX);
        }

        // Active values are compared as text in the same way as default values.
        if (sortingColumnIndex == ActiveValueColumn.Index)
        {
            var myCurrentValueX = x.CurrentValueAsString;
            var myCurrentValueY = y.CurrentValueAsString;

            if (myCurrentValueX.Equals(myCurrentValueY))
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return direction == SortOrder.Descending
                ? myCurrentValueX.CompareTo(myCurrentValueY)
                : myCurrentValueY.CompareTo(myCurrentValueX);
        }


        // Configured values are compared as text, with DisplayName breaking ties.
        if (sortingColumnIndex == ValueColumn.Index)
        {
            var valueX = x.ValueAsString;
            var valueY = y.ValueAsString;

            if (valueX.Equals(valueY))
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return direction == SortOrder.Descending ? valueX.CompareTo(valueY) : valueY.CompareTo(valueX);
        }

        // The Reset column has no key of its own, so it sorts by name in ascending order whatever
        // the glyph says.
        if (sortingColumnIndex == ResetColumn.Index)
        {
            return x.DisplayName.CompareTo(y.DisplayName);
        }

        // Units are compared as text, with ties broken by DisplayName.
        if (sortingColumnIndex == UnitColumn.Index)
        {
            if (x.Unit.Equals(y.Unit))
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return direction == SortOrder.Descending ? x.Unit.CompareTo(y.Unit) : y.Unit.CompareTo(x.Unit);
        }

        // Compares the same range text that CellValueNeeded shows in that column, built with
        // DisplayModeFlags.ShowAll.
        if (sortingColumnIndex == ValueRangeColumn.Index)
        {
            var xVal =
                DiagDeviceExtension2Constants.GetStringRepresentationOfValueRange(x.ValueRestrictions,
                    DisplayModeFlags.ShowAll);
            var yVal =
                DiagDeviceExtension2Constants.GetStringRepresentationOfValueRange(y.ValueRestrictions,
                    DisplayModeFlags.ShowAll);

            if (xVal.Equals(yVal))
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }

            return direction == SortOrder.Descending ? xVal.CompareTo(yVal) : yVal.CompareTo(xVal);
        }

        // Any other column, including Name, sorts by DisplayName in the direction of the Name
        // header's glyph, which is ascending unless that glyph is Descending.
        direction = comparamsGridView.Columns[NameColumn.Index].HeaderCell.SortGlyphDirection;
        return direction != SortOrder.Descending
            ? x.DisplayName.CompareTo(y.DisplayName)
            : x.DisplayName.CompareTo(y.DisplayName) * -1;
    }

    ///<inheritdoc />
    public void PaneEntered()
    {
        // initializing stays true during the whole refill, and the finally block clears it even if
        // a step throws.
        initializing = true;
        try
        {
            wizardPagesHelper.ActiveWizardPageID = helpId;
            // These fields are cleared before the combo box is refilled. Setting SelectedIndex
            // below raises OnLogicalLinksListboxSelectedIndexChanged, and because
            // comparamsConfiguration is already null, that handler does not serialise the previous
            // link a second time.
            activeLogicalLink = null;
            comparamsConfiguration = null;
            textBoxDescription.Clear();
            comparamsGridView.Rows.Clear();
            comparamsGridView.RowCount = 0;
            logicalLinksCombobox.Items.Clear();
            comparamsList.Clear();

            // Items are added in ActiveLogicalLinks order, but the combo box is Sorted, so they
            // are listed by their display text.
            for (var i = 0; i < logicalLinkSelection.ActiveLogicalLinks.Count; i++)
            {
                var linkItem = logicalLinkSelection.ActiveLogicalLinks.Item(i);
                logicalLinksCombobox.Items.Add(linkItem);
            }

            if (logicalLinksCombobox.Items.Count > 0)
            {
                // Selecting the first entry loads its comparams into the grid through the
                // selection change handler; with no links the grid stays empty.
                logicalLinksCombobox.SelectedIndex = 0;
            }

            // Rebuilds the connection check tree each time the page is entered. In Comparams mode
            // it does nothing.
            InitConnectionCheckData();
        }
        finally
        {
            initializing = false;
        }
    }

    ///<inheritdoc />
    public void PaneLeft()
    {
        // 0 clears the page id that PaneEntered set.
        wizardPagesHelper.ActiveWizardPageID = 0;
    }

    ///<inheritdoc />
    public void WizardCanceled()
    {
        // Only modes other than Comparams roll the links back to the snapshot taken in the
        // constructor.
        if (configurationType != ConfigurationType.Comparams)
        {
            backup.Restore(logicalLinkSelection.ActiveLogicalLinks);
        }

        // Every link with a configuration is serialised afterwards, whether or not it was
        // restored.
        foreach (PmECUDiagnostics2ActiveLogicalLink activeLogicalLink in logicalLinkSelection.ActiveLogicalLinks)
        {
            activeLogicalLink.ComparamsConfiguration?.SerializeValues();
        }
    }

    ///<inheritdoc />
    public void WizardFinished()
    {
        // Serialises every link that has a configuration. Only links in the connected state also
        // get values activated: configured values or ODX values, depending on ComparamsHandling.
        foreach (PmECUDiagnostics2ActiveLogicalLink activeLogicalLink in logicalLinkSelection.ActiveLogicalLinks)
        {
            if (activeLogicalLink.ComparamsConfiguration != null)
            {
                activeLogicalLink.ComparamsConfiguration.SerializeValues();

                //if connected activate compardams values
                if (activeLogicalLink.ConnectionState == ConnectionState.eCON_STATE_CONNECTED)
                {
                    if (activeLogicalLink.ComparamsConfiguration.ComparamsHandling ==
                        ProtocolParameterSetHandling.UseConfiguredValues)
                    {
                        activeLogicalLink.ComparamsConfiguration.ActivateConfiguredValues();
                    }
                    else
                    {
                        activeLogicalLink.ComparamsConfiguration.ActivateODXValues();
                    }
                }
            }
        }
    }

    #endregion Public Methods

    #region Private Properties

    /// <summary>
    /// DropDownClosed handler currently attached to the connection check combo editing control. It
    /// is kept so it can be detached before a new one is attached, or when the cell is left.
    /// </summary>
    private EventHandler ComboBoxEventHandler { get; set; }

    /// <summary>
    /// Button column in which each row restores its comparam to the ODX value; it is disabled in
    /// ODX mode.
    /// </summary>
    private DisableButtonColumn ResetColumn { get; set; }

    /// <summary>
    /// Editable column for the configured value; its cell template is swapped between text box and
    /// combo box in StartEditing and OnComparamsGridViewCellLeave.
    /// </summary>
    private DataGridViewColumn ValueColumn { get; set; }

    #endregion Private Properties

    #region Private Methods

    /// <summary>
    /// Switches the configuration between configured and ODX values and unlocks or locks the Value
    /// column, the Reset column and the Reset All button to match. Invalidate repaints the grid so
    /// CellFormatting applies the new Value background.
    /// </summary>
    private void CheckboxStateChanged()
    {
        if (comparamsConfiguration != null)
        {
            if (checkboxUseConfiguredValues.Checked)
            {
                comparamsConfiguration.ComparamsHandling = ProtocolParameterSetHandling.UseConfiguredValues;
                ResetColumn.Enabled = true;
                ValueColumn.ReadOnly = false;
                buttonResetAllValues.Enabled = true;
            }
            else
            {
                comparamsConfiguration.ComparamsHandling = ProtocolParameterSetHandling.UseODXValues;
                ResetColumn.Enabled = false;
                ValueColumn.ReadOnly = true;
                buttonResetAllValues.Enabled = false;
            }

            comparamsGridView.Invalidate();
        }
    }

    /// <summary>
    /// Valid column indices run from 0 to ColumnCount-1; header and row-header clicks report -1.
    /// </summary>
    private bool CheckColumnValid(int columnIndex)
    {
        return columnIndex >= 0 && columnIndex < comparamsGridView.ColumnCount;
    }

    /// <summary>
    /// Only parameters that the checker flags lead to a check. The three timing comparams are then
    /// read through getComparamValue, so callers can check configured, default or current values
    /// with the same code. Returns the warning text, or an empty string when there is nothing to
    /// report.
    /// </summary>
    private string CheckForDangerousConfiguration(string shortName, Func<string, object> getComparamValue)
    {
        IComparamValuesChecker comparamChecker = new ComparamValuesChecker();
        if (comparamChecker.IsDangerousParameter(shortName))
        {
            // The callbacks return null when the configuration lacks a comparam, and such nulls
            // are passed on to the checker unchanged.
            var testerPresentHandling = getComparamValue("CP_TesterPresentHandling");
            var testerPresentTime = getComparamValue("CP_TesterPresentTime");
            var P2Max = getComparamValue("CP_P2Max");

            if (comparamChecker.DangerousComparamConfiguration(testerPresentHandling, testerPresentTime, P2Max))
            {
                //The value you are trying to set led to a potentially dangerous configuration of communication parameters
                return DiagDeviceExtension2Resources.COMPARAMS_CONTROL_WARNING_DANGEROUS_CONFIGURATION;
            }

            return string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// Valid rows run from 0 to RowCount-1; header clicks come with row -1 and take the sorting
    /// branch of the click handler.
    /// </summary>
    private bool CheckRowValid(int rowIndex)
    {
        return rowIndex >= 0 && rowIndex < comparamsGridView.RowCount;
    }

    /// <summary>
    /// Recurses into the children before collapsing each node, so every subtree ends up collapsed.
    /// </summary>
    private void CollapseAllEntries(IEnumerable<DataGridTreeViewNode> collection)
    {
        foreach (var rootNode in collection)
        {
            CollapseAllEntries(rootNode.Nodes);
            rootNode.Collapse();
        }
    }

    private void CollapseAllOnClick(object sender, EventArgs eventArgs)
    {
        CollapseAllEntries(ConnectionCheckTreeView.Nodes);
    }

    private void comparamsGridView_CancelRowEdit(object sender, QuestionEventArgs e) { }

    private void comparamsGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
        // Clipboard copying is off while a cell is being edited.
        comparamsGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
    }

    /// <summary>
    /// Only the Value column gets the window background, and only in configured-values mode, to
    /// show it can be edited; every other cell gets the control background.
    /// </summary>
    private void comparamsGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.ColumnIndex == ValueColumn.Index && comparamsConfiguration != null)
        {
            if (comparamsConfiguration.ComparamsHandling == ProtocolParameterSetHandling.UseConfiguredValues)
            {
                e.CellStyle.BackColor = SystemColors.Window;
            }
            else
            {
                e.CellStyle.BackColor = SystemColors.Control;
            }
        }
        else
        {
            e.CellStyle.BackColor = SystemColors.Control;
        }
    }

    /// <summary>
    /// Virtual-mode callback: the row index maps directly to comparamsList and each column reads
    /// one property. ErrorText is also set here, so warnings are recomputed whenever a cell value
    /// is requested.
    /// </summary>
    private void comparamsGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        if (CheckColumnValid(e.ColumnIndex) && CheckRowValid(e.RowIndex) && comparamsConfiguration != null)
        {
            var parameter = comparamsList[e.RowIndex];

            if (e.ColumnIndex == NameColumn.Index)
            {
                e.Value = parameter.DisplayName;
                // Support is checked against the protocol and physical connection of the selected
                // link.
                var comParams = SupportedComParams.GetInstance(messageHandlerWrapper, new DiagnosticRuntimePath());

                // Three outcomes for the Name cell: an unsupported comparam that is not on the
                // ignore list gets a warning, whose wording depends on whether the comparam is
                // known at all; an ignored one gets the documentation info text; anything else has
                // old text cleared.
                if (!comParams.IsComParamSupported(parameter.ShortName,
                        new ProtocolIdentifier(activeLogicalLink.Protocol, activeLogicalLink.PhysicalConnection)) &&
                    !ComparamValuesChecker.ComparamsToIgnore.Contains(parameter.ShortName))
                {
                    string warningMessage;
                    if (comParams.IsComParamKnown(parameter.ShortName))
                    {
                        warningMessage = string.Format(
                            DiagDeviceExtension2Resources.ProtocolParametersControl_Protocol_Or_Physical_Connection_Wrong,
                            parameter.DisplayName, parameter.ShortName);
                    }
                    else
                    {
                        warningMessage = string.Format(DiagDeviceExtension2Resources
                                .COMPARAMS_CONTROL_WARNING_NON_ISO_COMPARAM,
                            parameter.DisplayName, parameter.ShortName);
                    }

                    // The text is written only when it differs, so repeated value requests do not
                    // keep setting the same error text.
                    if (!comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText.Equals(warningMessage))
                    {
                        comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText = warningMessage;
                    }
                }
                else if (ComparamValuesChecker.ComparamsToIgnore.Contains(parameter.ShortName))
                {
                    var infoMessage = string.Format(
                        DiagDeviceExtension2Resources.COMPARAMS_CONTROL_INFO_DOCUMENTATION_COMPARAM);

                    if (!comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText.Equals(infoMessage))
                    {
                        comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText = infoMessage;
                    }
                }
                else if (!string.IsNullOrEmpty(comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText))
                {
                    comparamsGridView[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
                }
            }

            // show the current value in column "Value"
            else if (e.ColumnIndex == ValueColumn.Index)
            {
                // The warning check reads the configured Value of the related timing comparams.
                e.Value = parameter.ValueAsString;
                var warningMessage = CheckForDangerousConfiguration(parameter.ShortName,
                    s => comparamsConfiguration.Comparams.Contains(s)
                        ? comparamsConfiguration.Comparams.Item(s).Value
                        : null);
                SetErrorText(e.ColumnIndex, e.RowIndex, warningMessage);
            }

            // show the reset button
            else if (e.ColumnIndex == ResetColumn.Index)
            {
                e.Value = DiagDeviceExtension2Resources.COMPARAMS_CONTROL_RESET_VALUE_COLUMN_BUTTON_TEXT;
            }
            // show the default value in column "DefaultValue"
            else if (e.ColumnIndex == DefaultValueColumn.Index)
            {
                e.Value = parameter.DefaultValueAsString;
                // The warning check reads the ODX default values, and any parse error recorded on
                // the comparam is appended.
                var warningMessage = CheckForDangerousConfiguration(parameter.ShortName,
                    s => comparamsConfiguration.Comparams.Contains(s)
                        ? comparamsConfiguration.Comparams.Item(s).ODXDefaultValue
                        : null);
                warningMessage = MergeErrorText(warningMessage, CreateDefaultErrorText(parameter));
                SetErrorText(e.ColumnIndex, e.RowIndex, warningMessage);
            }
            // show the currently active value in column "CurrentValue"
            else if (e.ColumnIndex == ActiveValueColumn.Index)
            {
                e.Value = parameter.CurrentValueAsString;
                // The warning check reads the values currently active on the link.
                var warningMessage = CheckForDangerousConfiguration(parameter.ShortName,
                    s => comparamsConfiguration.Comparams.Contains(s)
                        ? comparamsConfiguration.Comparams.Item(s).CurrentValue
                        : null);

                SetErrorText(e.ColumnIndex, e.RowIndex, warningMessage);
            }

            else if (e.ColumnIndex == ValueRangeColumn.Index)
            {
                e.Value =
                    DiagDeviceExtension2Constants.GetStringRepresentationOfValueRange(parameter.ValueRestrictions,
                        DisplayModeFlags.ShowAll);
            }

            else if (e.ColumnIndex == ClassColumn.Index)
            {
                e.Value = parameter.ComparamClass;
            }

            // show the unit in column "Unit"
            else if (e.ColumnIndex == UnitColumn.Index)
            {
                e.Value = parameter.Unit;
            }
            // show the correct difference icon in column "DifferenceColumn"
            else if (e.ColumnIndex == DifferenceColumn.Index)
            {
                // The icon shows whether the configured value text equals the ODX default text.
                e.Value = GetIconToDisplay(parameter.ValueAsString.Equals(parameter.DefaultValueAsString));
            }
            // show the correct difference active icon in column "DifferenceActiveColumn"
            else if (e.ColumnIndex == DifferenceActiveColumn.Index)
            {
                // The icon shows whether the configured value text equals the active value text.
                e.Value = GetIconToDisplay(parameter.ValueAsString.Equals(parameter.CurrentValueAsString));
            }
        }
    }

    /// <summary>
    /// Only the text is kept here; the comparam itself is updated in
    /// OnComparamsGridViewCellEndEdit. A null value becomes an empty string.
    /// </summary>
    private void comparamsGridView_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
    {
        if (CheckRowValid(e.RowIndex) && e.ColumnIndex == ValueColumn.Index)
        {
            editingCellValue = e.Value != null ? e.Value.ToString() : string.Empty;
        }
    }

    private void comparamsGridView_RowDirtyStateNeeded(object sender, QuestionEventArgs e) { }

    private void comparamsGridView_RowValidated(object sender, DataGridViewCellEventArgs e) { }

    /// <summary>
    /// Used by both grids. It paints the cell without the grid's own error icon, then draws its
    /// own: an information icon for the documentation text and a warning icon for any other text.
    /// The icon is placed at the right edge and centred vertically.
    /// </summary>
    private void ComparamsGridViewOnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ErrorIcon);
        if ((e.PaintParts & DataGridViewPaintParts.ErrorIcon) == DataGridViewPaintParts.ErrorIcon)
        {
            if (!string.IsNullOrEmpty(e.ErrorText) || !string.IsNullOrWhiteSpace(e.ErrorText))
            {
                Image icon = null;
                if (e.ErrorText.Equals(DiagDeviceExtension2Resources.COMPARAMS_CONTROL_INFO_DOCUMENTATION_COMPARAM))
                {
                    icon = DiagDeviceExtension2Resources.Information;
                }
                else
                {
                    icon = DiagDeviceExtension2Resources.Warning;
                }

                var dataGridView = sender as DataGridView;
                var x = 0;
                // Combo box cells get 20 more pixels of offset, so the icon sits left of the
                // drop-down button.
                switch (dataGridView[e.ColumnIndex, e.RowIndex])
                {
                    case DataGridViewComboBoxCell _:
                        x = 20;
                        break;
                }

                // Example: a 16-pixel icon in a text cell with Right 200, Top 50 and Height 22 is
                // drawn at x = 200 - (16 + 0 + 4) = 180 and y = 50 + (22 - 16) / 2 = 53.
                var renderPos = new Rectangle(e.CellBounds.Right - (icon.Width + x + 4),
                    e.CellBounds.Top + (((e.CellBounds.Height - icon.Height) / 2)), icon.Width, icon.Height);
                e.Graphics.DrawImage(icon, renderPos);
            }
        }

        // Handled stops the default painting, which would otherwise paint the cell and error icon
        // a second time.
        e.Handled = true;
    }

    /// <summary>
    /// Value cells of the tree carry their change callback in Tag; the value that remains after
    /// editing ends is passed to it.
    /// </summary>
    private void ConnectionCheckTreeView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        var columnIndex = e.ColumnIndex;
        var rowIndex = e.RowIndex;

        if (columnIndex == ConnectionCheckSettingsValueColumn.Index)
        {
            var value = ConnectionCheckTreeView[columnIndex, rowIndex].Value;
            var onValueChange = ConnectionCheckTreeView[columnIndex, rowIndex].Tag;
            if (onValueChange != null)
            {
                (onValueChange as Action<object>)?.Invoke(value);
            }
        }
    }

    private void ConnectionCheckTreeView_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        // Editing starts on entry unless this is the cell last left or the tree is still being
        // filled.
        if (!IsSameCellEntering(e.ColumnIndex, e.RowIndex) && !initializing)
        {
            StartconnectionCheckEditing(e.RowIndex, e.ColumnIndex);
        }
    }

    private void ConnectionCheckTreeView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        //root nodes
        if (ConnectionCheckTreeView.Nodes.Any(root => root.Cells[0].RowIndex == e.RowIndex))
        {
            e.CellStyle.BackColor = SystemColors.Control;
            return;
        }

        //grayout combobox if ... readonly and TextBox if... invisble button
        if (ConnectionCheckTreeView[1, e.RowIndex].ReadOnly && !ConnectionCheckTreeView.GetNodeForRow(e.RowIndex).HasChildren)
        {
            e.CellStyle.ForeColor = SystemColors.GrayText;
            e.CellStyle.SelectionForeColor = SystemColors.GrayText;
        }
    }

    private void ConnectionCheckTreeView_CellLeave(object sender, DataGridViewCellEventArgs e)
    {
        // Records the cell as the previous one, closes any open combo list and detaches its
        // DropDownClosed handler so a callback does not fire for a cell that is no longer current,
        // then ends the edit.
        if (!IsSameCellEntering(e.ColumnIndex, e.RowIndex) && !initializing)
        {
            connectionCheckPreviousColumnIndex = e.ColumnIndex;
            connectionCheckPreviousRowIndex = e.RowIndex;
            if (ConnectionCheckTreeView.EditingControl is ComboBox cb)
            {
                cb.DroppedDown = false;
                if (ComboBoxEventHandler != null)
                {
                    cb.DropDownClosed -= ComboBoxEventHandler;
                    ComboBoxEventHandler = null;
                }
            }

            ConnectionCheckTreeView.EndEdit();
        }
    }

    private void ConnectionCheckTreeViewOnCellContenClicked(object sender, DataGridViewCellEventArgs e)
    {
        // Check box cells are toggled here rather than by the grid: the new value inverts the
        // current one (null counts as false), goes to the callback and is then stored in the cell.
        if (ConnectionCheckTreeView[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell cb && !cb.ReadOnly)
        {
            if (cb.Tag is Action<object> onValueChange)
            {
                var checkValue = !(((bool?)cb.Value) ?? false);
                onValueChange(checkValue);
                cb.Value = checkValue;
            }
        }
        else if (ConnectionCheckTreeView[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell button && !button.ReadOnly)
        {
            if (button.Tag is Action<object> onValueChange)
            {
                onValueChange(null);
            }
        }
        else if (ConnectionCheckTreeView[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell { ReadOnly: false } cmb)
        {
            if (cmb.IsInEditMode && ConnectionCheckTreeView.EditingControl is DataGridViewComboBoxEditingControl control)
            {
                control.DroppedDown = true;
            }
        }
    }

    /// <summary>
    /// Empty when the comparam has no parse error; otherwise formats the short name and error text
    /// into the resource message.
    /// </summary>
    private string CreateDefaultErrorText(IComparam comparam)
    {
        if (string.IsNullOrEmpty(comparam.ErrorText))
        {
            return string.Empty;
        }

        return string.Format(DiagDeviceExtension2Resources
            .ProtocolParametersControl_CreateDefaultErrorText_An_error_occured_parsing_ComParam_specification___0_,
            comparam.ShortName, comparam.ErrorText);
    }

    private void ExpandAllOnClick(object sender, EventArgs eventArgs)
    {
        // Expands every node at every level of the tree.
        ConnectionCheckTreeView.ExpandAll();
    }

    private void ExpandTopLevelOnClick(object sender, EventArgs eventArgs)
    {
        // Collapses everything first, so afterwards only the root nodes are open and their
        // children stay closed.
        CollapseAllEntries(ConnectionCheckTreeView.Nodes);
        foreach (var rootNode in ConnectionCheckTreeView.Nodes)
        {
            rootNode.Expand();
        }
    }

    /// <summary>
    /// Performs no range check; callers validate the index with CheckRowValid or take it from a
    /// selected row.
    /// </summary>
    private IComparam GetComparamFromRow(int rowIndex)
    {
        return comparamsList[rowIndex];
    }

    /// <summary>
    /// Skipped in Comparams mode, where the connection check tab is removed. The links are copied
    /// into a List for the helper, which fills ConnectionCheckTreeView using the shared connection
    /// check settings.
    /// </summary>
    private void InitConnectionCheckData()
    {
        if (configurationType != ConfigurationType.Comparams)
        {
            initializing = true;

            var logicalLinks = new List<PmECUDiagnostics2ActiveLogicalLink>();

            //copy for configuration check
            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in logicalLinkSelection.ActiveLogicalLinks)
            {
                logicalLinks.Add(logicalLink);
            }

            var connectionCheckHelper =
                new ConnectionCheckGridViewHelper(logicalLinkSelection.ActiveLogicalLinks.ConnectionCheckSettings,
                    logicalLinks, ConnectionCheckTreeView, messageHandlerWrapper);

            connectionCheckHelper.InitConnectionCheckTree();
            initializing = false;
            // Marks Expand Top Level as the current view mode of the three radio buttons.
            ExpandTopLevel.Checked = true;
        }
    }

    /// <summary>
    /// True only when both indices match the cell recorded by ConnectionCheckTreeView_CellLeave.
    /// </summary>
    private bool IsSameCellEntering(int columnIndex, int rowIndex)
    {
        return columnIndex == connectionCheckPreviousColumnIndex && rowIndex == connectionCheckPreviousRowIndex;
    }

    /// <summary>
    /// An empty first text returns the second one unchanged, which may itself be empty; otherwise
    /// the two are joined with the separator.
    /// </summary>
    private string MergeErrorText(string errorText1, string errorText2)
    {
        if (string.IsNullOrEmpty(errorText1))
        {
            return errorText2;
        }

        return errorText1 + "\n\r" + errorText2;
    }

    /// <summary>
    /// A failure is logged and shown to the user; the grid is repainted either way, so whatever
    /// values were reset appear.
    /// </summary>
    private void OnButtonResetAllValuesClick(object sender, EventArgs e)
    {
        if (comparamsConfiguration != null)
        {
            try
            {
                comparamsConfiguration.Comparams.ResetToDefault();
            }
            catch (Exception exception)
            {
                UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name).Error(exception);
                var message = new IDS_RESET_COMPARAM_TO_DEFAULT_FAILED();
                messageHandlerWrapper.DisplayMessage(message);
            }

            comparamsGridView.Invalidate();
        }
    }

    /// <summary>
    /// Clicks on data rows: in configured-values mode a Value click opens the editor and a Reset
    /// click restores the ODX value; every data row click shows the comparam's description. Header
    /// clicks, which come with row -1, sort the list.
    /// </summary>
    private void OnComparamsGridViewCellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (CheckRowValid(e.RowIndex))
        {
            var selectedParameter = GetComparamFromRow(e.RowIndex);

            // click on cell "value" enable to choose another value for the current comparam
            if (CheckColumnValid(e.ColumnIndex) && comparamsConfiguration != null &&
                comparamsConfiguration.ComparamsHandling == ProtocolParameterSetHandling.UseConfiguredValues)
            {
                if (e.ColumnIndex == ValueColumn.Index)
                {
                    StartEditing(selectedParameter, e.RowIndex, e.ColumnIndex);
                }
                else if (e.ColumnIndex == ResetColumn.Index)
                {
                    try
                    {
                        selectedParameter.ResetToODXValue();
                    }
                    catch (Exception exception)
                    {
                        UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name).Error(exception);
                        var message = new IDS_RESET_COMPARAM_TO_DEFAULT_FAILED();
                        messageHandlerWrapper.DisplayMessage(message);
                    }

                    // In virtual mode these assignments raise CellValuePushed, so setting the
                    // Value cell also refreshes editingCellValue.
                    var value = selectedParameter.ValueAsString;
                    comparamsGridView.Rows[e.RowIndex].Cells[ValueColumn.Index].Value = value;
                    comparamsGridView.Rows[e.RowIndex].Cells[DifferenceColumn.Index].Value =
                        GetIconToDisplay(value.Equals(selectedParameter.DefaultValueAsString));
                    if (DifferenceActiveColumn.Visible)
                    {
                        comparamsGridView.Rows[e.RowIndex].Cells[DifferenceActiveColumn.Index].Value =
                            GetIconToDisplay(value.Equals(selectedParameter.CurrentValueAsString));
                    }

                    IComparamValuesChecker checker = new ComparamValuesChecker();
                    // A dangerous parameter changes the warnings on other rows, so the whole grid
                    // is repainted; otherwise only this Value cell is.
                    if (checker.IsDangerousParameter(selectedParameter.ShortName))
                    {
                        comparamsGridView.Invalidate();
                    }
                    else
                    {
                        comparamsGridView.InvalidateCell(ValueColumn.Index, e.RowIndex);
                    }
                }
            }

            textBoxDescription.Text = selectedParameter.Description;
        }
        else if (e.RowIndex == -1)
        {
            // Moves the selection to the Name cell of the selected row.
            if (comparamsGridView.SelectedCells.Count > 0)
            {
                comparamsGridView[NameColumn.Index, comparamsGridView.SelectedCells[0].RowIndex].Selected = true;
            }

            // Clears the glyph on every other column so that only the clicked column carries a
            // direction.
            foreach (DataGridViewColumn column in comparamsGridView.Columns)
            {
                if (column.Index != e.ColumnIndex)
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                    continue;
                }
            }

            sortingColumnIndex = e.ColumnIndex;
            // Toggles the glyph: Ascending becomes Descending and anything else becomes Ascending,
            // so the first click on a column sorts ascending.
            comparamsGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection =
                comparamsGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending
                    ? SortOrder.Descending
                    : SortOrder.Ascending;

            // Reorders comparamsList in place; since the rows are virtual, repainting is enough to
            // show the new order.
            comparamsList.Sort(this);
            comparamsGridView.Invalidate();
            if (comparamsGridView.SelectedRows.Count > 0)
            {
                var parameter = GetComparamFromRow(comparamsGridView.SelectedRows[0].Index);
                textBoxDescription.Text = parameter.Description;
            }
        }
    }

    private void OnComparamsGridViewCellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        comparamsGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        // editingCellValue is null when no edit has started on this page, and then nothing is
        // written.
        if (e.ColumnIndex == ValueColumn.Index && CheckColumnValid(e.ColumnIndex) && CheckRowValid(e.RowIndex) &&
            editingCellValue != null)
        {
            var comparam = GetComparamFromRow(e.RowIndex);
            var row = comparamsGridView.Rows[e.RowIndex];
            var cell = row.Cells[ValueColumn.Index];

            // The clone lets an unexpected failure restore every value of the comparam.
            var backupComparam = comparam.Clone();

            try
            {
                // An ArgumentException (value rejected) only shows a message; any other exception
                // is logged, the comparam is restored from the clone and the exception is shown.
                comparam.ValueAsString = editingCellValue;
            }
            catch (ArgumentException exception)
            {
                var message = new IDS_COMPARAM_VALUE_CANNOT_BE_SET(exception.Message);
                messageHandlerWrapper.DisplayMessage(message);
            }
            catch (Exception ex)
            {
                UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name).Error(ex);
                comparam.UpdateValues(backupComparam);
                wizardPagesHelper.ShowExceptionMessage(ex, @"Setting the value");
            }

            // The cell and the difference icons are refreshed from the comparam, so a rejected
            // entry shows the stored value again.
            var value = comparam.ValueAsString;
            cell.Value = value;

            row.Cells[DifferenceColumn.Index].Value = GetIconToDisplay(value.Equals(comparam.DefaultValueAsString));
            if (DifferenceActiveColumn.Visible)
            {
                row.Cells[DifferenceActiveColumn.Index].Value =
                    GetIconToDisplay(value.Equals(comparam.CurrentValueAsString));
            }

            IComparamValuesChecker checker = new ComparamValuesChecker();
            // A dangerous parameter changes the warnings shown in other rows, so the whole grid is
            // repainted.
            if (checker.IsDangerousParameter(comparam.ShortName))
            {
                comparamsGridView.Invalidate();
            }
        }
    }

    private void OnComparamsGridViewCellLeave(object sender, DataGridViewCellEventArgs e)
    {
        // Text-table comparams get a combo cell while editing; on leaving, both the template and
        // the cell go back to a text box cell holding the same value.
        if (CheckColumnValid(e.ColumnIndex) && CheckRowValid(e.RowIndex) && e.ColumnIndex == ValueColumn.Index)
        {
            var comparam = GetComparamFromRow(e.RowIndex);
            if (comparam != null)
            {
                if (comparam.ValueRestrictions is IPmECUDiagnostics2TexttableRestrictions)
                {
                    var value = comparamsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

                    comparamsGridView.Columns[e.ColumnIndex].CellTemplate = new DataGridViewTextBoxCell();
                    var textBoxCell = new DataGridViewTextBoxCell {Value = value};
                    try
                    {
                        //set value
                        comparamsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] = textBoxCell;
                    }
                    catch (InvalidOperationException) { }
                }

                // Ends any open edit on the Value cell, which raises CellEndEdit and applies the
                // value.
                comparamsGridView.EndEdit();
            }
        }
    }

    private void OnComparamsGridViewCurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        // Committing on every change makes a combo selection reach CellValuePushed without the
        // user leaving the cell.
        if (comparamsGridView.IsCurrentCellDirty)
        {
            comparamsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
    }

    private void OnComparamsGridViewKeyDown(object sender, KeyEventArgs e)
    {
        // F2 edits the Value of the selected row. In ODX mode ValueColumn is read-only, so
        // BeginEdit in StartEditing opens no editor.
        if (comparamsGridView.SelectedRows.Count > 0)
        {
            var row = comparamsGridView.SelectedRows[0];
            if (CheckRowValid(row.Index) && e.KeyCode == Keys.F2)
            {
                var comparam = GetComparamFromRow(row.Index);
                StartEditing(comparam, row.Index, ValueColumn.Index);
            }
        }
    }

    private void OnComparamsGridViewSelectionChanged(object sender, EventArgs e)
    {
        // The grid uses single, full-row selection, so the first selected row is the only one.
        if (comparamsGridView.SelectedRows.Count > 0)
        {
            var comparam = GetComparamFromRow(comparamsGridView.SelectedRows[0].Index);
            textBoxDescription.Text = comparam.Description;
        }
    }

    private void OnLogicalLinksListboxSelectedIndexChanged(object sender, EventArgs e)
    {
        // Serialises the link being left before its rows are discarded.
        comparamsConfiguration?.SerializeValues();

        comparamsGridView.Rows.Clear();
        comparamsGridView.RowCount = 0;
        comparamsList.Clear();

        activeLogicalLink = logicalLinksCombobox.SelectedItem as PmECUDiagnostics2ActiveLogicalLink;

        if (activeLogicalLink != null)
        {
            comparamsConfiguration = activeLogicalLink.ComparamsConfiguration;

            if (comparamsConfiguration != null)
            {
                // Controls start locked and are unlocked below only when the configuration is
                // non-empty and in configured-values mode.
                comparamsGridView.Enabled = !comparamsConfiguration.IsEmpty;
                checkboxUseConfiguredValues.Enabled = !comparamsConfiguration.IsEmpty;
                ResetColumn.Enabled = false;
                ValueColumn.ReadOnly = true;
                buttonResetAllValues.Enabled = false;

                if (!comparamsConfiguration.IsEmpty)
                {
                    var comparams = comparamsConfiguration;

                    for (var i = 0; i < comparams.Comparams.Count; i++)
                    {
                        var comparam = comparams.Comparams.Item(i);
                        comparamsList.Add(comparam);
                    }

                    // Sorted with the current sortingColumnIndex and glyph, so the chosen order
                    // survives a switch between links.
                    comparamsList.Sort(this);
                    ResetColumn.Enabled = comparamsConfiguration.ComparamsHandling ==
                                          ProtocolParameterSetHandling.UseConfiguredValues;
                    ValueColumn.ReadOnly =
                        comparamsConfiguration.ComparamsHandling != ProtocolParameterSetHandling.UseConfiguredValues;
                    buttonResetAllValues.Enabled = comparamsConfiguration.ComparamsHandling ==
                                                   ProtocolParameterSetHandling.UseConfiguredValues;
                }

                // RowCount is set last, so the grid requests values only after the list is filled.
                comparamsGridView.RowCount = comparamsList.Count;
            }
            else
            {
                comparamsGridView.Enabled = false;
                checkboxUseConfiguredValues.Enabled = false;
            }
        }

        // Setting Checked raises CheckedChanged when the state changes, and that writes the same
        // handling back through CheckboxStateChanged.
        SetUseComparamsCheckboxState();
        ShowCorrectDescription();
    }

    private void OnUseComparamValueCheckedChanged(object sender, EventArgs e)
    {
        CheckboxStateChanged();
    }

    /// <summary>
    /// Writes the text only when it differs from the current one.
    /// </summary>
    private void SetErrorText(int columIndex, int rowIndex, string errorText)
    {
        if (!comparamsGridView[columIndex, rowIndex].ErrorText.Equals(errorText))
        {
            comparamsGridView[columIndex, rowIndex].ErrorText = errorText;
        }
    }

    private void SetUseComparamsCheckboxState()
    {
        // Checked only when a non-empty configuration uses configured values; an empty or missing
        // configuration leaves the box unchecked and disabled.
        checkboxUseConfiguredValues.Checked = comparamsConfiguration != null &&
                                              !comparamsConfiguration.IsEmpty && comparamsConfiguration
                                                  .ComparamsHandling ==
                                              ProtocolParameterSetHandling.UseConfiguredValues;

        checkboxUseConfiguredValues.Enabled = comparamsConfiguration != null && !comparamsConfiguration.IsEmpty;
    }

    private void ShowCorrectDescription()
    {
        // show the "general" description when a comparam is selected
        if (TabbedPane.SelectedIndex == 0)
        {

            // Tab 0 is the comparam tab except in ConnectionCheck mode, where that tab was removed
            // and the connection check tab took its place.
            if (configurationType != ConfigurationType.ConnectionCheck)
            {
                if (comparamsGridView.RowCount > 0)
                {
                    // When rows exist, the description of the selected row is shown.
                    var rowIndex = comparamsGridView.SelectedRows[0].Index;

                    var parameter = GetComparamFromRow(rowIndex);

                    textBoxDescription.Text = parameter.Description;
                }
                else
                {
                    textBoxDescription.Text = string.Empty;
                    // With no rows, an empty configuration gets a message naming the selected link
                    // instead of a blank description.
                    if (comparamsConfiguration != null && comparamsConfiguration.IsEmpty)
                    {
                        textBoxDescription.Text =
                            string.Format(
                                DiagDeviceExtension2Resources
                                    .COMPARAMS_CONTROL_WARNING_IF_NO_COMPARAMS_AVAILABLE,
                                activeLogicalLink.DisplayName);
                    }
                }
            }
            else
            {
                if (ConnectionCheckTreeView.SelectedCells.Count > 0)
                {
                    // The setting column's Tag holds the description text of that setting.
                    var description = ConnectionCheckTreeView[ConnectionCheckSettingSelectionColumn.Index,
                        ConnectionCheckTreeView.SelectedCells[0].RowIndex].Tag;

                    if (description != null)
                    {
                        textBoxDescription.Text = description.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the editor, shows the setting's description, and for combo editors replaces the
    /// previous DropDownClosed handler with one that passes the chosen item to this cell's
    /// callback. Keeping only one handler attached stops callbacks from piling up on the reused
    /// editing control.
    /// </summary>
    private void StartconnectionCheckEditing(int rowIndex, int columnIndex)
    {
        Action<object> actionOnValueChange;

        ConnectionCheckTreeView.BeginEdit(true);
        if (ConnectionCheckTreeView[ConnectionCheckSettingSelectionColumn.Index, rowIndex].Tag != null)
        {
            textBoxDescription.Text =
                ConnectionCheckTreeView[ConnectionCheckSettingSelectionColumn.Index, rowIndex].Tag.ToString();
        }

        var eControl = ConnectionCheckTreeView.EditingControl;
        if (eControl is ComboBox cb)
        {
            var onValueChange = ConnectionCheckTreeView[columnIndex, rowIndex].Tag;
            actionOnValueChange = onValueChange as Action<object>;
            if (actionOnValueChange != null)
            {
                if (ComboBoxEventHandler != null)
                {
                    cb.DropDownClosed -= ComboBoxEventHandler;
                }

                // The lambda captures this combo box and this cell's callback, so closing the list
                // reports the item chosen for this cell.
                ComboBoxEventHandler = (sender, args) => { actionOnValueChange(cb.SelectedItem); };
                cb.DropDownClosed += ComboBoxEventHandler;
            }
        }
    }

    private void StartEditing(IComparam parameter, int rowIndex, int columnIndex)
    {
        // Text-table comparams get a combo cell listing the allowed texts, with the drop-down
        // width fitted to the widest text plus 10 percent; for example, a widest text of 200 px
        // gives 200 + 20 = 220.
        if (parameter.ValueRestrictions is IPmECUDiagnostics2TexttableRestrictions)
        {
            var value = comparamsGridView.Rows[rowIndex].Cells[columnIndex].Value;
            comparamsGridView.Columns[columnIndex].CellTemplate = new DataGridViewComboBoxCell();
            var comboBox = new DataGridViewComboBoxCell {Value = value, FlatStyle = FlatStyle.Popup};
            var restrictions = parameter.ValueRestrictions as IPmECUDiagnostics2TexttableRestrictions;
            var longest = 0;
            // Measures with the bold grid font in configured-values mode, otherwise with the
            // cell's style font or the default control font.
            var font = comparamsConfiguration.ComparamsHandling == ProtocolParameterSetHandling.UseConfiguredValues 
                ? new Font(comparamsGridView.Font, FontStyle.Bold) : comboBox.Style.Font ?? Control.DefaultFont;
            
            foreach (string text in restrictions)
            {
                comboBox.Items.Add(text);
                var lenght = TextRenderer.MeasureText(text, font).Width;
                longest = Math.Max(lenght, longest);
            }

            comboBox.DropDownWidth = longest + (int)(longest*0.1);
            comparamsGridView.Rows[rowIndex].Cells[columnIndex] = comboBox;
        }

        var comparam = GetComparamFromRow(rowIndex);
        // editingCellValue starts as the current value, so ending an edit without changes writes
        // the same text back.
        editingCellValue = comparam != null ? comparam.ValueAsString : null;
        comparamsGridView.BeginEdit(true);
        // Combo editors open their list at once, so a single click shows the choices.
        if (comparamsGridView.EditingControl is ComboBox cb)
        {
            cb.DroppedDown = true;
        }
    }

    private void TabbedPane_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The description is cleared first and then refilled for the tab that is now shown.
        textBoxDescription.Text = string.Empty;
        switch (TabbedPane.SelectedIndex)
        {
            case 0:
                if (comparamsConfiguration != null)
                {
                    if(comparamsGridView.SelectedRows.Count > 0){
                        var comparam = GetComparamFromRow(comparamsGridView.SelectedRows[0].Index);
                        
                        textBoxDescription.Text = comparam.Description;
                    }
                    else if (comparamsConfiguration.IsEmpty)
                    {
                        textBoxDescription.Text = string.Format(
                            DiagDeviceExtension2Resources.COMPARAMS_CONTROL_WARNING_IF_NO_COMPARAMS_AVAILABLE,
                            activeLogicalLink.DisplayName);
                    }
                }

                break;
            case 1:
                // Resetting the previous cell means the first cell entered on this tab starts
                // editing, even if it was the last one left.
                connectionCheckPreviousColumnIndex = -1;
                connectionCheckPreviousRowIndex = -1;
                if (ConnectionCheckTreeView.SelectedCells.Count > 0)
                {
                    var description =
                        ConnectionCheckTreeView[ConnectionCheckSettingSelectionColumn.Index,
                            ConnectionCheckTreeView.SelectedCells[0].RowIndex].Tag;

                    if (description != null)
                    {
                        textBoxDescription.Text = description.ToString();
                    }
                }

                break;
        }
    }

    #endregion Private Methods

    #region Private Designer Methods

    #region Designer Fields

    private System.ComponentModel.IContainer components;
    private Label labelLogicalLinks;
    private ComboBox logicalLinksCombobox;
    private TextBox textBoxDescription;
    private TabControl TabbedPane;
    private TabPage ComparamSettings;
    private Button buttonResetAllValues;
    private DataGridView comparamsGridView;
    private TabPage ConnectionCheckSettings;
    private CheckBox checkboxUseConfiguredValues;
    private DataGridTreeView ConnectionCheckTreeView;
    private DataGridTreeViewColumn ConnectionCheckSettingSelectionColumn;
    private DataGridViewColumn ConnectionCheckSettingsValueColumn;
    private RadioButton ExpandTopLevel;
    private RadioButton CollapseAll;
    private RadioButton ExpandAll;
    private DataGridViewTextBoxColumn NameColumn;
    private DataGridViewTextBoxColumn ActiveValueColumn;
    private DataGridViewImageColumn DifferenceActiveColumn;
    private DataGridViewImageColumn DifferenceColumn;
    private DataGridViewTextBoxColumn DefaultValueColumn;
    private DataGridViewTextBoxColumn UnitColumn;
    private DataGridViewTextBoxColumn ValueRangeColumn;
    private DataGridViewTextBoxColumn ClassColumn;

    #endregion Designer Fields

    #region Protected Methods

    /// <summary>
    /// Disposes the designer components container when called from Dispose rather than from a
    /// finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    #endregion Protected Methods

    #region Private Methods

    /// <summary>
    /// Designer layout; the texts set here are replaced by resource strings in the private
    /// constructor, and the Value and Reset columns are added there. EditMode is
    /// EditProgrammatically, so cells open only through the BeginEdit calls in the editing helpers.
    /// </summary>
    private void InitializeComponent()
    {
        labelLogicalLinks = new Label();
        logicalLinksCombobox = new ComboBox();
        textBoxDescription = new TextBox();
        TabbedPane = new TabControl();
        ComparamSettings = new TabPage();
        checkboxUseConfiguredValues = new CheckBox();
        buttonResetAllValues = new Button();
        comparamsGridView = new DataGridView();
        NameColumn = new DataGridViewTextBoxColumn();
        ActiveValueColumn = new DataGridViewTextBoxColumn();
        DifferenceActiveColumn = new DataGridViewImageColumn();
        DifferenceColumn = new DataGridViewImageColumn();
        DefaultValueColumn = new DataGridViewTextBoxColumn();
        UnitColumn = new DataGridViewTextBoxColumn();
        ValueRangeColumn = new DataGridViewTextBoxColumn();
        ClassColumn = new DataGridViewTextBoxColumn();
        ConnectionCheckSettings = new TabPage();
        CollapseAll = new RadioButton();
        ExpandAll = new RadioButton();
        ExpandTopLevel = new RadioButton();
        TabbedPane.SuspendLayout();
        ComparamSettings.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize) comparamsGridView).BeginInit();
        ConnectionCheckSettings.SuspendLayout();
        SuspendLayout();
        // 
        // labelLogicalLinks
        // 
        labelLogicalLinks.AutoSize = true;
        labelLogicalLinks.Cursor = Cursors.Arrow;
        labelLogicalLinks.Location = new Point(3, 9);
        labelLogicalLinks.Name = "labelLogicalLinks";
        labelLogicalLinks.Size = new Size(97, 13);
        labelLogicalLinks.TabIndex = 13;
        labelLogicalLinks.Text = "Select Logical Link";
        // 
        // logicalLinksCombobox
        // 
        logicalLinksCombobox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        logicalLinksCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
        logicalLinksCombobox.FormattingEnabled = true;
        logicalLinksCombobox.Location = new Point(106, 6);
        logicalLinksCombobox.Name = "logicalLinksCombobox";
        logicalLinksCombobox.Size = new Size(480, 21);
        logicalLinksCombobox.Sorted = true;
        logicalLinksCombobox.TabIndex = 0;
        logicalLinksCombobox.SelectedIndexChanged += OnLogicalLinksListboxSelectedIndexChanged;
        // 
        // textBoxDescription
        // 
        textBoxDescription.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
        textBoxDescription.Location = new Point(0, 514);
        textBoxDescription.Multiline = true;
        textBoxDescription.Name = "textBoxDescription";
        textBoxDescription.ReadOnly = true;
        textBoxDescription.ScrollBars = ScrollBars.Both;
        textBoxDescription.Size = new Size(600, 83);
        textBoxDescription.TabIndex = 19;
        // 
        // TabbedPane
        // 
        TabbedPane.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        TabbedPane.Controls.Add(ComparamSettings);
        TabbedPane.Controls.Add(ConnectionCheckSettings);
        TabbedPane.Location = new Point(0, 0);
        TabbedPane.Name = "TabbedPane";
        TabbedPane.Padding = new Point(0, 0);
        TabbedPane.SelectedIndex = 0;
        TabbedPane.Size = new Size(600, 508);
        TabbedPane.TabIndex = 22;
        TabbedPane.SelectedIndexChanged += TabbedPane_SelectedIndexChanged;
        // 
        // ComparamSettings
        // 
        ComparamSettings.Controls.Add(checkboxUseConfiguredValues);
        ComparamSettings.Controls.Add(buttonResetAllValues);
        ComparamSettings.Controls.Add(labelLogicalLinks);
        ComparamSettings.Controls.Add(logicalLinksCombobox);
        ComparamSettings.Controls.Add(comparamsGridView);
        ComparamSettings.Location = new Point(4, 22);
        ComparamSettings.Margin = new Padding(0);
        ComparamSettings.Name = "ComparamSettings";
        ComparamSettings.Padding = new Padding(3);
        ComparamSettings.Size = new Size(592, 482);
        ComparamSettings.TabIndex = 0;
        ComparamSettings.Text = "Communication Parameters";
        ComparamSettings.UseVisualStyleBackColor = true;
        // 
        // checkboxUseConfiguredValues
        // 
        checkboxUseConfiguredValues.AutoSize = true;
        checkboxUseConfiguredValues.Location = new Point(6, 37);
        checkboxUseConfiguredValues.Name = "checkboxUseConfiguredValues";
        checkboxUseConfiguredValues.Size = new Size(188, 17);
        checkboxUseConfiguredValues.TabIndex = 11;
        checkboxUseConfiguredValues.Text = "Use Configured ComParam Values";
        checkboxUseConfiguredValues.UseVisualStyleBackColor = true;
        checkboxUseConfiguredValues.CheckedChanged += OnUseComparamValueCheckedChanged;
        //
        // buttonResetAllValues
        // 
        buttonResetAllValues.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        buttonResetAllValues.Location = new Point(434, 33);
        buttonResetAllValues.Name = "buttonResetAllValues";
        buttonResetAllValues.Size = new Size(155, 23);
        buttonResetAllValues.TabIndex = 10;
        buttonResetAllValues.Text = "Reset All Values";
        buttonResetAllValues.UseVisualStyleBackColor = true;
        buttonResetAllValues.Click += OnButtonResetAllValuesClick;
        // 
        // comparamsGridView
        // 
        comparamsGridView.AllowUserToAddRows = false;
        comparamsGridView.AllowUserToDeleteRows = false;
        comparamsGridView.AllowUserToResizeRows = false;
        comparamsGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        comparamsGridView.BackgroundColor = SystemColors.Window;
        comparamsGridView.BorderStyle = BorderStyle.Fixed3D;
        comparamsGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        comparamsGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        comparamsGridView.Columns.AddRange(NameColumn, ActiveValueColumn, DifferenceActiveColumn, DifferenceColumn,
            DefaultValueColumn, UnitColumn, ValueRangeColumn, ClassColumn);
        comparamsGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
        comparamsGridView.GridColor = SystemColors.ControlLight;
        comparamsGridView.Location = new Point(6, 62);
        comparamsGridView.MultiSelect = false;
        comparamsGridView.Name = "comparamsGridView";
        comparamsGridView.RowHeadersVisible = false;
        comparamsGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        comparamsGridView.Size = new Size(580, 414);
        comparamsGridView.StandardTab = true;
        comparamsGridView.TabIndex = 8;
        comparamsGridView.VirtualMode = true;
        comparamsGridView.CancelRowEdit += comparamsGridView_CancelRowEdit;
        comparamsGridView.CellBeginEdit += comparamsGridView_CellBeginEdit;
        comparamsGridView.CellClick += OnComparamsGridViewCellClick;
        comparamsGridView.CellEndEdit += OnComparamsGridViewCellEndEdit;
        comparamsGridView.CellFormatting += comparamsGridView_CellFormatting;
        comparamsGridView.CellLeave += OnComparamsGridViewCellLeave;
        comparamsGridView.CellValueNeeded += comparamsGridView_CellValueNeeded;
        comparamsGridView.CellValuePushed += comparamsGridView_CellValuePushed;
        comparamsGridView.CurrentCellDirtyStateChanged += OnComparamsGridViewCurrentCellDirtyStateChanged;
        comparamsGridView.RowDirtyStateNeeded += comparamsGridView_RowDirtyStateNeeded;
        comparamsGridView.RowValidated += comparamsGridView_RowValidated;
        comparamsGridView.SelectionChanged += OnComparamsGridViewSelectionChanged;
        comparamsGridView.KeyDown += OnComparamsGridViewKeyDown;
        comparamsGridView.CellPainting += ComparamsGridViewOnCellPainting;
        // 
        // NameColumn
        // 
        NameColumn.HeaderText = @"Name";
        NameColumn.Name = @"NameColumn";
        NameColumn.ReadOnly = true;
        NameColumn.Width = 120;
        // 
        // ActiveValueColumn
        // 
        ActiveValueColumn.HeaderText = @"Active Value";
        ActiveValueColumn.Name = @"ActiveValue";
        ActiveValueColumn.Width = 120;
        // 
        // DifferenceActiveColumn
        // 
        DifferenceActiveColumn.FillWeight = 1F;
        DifferenceActiveColumn.HeaderText = @"Diff Active";
        DifferenceActiveColumn.Name = @"DiffActive";
        DifferenceActiveColumn.ReadOnly = true;
        DifferenceActiveColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        DifferenceActiveColumn.Width = 40;
        // 
        // DifferenceColumn
        // 
        DifferenceColumn.FillWeight = 1F;
        DifferenceColumn.HeaderText = @"Diff";
        DifferenceColumn.Name = @"DifferenceColumn";
        DifferenceColumn.ReadOnly = true;
        DifferenceColumn.Resizable = DataGridViewTriState.True;
        DifferenceColumn.SortMode = DataGridViewColumnSortMode.Automatic;
        DifferenceColumn.Width = 40;
        // 
        // DefaultValueColumn
        // 
        DefaultValueColumn.HeaderText = @"Default Value";
        DefaultValueColumn.Name = @"DefaultValueColumn";
        DefaultValueColumn.Width = 120;
        // 
        // UnitColumn
        // 
        UnitColumn.FillWeight = 1F;
        UnitColumn.HeaderText = @"Unit";
        UnitColumn.Name = @"UnitColumn";
        UnitColumn.ReadOnly = true;
        UnitColumn.Width = 40;
        // 
        // ValueRangeColumn
        // 
        ValueRangeColumn.HeaderText = @"Value Range";
        ValueRangeColumn.Name = @"ValueRangeColumn";
        ValueRangeColumn.ReadOnly = true;
        // 
        // ClassColumn
        // 
        ClassColumn.HeaderText = @"ClassColumn";
        ClassColumn.Name = @"ClassColumn";
        ClassColumn.ReadOnly = true;
        //
        // ConnectionCheckSettings
        // 
        InitializeConnectionCheckView();
        ConnectionCheckSettings.Controls.Add(CollapseAll);
        ConnectionCheckSettings.Controls.Add(ExpandAll);
        ConnectionCheckSettings.Controls.Add(ExpandTopLevel);
        ConnectionCheckSettings.Controls.Add(ConnectionCheckTreeView);
        ConnectionCheckSettings.Location = new Point(4, 22);
        ConnectionCheckSettings.Name = "ConnectionCheckSettings";
        ConnectionCheckSettings.Padding = new Padding(3);
        ConnectionCheckSettings.Size = new Size(592, 482);
        ConnectionCheckSettings.TabIndex = 1;
        ConnectionCheckSettings.Text = "Connection Check";
        ConnectionCheckSettings.UseVisualStyleBackColor = true;
        // 
        // CollapseAll
        // 
        CollapseAll.Image = DiagDeviceExtension2Resources.collapse;
        CollapseAll.Location = new Point(58, 6);
        CollapseAll.Name = "CollapseAll";
        CollapseAll.Size = new Size(23, 23);
        CollapseAll.TabIndex = 2;
        CollapseAll.UseVisualStyleBackColor = true;
        CollapseAll.Appearance = Appearance.Button;
        CollapseAll.Click += CollapseAllOnClick;
        // 
        // ExpandAll
        // 
        ExpandAll.Image = DiagDeviceExtension2Resources.expandall;
        ExpandAll.Location = new Point(32, 6);
        ExpandAll.Name = "ExpandAll";
        ExpandAll.Size = new Size(23, 23);
        ExpandAll.TabIndex = 1;
        ExpandAll.UseVisualStyleBackColor = true;
        ExpandAll.Appearance = Appearance.Button;
        ExpandAll.Click += ExpandAllOnClick;
        // 
        // ExpandTopLevel
        // 
        ExpandTopLevel.Image = DiagDeviceExtension2Resources.toplevel;
        ExpandTopLevel.Location = new Point(6, 6);
        ExpandTopLevel.Name = "ExpandTopLevel";
        ExpandTopLevel.Size = new Size(23, 23);
        ExpandTopLevel.TabIndex = 0;
        ExpandTopLevel.UseVisualStyleBackColor = true;
        ExpandTopLevel.Appearance = Appearance.Button;
        ExpandTopLevel.Click += ExpandTopLevelOnClick;
        // 
        // ProtocolParametersControl
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Controls.Add(TabbedPane);
        Controls.Add(textBoxDescription);
        Cursor = Cursors.Default;
        Name = "ProtocolParametersControl";
        Size = new Size(600, 600);
        TabbedPane.ResumeLayout(false);
        ComparamSettings.ResumeLayout(false);
        ComparamSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize) comparamsGridView).EndInit();
        ConnectionCheckSettings.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Builds the tree grid with the setting column, then inserts at index 1 the Value column that
    /// the tree handlers address as column 1. Both grids share the same CellPainting handler.
    /// </summary>
    private void InitializeConnectionCheckView()
    {
        ConnectionCheckTreeView = new DataGridTreeView();
        ConnectionCheckSettings.SuspendLayout();
        ConnectionCheckSettings.Controls.Add(ConnectionCheckTreeView);
        ConnectionCheckSettingSelectionColumn = new DataGridTreeViewColumn();
        ConnectionCheckSettingSelectionColumn.FillWeight = 60;
        ConnectionCheckSettingSelectionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        // 
        // ConnectionCheckTreeView
        //           
        ConnectionCheckTreeView.AllowUserToAddRows = false;
        ConnectionCheckTreeView.AllowUserToDeleteRows = false;
        ConnectionCheckTreeView.AllowUserToResizeRows = false;
        ConnectionCheckTreeView.AllowUserToResizeColumns = true;
        ConnectionCheckTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        ConnectionCheckTreeView.BackgroundColor = SystemColors.Window;
        ConnectionCheckTreeView.BorderStyle = BorderStyle.FixedSingle;
        ConnectionCheckTreeView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        ConnectionCheckTreeView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        ConnectionCheckTreeView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        ConnectionCheckTreeView.Columns.AddRange(ConnectionCheckSettingSelectionColumn);
        ConnectionCheckTreeView.EditMode = DataGridViewEditMode.EditProgrammatically;
        ConnectionCheckTreeView.GridColor = SystemColors.ControlLight;
        ConnectionCheckTreeView.Location = new Point(6, 32);
        ConnectionCheckTreeView.MultiSelect = false;
        ConnectionCheckTreeView.Name = "connectionCheckGridView";
        ConnectionCheckTreeView.RowHeadersVisible = false;
        ConnectionCheckTreeView.ColumnHeadersVisible = false;
        ConnectionCheckTreeView.CheckBoxes = false;
        ConnectionCheckTreeView.CellBorderStyle = DataGridViewCellBorderStyle.Single; 
        ConnectionCheckTreeView.ShowLines = false;
        ConnectionCheckTreeView.SelectionMode = DataGridViewSelectionMode.CellSelect;
        ConnectionCheckTreeView.Size = new Size(580, 444);
        ConnectionCheckTreeView.StandardTab = true;
        ConnectionCheckTreeView.TabIndex = 8;
        ConnectionCheckTreeView.BorderStyle = BorderStyle.Fixed3D;
        ConnectionCheckSettings.ResumeLayout(false);
        ConnectionCheckSettings.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)ConnectionCheckTreeView).EndInit();
        ConnectionCheckSettingsValueColumn = new DataGridViewColumn
        {
            CellTemplate = new DataGridViewTextBoxCell(),
            SortMode = DataGridViewColumnSortMode.Automatic,
            HeaderText = @"Value",
            ReadOnly = false,
            FillWeight = 40,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
        };
        
        ConnectionCheckTreeView.Columns.Insert(1, ConnectionCheckSettingsValueColumn);
        ConnectionCheckTreeView.ShowCellToolTips = false;
        ConnectionCheckTreeView.CellEnter += ConnectionCheckTreeView_CellEnter;
        ConnectionCheckTreeView.CellLeave += ConnectionCheckTreeView_CellLeave;
        ConnectionCheckTreeView.CellEndEdit += ConnectionCheckTreeView_CellEndEdit;
        ConnectionCheckTreeView.CellFormatting += ConnectionCheckTreeView_CellFormatting;
        ConnectionCheckTreeView.CellContentClick += ConnectionCheckTreeViewOnCellContenClicked;
        // Double clicks on cell content run the same handler as single clicks.
        ConnectionCheckTreeView.CellContentDoubleClick += ConnectionCheckTreeViewOnCellContenClicked;
        ConnectionCheckTreeView.CellPainting += ComparamsGridViewOnCellPainting;
    }
    

    #endregion Private Methods

    #endregion Private Designer Methods
}
