/*
 * Runs ECU variant identification for one logical link in a modal form and lets the user confirm
 * the result. The static ShowIdentifyVariantDialog builds the form, parents it to the host window
 * when an IComponentServices service exists, and on an OK result passes IdentifiedVariant to the
 * link's SelectIdentifiedVariant. The Identify button drives IdentifyVariant, which calls the
 * link, then sets the progress bar state, status picture, variant text and Confirm button from the
 * outcome and logs a message on failure. The checkbox writes straight through to the link's
 * CopyBaseVariantConfiguration flag, and the Log button switches the form between a short layout
 * and a taller one that shows the embedded message browser.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using torneTec.Common.Help;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.MessageHandling;
using torneTec.Common.UtilityForms;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
  /// <summary>
  /// This class represents the dialog shown during variant identification.
  /// </summary>
  public sealed class VariantIdentificationDialog : Form
  {
    // const value needed for disabling the close button in the title bar of a form
    private const int CpNocloseButton = 0x200;

    /// <summary>
    /// Source of the identification call and owner of the LogicalLinkData that the checkbox writes
    /// to.
    /// </summary>
    private readonly PmECUDiagnostics2LogicalLink logicalLink;
    private readonly DiagnosticsMessageBrowser messageBrowser;
    private readonly IErrorHandler messageHelper;
    /// <summary>
    /// Read by CreateParams to add the no-close class style; IdentifyVariant sets it for the length
    /// of one identification and clears it afterwards.
    /// </summary>
    private bool disableCloseButton;
    /// <summary>
    /// Null until an identification succeeds, and set back to null when one throws a COMException.
    /// </summary>
    private PmECUDiagnostics2LogicalLink identifiedVariant;

    /// <summary>
    /// Constructor of the <see cref="VariantIdentificationDialog"/> class.
    /// </summary>
    /// <param name="messageHelper">The message output class.</param>
    /// <param name="logicalLink">The logical link for which variants shell be identified.</param>
    public VariantIdentificationDialog(IErrorHandler messageHelper, PmECUDiagnostics2LogicalLink logicalLink)
    {
      // Must run first, because every control used below is created there; the designer texts are
      // then replaced with resource strings.
      this.InitializeComponent();

      this.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_ECU_variant_identification;
      this.identifiedECUVariantName.Text = string.Empty;
      this.identifiedVariantLabel.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Identified_ECU_variant_short_name_;
      this.cancelButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Cancel;
      this.confirmButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Confirm;
      this.identifyButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Identify;
      // Its UserControl is docked into messageBrowserPandel further down.
      this.messageBrowser = new DiagnosticsMessageBrowser();

      this.messageHelper = messageHelper;
      this.ecuBaseVariantShortName.Text = logicalLink.DisplayName;
      this.ecuBaseVariantLabel.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_ECU_base_variant;
      this.helpButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Help;
      var dota = this.messageBrowser.UserControl;
      this.detailsButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Details___;
      this.copyEcuBaseVariantConfigurationCheckbox.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Copy_configuration_from_ECU_base_variant_to_identified_ECU_variant_after_closing_the_dialog;

      this.logicalLink = logicalLink;
      // logicalLink is assigned on the line before because changing Checked can raise
      // CheckedChanged, whose handler writes back through this.logicalLink.
      this.copyEcuBaseVariantConfigurationCheckbox.Checked = this.logicalLink.LogicalLinkData.CopyBaseVariantConfiguration;
      this.baseVariantPictureBox.Image = DiagDeviceExtension2Resources.ECUBaseVariant;
      this.variantPictureBox.Image = DiagDeviceExtension2Resources.ECUVariant;

      dota.Dock = DockStyle.Fill;
      dota.Visible = true;
      this.messageBrowserPandel.Controls.Add(dota);

      // Confirm stays disabled until an identification succeeds, so the form cannot return OK
      // without a variant.
      this.confirmButton.Enabled = false;

      // adjust size of the details message browser
      this.MaximumSize = new Size(this.Size.Width, 230);
      // A height of 230 matches the collapsed branch of DetailsButtonClick, so the form opens with
      // the log hidden and the same Details text on the button.
      this.Size = new Size(this.Size.Width, 230);
    }

    /// <summary>
    /// Gets the <see cref="PmECUDiagnostics2LogicalLink"/> that is identified.
    /// </summary>
    public PmECUDiagnostics2LogicalLink IdentifiedVariant
    {
      // Null unless the latest identification returned a variant.
      get { return this.identifiedVariant; }
    }

    /// <summary>
    /// Gets the required CreateParams when this control is created.
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        var cp = base.CreateParams;
        if (this.disableCloseButton)
        {
          // OR-ing CpNocloseButton into the class style removes the title-bar close button while
          // disableCloseButton is true.
          cp.ClassStyle = cp.ClassStyle | CpNocloseButton;
        }

        return cp;
      }
    }

    /// <summary>
    /// Show the <see cref="VariantIdentificationDialog"/> modal.
    /// </summary>
    /// <param name="logicalLink">The <see cref="PmECUDiagnostics2LogicalLink"/> for which the identification shell be performed.</param>
    /// <returns>true or false depending on the successfull identification.</returns>
    public static bool ShowIdentifyVariantDialog(PmECUDiagnostics2LogicalLink logicalLink)
    {
      // Stays false when the user cancels or closes the form, because only an OK result reaches
      // SelectIdentifiedVariant.
      bool result = false;

      var sa = new VariantIdentificationDialog(logicalLink.WizardPagesHelper.MessageHandler, logicalLink);
      var componentServices = ServiceProviderHelper.GetService<IComponentServices>();
      if (componentServices != null)
      {
        // Skipped when no IComponentServices is registered, leaving the form without a parent.
        sa.Parent = Control.FromHandle(componentServices.ApplicationWindow);
      }
      // OK comes only from confirmButton, whose DialogResult is OK and which is enabled only after
      // a successful identification.
      if (sa.ShowDialog() == DialogResult.OK)
      {
        var logicalLinkIdentified = sa.IdentifiedVariant;
        result = logicalLink.SelectIdentifiedVariant(logicalLinkIdentified);
      }

      return result;
    }

    /// <summary>
    /// The button's designer-set DialogResult of Cancel is what ShowDialog returns.
    /// </summary>
    private void CancelButtonClick(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// The button's designer-set DialogResult of OK is what ShowDialog returns.
    /// </summary>
    private void ConfirmButtonClick(object sender, EventArgs e)
    {
      this.Close();
    }

    private void DetailsButtonClick(object sender, EventArgs e)
    {
      Size size;
      // The button text holds the toggle state. If it shows the click-handler Details text, the
      // log is open and this branch collapses the form to 230 high. Otherwise the else branch
      // expands it: no maximum, height 366, minimum 549 by 367, and a panel 119 high.
      if (this.detailsButton.Text == DiagDeviceExtension2Resources.VariantIdentificationDialog_detailsButton_Click_Details___)
      {
        this.MaximumSize = new Size(this.Size.Width, 230);
        this.MinimumSize = new Size(549, 230);
        size = this.Size;
        this.Size = new Size(size.Width, 230);

        this.detailsButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Details___;
      }
      else
      {
        // An empty Size removes the maximum so the form can grow past 230.
        this.MaximumSize = new Size();

        size = this.Size;
        this.Size = new Size(size.Width, 366);
        this.MinimumSize = new Size(549, 367);

        size = this.messageBrowserPandel.Size;
        this.messageBrowserPandel.Size = new Size(size.Width, 119);
        this.detailsButton.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_detailsButton_Click_Details___;
      }

      this.Update();
    }

    private void HelpButtonClick(object sender, EventArgs e)
    {
      // open help display
      try
      {
        // A COMException from the help service is swallowed, so a failing help call leaves the
        // dialog unchanged.
        ServiceProviderHelper.GetService<IHelpDesk>().Open(string.Empty, 11180.ToString());
      }
      catch (COMException)
      {
      }
    }

    private void IdentifyButtonClick(object sender, EventArgs e)
    {
      this.IdentifyVariant();
    }

    private void IdentifyVariant()
    {
      // The bar is put back to Normal first, since an earlier failure may have left it in the
      // Error or Paused state.
      ModifyProgressBarColor.SetState(progressBar, ProgressBarState.Normal);
      this.disableCloseButton = true;
      this.progressBar.Value = 50;

      this.cancelButton.Enabled = false;
      this.confirmButton.Enabled = false;

      // Update and DoEvents paint the half-filled bar and disabled buttons before the blocking
      // identification call runs on this thread.
      this.Update();
      Application.DoEvents();

      // Separates a COMException (technical) from a null result (nontechnical); both paths end
      // with identifiedVariant null.
      bool techicalError = false;
      try
      {
        this.identifiedVariant = this.logicalLink.IdentifyVariant();
      }
      catch (COMException)
      {
        this.identifiedVariant = null;
        techicalError = true;
      }

      this.cancelButton.Enabled = true;
      this.confirmButton.Enabled = true;

      if (this.identifiedVariant == null)
      {
        // The severity follows techicalError: Technical for a COMException, Nontechnical when
        // IdentifyVariant returned null.
        var mes = new IDS_IDENTIFIED_ECU_VARIANT_FAILED(this.logicalLink.ShortName) { Severity = techicalError ? torneTec.Common.MessageHandler.Severity.Technical : torneTec.Common.MessageHandler.Severity.Nontechnical };
        var handle = this.messageHelper.MessagesHandlerWrapper.LogMessage(mes);

        // build and set the identified variant control text
        this.identifiedECUVariantName.Text = DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialogShown_No_ECU_variant_identified;
        this.confirmButton.Enabled = false;
        // Technical failures show the notIdentified image, and plain non-identification shows the
        // Warning image.
        this.sucessPictureBox.Image = techicalError ? DiagDeviceExtension2Resources.notIdentified : DiagDeviceExtension2Resources.Warning;

        // set a tooltip for the sucess or fail picturebox
        var toolTip = new ToolTip();
        // The tooltip carries the text of the message just logged, so hovering explains the
        // failure.
        toolTip.SetToolTip(this.sucessPictureBox, handle.Text);

        this.progressBar.Value = 100;
        // The full bar is marked Error for a technical failure and Paused for a plain
        // non-identification.
        ModifyProgressBarColor.SetState(progressBar, techicalError ? ProgressBarState.Error : ProgressBarState.Paused);
        this.progressBar.Update();
      }
      else
      {
        this.progressBar.Value = 100;
        this.progressBar.Update();

        // build and set the identified variant control text
        this.identifiedECUVariantName.Text = this.identifiedVariant.DisplayName;
        this.confirmButton.Enabled = true;
        this.sucessPictureBox.Image = DiagDeviceExtension2Resources.Identified;
      }

      // Cleared on both the success and the failure path.
      this.disableCloseButton = false;
    }

    private void CopyEcuBaseVariantConfigurationCheckboxCheckedChanged(object sender, EventArgs e)
    {
      // Writes at once, so the link's flag changes even if the dialog is later cancelled.
      this.logicalLink.LogicalLinkData.CopyBaseVariantConfiguration = this.copyEcuBaseVariantConfigurationCheckbox.Checked;
    }

    #region Windows Forms Designer generated code

    /// <summary>
    /// Disposes resources used by this form.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // InitializeComponent never assigns components, so this check keeps Dispose from
      // dereferencing null.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required to support the .NET Framework designer and should not be modified by the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.cancelButton = new System.Windows.Forms.Button();
      this.confirmButton = new System.Windows.Forms.Button();
      this.identifiedVariantLabel = new System.Windows.Forms.Label();
      this.messageBrowserPandel = new System.Windows.Forms.Panel();
      this.identifiedECUVariantName = new System.Windows.Forms.TextBox();
      this.identifyButton = new System.Windows.Forms.Button();
      this.ecuBaseVariantLabel = new System.Windows.Forms.Label();
      this.helpButton = new System.Windows.Forms.Button();
      this.variantPictureBox = new System.Windows.Forms.PictureBox();
      this.baseVariantPictureBox = new System.Windows.Forms.PictureBox();
      this.sucessPictureBox = new System.Windows.Forms.PictureBox();
      this.detailsButton = new System.Windows.Forms.Button();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.ecuBaseVariantShortName = new System.Windows.Forms.TextBox();
      this.copyEcuBaseVariantConfigurationCheckbox = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.variantPictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.baseVariantPictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sucessPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(365, 128);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
      // 
      // confirmButton
      // 
      this.confirmButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.confirmButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.confirmButton.Location = new System.Drawing.Point(284, 128);
      this.confirmButton.Name = "confirmButton";
      this.confirmButton.Size = new System.Drawing.Size(75, 23);
      this.confirmButton.TabIndex = 1;
      this.confirmButton.Text = "Confirm";
      this.confirmButton.UseVisualStyleBackColor = true;
      this.confirmButton.Click += new System.EventHandler(this.ConfirmButtonClick);
      // 
      // identifiedVariantLabel
      // 
      this.identifiedVariantLabel.AutoSize = true;
      this.identifiedVariantLabel.Location = new System.Drawing.Point(34, 43);
      this.identifiedVariantLabel.Name = "identifiedVariantLabel";
      this.identifiedVariantLabel.Size = new System.Drawing.Size(122, 13);
      this.identifiedVariantLabel.TabIndex = 2;
      this.identifiedVariantLabel.Text = "Identified ECU variant:";
      // 
      // messageBrowserPandel
      // 
      this.messageBrowserPandel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.messageBrowserPandel.Location = new System.Drawing.Point(15, 199);
      this.messageBrowserPandel.Name = "messageBrowserPandel";
      this.messageBrowserPandel.Size = new System.Drawing.Size(506, 60);
      this.messageBrowserPandel.TabIndex = 4;
      // 
      // identifiedECUVariantName
      // 
      this.identifiedECUVariantName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.identifiedECUVariantName.Location = new System.Drawing.Point(164, 40);
      this.identifiedECUVariantName.Name = "identifiedECUVariantName";
      this.identifiedECUVariantName.ReadOnly = true;
      this.identifiedECUVariantName.Size = new System.Drawing.Size(357, 22);
      this.identifiedECUVariantName.TabIndex = 5;
      // 
      // identifyButton
      // 
      this.identifyButton.Location = new System.Drawing.Point(15, 66);
      this.identifyButton.Name = "identifyButton";
      this.identifyButton.Size = new System.Drawing.Size(143, 23);
      this.identifyButton.TabIndex = 6;
      this.identifyButton.Text = "Identify";
      this.identifyButton.UseVisualStyleBackColor = true;
      this.identifyButton.Click += new System.EventHandler(this.IdentifyButtonClick);
      // 
      // ecuBaseVariantLabel
      // 
      this.ecuBaseVariantLabel.AutoSize = true;
      this.ecuBaseVariantLabel.Location = new System.Drawing.Point(34, 14);
      this.ecuBaseVariantLabel.Name = "ecuBaseVariantLabel";
      this.ecuBaseVariantLabel.Size = new System.Drawing.Size(96, 13);
      this.ecuBaseVariantLabel.TabIndex = 7;
      this.ecuBaseVariantLabel.Text = "ECU base variant:";
      // 
      // helpButton
      // 
      this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.helpButton.Location = new System.Drawing.Point(446, 128);
      this.helpButton.Name = "helpButton";
      this.helpButton.Size = new System.Drawing.Size(75, 23);
      this.helpButton.TabIndex = 9;
      this.helpButton.Text = "Help";
      this.helpButton.UseVisualStyleBackColor = true;
      this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
      // 
      // variantPictureBox
      // 
      this.variantPictureBox.Location = new System.Drawing.Point(15, 43);
      this.variantPictureBox.Name = "variantPictureBox";
      this.variantPictureBox.Size = new System.Drawing.Size(16, 16);
      this.variantPictureBox.TabIndex = 10;
      this.variantPictureBox.TabStop = false;
      // 
      // baseVariantPictureBox
      // 
      this.baseVariantPictureBox.Location = new System.Drawing.Point(15, 14);
      this.baseVariantPictureBox.Name = "baseVariantPictureBox";
      this.baseVariantPictureBox.Size = new System.Drawing.Size(16, 16);
      this.baseVariantPictureBox.TabIndex = 11;
      this.baseVariantPictureBox.TabStop = false;
      // 
      // sucessPictureBox
      // 
      this.sucessPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.sucessPictureBox.Location = new System.Drawing.Point(503, 43);
      this.sucessPictureBox.Name = "sucessPictureBox";
      this.sucessPictureBox.Size = new System.Drawing.Size(16, 16);
      this.sucessPictureBox.TabIndex = 12;
      this.sucessPictureBox.TabStop = false;
      // 
      // detailsButton
      // 
      this.detailsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.detailsButton.Image = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.LogControl;
      this.detailsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.detailsButton.Location = new System.Drawing.Point(446, 157);
      this.detailsButton.Name = "detailsButton";
      this.detailsButton.Size = new System.Drawing.Size(75, 23);
      this.detailsButton.TabIndex = 13;
      this.detailsButton.Text = "Log >>";
      this.detailsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.detailsButton.UseVisualStyleBackColor = true;
      this.detailsButton.Click += new System.EventHandler(this.DetailsButtonClick);
      // 
      // progressBar
      // 
      this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.progressBar.ForeColor = System.Drawing.SystemColors.Info;
      this.progressBar.Location = new System.Drawing.Point(164, 66);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(357, 23);
      this.progressBar.Step = 50;
      this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.progressBar.TabIndex = 14;
      this.progressBar.Tag = "";
      // 
      // ecuBaseVariantShortName
      // 
      this.ecuBaseVariantShortName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ecuBaseVariantShortName.Location = new System.Drawing.Point(164, 11);
      this.ecuBaseVariantShortName.Name = "ecuBaseVariantShortName";
      this.ecuBaseVariantShortName.ReadOnly = true;
      this.ecuBaseVariantShortName.Size = new System.Drawing.Size(357, 22);
      this.ecuBaseVariantShortName.TabIndex = 15;
      // 
      // copyEcuBaseVariantConfigurationCheckbox
      // 
      this.copyEcuBaseVariantConfigurationCheckbox.AutoSize = true;
      this.copyEcuBaseVariantConfigurationCheckbox.Checked = true;
      this.copyEcuBaseVariantConfigurationCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.copyEcuBaseVariantConfigurationCheckbox.Location = new System.Drawing.Point(15, 95);
      this.copyEcuBaseVariantConfigurationCheckbox.Name = "copyEcuBaseVariantConfigurationCheckbox";
      this.copyEcuBaseVariantConfigurationCheckbox.Size = new System.Drawing.Size(529, 17);
      this.copyEcuBaseVariantConfigurationCheckbox.TabIndex = 16;
      this.copyEcuBaseVariantConfigurationCheckbox.Text = "Copy configuration from base ECU variant to identified ECU variant after selecting" +
    " the ECU variant";
      this.copyEcuBaseVariantConfigurationCheckbox.UseVisualStyleBackColor = true;
      this.copyEcuBaseVariantConfigurationCheckbox.CheckedChanged += new System.EventHandler(this.CopyEcuBaseVariantConfigurationCheckboxCheckedChanged);
      // 
      // VariantIdentificationDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(533, 192);
      this.Controls.Add(this.copyEcuBaseVariantConfigurationCheckbox);
      this.Controls.Add(this.ecuBaseVariantShortName);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.detailsButton);
      this.Controls.Add(this.sucessPictureBox);
      this.Controls.Add(this.baseVariantPictureBox);
      this.Controls.Add(this.variantPictureBox);
      this.Controls.Add(this.helpButton);
      this.Controls.Add(this.ecuBaseVariantLabel);
      this.Controls.Add(this.identifyButton);
      this.Controls.Add(this.identifiedECUVariantName);
      this.Controls.Add(this.messageBrowserPandel);
      this.Controls.Add(this.identifiedVariantLabel);
      this.Controls.Add(this.confirmButton);
      this.Controls.Add(this.cancelButton);
      this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(549, 231);
      this.Name = "VariantIdentificationDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "VariantIdentificationDialog";
      ((System.ComponentModel.ISupportInitialize)(this.variantPictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.baseVariantPictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sucessPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button confirmButton;
    private System.Windows.Forms.Label identifiedVariantLabel;
    private System.Windows.Forms.Panel messageBrowserPandel;
    private System.Windows.Forms.TextBox identifiedECUVariantName;
    private System.Windows.Forms.Button identifyButton;
    private System.Windows.Forms.Label ecuBaseVariantLabel;
    private System.Windows.Forms.Button helpButton;
    private System.Windows.Forms.PictureBox variantPictureBox;
    private System.Windows.Forms.PictureBox baseVariantPictureBox;
    private System.Windows.Forms.PictureBox sucessPictureBox;
    private System.Windows.Forms.Button detailsButton;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.TextBox ecuBaseVariantShortName;
    private System.Windows.Forms.CheckBox copyEcuBaseVariantConfigurationCheckbox;

    #endregion
  }
}
