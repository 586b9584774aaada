/*
 * Holds the state and actions shared by the pages of a diagnostics configuration wizard. It builds
 * and shows the wizard dialog from pages the platform provides, records page history for back
 * navigation, and adds user-chosen database files with per-file replace prompts.
 * FinishConfiguration and cancelConfiguration share one guard flag, so only the first of them
 * reaches the device configuration. Reset clears that guard, the change flags, the remembered
 * variable-description answer and the page history, so the same helper can serve a new wizard run.
 */
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.PlatformManagement.PlatformObjects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IO = System.IO;
using IOlib = System.IO;
using torneTec.ExceptionLogger;
using torneTec.Common;
using torneTec.Common.Automation;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types.Wizard;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformManagement.Automation;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls
{
    public class DiagnosticsWizardPagesHelper
    {
        public enum TreeCollapseSetting
        {
            NONE,
            EXPANDALL,
            EXPAND_SELECTED,
            COLLAPSE_ALL
        }

        public enum SortingType
        {
            ASCENDING,
            DESCENDING
        }

        /// <summary>
        /// Static, so the value is shared by every instance and survives Reset; AddNewDatabaseFiles
        /// uses it as the dialog's initial folder and updates it from the files the user picks.
        /// </summary>
        private static string lastSourceFolder = string.Empty;

        readonly IDeviceConfigurable deviceConfigurable;
        readonly IDeviceConfigurationAccess deviceConfiguration;
        readonly DeviceExtensionBase platform;
        /// <summary>
        /// Filled by the ActiveWizardPageID setter and read by GetPreviousWizardPage; only Reset
        /// empties it.
        /// </summary>
        readonly List<int> wizardPagesHistory;

        private int activeWizardPage;
        private bool configurationChanged;
        private bool logicalLinkRelevantChange;
        private string newDatabaseName;
        private bool startedInUiTypeEditor;
        private object[] wizardPages;
        private bool wizardStarted;
        /// <summary>
        /// Set once the user accepts the variable-description warning, so
        /// ChangeValueAlthoughVarDescReloadMayBeNeeded stops asking until Reset.
        /// </summary>
        private bool varDescReloadAccepted;
        /// <summary>
        /// Guard shared by FinishConfiguration and cancelConfiguration so that at most one end
        /// command is sent per run; Reset clears it.
        /// </summary>
        private bool wizardEndAlreadyCalled;

        public DiagnosticsWizardPagesHelper(IDeviceConfigurable deviceConfigurable, IDeviceConfigurationAccess deviceConfiguration, DeviceExtensionBase platform, IErrorHandler messagesHandler)
        {
            this.MessageHandler = messagesHandler;
            this.deviceConfigurable = deviceConfigurable;
            this.deviceConfiguration = deviceConfiguration;
            this.platform = platform;
            this.logicalLinkRelevantChange = false;
            this.configurationChanged = false;
            varDescReloadAccepted = false;
            activeWizardPage = 0;
            wizardPagesHistory = new List<int>();
        }

        #region public members

        public int ActiveWizardPageID
        {
            get
            {
                return activeWizardPage;
            }
            set
            {
                activeWizardPage = value;
                // ID 0 is stored as the active page but not added to the history, while revisits
                // are appended again; setting 1, 3, 0, 4 leaves the history [1, 3, 4], and
                // GetPreviousWizardPage then returns 3.
                if (value != 0) wizardPagesHistory.Add(value);
            }
        }

        public bool ConfigurationChanged
        {
            get
            {
                return configurationChanged;
            }
            set
            {
                configurationChanged = value;
            }
        }

        public bool LogicalLinkRelevantChange
        {
            get
            {
                return logicalLinkRelevantChange;
            }
            set
            {
                logicalLinkRelevantChange = value;
            }
        }

        public IErrorHandler MessageHandler { get; set; }

        public string NewDatabaseName
        {
            get
            {
                return newDatabaseName;
            }
            set
            {
                newDatabaseName = value;
            }
        }

        public bool StartedInUiTypeEditor
        {
            get
            {
                return startedInUiTypeEditor;
            }
            set
            {
                startedInUiTypeEditor = value;
            }
        }

        public object[] WizardPages
        {
            get
            {
                return wizardPages;
            }
            set
            {
                wizardPages = value;
            }
        }

        public bool WizardStarted
        {
            get
            {
                return wizardStarted;
            }
            set
            {
                wizardStarted = value;
            }
        }

        public static string LastSourceFolder
        {
            get
            {
                return lastSourceFolder;
            }
            set
            {
                lastSourceFolder = value;
            }
        }

        /// <summary>
        /// Returns true whenever the file dialog is confirmed with OK, even if some files failed or
        /// the replace prompt was cancelled, and false only when the dialog is dismissed; per-file
        /// problems are collected as child messages and shown once as a tree at the end.
        /// </summary>
        public bool AddNewDatabaseFiles(PmECUDiagnostics2DatabaseBase database, IntPtr parentWindowHandle)
        {
            DSCFileDialogWrapper fileDialog = new DSCFileDialogWrapper();

            string filter = DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_FILTER;

            // A zero handle means no owner window, so the overload without a parent handle is
            // used.
            if (parentWindowHandle.ToInt64() != 0)
            {
                fileDialog.CreateFileDialog(true, filter, true, DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_DIALOG_TITLE, parentWindowHandle);
            }
            else
            {
                fileDialog.CreateFileDialog(true, filter, true, DiagDeviceExtension2Resources.ODX_DATABASE_CONTROL_FILE_DIALOG_TITLE);
            }

            // Starts in the folder of the database's first file when it has any; otherwise the
            // folder remembered from an earlier call is kept.
            SetLastSourceFolder(database);
            fileDialog.SetInitialDirectory(LastSourceFolder);

            // overwriteAll and skip stay set for the rest of the loop: after "Yes to all" later
            // duplicates are added without asking, and after "No to all" they are skipped
            // silently; cancel stops the loop after the current file.
            bool overwriteAll = false;
            bool cancel = false;
            bool skip = false;
            bool hasErrors = false;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // List-change events are switched off for the batch, then turned back on and fired
                // once after the loop, so listeners see one change rather than one per file.
                database.DatabaseFilesInternal.FireListChangedEvents = false;

                var fileReplaceDialog = new Controls.DatabaseFilesControl.FileReplaceDialog();

                var selectedFiles = fileDialog.SelectedFiles;
                if (selectedFiles.Count > 0)
                {
                    // The folder of the first selected file becomes the starting folder for the
                    // next call.
                    LastSourceFolder = IO.Path.GetDirectoryName(selectedFiles.First());
                }

                foreach (var file in selectedFiles)
                {
                    // A variable-description relevant file is skipped only while the active
                    // database is unchanged and the user declines the warning. A decline is not
                    // remembered, so the warning appears again for the next such file, whereas an
                    // acceptance holds for all later ones.
                    if (OdxFileHelper.IsVarDescRelevantFile(IO.Path.GetFileName(file), IO.Path.GetExtension(file))
                        && !database.ActiveDatabaseChanged
                        && !ChangeValueAlthoughVarDescReloadMayBeNeeded()
                        )
                    {
                        // Do not load files, no changes will happen
                    }
                    else
                    {
                        try
                        {
                            // A duplicate is found by the full selected path being in the
                            // database's file list; when overwriteAll is set, duplicates go
                            // straight to Add below.
                            if (database.DatabaseFiles.Contains(file) && overwriteAll == false)
                            {   //handled manualy to get correct messages behaviour

                                // continue jumps past the success message, so skipped duplicates
                                // leave no log entry.
                                if (skip)
                                {
                                    continue;
                                }
                                else
                                {
                                    fileReplaceDialog.setDialogText(Path.GetFileName(file));
                                    fileReplaceDialog.ShowDialog();

                                    // No leaves this file out; Yes adds it; YesAll adds it and
                                    // every later duplicate; NoAll leaves it out and every later
                                    // duplicate; any other result sets cancel.
                                    switch (fileReplaceDialog.getResult())
                                    {
                                        case FileReplaceDialog.eFileReplaceDialogResult.eFileReplaceNo:
                                            break;

                                        case FileReplaceDialog.eFileReplaceDialogResult.eFileReplaceYes:
                                            database.DatabaseFiles.Add(file);
                                            break;

                                        case FileReplaceDialog.eFileReplaceDialogResult.eFileReplaceYesAll:
                                            overwriteAll = true;
                                            database.DatabaseFiles.Add(file);
                                            break;

                                        case FileReplaceDialog.eFileReplaceDialogResult.eFileReplaceNoAll:
                                            skip = true;
                                            break;

                                        default:
                                            cancel = true;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                database.DatabaseFiles.Add(file);
                            }
                            var msg = new IDS_FILE_ADD_SUCCESSFUL(IO.Path.GetFileName(file), file);
                            MessageHandler.MessagesHandlerWrapper.LogMessage(msg);
                        }
                        catch (System.ArgumentException e)
                        {
                            // An ArgumentException from Add becomes a child message with its text;
                            // the loop then moves on to the next file.
                            var msg = new IDS_ADD_FILE_FAILED(IO.Path.GetFileName(file), e.Message);
                            MessageHandler.MessagesHandlerWrapper.AddChildMessage(msg);

                            hasErrors = true;
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            var msg = new IDS_ADD_FILE_FILE_NOT_FOUND(IO.Path.GetFileName(file), file);
                            MessageHandler.MessagesHandlerWrapper.AddChildMessage(msg);
                            hasErrors = true;
                        }

                        // Checked after the file's message is logged, so the cancelled file still
                        // gets an entry before the loop ends.
                        if (cancel)
                        {
                            break;
                        }
                    }
                }
                database.DatabaseFilesInternal.FireListChangedEvents = true;
                database.DatabaseFilesInternal.FireListChangedEvent();

                if (hasErrors)
                {
                    var msg = new IDS_FILES_ADD_HAS_ERRORS();
                    MessageHandler.MessagesHandlerWrapper.DisplayMessageTree(msg);
                }

                // Resets the process working directory to the root of its current drive, as is
                // also done on the cancel path below.
                IOlib.Directory.SetCurrentDirectory(IOlib.Directory.GetDirectoryRoot("."));

                return true;
            }
            else
            {
                IOlib.Directory.SetCurrentDirectory(IOlib.Directory.GetDirectoryRoot("."));

                return false;
            }
        }

        /// <summary>
        /// Leaves LastSourceFolder unchanged when the database has no files yet.
        /// </summary>
        private static void SetLastSourceFolder(PmECUDiagnostics2DatabaseBase database)
        {
            if (database.DatabaseFiles.Count > 0)
            {
                LastSourceFolder = IO.Path.GetDirectoryName(database.DatabaseFiles.Item(0).SourcePath);
            }
        }

        /// <summary>
        /// Returns true without asking when the device has no variable description or the warning
        /// was already accepted. Otherwise it shows the warning: Yes, or OK during automation, is
        /// remembered and returns true, and any other answer returns false and is asked again on
        /// the next call.
        /// </summary>
        public bool ChangeValueAlthoughVarDescReloadMayBeNeeded()
        {
            if (!this.deviceConfiguration.DeviceHasVariableDescription())
            {
                return true;
            }
            if (varDescReloadAccepted)
            {
                return true;
            }
            var msg = new IDS_WARN_VAR_DESCR_WILL_BE_DELETED_ON_FINISH2();
            var result = this.MessageHandler.MessagesHandlerWrapper.DisplayMessage(msg).DialogResultCode;
            if (result == DialogResultCode.Yes || (result == DialogResultCode.OK && AutomationFlag.IsAutomated))
            {
                varDescReloadAccepted = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any exception is logged and turns into false; a COMException is only logged, and every
        /// other exception text is also shown to the user.
        /// </summary>
        public bool CheckDeviceIsConfigurableForWizardPages()
        {
            try
            {
                return deviceConfigurable.IsDeviceConfigurable(true);
            }
            catch (Exception e)
            {
                var myLogger = UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name);
                myLogger.Error(e);

                if (!(e is System.Runtime.InteropServices.COMException))
                {
                    MessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_EMPTY_STRING(e.Message));
                }
                return false;
            }
        }

        /// <summary>
        /// Only the first call after construction or Reset reaches the device; the second argument
        /// to ExecuteCommandFinish is always false here.
        /// </summary>
        public void FinishConfiguration(bool varDescRelevantModification)
        {
            if (!wizardEndAlreadyCalled)
            {
                deviceConfiguration.ExecuteCommandFinish(varDescRelevantModification, false);
                wizardEndAlreadyCalled = true;
            }
        }

        /// <summary>
        /// Returns the entry before the latest one, or 0 when fewer than two pages were recorded;
        /// history [2, 5, 7] gives 5.
        /// </summary>
        public int GetPreviousWizardPage()
        {
            if (wizardPagesHistory.Count > 1)
            {
                return wizardPagesHistory[wizardPagesHistory.Count - 2];
            }
            return 0;
        }

        /// <summary>
        /// Returns the short name from the first vehicle selection page in WizardPages, or an empty
        /// string if there is none; WizardPages must be assigned first, since a null array makes
        /// the foreach throw.
        /// </summary>
        public string GetSelectedVehicleName()
        {
            foreach (var page in wizardPages)
            {
                if (page is VehicleSelectionControl.VehicleSelectionControl)
                {
                    return ((VehicleSelectionControl.VehicleSelectionControl)page).SelectedVehicleShortName;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// The active page ID, WizardPages and the static LastSourceFolder are left as they are.
        /// </summary>
        public void Reset()
        {
            this.startedInUiTypeEditor = false;
            this.configurationChanged = false;
            varDescReloadAccepted = false;
            this.wizardEndAlreadyCalled = false;
            this.wizardStarted = false;
            this.logicalLinkRelevantChange = false;
            this.newDatabaseName = null;
            this.wizardPagesHistory.Clear();
        }

        public void ShowErrorMessagesAgain()
        {
            this.MessageHandler.ShowDeviceErrorMessages();
        }

        public void ShowExceptionMessage(System.Exception e, string functionName)
        {
            var msg = new IDS_EXCEPTION_IN_FUNCTION(functionName, e.Message);
            this.MessageHandler.MessagesHandlerWrapper.DisplayMessage(msg);
        }

        public bool ShowWizard()
        {
            return ShowWizard(null);
        }
        #region ShowWizard  

        /// <summary>
        /// The page array built here lives in a local variable that hides the field, so WizardPages
        /// is not assigned by this method; name is stored as NewDatabaseName before the dialog
        /// opens.
        /// </summary>
        public bool ShowWizard(string name)
        {
            // The wizard is refused while calibration or measurement is started, and the platform
            // is left untouched in that case.
            if (platform.CalibrationState == PlatformCalibrationState.PCS_STARTED || platform.MeasurementState == MeasurementState.MS_STARTED)
            {
                var msg = new IDS_CALIBRATION_STARTED();
                this.MessageHandler.MessagesHandlerWrapper.DisplayMessage(msg);
                return false;
            }
            if (platform.ConnectionState == ConnectionState.CS_Online)
            {
                platform.Disconnect();
            }

            WizardDialog WizardWindow = new WizardDialog();
            object[] wizardPages = ((BasePlatform)platform).ProvideWizardPages(WizardPurpose.UseCase, 0);

            this.NewDatabaseName = name;
            foreach (var page in wizardPages)
            {
                // Null pages and pages that are not controls are left out of the dialog.
                if (page != null)
                {
                    var control = page as Control;
                    if (control != null)
                    {
                        WizardWindow.AddWizardPane(control);
                    }
                }
            }

            //add service for parent control
            IComponentServices compService = torneTec.Common.ECUDiagnostics.Base.ServiceProviderHelper.GetService<IComponentServices>();

            if (compService != null)
            {
                // Without the component service the dialog gets no parent, so CenterParent has no
                // parent window to centre on.
                WizardWindow.Parent = Control.FromHandle(compService.ApplicationWindow);
            }
            WizardWindow.ShowInTaskbar = false;
            WizardWindow.ShowIcon = false;
            WizardWindow.ClientSize = new Size(700, 400);
            WizardWindow.AutoScaleMode = AutoScaleMode.Font;
            WizardWindow.StartPosition = FormStartPosition.CenterParent;


            var result = WizardWindow.ShowWizard();

            // Reconnects whenever the platform is enabled, whether or not it was online before and
            // whatever the dialog result was.
            if (platform.EnablePlatform)
            {
                platform.Connect();
            }

            if (result == DialogResult.OK)
            {
                return true;
            }

            return false;
        }
        #endregion
        public void SuppressErrorMessages()
        {
            this.MessageHandler.SuppressDeviceErrorMessages();
        }

        /// <summary>
        /// Sends cancel with the current ConfigurationChanged value; it shares its guard with
        /// FinishConfiguration, so once either one has run, the other does nothing until Reset.
        /// </summary>
        public void cancelConfiguration()
        {
            if (!this.wizardEndAlreadyCalled)
            {
                deviceConfiguration.ExecuteCommandCancel(this.ConfigurationChanged);
                this.wizardEndAlreadyCalled = true;
            }
        }

        #endregion

    }
}
