/*
 * Backs a flash-programming dialog for one ECU device. It reads logical links, flash sessions,
 * data blocks, job input parameters and a start-communication option from the device into bindable
 * collections, and writes user changes back through the device's Serialize calls. Loading cascades
 * from link to session to data blocks to parameters and options, and each step uses the selection
 * the step before it made. A shared lockForUpdate flag keeps setters and change handlers from
 * re-running that cascade or serializing while the model fills in values itself. A job runs with
 * this object as response listener, and its callbacks log results, progress and completion into
 * IntermediateResults.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;

using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// Implements IResponseListener so that a running flash job reports its responses, progress,
    /// cancellation, failure and completion back into this model.
    /// </summary>
    public class FlashModel : ViewModelBase, IResponseListener
    {
        /// <summary>
        /// This action is used to tell the containing dialog to close itself.
        /// </summary>
        public Action CloseAction { get; set; }

        /// <summary>
        /// This action is used to tell the containing dialog that the request is finished.
        /// </summary>
        public Action RequestFinishedAction { get; set; }

        /// <summary>
        /// The flash device the model is working with.
        /// </summary>
        public IDSDiagDeviceFlashEcu DiagDeviceFlashEcu => diagDeviceFlashEcu;

        /// <summary>
        /// The logical links currently available for this ECU.
        /// </summary>
        public ObservableCollection<LogicalLink> LogicalLinks => logicalLinks;

        /// <summary>
        /// The flashsessions currently available for this ECU.
        /// </summary>
        public ObservableCollection<FlashSession> FlashSessions => flashSessions;

        /// <summary>
        /// The flashdatablocks currently configured for this flash session.
        /// </summary>
        public ObservableCollection<FlashDataBlockItem> FlashDataBlocks => flashDataBlocks;

        /// <summary>
        /// The parameters that affect the flash job execution.
        /// </summary>
        public FlashJobParameters FlashJobParameters => flashJobParameters;

        /// <summary>
        /// Common intermediate results.
        /// </summary>
        public ObservableCollection<ParameterBase> IntermediateResults => intermediateResults;

        /// <summary>
        /// Is true if a flash job is currently running.
        /// </summary>
        public bool IsExecuting
        {
            get { return isExecuting; }
            // Every assignment raises a notification, even an unchanged one. CanExecuteClose,
            // CanExecuteExecute and CanExecuteCancel all read this flag.
            set { isExecuting = value; OnPropertyChanged("IsExecuting"); }
        }

        /// <summary>
        /// The latest updated progress in percent.
        /// </summary>
        public int FlashProgress
        {
            get { return flashProgress; }
            // Reset to 0 before each run and on each model update; during a job it takes whatever
            // the device reports through NewProgressState, with no range check here.
            set { flashProgress = value; OnPropertyChanged("FlashProgress"); }
        }

        /// <summary>
        /// Updated to the selected logical link.
        /// </summary>
        public LogicalLink SelectedLogicalLink
        {
            get { return selectedLogicalLink; }
            // Assigning a link stores it and then runs LogicalLinkSelectionChanged. Unless
            // lockForUpdate is set, that reloads sessions, data blocks, parameters and options and
            // persists the link name. The model assigns this property under the lock itself, so
            // only an outside choice starts that cascade.
            set { selectedLogicalLink = value; LogicalLinkSelectionChanged(); OnPropertyChanged("SelectedLogicalLink"); }
        }

        /// <summary>
        /// Updated to the selected flash session.
        /// </summary>
        public FlashSession SelectedFlashSession
        {
            get { return selectedFlashSession; }
            // Like SelectedLogicalLink. Outside the lock, FlashSessionSelectionChanged reloads
            // data blocks, parameters and options for the new session and persists the session
            // name.
            set { selectedFlashSession = value; FlashSessionSelectionChanged(); OnPropertyChanged("SelectedFlashSession"); }
        }

        /// <summary>
        /// Option if the communication should be started before the flash job execution.
        /// </summary>
        public bool FlashJobStartCommunication
        {
            get { return flashJobStartCommunication; }
            set
            {
                // Only a change made outside the model's own updates is written to the device, as
                // 1 or 0 for the current link and session. Both selections must be set here
                // because their ShortName is read.
                if (!lockForUpdate)
                    diagDeviceFlashEcu.SerializeFlashJobInludeStartCommunication(SelectedLogicalLink.ShortName, SelectedFlashSession.ShortName, value  ? 1 : 0);
                flashJobStartCommunication = value;
                OnPropertyChanged("FlashJobStartCommunication");
            }
        }

        /// <summary>
        /// Is true if the update of all lists is successful.
        /// </summary>
        public bool UpdateSuccessful
        {
            get { return updateSuccessful; }
            // Each load step overwrites this flag in turn, so after a cascade it reflects the last
            // step that ran. CanExecuteExecute requires it to be true.
            set { updateSuccessful = value; OnPropertyChanged("UpdateSuccessful"); }
        }

        /// <summary>
        /// Is the flash dialogs model.
        /// </summary>
        /// <param name="diagDeviceFlashEcu">The DiagDeviceFlashEcu.</param>
        /// <param name="diagnosticsMessageHandler">The handler used to display messages.</param>
        public FlashModel(IDSDiagDeviceFlashEcu diagDeviceFlashEcu, IErrorHandler diagnosticsMessageHandler)
        {
            // Both fields are stored before UpdateFlashModel runs, because that method reads the
            // device and reports load errors through the message handler.
            this.diagDeviceFlashEcu = diagDeviceFlashEcu;
            this.diagnosticsMessageHandler = diagnosticsMessageHandler;

            UpdateFlashModel(this.diagDeviceFlashEcu);

            // isExecuting is assigned through the field, so no change notification is raised for
            // it here.
            FlashProgress = 0;
            isExecuting = false;

            // The commands are created only after the first load. Close, Execute and Cancel get
            // can-execute checks based on IsExecuting and UpdateSuccessful; Copy and the three
            // reset commands have none.
            CloseCmd = new FlashCommand(ExecuteClose, CanExecuteClose);
            ExecuteCmd = new FlashCommand(ExecuteExecute, CanExecuteExecute);
            CancelCmd = new FlashCommand(ExecuteCancel, CanExecuteCancel);
            CopyCmd = new FlashCommand(ExecuteCopy);

            ResetFlashDataCmd = new FlashCommand(ExecuteResetFlashData);
            ResetInputParameterCmd = new FlashCommand(ExecuteResetInputParameter);
            ResetOptionsCmd = new FlashCommand(ExecuteResetOptions);
        }

        /// <summary>
        /// Updates the logical links, flash sessions, flash data blocks, flash job parameters and options with the values of the specified flash device.
        /// </summary>
        /// <param name="diagDeviceFlashEcu">The DiagDeviceFlashEcu.</param>
        public void UpdateFlashModel(IDSDiagDeviceFlashEcu diagDeviceFlashEcu)
        {
            // Replacing the device lets the same model be refilled for another ECU. Results and
            // progress from the previous device are cleared first.
            this.diagDeviceFlashEcu = diagDeviceFlashEcu;

            IntermediateResults.Clear();
            FlashProgress = 0;

            // Holding the lock keeps the selection setters used inside the cascade from starting
            // their own reload and serialize path.
            lockForUpdate = true;
            try
            {
                // The short-circuit order matters. Sessions are read for the link
                // UpdateLogicalLinks just selected, and data blocks for the session
                // UpdateFlashSession selected. If any step fails, parameters and options are not
                // read; the failing step has already shown its own message and set
                // UpdateSuccessful to false.
                if (UpdateLogicalLinks() && UpdateFlashSession() && UpdateFlashDataBlocks(false))
                {
                    UpdateFlashJobParameters(false, false);
                    UpdateOptions(false);
                }
            }
            catch (Exception)
            {
                var message = new IDS_ERROR_BY_UPDATE();
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
            }
            finally
            {
                // Clearing the lock in finally means a failed or throwing load does not leave the
                // change handlers switched off.
                lockForUpdate = false;
            }
        }

        /// <summary>
        /// Update the selection in this dialog.dialog. The given parameters must not be null. If so the logical link, flash session or specific flash data blocks are not changed.
        /// You can use this method to initialize the selection of the displayed (logical) link, flash session and (a specific) flash data.
        /// </summary>
        /// <param name="logicalLinkName">Logical link to be used.</param>
        /// <param name="flashSessionName">Flash session to be used.</param>
        /// <param name="numberDataBlocks">Number of flash data blocks including the following flash data blocks.</param>
        /// <param name="dataBlockNames">Datablock names of flash data blocks to be used.</param>
        /// <param name="dataBlockFileNames">Associated file names of flash data blocks to be used.</param>
        public void UpdateSelection(string logicalLinkName, string flashSessionName, int numberDataBlocks, string[] dataBlockNames, string[] dataBlockFileNames)
        {
            // The lock keeps the selection setters from running their cascade and serializing.
            // This method reloads the dependent lists directly instead, so presetting a selection
            // writes nothing back to the device.
            lockForUpdate = true;
            try
            {
                // A null name leaves that part of the selection unchanged, and so does a name that
                // matches no entry.
                if (logicalLinkName != null)
                {
                    foreach (LogicalLink link in logicalLinks)
                    {
                        if ((link != null) && (link.ShortName != null) && (link.ShortName == logicalLinkName))
                        {
                            // The session list is reloaded only when the link really changes. For
                            // example, passing the name of the link already selected keeps the
                            // current session list.
                            if (SelectedLogicalLink == null || SelectedLogicalLink.ShortName != link.ShortName)
                            {
                                SelectedLogicalLink = link;
                                // UpdateFlashSession refills FlashSessions and picks the device's
                                // selected session or the first one, so the session search below
                                // runs against the new link's list.
                                UpdateFlashSession();                               
                            }

                            break;
                        }
                    }
                }
               
                if (flashSessionName != null)
                {
                    foreach (FlashSession session in FlashSessions)
                    {
                        if ((session != null) && (session.ShortName != null) && (session.ShortName == flashSessionName))
                        {
                            if (SelectedFlashSession == null || SelectedFlashSession.ShortName != session.ShortName)
                            {
                                SelectedFlashSession = session;
                                // Data blocks, parameters and options are reloaded only for a
                                // newly selected session. If the data blocks fail to load, the
                                // parameters are cleared and the option keeps its value.
                                if (UpdateFlashDataBlocks(false))
                                {
                                    UpdateFlashJobParameters(false, false);
                                    UpdateOptions(false);
                                    // UpdateOptions clears lockForUpdate in its own finally block,
                                    // so the lock is set again here before the file names below
                                    // are changed.
                                    lockForUpdate = true;
                                }
                            }
                            
                            break;
                        }
                    }
                }

                // numberDataBlocks sets how many entries of both arrays are read, so each array
                // must hold at least that many items.
                if (numberDataBlocks > 0 && dataBlockNames != null && dataBlockFileNames != null)
                {
                    Dictionary<string, string> fileNameDictionary = new Dictionary<string, string>(); 

                    for (int i = 0; i < numberDataBlocks; i++)
                    {                
                        string name = dataBlockNames[i];
                        string fileName = dataBlockFileNames[i];

                        // Null names are skipped, and for a duplicate name the first file name
                        // wins. For example, names {A, A} with files {x, y} map A to x.
                        if (name != null && !fileNameDictionary.ContainsKey(name))
                        {
                            fileNameDictionary.Add(name, fileName);
                        }
                    }

                    // Each displayed block whose ShortName was passed gets that file name, and
                    // blocks not named keep theirs. Because the lock is held,
                    // FlashDataBlockChanged ignores these FileName changes, so nothing is
                    // serialized to the device.
                    foreach (FlashDataBlockItem flashDataBlockItem in flashDataBlocks)
                    {
                        if (flashDataBlockItem != null && fileNameDictionary.ContainsKey(flashDataBlockItem.ShortName))
                        {
                            string newName = fileNameDictionary[flashDataBlockItem.ShortName];
                            // Assigning only on a real difference avoids a needless
                            // property-change notification.
                            if (newName != flashDataBlockItem.FileName)
                                flashDataBlockItem.FileName = newName;                     
                        }                    
                    }
                }
            }
            finally
            {
                lockForUpdate = false;
            }
        }

        /// <summary>
        /// Executes the selected flash session.
        /// </summary>
        public void ExecuteFlashSession()
        {
            // Both selections must be set, because their short names identify the job on the
            // device.
            string logicalLinkName = SelectedLogicalLink.ShortName;
            string flashSessionName = SelectedFlashSession.ShortName;

            // Data blocks are passed as three parallel arrays of equal length, in the order of the
            // displayed collection, with the late-bound flag encoded as 1 or 0.
            int numberDataBlocks = FlashDataBlocks.Count;
            string[] datablockNames = new string[numberDataBlocks];
            string[] fileNames = new string[numberDataBlocks];
            int[] lateBound = new int[numberDataBlocks];
            for (int i = 0; i < numberDataBlocks; i++)
            {
                FlashDataBlockItem flashDataBlockItem = FlashDataBlocks[i];
                datablockNames[i] = flashDataBlockItem.ShortName;
                fileNames[i] = flashDataBlockItem.FileName;
                lateBound[i] = flashDataBlockItem.LateBound ? 1 : 0;
            }

            // Input parameters are sent as path short names paired with their current typed
            // values, not their display text.
            int numberInputParameters = FlashJobParameters.Count;
            string[] parameterPathNames = new string[numberInputParameters];
            object[] parameterValues = new object[numberInputParameters];
            for (int i = 0; i < numberInputParameters; i++)
            {
                FlashJobParameter flashJobParameter = FlashJobParameters[i];
                parameterPathNames[i] = flashJobParameter.Path.ShortName;
                parameterValues[i] = flashJobParameter.Value;
            }

            bool startCommunication = FlashJobStartCommunication;

            // Progress is reset before the call. The COMDeviceDiagnosticResult carries this object
            // as listener, so the device's results reach the IResponseListener methods below.
            FlashProgress = 0;
            IDSDiagnosticResult diagResult = new COMDeviceDiagnosticResult((IResponseListener)this);
            diagDeviceFlashEcu.ExecuteFlashSession(logicalLinkName, flashSessionName,
                numberDataBlocks, datablockNames, fileNames, lateBound,
                numberInputParameters, parameterPathNames, parameterValues,
                startCommunication ? 1 : 0,
                diagResult);

            // startTime and IsExecuting are set only after the device call returns without
            // throwing. If it throws a COMException, both keep their values, and ExecuteExecute's
            // catch block takes over.
            startTime = DateTime.Now;

            IsExecuting = true;
        }

        /// <summary>
        /// Cancel the current flash sesseion
        /// </summary>
        public void CancelFlashSession()
        {
            // Nothing happens unless a job is running and both selections exist.
            // GetExecuteAccessor may return null, and then no cancel is sent. A COMException from
            // Cancel propagates to ExecuteCancel, which shows it.
            if (IsExecuting && selectedFlashSession != null && SelectedLogicalLink != null)
            {
                diagDeviceFlashEcu.GetExecuteAccessor(SelectedLogicalLink.ShortName, SelectedFlashSession.ShortName)?.Cancel();
            }
        }

        #region IResponseListener

        void IResponseListener.AddResponse(IDSDiagnosticParameter[] responseParameters, ResponseStateFlag responseState, DateTime time, string pdu)
        {
            // Each response parameter becomes one time-stamped OutputParameter. Binary data and
            // byte fields are marked as non-text and every other type as text; the value is turned
            // into a string with Convert.ToString.
            foreach (IDSDiagnosticParameter responseParameter in responseParameters)
            {
                bool isTextValue = responseParameter.ParameterType != DataTypes.TYPE_BIN_DATA && responseParameter.ParameterType != DataTypes.TYPE_BYTEFIELD;
                string name = responseParameter.DisplayName;
                string value = Convert.ToString((object)responseParameter.Value);
                OutputParameter outputParameter = new OutputParameter(time, isTextValue, name, value);
                IntermediateResults.Add(outputParameter);
            }
        }

        void IResponseListener.NewProgressState(int progress)
        {
            // The device's progress value is stored as it is, which updates the bound progress
            // display.
            FlashProgress = progress;
        }

        void IResponseListener.RequestCanceled()
        {
            // Clearing IsExecuting flips the can-execute checks: Close and Execute become
            // available again and Cancel does not.
            IsExecuting = false;
            // The span between startTime and now is printed as hours, minutes and seconds. Custom
            // TimeSpan formats print no sign and no day part, so a run of 95 seconds reads
            // 00:01:35.
            TimeSpan duration = startTime - DateTime.Now;
            string durationText = duration.ToString(@"hh\:mm\:ss");
            OutputParameter outputParameter = new OutputParameter(string.Format(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_ABORTED, durationText));
            IntermediateResults.Add(outputParameter);
            // The dialog must assign RequestFinishedAction before the job ends, because it is
            // called without a null check.
            RequestFinishedAction();
        }

        void IResponseListener.RequestFailed(string errorInformation)
        {
            // A failure only adds a message line to the results; IsExecuting is not changed here.
            OutputParameter outputParameter = new OutputParameter(string.Format(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_REQUEST_FAILED, errorInformation));
            IntermediateResults.Add(outputParameter);
        }

        void IResponseListener.RequestFinished()
        {
            // Runs the same steps as RequestCanceled, with the finished message in place of the
            // aborted one.
            IsExecuting = false;
            TimeSpan duration = startTime - DateTime.Now;
            string durationText = duration.ToString(@"hh\:mm\:ss");
            OutputParameter outputParameter = new OutputParameter(string.Format(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_FINISHED, durationText));
            IntermediateResults.Add(outputParameter);
            RequestFinishedAction();
        }

        #endregion

        #region ICommands

        public ICommand CancelCmd { get; private set; }

        public ICommand CloseCmd { get; private set; }

        public ICommand CopyCmd { get; private set; }

        public ICommand ExecuteCmd { get; private set; }

        public ICommand ResetFlashDataCmd { get; private set; }

        public ICommand ResetInputParameterCmd { get; private set; }

        public ICommand ResetOptionsCmd { get; private set; }

        #endregion

        #region ICommands Implementations
        
        /// <summary>
        /// Executes the close command.
        /// 
        /// Requests the action to close the dialog.
        /// </summary>
        /// <param name="param">The parameter is currently not used.</param>
        void ExecuteClose(object param)
        {
            // CloseAction must be assigned before this command runs. CanExecuteClose keeps the
            // command unavailable while a job is running.
            CloseAction();
        }

        /// <summary>
        /// Executes the cancel flash command.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteCancel(object obj)
        {
            // The cancel request goes ahead on any answer other than No.
            var messageBoxResult = diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_FLASH_DLG_WARNING_CANCEL_FLASH_PROCESS());
            if (messageBoxResult.DialogResultCode != DialogResultCode.No)
            {
                try
                {
                    CancelFlashSession();
                }
                catch (COMException comException)
                {
                    string textToInfoMessage = comException.Message;
                    // A COMException carrying the job-cancel HResult is shown with a fixed
                    // resource text; any other one keeps the exception's own message.
                    if (comException.HResult == (int)HResultDefines.IN2S_ERROR_JOB_CANCEL)
                    {
                        textToInfoMessage = DiagDeviceExtension2Resources.CANCEL_FLASH_JOB;
                    }
                    IDS_CANCEL_FLASH_SESSION idsCancelFlashSession = new IDS_CANCEL_FLASH_SESSION(textToInfoMessage);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsCancelFlashSession);
                }
            }
        }

        /// <summary>
        /// Determines whether is allowed to execute the close command.
        /// 
        /// If a flash job is running it is not allowed to close the dialog.
        /// </summary>
        /// <param name="param">The parameter is currently not used.</param>
        /// <returns>
        /// Returns true if it is allowed to execute the close command.
        /// </returns>
        bool CanExecuteClose(object param)
        {
            return !IsExecuting;
        }

        /// <summary>
        /// Determines whether is allowed to execute the execute command.
        /// 
        /// If a flash job is running it is not allowed to execute again.
        /// </summary>
        /// <param name="obj"></param>
        private bool CanExecuteExecute(object obj)
        {
            // Execute needs both an idle model and a successful last load, so a failed lookup
            // disables it until a later reload succeeds.
            return !IsExecuting && updateSuccessful;
        }

        /// <summary>
        /// Determines whether is allowed to execute the cancel command.
        ///
        /// If a flash job is not running it is not allowed to cancel again.
        /// </summary>
        /// <param name="obj"></param>
        private bool CanExecuteCancel(object obj)
        {
            return isExecuting;
        }

        /// <summary>
        /// Executes the copy command.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteCopy(object obj)
        {
            // Only selected result lines are copied, one per line and in display order. If nothing
            // is selected, an empty text is placed on the clipboard.
            StringBuilder sb = new StringBuilder();
            foreach (ParameterBase param in IntermediateResults)
            {
                if (param.IsSelected)
                {
                    sb.AppendLine(param.ToString());
                }
            }
            Clipboard.SetText(sb.ToString());
        }

        /// <summary>
        /// Executes the flash session.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteExecute(object obj)
        {
            // The job starts only after the warning is confirmed; any answer other than No
            // proceeds.
            var messageBoxResult = diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(new IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG());
            if (messageBoxResult.DialogResultCode != DialogResultCode.No)
            {

                try
                {
                    InputParameter inputParameter;
                    // A blank separator row is added only when earlier results exist, so the log
                    // of a first run starts directly with the header.
                    if (IntermediateResults.Count > 0)
                    {
                        inputParameter = new InputParameter(string.Empty, string.Empty);
                        IntermediateResults.Add(inputParameter);
                    }

                    // FlashJobParameter
                    inputParameter = new InputParameter(DiagDeviceExtension2Resources.STRING_FLASH_JOB_PARAMETER, string.Empty);
                    // Before the job starts, the parameter set it runs with is logged. The log
                    // gets a header, a blank row, one name and display-value row per parameter,
                    // and a closing blank row.
                    IntermediateResults.Add(inputParameter);

                    inputParameter = new InputParameter(string.Empty, string.Empty);
                    IntermediateResults.Add(inputParameter);

                    foreach (FlashJobParameter flashJobParameter in FlashJobParameters)
                    {
                        inputParameter = new InputParameter(flashJobParameter.Name.DisplayName, flashJobParameter.DisplayValue);
                        IntermediateResults.Add(inputParameter);
                    }

                    inputParameter = new InputParameter(string.Empty, string.Empty);
                    IntermediateResults.Add(inputParameter);

                    ExecuteFlashSession();
                }
                catch (COMException comException)
                {
                    // The job did not start, so IsExecuting is cleared. If the handler finds no
                    // message for the exception, an empty text is used.
                    IsExecuting = false;
                    string messageFromExecuteFlashSession = string.Empty;
                    var message = diagnosticsMessageHandler.MessagesHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(comException);
                    if (message != null)
                    {
                        messageFromExecuteFlashSession = message.GetMessageText();
                    }

                    IDS_EXECUTE_FLASH_SESSION idsExecuteFlashSession = new IDS_EXECUTE_FLASH_SESSION(messageFromExecuteFlashSession);

                    // Tries to cancel any execute accessor the device holds for this link and
                    // session. A COMException from this attempt is swallowed so that the original
                    // failure is still reported below.
                    try
                    {
                        if (selectedFlashSession != null && SelectedLogicalLink != null)
                        {
                            diagDeviceFlashEcu.GetExecuteAccessor(SelectedLogicalLink.ShortName, SelectedFlashSession.ShortName)?.Cancel();
                        }
                    }
                    catch (COMException)
                    {
                    }

                    // The failure is reported twice: once in the result log and once in a message
                    // dialog.
                    var outputParameter = new OutputParameter(string.Format(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_FAILED, messageFromExecuteFlashSession));
                    IntermediateResults.Add(outputParameter);

                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsExecuteFlashSession);
                }
            }
        }

        /// <summary>
        /// Executes the reset flash data command.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteResetFlashData(object obj)
        {
            // resetToDefaults is true, so the device returns its default blocks and file names
            // instead of the user's choices. As with the other reloads, this runs under the lock.
            lockForUpdate = true;
            try
            {
                UpdateFlashDataBlocks(true);
            }
            finally
            {
                lockForUpdate = false;
            }
        }

        /// <summary>
        /// Executes the reset input parameter command.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteResetInputParameter(object obj)
        {
            // reload is false, so no current values are sent, and resetToDefaults asks the device
            // for the default parameter set.
            lockForUpdate = true;
            try
            {
                UpdateFlashJobParameters(false, true);
            }
            finally
            {
                lockForUpdate = false;
            }
        }

        /// <summary>
        /// Executes the reset options command.
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteResetOptions(object obj)
        {
            // UpdateOptions already clears the lock itself; the finally block here clears it
            // again.
            lockForUpdate = true;
            try
            {
                UpdateOptions(true);
            }
            finally
            {
                lockForUpdate = false;
            }
        }

        #endregion

        #region private members

        /// <summary>
        /// These collections are readonly and are only cleared and refilled, so bindings to the
        /// public properties stay attached to the same instances.
        /// </summary>
        private readonly ObservableCollection<FlashDataBlockItem> flashDataBlocks = new ObservableCollection<FlashDataBlockItem>();
        private readonly FlashJobParameters flashJobParameters = new FlashJobParameters();
        private readonly ObservableCollection<FlashSession> flashSessions = new ObservableCollection<FlashSession>();
        private readonly ObservableCollection<ParameterBase> intermediateResults = new ObservableCollection<ParameterBase>();
        private readonly ObservableCollection<LogicalLink> logicalLinks = new ObservableCollection<LogicalLink>();

        private readonly IErrorHandler diagnosticsMessageHandler;

        private IDSDiagDeviceFlashEcu diagDeviceFlashEcu;

        bool flashJobStartCommunication;
        int flashProgress;
        bool isExecuting;
        /// <summary>
        /// A reentrancy guard shared by all handlers and setters. While it is true, the selection
        /// setters skip their reload cascade, the change handlers return without acting, and the
        /// start-communication setter does not serialize.
        /// </summary>
        bool lockForUpdate;
        FlashSession selectedFlashSession;
        LogicalLink selectedLogicalLink;
        /// <summary>
        /// Set when a job has started. It is used to compute the elapsed time printed when the job
        /// finishes or is canceled.
        /// </summary>
        DateTime startTime;
        bool updateSuccessful;

        /// <summary>
        /// This method is called when an user has changed the flash data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event e has a property FileName to select a new file name of a compressed flash data file.</param>
        private void FlashDataBlockChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only edits made outside the model's own updates reach the body. The lock is then
            // taken so that the FileName copies below do not re-enter this handler.
            if (!lockForUpdate)
            {
                lockForUpdate = true;
                try
                {
                    // Only a FileName change is forwarded to the device; all other property
                    // changes are ignored.
                    if (e.PropertyName == "FileName")
                    {
                        FlashDataBlockItem flashDataBlock = (FlashDataBlockItem)sender;

                        List<string> names = new List<string>();
                        List<string> fileNames = new List<string>();

                        // The list sent to the device holds the blocks whose IsNotLateBound is
                        // false. For a block that shares the edited block's DataShortName, the new
                        // file name is used directly, because that item may not have been updated
                        // yet at this point in the loop.
                        foreach (FlashDataBlockItem item in FlashDataBlocks)
                        {
                            if (!item.IsNotLateBound)
                            {
                                names.Add(item.DataShortName);
                                fileNames.Add(flashDataBlock.DataShortName == item.DataShortName ? flashDataBlock.FileName : item.FileName);
                            }
                            
                            // The edited block itself is skipped. Every other block with the same
                            // DataShortName takes the new file name, so two blocks sharing one
                            // data file both point to the new file.
                            if (ReferenceEquals(flashDataBlock, item))
                                continue;

                            if (flashDataBlock.DataShortName == item.DataShortName)
                                item.FileName = flashDataBlock.FileName;
                        }

                        // The full set of names and files goes to the device, not just the edited
                        // one, and both selections must be set.
                        diagDeviceFlashEcu.SerializeFlashDataForFlashSession(SelectedLogicalLink.ShortName, SelectedFlashSession.ShortName, names.Count, names.ToArray(), fileNames.ToArray());
                    }
                }
                finally
                {
                    lockForUpdate = false;
                }              
            }
        }

        /// <summary>
        /// This method is called when a user has changed a flash job input parameter value.
        /// </summary>
        /// <param name="sender">The flash job input parameter that has been changed.</param>
        /// <param name="e">The event e holds the name of the changed property.</param>
        private void FlashJobParameterChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {          
            // There are two paths. A Value change reloads the parameter list with the current
            // values. A DisplayValue change first converts the text into a typed value, then
            // reloads and persists all values.
            if (sender is FlashJobParameter flashJobParameter)
            {
                if (e.PropertyName == "Value")
                {
                    if (!lockForUpdate)
                    {
                        lockForUpdate = true;
                        try
                        {
                            // With reload set to true, the current values are sent to the device,
                            // and the parameter list it returns replaces FlashJobParameters.
                            UpdateFlashJobParameters(true, false);
                        }
                        catch (Exception)
                        {
                            var message = new IDS_ERROR_BY_UPDATE();
                            diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                        }
                        finally
                        {
                            lockForUpdate = false;
                        }
                    }
                }
                else if (e.PropertyName == "DisplayValue")
                {
                    if (!lockForUpdate)
                    {
                        lockForUpdate = true;
                        try
                        {
                            // The conversion result is not checked. On rejected input the
                            // converter has already shown a message and restored the display text,
                            // so the previous or clamped value is what gets reloaded and
                            // persisted. Its Value assignment is ignored by this handler because
                            // the lock is held.
                            ConvertDisplayValueToObject(flashJobParameter);
                            
                            // The reload replaces every FlashJobParameter object, so the loop
                            // below reads the new list rather than the edited object, reusing the
                            // flashJobParameter variable to do so.
                            UpdateFlashJobParameters(true, false);

                            string logicalLinkName = SelectedLogicalLink.ShortName;
                            string flashSessionName = SelectedFlashSession.ShortName;
                            FlashJobParameters flashJobParamList = FlashJobParameters;
                            int numberInputParameters = flashJobParamList.Count;
                            string[] parameterPathNames = new string[numberInputParameters];
                            object[] parameterValues = new object[numberInputParameters];
                            for (int i = 0; i < numberInputParameters; i++)
                            {
                                flashJobParameter = flashJobParamList[i];
                                parameterPathNames[i] = flashJobParameter.Path.ShortName;
                                parameterValues[i] = flashJobParameter.Value;
                            }
                            // Writes every parameter's path and typed value for the current link
                            // and session to the device.
                            diagDeviceFlashEcu.SerializeInputParameter(logicalLinkName, flashSessionName, numberInputParameters, parameterPathNames, parameterValues);
                        }

                        finally
                        {
                            lockForUpdate = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is called when a user has selected another flash session.
        /// </summary>
        private void FlashSessionSelectionChanged()
        {
            // For a session chosen from outside, reloads its data blocks, parameters and options
            // and then persists the choice. The session is persisted even when the reload failed.
            if (!lockForUpdate)
            {
                lockForUpdate = true;
                try
                {
                    if (UpdateFlashDataBlocks(false))
                    {
                        UpdateFlashJobParameters(false, false);
                        UpdateOptions(false);
                    }

                    // UpdateOptions clears lockForUpdate, so this call may run with the lock
                    // already off.
                    diagDeviceFlashEcu.SerializeFlashSessionForLogicalLink(SelectedLogicalLink.ShortName, SelectedFlashSession.ShortName);
                }
                catch (Exception)
                {
                    var message = new IDS_ERROR_BY_UPDATE();
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                }
                finally
                {
                    lockForUpdate = false;
                }
            }
        }

        /// <summary>
        /// This method gets the flash data blocks that are to be used for the selected flash session.
        /// </summary>
        /// <param name="resetToDefaults">If this option is true, then the user modification of flash data blocks are resetted to default flash data blocks for the selected flash session.</param>
        /// <param name="flashDataBlocksList">The list of flash data blocks that are to be used for the selected flash session.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool GetFlashDataBlocksList(bool resetToDefaults, out List<FlashDataBlockItem> flashDataBlocksList)
        {
            // The out list is created first, so callers get an empty list on every failure path.
            flashDataBlocksList = new List<FlashDataBlockItem>();
          
            int numberDataBlocks;
            string logicalLinkName = SelectedLogicalLink.ShortName;
            string flashSessionName = SelectedFlashSession.ShortName;
            string[] datablockNames, displaynames, fileNames, dataShortNames;
            int[] lateBound;

            try
            {
                string[] longNames, descriptions;
                // The device fills seven parallel arrays, and resetToDefaults is passed as 1 or 0.
                diagDeviceFlashEcu.GetFlashDataForFlashSession(logicalLinkName, flashSessionName, 
                    out datablockNames, out longNames, out displaynames, out descriptions, out fileNames, out dataShortNames, out lateBound, resetToDefaults ? 1 : 0);
                numberDataBlocks = datablockNames.Length;
                
                // Every array must match datablockNames in length. A mismatch is raised as a
                // COMException so that the catch below reports it like a device error.
                if (longNames.Length != numberDataBlocks || displaynames.Length != numberDataBlocks || descriptions.Length != numberDataBlocks || fileNames.Length != numberDataBlocks || dataShortNames.Length != numberDataBlocks || lateBound.Length != numberDataBlocks)
                {
                    throw new COMException(string.Format(DiagDeviceExtension2Resources.COMDeviceAdapterDiagComsHelper_GetFlashDataBlocksForFlashSession_Get_flash_data_fro_flash_session_failed__Not_all_array_have_the_same_size_,
                        flashSessionName));
                }
            }
            catch (COMException comException)
            {
                var messageHandlerWrapper = diagnosticsMessageHandler.MessagesHandlerWrapper;
                var message = messageHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(comException);
               
                var messageTree = new IDS_FLASH_DIALOG_GET_DATABLOCKS(message.GetMessageText());

                messageHandlerWrapper.DisplayMessageTree(messageTree);
                return false;
            }

            // An empty result also counts as failure: a message is shown and false is returned,
            // which makes UpdateFlashDataBlocks clear the parameters.
            if (numberDataBlocks == 0)
            {
                var message = new IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION();
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                return false;
            }

            for (int i = 0; i < numberDataBlocks; i++)
            {
                // One index across all arrays forms one block, and any nonzero late-bound entry
                // means true.
                FlashDataBlockItem flashDataBlock = new FlashDataBlockItem()
                {
                    ShortName = datablockNames[i],
                    DisplayName = displaynames[i],
                    FileName = fileNames[i],
                    DataShortName = dataShortNames[i],
                    LateBound = lateBound[i] != 0
                };
                flashDataBlocksList.Add(flashDataBlock);
            }

            // The list is sorted with the items' own comparison, so the display order may differ
            // from the order the device returned.
            flashDataBlocksList.Sort();

            return true;
        }

        /// <summary>
        /// This method gets the input parameters of the selected flash session for special logical link.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <param name="reload">If true the current flash job parameter values are passed to the flash device.</param>
        /// <param name="resetToDefaults">If this option is true, then the user modification s of flash session parameter settings the flash session parameter are resetted to default flash session parameter for the selected flash session.</param>
        /// <param name="flashJobParametersList">The list of input parameter.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool GetFlashSessionParametersList(bool reload, bool resetToDefaults, out List<FlashJobParameter> flashJobParametersList)
        {
            flashJobParametersList = new List<FlashJobParameter>();

            string logicalLinkName = SelectedLogicalLink.ShortName;
            string flashSessionName = SelectedFlashSession.ShortName;
            FlashJobParameters flashJobParamList = FlashJobParameters;

            int numberInputParameters = 0;

            // Current values are sent only when reloading without a reset. Otherwise both arrays
            // are empty; a reset, for example, sends zero parameters and asks the device for its
            // defaults.
            if (reload && !resetToDefaults)
            {
                numberInputParameters = FlashJobParameters.Count;
            }

            string[] parameterPathNames = new string[numberInputParameters];
            object[] parameterValues = new object[numberInputParameters];

            if (reload && !resetToDefaults)
            {
                for (int i = 0; i < numberInputParameters; i++)
                {
                    FlashJobParameter flashJobParameter = flashJobParamList[i];
                    parameterPathNames[i] = flashJobParameter.Path.ShortName;
                    parameterValues[i] = flashJobParameter.Value;
                }
            }
            IDSRequestParameters parameters;
            try
            {
                // The device answers with the complete parameter set for this link and session,
                // given the values that were sent.
                diagDeviceFlashEcu.RequestParametersChanged(logicalLinkName, flashSessionName, numberInputParameters,
                 parameterPathNames, parameterValues,
                 out parameters, resetToDefaults ? 1 : 0);
            }
            catch (COMException)
            {
                var message = new IDS_FLASH_DIALOG_GET_INPUT_PARAMETER();
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                return false;
            }
           

            // Each returned parameter becomes a new FlashJobParameter, so the caller replaces the
            // previous objects rather than updating them.
            int numberFlashSessionsParameters = parameters.Count;

            for (int i = 0; i < numberFlashSessionsParameters; i++)
            {
                IDSRequestParameter parameter = parameters[i];

                FlashJobParameter flashJobParameter = new FlashJobParameter();
                flashJobParameter.Name.ShortName = parameter.ShortName;
                flashJobParameter.Name.DisplayName = parameter.DisplayName;
                flashJobParameter.Name.Description = parameter.Description;
                flashJobParameter.Path.ShortName = parameter.ShortNamePath;
                flashJobParameter.Path.DisplayName = parameter.DisplayPath;
                flashJobParameter.Path.Description = string.Empty;
                DataTypes datatypeValue = parameter.ParameterType;
                flashJobParameter.DataType = datatypeValue.ToString();

                flashJobParameter.ReadOnly = parameter.ReadOnly != 0;

                object maxValue = parameter.Max;
                object minValue = parameter.Min;

                // Binary data gets no range text, and its MinValue and MaxValue are 0.
                // ConvertStringToBytefield and ConvertStringToString read 0 for both bounds as no
                // limit.
                if (datatypeValue == DataTypes.TYPE_BIN_DATA || datatypeValue == DataTypes.TYPE_V_BIN_DATA)
                {
                    flashJobParameter.Range = string.Empty;
                    flashJobParameter.MinValue = 0;
                    flashJobParameter.MaxValue = 0;
                }
                else
                {
                    // For other types the range text is built from the device's Min and Max; for
                    // example, 0 and 255 give "[0, 255]". A null bound leaves its slot empty.
                    flashJobParameter.Range = "[" + minValue?.ToString() + ", " + maxValue?.ToString() + "]";
                    flashJobParameter.MinValue = minValue;
                    flashJobParameter.MaxValue = maxValue;
                }

                DisplayModeFlags displayModeFlags = parameter.DisplayMode;
                flashJobParameter.DisplayModeFlags = displayModeFlags;

                flashJobParameter.Unit = parameter.Unit;

                // enumeration values
                IDSRequestParameterOptions options = parameter.RequestParameterOptions;
                // Values is cleared and filled with the raw values of the enumeration options, in
                // the order the device lists them.
                int numberOptions = options.Count;
                flashJobParameter.Values.Clear();
                for (int j = 0; j < numberOptions; j++)
                {
                    object possibleValue = options[j].Value;
                    flashJobParameter.Values.Add(possibleValue);
                }

                // catching boolean value, because here is no usable enumeration
                var paramValue = parameter.Value;
                // True and false are added after any options the device supplied.
                if (paramValue is bool)
                {
                    flashJobParameter.Values.Add(true);
                    flashJobParameter.Values.Add(false);
                }

                // The raw value is stored first and then rendered into DisplayValue. The new
                // object has no change handler yet, so neither assignment reaches
                // FlashJobParameterChanged.
                flashJobParameter.Value = paramValue;
                ConvertValueToStringByDisplayModeFlag(flashJobParameter);

                flashJobParametersList.Add(flashJobParameter);
            }

            // Sorted with the parameter type's own comparison before the caller adds the
            // parameters to FlashJobParameters.
            flashJobParametersList.Sort();
            return true;
        }

        /// <summary>
        /// This method gets the flash sessions that are supported by the flash device.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <param name="flashSessions">The list of flash sessions for the current flash device.</param>
        /// <param name="selectedFlashSession">The currently selected flash session.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool GetFlashSessionsList(out List<FlashSession> flashSessions, out string selectedFlashSession)
        {
            flashSessions = new List<FlashSession>();
            selectedFlashSession = null;
          
            int numberFlashSessions;

            string logicalLinkName = SelectedLogicalLink.ShortName;
            string[] flashSessionNames, displayNames, longNames, descriptions;
            
            try
            {
                // The device returns the session count, four parallel arrays and the name of the
                // session it considers selected, which UpdateFlashSession allows to be null.
                diagDeviceFlashEcu.GetFlashSessionsForLogicalLink(logicalLinkName, out numberFlashSessions, out flashSessionNames, out longNames, out displayNames, out descriptions, out selectedFlashSession);

            }
            catch (COMException comException)
            {
                var messageHandlerWrapper = diagnosticsMessageHandler.MessagesHandlerWrapper;
                var message = messageHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(comException);
                messageHandlerWrapper.DisplayMessageTree(new IDS_FLASH_DIALOG_GET_FS(message.GetMessageText()));
                return false;
            }
            // A link with no sessions counts as failure and shows its own message.
            if (numberFlashSessions == 0)
            {
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(
                       new IDS_FLASH_DLG_NO_SESSION_FOR_LL());
                return false;
            }

            // numberFlashSessions, not the array lengths, sets how many entries are read.
            for (int i = 0; i < numberFlashSessions; i++)
            {
                FlashSession session = new FlashSession()
                {
                    ShortName = flashSessionNames[i],
                    LongName = longNames[i],
                    DisplayName = displayNames[i],
                    Description = descriptions[i]
                };

                flashSessions.Add(session);
            }

            flashSessions.Sort();

            return true;
        }

        /// <summary>
        /// This method gets the available logical links for the flash device.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <param name="logicalLinks">The list of logical links for the current flash device.</param>
        /// <param name="selectedLogicalLink">The currently selected logical link.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool GetLogicalLinksList(out List<LogicalLink> logicalLinks, out string selectedLogicalLink)
        {
            logicalLinks = new List<LogicalLink>();
            selectedLogicalLink = null;

            int numberLogicalLinks;
            string[] shortNames, displayNames;
           
            try
            {
                // The device returns the link count, short and display names, and the name of the
                // link it considers selected.
                diagDeviceFlashEcu.GetLogicalLinkNames(out numberLogicalLinks, out shortNames, out displayNames, out selectedLogicalLink);
            }
            catch (COMException comException)
            {
                var messageHandlerWrapper = diagnosticsMessageHandler.MessagesHandlerWrapper;
                var message = messageHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(comException);
                messageHandlerWrapper.DisplayMessageTree(new IDS_FLASH_DIALOG_GET_LL(message.GetMessageText()));
                return false;
            }

            if (numberLogicalLinks == 0)
            {
                var message = new IDS_FLASH_DLG_NO_LL_SELECTED();
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                return false;
            }

            // numberLogicalLinks sets how many entries are read; links carry no description, so it
            // is set empty.
            for (int i = 0; i < numberLogicalLinks; i++)
            {
                LogicalLink link = new LogicalLink()
                {
                    ShortName = shortNames[i],
                    DisplayName = displayNames[i],
                    Description = string.Empty
                };
                logicalLinks.Add(link);
            }

            logicalLinks.Sort();

            return true;
        }

        /// <summary>
        /// This method is called when a user has selected a new logical link.
        /// </summary>
        private void LogicalLinkSelectionChanged()
        {
            // Only a choice made from outside reaches this cascade. The lock is taken inside the
            // try so that the finally block always clears it.
            if (!lockForUpdate)
            {
                try
                {
                    lockForUpdate = true;

                    // Sessions for the new link are loaded first, and that load selects one of
                    // them under the lock. Only then can data blocks, parameters and options be
                    // read for that session.
                    if (UpdateFlashSession() && UpdateFlashDataBlocks(false))
                    {
                        UpdateFlashJobParameters(false, false);
                        UpdateOptions(false);
                    }

                    // The link name is written to the device even when the reload failed.
                    diagDeviceFlashEcu.SerializeLogicalLinkName(SelectedLogicalLink.ShortName);
                }
                catch (Exception)
                {
                    var message = new IDS_ERROR_BY_UPDATE();
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                }
                finally
                {
                    lockForUpdate = false;
                }
            }
        }

        /// <summary>
        /// This method updates the flash data blocks for a selected flash session.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <param name="resetToDefaults">true if the button "Reset" is clicked to set default data blocks and file names in the gui.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool UpdateFlashDataBlocks(bool resetToDefaults)
        {
            // The old blocks are removed before the lookup, so the list stays empty if the lookup
            // fails.
            FlashDataBlocks.Clear();

            if (GetFlashDataBlocksList(resetToDefaults, out List<FlashDataBlockItem> flashDataBlocksList))
            {
                foreach (FlashDataBlockItem flashDataBlock in flashDataBlocksList)
                {
                    // Each block gets the FileName handler before it is shown. The blocks were
                    // built in GetFlashDataBlocksList without a handler, so their initial values
                    // trigger nothing.
                    flashDataBlock.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(FlashDataBlockChanged);
                    flashDataBlocks.Add(flashDataBlock);
                }
                UpdateSuccessful = true;

                return true;
            }
            else
            {
                // A false UpdateSuccessful disables Execute through CanExecuteExecute.
                UpdateSuccessful = false;

                // Clear also the remaining gui part.
                FlashJobParameters.Clear();

                return false;
            }           
        }

        /// <summary>
        /// This method updates the flash session parameter for a selected flash session.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <param name="reload">If true the current flash job parameter values are passed to the flash device.</param>
        /// <param name="resetToDefaults">true if the button "Reset" is clicked to set default input parameter in the gui.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool UpdateFlashJobParameters(bool reload, bool resetToDefaults)
        {
            // The parameter list is replaced only on success. On failure the old parameters stay,
            // the data blocks are cleared, and Execute is disabled through UpdateSuccessful.
            if (GetFlashSessionParametersList(reload, resetToDefaults, out List<FlashJobParameter> flashJobParametersList))
            {
                FlashJobParameters.Clear();
                foreach (FlashJobParameter flashJobParameter in flashJobParametersList)
                {
                    flashJobParameter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(FlashJobParameterChanged);
                    FlashJobParameters.Add(flashJobParameter);
                }

                UpdateSuccessful = true;
                return true;
            }
            else
            {
                UpdateSuccessful = false;

                // Clear also the remaining gui part.
                FlashDataBlocks.Clear();

                return false;
            }                
        }

        /// <summary>
        /// This method updates the flash sessions for the selected ECU.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool UpdateFlashSession()
        {
            // On failure, FlashSessions and the selection keep their previous contents, and only
            // UpdateSuccessful turns false.
            if (GetFlashSessionsList(out List<FlashSession> flashSessionList, out string selectedFlashSessionName))
            {
                FlashSessions.Clear();

                // If the device names no selected session, the first session of the sorted list is
                // chosen. Otherwise the session whose ShortName equals that name is selected while
                // the list is being added. A name that matches no session leaves
                // SelectedFlashSession as it was.
                if (selectedFlashSessionName == null && flashSessionList.Count > 0)
                {
                    //Select first flash session.
                    SelectedFlashSession = flashSessionList[0];
                }

                foreach (FlashSession session in flashSessionList)
                {
                    FlashSessions.Add(session);

                    if (session.ShortName.Equals(selectedFlashSessionName))
                    {
                        SelectedFlashSession = session;
                    }
                }

                UpdateSuccessful = true;
                return true;
            }
            else
            {
                UpdateSuccessful = false;

                return false;
            }            
        }

        /// <summary>
        /// This method updates the logical links for the selected ECU.
        /// An error message is shown if the search failed.
        /// </summary>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool UpdateLogicalLinks()
        {
            if (GetLogicalLinksList(out List<LogicalLink> logicalLinkList, out string selectedLogicalLinkName))
            {

                LogicalLinks.Clear();

                // Uses the same selection rule as UpdateFlashSession: the device's named link if
                // it is in the list, else the first sorted link when no name is given.
                if (selectedLogicalLinkName == null && logicalLinkList.Count > 0)
                {
                    //Select first logical link.
                    SelectedLogicalLink = logicalLinkList[0];
                }

                foreach (LogicalLink link in logicalLinkList)
                {
                    LogicalLinks.Add(link);

                    if (link.ShortName.Equals(selectedLogicalLinkName))
                    {
                        SelectedLogicalLink = link;
                    }
                }

                UpdateSuccessful = true;

                return true;
            }
            else
            {
                UpdateSuccessful = false;

                return false;
            }
        }

        /// <summary>
        /// This method updates the options.
        /// </summary>
        /// <param name="resetToDefaults">true if the button "Reset" is clicked to set default input parameter in the gui.</param>
        /// <returns>Returns true if the lookup succeed.</returns>
        private bool UpdateOptions(bool resetToDefaults)
        {
            // communicate stays 0 unless the device sets it, and resetToDefaults is passed as 1 or
            // 0.
            int communicate = 0;
            string logicalLinkName = SelectedLogicalLink.ShortName;
            string flashSessionName = SelectedFlashSession.ShortName;
           
            try
            {
                diagDeviceFlashEcu.HasFlashJobInludeStartCommunication(logicalLinkName, flashSessionName, out communicate, resetToDefaults ? 1 : 0);
            }
            catch (COMException comException)
            {
                // The error goes to HandleCOMException together with the call name, and the option
                // keeps its previous value.
                diagnosticsMessageHandler.HandleCOMException(comException, "HasFlashJobInludeStartCommunication");
                return false;
            }

            // The value is set under the lock so that the setter does not write it straight back
            // to the device. The lock is then cleared rather than restored, so a caller that held
            // it finds it off afterwards.
            lockForUpdate = true;
            try
            {
                FlashJobStartCommunication = communicate != 0;
            }
            finally
            {
                lockForUpdate = false;
            }

            return true;           
        }

        /// <summary>
        /// Renders Value into DisplayValue, choosing first by runtime type and then by
        /// DisplayModeFlags. The prefixes it writes are the ones that ConvertStringToNummeric and
        /// ConvertStringToBytefield expect back.
        /// </summary>
        private void ConvertValueToStringByDisplayModeFlag(FlashJobParameter flashJobParameter)
        {
            var flashJobValue = flashJobParameter.Value;
            var flashJobDisplayModeFlags = flashJobParameter.DisplayModeFlags;
            // Strings are shown exactly as they are, whatever the display mode.
            if (flashJobValue is string)
            {
                flashJobParameter.DisplayValue = (string)flashJobValue;
                return;
            }

            // Byte arrays are shown as hex pairs separated by spaces; for example, {0x12, 0xAB}
            // becomes "0x12 AB". ConvertStringToBytefield strips the blanks again when reading
            // this form back.
            if (flashJobValue is byte[])
            {
                string stringValue = BitConverter.ToString((byte[])flashJobParameter.Value);
                // Insert space after each byte!
                stringValue = stringValue.Replace(@"-", @" ");

                flashJobParameter.DisplayValue = @"0x" + stringValue;
                return;
            }

            // Decimal or no display mode, and any floating-point value whatever its mode, use
            // plain ToString. For example, a double of 2.5 stays decimal even when hex is flagged.
            if (flashJobDisplayModeFlags == DisplayModeFlags.DISPLAY_FLAG_DECIMAL || flashJobDisplayModeFlags == DisplayModeFlags.DISPLAY_FLAG_NONE
                || flashJobValue is double || flashJobValue is float)
            {
                flashJobParameter.DisplayValue = flashJobValue.ToString();
                return;
            }

            if (flashJobDisplayModeFlags == DisplayModeFlags.DISPLAY_FLAG_HEXADECIMAL)
            {
                // Hex uses the {0:X} format on the boxed value; for example, 255 gives "0xFF". A
                // negative integer shows its two's complement at its own width, so Int16 -1 gives
                // "0xFFFF".
                flashJobParameter.DisplayValue = "0x" + String.Format("{0:X}", flashJobValue);
                return;
            }

            if (flashJobDisplayModeFlags == DisplayModeFlags.DISPLAY_FLAG_BINARY)
            {
                if (flashJobValue is Int16 || flashJobValue is Int32 || flashJobValue is Int64)
                {
                    // Signed types are printed in base 2 as two's complement at their own width.
                    // For example, Int16 -1 gives "0b1111111111111111" and Int32 5 gives "0b101".
                    string signedBits = flashJobValue is Int16 ? Convert.ToString((Int16)flashJobValue, 2)
                        : flashJobValue is Int32 ? Convert.ToString((Int32)flashJobValue, 2)
                        : Convert.ToString((Int64)flashJobValue, 2);
                    flashJobParameter.DisplayValue = "0b" + signedBits;
                    return;
                }

                if (flashJobValue is UInt16 || flashJobValue is UInt32 || flashJobValue is UInt64)
                {
                    // Unsigned values are widened to long. The unchecked cast keeps the UInt64 bit
                    // pattern, so values above Int64.MaxValue still print as their 64 bits.
                    long unsignedBits = flashJobValue is UInt16 ? (UInt16)flashJobValue
                        : flashJobValue is UInt32 ? (UInt32)flashJobValue
                        : unchecked((long)(UInt64)flashJobValue);
                    flashJobParameter.DisplayValue = "0b" + Convert.ToString(unsignedBits, 2);
                    return;
                }

                // In binary mode, any other type, such as a Byte, gets a message and a fixed
                // display text. It is also made read-only, so ConvertDisplayValueToObject will
                // skip it afterwards.
                IDS_DISPLAY_MODE_NOT_SUPPORTED idsDisplayModeNotSuppported = new IDS_DISPLAY_MODE_NOT_SUPPORTED(DiagDeviceExtension2Resources.DISPLAY_MODE_BINARY, flashJobValue.GetType().Name, flashJobParameter.Name.DisplayName);
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsDisplayModeNotSuppported);
                flashJobParameter.DisplayValue = DiagDeviceExtension2Resources.DISPLAY_MODE_NOT_SUPPORTED;
                flashJobParameter.ReadOnly = true;
                return;
            }

            // An unrecognised display mode is reported, and the value falls back to plain
            // ToString.
            IDS_UNKNOWN_DISPLAY_MODE idsUnknownDisplayMode = new IDS_UNKNOWN_DISPLAY_MODE(flashJobDisplayModeFlags.ToString(), flashJobParameter.Name.DisplayName);
            diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsUnknownDisplayMode);
            flashJobParameter.DisplayValue = flashJobValue.ToString();
        }

        /// <summary>
        /// Saves and restores the caller's lock state around the conversion. The DisplayValue
        /// change it makes therefore does not reach FlashJobParameterChanged, and the caller's lock
        /// state stays as it was.
        /// </summary>
        private void ConvertValueToStringByDisplayModeFlagLocked(FlashJobParameter flashJobParameter)
        {
            bool tempLock = lockForUpdate;
            lockForUpdate = true;
            ConvertValueToStringByDisplayModeFlag(flashJobParameter);
            lockForUpdate = tempLock;
        }

        /// <summary>
        /// Returns true for read-only parameters, which it leaves untouched, and false when the
        /// text was rejected. The one caller in this class ignores the result.
        /// </summary>
        private bool ConvertDisplayValueToObject(FlashJobParameter flashJobParameter)
        {
            bool isCorrect = true;

            // The branch is chosen by the runtime type of the current Value, so the text is parsed
            // back into that same type; an Int32 parameter, for example, stays Int32.
            Type objectType = flashJobParameter.Value.GetType();

            // don't try to convert read only value
            if (flashJobParameter.ReadOnly)
            {
                return true;
            }
           
            // Types with a public static Parse(string), such as the numeric primitives, go to
            // ConvertStringToNummeric. Neither string nor byte[] has one, so they fall through to
            // their own branches.
            if (objectType.GetMethod("Parse", new [] { typeof(string) }) != null)
            {
                isCorrect = ConvertStringToNummeric(flashJobParameter);
            }
            else if (objectType == typeof(string))
            {       
                isCorrect = ConvertStringToString(flashJobParameter);
            }
            else if (objectType == typeof(byte[]))
            {             
                isCorrect = ConvertStringToBytefield(flashJobParameter);
            }
            else
            {
                IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED message
                    = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(flashJobParameter.DisplayValue, flashJobParameter.Value.GetType().Name, flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                // For any other type the entry is dropped, and the display is reset to the text of
                // the current value.
                flashJobParameter.DisplayValue = flashJobParameter.Value.ToString();
            }
            return isCorrect;
        }

        /// <summary>
        /// Parses hex text such as "0x12AB" into a byte array. It checks the prefix first, then the
        /// byte count, and only then parses the digits.
        /// </summary>
        private bool ConvertStringToBytefield(FlashJobParameter flashJobParameter)
        {
            bool isCorrect = true;
            string displayValue;
            // delete blanks
            flashJobParameter.DisplayValue = flashJobParameter.DisplayValue.Replace(" ", string.Empty);
            // Blanks are removed in the stored text too, so the "0x12 AB" form written by
            // ConvertValueToStringByDisplayModeFlag is read back as "0x12AB".
            displayValue = flashJobParameter.DisplayValue;                      

            int displayValueLength = displayValue.Length;
            // Here MaxValue and MinValue are byte counts, and 0 for both means no size check.
            int byteFieldMax = Convert.ToInt32(flashJobParameter.MaxValue);
            int byteFieldMin = Convert.ToInt32(flashJobParameter.MinValue);

            (string displayValue, string displayModeName) displayModeExtension 
                = (displayValue: "0x",
                   displayModeName: DiagDeviceExtension2Resources.DISPLAY_MODE_HEX);

            // check format
            if (displayValueLength < 2 || !displayValue.StartsWith(displayModeExtension.displayValue))
            {
                // Without the 0x prefix, the display is first restored from the current value, so
                // the message can show the restored text as its last argument.
                ConvertValueToStringByDisplayModeFlag(flashJobParameter);
                IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE idsInvalidDisplayMode
                    = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayValue, flashJobParameter.Name.DisplayName,
                        displayModeExtension.displayModeName, displayModeExtension.displayValue, flashJobParameter.DisplayValue);
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsInvalidDisplayMode);

                return false;
            }
            
            // check size
            if (byteFieldMax != 0 || byteFieldMin != 0)
            {
                // The byte count rounds up. For example, "0x12AB3" has 5 hex digits and counts as
                // 3 bytes; with a MaxValue of 2 it is rejected and the display is restored from
                // the unchanged Value.
                if (Math.Ceiling((displayValueLength - 2) / 2d) > byteFieldMax)
                {
                    IDS_VALUE_IS_TOO_LARGE_STRING idsTooLarge = new IDS_VALUE_IS_TOO_LARGE_STRING(displayValue, flashJobParameter.Name.DisplayName, flashJobParameter.MaxValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsTooLarge);
                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);
                    return false;
                }

                if (Math.Ceiling((displayValueLength - 2) / 2d) < byteFieldMin)
                {
                    IDS_VALUE_IS_TOO_SMALL_STRING idsTooSmall = new IDS_VALUE_IS_TOO_SMALL_STRING(displayValue, flashJobParameter.Name.DisplayName, flashJobParameter.MinValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsTooSmall);
                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);
                    return false;
                }
            }
               

            if (isCorrect)
            {
                // The prefix is stripped and the digits are read two at a time; an odd trailing
                // digit forms a byte of its own. For example, "0x123" gives {0x12, 0x03}.
                displayValue = displayValue.Substring(displayModeExtension.displayValue.Length);

                byte[] temp = new byte[(int)Math.Ceiling(displayValue.Length / 2d)];
                try 
                {              
                    for (int i = 0; i < displayValue.Length; i += 2)
                    {
                        int tempPos = i / 2;

                        if (temp.Length == tempPos)
                        {
                            break;
                        }
                        string usedStrForConvert = displayValue.Substring(i, displayValue.Length - i == 1 ? 1 : 2);

                        // A non-hex character makes byte.Parse throw FormatException. Value then
                        // keeps its old bytes, and a message is shown.
                        temp[tempPos] = byte.Parse(usedStrForConvert, NumberStyles.HexNumber);
                    }
                    flashJobParameter.Value = temp;
                }
                catch (FormatException)
                {
                    IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED message
                    = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(flashJobParameter.DisplayValue, flashJobParameter.Value.GetType().Name, flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                }
                // The display is rebuilt in the spaced form; for example, "0x12AB" is shown again
                // as "0x12 AB".
                ConvertValueToStringByDisplayModeFlag(flashJobParameter);
            }
            return isCorrect;
        }

        /// <summary>
        /// This method convert a string into a nummeric type.
        /// </summary>
        /// <param name="flashJobParameter"></param>
        /// <returns></returns>
        private bool ConvertStringToNummeric(FlashJobParameter flashJobParameter)
        {
            // Parses the entered text into the parameter's numeric type according to its display
            // mode, then clamps the result to MinValue and MaxValue. Value and DisplayValue are
            // rewritten on every path except a missing hex or binary prefix.
            bool isCorrect = true;
            string displayValueText = flashJobParameter.DisplayValue;
            
            Type objectType = flashJobParameter.Value.GetType();
            DisplayModeFlags displayModeFlags = flashJobParameter.DisplayModeFlags;
            
            // retrieve the parse method
            MethodInfo compareMethod = objectType.GetMethod("Parse", new Type[] { typeof(string) });

            object[] param;
            object value;
            string displayModeHex = "0x";
            string displayModeBin = "0b";

            MethodInfo compareToMethod;

            // Create the matching value for the flash job parameter.
            if (displayModeFlags == DisplayModeFlags.DISPLAY_FLAG_DECIMAL 
                || displayModeFlags == DisplayModeFlags.DISPLAY_FLAG_NONE 
                || flashJobParameter.Value is double 
                || flashJobParameter.Value is float)
            {
                // The static Parse(string) is called through reflection, and the instance argument
                // is ignored. That overload uses the current culture's number format, and a parse
                // failure arrives wrapped in TargetInvocationException, in which case the old
                // value is kept.
                param = new object[] { displayValueText };
                try
                {
                    value = compareMethod.Invoke(flashJobParameter.Value, param);
                }
                catch (TargetInvocationException)
                {
                    IDS_INVALID_ENTERED_VALUE message
                        = new IDS_INVALID_ENTERED_VALUE(displayValueText, flashJobParameter.Name.DisplayName,
                            flashJobParameter.DataType, flashJobParameter.Value.ToString());
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    value = flashJobParameter.Value;
                    isCorrect = false;
                }
            }
            else if (displayModeFlags == DisplayModeFlags.DISPLAY_FLAG_HEXADECIMAL)
            {              
                // Hex text must start with lowercase "0x", since the comparison is case-sensitive.
                // "0X1F" is therefore rejected, and the display is restored.
                if (displayValueText.Length < 2 || !displayValueText.StartsWith(displayModeHex))
                {
                    ConvertValueToStringByDisplayModeFlag(flashJobParameter);
                    IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE idsInvalidDisplayMode
                        = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayValueText, flashJobParameter.Name.DisplayName,
                            DiagDeviceExtension2Resources.DISPLAY_MODE_HEX, "0x", flashJobParameter.DisplayValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsInvalidDisplayMode);

                    return false;
                }

                displayValueText = displayValueText.Substring(2);

                // Parse(string, NumberStyles) with AllowHexSpecifier reads the digits after the
                // prefix; for example, "0x1F" gives 31. For a signed type, a full-width pattern is
                // two's complement, so Int16 "0xFFFF" gives -1. Types without this overload get a
                // not-supported message.
                compareMethod = objectType.GetMethod("Parse", new Type[] { typeof(string), typeof(NumberStyles) });
                if (compareMethod != null)
                {
                    param = new object[] { displayValueText, NumberStyles.AllowHexSpecifier };

                    try
                    {
                        value = compareMethod.Invoke(flashJobParameter.Value, param);
                    }
                    catch (TargetInvocationException)
                    {
                        IDS_INVALID_ENTERED_VALUE message
                            = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue,
                                flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());
                        diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                        value = flashJobParameter.Value;
                        isCorrect = false;
                    }
                }
                else
                {
                    IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED idsUnsupported
                        = new IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(displayValueText,flashJobParameter.Value.GetType().ToString(), flashJobParameter.Value.ToString(), flashJobParameter.Name.DisplayName);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsUnsupported);
                    value = flashJobParameter.Value;
                    isCorrect = false;
                }
            }
            else if (displayModeFlags == DisplayModeFlags.DISPLAY_FLAG_BINARY)
            {
                object param_Value = flashJobParameter.Value;
                if (displayValueText.Length < 2 || !displayValueText.StartsWith(displayModeBin))
                {
                    ConvertValueToStringByDisplayModeFlag(flashJobParameter);
                    IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE idsInvalidDisplayMode
                        = new IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(displayValueText, flashJobParameter.Name.DisplayName,
                            DiagDeviceExtension2Resources.DISPLAY_MODE_BINARY, "0b", flashJobParameter.DisplayValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(idsInvalidDisplayMode);

                    return false;
                }

                // Base-2 conversion reads the digits after "0b". For signed types, a full-width
                // pattern is two's complement, so Int16 "0b1111111111111111" gives -1, matching
                // the display form. More digits than the type holds raise OverflowException.
                displayValueText = displayValueText.Substring(2);

                try
                {
                    if (param_Value is Int16)
                    {
                        value = Convert.ToInt16(displayValueText, 2);
                    }
                    else if (param_Value is Int32)
                    {
                        value = Convert.ToInt32(displayValueText, 2);
                    }
                    else if (param_Value is Int64)
                    {
                        value = Convert.ToInt64(displayValueText, 2);
                    }
                    else if (param_Value is UInt16)
                    {
                        value = Convert.ToUInt16(displayValueText, 2);
                    }
                    else if (param_Value is UInt32)
                    {
                        value = Convert.ToUInt32(displayValueText, 2);
                    }
                    else if (param_Value is UInt64)
                    {
                        value = Convert.ToUInt64(displayValueText, 2);
                    }
                    else
                    {
                        // Types other than the six 16-, 32- and 64-bit integers, such as Byte,
                        // cannot be entered in binary; the old value is kept.
                        IDS_DISPLAY_MODE_NOT_SUPPORTED message
                            = new IDS_DISPLAY_MODE_NOT_SUPPORTED(DiagDeviceExtension2Resources.DISPLAY_MODE_BINARY, param_Value.GetType().Name, flashJobParameter.Name.DisplayName);
                        diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                        value = param_Value;
                        isCorrect = false;
                    }
                }
                catch (FormatException)
                {
                    IDS_INVALID_ENTERED_VALUE message
                        = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    value = flashJobParameter.Value;
                    isCorrect = false;
                }
                catch (OverflowException)
                {
                    IDS_INVALID_ENTERED_VALUE message
                        = new IDS_INVALID_ENTERED_VALUE(flashJobParameter.DisplayValue, flashJobParameter.Name.DisplayName, flashJobParameter.DataType, flashJobParameter.Value.ToString());
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    value = flashJobParameter.Value;
                    isCorrect = false;
                }
            }
            else
            {
                // An unrecognised display mode keeps the old value and reports the mode's name.
                IDS_UNKNOWN_DISPLAY_MODE message = new IDS_UNKNOWN_DISPLAY_MODE(displayModeFlags.ToString(), flashJobParameter.Name.DisplayName);
                diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                value = flashJobParameter.Value;
                isCorrect = false;
            }

            // handle max min
            compareToMethod = objectType.GetMethod("CompareTo", new Type[] { typeof(object) });
            // Clamping uses the type's CompareTo(object). A value above MaxValue is replaced by
            // MaxValue and one below MinValue by MinValue; for example, 300 with range [0, 255]
            // becomes 255. The old value kept on rejected input is clamped as well. If a bound has
            // another type, CompareTo throws, reflection wraps the exception, and the empty catch
            // leaves the value as parsed.
            if (compareToMethod != null)
            {
                try
                {
                    param = new object[] { flashJobParameter.MaxValue };
                    if ((int)compareToMethod.Invoke(value, param) > 0)
                    {
                        IDS_VALUE_IS_TOO_LARGE message = new IDS_VALUE_IS_TOO_LARGE(value.ToString(), flashJobParameter.Name.DisplayName,flashJobParameter.MaxValue.ToString());
                        diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                        value = flashJobParameter.MaxValue;
                        isCorrect = false;
                    }

                    param = new object[] { flashJobParameter.MinValue };
                    if ((int)compareToMethod.Invoke(value, param) < 0)
                    {
                        IDS_VALUE_IS_TOO_SMALL message = new IDS_VALUE_IS_TOO_SMALL(value.ToString(), flashJobParameter.Name.DisplayName, flashJobParameter.MinValue.ToString());
                        diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                        value = flashJobParameter.MinValue;
                        isCorrect = false;
                    }
                }
                catch (TargetInvocationException)
                {               
                }
            }
            

            // Value is assigned even when isCorrect is false, and then holds the previous or a
            // clamped value. The display is rebuilt from it, so "0x1f" in hex mode is shown again
            // as "0x1F".
            flashJobParameter.Value = value;
            ConvertValueToStringByDisplayModeFlag(flashJobParameter);          
            return isCorrect;
        }

        /// <summary>
        /// This method convert a string into a string.
        /// </summary>
        /// <param name="flashJobParameter"></param>
        private bool ConvertStringToString(FlashJobParameter flashJobParameter)
        {
            // Checks the text's length against the parameter's bounds and copies the text into
            // Value only if it passes.
            bool isCorrect = true;
            var tempString = flashJobParameter.DisplayValue;
            
            // Here MaxValue and MinValue are length limits in characters, and 0 for both means
            // unlimited. For example, with a maximum of 8, a 10-character entry is rejected, the
            // display is restored from the old Value, and Value is kept.
            int stringMaxSystemVariable = Convert.ToInt32(flashJobParameter.MaxValue);
            int stringMinSystemVariable = Convert.ToInt32(flashJobParameter.MinValue);
            
            // handle max min
            if (stringMaxSystemVariable != 0 || stringMinSystemVariable != 0)
            {
                var tempStringLength = tempString.Length;
                if (tempStringLength > stringMaxSystemVariable)
                {
                    var message = new IDS_VALUE_IS_TOO_LARGE_STRING(tempString, flashJobParameter.Name.DisplayName, flashJobParameter.MaxValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);
                   
                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);
                    isCorrect = false;
                }
                else if (tempStringLength < stringMinSystemVariable)
                {
                    var message = new IDS_VALUE_IS_TOO_SMALL_STRING(tempString, flashJobParameter.Name.DisplayName, flashJobParameter.MinValue);
                    diagnosticsMessageHandler.MessagesHandlerWrapper.DisplayMessage(message);

                    ConvertValueToStringByDisplayModeFlagLocked(flashJobParameter);
                    isCorrect = false;
                }
            }

            if (isCorrect)
            {
                // Value is replaced by the text only after it has passed the length checks.
                flashJobParameter.Value = flashJobParameter.DisplayValue;
            }

            return isCorrect;
        }
        #endregion
    }
}
