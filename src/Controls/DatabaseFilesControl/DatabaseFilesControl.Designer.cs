using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
  partial class DatabaseFilesControl
  {
    private System.ComponentModel.IContainer components;
    private Label lblODXDBName;
    private TextBox dbNameTextBox;
    private Button btnImport;
    private Button btnRemove;
    private Button btnRemoveAll;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem stripMenuAddFiles;
    private ToolStripMenuItem stripMenuRemoveFiles;
    private ToolStripMenuItem stripMenuRemoveAll;
    private ToolStripMenuItem stripMenuShowRemoved;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem stripMenuSort;
    private ToolStripMenuItem stripMenuSortByName;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem stripMenuSortByType;
    private ToolStripMenuItem stripMenuSortByAction;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem stripMenuSortByNameDescending;
    private ToolStripMenuItem stripMenuSortByTypeDescending;
    private ToolStripMenuItem stripMenuSortByActionDescending;
    private Button BtnReload;
    private ToolStripMenuItem stripMenuReload;
    private TextBox fileDetailTextBox;
    private Button databaseConfigurationButton;
    private Panel panel1;
    private Button selectTemplateButton;
    private Label filesLable;
    private Label templatesLabel;
    private Button deselectTemplateButton;
    private TabControl tabControl;
    private TabPage templateInfosTabPage;
    private TabPage filesTabPage;
    private Panel templateInfoPanel;
    private Panel filesPanel;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblODXDBName = new Label();
      this.dbNameTextBox = new TextBox();
      this.btnImport = new Button();
      this.btnRemove = new Button();
      this.btnRemoveAll = new Button();
      this.contextMenu = new ContextMenuStrip(this.components);
      this.stripMenuAddFiles = new ToolStripMenuItem();
      this.stripMenuReload = new ToolStripMenuItem();
      this.stripMenuRemoveFiles = new ToolStripMenuItem();
      this.stripMenuRemoveAll = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.stripMenuSort = new ToolStripMenuItem();
      this.stripMenuSortByName = new ToolStripMenuItem();
      this.stripMenuSortByType = new ToolStripMenuItem();
      this.stripMenuSortByAction = new ToolStripMenuItem();
      this.toolStripSeparator3 = new ToolStripSeparator();
      this.stripMenuSortByNameDescending = new ToolStripMenuItem();
      this.stripMenuSortByTypeDescending = new ToolStripMenuItem();
      this.stripMenuSortByActionDescending = new ToolStripMenuItem();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.stripMenuShowRemoved = new ToolStripMenuItem();
      this.BtnReload = new Button();
      this.fileDetailTextBox = new TextBox();
      this.databaseConfigurationButton = new Button();
      this.panel1 = new Panel();
      this.selectTemplateButton = new Button();
      this.filesLable = new Label();
      this.templatesLabel = new Label();
      this.deselectTemplateButton = new Button();
      this.tabControl = new TabControl();
      this.filesTabPage = new TabPage();
      this.filesPanel = new Panel();
      this.templateInfosTabPage = new TabPage();
      this.templateInfoPanel = new Panel();
      this.contextMenu.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.filesTabPage.SuspendLayout();
      this.templateInfosTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblODXDBName
      // 
      this.lblODXDBName.AutoSize = true;
      this.lblODXDBName.Location = new System.Drawing.Point(3, 4);
      this.lblODXDBName.Name = "lblODXDBName";
      this.lblODXDBName.Size = new System.Drawing.Size(111, 13);
      this.lblODXDBName.TabIndex = 0;
      this.lblODXDBName.Text = "ODX Database name:";
      // 
      // dbNameTextBox
      // 
      this.dbNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.dbNameTextBox.Location = new System.Drawing.Point(119, 1);
      this.dbNameTextBox.Name = "dbNameTextBox";
      this.dbNameTextBox.Size = new System.Drawing.Size(349, 20);
      this.dbNameTextBox.TabIndex = 1;
      this.dbNameTextBox.Text = "ODX DB";
      // 
      // btnImport
      // 
      this.btnImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnImport.Image = DiagDeviceExtension2Resources.newIcon;
      this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnImport.Location = new System.Drawing.Point(474, 54);
      this.btnImport.Name = "btnImport";
      this.btnImport.Size = new System.Drawing.Size(107, 23);
      this.btnImport.TabIndex = 4;
      this.btnImport.Text = "Import ...";
      this.btnImport.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new System.EventHandler(this.OnImportButtonClick);
      // 
      // btnRemove
      // 
      this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnRemove.Enabled = false;
      this.btnRemove.Image = DiagDeviceExtension2Resources.removeIcon;
      this.btnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnRemove.Location = new System.Drawing.Point(474, 112);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.Size = new System.Drawing.Size(107, 23);
      this.btnRemove.TabIndex = 5;
      this.btnRemove.Text = "Remove";
      this.btnRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.btnRemove.UseVisualStyleBackColor = true;
      this.btnRemove.Click += new System.EventHandler(this.OnRemoveButtonClick);
      // 
      // btnRemoveAll
      // 
      this.btnRemoveAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.btnRemoveAll.Image = DiagDeviceExtension2Resources.removeIcon;
      this.btnRemoveAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnRemoveAll.Location = new System.Drawing.Point(474, 141);
      this.btnRemoveAll.Name = "btnRemoveAll";
      this.btnRemoveAll.Size = new System.Drawing.Size(107, 23);
      this.btnRemoveAll.TabIndex = 6;
      this.btnRemoveAll.Text = "Remove all";
      this.btnRemoveAll.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.btnRemoveAll.UseVisualStyleBackColor = true;
      this.btnRemoveAll.Click += new System.EventHandler(this.BtnRemoveAllClick);
      // 
      // contextMenu
      // 
      this.contextMenu.Items.AddRange(new ToolStripItem[] {
        this.stripMenuAddFiles,
        this.stripMenuReload,
        this.stripMenuRemoveFiles,
        this.stripMenuRemoveAll,
        this.toolStripSeparator1,
        this.stripMenuSort,
        this.toolStripSeparator2,
        this.stripMenuShowRemoved});
      this.contextMenu.Name = "contextMenu";
      this.contextMenu.ShowCheckMargin = true;
      this.contextMenu.Size = new System.Drawing.Size(261, 148);
      // 
      // stripMenuAddFiles
      // 
      this.stripMenuAddFiles.Image = DiagDeviceExtension2Resources.newIcon;
      this.stripMenuAddFiles.Name = "stripMenuAddFiles";
      this.stripMenuAddFiles.Size = new System.Drawing.Size(260, 22);
      this.stripMenuAddFiles.Text = "Add Files...";
      this.stripMenuAddFiles.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuReload
      // 
      this.stripMenuReload.Image = DiagDeviceExtension2Resources.Reload;
      this.stripMenuReload.Name = "stripMenuReload";
      this.stripMenuReload.Size = new System.Drawing.Size(260, 22);
      this.stripMenuReload.Text = "Reload selected files";
      this.stripMenuReload.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuRemoveFiles
      // 
      this.stripMenuRemoveFiles.Image = DiagDeviceExtension2Resources.removeIcon;
      this.stripMenuRemoveFiles.Name = "stripMenuRemoveFiles";
      this.stripMenuRemoveFiles.Size = new System.Drawing.Size(260, 22);
      this.stripMenuRemoveFiles.Text = "Remove selected files";
      this.stripMenuRemoveFiles.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuRemoveAll
      // 
      this.stripMenuRemoveAll.Name = "stripMenuRemoveAll";
      this.stripMenuRemoveAll.Size = new System.Drawing.Size(260, 22);
      this.stripMenuRemoveAll.Text = "Remove all files";
      this.stripMenuRemoveAll.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(257, 6);
      // 
      // stripMenuSort
      // 
      this.stripMenuSort.DropDownItems.AddRange(new ToolStripItem[] {
        this.stripMenuSortByName,
        this.stripMenuSortByType,
        this.stripMenuSortByAction,
        this.toolStripSeparator3,
        this.stripMenuSortByNameDescending,
        this.stripMenuSortByTypeDescending,
        this.stripMenuSortByActionDescending});
      this.stripMenuSort.Name = "stripMenuSort";
      this.stripMenuSort.Size = new System.Drawing.Size(260, 22);
      this.stripMenuSort.Text = "Sorty by...";
      // 
      // stripMenuSortByName
      // 
      this.stripMenuSortByName.CheckOnClick = true;
      this.stripMenuSortByName.Name = "stripMenuSortByName";
      this.stripMenuSortByName.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByName.Text = "file name (ascending)";
      this.stripMenuSortByName.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuSortByType
      // 
      this.stripMenuSortByType.CheckOnClick = true;
      this.stripMenuSortByType.Name = "stripMenuSortByType";
      this.stripMenuSortByType.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByType.Text = "file type (ascending)";
      this.stripMenuSortByType.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuSortByAction
      // 
      this.stripMenuSortByAction.CheckOnClick = true;
      this.stripMenuSortByAction.Name = "stripMenuSortByAction";
      this.stripMenuSortByAction.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByAction.Text = "file action (ascending)";
      this.stripMenuSortByAction.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(195, 6);
      // 
      // stripMenuSortByNameDescending
      // 
      this.stripMenuSortByNameDescending.CheckOnClick = true;
      this.stripMenuSortByNameDescending.Name = "stripMenuSortByNameDescending";
      this.stripMenuSortByNameDescending.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByNameDescending.Text = "file name (descending)";
      this.stripMenuSortByNameDescending.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuSortByTypeDescending
      // 
      this.stripMenuSortByTypeDescending.CheckOnClick = true;
      this.stripMenuSortByTypeDescending.Name = "stripMenuSortByTypeDescending";
      this.stripMenuSortByTypeDescending.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByTypeDescending.Text = "file type (descending)";
      this.stripMenuSortByTypeDescending.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // stripMenuSortByActionDescending
      // 
      this.stripMenuSortByActionDescending.CheckOnClick = true;
      this.stripMenuSortByActionDescending.Name = "stripMenuSortByActionDescending";
      this.stripMenuSortByActionDescending.Size = new System.Drawing.Size(198, 22);
      this.stripMenuSortByActionDescending.Text = "file action (descending)";
      this.stripMenuSortByActionDescending.Click += new System.EventHandler(this.OnStripMenuClick);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(257, 6);
      // 
      // stripMenuShowRemoved
      // 
      this.stripMenuShowRemoved.CheckOnClick = true;
      this.stripMenuShowRemoved.Name = "stripMenuShowRemoved";
      this.stripMenuShowRemoved.Size = new System.Drawing.Size(260, 22);
      this.stripMenuShowRemoved.Text = "Show files that will be removed";
      this.stripMenuShowRemoved.CheckStateChanged += new System.EventHandler(this.OnStripMenuClick);
      // 
      // BtnReload
      // 
      this.BtnReload.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.BtnReload.Image = DiagDeviceExtension2Resources.Reload;
      this.BtnReload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BtnReload.Location = new System.Drawing.Point(474, 83);
      this.BtnReload.Name = "BtnReload";
      this.BtnReload.Size = new System.Drawing.Size(107, 23);
      this.BtnReload.TabIndex = 8;
      this.BtnReload.Text = "Reload";
      this.BtnReload.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.BtnReload.UseVisualStyleBackColor = true;
      this.BtnReload.Click += new System.EventHandler(this.OnReloadButtonClick);
      // 
      // fileDetailTextBox
      // 
      this.fileDetailTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.fileDetailTextBox.Location = new System.Drawing.Point(0, 213);
      this.fileDetailTextBox.Multiline = true;
      this.fileDetailTextBox.Name = "fileDetailTextBox";
      this.fileDetailTextBox.ReadOnly = true;
      this.fileDetailTextBox.ScrollBars = ScrollBars.Both;
      this.fileDetailTextBox.Size = new System.Drawing.Size(581, 83);
      this.fileDetailTextBox.TabIndex = 12;
      this.fileDetailTextBox.WordWrap = false;
      // 
      // databaseConfigurationButton
      // 
      this.databaseConfigurationButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.databaseConfigurationButton.Location = new System.Drawing.Point(474, -1);
      this.databaseConfigurationButton.Name = "databaseConfigurationButton";
      this.databaseConfigurationButton.Size = new System.Drawing.Size(107, 23);
      this.databaseConfigurationButton.TabIndex = 15;
      this.databaseConfigurationButton.Text = "Database Settings";
      this.databaseConfigurationButton.UseVisualStyleBackColor = true;
      this.databaseConfigurationButton.Click += new System.EventHandler(this.DatabaseConfigurationButtonClick);
      // 
      // panel1
      // 
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
      this.panel1.Location = new System.Drawing.Point(0, 25);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(578, 1);
      this.panel1.TabIndex = 16;
      // 
      // selectTemplateButton
      // 
      this.selectTemplateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.selectTemplateButton.Image = DiagDeviceExtension2Resources.newIcon;
      this.selectTemplateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.selectTemplateButton.Location = new System.Drawing.Point(474, 195);
      this.selectTemplateButton.Name = "selectTemplateButton";
      this.selectTemplateButton.Size = new System.Drawing.Size(107, 23);
      this.selectTemplateButton.TabIndex = 18;
      this.selectTemplateButton.Text = "Add ...";
      this.selectTemplateButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.selectTemplateButton.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.selectTemplateButton.UseVisualStyleBackColor = true;
      this.selectTemplateButton.Click += new System.EventHandler(this.TemplatesButtonClick);
      // 
      // filesLable
      // 
      this.filesLable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.filesLable.AutoSize = true;
      this.filesLable.Location = new System.Drawing.Point(475, 38);
      this.filesLable.Name = "filesLable";
      this.filesLable.Size = new System.Drawing.Size(28, 13);
      this.filesLable.TabIndex = 19;
      this.filesLable.Text = "Files";
      // 
      // templatesLabel
      // 
      this.templatesLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.templatesLabel.AutoSize = true;
      this.templatesLabel.Location = new System.Drawing.Point(475, 179);
      this.templatesLabel.Name = "templatesLabel";
      this.templatesLabel.Size = new System.Drawing.Size(56, 13);
      this.templatesLabel.TabIndex = 20;
      this.templatesLabel.Text = "Templates";
      // 
      // deselectTemplateButton
      // 
      this.deselectTemplateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.deselectTemplateButton.Image = DiagDeviceExtension2Resources.removeIcon;
      this.deselectTemplateButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.deselectTemplateButton.Location = new System.Drawing.Point(474, 223);
      this.deselectTemplateButton.Name = "deselectTemplateButton";
      this.deselectTemplateButton.Size = new System.Drawing.Size(107, 23);
      this.deselectTemplateButton.TabIndex = 21;
      this.deselectTemplateButton.Text = "Deselect";
      this.deselectTemplateButton.TextImageRelation = TextImageRelation.ImageBeforeText;
      this.deselectTemplateButton.UseVisualStyleBackColor = true;
      this.deselectTemplateButton.Click += new System.EventHandler(this.DeselectTemplateButtonClick);
      // 
      // tabControl
      // 
      this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.tabControl.Controls.Add(this.filesTabPage);
      this.tabControl.Controls.Add(this.templateInfosTabPage);
      this.tabControl.Location = new System.Drawing.Point(0, 32);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(468, 174);
      this.tabControl.TabIndex = 23;
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControlSelectedIndexChanged);
      // 
      // filesTabPage
      // 
      this.filesTabPage.Controls.Add(this.filesPanel);
      this.filesTabPage.Location = new System.Drawing.Point(4, 22);
      this.filesTabPage.Name = "filesTabPage";
      this.filesTabPage.Padding = new Padding(3);
      this.filesTabPage.Size = new System.Drawing.Size(460, 148);
      this.filesTabPage.TabIndex = 1;
      this.filesTabPage.Text = "Files";
      this.filesTabPage.UseVisualStyleBackColor = true;
      // 
      // filesPanel
      // 
      this.filesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.filesPanel.Location = new System.Drawing.Point(6, 6);
      this.filesPanel.Name = "filesPanel";
      this.filesPanel.Size = new System.Drawing.Size(448, 136);
      this.filesPanel.TabIndex = 1;
      // 
      // templateInfosTabPage
      // 
      this.templateInfosTabPage.Controls.Add(this.templateInfoPanel);
      this.templateInfosTabPage.Location = new System.Drawing.Point(4, 22);
      this.templateInfosTabPage.Name = "templateInfosTabPage";
      this.templateInfosTabPage.Padding = new Padding(3);
      this.templateInfosTabPage.Size = new System.Drawing.Size(460, 148);
      this.templateInfosTabPage.TabIndex = 0;
      this.templateInfosTabPage.Text = "Database Template";
      this.templateInfosTabPage.UseVisualStyleBackColor = true;
      // 
      // templateInfoPanel
      // 
      this.templateInfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.templateInfoPanel.BackColor = System.Drawing.Color.Transparent;
      this.templateInfoPanel.Location = new System.Drawing.Point(6, 6);
      this.templateInfoPanel.Name = "templateInfoPanel";
      this.templateInfoPanel.Size = new System.Drawing.Size(448, 136);
      this.templateInfoPanel.TabIndex = 0;
      // 
      // DatabaseFilesControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.ContextMenuStrip = this.contextMenu;
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.templatesLabel);
      this.Controls.Add(this.deselectTemplateButton);
      this.Controls.Add(this.selectTemplateButton);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.fileDetailTextBox);
      this.Controls.Add(this.filesLable);
      this.Controls.Add(this.dbNameTextBox);
      this.Controls.Add(this.lblODXDBName);
      this.Controls.Add(this.databaseConfigurationButton);
      this.Controls.Add(this.btnRemove);
      this.Controls.Add(this.btnRemoveAll);
      this.Controls.Add(this.btnImport);
      this.Controls.Add(this.BtnReload);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "DatabaseFilesControl";
      this.Size = new System.Drawing.Size(581, 299);
      this.contextMenu.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.filesTabPage.ResumeLayout(false);
      this.templateInfosTabPage.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
