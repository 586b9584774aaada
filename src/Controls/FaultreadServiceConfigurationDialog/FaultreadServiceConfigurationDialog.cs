using System;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FaultreadServiceConfigurationDialog
{
    /// <summary>
    /// Lets the user choose, for a logical link, the fault-read service and the environment-read, clear-all and
    /// clear-single services that go with it. OK selects them at the device.
    /// </summary>
    public class FaultreadServiceConfigurationDialog : Form
    {
        private readonly ComboBox envreadComboBox = NewComboBox();
        private readonly ComboBox faultclearAllComboBox = NewComboBox();
        private readonly ComboBox faultclearSingleComboBox = NewComboBox();
        private readonly PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration;
        private readonly ComboBox readServiceComboBox = NewComboBox();

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultreadServiceConfigurationDialog"/> class.
        /// </summary>
        /// <param name="faultreadServiceConfiguration">The fault-read service configuration of the logical link.</param>
        /// <param name="readServiceUniqueName">The unique name of the fault-read service to show first.</param>
        /// <param name="displayName">The display name of the logical link.</param>
        public FaultreadServiceConfigurationDialog(PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration, string readServiceUniqueName,
            string displayName)
        {
            this.faultreadServiceConfiguration = faultreadServiceConfiguration;
            this.Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_CAPTION;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            AddRow(layout, DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_LL, new Label { Text = displayName, AutoSize = true });
            var description = new Label { Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_DESCRIPTION, AutoSize = true };
            layout.Controls.Add(description);
            layout.SetColumnSpan(description, 2);
            AddRow(layout, DiagDeviceExtension2Resources.READSERVICES_DESCRIPTION, this.readServiceComboBox);
            AddRow(layout, DiagDeviceExtension2Resources.ENVREADS_DESCRIPTION, this.envreadComboBox);
            AddRow(layout, DiagDeviceExtension2Resources.FAULTCLEARALLS_DESCRIPTION, this.faultclearAllComboBox);
            AddRow(layout, DiagDeviceExtension2Resources.FAULTCLEARSINGLES_DESCRIPTION, this.faultclearSingleComboBox);

            var okButton = new Button { Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_OK, DialogResult = DialogResult.OK, AutoSize = true };
            var cancelButton = new Button { Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_CANCEL, DialogResult = DialogResult.Cancel, AutoSize = true };
            var helpButton = new Button { Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_HELP, AutoSize = true };
            okButton.Click += (sender, e) => this.SelectServices();
            helpButton.Click += (sender, e) => this.OnHelpRequested(new HelpEventArgs(MousePosition));
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
            buttons.Controls.AddRange(new Control[] { helpButton, cancelButton, okButton });
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 2);
            this.Controls.Add(layout);
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;

            var readServices = faultreadServiceConfiguration.FaultreadServices;
            Fill(this.readServiceComboBox, readServices.GetEnumerator(), null);
            PmECUDiagnostics2FaultreadService shownService = null;
            foreach (PmECUDiagnostics2FaultreadService service in readServices)
            {
                if (service.UniqueName == readServiceUniqueName)
                {
                    shownService = service;
                }
            }

            this.readServiceComboBox.SelectedIndexChanged += (sender, e) => this.ShowServicesOf((PmECUDiagnostics2FaultreadService)this.readServiceComboBox.SelectedItem);
            this.readServiceComboBox.SelectedItem = shownService ?? (readServices.Count > 0 ? faultreadServiceConfiguration.GetSelectedFaultreadService() : null);
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        private static void Fill(ComboBox comboBox, System.Collections.IEnumerator services, object selected)
        {
            comboBox.Items.Clear();
            while (services.MoveNext())
            {
                comboBox.Items.Add(services.Current);
            }

            comboBox.SelectedItem = selected;
            comboBox.Enabled = comboBox.Items.Count > 0;
        }

        private static ComboBox NewComboBox()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "DisplayName", Width = 260, Enabled = false };
        }

        /// <summary>
        /// Shows the environment-read and clear services of the chosen fault-read service, with the selected ones chosen.
        /// </summary>
        private void ShowServicesOf(PmECUDiagnostics2FaultreadService readService)
        {
            if (readService == null)
            {
                return;
            }

            Fill(this.envreadComboBox, readService.EnvreadServices.GetEnumerator(), readService.EnvreadServices.GetSelectedEnvread());
            Fill(this.faultclearAllComboBox, readService.FaultclearAllServices.GetEnumerator(), readService.FaultclearAllServices.GetSelectedFaultclearAll());
            Fill(this.faultclearSingleComboBox, readService.FaultclearSingleServices.GetEnumerator(), readService.FaultclearSingleServices.GetSelectedFaultclearSingle());
        }

        /// <summary>
        /// Selects the chosen services at the device.
        /// </summary>
        private void SelectServices()
        {
            if (!(this.readServiceComboBox.SelectedItem is PmECUDiagnostics2FaultreadService readService))
            {
                return;
            }

            this.faultreadServiceConfiguration.SetSelectedFaultreadService(readService.UniqueName);
            (this.envreadComboBox.SelectedItem as PmECUDiagnostics2Envread)?.Select();
            (this.faultclearAllComboBox.SelectedItem as PmECUDiagnostics2FaultclearAll)?.Select();
            (this.faultclearSingleComboBox.SelectedItem as PmECUDiagnostics2FaultclearSingle)?.Select();
        }
    }
}
