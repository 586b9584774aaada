using torneTec.Common;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.View
{
    /// <summary>
    /// Interaction logic for FlashEcuDialog.xaml.
    /// </summary>
    public partial class FlashEcuDialog : Window
    {
        private readonly FlashModel flashModel;
        private readonly IErrorHandler diagnosticsMessageHandler;
        private bool openFromToolautomation;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashEcuDialog"/> class.
        /// </summary>
        /// <param name="model">The flash management model.</param>
        /// <param name="diagnosticsMessageHandler">The diagnostics message handler.</param>
        public FlashEcuDialog(FlashModel model, IErrorHandler diagnosticsMessageHandler)
        {
            // Model callbacks and DataContext are set before InitializeComponent, so XAML bindings
            // find the model as soon as they are created. CloseAction lets the model close this
            // window.
            this.diagnosticsMessageHandler = diagnosticsMessageHandler;
            IsClosed = false;
            this.flashModel = model;
            this.flashModel.CloseAction = this.Close;
            this.flashModel.RequestFinishedAction = RequestFinished;
            this.DataContext = this.flashModel;
            this.openFromToolautomation = false;
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the FlashModel.
        /// </summary>
        public FlashModel FlashModel
        {
            get { return this.flashModel; }
        }

        /// <summary>
        /// Gets if the dialog is closed.
        /// </summary>
        internal bool IsClosed { get; private set; }

        /// <summary>
        /// Used to shows the dialog modal.
        /// </summary>
        public void ShowModal()
        {
            // Owner is the owner window handle from WindowInteropHelper. It is passed false before
            // Show; if Show throws, it is passed true again before rethrowing so the owner is not
            // left in that state.
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            DialogHelper.EnableWindow(interopHelper.Owner, false);
            // Marks the dialog as opened through ShowModal or MakeModal; only then does
            // RequestFinished close it.
            this.openFromToolautomation = true;
            try
            {
                this.Show();
            }
            catch (Exception)
            {
                DialogHelper.EnableWindow(interopHelper.Owner, true);
                throw;
            }            
        }

        /// <summary>
        /// Used to make the dialog modal without showing it.
        /// </summary>
        public void MakeModal()
        {
            // Same owner handling as ShowModal, but without Show. OnClosed passes true back when
            // the window later closes.
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            DialogHelper.EnableWindow(interopHelper.Owner, false);
            this.openFromToolautomation = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            var interopHelper = new System.Windows.Interop.WindowInteropHelper(this);
            // Restores the owner only if it is currently disabled, which pairs with ShowModal and
            // MakeModal. It does nothing when the owner is already enabled.
            if (!DialogHelper.IsWindowEnabled(interopHelper.Owner))
            {
                DialogHelper.EnableWindow(interopHelper.Owner, true);
            }
            // Set before base.OnClosed raises Closed, so Closed handlers already see IsClosed as
            // true.
            IsClosed = true;
            base.OnClosed(e);
        }

        /// <summary>
        /// Shows a dialog that current flash session will be cancelled.
        /// </summary>
        /// <returns>Was the flash session cancelled or not</returns>
        private bool CancelFlashJob()
        {
            // Returns true only if the user did not cancel the warning, a session is executing,
            // and CancelFlashSession returned without a COMException. Other exception types
            // propagate to the caller.
            if (diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_FLASH_DLG_WARNING_CANCEL_FLASH_PROCESS()).DialogResultCode != torneTec.Common.MessageHandler.DialogResultCode.DrcCanceled)
            {
                if (flashModel.IsExecuting)
                {
                    try
                    {
                        flashModel.CancelFlashSession();
                    }
                    catch (COMException ex)
                    {
                        var message = ex.Message;
                        // The job-cancel HRESULT is shown with a resource text instead of the raw
                        // COM message.
                        if (ex.HResult == (int)HResultDefines.IN2S_ERROR_JOB_CANCEL)
                        {
                            message = DiagDeviceExtension2Resources.CANCEL_FLASH_JOB;
                        }

                        var cancelFlashSession = new IDS_CANCEL_FLASH_SESSION(message);
                        diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(cancelFlashSession);
                        
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// If the data block data grid loses focus, the selection will be removed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args for this event.</param>
        private void FlashDataBlockDataGridLostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles, so this also runs when an element inside the grid loses focus.
            // SelectedIndex -1 clears the selection.
            System.Windows.Controls.DataGrid dataBlockGrid = sender as System.Windows.Controls.DataGrid;
            if (dataBlockGrid != null)
            {
                dataBlockGrid.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Shows a dialog to select a flash data file.
        /// </summary>
        /// <param name="sender">Button which sends the click event.</param>
        /// <param name="e">Arguments.</param>
        private void FlashDataFilesButtonClick(object sender, RoutedEventArgs e)
        {
            Button buttonSend = sender as Button;
            if (buttonSend != null)
            {
                // The button's Content is expected to be the row's FlashDataBlockItem; any other
                // content is ignored.
                FlashDataBlockItem item = buttonSend.Content as FlashDataBlockItem;
                if (item != null)
                {
                    DSCFileDialogWrapper dialog = new DSCFileDialogWrapper();
                    dialog.CreateFileDialog(true, "Hex and Srecord (*.hex, *.hx, *.s10, *.srec, *.mot)|*.hex;*.hx;*.s10;*.srec;*.mot|Hex (*.hex, *.hx) |*.hex;*.hx|Srecord (*.s10, *.srec, *.mot)|*.s10;*.srec;*.mot|All files (*.*)|*.*|", false, DiagDeviceExtension2Resources.GUI_FILE_DIALOG_FLASH);
                    System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        var newFiles = dialog.SelectedFiles;
                        // Only the first selected file is used. An empty selection leaves FileName
                        // unchanged.
                        if (newFiles.Count != 0)
                        {
                            item.FileName = newFiles[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes the splitter's color on focus.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args for this event.</param>
        private void GridSplitterGotFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.GridSplitter splitter = sender as System.Windows.Controls.GridSplitter;
            if (splitter != null)
            {
                splitter.Background = Brushes.Red;
            }
        }

        /// <summary>
        /// Changes the splitter's color on focus lost.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args for this event.</param>
        private void GridSplitterLostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.GridSplitter splitter = sender as System.Windows.Controls.GridSplitter;
            if (splitter != null)
            {
                splitter.Background = System.Windows.SystemColors.ControlDarkBrush;
            }
        }

        /// <summary>
        /// Invokes the help.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args for this event.</param>
        private void HelpButtonClick(object sender, RoutedEventArgs e)
        {
            this.ShowHelp();
        }

        /// <summary>
        /// Triggered if dialog closed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Arguments.</param>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // A close while nothing is executing is never blocked. Otherwise the window stays open
            // unless CancelFlashJob reports the session cancelled.
            if (flashModel.IsExecuting)
            {
                if (!CancelFlashJob())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Show the help.
        /// </summary>
        private void ShowHelp()
        {
            try
            {
                // Only COMException is caught and reported; other exceptions from GetService or
                // Open propagate.
                var helpDesk = ServiceProviderHelper.GetService<torneTec.Common.Help.IHelpDesk>();
                helpDesk.Open(string.Empty, DiagDeviceExtension2Resources.FLASH_DIALOG_HELP_ID);
            }
            catch (COMException ex)
            {
                this.diagnosticsMessageHandler.HandleCOMException(ex, "GetService");
            }
        }

        /// <summary>
        /// Selects content of "sender" (has to be TextBox).
        /// </summary>
        /// <param name="sender">Maybe TextBox.</param>
        /// <param name="e">Arguments.</param>
        private void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var textBox = sender as TextBox;
            textBox?.SelectAll();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                // Marking the event handled stops other handlers from also processing F1.
                e.Handled = true;
                this.ShowHelp();
            }
        }

        private void RequestFinished()
        {
            if (this.openFromToolautomation)
            {
                this.Close();
            }
        }
    }
}
