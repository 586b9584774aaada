/*
 * Shows the details of an OdxTemplate as tab-aligned lines in a read-only text box that sits
 * inside an auto-scrolling panel. UpdateOdxTemplateInfos builds the text, or a "no template" text
 * for null, measures it with TextRenderer at the panel's width and sizes the text box to the
 * result, with the panel's size as its minimum. Panel1Resize repeats that measuring and sizing for
 * the current text whenever the panel changes size, so the text box always fills the panel and
 * grows beyond it when the text is larger, letting the panel scroll.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;

    /// <summary>
    /// Represents the description field to show informations about the selected ODX template file.
    /// </summary>
    public partial class ODXTemplateInfoControl : UserControl
    {
        /// <summary>
        /// A multiline Windows TextBox breaks lines on "\r\n", so this pair is used instead of a
        /// bare line feed.
        /// </summary>
        const string LineBreak = "\r\n";
        const string Tab = "\t";

        /// <summary>
        /// Initializes a new instance of the <see cref="ODXTemplateInfoControl"/> class.
        /// </summary>
        public ODXTemplateInfoControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets info text box.
        /// </summary>
        public TextBox InfoTextBox
        {
            get
            {
                return this.descriptionTextBox;
            }
        }

        /// <summary>
        /// Updates the control with the information of the odx template.
        /// </summary>
        /// <param name="odxTemplate">The <see cref="OdxTemplate"/> object</param>
        /// <param name="odxTemplatesHelper">The <see cref="OdxTemplatesHelper"/> object.</param>
        public void UpdateOdxTemplateInfos(OdxTemplate odxTemplate, OdxTemplatesHelper odxTemplatesHelper)
        {
            Graphics graphics = Graphics.FromHwnd(Handle);
            // ExpandTabs makes the measurement count tabs at their displayed width, so the
            // tab-aligned lines are not measured too narrow.
            TextFormatFlags flags = TextFormatFlags.ExpandTabs;
            StringBuilder stringBuilder = new StringBuilder();
            if (odxTemplate == null)
            {
                stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateInfoControl_UpdateOdxTemplateInfos_No_ODX_template_selected_);
            }
            else
            {
                // Name and Version are followed by two tabs, and the other labels by one.
                stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateControl_UpdateOdxTemplateInfos_Name_);
                stringBuilder.Append(Tab);
                stringBuilder.Append(Tab);
                stringBuilder.Append(odxTemplate.Name);
                stringBuilder.Append(LineBreak);
                stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateControl_UpdateOdxTemplateInfos_Version_);
                stringBuilder.Append(Tab);
                stringBuilder.Append(Tab);
                stringBuilder.Append(odxTemplate.Version);
                stringBuilder.Append(LineBreak);
                stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateControl_UpdateOdxTemplateInfos_ODX_version_);
                stringBuilder.Append(Tab);
                stringBuilder.Append(odxTemplate.OdxVersion);
                stringBuilder.Append(LineBreak);
                // The full path line is added only for custom templates.
                if (odxTemplate.IsCustom)
                {
                    stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateControl_UpdateOdxTemplateInfos_Full_path_);
                    stringBuilder.Append(Tab);
                    stringBuilder.Append(odxTemplate.FullPath);
                    stringBuilder.Append(LineBreak);
                }

                stringBuilder.Append(LineBreak);
                stringBuilder.Append(torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODXTemplateControl_UpdateOdxTemplateInfos_Description_);
                stringBuilder.Append(LineBreak);
                stringBuilder.Append(LineBreak);
                stringBuilder.Append(odxTemplate.Description);
                stringBuilder.Append(LineBreak);
            }

            string description = stringBuilder.ToString();
            // The width is bounded by the panel and the height is unbounded; without a word-break
            // flag the lines are not wrapped, so the measured width can exceed the panel and the
            // panel then scrolls horizontally.
            Size textSize = TextRenderer.MeasureText(graphics, description, descriptionTextBox.Font, new Size(panel1.Size.Width, int.MaxValue), flags);
            graphics.Dispose();
            descriptionTextBox.Text = description;
            // The minimum size keeps short texts filling the whole panel, because the size set
            // next cannot go below it.
            descriptionTextBox.MinimumSize = panel1.Size;
            descriptionTextBox.Size = textSize;
        }

        /// <summary>
        /// Called when [panel1 resize].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void Panel1Resize(object sender, EventArgs e)
        {
            Graphics graphics = Graphics.FromHwnd(this.Handle);
            TextFormatFlags flags = TextFormatFlags.Left;
            // Only the text box's current text is measured again, so the text built by
            // UpdateOdxTemplateInfos is kept and only the box size follows the new panel width.
            Size textSize = TextRenderer.MeasureText(graphics, this.descriptionTextBox.Text, this.descriptionTextBox.Font, new Size(this.panel1.Size.Width, int.MaxValue), flags);
            graphics.Dispose();
            this.descriptionTextBox.MinimumSize = this.panel1.Size;
            this.descriptionTextBox.Size = textSize;
        }
    }
}
