namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.VariableDescriptionConfiguration
{
    partial class VariableDescriptionConfigurationControl
    {
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OkButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.UseProtocolCheckbox = new System.Windows.Forms.CheckBox();
            this.GenerateDTCCheckbox = new System.Windows.Forms.CheckBox();
            this.helpButton = new System.Windows.Forms.Button();
            this.UseBaseVariantShortNameCheckBox = new System.Windows.Forms.CheckBox();
            this.generationsOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.addMeasurementscheckBox = new System.Windows.Forms.CheckBox();
            this.namingGroupBox = new System.Windows.Forms.GroupBox();
            this.generationsOptionsGroupBox.SuspendLayout();
            this.namingGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(147, 177);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(228, 177);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // UseProtocolCheckbox
            // 
            this.UseProtocolCheckbox.AutoSize = true;
            this.UseProtocolCheckbox.Location = new System.Drawing.Point(6, 19);
            this.UseProtocolCheckbox.Name = "UseProtocolCheckbox";
            this.UseProtocolCheckbox.Size = new System.Drawing.Size(302, 17);
            this.UseProtocolCheckbox.TabIndex = 2;
            this.UseProtocolCheckbox.Text = "Use protocol information for variable description generation";
            this.UseProtocolCheckbox.UseVisualStyleBackColor = true;
            this.UseProtocolCheckbox.CheckedChanged += new System.EventHandler(this.UseProtocolCheckboxCheckedChanged);
            // 
            // GenerateDTCCheckbox
            // 
            this.GenerateDTCCheckbox.AutoSize = true;
            this.GenerateDTCCheckbox.Location = new System.Drawing.Point(6, 42);
            this.GenerateDTCCheckbox.Name = "GenerateDTCCheckbox";
            this.GenerateDTCCheckbox.Size = new System.Drawing.Size(261, 17);
            this.GenerateDTCCheckbox.TabIndex = 3;
            this.GenerateDTCCheckbox.Text = "Generate Diagnostic Trouble Code measurements";
            this.GenerateDTCCheckbox.UseVisualStyleBackColor = true;
            this.GenerateDTCCheckbox.CheckedChanged += new System.EventHandler(this.DTCMeasurementCheckboxCheckedChanged);
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpButton.Location = new System.Drawing.Point(309, 177);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 4;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
            // 
            // UseBaseVariantShortNameCheckBox
            // 
            this.UseBaseVariantShortNameCheckBox.AutoSize = true;
            this.UseBaseVariantShortNameCheckBox.Location = new System.Drawing.Point(6, 19);
            this.UseBaseVariantShortNameCheckBox.Name = "UseBaseVariantShortNameCheckBox";
            this.UseBaseVariantShortNameCheckBox.Size = new System.Drawing.Size(307, 17);
            this.UseBaseVariantShortNameCheckBox.TabIndex = 5;
            this.UseBaseVariantShortNameCheckBox.Text = "Use base ecu variant name for ecu variant variables groups";
            this.UseBaseVariantShortNameCheckBox.UseVisualStyleBackColor = true;
            this.UseBaseVariantShortNameCheckBox.CheckedChanged += new System.EventHandler(this.UseBaseVariantShortNameCheckBoxCheckedChanged);
            // 
            // generationsOptionsGroupBox
            // 
            this.generationsOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.generationsOptionsGroupBox.Controls.Add(this.addMeasurementscheckBox);
            this.generationsOptionsGroupBox.Controls.Add(this.UseProtocolCheckbox);
            this.generationsOptionsGroupBox.Controls.Add(this.GenerateDTCCheckbox);
            this.generationsOptionsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.generationsOptionsGroupBox.Name = "generationsOptionsGroupBox";
            this.generationsOptionsGroupBox.Size = new System.Drawing.Size(372, 97);
            this.generationsOptionsGroupBox.TabIndex = 6;
            this.generationsOptionsGroupBox.TabStop = false;
            this.generationsOptionsGroupBox.Text = "Generate options";
            // 
            // addMeasurementscheckBox
            // 
            this.addMeasurementscheckBox.AutoSize = true;
            this.addMeasurementscheckBox.Location = new System.Drawing.Point(6, 65);
            this.addMeasurementscheckBox.Name = "addMeasurementscheckBox";
            this.addMeasurementscheckBox.Size = new System.Drawing.Size(234, 17);
            this.addMeasurementscheckBox.TabIndex = 4;
            this.addMeasurementscheckBox.Text = "Add additional measurements for parameters";
            this.addMeasurementscheckBox.UseVisualStyleBackColor = true;
            this.addMeasurementscheckBox.CheckedChanged += new System.EventHandler(this.AddMeasurementscheckBoxCheckedChanged);
            // 
            // namingGroupBox
            // 
            this.namingGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.namingGroupBox.Controls.Add(this.UseBaseVariantShortNameCheckBox);
            this.namingGroupBox.Location = new System.Drawing.Point(12, 115);
            this.namingGroupBox.Name = "namingGroupBox";
            this.namingGroupBox.Size = new System.Drawing.Size(372, 51);
            this.namingGroupBox.TabIndex = 7;
            this.namingGroupBox.TabStop = false;
            this.namingGroupBox.Text = "Settings";
            // 
            // VariableDescriptionConfigurationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 212);
            this.Controls.Add(this.namingGroupBox);
            this.Controls.Add(this.generationsOptionsGroupBox);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OkButton);
            this.MinimumSize = new System.Drawing.Size(412, 219);
            this.Name = "VariableDescriptionConfigurationControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagnostic Variable Description Configuration";
            this.generationsOptionsGroupBox.ResumeLayout(false);
            this.generationsOptionsGroupBox.PerformLayout();
            this.namingGroupBox.ResumeLayout(false);
            this.namingGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox UseProtocolCheckbox;
        private System.Windows.Forms.CheckBox GenerateDTCCheckbox;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.CheckBox UseBaseVariantShortNameCheckBox;
        private System.Windows.Forms.GroupBox generationsOptionsGroupBox;
        private System.Windows.Forms.GroupBox namingGroupBox;
        private System.Windows.Forms.CheckBox addMeasurementscheckBox;
    }
}
