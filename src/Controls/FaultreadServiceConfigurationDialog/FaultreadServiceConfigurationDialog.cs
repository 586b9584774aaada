using System.Drawing;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FaultreadServiceConfigurationDialog
{
    /// <summary>
    /// Dialog that selects the fault read service of a logical link that reads its fault memory.
    /// </summary>
    public class FaultreadServiceConfigurationDialog : Form
    {
        private readonly PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration;
        private readonly ListBox faultreadServicesList;

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultreadServiceConfigurationDialog"/> class.
        /// </summary>
        /// <param name="faultreadServiceConfiguration">The fault read service configuration of the logical link.</param>
        /// <param name="readServiceUniqueName">The unique name of the fault read service selected first.</param>
        /// <param name="logicalLinkDisplayName">The display name of the logical link.</param>
        public FaultreadServiceConfigurationDialog(PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration, string readServiceUniqueName,
            string logicalLinkDisplayName)
        {
            this.faultreadServiceConfiguration = faultreadServiceConfiguration;
            Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_CAPTION;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(400, 300);

            Controls.Add(new Label
            {
                Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_LL + " " + logicalLinkDisplayName + "\n" +
                       DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_DESCRIPTION,
                Location = new Point(12, 12),
                Size = new Size(376, 40),
            });
            faultreadServicesList = new ListBox { Location = new Point(12, 56), Size = new Size(376, 196), DisplayMember = "DisplayName" };
            foreach (PmECUDiagnostics2FaultreadService faultreadService in faultreadServiceConfiguration.FaultreadServices)
            {
                int index = faultreadServicesList.Items.Add(faultreadService);
                if (faultreadService.UniqueName == readServiceUniqueName)
                {
                    faultreadServicesList.SelectedIndex = index;
                }
            }

            Controls.Add(faultreadServicesList);

            var okButton = new Button { Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_OK, Location = new Point(232, 262), Size = new Size(75, 26) };
            okButton.Click += (sender, e) =>
            {
                if (faultreadServicesList.SelectedItem is PmECUDiagnostics2FaultreadService selected)
                {
                    this.faultreadServiceConfiguration.SetSelectedFaultreadService(selected.UniqueName);
                }

                DialogResult = DialogResult.OK;
            };
            var cancelButton = new Button
            {
                Text = DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_CANCEL,
                Location = new Point(313, 262),
                Size = new Size(75, 26),
                DialogResult = DialogResult.Cancel,
            };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
