/*
 * Modal WinForms dialog where the user picks an ODX version or automatic detection, and whether to
 * optimize the database; the choices are read back through read-only properties after the dialog
 * closes with OK. The constructor sets localized captions and seeds the combo box through
 * DatabaseGUIHelper while a lock flag tells the selection handler to skip its confirmation prompt.
 * For odx and pdx databases, moving away from a defined initial version asks for confirmation once
 * per dialog, and cancelling restores the last selected version. The optimize checkbox is disabled
 * for i2s databases and for a manually chosen ODX 2.0.1, and unchecking it after a successful
 * transformation asks for confirmation.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.Help;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using static torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources;
using static torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2DatabaseFilesInternal;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;

public sealed class DatabaseConfigurationDialog : Form
{
    #region Private fields

    /// <summary>
    /// Detection flag from before the current edit; it decides whether toggling automatic detection
    /// resets the combo box to the initial version or to ODX_NONE.
    /// </summary>
    private readonly bool automaticOdxValueDetectionInitialValue;
    private readonly ODXDatabaseType databseType;
    private readonly IMessageHandlerWrapper messageHandlerWrapper;
    /// <summary>
    /// Reference version for the change warning; it is never reassigned after construction.
    /// </summary>
    private readonly OdxVersionType odxVersionInitialValue;
    private readonly bool transformationSuccessful;
    /// <summary>
    /// Set while code changes the combo box selection, so the selection handler skips the
    /// confirmation prompt.
    /// </summary>
    private bool lockOdxVersionCombobox;
    /// <summary>
    /// Last version the selection handler accepted; it is restored when the user cancels the change
    /// warning.
    /// </summary>
    private OdxVersionType odxVersionSelectedLastvalue;
    /// <summary>
    /// Once set, further version changes in this dialog are no longer confirmed.
    /// </summary>
    private bool warningOdxVersionChangedWasDisplayed;

    #endregion Private fields

    #region Ctors

    public DatabaseConfigurationDialog(OdxVersionType odxVersion,
                                       bool automaticOdxVersionDetection,
                                       OdxVersionType odxVersionOldValue,
                                       bool automaticOdxVersionDetectionOldValue,
                                       bool optimizeDatabase,
                                       bool transformationSuccessful,
                                       ODXDatabaseType databaseType,
                                       IMessageHandlerWrapper messageHandlerWrapper)
    {
        this.InitializeComponent();

        this.databseType = databaseType;
        this.transformationSuccessful = transformationSuccessful;
        // If the detection flag is unchanged from its old value, the current version is the
        // reference; otherwise the old version is. Example: automatic true and old false gives
        // odxVersionOldValue.
        this.odxVersionInitialValue = automaticOdxVersionDetection == automaticOdxVersionDetectionOldValue
                                          ? odxVersion
                                          : odxVersionOldValue;
        this.messageHandlerWrapper = messageHandlerWrapper;
        this.odxVersionSelectedLastvalue = odxVersion;
        this.automaticOdxValueDetectionInitialValue = automaticOdxVersionDetectionOldValue;

        this.OkButton.Text = DIAGDIALOG_OK_BUTTON;
        this.cancelButton.Text = DIAGDIALOG_CANCEL_BUTTON;
        this.helpButton.Text = DIAGDIALOG_HELP_BUTTON;
        this.odxVersionLabel.Text = GUI_ODX_VERSION;
        this.optimizeDatabaseCheckBox.Text = I2S_GUI_CHECKBOX;
        this.odxVersionGroupBox.Text = GUI_ODX_VERSION_GOUP_BOX;
        this.automaticDetectionCheckBox.Text = GUI_AUTOMATIC_DETECTION_CHECK_BOX;
        this.Text = DATABASE_CONFIGURATION_DIALOG;
        this.optimizeDatabaseGroupBox.Text = GUI_OPTIMIZE_DATABASE_GROUP_BOX;


        // The handler still runs during this call, but with the lock set it only updates the
        // optimize checkbox and the last value.
        this.lockOdxVersionCombobox = true;
        DatabaseGUIHelper.UpdateOdxVersionComboboxSelection(this.odxVersionComboBox,
                                                            odxVersion,
                                                            automaticOdxVersionDetection);
        this.lockOdxVersionCombobox = false;

        // If this changes the checkbox, its CheckedChanged handler runs and reselects the combo
        // box from the initial values.
        this.automaticDetectionCheckBox.Checked = automaticOdxVersionDetection;
        this.optimizeDatabaseCheckBox.Checked = optimizeDatabase;
        // Enabled states are computed only after both checkboxes hold their starting values.
        this.UpdateOptimizeDatabaseCheckbox(odxVersion, automaticOdxVersionDetection, databaseType);
        this.UpdateOdxVersionComboBox();
    }

    #endregion Ctors

    #region Public members

    public bool AutomaticOdxVersionDetection
    {
        get { return this.automaticDetectionCheckBox.Checked; }
    }

    public OdxVersionType OdxVersion
    {
        // Derived from the current combo box selection each time it is read.
        get { return DatabaseGUIHelper.ConvertToOdxVersionType(this.odxVersionComboBox); }
    }

    public bool OptimizeDatabase
    {
        get
        {
            // i2s databases never report optimization, whatever the checkbox shows.
            if (this.databseType == ODXDatabaseType.i2s)
            {
                return false;
            }

            // Manual ODX 2.0.1 always reports true, even with the checkbox cleared. Example:
            // manual, 2.0.1, box unchecked gives true.
            if (!this.AutomaticOdxVersionDetection && this.OdxVersion == OdxVersionType.ODX_2_0_1)
            {
                return true;
            }

            return this.optimizeDatabaseCheckBox.Checked;
        }
    }

    /// <summary>
    /// Raw checkbox state, without the overrides applied by OptimizeDatabase.
    /// </summary>
    public bool OptimizeDatabase201
    {
        get { return this.optimizeDatabaseCheckBox.Checked; }
    }

    #endregion Public members

    #region Event handling

    private void AutomaticDetectionCheckBoxCheckedChanged(object sender, EventArgs e)
    {
        var selectedDetection = this.AutomaticOdxVersionDetection;

        // Only a dialog opened with automatic detection previously on falls back to the initial
        // version; otherwise the selection goes to ODX_NONE.
        var versionToUpdate = this.automaticOdxValueDetectionInitialValue ? this.odxVersionInitialValue : OdxVersionType.ODX_NONE;

        this.lockOdxVersionCombobox = true;

        DatabaseGUIHelper.UpdateOdxVersionComboboxSelection(this.odxVersionComboBox, versionToUpdate, selectedDetection);

        this.lockOdxVersionCombobox = false;

        // The combo box is editable only while automatic detection is off.
        this.UpdateOdxVersionComboBox();
    }

    private void HelpButtonClick(object sender, EventArgs e)
    {
        try
        {
            // COMException is swallowed, so a missing help system leaves the dialog unchanged.
            ServiceProviderHelper.GetService<IHelpDesk>().Open(string.Empty, 11178.ToString());
        }
        catch (COMException) //Exception expected if Help is not installed
        {
        }
    }

    private void OdxVersionComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
        var odxVersion = DatabaseGUIHelper.ConvertToOdxVersionType(this.odxVersionComboBox);

        if (!this.lockOdxVersionCombobox)
        {
            this.lockOdxVersionCombobox = true;

            // Prompt only when leaving a defined initial version on an odx or pdx database.
            if (this.odxVersionInitialValue != odxVersion &&
                this.odxVersionInitialValue != OdxVersionType.ODX_NONE &&
                (this.databseType == ODXDatabaseType.odx ||
                 this.databseType == ODXDatabaseType.pdx))
            {
                if (!this.warningOdxVersionChangedWasDisplayed)
                {
                    var dialogResult = this.messageHandlerWrapper.DisplayMessage(new IDS_CHANGE_ODX_VERSION());

                    if (dialogResult.DialogResultCode == torneTec.Common.MessageHandler.DialogResultCode.Cancel)
                    {
                        // Restored while the lock is still set, so any selection event raised here
                        // skips the prompt.
                        DatabaseGUIHelper.UpdateOdxVersionComboboxSelection(this.odxVersionComboBox,
                                                                            this.odxVersionSelectedLastvalue,
                                                                            this.AutomaticOdxVersionDetection);
                        this.lockOdxVersionCombobox = false;
                        return;
                    }

                    // Accepting the prompt suppresses it for the rest of this dialog's lifetime.
                    this.warningOdxVersionChangedWasDisplayed = true;
                }
            }

            this.lockOdxVersionCombobox = false;
        }

        // Runs for both user and programmatic selections, keeping the checkbox state in step with
        // the version.
        this.UpdateOptimizeDatabaseCheckbox(odxVersion,
                                            this.automaticDetectionCheckBox.Checked,
                                            this.databseType);

        // Recorded so that a later cancelled prompt can return to this version.
        this.odxVersionSelectedLastvalue = odxVersion;
        DatabaseGUIHelper.UpdateOdxVersionComboboxSelection(this.odxVersionComboBox,
                                                            odxVersion,
                                                            this.AutomaticOdxVersionDetection);
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
        // With manual detection, an undefined version shows a message and keeps the dialog open;
        // the result of that message is not used.
        if (this.OdxVersion == OdxVersionType.ODX_NONE && !this.AutomaticOdxVersionDetection)
        {
            var dialogResult = this.messageHandlerWrapper.DisplayMessage(new IDS_ODX_VERSION_IS_UNDEFINED_2());
        }
        else
        {
            // Cancel closes through the cancel button's DialogResult property, so only OK passes
            // through this check.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
    }

    private void OptimizeDatabaseCheckBoxCheckedChanged(object sender, EventArgs e)
    {
        // Warns only when clearing the box after a successful transformation; checking it never
        // prompts.
        if (!this.optimizeDatabaseCheckBox.Checked && this.transformationSuccessful)
        {
            var dialogResult = this.messageHandlerWrapper.DisplayMessage(new IDS_WARN_DISABLE_I2S());

            if (dialogResult.DialogResultCode == torneTec.Common.MessageHandler.DialogResultCode.Cancel) //set original value
            {
                // Re-checking raises this handler again, but with Checked true it shows no prompt.
                this.optimizeDatabaseCheckBox.Checked = true;
            }
        }
    }

    #endregion Event handling

    #region Private helpers

    private void UpdateOdxVersionComboBox()
    {
        this.odxVersionComboBox.Enabled = !this.automaticDetectionCheckBox.Checked;
    }

    private void UpdateOptimizeDatabaseCheckbox(OdxVersionType odxVersion,
                                                bool automaticoDetection,
                                                ODXDatabaseType databaseType)
    {
        // Example: version 2.0.1 with automatic detection on leaves the box enabled; the same
        // version in manual mode disables it.
        if ((odxVersion == OdxVersionType.ODX_2_0_1 && !automaticoDetection) ||
            (databaseType == ODXDatabaseType.i2s))
        {
            this.optimizeDatabaseCheckBox.Enabled = false;
        }
        else
        {
            this.optimizeDatabaseCheckBox.Enabled = true;
        }
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only the designer container is released here; the message handler wrapper passed in is
        // not disposed.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #endregion Private helpers

    #region Form generated code

    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private IContainer components = null;

    private Button OkButton;
    private Button helpButton;
    private ComboBox odxVersionComboBox;
    private Label odxVersionLabel;
    private Button cancelButton;
    private GroupBox odxVersionGroupBox;
    private CheckBox automaticDetectionCheckBox;
    private CheckBox optimizeDatabaseCheckBox;
    private GroupBox optimizeDatabaseGroupBox;

    /// <summary>
    /// Designer layout with a fixed size; the constructor later replaces the literal captions set
    /// here with localized resource strings.
    /// </summary>
    private void InitializeComponent()
    {
        this.OkButton = new Button();
        this.helpButton = new Button();
        this.odxVersionComboBox = new ComboBox();
        this.odxVersionLabel = new Label();
        this.cancelButton = new Button();
        this.odxVersionGroupBox = new GroupBox();
        this.automaticDetectionCheckBox = new CheckBox();
        this.optimizeDatabaseCheckBox = new CheckBox();
        this.optimizeDatabaseGroupBox = new GroupBox();
        this.odxVersionGroupBox.SuspendLayout();
        this.optimizeDatabaseGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // OkButton
        // 
        this.OkButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.OkButton.Location = new System.Drawing.Point(350, 127);
        this.OkButton.Name = "OkButton";
        this.OkButton.Size = new System.Drawing.Size(75, 23);
        this.OkButton.TabIndex = 0;
        this.OkButton.Text = "Ok";
        this.OkButton.UseVisualStyleBackColor = true;
        this.OkButton.Click += new EventHandler(this.OkButtonClick);
        // 
        // helpButton
        // 
        this.helpButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.helpButton.Location = new System.Drawing.Point(513, 127);
        this.helpButton.Name = "helpButton";
        this.helpButton.Size = new System.Drawing.Size(75, 23);
        this.helpButton.TabIndex = 2;
        this.helpButton.Text = "Help";
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new EventHandler(this.HelpButtonClick);
        // 
        // odxVersionComboBox
        // 
        this.odxVersionComboBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.odxVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.odxVersionComboBox.FormattingEnabled = true;
        this.odxVersionComboBox.Location = new System.Drawing.Point(79, 24);
        this.odxVersionComboBox.Name = "odxVersionComboBox";
        this.odxVersionComboBox.Size = new System.Drawing.Size(121, 21);
        this.odxVersionComboBox.TabIndex = 3;
        this.odxVersionComboBox.SelectedIndexChanged += new EventHandler(this.OdxVersionComboBoxSelectedIndexChanged);
        // 
        // odxVersionLabel
        // 
        this.odxVersionLabel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.odxVersionLabel.AutoSize = true;
        this.odxVersionLabel.Location = new System.Drawing.Point(6, 27);
        this.odxVersionLabel.Name = "odxVersionLabel";
        this.odxVersionLabel.Size = new System.Drawing.Size(67, 13);
        this.odxVersionLabel.TabIndex = 4;
        this.odxVersionLabel.Text = "ODX version";
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(431, 127);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 7;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // odxVersionGroupBox
        // 
        this.odxVersionGroupBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.odxVersionGroupBox.Controls.Add(this.automaticDetectionCheckBox);
        this.odxVersionGroupBox.Controls.Add(this.odxVersionLabel);
        this.odxVersionGroupBox.Controls.Add(this.odxVersionComboBox);
        this.odxVersionGroupBox.Location = new System.Drawing.Point(12, 12);
        this.odxVersionGroupBox.MaximumSize = new System.Drawing.Size(577, 55);
        this.odxVersionGroupBox.MinimumSize = new System.Drawing.Size(577, 55);
        this.odxVersionGroupBox.Name = "odxVersionGroupBox";
        this.odxVersionGroupBox.Size = new System.Drawing.Size(577, 55);
        this.odxVersionGroupBox.TabIndex = 8;
        this.odxVersionGroupBox.TabStop = false;
        // 
        // automaticDetectionCheckBox
        // 
        this.automaticDetectionCheckBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.automaticDetectionCheckBox.AutoSize = true;
        this.automaticDetectionCheckBox.Location = new System.Drawing.Point(6, 0);
        this.automaticDetectionCheckBox.Name = "automaticDetectionCheckBox";
        this.automaticDetectionCheckBox.Size = new System.Drawing.Size(177, 17);
        this.automaticDetectionCheckBox.TabIndex = 6;
        this.automaticDetectionCheckBox.Text = "Automatic odx version detection";
        this.automaticDetectionCheckBox.UseVisualStyleBackColor = true;
        this.automaticDetectionCheckBox.CheckedChanged += new EventHandler(this.AutomaticDetectionCheckBoxCheckedChanged);
        // 
        // optimizeDatabaseCheckBox
        // 
        this.optimizeDatabaseCheckBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.optimizeDatabaseCheckBox.AutoSize = true;
        this.optimizeDatabaseCheckBox.Location = new System.Drawing.Point(6, 19);
        this.optimizeDatabaseCheckBox.Name = "optimizeDatabaseCheckBox";
        this.optimizeDatabaseCheckBox.Size = new System.Drawing.Size(446, 17);
        this.optimizeDatabaseCheckBox.TabIndex = 9;
        this.optimizeDatabaseCheckBox.Text = "Optimize Database (The ODX version 2.2.0 will be always optimized)                                 ";
        this.optimizeDatabaseCheckBox.UseVisualStyleBackColor = true;
        this.optimizeDatabaseCheckBox.CheckedChanged += new EventHandler(this.OptimizeDatabaseCheckBoxCheckedChanged);
        // 
        // optimizeDatabaseGroupBox
        // 
        this.optimizeDatabaseGroupBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
        this.optimizeDatabaseGroupBox.Controls.Add(this.optimizeDatabaseCheckBox);
        this.optimizeDatabaseGroupBox.Location = new System.Drawing.Point(12, 73);
        this.optimizeDatabaseGroupBox.MaximumSize = new System.Drawing.Size(577, 48);
        this.optimizeDatabaseGroupBox.MinimumSize = new System.Drawing.Size(577, 48);
        this.optimizeDatabaseGroupBox.Name = "optimizeDatabaseGroupBox";
        this.optimizeDatabaseGroupBox.Size = new System.Drawing.Size(577, 48);
        this.optimizeDatabaseGroupBox.TabIndex = 10;
        this.optimizeDatabaseGroupBox.TabStop = false;
        this.optimizeDatabaseGroupBox.Text = "Optimize database for ODX version 2.0.1";
        // 
        // DatabaseConfigurationDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(600, 159);
        this.ControlBox = false;
        this.Controls.Add(this.optimizeDatabaseGroupBox);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.odxVersionGroupBox);
        this.Controls.Add(this.OkButton);
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(616, 197);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(616, 197);
        this.Name = "DatabaseConfigurationDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Database Configuration";
        this.odxVersionGroupBox.ResumeLayout(false);
        this.odxVersionGroupBox.PerformLayout();
        this.optimizeDatabaseGroupBox.ResumeLayout(false);
        this.optimizeDatabaseGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
