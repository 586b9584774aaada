/*
 * Runs flash sessions of the engine link in two ways. Through automation, ExecuteAsync starts a
 * session, State is polled until it is idle again, and then Responses and the recorded automation
 * events are read. Through the dialog's FlashModel, ExecuteCmd starts a run and the test waits on
 * an AutoResetEvent that the model's RequestFinishedAction sets. The Flash helper builds that
 * model with an error handler that passes COM exceptions to a message handler. Once per process it
 * writes a second ODX file with two blocks of one late-bound flash data and a session without
 * data, which FlashRuleTests loads together with the example database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.Common.MessageHandler;
using torneTec.MessageHandlerWrapper;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model;
using torneTec.Stubs;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>Flashing the engine ECU of the example database: by automation, and from the flash dialog's model.</summary>
    public class FlashTests : PlatformTest
    {
        /// <summary>
        /// Runs one flash session by automation and compares its responses and the event sequence
        /// it raises.
        /// </summary>
        [Fact]
        public void AFlashSessionRunsByAutomationToItsResponsesAndEvents()
        {
            // Only LL_Engine is activated, so ActiveLogicalLinks holds the engine link this
            // session belongs to.
            SelectVehicle("Sedan", "LL_Engine");
            var session = Automation.ActiveLogicalLinks.Item("LL_Engine").FlashSessions.Item("ApplicationUpdate");
            Assert.Equal("Application.hex", session.DataBlocks.Item("Application").DataFile);
            // The parameter's default is 1; setting it to 0 here lets the second response below
            // show it as EraseBeforeWrite=0.
            session.InputParameters.Item("EraseBeforeWrite").Value = 0;
            // Clearing under the list's lock keeps events from earlier runs out of the comparison
            // at the end.
            lock (Host.Services.AutomationEvents)
            {
                Host.Services.AutomationEvents.Clear();
            }

            // ExecuteAsync returns at once, and State goes back to UeIdle only when the session
            // has ended.
            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            var responses = session.Responses;
            Assert.Equal(ECUDiagnosticsRequestStatus.requestSuccess, responses.RequestState);
            Assert.Equal(new[] { "LL_Engine", "ApplicationUpdate" }, new[] { responses.LogicalLinkName, responses.FlashSessionName });
            // There are two responses: the first names the block, its file and its 56 bytes, and
            // the second gives back the parameter set above.
            Assert.Equal(new[] { "Bytes=56 DataBlock=Application DataFile=Application.hex", "EraseBeforeWrite=0" }, Flash.Outputs(responses));
            // Each response event is followed by a progress event, 50 after the first and 100
            // after the second, and one termination event closes the run.
            Assert.Equal(
                new[]
                {
                    "FlashSessionResponseReceived ApplicationUpdate", "FlashSessionProgressInfoReceived ApplicationUpdate 50",
                    "FlashSessionResponseReceived ApplicationUpdate", "FlashSessionProgressInfoReceived ApplicationUpdate 100",
                    "FlashSessionTerminated ApplicationUpdate",
                },
                Host.Services.AutomationEvents);
        }

        /// <summary>
        /// Drives a whole run from the dialog's model: the preselection, the parameter entry, the
        /// command states while running, the results, copying, and the choices a new model keeps.
        /// </summary>
        [Fact]
        public void TheFlashDialogsModelFlashesFromItsCommands()
        {
            SelectVehicle("Sedan", "LL_Engine", "LL_Body");
            var flash = new Flash(Device);
            var model = flash.Model;
            // The links are listed by name, so LL_Body comes first even though LL_Engine was
            // passed first, and LL_Engine is the preselected link.
            Assert.Equal(new[] { "LL_Body", "LL_Engine" }, model.LogicalLinks.Select(l => l.ShortName));
            Assert.Equal("LL_Engine", model.SelectedLogicalLink.ShortName);
            Assert.Equal("ApplicationUpdate", model.SelectedFlashSession.ShortName);
            Assert.Equal("Application.hex", model.FlashDataBlocks.Single().FileName);
            var parameter = model.FlashJobParameters.Single();
            // The single job parameter shows its byte value 1 as hex text, together with its range
            // of 0 to 255.
            Assert.Equal(new object[] { "0x1", "[0, 255]" }, new object[] { parameter.DisplayValue, parameter.Range });

            // The hex text is parsed into the byte value, which is checked as 0 after the run.
            parameter.DisplayValue = "0x0";
            model.FlashJobStartCommunication = true;
            // Cancel is possible only while a run is in progress, so it is refused before
            // ExecuteCmd.
            Assert.False(model.CancelCmd.CanExecute(null));
            model.ExecuteCmd.Execute(null);
            Assert.True(model.IsExecuting);
            // While the run executes, neither Close nor Execute can run; both become possible
            // again once the run has finished.
            Assert.False(model.CloseCmd.CanExecute(null) || model.ExecuteCmd.CanExecute(null));
            // Blocks until RequestFinishedAction signals the end of the run, for at most five
            // seconds.
            flash.Wait();

            Assert.Equal((byte)0, parameter.Value);
            Assert.Equal(100, model.FlashProgress);
            Assert.True(model.CloseCmd.CanExecute(null) && model.ExecuteCmd.CanExecute(null));
            // These are the first eight results: the parameter heading, entries with empty name
            // and value (which join to "="), the entered hex text, and then the outputs of the two
            // responses. Unlike Outputs, the DataFile entry here keeps the full path.
            Assert.Equal(
                new[] { DiagDeviceExtension2Resources.STRING_FLASH_JOB_PARAMETER + "=", "=", "EraseBeforeWrite=0x0", "=", "DataBlock=Application", "DataFile=" + Flash.Application, "Bytes=56", "EraseBeforeWrite=0" },
                model.IntermediateResults.Take(8).Select(r => r.Name + "=" + r.Value));
            // Only the text before the first format placeholder is compared, because the rest
            // depends on the values formatted into the message.
            Assert.StartsWith(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_FINISHED.Split('{')[0], model.IntermediateResults.Last().Name);
            // Selecting the eighth result, EraseBeforeWrite=0, and copying it puts a tab-separated
            // row that ends with a line break on the clipboard.
            model.IntermediateResults[7].IsSelected = true;
            model.CopyCmd.Execute(null);
            Assert.EndsWith("\tEraseBeforeWrite\t0" + Environment.NewLine, System.Windows.Forms.Clipboard.GetText());

            // A new model over the same device still shows the entered value and the
            // start-communication choice, so both outlive the model that set them.
            var reopened = new Flash(Device).Model;
            Assert.Equal("0x0", reopened.FlashJobParameters.Single().DisplayValue);
            Assert.True(reopened.FlashJobStartCommunication);
        }
    }

    /// <summary>The rules and error paths of flashing, with a second flash file: late-bound data shared by two blocks, and a session without data.</summary>
    public class FlashRuleTests : PlatformTest
    {
        /// <summary>
        /// Flash.File.Value writes the extra ODX file on its first use only, and every instance
        /// passes the same path on top of the example files.
        /// </summary>
        public FlashRuleTests()
            : base(true, Flash.File.Value)
        {
            // Both links are active, so the model can also be turned to LL_Body, which has no
            // flash session.
            SelectVehicle("Sedan", "LL_Engine", "LL_Body");
        }

        /// <summary>
        /// Looks the engine link's sessions up again each time it is read.
        /// </summary>
        private IPmECUDiagnostics2FlashSessions Sessions => Automation.ActiveLogicalLinks.Item("LL_Engine").FlashSessions;

        [Fact]
        public void AutomationFlashIsRefusedConnectedWithoutDataOrWhileRunningAndCanBeCanceled()
        {
            var session = Sessions.Item("ApplicationUpdate");
            // Flashing needs a disconnected device; while connected, ExecuteAsync is refused with
            // a COMException.
            Automation.Connect();
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_DEVICE_NOT_DISCONNECTED, Assert.ThrowsAny<COMException>(() => session.ExecuteAsync()).Message);
            Automation.Disconnect();
            // NoData lists no data blocks, so it is refused before it starts.
            Assert.Equal("Flash Dlg No Flashdata For Session", Assert.ThrowsAny<InvalidOperationException>(() => Sessions.Item("NoData").ExecuteAsync()).Message);

            session.ExecuteAsync();
            // Responses cannot be read while the session is still running.
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_FLASH_SESSION_ACCESS_RESPONSES, Assert.ThrowsAny<InvalidOperationException>(() => session.Responses).Message);
            // Only one flash session runs at a time, even when the other session belongs to the
            // same link.
            Assert.Equal("A flash session is running.", Assert.ThrowsAny<Exception>(() => Sessions.Item("CalibrationUpdate").ExecuteAsync()).Message);
            // A canceled run ends in requestCanceled and returns no responses.
            session.Cancel();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            Assert.Equal(ECUDiagnosticsRequestStatus.requestCanceled, session.Responses.RequestState);
            Assert.Equal(0, session.Responses.Count);
        }

        [Fact]
        public void OnlyLateBoundDataFilesAreSetAndAMissingFileFailsTheSession()
        {
            // The application block's data file is not late-bound, so assigning it throws.
            Assert.ThrowsAny<COMException>(() => Sessions.Item("ApplicationUpdate").DataBlocks.Item(0).DataFile = "Other.hex");
            var session = Sessions.Item("CalibrationUpdate");
            // The late-bound default Calibration.hex does not exist, so the run fails and its
            // first response names CalibrationLow in the error text.
            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);
            Assert.Equal(ECUDiagnosticsRequestStatus.requestFailed, session.Responses.RequestState);
            Assert.Equal(
                "The data file Calibration.hex of data block CalibrationLow does not exist.",
                session.Responses.Item(0).ErrorInformation.ErrorText);

            // The chained assignment sets CalibrationHigh first and then gives CalibrationLow the
            // value read back from it, so both blocks point to the existing Application.hex.
            session.DataBlocks.Item("CalibrationLow").DataFile = session.DataBlocks.Item("CalibrationHigh").DataFile = Flash.Application;
            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            Assert.Equal(ECUDiagnosticsRequestStatus.requestSuccess, session.Responses.RequestState);
            // The session with two blocks now succeeds and returns three responses.
            Assert.Equal(3, session.Responses.Count);
        }

        [Fact]
        public void TheModelGivesBlocksOfOneFlashDataOneFileAndKeepsOrResetsTheChoices()
        {
            var model = new Flash(Device).Model;
            model.SelectedFlashSession = model.FlashSessions.Single(s => s.ShortName == "CalibrationUpdate");
            // Both blocks refer to the one flash data element FD.C, so both show its late-bound
            // file name.
            Assert.All(model.FlashDataBlocks, b => Assert.True(b.LateBound && b.FileName == "Calibration.hex"));

            // Changing one block's file changes the other block as well, because blocks of one
            // flash data share one file.
            model.FlashDataBlocks[0].FileName = Flash.Application;
            // The value 7 is entered so that the reset further down can be seen to restore the
            // default of 1.
            model.FlashJobParameters.Single().DisplayValue = "0x7";

            Assert.All(model.FlashDataBlocks, b => Assert.Equal(Flash.Application, b.FileName));
            // A new model reopens the last session, together with the files chosen for it.
            var reopened = new Flash(Device).Model;
            Assert.Equal("CalibrationUpdate", reopened.SelectedFlashSession.ShortName);
            Assert.All(reopened.FlashDataBlocks, b => Assert.Equal(Flash.Application, b.FileName));
            // The two reset commands bring back the file name from the ODX file and the
            // parameter's default value.
            reopened.ResetFlashDataCmd.Execute(null);
            reopened.ResetInputParameterCmd.Execute(null);
            Assert.All(reopened.FlashDataBlocks, b => Assert.Equal("Calibration.hex", b.FileName));
            Assert.Equal((byte)1, reopened.FlashJobParameters.Single().Value);
        }

        [Fact]
        public void TheDialogTurnedToTheExecutedSessionShowsThatSessionsParameters()
        {
            var model = new Flash(Device).Model;
            model.SelectedFlashSession = model.FlashSessions.Single(s => s.ShortName == "CalibrationUpdate");
            model.FlashJobParameters.Single().DisplayValue = "0x7";
            // Each session keeps its own parameter values: ApplicationUpdate still shows its
            // default of 1, while the 7 stays with CalibrationUpdate.
            model.SelectedFlashSession = model.FlashSessions.Single(s => s.ShortName == "ApplicationUpdate");
            Assert.Equal((byte)1, model.FlashJobParameters.Single().Value);

            // Turning the dialog to a given link and session brings back that session's blocks and
            // the 7 entered for it earlier.
            model.UpdateSelection("LL_Engine", "CalibrationUpdate", 0, null, null);

            Assert.Equal(new[] { "CalibrationHigh", "CalibrationLow" }, model.FlashDataBlocks.Select(b => b.ShortName).OrderBy(n => n));
            Assert.Equal((byte)7, model.FlashJobParameters.Single().Value);
        }

        [Fact]
        public void TheModelRefusesBadValuesDeclinedRunsAndSessionsItCannotFlash()
        {
            var flash = new Flash(Device);
            var model = flash.Model;
            var parameter = model.FlashJobParameters.Single();
            // "7" lacks the hex prefix and "0xZZ" is not hex, so each is refused with its own
            // message and the value stays at 1.
            parameter.DisplayValue = "7";
            parameter.DisplayValue = "0xZZ";
            Assert.Equal(new object[] { (byte)1, "0x1" }, new[] { parameter.Value, parameter.DisplayValue });
            // Answering No to the confirmation declines the run; the answer is put back in the
            // finally block so that later tests get OK.
            RecordingMessageHandlerWrapper.Answer = DialogResultCode.No;
            try
            {
                model.ExecuteCmd.Execute(null);
            }
            finally
            {
                RecordingMessageHandlerWrapper.Answer = DialogResultCode.OK;
            }

            Assert.False(model.IsExecuting);
            Assert.Empty(model.IntermediateResults);

            // NoData has no flash data, so Execute stays disabled and a message reports it.
            model.SelectedFlashSession = model.FlashSessions.Single(s => s.ShortName == "NoData");
            Assert.False(model.ExecuteCmd.CanExecute(null));
            // LL_Body has no flash session, so turning the model to it fails the update.
            model.SelectedLogicalLink = model.LogicalLinks.Single(l => l.ShortName == "LL_Body");
            Assert.False(model.UpdateSuccessful);
            // Only the text before the first colon of each message is compared. The messages come
            // in the order the steps above raised them.
            Assert.Equal(
                new[] { "Invalid Entered Value Display Mode", "Invalid Entered Value", "Flash Dlg Warning Execute Flash Prg", "Flash Dlg No Flashdata For Session", "Flash Dlg No Session For Ll" },
                NewMessages().Select(m => m.Split(':')[0]));
        }

        [Fact]
        public void TheModelCancelsARunAndReportsAFailedOne()
        {
            var flash = new Flash(Device);
            var model = flash.Model;
            // The run starts in the background, and Cancel is possible while it is running.
            model.ExecuteCmd.Execute(null);
            Assert.True(model.CancelCmd.CanExecute(null));
            model.CancelCmd.Execute(null);
            flash.Wait();
            Assert.False(model.IsExecuting);
            // A canceled run ends with the aborted message as its last result.
            Assert.StartsWith(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_ABORTED.Split('{')[0], model.IntermediateResults.Last().Name);

            model.SelectedFlashSession = model.FlashSessions.Single(s => s.ShortName == "CalibrationUpdate");
            model.ExecuteCmd.Execute(null);
            flash.Wait();

            // The failure text from the missing Calibration.hex is formatted into the
            // request-failed message, which appears second to last among the results.
            var failed = string.Format(DiagDeviceExtension2Resources.GUI_FLASH_SESSION_REQUEST_FAILED, "The data file Calibration.hex of data block CalibrationLow does not exist.");
            Assert.Equal(failed, model.IntermediateResults[model.IntermediateResults.Count - 2].Name);
        }
    }

    /// <summary>The flash dialog's model as the dialog makes it (with its actions) over a device, and what the tests flash.</summary>
    internal sealed class Flash
    {
        /// <summary>
        /// RequestFinishedAction sets this event when a run ends, and Wait consumes it. Because it
        /// resets automatically, each Wait matches exactly one finished run.
        /// </summary>
        private readonly AutoResetEvent finished = new AutoResetEvent(false);

        public Flash(DiagnosticsDevice device)
        {
            // CloseAction does nothing, so a close request from the model leaves the test running.
            Model = new FlashModel(device, new ErrorHandler()) { RequestFinishedAction = () => finished.Set(), CloseAction = () => { } };
        }

        /// <summary>Gets the example's data file.</summary>
        public static string Application { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Application.hex");

        /// <summary>Gets a flash file for the engine: session CalibrationUpdate with two blocks of one late-bound flash data, session NoData.</summary>
        public static Lazy<string> File { get; } = new Lazy<string>(() =>
        {
            // The process id in the file name keeps test processes that run at the same time from
            // writing to the same file.
            string file = Path.Combine(Path.GetTempPath(), "FlashRuleTests" + System.Diagnostics.Process.GetCurrentProcess().Id + ".odx");
            // The flash data FD.C is late-bound and is referenced by both blocks, DB.L and DB.H.
            // NoData has no block references, and both sessions map to ProgramApplication. The
            // connector refers to layer BV.Engine, which this file does not define, so it resolves
            // only together with the example database.
            System.IO.File.WriteAllText(file, @"<ODX MODEL-VERSION=""2.2.0""><FLASH ID=""FL.T""><SHORT-NAME>TestFlash</SHORT-NAME>
<ECU-MEMS><ECU-MEM ID=""EM.T""><SHORT-NAME>Calibration</SHORT-NAME><MEM>
<SESSIONS><SESSION ID=""SE.C""><SHORT-NAME>CalibrationUpdate</SHORT-NAME><DATABLOCK-REFS><DATABLOCK-REF ID-REF=""DB.L""/><DATABLOCK-REF ID-REF=""DB.H""/></DATABLOCK-REFS></SESSION>
<SESSION ID=""SE.N""><SHORT-NAME>NoData</SHORT-NAME></SESSION></SESSIONS>
<DATABLOCKS><DATABLOCK ID=""DB.L""><SHORT-NAME>CalibrationLow</SHORT-NAME><FLASHDATA-REF ID-REF=""FD.C""/></DATABLOCK>
<DATABLOCK ID=""DB.H""><SHORT-NAME>CalibrationHigh</SHORT-NAME><FLASHDATA-REF ID-REF=""FD.C""/></DATABLOCK></DATABLOCKS>
<FLASHDATAS><FLASHDATA ID=""FD.C""><SHORT-NAME>CalibrationData</SHORT-NAME><DATAFILE LATEBOUND-DATAFILE=""true"">Calibration.hex</DATAFILE></FLASHDATA></FLASHDATAS>
</MEM></ECU-MEM></ECU-MEMS><ECU-MEM-CONNECTORS><ECU-MEM-CONNECTOR ID=""EMC.T""><SHORT-NAME>CalibrationConnector</SHORT-NAME><SESSION-DESCS>
<SESSION-DESC><SHORT-NAME>C</SHORT-NAME><SESSION-SNREF SHORT-NAME=""CalibrationUpdate""/><DIAG-COMM-SNREF SHORT-NAME=""ProgramApplication""/></SESSION-DESC>
<SESSION-DESC><SHORT-NAME>N</SHORT-NAME><SESSION-SNREF SHORT-NAME=""NoData""/><DIAG-COMM-SNREF SHORT-NAME=""ProgramApplication""/></SESSION-DESC>
</SESSION-DESCS><ECU-MEM-REF ID-REF=""EM.T""/><LAYER-REFS><LAYER-REF ID-REF=""BV.Engine""/></LAYER-REFS></ECU-MEM-CONNECTOR></ECU-MEM-CONNECTORS></FLASH></ODX>");
            // Because this is held in a Lazy, the file is written once per process, however many
            // tests read File.Value.
            return file;
        });

        public FlashModel Model { get; }

        /// <summary>
        /// Polls up to 250 times at 20 ms intervals, about five seconds in all. The condition is
        /// then checked once more, so a late success still passes and a timeout fails the test.
        /// </summary>
        public static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 250 && !done(); i++)
            {
                Thread.Sleep(20);
            }

            Assert.True(done());
        }

        /// <summary>Gets each response's output parameters as "name=value" (files by name).</summary>
        public static IEnumerable<string> Outputs(IPmECUDiagnostics2FlashSessionResponses responses) =>
            Enumerable.Range(0, responses.Count).Select(i => responses.Item(i).OutputParameters).Select(p => string.Join(" ", Enumerable.Range(0, p.Count)
                .Select(j => p.Item(j).ShortName + "=" + (p.Item(j).ShortName == "DataFile" ? Path.GetFileName((string)p.Item(j).Value) : Convert.ToString(p.Item(j).Value)))));

        /// <summary>
        /// Fails the test if no run has signalled its end within 5000 ms.
        /// </summary>
        public void Wait() => Assert.True(finished.WaitOne(5000));

        /// <summary>Reports as the platform's device adapter does: through the host's message handler.</summary>
        private sealed class ErrorHandler : IErrorHandler
        {
            public IMessageHandlerWrapper MessagesHandlerWrapper { get; } = new MessageHandlerWrapperFactory().Create(6, 340, () => "Flash");

            /// <summary>
            /// Passes COM exceptions, together with the name of the failing function, on to the
            /// wrapper's message stack.
            /// </summary>
            public void HandleCOMException(COMException ex, string functionName) => MessagesHandlerWrapper.MessageStackHandler.HandleCOMException(ex, functionName);

            /// <summary>
            /// Showing and suppressing device messages have no effect in these tests.
            /// </summary>
            public void ShowDeviceErrorMessages()
            {
            }

            public void SuppressDeviceErrorMessages()
            {
            }
        }
    }
}
