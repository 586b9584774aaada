/*
 * Lets the user pick one ODX template from either a built-in or a custom collection, both passed
 * in and kept by reference. The constructor translates captions, chooses the source in the combo
 * box and fills the grid through UpdateDataGridView, which stores each template in its row's Tag.
 * The selection and Ok handlers read templates back from that Tag. Switching the source reloads
 * the grid with no row chosen in advance. SelectedTemplate is set only when Ok is clicked with a
 * row selected, so it stays null after Cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.Help;
using torneTec.PlatformObjects.ECUDiagnostics2;
using System.IO;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
    /// <summary>
    /// This class implements the interaction logic for select ODX Templates
    /// </summary>
    public sealed partial class OdxTemplatesDialog : Form
    {
        /// <summary>
        /// Shown when the combo box is at index 0; the custom set is shown at index 1.
        /// </summary>
        private readonly ICollection<OdxTemplate> builtInOdxTemplates;
        private readonly ICollection<OdxTemplate> customOdxTemplates;

        /// <summary>
        /// Creates a new instance of the OdxTemplatesDialog
        /// </summary>
        public OdxTemplatesDialog(ICollection<OdxTemplate> builtInOdxTemplates, ICollection<OdxTemplate> customInOdxTemplates, OdxTemplate selectedTemplate)
        {
            // Must run first, because it creates the grid, buttons and combo box that every
            // following line reads.
            InitializeComponent();
            this.builtInOdxTemplates = builtInOdxTemplates;
            this.customOdxTemplates = customInOdxTemplates;

            //Set texts from the resource string
            okButton.Text = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Select;
            cancelButton.Text = DiagDeviceExtension2Resources.DIAGDIALOG_CANCEL_BUTTON;
            helpButton.Text = DiagDeviceExtension2Resources.DIAGDIALOG_HELP_BUTTON;
            templateSourceLable.Text = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Template_source;
            // The combo box already holds two untranslated entries, so it is emptied and refilled
            // with localized ones; the handlers depend on index 0 being built-in and index 1 being
            // custom.
            this.templateSourceComboBox.Items.Clear();
            this.templateSourceComboBox.Items.Add(DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Built_in);
            this.templateSourceComboBox.Items.Add(DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Custom);
            // Columns are looked up by their Name; a null result means no column of that name
            // exists, and the header is then left as it is.
            var columnName = this.dataGridView.Columns["ColumnName"];
            if (columnName != null)
            {
                columnName.HeaderText = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Name;
            }
            var columnOdxVersion = this.dataGridView.Columns["ColumnOdxVersion"];
            if (columnOdxVersion != null)
            {
                columnOdxVersion.HeaderText = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_ODX_Version;
            }
            var columnVersion = this.dataGridView.Columns["ColumnVersion"];
            if (columnVersion != null)
            {
                columnVersion.HeaderText = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Version;
            }
            var columnDescription = this.dataGridView.Columns["ColumnDescription"];
            if (columnDescription != null)
            {
                columnDescription.HeaderText = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Description;
            }
            var columnSourcePath = this.dataGridView.Columns["ColumnSourcePath"];
            if (columnSourcePath != null)
            {
                columnSourcePath.HeaderText = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Source_Path;
            }

            // SelectedIndex is -1 after Items.Clear, so assigning 0 or 1 here raises
            // SelectedIndexChanged, whose handler already fills the grid with no row chosen; the
            // explicit UpdateDataGridView call that follows rebuilds the grid and is what restores
            // the passed-in selection, so it must stay after the assignment.
            if (selectedTemplate == null)
            {
                this.templateSourceComboBox.SelectedIndex = 0;
                this.UpdateDataGridView(this.builtInOdxTemplates, false, null);
            }
            else
            {
                // A custom template switches to index 1 and loads the custom set so that its row
                // can be found; otherwise index 0 and the built-in set are used. Example: a custom
                // template B among custom A, B, C ends with row 1 selected.
                this.templateSourceComboBox.SelectedIndex = selectedTemplate.IsCustom ? 1 : 0;
                this.UpdateDataGridView(selectedTemplate.IsCustom ? this.customOdxTemplates : this.builtInOdxTemplates, selectedTemplate.IsCustom, selectedTemplate);
            }
        }

        /// <summary>
        /// Gets the selected OdxTemplate
        /// </summary>
        public OdxTemplate SelectedTemplate
        {
            // Written only by OkButtonClick; it stays null if the dialog is cancelled or no row is
            // selected.
            get;
            private set;
        }

        /// <summary>
        /// Invoked, when the selection of the files has been changed
        /// </summary>
        private void DataGridViewSelectionChanged(object sender, System.EventArgs e)
        {
            // Rows.Clear in UpdateDataGridView can raise this handler while no rows exist; this
            // guard and the Tag check below turn such calls into no-ops.
            if (this.dataGridView.SelectedRows.Count <= 0)
            {
                return;
            }
            var selectedrow = this.dataGridView.SelectedRows[0];
            if (selectedrow.Tag == null)
            {
                return;
            }
            var template = (OdxTemplate)selectedrow.Tag;
            // Shows the template's description as stored, tabs included, unlike the grid cell,
            // which has them removed.
            descriptionTextBox.Text = template.Description;
        }

        /// <summary>
        /// Invoked by users's click on the Help button
        /// </summary>
        private void HelpButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                // The topic id is passed as a string and the first argument is empty; a
                // COMException from the help system is swallowed so the dialog stays usable.
                ServiceProviderHelper.GetService<IHelpDesk>().Open(string.Empty, 11178.ToString());
            }
            catch (COMException)
            {
                // just ignore the error because we can't open the help system
            }
        }

        /// <summary>
        /// Invoked by users' Ok button click
        /// </summary>
        private void OkButtonClick(object sender, System.EventArgs e)
        {
            // With no selection the dialog still closes with DialogResult.OK, which the button
            // sets, but SelectedTemplate keeps its previous value, null for a new dialog.
            if (this.dataGridView.SelectedRows.Count <= 0)
            {
                return;
            }
            var selectedrow = this.dataGridView.SelectedRows[0];
            // The Tag was set to the template in UpdateDataGridView, so this is the same object
            // the caller passed in.
            this.SelectedTemplate = (OdxTemplate)selectedrow.Tag;

        }

        /// <summary>
        /// Invoked by template source combo box index change.
        /// </summary>
        private void TemplateSourceComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any index other than 0 loads the custom set; no selection is passed on, so the first
            // row gets selected.
            if (this.templateSourceComboBox.SelectedIndex == 0)
            {
                //update build in templates
                this.UpdateDataGridView(this.builtInOdxTemplates, false, null);
            }
            else
            {
                //update custom templates
                this.UpdateDataGridView(this.customOdxTemplates, true, null);
            }
        }

        /// <summary>
        /// Updates the OdxTemplatesDataGridView with the ODXTemplate-Dictionary which is handed over. 
        /// </summary>
        private void UpdateDataGridView(ICollection<OdxTemplate> odxTemplates, bool isCustom, OdxTemplate selectedTemplate)
        {
            this.Text = DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_ODX_Templates;
            // Old rows are removed before any are added, so the grid holds only the chosen source.
            dataGridView.Rows.Clear();
            if (odxTemplates.Count > 0)
            {
                dataGridView.Enabled = true;
                // Row to select: it stays -1 until the first row is added, then becomes 0 unless a
                // match is found. Example: templates A, B, C with B selected give 0 after A and 1
                // after B, and C leaves it at 1; with no match it remains 0, and if several match,
                // the last one wins.
                int rowIndex = -1;
                foreach (var template in odxTemplates)
                {
                    int i = dataGridView.Rows.Add();
                    dataGridView.Rows[i].Cells["ColumnName"].Value = template.Name;
                    dataGridView.Rows[i].Cells["ColumnOdxVersion"].Value = template.OdxVersion;
                    dataGridView.Rows[i].Cells["ColumnVersion"].Value = template.Version;
                    // replace tabulator against string.empty
                    string layoutDescription = template.Description;
                    layoutDescription = layoutDescription.Replace("\t", string.Empty);
                    dataGridView.Rows[i].Cells["ColumnDescription"].Value = layoutDescription; //for templates with tabulators
                    // The source path column is filled only for custom templates and left empty
                    // for built-in ones.
                    dataGridView.Rows[i].Cells["ColumnSourcePath"].Value = isCustom ? template.FullPath : string.Empty;
                    // The Tag keeps the template object, so the selection and Ok handlers can get
                    // it back without a lookup.
                    dataGridView.Rows[i].Tag = template;

                    // remember the row of the selected template
                    if (selectedTemplate != null && selectedTemplate.IsEqual(template))
                    {
                        rowIndex = i;
                    }
                    else if (rowIndex == -1)
                    {
                        rowIndex = 0; // show first entry
                    }
                }

                // show the selected entry
                if (rowIndex != -1)
                {
                    // Fills the description box with the tab-stripped text from the cell.
                    descriptionTextBox.Text = (string)dataGridView.Rows[rowIndex].Cells["ColumnDescription"].Value;
                    // In FullRowSelect mode, selecting this cell selects the whole row, which
                    // SelectedRows and OkButtonClick then report.
                    dataGridView.Rows[rowIndex].Cells[0].Selected = true;
                }
            }
            else
            {
                // An empty collection disables the grid and uses the description box for a hint
                // instead.
                dataGridView.Enabled = false;
                CmnDSConfigurationAdapter cdaConfigurationAdapter = new CmnDSConfigurationAdapter();

                // For the custom source there are three cases, chosen by the configured path:
                // blank or whitespace, an existing folder with no templates, or a folder that does
                // not exist. Each case gets its own message.
                if (isCustom)
                {
                    string customODXTemplatePath = cdaConfigurationAdapter.CustomODXTemplatePath;
                    if (string.IsNullOrWhiteSpace(customODXTemplatePath))
                    {
                        descriptionTextBox.Text = DiagDeviceExtension2Resources.OdxTemplatesDialog_UpdateDataGridView_Custom_ODX_database_template_source_path_is_not_specified__The_source_path_could_be_specified_under_the_diagnostics_management_settings_in_the_general_options_;
                    }
                    else if (Directory.Exists(customODXTemplatePath))
                    {
                        descriptionTextBox.Text = string.Format(DiagDeviceExtension2Resources.OdxTemplatesDialog_UpdateDataGridView_The_source_path_contains_no_ODX_database_templates, cdaConfigurationAdapter.CustomODXTemplatePath);
                    }
                    else
                    {
                        descriptionTextBox.Text = string.Format("The source path {0} not exsits. The source path can be specified in the diagnostics management settings of the general options.", cdaConfigurationAdapter.CustomODXTemplatePath);
                    }
                }
                else
                {
                    // An empty built-in set shows no hint.
                    descriptionTextBox.Text = string.Empty;
                }
            }
        }
    }
}
