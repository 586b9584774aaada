/*
 * Builds a wizard page that edits a diagnostics database: its name, the list of files it will add,
 * replace or remove, and an optional database template that, once selected, locks the file list.
 * Each file action (add, reload, remove, remove all, deselect template) changes the database
 * object first and then calls InitData, which rebuilds the grid from the database's visible files
 * and runs ButtonsEnabledCheck. The sort column, sort direction and "show removed" choice are
 * mirrored in fields, in the context menu check marks and in the configuration adapter, which
 * persists them across instances. When the wizard leaves the page, IsSwitchToNextPageAllowed
 * commits the name, pushes pending changes through UpdateFromWizard and checks the server and
 * vehicle preconditions. PaneEntered must run before the page is used, since it applies a pending
 * new database name and clears the changed flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.HelpAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.VariableFramework.VariableDescriptionModel;
using torneTec.Common.Wizard;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
  public partial class DatabaseFilesControl : UserControl, IWizardPane, IWizardPaneFlowControl, IWizardInhibitNextPage, IWizardCaptionStringProvider, IHelpIDSupporter
  {
    /// <summary>
    /// Persists the show-removed flag, sort column index and sort direction, so a new instance of
    /// the page reopens with the same view.
    /// </summary>
    private readonly ICmnDSConfigurationAdapter configurationAdapter;
    private readonly PmECUDiagnostics2DatabaseBase database;
    /// <summary>
    /// The four icons below stand in for ModifyFileFlag values in the action column during cell
    /// formatting.
    /// </summary>
    private readonly Bitmap deleteIcon;
    /// <summary>
    /// Hosts the files grid and its columns, and is created in the private constructor with this
    /// page as its argument; the grid and column references used throughout the class come from it.
    /// </summary>
    private readonly FilesControl filesControl;
    private readonly IMessageHandlerWrapper messageHandlerWrapper;
    private readonly Bitmap newIcon;
    private readonly ODXTemplateInfoControl odxTemplateControl;
    private readonly Bitmap replaceIcon;
    /// <summary>
    /// Created in the public constructor and disposed in Dispose.
    /// </summary>
    private readonly ToolTip toolTip;
    private readonly Bitmap unchangedIcon;
    private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;
    /// <summary>
    /// Indicates whether the database was changed or not
    /// </summary>
    private bool databaseChanged;
    /// <summary>
    /// Grid column index of the current sort; InitData passes it to Columns[...], so it must be a
    /// valid index, including the value read back from configuration.
    /// </summary>
    private int sortedColumnIndex;
    /// <summary>
    /// Current sort direction, kept in step with sortedColumnIndex and with the six sort menu
    /// items.
    /// </summary>
    private DiagnosticsWizardPagesHelper.SortingType sortingType;

    /// <summary>
    /// Chains to the private constructor first, so the designer controls and filesControl exist
    /// before any field or menu item below is touched.
    /// </summary>
    public DatabaseFilesControl(PmECUDiagnostics2DatabaseBase database, DiagnosticsWizardPagesHelper wizardPagesHelper, IuiHelper uiHelper, IMessageHandlerWrapper messageHandlerWrapper,
                                IDeviceConfigurationAccess deviceConfigurationAccess, IDeviceStateAccess deviceStateAccess, IDatabasesManagement databasesManagement)
      : this()
    {
      odxTemplateControl = new ODXTemplateInfoControl();
      this.messageHandlerWrapper = messageHandlerWrapper;
      DeviceConfigurationAccess = deviceConfigurationAccess;
      DatabasesManagement = databasesManagement;
      DeviceState = deviceStateAccess;
      toolTip = new ToolTip();
      configurationAdapter = new CmnDSConfigurationAdapter();
      this.database = database;
      this.wizardPagesHelper = wizardPagesHelper;

      // Setting Checked from false to true raises CheckStateChanged, which runs OnStripMenuClick
      // and therefore InitData before sortingType and sortedColumnIndex are loaded below; the
      // InitData call at the end of the constructor rebuilds the grid with the loaded sort.
      stripMenuShowRemoved.Checked = configurationAdapter.DatabaseFilesControlShowRemovedFiles == 1;
      // Stored as an int, so any value the configuration holds is cast without range checking.
      sortingType = (DiagnosticsWizardPagesHelper.SortingType) configurationAdapter.DatabaseFilesControlSortingType;
      sortedColumnIndex = configurationAdapter.DatabaseFilesControlSortingColumnIndex;

      // Only the action and extension columns are tested explicitly; any other stored index, the
      // name column included, checks one of the file name items.
      if (sortedColumnIndex == filesControl.ActionColumn.Index)
      {
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByAction.Checked = true;
        }
        else
        {
          stripMenuSortByActionDescending.Checked = true;
        }
      }
      else if (sortedColumnIndex == filesControl.ExtensionColumn.Index)
      {
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByType.Checked = true;
        }
        else
        {
          stripMenuSortByTypeDescending.Checked = true;
        }
      }
      else
      {
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByName.Checked = true;
        }
        else
        {
          stripMenuSortByNameDescending.Checked = true;
        }
      }

      // Files Control inside File Tab
      filesControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      // Sizing the child to the panel before adding it lets the four-way anchor keep it filling
      // the panel as the page resizes.
      filesControl.Size = filesPanel.Size;
      filesPanel.Controls.Add(filesControl);
      // Template Control inside Template Tab
      odxTemplateControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      odxTemplateControl.Size = templateInfoPanel.Size;
      templateInfoPanel.Controls.Add(odxTemplateControl);

      // The designer adds the files page first and the template page second, so index 0 is files
      // and index 1 is template everywhere in this class.
      var filesTabPage = this.tabControl.TabPages[0];
      var templateTabPage = this.tabControl.TabPages[1];

      // Opens on the template tab when a template is selected, because the file list can't be
      // edited then; otherwise the template tab stays disabled.
      if (this.database.SelectedOdxTemplate != null)
      {
        this.tabControl.TabPages[1].Enabled = true;
        this.tabControl.SelectTab(this.tabControl.TabPages[1]);
      }
      else
      {
        this.tabControl.TabPages[1].Enabled = false;
        this.tabControl.SelectTab(this.tabControl.TabPages[0]);
      }

      templateTabPage.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_UpdateControlPandel_Template_Infos;
      filesTabPage.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_UpdateControlPandel_Files;

      // Any change to the database's internal file list raises PaneConfigurationChanged through
      // DatabaseFilesListChanged, even when the grid itself is not rebuilt.
      this.database.DatabaseFilesInternal.ListChanged += DatabaseFilesListChanged;

      // firstInit is true so the name text box is filled from database.Name; keepSelection is
      // false because the grid is still empty.
      InitData(false, true);
    }

    /// <summary>
    /// Shared setup for the public constructor: builds the designer controls, creates the files
    /// control, loads icons and replaces designer texts with resource strings.
    /// </summary>
    private DatabaseFilesControl()
    {
      InitializeComponent();

      // Must come after InitializeComponent and before any use of filesControl, including the
      // column header texts set a few lines below.
      this.filesControl = new FilesControl(this);

      #region control init
      this.databaseChanged = false;
      this.replaceIcon = DiagDeviceExtension2Resources.Reload;
      this.unchangedIcon = DiagDeviceExtension2Resources.unchangedIcon;
      this.newIcon = DiagDeviceExtension2Resources.newIcon;
      this.deleteIcon = DiagDeviceExtension2Resources.removeIcon;

      // manually set gui labels with capitalized properties
      this.filesControl.FilenameColumn.HeaderText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_COLUMN_FILENAME;
      this.filesControl.ExtensionColumn.HeaderText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_COLUMN_EXTENSION;
      this.lblODXDBName.Text = DiagDeviceExtension2Resources.PROPERTY_DIAG_DATABASE_NAME_DISPLAY_NAME;
      this.btnImport.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Add____;
      this.btnRemove.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_BTN_REMOVE;
      this.btnRemoveAll.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_BTN_REMOVE_ALL;
      this.BtnReload.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_BTN_RELOAD;
      this.stripMenuAddFiles.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_ADD_FILES;
      this.stripMenuRemoveFiles.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_REMOVE_SELECTED_FILES;
      this.stripMenuRemoveAll.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_REMOVE_ALL;
      this.stripMenuSort.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_TITLE;
      this.stripMenuSortByAction.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILEACTION_ASCENDING;
      this.stripMenuSortByActionDescending.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILEACTION_DESCENDING;
      this.stripMenuSortByName.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILENAME_ASCENDING;
      this.stripMenuSortByNameDescending.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILENAME_DESCENDING;
      this.stripMenuSortByType.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILETYPE_ASCENDING;
      this.stripMenuSortByTypeDescending.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SORT_BY_SUBMENU_ITEM_BY_FILETYPE_DESCENDING;
      this.databaseConfigurationButton.Text = DiagDeviceExtension2Resources.GUI_DATABASE_CONFIGURATION_BUTTON;
      this.stripMenuShowRemoved.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_SHOW_REMOVED_FILES;
      this.stripMenuReload.Text = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_CONTEXT_MENU_RELOAD_FILES;

      // All three file buttons start disabled; ButtonsEnabledCheck enables them once InitData has
      // built the grid.
      this.btnRemoveAll.Enabled = false;
      this.BtnReload.Enabled = false;
      this.btnRemove.Enabled = false;
      this.selectTemplateButton.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Add____;
      // Holds the tooltips of the two template buttons; it is local, so Dispose does not reach it.
      var toolTipTemplateActions = new ToolTip();
      toolTipTemplateActions.SetToolTip(this.selectTemplateButton, DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_);
      toolTipTemplateActions.SetToolTip(this.deselectTemplateButton, DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Remove_the_ODX_database_template_from_device_);
      this.deselectTemplateButton.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Deselect;
      this.filesLable.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Files;
      this.templatesLabel.Text = DiagDeviceExtension2Resources.DatabaseFilesControl_DatabaseFilesControl_Templates;

      #endregion
    }

    #region IWizardPane
    public event EventHandler PaneConfigurationChanged;

    /// <summary>
    /// Fixed help identifier; PaneEntered also writes it into wizardPagesHelper.ActiveWizardPageID
    /// and PaneLeft resets that to 0.
    /// </summary>
    public int HelpID
    {
      get { return 11178; }
    }

    /// <summary>
    /// Getter with side effects: it commits the name, may write the database through
    /// UpdateFromWizard, and shows messages. Every check that fails returns false, and later checks
    /// are skipped.
    /// </summary>
    public bool IsSwitchToNextPageAllowed
    {
      get
      {
        // A rejected name has already been reported and reset in the text box by SetDBName, so
        // leaving the page is refused without further checks.
        if (!SetDBName())
        {
          return false;
        }

        // databaseChanged is set here and nowhere else to true; the DatabaseChanged property
        // reports it until PaneEntered or Reset clears it.
        databaseChanged = database.HasDatabaseChanged;
        if (databaseChanged)
        {
          // Disables the name box, grid and file buttons and shows the wait cursor while the
          // database is updated.
          showWaitState();


          // ConfigurationChanged is only ever OR-ed here, so a change recorded by an earlier page
          // or pass is never cleared by this page.
          wizardPagesHelper.ConfigurationChanged = wizardPagesHelper.ConfigurationChanged || database.HasDatabaseChanged;
          // Both flags are read before UpdateFromWizard runs, so they describe the edits made on
          // this page, not the state after the update.
          wizardPagesHelper.LogicalLinkRelevantChange = database.DatabaseFilesInternal.Dirty;

          // When the update fails, the grid is rebuilt from the database keeping the selected
          // names, the controls are re-enabled and the user stays on the page.
          if (!database.UpdateFromWizard())
          {
            InitData(true, false);
            returnFromWaitState();
            return false;
          }

          returnFromWaitState();

        }

        // Checked after the database update, so a database change is written even when the server
        // state then blocks the page switch.
        if (DeviceConfigurationAccess.ServerState == ServerStates.SERVER_STATE_UNKNOWN)
        {
          // server was not started - no deep check:
          IDS_NO_D3_SERVER_STARTED serverNotStartedMessage = new IDS_NO_D3_SERVER_STARTED();
          messageHandlerWrapper.DisplayMessage(serverNotStartedMessage);
          return false;
        }
        // An empty vehicle list after the update blocks the page switch with an error message.
        if (database.VehicleSelection.Vehicles.Count == 0)
        {
          IDS_ERROR_NO_VI_FOR_ODX noodxmessage = new IDS_ERROR_NO_VI_FOR_ODX();
          messageHandlerWrapper.DisplayMessage(noodxmessage);
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Returns true only when all three checks pass: the optimize setting, if on, matches the
    /// database mode; the database can be updated; and it holds at least one file.
    /// </summary>
    public bool PaneConfigurationComplete
    {
      get
      {
        if (database.OptimizeDatabase && !database.IsDatabaseInModeToOptimize)
        {
          return false;
        }
        if (!database.IsDatabaseInModeToUpdate)
        {
          return false;
        }
        // The count comes from DatabaseFiles, not from the grid rows, so files shown only through
        // "show removed" do not make the pane complete.
        if (database.DatabaseFiles.Count <= 0)
        {
          return false;
        }

        return true;
      }
    }

    public string CaptionString
    {
      get { return DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_TITLE_WIZARD_PAGE; }
    }
    #endregion

    #region IWizardPanel Members
    /// <summary>
    /// Exposes the flag captured in IsSwitchToNextPageAllowed; it reads false until the user has
    /// tried to leave the page with changes.
    /// </summary>
    public bool DatabaseChanged
    {
      get { return databaseChanged; }
    }

    protected IDatabasesManagement DatabasesManagement { get; set; }

    protected IDeviceConfigurationAccess DeviceConfigurationAccess { get; set; }

    protected IDeviceStateAccess DeviceState { get; set; }

    #endregion

    /// <summary>
    /// Initialize all necessary fields
    /// </summary>
    /// <param name="keepSelection">if true, the grid view selection is restored</param>
    /// <param name="firstInit">Indicates whether this method was called for the first time</param>
    public void InitData(bool keepSelection, bool firstInit)
    {
      // With no database the grid is left untouched, but ButtonsEnabledCheck and the event below
      // still run.
      if (database != null)
      {
        // Refreshes the template info control, the template tab's enabled state and the context
        // menu before the grid is rebuilt.
        UpdateControlPandel();

        PmECUDiagnostics2DatabaseFilesInternal files = database.DatabaseFilesInternal;
        var selection = new HashSet<string>();

        // Selection is remembered by file name, because rows are cleared and re-created, so row
        // indexes and objects do not survive the rebuild.
        if (keepSelection)
        {
          foreach (DataGridViewRow row in filesControl.FilesGridView.Rows)
          {
            if (row.Selected)
            {
              selection.Add(row.Cells[this.filesControl.FilenameColumn.Index].Value.ToString());
            }
          }
        }

        filesControl.FilesGridView.Rows.Clear();
        // Files with Valid set are always listed; files without it appear only in "show removed"
        // mode, and then only when they are marked for deletion.
        foreach (PmECUDiagnostics2DatabaseFile file in files.GetAllVisibleFiles())
        {
          if (file.Valid)
          {
            // The modification flag goes into the action column as the raw enum value;
            // OnFilesGridViewCellFormatting casts that column's value to ModifyFileFlag and turns
            // it into an icon.
            int index = filesControl.FilesGridView.Rows.Add(file.ModificationType, file.Name, file.Extension);
            filesControl.FilesGridView.Rows[index].Selected = selection.Contains(file.Name);
          }
          else if (stripMenuShowRemoved.Checked)
          {
            // Valid is raised only while ModificationType is read and is set back to false
            // afterwards, the same raise-and-restore pattern CheckIfReloadAllowed and
            // UpdateDetails use around reads of a file.
            file.Valid = true;
            if (file.ModificationType == ModifyFileFlag.MOD_FILE_FLAG_DELETE)
            {
              int index = filesControl.FilesGridView.Rows.Add(file.ModificationType, file.Name, file.Extension);
              filesControl.FilesGridView.Rows[index].Selected = selection.Contains(file.Name);
            }

            file.Valid = false;
          }
        }

        // Re-applies the remembered sort after every rebuild, because the freshly added rows are
        // in the order GetAllVisibleFiles returns.
        this.filesControl.FilesGridView.Sort(this.filesControl.FilesGridView.Columns[sortedColumnIndex], (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING) ? ListSortDirection.Ascending : ListSortDirection.Descending);

        if (firstInit)
        {
          // Only the first initialisation overwrites the name box, so a name the user typed but
          // has not committed survives later rebuilds.
          dbNameTextBox.Text = database.Name;
        }

        // selection counts the names captured before the rebuild, not the rows matched afterwards;
        // with nothing captured the first row is selected, but if every captured name is gone no
        // row ends up selected.
        if (selection.Count == 0)
        {
          foreach (DataGridViewRow row in filesControl.FilesGridView.Rows)
          {
            row.Selected = false;
          }
          if (this.filesControl.FilesGridView.Rows.Count > 0)
          {
            this.filesControl.FilesGridView.Rows[0].Selected = true;
          }
        }
      }
      ButtonsEnabledCheck();

      // Raised after every rebuild, whether or not the file list actually changed.
      if (PaneConfigurationChanged != null)
      {
        PaneConfigurationChanged(this, new EventArgs());
      }
    }

    /// <summary>
    /// Called when a column header was clicked.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">mouse event arguments</param>
    public void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Clicking the sorted column flips the direction; clicking any other column starts
      // ascending. For example, name ascending, then a click on name gives name descending, then a
      // click on the extension column gives extension ascending.
      if (sortedColumnIndex == e.ColumnIndex)
      {
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          sortingType = DiagnosticsWizardPagesHelper.SortingType.DESCENDING;
        }
        else
        {
          sortingType = DiagnosticsWizardPagesHelper.SortingType.ASCENDING;
        }
      }
      else
      {
        sortingType = DiagnosticsWizardPagesHelper.SortingType.ASCENDING;
      }

      // The new sort is persisted right away, so it outlives this page instance even if the wizard
      // is cancelled.
      sortedColumnIndex = e.ColumnIndex;
      configurationAdapter.DatabaseFilesControlSortingColumnIndex = sortedColumnIndex;
      configurationAdapter.DatabaseFilesControlSortingType = (int)sortingType;

      // Exactly one of the six sort items is left checked, matching the new column and direction.
      // The method doesn't sort rows itself; only the context menu path and InitData call Sort.
      if (sortedColumnIndex == filesControl.ActionColumn.Index)
      {
        stripMenuSortByName.Checked = false;
        stripMenuSortByNameDescending.Checked = false;
        stripMenuSortByType.Checked = false;
        stripMenuSortByTypeDescending.Checked = false;
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByActionDescending.Checked = false;
          stripMenuSortByAction.Checked = true;
        }
        else
        {
          stripMenuSortByActionDescending.Checked = true;
          stripMenuSortByAction.Checked = false;
        }
      }
      else if (sortedColumnIndex == filesControl.ExtensionColumn.Index)
      {
        stripMenuSortByName.Checked = false;
        stripMenuSortByNameDescending.Checked = false;
        stripMenuSortByActionDescending.Checked = false;
        stripMenuSortByAction.Checked = false;
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByType.Checked = true;
          stripMenuSortByTypeDescending.Checked = false;
        }
        else
        {
          stripMenuSortByType.Checked = false;
          stripMenuSortByTypeDescending.Checked = true;
        }
      }
      else
      {
        stripMenuSortByType.Checked = false;
        stripMenuSortByTypeDescending.Checked = false;
        stripMenuSortByActionDescending.Checked = false;
        stripMenuSortByAction.Checked = false;
        if (sortingType == DiagnosticsWizardPagesHelper.SortingType.ASCENDING)
        {
          stripMenuSortByName.Checked = true;
          stripMenuSortByNameDescending.Checked = false;
        }
        else
        {
          stripMenuSortByNameDescending.Checked = true;
          stripMenuSortByName.Checked = false;
        }
      }
    }

    /// <summary>
    /// Called when the selection of the grid view has changed.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event arguments</param>
    public void OnFileSelectionChanged(object sender, EventArgs e)
    {
      UpdateDetails();
    }

    /// <summary>
    /// Called when a cell of the grid view is formatted.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event arguments</param>
    public void OnFilesGridViewCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Only the action column is translated; the cast requires that column's value to be a
      // ModifyFileFlag, and a flag outside the four cases keeps its raw value and tooltip.
      if (e.ColumnIndex == filesControl.ActionColumn.Index)
      {
        var action = (ModifyFileFlag)e.Value;
        DataGridViewCell cell = this.filesControl.FilesGridView[e.ColumnIndex, e.RowIndex];
        switch (action)
        {
          case ModifyFileFlag.MOD_FILE_FLAG_ADD:
            cell.ToolTipText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_ACTION_ADD_TOOL_TIP;
            e.Value = newIcon;
            break;
          case ModifyFileFlag.MOD_FILE_FLAG_CHANGE:
            cell.ToolTipText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_ACTION_REPLACE_TOOL_TIP;
            e.Value = replaceIcon;
            break;
          case ModifyFileFlag.MOD_FILE_FLAG_DELETE:
            cell.ToolTipText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_ACTION_REMOVE_TOOL_TIP;
            e.Value = deleteIcon;
            break;
          case ModifyFileFlag.MOD_FILE_FLAG_NONE:
            cell.ToolTipText = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_ACTION_NONE_TOOL_TIP;
            e.Value = unchangedIcon;
            break;
        }
      }
      // Runs for every formatted cell: with a template selected the grid is painted in the control
      // colour to look locked, otherwise in the window colour.
      if (this.database.SelectedOdxTemplate == null)
      {
        filesControl.ActionColumn.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
        e.CellStyle.BackColor = SystemColors.Window;
        this.filesControl.FilesGridView.BackgroundColor = SystemColors.Window;
      }
      else
      {
        filesControl.ActionColumn.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
        e.CellStyle.BackColor = SystemColors.Control;
        filesControl.FilesGridView.BackgroundColor = SystemColors.Control;
      }

    }

    /// <summary>
    /// Called when a key is released within the grid view.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">key event arguments</param>
    public void OnFilesGridViewKeyUp(object sender, KeyEventArgs e)
    {
      // Insert or numeric-keypad plus adds files; Delete or numeric-keypad minus removes the
      // selected ones. A single key release matches at most one of the two tests.
      if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.Add)
      {
        AddFiles();
      }
      if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Subtract)
      {
        RemoveSelectedFiles();
      }
    }

    public void OnFilesGridViewRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
    {
      // Clears the focus flag from the row's paint parts, so no focus rectangle is drawn around
      // the current cell.
      e.PaintParts &= ~DataGridViewPaintParts.Focus;
    }

    /// <summary>
    /// Is called after the pane was shown.
    /// </summary>
    public void PaneEntered()
    {
      // A name left by an earlier page is created and activated once, then cleared, so returning
      // to this page does not add it again.
      if (wizardPagesHelper.NewDatabaseName != null)
      {
        DeviceConfigurationAccess.AddDatabase(wizardPagesHelper.NewDatabaseName);
        DatabasesManagement.ActiveDatabaseName = wizardPagesHelper.NewDatabaseName;
        DeviceConfigurationAccess.GeneralFlagTracker.GeneralVarDescModification = true;
        wizardPagesHelper.NewDatabaseName = null;
        wizardPagesHelper.ConfigurationChanged = true;
      }

      // Each visit starts with the changed flag cleared; only IsSwitchToNextPageAllowed sets it
      // again.
      databaseChanged = false;

      wizardPagesHelper.ActiveWizardPageID = HelpID;
      fileDetailTextBox.Text = string.Empty;

      // Must come before InitData: it enables all four file buttons unconditionally, and the
      // ButtonsEnabledCheck inside InitData then sets them to their real state.
      returnFromWaitState();
      // firstInit is true, so the name box is reloaded from the database on every entry, dropping
      // an uncommitted edit.
      InitData(false, true);
      database.CheckIfBinaryFolderExsists();

      // Fills the detail box for whichever tab and row are selected after the rebuild.
      UpdateDetails();
    }

    /// <summary>
    /// Is called after the pane was left.
    /// </summary>
    public void PaneLeft()
    {
      // Undoes the wait cursor that showWaitState puts on the parent; Parent must still be set
      // when the wizard calls this.
      Parent.Cursor = Cursors.Default;
      wizardPagesHelper.ActiveWizardPageID = 0;
    }

    /// <summary>
    /// Reset the DatabaseChanged flag
    /// </summary>
    public void Reset()
    {
      databaseChanged = false;
    }

    /// <summary>
    /// Is called when the wizard was canceled.
    /// </summary>
    public void WizardCanceled()
    {
      // Without an existing platform the change flags are left as they are; otherwise any
      // optimize, version or file list change marks the configuration as changed.
      if (DeviceState.ExsitsPlatform)
      {
        wizardPagesHelper.ConfigurationChanged =
            wizardPagesHelper.ConfigurationChanged || DeviceConfigurationAccess.GeneralFlagTracker.OptimizeDatabaseTracker.FlagChanged ||
            DeviceConfigurationAccess.GeneralFlagTracker.OdxVersionTracker.FlagChanged || database.DatabaseFilesInternal.Dirty;
      }
    }

    /// <summary>
    /// Is called when the last page changed to finished
    /// </summary>
    public void WizardFinished()
    {
    }

    private void AddFiles()
    {
      // When the device can't be configured, no files are added, but the grid is still rebuilt
      // below.
      if (wizardPagesHelper.CheckDeviceIsConfigurableForWizardPages())
      {
        // The parent's window handle is passed along as the owner for whatever the helper shows.
        wizardPagesHelper.AddNewDatabaseFiles(database, Parent.Handle);
      }
      InitData(false, false);
    }

    private void BtnRemoveAllClick(object sender, EventArgs e)
    {
      removeAll();
    }

    /// <summary>
    /// Checks if buttons should be enabled or not.
    /// </summary>
    private void ButtonsEnabledCheck()
    {
      // A selected template locks the file list: all four file buttons are disabled and both
      // template buttons enabled.
      if (this.database.SelectedOdxTemplate != null)
      {
        btnImport.Enabled = false;
        btnRemove.Enabled = false;
        btnRemoveAll.Enabled = false;
        BtnReload.Enabled = false;

        selectTemplateButton.Enabled = true;
        deselectTemplateButton.Enabled = true;
      }
      else
      {
        // A template can be selected only while the database holds no files.
        selectTemplateButton.Enabled = this.database.DatabaseFiles.Count == 0;
        deselectTemplateButton.Enabled = false;
        btnImport.Enabled = true;



        DataGridViewSelectedRowCollection selectedRows = filesControl.FilesGridView.SelectedRows;

        // Reload is enabled for any selection, even one made only of rows shown as removed; Remove
        // needs at least one selected row whose file is Valid.
        if (selectedRows.Count == 0)
        {
          btnRemove.Enabled = false;
          BtnReload.Enabled = false;
        }
        else
        {
          BtnReload.Enabled = true;
          bool checker = false;
          // For example, with two rows selected, one Valid and one shown as removed, the loop
          // stops at the Valid one and Remove is enabled; with only removed rows it stays
          // disabled.
          foreach (DataGridViewRow row in selectedRows)
          {
            // Item4GUI is expected to find every name in the grid, since its result is used
            // without a null check.
            if (database.DatabaseFilesInternal.Item4GUI(row.Cells[this.filesControl.FilenameColumn.Index].Value.ToString()).Valid)
            {
              checker = true;
              break;
            }
          }
          btnRemove.Enabled = checker;
        }
        btnRemoveAll.Enabled = database.DatabaseFiles.Count > 0;
      }
    }

    /// <summary>
    /// Check if it is allowed to reload the selected ODX files.
    /// </summary>
    /// <returns>true if allowed, otherwise false</returns>
    private bool CheckIfReloadAllowed()
    {
      // checker records that a relevant file was found and the user was asked;
      // vardescRelevantChangeAllowed holds the answer.
      bool checker = false;
      bool vardescRelevantChangeAllowed = false;

      foreach (DataGridViewRow row in filesControl.FilesGridView.SelectedRows)
      {
        string filename = row.Cells[this.filesControl.FilenameColumn.Index].Value.ToString();
        PmECUDiagnostics2DatabaseFile file = database.DatabaseFilesInternal.Item4GUI(filename);

        bool valid = true;

        // Valid is raised only for the relevance check and restored at the end of each iteration,
        // before any break.
        if (!file.Valid)
        {
          file.Valid = true;
          valid = false;
        }

        // The user is asked at most once, at the first selected file that affects variable
        // descriptions.
        if (OdxFileHelper.IsVarDescRelevantFile(file.Name, file.Extension))
        {
          if (checker == false)
          {
            // check only once for all selected files:
            vardescRelevantChangeAllowed = wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded();
            checker = true;
          }
        }

        file.Valid = valid;

        // A refusal stops the scan early; for example, with three rows selected and the second one
        // relevant and refused, the third is never looked at.
        if (checker && !vardescRelevantChangeAllowed)
        {
          break;
        }
      }

      // Allowed when no selected file was relevant or when the user agreed; false only after a
      // refusal.
      return vardescRelevantChangeAllowed || checker == false;
    }

    private void DatabaseConfigurationButtonClick(object sender, EventArgs e)
    {
      // The dialog gets both the current values and their previous values, so it can show what
      // changed.
      var databaseConfigurationDialog = new DatabaseConfigurationDialog(database.OdxVersion, database.AutomaticOdxVersionDetectionEnabled, database.OdxVersionOldValue,
                                                                        database.AutomaticOdxVersionDetectionOldValue, database.OptimizeDatabaseEnabled,
                                                                        database.TransformationSuccessful, database.DatabaseFilesInternal.DatabaseType, messageHandlerWrapper);

      // Cancelling the dialog leaves every database setting as it was.
      if (databaseConfigurationDialog.ShowDialog(this) == DialogResult.OK)
      {
        // OptimizeDatabaseEnabled is written before SetOptimizeDatabase, and the version before
        // the detection flag, in the order shown.
        database.OptimizeDatabaseEnabled = databaseConfigurationDialog.OptimizeDatabase201;
        database.SetOptimizeDatabase(databaseConfigurationDialog.OptimizeDatabase);
        database.SetOdxVersion(databaseConfigurationDialog.OdxVersion, false);
        database.AutomaticOdxVersionDetectionEnabled = databaseConfigurationDialog.AutomaticOdxVersionDetection;
      }
    }

    /// <summary>
    /// Forwards changes of the database's file list as PaneConfigurationChanged without rebuilding
    /// the grid.
    /// </summary>
    private void DatabaseFilesListChanged(object sender, EventArgs e)
    {
      if (PaneConfigurationChanged != null)
      {
        PaneConfigurationChanged(this, new EventArgs());
      }
    }

    private void DeselectTemplateButtonClick(object sender, EventArgs e)
    {
      // Does nothing when no template is selected; otherwise it removes the template, rebuilds
      // keeping the selection and refreshes the details and buttons.
      if (this.database.SelectedOdxTemplate != null)
      {
        database.RemoveOdxTemplate();
        this.InitData(true, false);
        this.UpdateDetails();
        this.ButtonsEnabledCheck();
      }
    }

    /// <summary>
    /// Called if the user pressed the Add button.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event arguments</param>
    private void OnImportButtonClick(object sender, EventArgs e)
    {
      AddFiles();
    }

    /// <summary>
    /// Called if the user pressed the Reload button.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event arguments</param>
    private void OnReloadButtonClick(object sender, EventArgs e)
    {
      ReloadFiles();
    }

    private void OnRemoveButtonClick(object sender, EventArgs e)
    {
      RemoveSelectedFiles();
    }

    private void OnShowRemovedCheckBoxCheckChanged(object sender, EventArgs e)
    {
      InitData(false, false);
    }

    /// <summary>
    /// Called when an context menu item was clicked.
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">event arguments</param>
    private void OnStripMenuClick(object sender, EventArgs e)
    {
      // sender matches at most one menu item, so at most one branch below does work.
      if (sender.Equals(stripMenuAddFiles))
      {
        AddFiles();
      }

      if (sender.Equals(stripMenuRemoveAll))
      {
        removeAll();
      }

      if (sender.Equals(stripMenuRemoveFiles))
      {
        RemoveSelectedFiles();
      }

      // This item is wired through CheckStateChanged, not Click, so the branch runs on every
      // change of its check mark, including ones made in code.
      if (sender.Equals(stripMenuShowRemoved))
      {
        // Persisted as 1 or 0, which the constructor reads back by comparing against 1.
        configurationAdapter.DatabaseFilesControlShowRemovedFiles = (stripMenuShowRemoved.Checked ? 1 : 0);
        InitData(false, false);
      }

      if (sender.Equals(stripMenuSortByAction))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.ActionColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.ASCENDING;

        // Only the other five sort items are cleared; the clicked item's own mark comes from
        // CheckOnClick, which toggles it.
        stripMenuSortByActionDescending.Checked = stripMenuSortByName.Checked = stripMenuSortByNameDescending.Checked = stripMenuSortByType.Checked = stripMenuSortByTypeDescending.Checked = false;
        sortedColumnIndex = filesControl.ActionColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.ASCENDING;
        // Sorting directly keeps the rows in order without a rebuild; sortedColumnIndex and
        // sortingType are set first, so later InitData calls keep this order.
        filesControl.FilesGridView.Sort(filesControl.ActionColumn, ListSortDirection.Ascending);
      }
      if (sender.Equals(stripMenuSortByName))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.FilenameColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.ASCENDING;

        stripMenuSortByActionDescending.Checked = stripMenuSortByAction.Checked = stripMenuSortByNameDescending.Checked = stripMenuSortByType.Checked = stripMenuSortByTypeDescending.Checked = false;
        sortedColumnIndex = filesControl.FilenameColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.ASCENDING;
        filesControl.FilesGridView.Sort(filesControl.FilenameColumn, ListSortDirection.Ascending);
      }
      if (sender.Equals(stripMenuSortByType))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.ExtensionColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.ASCENDING;

        stripMenuSortByActionDescending.Checked = stripMenuSortByName.Checked = stripMenuSortByNameDescending.Checked = stripMenuSortByAction.Checked = stripMenuSortByTypeDescending.Checked = false;
        sortedColumnIndex = filesControl.ExtensionColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.ASCENDING;
        filesControl.FilesGridView.Sort(filesControl.ExtensionColumn, ListSortDirection.Ascending);
      }
      if (sender.Equals(stripMenuSortByActionDescending))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.ActionColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.DESCENDING;

        stripMenuSortByAction.Checked = stripMenuSortByName.Checked = stripMenuSortByNameDescending.Checked = stripMenuSortByType.Checked = stripMenuSortByTypeDescending.Checked = false;
        sortedColumnIndex = filesControl.ActionColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.DESCENDING;
        filesControl.FilesGridView.Sort(filesControl.ActionColumn, ListSortDirection.Descending);

      }

      if (sender.Equals(stripMenuSortByNameDescending))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.FilenameColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.DESCENDING;

        stripMenuSortByActionDescending.Checked = stripMenuSortByName.Checked = stripMenuSortByAction.Checked = stripMenuSortByType.Checked = stripMenuSortByTypeDescending.Checked = false;
        sortedColumnIndex = filesControl.FilenameColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.DESCENDING;
        filesControl.FilesGridView.Sort(filesControl.FilenameColumn, ListSortDirection.Descending);

      }

      if (sender.Equals(stripMenuSortByTypeDescending))
      {
        configurationAdapter.DatabaseFilesControlSortingColumnIndex = filesControl.ExtensionColumn.Index;
        configurationAdapter.DatabaseFilesControlSortingType = (int)DiagnosticsWizardPagesHelper.SortingType.DESCENDING;

        stripMenuSortByActionDescending.Checked = stripMenuSortByName.Checked = stripMenuSortByNameDescending.Checked = stripMenuSortByType.Checked = stripMenuSortByAction.Checked = false;
        sortedColumnIndex = filesControl.ExtensionColumn.Index;
        sortingType = DiagnosticsWizardPagesHelper.SortingType.DESCENDING;
        filesControl.FilesGridView.Sort(this.filesControl.ExtensionColumn, ListSortDirection.Descending);

      }

      if (sender.Equals(stripMenuReload))
      {
        ReloadFiles();
      }
    }

    /// <summary>
    /// Reloads the selected files from their source paths.
    /// </summary>
    private void ReloadFiles()
    {
      // With no selection nothing happens and no message is shown.
      if (filesControl.FilesGridView.SelectedRows.Count > 0)
      {
        DataGridViewSelectedRowCollection selected = filesControl.FilesGridView.SelectedRows;
        int totalReloadCount = selected.Count;
        int successReloadCount = 0;
        // Continues only when no selected file affects variable descriptions or the user agreed to
        // it.
        bool? vardescRelevantChangeAllowed = CheckIfReloadAllowed();

        if (vardescRelevantChangeAllowed == true)
        {
          foreach (DataGridViewRow row in selected)
          {
            String name = row.Cells[filesControl.FilenameColumn.Index].Value.ToString();
            PmECUDiagnostics2DatabaseFile file = database.DatabaseFilesInternal.Item4GUI(name);

            // Unlike the checks elsewhere, Valid is not restored here, so a file shown as removed
            // becomes a normal file again when reloaded.
            if (!file.Valid)
            {
              file.Valid = true;
            }

            // The file is read again from its recorded source path; a missing source file counts
            // as a failure with its own message.
            if (File.Exists(file.SourcePathInternal))
            {
              try
              {
                // Re-adding the source path is how the reload is done; an
                // ArgumentOutOfRangeException marks that file as failed, while any other exception
                // leaves the method.
                database.DatabaseFiles.Add(file.SourcePathInternal);
                successReloadCount++;
                IDS_FILE_RELOAD_SUCCESSFUL successMessage = new IDS_FILE_RELOAD_SUCCESSFUL(file.Name);
                messageHandlerWrapper.AddChildMessage(successMessage);
              }
              catch (ArgumentOutOfRangeException ex)
              {
                IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR failed = new IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR(file.Name, ex.Message);
                messageHandlerWrapper.AddChildMessage(failed);
              }
            }
            else
            {
              IDS_FILE_RELOAD_FAILED failed = new IDS_FILE_RELOAD_FAILED(file.Name, file.SourcePathInternal);
              messageHandlerWrapper.AddChildMessage(failed);
            }
          }

          torneTec.Common.MessageHandler.BaseMessage totalMessage = null;
          // Per-file results are added as child messages first. If any file failed, for example 2
          // of 3 reloaded, the summary is displayed to the user; if all succeeded it is only
          // logged.
          if (successReloadCount < totalReloadCount)
          {
            totalMessage = new IDS_FILE_RELOAD_FAILED_SUMMARY(successReloadCount, totalReloadCount);
            messageHandlerWrapper.DisplayMessageTree(totalMessage);
          }
          else
          {
            totalMessage = new IDS_FILE_RELOAD_SUMMARY(successReloadCount, totalReloadCount);
            messageHandlerWrapper.LogMessageTree(totalMessage);
          }
          // Keeps the selection, so the reloaded rows stay selected after the rebuild.
          InitData(true, false);
        }
      }
    }

    private void RemoveSelectedFiles()
    {
      DataGridViewSelectedRowCollection selectedRows = filesControl.FilesGridView.SelectedRows;
      var checker = true;

      // The user is asked at most once, at the first selected file that is still in the database
      // and affects variable descriptions; the scan stops there.
      foreach (DataGridViewRow row in selectedRows)
      {
        string filename = row.Cells[this.filesControl.FilenameColumn.Index].Value.ToString();
        if (database.DatabaseFiles.Contains(filename) && OdxFileHelper.IsVarDescRelevantFile(filename, database.DatabaseFiles.Item(filename).Extension))
        {
          checker = wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded();
          break;
        }
      }

      if (checker)
      {
        // Only names still present in DatabaseFiles are removed, so rows already shown as removed
        // are skipped.
        foreach (DataGridViewRow row in selectedRows)
        {
          var filename = row.Cells[this.filesControl.FilenameColumn.Index].Value.ToString();
          if (database.DatabaseFiles.Contains(filename))
          {
            database.DatabaseFiles.Remove(filename);
          }
        }
        // The selection is kept only in "show removed" mode, where the removed files stay visible
        // as rows; otherwise their names are gone and the first row is selected.
        InitData(stripMenuShowRemoved.Checked, false);
      }
      else
      {
        // On refusal nothing is removed and the grid is rebuilt with the same selection.
        InitData(true, false);
      }
    }

    private bool SetDBName()
    {
      var newName = dbNameTextBox.Text;

      // An unchanged name passes without touching the database.
      if (!newName.Equals(database.Name))
      {
        // An empty name is rejected here; other names, whitespace-only ones included, go to the
        // database setter, which signals rejection with an ArgumentException.
        if (dbNameTextBox.Text.Length == 0)
        {
          IDS_ERROR_ODX_DATABASE_NAME_INVALID invalidNameMessage = new IDS_ERROR_ODX_DATABASE_NAME_INVALID(dbNameTextBox.Text, string.Empty);
          messageHandlerWrapper.DisplayMessage(invalidNameMessage);
          // On rejection the box is reset to the stored name and selected, so the user can retype
          // it directly.
          dbNameTextBox.Text = database.Name;
          dbNameTextBox.SelectAll();
          return false;
        }
        else
        {
          try
          {
            database.Name = newName;
            return true;
          }
          catch (ArgumentException ex)
          {
            IDS_ERROR_ODX_DATABASE_NAME_INVALID invalidNameMessage = new IDS_ERROR_ODX_DATABASE_NAME_INVALID(dbNameTextBox.Text, ex.Message);
            messageHandlerWrapper.DisplayMessage(invalidNameMessage);
            dbNameTextBox.Text = database.Name;
            dbNameTextBox.SelectAll();
            return false;
          }
        }
      }
      return true;
    }


    private void TemplatesButtonClick(object sender, EventArgs e)
    {
      // The dialog may select or change the template; the grid is then rebuilt keeping the
      // selection, which also re-enables or locks the buttons.
      database.ShowOdxTemplateDialog();
      this.InitData(true, false);
      this.UpdateDetails();
    }

    private void UpdateControlPandel()
    {
      var templatesHelper = new OdxTemplatesHelper(messageHandlerWrapper);

      // A new helper is created on each call and passed to the template info control along with
      // the current template, which may be null.
      this.odxTemplateControl.UpdateOdxTemplateInfos(database.SelectedOdxTemplate, templatesHelper);

      // The template tab is enabled only while a template is selected; both branches then update
      // the context menu for the current tab.
      if (this.database.SelectedOdxTemplate != null)
      {
        this.tabControl.TabPages[1].Enabled = true;
        this.SetContextMenuEnableState();
      }
      else
      {
        this.tabControl.TabPages[1].Enabled = false;
        this.SetContextMenuEnableState();
      }
    }

    /// <summary>
    /// Three cases: on the template tab every file and sort item is disabled; on the files tab with
    /// a template only the file-changing items are disabled; on the files tab without a template
    /// all are enabled. The sort submenu entry itself is never disabled here.
    /// </summary>
    private void SetContextMenuEnableState()
    {
      bool dbFilesContextMenueEnabeled = true;
      bool templateContextMenu = true;

      if (tabControl.SelectedIndex == 1) // set context menu according to selected tab
      {
        dbFilesContextMenueEnabeled = false;
        templateContextMenu = false;
      }
      else // files tab selected
      {
        if (database.SelectedOdxTemplate != null)
        {
          dbFilesContextMenueEnabeled = false;
        }
      }

      this.stripMenuAddFiles.Enabled = dbFilesContextMenueEnabeled;
      this.stripMenuReload.Enabled = dbFilesContextMenueEnabeled;
      this.stripMenuRemoveFiles.Enabled = dbFilesContextMenueEnabeled;
      this.stripMenuRemoveAll.Enabled = dbFilesContextMenueEnabeled;

      this.stripMenuShowRemoved.Enabled = templateContextMenu;
      this.stripMenuSortByAction.Enabled = templateContextMenu;
      this.stripMenuSortByActionDescending.Enabled = templateContextMenu;
      this.stripMenuSortByName.Enabled = templateContextMenu;
      this.stripMenuSortByNameDescending.Enabled = templateContextMenu;
      this.stripMenuSortByType.Enabled = templateContextMenu;
      this.stripMenuSortByTypeDescending.Enabled = templateContextMenu;
    }

    /// <summary>
    /// Updates the detail text for the selected file or the selected template.
    /// </summary>
    private void UpdateDetails()
    {
      // On the template tab the detail box shows whether the selected template still exists and
      // whether a newer version is available.
      if (this.tabControl.SelectedIndex == 1)
      {
        OdxTemplate templateInfo = this.database.SelectedOdxTemplate;
        if (templateInfo == null)
        {
          fileDetailTextBox.Text = string.Empty;
        }
        else
        {
          var templatesHelper = new OdxTemplatesHelper(messageHandlerWrapper);
          // The template is looked up in the custom or standard list according to its IsCustom
          // flag, using IsEqual for the match.
          var odxTemplates = templateInfo.IsCustom ? templatesHelper.CustomOdxTemplates : templatesHelper.OdxTemplates;
          var template = odxTemplates.FirstOrDefault(t => t.IsEqual(templateInfo));
          if (template == null)
          {
            fileDetailTextBox.Text = DiagDeviceExtension2Resources.ODXTemplateInfoControl_UpdateOdxTemplateInfoIcon_ODX_template_not_found__If_the_ODX_template_was_deselected_the_is_no_way_to_restore_this_database;
          }
          else
          {
            // A true CompareVersion shows the text for a newer available version, formatted with
            // the found template's version; otherwise the box is cleared.
            if (template.CompareVersion(templateInfo))
            {
              this.fileDetailTextBox.Text = string.Format(DiagDeviceExtension2Resources.ODXTemplateInfoControl_UpdateOdxTemplateInfoIcon_New_ODX_template_version_exists, template.Version);
            }
            else
            {
              this.fileDetailTextBox.Text = string.Empty;
            }
          }
        }

        this.SetContextMenuEnableState();
      }
      else
      {
        this.SetContextMenuEnableState();
        // Each detail line is label, colon, tab or tabs, value, then a CR LF pair; the last line
        // has no line break.
        const char tab = '\t';
        const char sep = '\r';
        const char next = '\n';

        var detailText = new StringBuilder();

        DataGridViewSelectedRowCollection selectedRows = filesControl.FilesGridView.SelectedRows;
        if (selectedRows.Count > 0)
        {
          // The details come from the last entry of SelectedRows, not necessarily the top row on
          // screen.
          var name = selectedRows[selectedRows.Count - 1].Cells[this.filesControl.FilenameColumn.Index].Value.ToString();
          PmECUDiagnostics2DatabaseFile file = database.DatabaseFilesInternal.Item4GUI(name);

          if (file != null)
          {
            // Valid is raised while the properties are read and restored afterwards, so rows shown
            // as removed can still be described.
            bool valid = file.Valid;
            file.Valid = true;
            detailText.Append(DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_DETAILS_FILENAME);
            detailText.Append(':');
            detailText.Append(tab);
            detailText.Append(file.Name);
            detailText.Append(sep);
            detailText.Append(next);

            // The source path line is left out for files that hide their path, so those show three
            // lines instead of four.
            if (!file.HidePath)
            {
              detailText.Append(DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_DETAILS_FILEPATH);
              detailText.Append(':');
              detailText.Append(tab);
              detailText.Append(file.SourcePathInternal);
              detailText.Append(sep);
              detailText.Append(next);
            }

            detailText.Append(DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_DETAILS_FILEDATE);
            detailText.Append(':');
            detailText.Append(tab);
            detailText.Append(tab);
            detailText.Append(file.Date);
            detailText.Append(sep);
            detailText.Append(next);

            detailText.Append(DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_DETAILS_FILEPATH_USED_IN_CONTROL);
            detailText.Append(':');
            detailText.Append(tab);
            detailText.Append(tab);
            detailText.Append(file.Extension);

            file.Valid = valid;
            // Re-checks the buttons, so a change in selection also updates Remove and Reload.
            ButtonsEnabledCheck();
          }
          else if (filesControl.FilesGridView.SelectedRows.Count == 0)
          {
            btnRemove.Enabled = false;
            BtnReload.Enabled = false;
          }
        }

        // With no selected row the builder stays empty and the detail box is cleared.
        fileDetailTextBox.Text = detailText.ToString();
      }
    }

    private void removeAll()
    {
      // Unlike RemoveSelectedFiles, the user is asked every time, without checking whether any
      // file affects variable descriptions.
      bool checker = wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded();

      if (checker)
      {
        // clear database file table without message box
        database.DatabaseFiles.RemoveAll();

        // Rebuilds without a selection; in "show removed" mode the removed files stay visible as
        // rows.
        InitData(false, false);
      }
    }

    /// <summary>
    /// Enable controls and change cursor to default cursor.
    /// </summary>
    private void returnFromWaitState()
    {
      // Enables all four file buttons regardless of selection or template; callers rely on a later
      // ButtonsEnabledCheck, through InitData, to set their real state.
      this.Cursor = Cursors.Default;

      dbNameTextBox.Enabled = true;
      dbNameTextBox.Cursor = Cursors.Default;
      fileDetailTextBox.Enabled = true;
      fileDetailTextBox.Cursor = Cursors.Default;
      filesControl.FilesGridView.Enabled = true;
      filesControl.FilesGridView.Cursor = Cursors.Default;
      btnImport.Enabled = true;
      btnRemove.Enabled = true;
      btnRemoveAll.Enabled = true;
      BtnReload.Enabled = true;

      // Parent must be set, since its cursor is reset here as well.
      Parent.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Disable controls and change cursor to a waiting cursor.
    /// </summary>
    private void showWaitState()
    {
      // Disables the name box, grid and four file buttons; the template buttons, tab control and
      // context menu stay as they were.
      this.Cursor = Cursors.WaitCursor;

      dbNameTextBox.Cursor = Cursors.WaitCursor;
      fileDetailTextBox.Cursor = Cursors.WaitCursor;
      filesControl.FilesGridView.Cursor = Cursors.WaitCursor;

      dbNameTextBox.Enabled = false;
      fileDetailTextBox.Enabled = false;
      filesControl.FilesGridView.Enabled = false;
      btnImport.Enabled = false;
      btnRemove.Enabled = false;
      btnRemoveAll.Enabled = false;
      BtnReload.Enabled = false;

      Parent.Cursor = Cursors.WaitCursor;
    }

    private void TabControlSelectedIndexChanged(object sender, EventArgs e)
    {
      // The detail text and context menu depend on which tab is selected, so both are refreshed on
      // every tab change.
      UpdateDetails();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          // components owns the context menu, which the designer created with it as its container,
          // so it is disposed here too.
          components.Dispose();
        }
        if (toolTip != null)
        {
          toolTip.Dispose();
        }
      }
      base.Dispose(disposing);
    }
  }
}
