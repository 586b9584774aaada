using System;
using System.Windows.Forms;
using torneTec.Common.Wizard;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
    /// <summary>
    /// Wizard page that lists the logical links of the selected vehicle with protocol and physical connection and
    /// selects the logical links to work with.
    /// </summary>
    public class LogicalLinkSelectionControl : UserControl, IWizardPane, IWizardCaptionStringProvider
    {
        private const int SelectedColumnIndex = 0;

        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly DataGridView logicalLinksGridView;
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalLinkSelectionControl"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The logical link selection of the selected vehicle.</param>
        /// <param name="wizardPagesHelper">The helper of the wizard.</param>
        /// <param name="deviceConfigurationAccess">The access to the device configuration.</param>
        /// <param name="uiHelper">The UI helper.</param>
        /// <param name="databasesManagement">The management of the databases.</param>
        /// <param name="diagnosticsMessageHandler">The error handler.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        public LogicalLinkSelectionControl(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection, DiagnosticsWizardPagesHelper wizardPagesHelper,
            IDeviceConfigurationAccess deviceConfigurationAccess, IuiHelper uiHelper, IDatabasesManagement databasesManagement,
            IErrorHandler diagnosticsMessageHandler, IDeviceStateAccess deviceStateAccess)
        {
            this.logicalLinkSelection = logicalLinkSelection;
            this.wizardPagesHelper = wizardPagesHelper;
            this.deviceStateAccess = deviceStateAccess;
            DiagnosticsMessageHandler = diagnosticsMessageHandler;

            logicalLinksGridView = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            logicalLinksGridView.Columns.Add(new DataGridViewCheckBoxColumn { FillWeight = 20 });
            logicalLinksGridView.Columns.Add("Name", DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_NAME_COLUM_TITLE);
            logicalLinksGridView.Columns.Add("Protocol", DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PROTOCOL_COLUMN_TITLE);
            logicalLinksGridView.Columns.Add("PhysicalConnection", DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_PHYSICAL_COLUMN_TITLE);
            for (int column = SelectedColumnIndex + 1; column < logicalLinksGridView.Columns.Count; column++)
            {
                logicalLinksGridView.Columns[column].ReadOnly = true;
            }

            Controls.Add(logicalLinksGridView);
        }

        /// <summary>
        /// Gets the caption of the wizard page.
        /// </summary>
        public string CaptionString => DiagDeviceExtension2Resources.LOGICAL_LINK_SELECTION_CONTROL_TITLE_WIZARD_PAGE;

        /// <summary>
        /// Gets the error handler that reports the errors of the page.
        /// </summary>
        public IErrorHandler DiagnosticsMessageHandler { get; }

        /// <summary>
        /// Lists the logical links with their selection.
        /// </summary>
        public void PaneEntered()
        {
            logicalLinksGridView.Rows.Clear();
            foreach (PmECUDiagnostics2LogicalLink logicalLink in logicalLinkSelection.LogicalLinks)
            {
                int row = logicalLinksGridView.Rows.Add(logicalLink.IsSelected, logicalLink.DisplayName,
                    logicalLink.Protocol.GetDisplayName(), logicalLink.PhysicalConnection.GetDisplayName());
                logicalLinksGridView.Rows[row].Tag = logicalLink;
            }
        }

        /// <summary>
        /// Selects and deselects the logical links as checked on the page and writes the selection to the device.
        /// </summary>
        public void PaneLeft()
        {
            logicalLinksGridView.EndEdit();
            try
            {
                foreach (DataGridViewRow row in logicalLinksGridView.Rows)
                {
                    var logicalLink = (PmECUDiagnostics2LogicalLink)row.Tag;
                    bool selected = Convert.ToBoolean(row.Cells[SelectedColumnIndex].Value);
                    if (selected != logicalLink.IsSelected)
                    {
                        deviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                        if (selected)
                        {
                            logicalLink.Select();
                        }
                        else
                        {
                            logicalLink.Deselect();
                        }

                        wizardPagesHelper.ConfigurationChanged = true;
                    }
                }
            }
            catch (Exception e)
            {
                wizardPagesHelper.ShowExceptionMessage(e, "LogicalLinkSelection.Select");
            }

            logicalLinkSelection.SetLogicalLinksFromWizard();
        }

        /// <summary>
        /// Does nothing: the selection is taken when the page is left.
        /// </summary>
        public void WizardCanceled()
        {
        }

        /// <summary>
        /// Does nothing: the selection is taken when the page is left.
        /// </summary>
        public void WizardFinished()
        {
        }
    }
}
