/*
 * Opens and controls the ECU flash dialog for a diagnostic device. One FlashModel and one
 * FlashEcuDialog are kept across calls. Whichever of AttachDialogToExecution or StartFlashDialog
 * runs first creates the model, and later calls reuse it. StartFlashDialog turns away inactive
 * devices and rebuilds the window only when none exists or the last one was closed. It then picks
 * a blocking mode, an owner-disabling mode or a modal mode that stays hidden.
 */
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.View;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog
{
    public class FlashEcu
    {
        private readonly IErrorHandler diagnosticsMessageHandler;
        /// <summary>
        /// Replaced by each StartFlashDialog call. Until then it holds the constructor's device,
        /// which AttachDialogToExecution uses if it must create the model.
        /// </summary>
        private IDSDiagDeviceFlashEcu diagDeviceFlashEcu;
        private FlashEcuDialog flashEcuDialog;
        private FlashModel flashModel;

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed.")]
        public FlashEcu(IDSDiagDeviceFlashEcu diagDeviceFlashEcu, IErrorHandler diagnosticsMessageHandler)
        {
            this.diagDeviceFlashEcu = diagDeviceFlashEcu;
            this.diagnosticsMessageHandler = diagnosticsMessageHandler;
        }

        public IDSDiagnosticResult AttachDialogToExecution()
        {
            if (flashModel == null)
            {
                flashModel = new FlashModel(diagDeviceFlashEcu, diagnosticsMessageHandler);
            }

            // The dialog's closing handler checks this flag and asks the user to cancel the
            // running job before the window may close.
            flashModel.IsExecuting = true;

            COMDeviceDiagnosticResult result = new COMDeviceDiagnosticResult(flashModel);
            return result;
        }

        public void SetMainWindowVisibleState(bool isVisible)
        {
            if (isVisible)
            {
                if (flashEcuDialog != null && !flashEcuDialog.IsClosed)
                {
                    flashEcuDialog.Show();
                }
            }
            else
            {
                if (flashEcuDialog != null && flashEcuDialog.IsVisible)
                {
                    flashEcuDialog.Hide();
                }
            }
        }

        public void StartFlashDialog(IDSDiagDeviceFlashEcu diagDeviceFlashEcu, bool waitForClosing)
        {
            this.diagDeviceFlashEcu = diagDeviceFlashEcu;
            IDSDiagDeviceDiagnostics diagDev = diagDeviceFlashEcu as IDSDiagDeviceDiagnostics;

            // A device without the diagnostics interface skips this check. A device that has it
            // but reports an active flag of 0 gets a not-configured message and no dialog.
            if (diagDev != null && diagDev.DeviceActiveFlag == 0)
            {
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_DEVICE_NOT_CONFIGURED());
                return;
            }

            if (flashModel == null)
            {
                flashModel = new FlashModel(this.diagDeviceFlashEcu, diagnosticsMessageHandler);
            }
            else
            {
                // The existing model is updated rather than replaced, because an open dialog keeps
                // its reference to this model.
                flashModel.UpdateFlashModel(diagDeviceFlashEcu);
            }

            if (flashEcuDialog == null || flashEcuDialog.IsClosed)
            {
                flashEcuDialog = new FlashEcuDialog(flashModel, diagnosticsMessageHandler);

                var componentServices = ServiceProviderHelper.GetService<torneTec.InterfaceDefinitions.PlatformManagement.Internal.IComponentServices>();
                if (componentServices != null)
                {
                    // ShowModal and MakeModal disable this native owner, and the dialog's OnClosed
                    // re-enables it.
                    new System.Windows.Interop.WindowInteropHelper(flashEcuDialog).Owner = componentServices.ApplicationWindow;
                }
            }

            if (waitForClosing)
            {
                flashEcuDialog.ShowDialog();
            }
            else
            {
                // Without waiting, the owner is disabled either way. The window is shown only if
                // the host main window is visible; otherwise SetMainWindowVisibleState(true) shows
                // it later.
                if (IsMainWindowVisible(diagDev))
                {
                    flashEcuDialog.ShowModal();
                }
                else
                {
                    flashEcuDialog.MakeModal();
                }
            }
        }

        public void UpdateDialogSelection(string logicalLinkName, string flashSessionName, int numberDataBlocks, string[] dataBlockNames, string[] dataBlockFileNames)
        {
            // Does nothing until AttachDialogToExecution or StartFlashDialog has created the
            // model.
            flashModel?.UpdateSelection(logicalLinkName, flashSessionName, numberDataBlocks, dataBlockNames, dataBlockFileNames);
        }

        private bool IsMainWindowVisible(IDSDiagDeviceDiagnostics diagnosticsInterface)
        {
            bool isVisible = true;
            // Defaults to visible when there is no diagnostics interface or the management object
            // is not the device-access type.
            if (diagnosticsInterface?.DiagnosticsManagement is DiagnosticsInterfaces.IDSCDiagMngDeviceAccess diagMngDeviceAccess)
            {
                isVisible = diagMngDeviceAccess.IsMainWindowVisible;
            }
            return isVisible;
        }
    }
}
