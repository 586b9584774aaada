/*
 * Runs the ODX database optimization in an external transformator through a TransformatorAdapter
 * and shows its progress and log in a small dialog. Showing the dialog shrinks it and calls
 * Generate, which subscribes to the adapter's output and exit events before starting the process.
 * Output lines either move the progress bar or are appended to the log, and both handlers use
 * InvokeIfRequired to reach the controls on their own thread. On exit the dialog closes by itself
 * after success unless the log is expanded. Closing without success kills the process and deletes
 * the BIN_DB subfolder.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using torneTec.Common.MessageHandler;
    using torneTec.MessageHandlerWrapper.Interfaces;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

    /// <summary>
    /// Dialog window to show and start the optimization process of the ODX database.
    /// </summary>
    public class GenerateBinaryDialog : Form
    {
        /// <summary>
        /// Window height used while the log is expanded; it also becomes the minimum height then,
        /// so the log area cannot be shrunk away.
        /// </summary>
        private const int MaxHeight = 312;
        private readonly OdxVersionType odxVersion;
        private string databasePath;

        // stores if the logs are shown
        private bool showLog = false;

        // stores the window size without the logs at it to revert the size change by expanding the logs
        private int tempHeigth;

        // true if the process was finished successfully
        private bool transformationSuccessful = false;

        /// <summary>
        /// Created anew in Generate and null before it runs, which OnClosed checks before killing
        /// the process.
        /// </summary>
        private TransformatorAdapter transformatorAdapter;

        // measures the transformation time after it has been finished for usability
        private DateTime transformatorStartTime;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RichTextBox outPutTextBox;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button expandLog;

        // true if dialog should be closed after the odx database has been optimized successfully
        private bool closeDialogAfterSuccess = true;

        /// <summary>Initializes a new instance of the <see cref="GenerateBinaryDialog" /> class.</summary>
        /// <param name="messagesHandlerWrapper">The MessagesHandlerWrapper used to  show messages.</param>
        /// <param name="odxVersion">The version of the odx database.</param>
        /// <param name="databasePath">Path of the database folder.</param>
        public GenerateBinaryDialog(IMessageHandlerWrapper messagesHandlerWrapper, OdxVersionType odxVersion, string databasePath)
        {
            // The designer labels are set first and replaced by the resource texts below.
            InitializeComponent();
            MessagesHandlerWrapper = messagesHandlerWrapper;
            this.databasePath = databasePath;
            expandLog.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.GUI_BUTTON_SHOW_LOGS;
            cancelButton.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.DIAGDIALOG_CANCEL_BUTTON;
            string odxVersionText = string.Empty;
            // Any other version leaves the text empty, so the title ends in the version label
            // followed by a space and an empty value.
            if (odxVersion == OdxVersionType.Version_2_0_1)
            {
                odxVersionText = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODX_VERSION_2_0_1;
            }
            else if (odxVersion == OdxVersionType.Version_2_2_0)
            {
                odxVersionText = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.ODX_VERSION_2_2_0;
            }

            string title = string.Format("{0} ({1} {2})", torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.I2S_GUI_TITLE, torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.GUI_ODX_VERSION_TITLE, odxVersionText);
            this.Text = title;
            infoLabel.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.I2S_GUI_INFO_TEXT;
            this.odxVersion = odxVersion;
        }

        /// <summary>Gets the database path.</summary>
        public string DatabasePath
        {
            get
            {
                return databasePath;
            }

            // A new value changes both the folder handed to the transformator in Generate and the
            // folder under which OnClosed deletes BIN_DB.
            set
            {
                databasePath = value;
            }
        }

        /// <summary>Gets a value indicating whether the transformation was successful.</summary>
        public bool TransformationSuccessful
        {
            // Set from the adapter's flag, either while output lines arrive or while ProcessExited
            // polls after the process ends.
            get
            {
                return transformationSuccessful;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IMessageHandlerWrapper"/> object
        /// </summary>
        protected IMessageHandlerWrapper MessagesHandlerWrapper { get; set; }

        /// <summary>The cancel button was clicked.</summary>
        private void CancelClick(object sender, EventArgs e)
        {
            // Unsubscribes before closing so that output still arriving while the process is being
            // killed no longer writes into the dialog's controls.
            transformatorAdapter.OutputHandler -= OutputHandler;
            this.Close();
        }

        /// <summary>The expand log button was clicked.</summary>
        private void ExpandLogClick(object sender, EventArgs e)
        {
            if (showLog)
            {
                expandLog.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.GUI_BUTTON_SHOW_LOGS;
                UnExpandWindow();
            }
            else
            {
                expandLog.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.GUI_BUTTON_HIDE_LOGS;
                ExpandWindow();
            }
        }

        /// <summary>Expands the window to show the logs.</summary>
        private void ExpandWindow()
        {
            // While the log is visible the dialog stays open after success, so the user can read
            // the output and the elapsed time.
            closeDialogAfterSuccess = false;
            // Remembers the compact height so UnExpandWindow can restore both the height and the
            // minimum height.
            tempHeigth = this.Height;
            var minimumSize = this.MinimumSize;
            minimumSize.Height = MaxHeight;
            this.MinimumSize = minimumSize;
            this.Height = MaxHeight;
            showLog = true;
            // Moves the caret to the end so the newest lines are in view as soon as the log opens.
            outPutTextBox.SelectionStart = outPutTextBox.TextLength;
            outPutTextBox.ScrollToCaret();
        }

        /// <summary>Starts the optimization process.</summary>
        private void Generate()
        {
            // A second Shown event after success only closes the dialog instead of starting the
            // transformation again.
            if (transformationSuccessful)
            {
                this.Close();
                return;
            }

            progressBar.Style = ProgressBarStyle.Continuous;
            transformatorStartTime = System.DateTime.Now;
            transformatorAdapter = new TransformatorAdapter(MessagesHandlerWrapper);

            // Both handlers are attached before the start so no early output or exit is missed.
            transformatorAdapter.OutputHandler += OutputHandler;
            transformatorAdapter.Exited += ProcessExited;

            if (!transformatorAdapter.StartTransformator(databasePath, odxVersion))
            {
                // A failed start closes the dialog, and because no success was recorded, OnClosed
                // still kills the process and deletes the BIN_DB folder.
                this.Close();
            }
        }

        /// <summary>Scrolls at the end of the textbox if new content arrives.</summary>
        private void OutPutTextBoxTextChanged(object sender, EventArgs e)
        {
            if (showLog)
            {
                outPutTextBox.SelectionStart = outPutTextBox.TextLength;
                outPutTextBox.ScrollToCaret();
            }
        }

        /// <summary>Parses the output of the transformator and sets the progress bar.</summary>
        /// <param name="sendingProcess">The sending process.</param>
        /// <param name="outLine">Output messages and status messages.</param>
        private void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            if ((outLine != null) && !string.IsNullOrEmpty(outLine.Data))
            {
                string line = outLine.Data;
                // The percentage is the text between the last "s" and the last "%": for "Progress
                // 42%" the last "s" ends "Progress", so " 42" is parsed and the bar is set to 42.
                if (line.Contains("Progress"))
                {
                    int startIndex = line.LastIndexOf("s");
                    int endIndex = line.LastIndexOf("%");
                    int value = int.Parse(line.Substring(startIndex + 1, endIndex - (startIndex + 1)));
                    InvokeIfRequired(progressBar, () => progressBar.Value = value);
                    // Progress lines end here, so only log lines lead to the success check below.
                    return;
                }
                else
                {
                    // Lines starting with "All" are left out of the log, but still trigger the
                    // success check.
                    if (!line.StartsWith("All"))
                    {
                        InvokeIfRequired(outPutTextBox, () => outPutTextBox.Text += line + "\n");
                    }
                }

                // Copies the adapter's success flag while output is still arriving, so success can
                // be known before the exit event.
                if (transformatorAdapter.TransformationSuccessful)
                {
                    transformationSuccessful = true;
                }
            }
        }

        /// <summary>Restores the window size at the end of the process.</summary>
        private void ProcessExited(object sender, EventArgs e)
        {
            // Polls the adapter's flag up to 100 times, waiting 100 ms each time, so the wait for
            // a late success report lasts at most about 10 seconds.
            for (int i = 0; i < 100; i++)
            {
                if (transformatorAdapter.TransformationSuccessful)
                {
                    transformationSuccessful = true;
                    break;
                }

                Thread.CurrentThread.Join(100);
            }

            // On failure the button becomes a close button, the log is expanded with a failure
            // line, and the whole log text is handed to the displayed message.
            if (!transformationSuccessful)
            {
                this.SetCloseToCancelButton();
                this.WriteNotSuccessfulAndExpandWindow();
                IDS_TRANSFORMATION_NOT_SUCCESSFUL message = new IDS_TRANSFORMATION_NOT_SUCCESSFUL(outPutTextBox.Text);
                MessagesHandlerWrapper.DisplayMessage(message);
            }
            else
            {
                InvokeIfRequired(this, () =>
                {
                    // With the log hidden the dialog closes at once after success, so the user
                    // sees no result there.
                    if (closeDialogAfterSuccess)
                    {
                        this.Close();
                        return;
                    }

                    TimeSpan transformerTime = System.DateTime.Now - transformatorStartTime;
                    // The elapsed time is formatted as hours, minutes and seconds, so 65 seconds
                    // show as 00:01:05.
                    outPutTextBox.Text += torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.GUI_TRANSFORMATION_TIME + string.Format(@"{0:hh\:mm\:ss}", transformerTime) + "\n";
                    cancelButton.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.I2S_DIALOG_CLOSE;
                });
            }
        }

        /// <summary>Write the message transformation was not successful.</summary>
        private void WriteNotSuccessfulAndExpandWindow()
        {
            InvokeIfRequired(outPutTextBox, () =>
            {
                outPutTextBox.Text += torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.I2S_TRANSFORMATOR_NOT_SUCCESSFUL + "\n";
                // Expanding here also sets closeDialogAfterSuccess to false and keeps the log
                // scrolled to its end.
                ExpandWindow();
            });
        }

        /// <summary>Set close to the cancel button.</summary>
        private void SetCloseToCancelButton()
        {
            InvokeIfRequired(cancelButton, () => cancelButton.Text = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources.I2S_DIALOG_CLOSE);
        }

        /// <summary>Runs the action on the thread of the control, at once where that is the current thread.</summary>
        private static void InvokeIfRequired(Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                // Invoke blocks the calling thread until the control's thread has run the action.
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>Resizes to compact window and starts the optimization process.</summary>
        private void ShowEvent(object sender, EventArgs e)
        {
            // These are the designer's minimum width and height, so the dialog starts at its
            // compact size.
            this.Width = 422;
            this.Height = 127;
            // Processes pending window messages so the resized dialog is painted before the
            // transformation starts.
            Application.DoEvents();
            Generate();
        }

        /// <summary>Unexpands the window to hide the logs.</summary>
        private void UnExpandWindow()
        {
            // With the log hidden again, a later success closes the dialog automatically.
            closeDialogAfterSuccess = true;
            var minimumSize = this.MinimumSize;
            minimumSize.Height = tempHeigth;
            this.MinimumSize = minimumSize;
            this.Height = tempHeigth;
            showLog = false;
        }

        /// <summary>Kills the optimizer process if the window is prematurely closed.</summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs only when the transformation was started but not recorded as successful, so a
            // successful result is kept.
            if (!transformationSuccessful && transformatorAdapter != null)
            {
                transformatorAdapter.KillProcess();

                if (databasePath != null)
                {
                    try
                    {
                        // Deletes the BIN_DB subfolder of the database path recursively, removing
                        // what the interrupted run left behind.
                        Directory.Delete(databasePath + "\\BIN_DB", true);
                    }
                    catch (DirectoryNotFoundException)
                    {
                        IDS_DB_FOLDER_NOT_FOUND message = new IDS_DB_FOLDER_NOT_FOUND();
                        MessagesHandlerWrapper.LogMessage(message);
                    }
                    catch (IOException ex)
                    {
                        IDS_ERROR_BY_DELETING_BIN_FOLDER message = new IDS_ERROR_BY_DELETING_BIN_FOLDER(ex.Message);
                        MessagesHandlerWrapper.DisplayMessage(message);
                    }
                }
            }
        }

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

        #region Codegenerated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.outPutTextBox = new System.Windows.Forms.RichTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.infoLabel = new System.Windows.Forms.Label();
            this.expandLog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(321, 58);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelClick);
            //
            // outPutTextBox
            //
            this.outPutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.outPutTextBox.Location = new System.Drawing.Point(7, 87);
            this.outPutTextBox.Name = "outPutTextBox";
            this.outPutTextBox.ReadOnly = true;
            this.outPutTextBox.Size = new System.Drawing.Size(389, 0);
            this.outPutTextBox.TabIndex = 5;
            this.outPutTextBox.Text = "";
            this.outPutTextBox.TextChanged += new System.EventHandler(this.OutPutTextBoxTextChanged);
            //
            // progressBar
            //
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(7, 38);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(389, 14);
            this.progressBar.TabIndex = 6;
            //
            // infoLabel
            //
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(8, 13);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(232, 13);
            this.infoLabel.TabIndex = 7;
            this.infoLabel.Text = "Optimizing the database can take some minutes";
            //
            // expandLog
            //
            this.expandLog.Location = new System.Drawing.Point(7, 58);
            this.expandLog.Name = "expandLog";
            this.expandLog.Size = new System.Drawing.Size(74, 23);
            this.expandLog.TabIndex = 9;
            this.expandLog.Text = "Show Logs >>";
            this.expandLog.UseVisualStyleBackColor = true;
            this.expandLog.Click += new System.EventHandler(this.ExpandLogClick);
            //
            // GenerateBinaryDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 89);
            this.ControlBox = false;
            this.Controls.Add(this.expandLog);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.outPutTextBox);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(422, 127);
            this.Name = "GenerateBinaryDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optimize ODX Database";
            this.Shown += new System.EventHandler(this.ShowEvent);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
