using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using torneTec.PlatformManagement.Automation;
using torneTec.Stubs;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>Flashing the engine ECU of the example database by automation.</summary>
    public class FlashTests : PlatformTest
    {
        [Fact]
        public void J30_AFlashSessionRunsByAutomationToItsResponsesAndEvents()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var session = Automation.ActiveLogicalLinks.Item("LL_Engine").FlashSessions.Item("ApplicationUpdate");
            Assert.Equal("Application.hex", session.DataBlocks.Item("Application").DataFile);
            session.InputParameters.Item("EraseBeforeWrite").Value = 0;
            lock (Host.Services.AutomationEvents)
            {
                Host.Services.AutomationEvents.Clear();
            }

            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            var responses = session.Responses;
            Assert.Equal(ECUDiagnosticsRequestStatus.requestSuccess, responses.RequestState);
            Assert.Equal(new[] { "LL_Engine", "ApplicationUpdate" }, new[] { responses.LogicalLinkName, responses.FlashSessionName });
            Assert.Equal(new[] { "Bytes=56 DataBlock=Application DataFile=Application.hex", "EraseBeforeWrite=0" }, Flash.Outputs(responses));
            Assert.Equal(
                new[]
                {
                    "FlashSessionResponseReceived ApplicationUpdate", "FlashSessionProgressInfoReceived ApplicationUpdate 50",
                    "FlashSessionResponseReceived ApplicationUpdate", "FlashSessionProgressInfoReceived ApplicationUpdate 100",
                    "FlashSessionTerminated ApplicationUpdate",
                },
                Host.Services.AutomationEvents);
        }
    }

    /// <summary>The rules and error paths of flashing, with a second flash file: late-bound data shared by two blocks, and a session without data.</summary>
    public class FlashRuleTests : PlatformTest
    {
        public FlashRuleTests()
            : base(true, Flash.File.Value)
        {
            SelectVehicle("Sedan", "LL_Engine", "LL_Body");
        }

        private IPmECUDiagnostics2FlashSessions Sessions => Automation.ActiveLogicalLinks.Item("LL_Engine").FlashSessions;

        [Fact]
        public void AutomationFlashIsRefusedConnectedWithoutDataOrWhileRunningAndCanBeCanceled()
        {
            var session = Sessions.Item("ApplicationUpdate");
            Automation.Connect();
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_DEVICE_NOT_DISCONNECTED, Assert.ThrowsAny<COMException>(() => session.ExecuteAsync()).Message);
            Automation.Disconnect();
            Assert.Equal("Flash Dlg No Flashdata For Session", Assert.ThrowsAny<InvalidOperationException>(() => Sessions.Item("NoData").ExecuteAsync()).Message);

            session.ExecuteAsync();
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_FLASH_SESSION_ACCESS_RESPONSES, Assert.ThrowsAny<InvalidOperationException>(() => session.Responses).Message);
            Assert.Equal("A flash session is running.", Assert.ThrowsAny<Exception>(() => Sessions.Item("CalibrationUpdate").ExecuteAsync()).Message);
            session.Cancel();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            Assert.Equal(ECUDiagnosticsRequestStatus.requestCanceled, session.Responses.RequestState);
            Assert.Equal(0, session.Responses.Count);
        }

        [Fact]
        public void OnlyLateBoundDataFilesAreSetAndAMissingFileFailsTheSession()
        {
            Assert.ThrowsAny<COMException>(() => Sessions.Item("ApplicationUpdate").DataBlocks.Item(0).DataFile = "Other.hex");
            var session = Sessions.Item("CalibrationUpdate");
            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);
            Assert.Equal(ECUDiagnosticsRequestStatus.requestFailed, session.Responses.RequestState);
            Assert.Equal(
                "The data file Calibration.hex of data block CalibrationLow does not exist.",
                session.Responses.Item(0).ErrorInformation.ErrorText);

            session.DataBlocks.Item("CalibrationLow").DataFile = session.DataBlocks.Item("CalibrationHigh").DataFile = Flash.Application;
            session.ExecuteAsync();
            Flash.WaitUntil(() => session.State == ECUDiagnosticsPrimitiveState.UeIdle);

            Assert.Equal(ECUDiagnosticsRequestStatus.requestSuccess, session.Responses.RequestState);
            Assert.Equal(3, session.Responses.Count);
        }
    }

    /// <summary>What the tests flash, and how they wait for it.</summary>
    internal static class Flash
    {
        /// <summary>Gets the example's data file.</summary>
        public static string Application { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "Application.hex");

        /// <summary>Gets a flash file for the engine: session CalibrationUpdate with two blocks of one late-bound flash data, session NoData.</summary>
        public static Lazy<string> File { get; } = new Lazy<string>(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), "FlashRuleTests" + System.Diagnostics.Process.GetCurrentProcess().Id + ".odx");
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
            return file;
        });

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
    }
}
