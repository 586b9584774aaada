/*
 * Runs diagnostic services, jobs, control primitives and fault memory operations through the
 * automation interface of a platform built over a patched copy of the example ODX database. The
 * lazy Database copies each .odx file into the experiment folder once, adding a tester present
 * handling comparam and a second fault clear service. Each test instance passes those paths to the
 * base class, selects the Sedan vehicle with its engine and body links, and keeps the engine link.
 * Most tests configure a request or setting while disconnected, then connect, execute, and assert
 * on the PDUs and decoded values. Settings that may only change while disconnected are checked on
 * both sides of Connect and Disconnect, and stored device state is read back through Serialized.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.Stubs;
using Xunit;
using SecurityAccess = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.SecurityAccessExecutionBehavior;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// Diagnostic communication through the active logical links of a platform the host created over the example database,
    /// with a tester present handling comparam and a second clear-all service for the engine added; one test per job, then
    /// the checks the jobs rest on.
    /// </summary>
    public class DiagComTests : PlatformTest
    {
        /// <summary>
        /// Lazy, so the patched copy is written once and shared by every test instance in the run,
        /// however many tests construct the class.
        /// </summary>
        internal static readonly Lazy<string[]> Database = new Lazy<string[]>(() =>
        {
            // CreateDirectory does nothing if the folder exists, so a later run overwrites files
            // of the same name.
            string target = Path.Combine(Host.ExperimentFolder, "DiagComTests", "Database");
            Directory.CreateDirectory(target);
            // Each pair is a search text and its replacement, applied with string.Replace, so
            // every occurrence in a file is patched. The first pair defines
            // CP.TesterPresentHandling with a physical default of 1. The second adds a reference
            // to it after each reference to CP.TesterPresentTime. The third puts a
            // DS.ClearPowertrain service with the FAULTCLEAR semantic and short name
            // ClearPowertrainDTCs in front of DS.ClearDTC.
            var patches = new[]
            {
                Tuple.Create("<COMPARAMS>", "<COMPARAMS><COMPARAM ID=\"CP.TesterPresentHandling\" PARAM-CLASS=\"TESTER_PRESENT\"><SHORT-NAME>"
                    + "CP_TesterPresentHandling</SHORT-NAME><PHYSICAL-DEFAULT-VALUE>1</PHYSICAL-DEFAULT-VALUE><DATA-OBJECT-PROP-REF ID-REF=\"DOP.CP_UINT32\"/></COMPARAM>"),
                Tuple.Create("<COMPARAM-REF ID-REF=\"CP.TesterPresentTime\"/>", "<COMPARAM-REF ID-REF=\"CP.TesterPresentTime\"/><COMPARAM-REF ID-REF=\"CP.TesterPresentHandling\"/>"),
                Tuple.Create("<DIAG-SERVICE ID=\"DS.ClearDTC\"", "<DIAG-SERVICE ID=\"DS.ClearPowertrain\" SEMANTIC=\"FAULTCLEAR\"><SHORT-NAME>ClearPowertrainDTCs</SHORT-NAME>"
                    + "<REQUEST-REF ID-REF=\"RQ.ClearDiagnosticInformation\"/></DIAG-SERVICE><DIAG-SERVICE ID=\"DS.ClearDTC\""),
            };
            // Only .odx files from the Database folder next to the test assembly are copied.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database"), "*.odx"))
            {
                // Aggregate threads the file text through the patches in array order, so a later
                // search also sees earlier replacements.
                File.WriteAllText(Path.Combine(target, Path.GetFileName(file)), patches.Aggregate(File.ReadAllText(file), (text, p) => text.Replace(p.Item1, p.Item2)));
            }

            // Returns every file in the target folder, not only the ones written in this run.
            return Directory.GetFiles(target);
        });

        /// <summary>
        /// xUnit creates one instance per test, so the vehicle is selected anew for each test, and
        /// each test starts disconnected.
        /// </summary>
        public DiagComTests()
            : base(Database.Value)
        {
            // Both links are selected because several tests contrast LL_Engine with LL_Body.
            SelectVehicle("Sedan", "LL_Engine", "LL_Body");
            Engine = Automation.ActiveLogicalLinks.Item("LL_Engine");
        }

        /// <summary>
        /// Fetched once in the constructor; the engine tests all go through this active logical
        /// link.
        /// </summary>
        private IPmECUDiagnostics2ActiveLogicalLink Engine { get; }

        /// <summary>
        /// Evaluated on each access, so each use looks up the ReadDTCs configured fault read
        /// service again.
        /// </summary>
        private IPmECUDiagnostics2ConfiguredFaultreadService FaultMemory => Engine.ConfiguredFaultreadServices.Item("ReadDTCs");

        [Fact]
        public void AServiceIsSentWithItsRequestValuesAndItsResponseDecoded()
        {
            var service = Engine.Services.Item("DiagnosticSessionControl");
            // Request values are set before Connect and are kept into the later execution.
            service.RequestParameters.Item("SessionType").Value = 3;
            Automation.Connect();

            var responses = service.Execute();
            // Sends the raw bytes 10 02 instead of building the request from the parameters; the
            // RequestPDU check below shows that the service's own request stays 10 03.
            var custom = service.ExecuteUsingCustomPDU(new[] { 0x10, 0x02 }).Item(0);
            var snapshot = Engine.Services.Item("ReadDTCSnapshot");
            // 0x10000 is sent as three bytes and comes back as parameter EngineDTC[0], whose DTC
            // information reads P0100 at byte position 6.
            snapshot.RequestParameters.Item("DTC").Value = 0x10000;
            var dtc = snapshot.Execute().Item(0).ResponseParameters.Item("EngineDTC[0]");

            Assert.Equal(new[] { 0x10, 3 }, service.RequestPDU);
            Assert.Equal(ECUDiagnosticsRequestStatus.Succeeded, responses.RequestState);
            Assert.Equal("LL_Engine/DiagnosticSessionControl", responses.LogicalLinkName + "/" + responses.ServiceName);
            var response = responses.Item(0);
            Assert.Equal(ECUDiagnosticsResponseType.Positive, response.ResponseType);
            Assert.Equal(new[] { 0x10, 3 }, response.RequestPDU);
            // The positive response starts with 0x50, which is the request SID 0x10 plus 0x40,
            // just as 0x19 gives 0x59 and 0x3E gives 0x7E elsewhere in these tests; the session
            // type follows it.
            Assert.Equal(new[] { 0x50, 3 }, response.ResponsePDU);
            var sessionType = response.ResponseParameters.Item("SessionType");
            // A value set as int 3 reads back as ulong 3UL, and byte position 1 is the byte after
            // the SID.
            Assert.Equal(new object[] { 3UL, 1, "DATA", string.Empty }, new[] { sessionType.Value, sessionType.BytePosition, sessionType.Semantic, sessionType.ErrorInformation.ErrorText });
            Assert.Equal(0x10UL, response.RequestParameters.Item("SID_RQ").Value);
            Assert.Equal(new[] { 0x50, 2 }, custom.ResponsePDU);
            Assert.Equal(new object[] { "P0100", "Mass air flow circuit", 6 }, new object[] { dtc.AdditionalDTCInformation.DisplayTroubleCode, dtc.AdditionalDTCInformation.Text, dtc.BytePosition });
        }

        [Fact]
        public void RequestsAreCheckedByTheParametersTheLinkAndTheEcu()
        {
            var service = Engine.Services.Item("DiagnosticSessionControl");
            var sessionType = service.RequestParameters.Item("SessionType");

            // 4 lies outside the range the database allows, so the setter throws; with the limits
            // check switched off, ConnectionChecksArePerLinkAndGlobal sends 9 instead.
            Assert.Throws<ArgumentOutOfRangeException>(() => sessionType.Value = 4);
            // SID_RQ is the fixed first request byte, and setting it throws ArgumentException
            // rather than the range exception.
            Assert.Throws<ArgumentException>(() => service.RequestParameters.Item("SID_RQ").Value = 0x11);
            // Neither refused set changed the request, which still holds the default session type
            // 1.
            Assert.Equal(new[] { 0x10, 1 }, service.RequestPDU);
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_LOGICAL_LINK_NOT_ONLINE, Assert.Throws<COMException>(() => service.Execute()).Message);
            Automation.Connect();
            // "zz" is no hex byte, so the PDU string is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => service.ExecuteUsingCustomPDU("10 zz"));
            // A custom PDU skips the parameter checks, so 10 09 reaches the ECU, which answers
            // with the negative response 7F 10 31.
            var outOfOdxRange = service.ExecuteUsingCustomPDU(new[] { 0x10, 0x09 }).Item(0);
            // A service the engine does not know still goes out as a custom PDU and gets 7F 22 11
            // back.
            var unknown = service.ExecuteUsingCustomPDU(new[] { 0x22, 0xF1, 0x90 }).Item(0);

            Assert.Equal(ECUDiagnosticsResponseType.Negative, outOfOdxRange.ResponseType);
            Assert.Equal(new[] { 0x7F, 0x10, 0x31 }, outOfOdxRange.ResponsePDU);
            Assert.Equal(new[] { 0x7F, 0x22, 0x11 }, unknown.ResponsePDU);
        }

        [Fact]
        public void AJobRunsWithItsInputParameters()
        {
            var job = Engine.SingleECUJobs.Item("ReadIdentification");
            // 256 is refused by the input parameter's range before the job runs, so 7 is the value
            // that is sent.
            Assert.Throws<ArgumentOutOfRangeException>(() => job.InputParameters.Item("Repetitions").Value = 256);
            job.InputParameters.Item("Repetitions").Value = 7;
            Automation.Connect();

            var responses = job.Execute();

            // One run gives exactly one response, named after the job.
            Assert.Equal(new object[] { ECUDiagnosticsRequestStatus.Succeeded, "ReadIdentification", 1 }, new object[] { responses.RequestState, responses.JobName, responses.Count });
            Assert.Equal(ECUDiagnosticsResponseType.Positive, responses.Item(0).ResponseType);
            // The job hands its input back as output, and both read as ulong 7.
            Assert.Equal(7UL, responses.Item(0).OutputParameters.Item("Repetitions").Value);
            Assert.Equal(7UL, responses.Item(0).InputParameters.Item("Repetitions").Value);
        }

        [Fact]
        public void DiagComsAreGroupedByTheirFunctionalClasses()
        {
            var classes = Engine.FunctionalClasses;

            // The enumeration order is not asserted, so the names are sorted before comparing.
            Assert.Equal(new[] { "FaultMemory", "Identification", "Session" }, Names<IPmECUDiagnostics2FunctionalClass>(classes.GetEnumerator(), c => c.ShortName).OrderBy(n => n));
            var identification = classes.Item("Identification");
            Assert.Equal("Identification data", identification.LongName);
            Assert.Equal(new[] { "WriteVIN" }, Names<IPmECUDiagnostics2Service>(identification.Services.GetEnumerator(), s => s.ShortName));
            Assert.Equal(new[] { "ReadIdentification" }, Names<IPmECUDiagnostics2Job>(identification.SingleECUJobs.GetEnumerator(), j => j.ShortName));
            Assert.Equal(0, identification.ControlPrimitives.Count);
            Assert.Equal(4, classes.Item("FaultMemory").Services.Count);
            Assert.Equal("Session", Engine.Services.Item("DiagnosticSessionControl").FunctionalClasses.Item(0).ShortName);
            // The body link has no functional classes at all.
            Assert.Equal(0, Automation.ActiveLogicalLinks.Item("LL_Body").FunctionalClasses.Count);
        }

        [Fact]
        public void StartCommunicationPlugsALinkThatStartsUnplugged()
        {
            var body = Automation.ActiveLogicalLinks.Item("LL_Body");
            var startComm = body.ControlPrimitives.Item("StartCommunication");
            var service = body.Services.Item("ReadEcuIdentification");
            // StartUnplugged sits on the internal platform object, not on the automation
            // interface; it is set before Connect so that the body link comes up unplugged.
            Platform.ActiveLogicalLinks.Item("LL_Body").ConnectionCheckSettingsInternal.StartUnplugged = true;
            // The control primitive needs a connection, so it throws before Connect.
            Assert.Throws<COMException>(() => startComm.Execute());
            Automation.Connect();

            // The order matters: the service is sent once while unplugged and once after
            // StartCommunication.
            var unplugged = service.Execute();
            var started = startComm.Execute();
            var plugged = service.Execute();

            Assert.Equal(ECUDiagnosticsRequestStatus.Failed, unplugged.RequestState);
            Assert.Equal(ECUDiagnosticsResponseType.Error, unplugged.Item(0).ResponseType);
            Assert.Contains("the logical link is unplugged", unplugged.Item(0).ErrorInformation.ErrorText);
            Assert.Equal(new object[] { ECUDiagnosticsRequestStatus.Succeeded, "StartCommunication" }, new object[] { started.RequestState, started.ControlPrimitiveName });
            Assert.Equal(new[] { "Positive" }, Names<IPmECUDiagnostics2ControlPrimitiveResponse>(started.GetEnumerator(), r => r.ResponseType.ToString()));
            // Once plugged, ReadEcuIdentification answers 5A 80.
            Assert.Equal(new[] { 0x5A, 0x80 }, plugged.Item(0).ResponsePDU);
            Assert.Equal("StartCommunication", Platform.ActiveLogicalLinks.Item("LL_Body").StartComm.ShortName);
            // The engine link has no StartCommunication primitive, so StartComm is null.
            Assert.Null(Platform.ActiveLogicalLinks.Item("LL_Engine").StartComm);
        }

        [Fact]
        public void TheFaultMemoryIsRead()
        {
            Automation.Connect();

            var responses = FaultMemory.ReadDTCs();

            Assert.Equal(new object[] { ECUDiagnosticsRequestStatus.Succeeded, "ReadDTCs", "LL_Engine" }, new object[] { responses.RequestState, responses.FaultreadServiceUniqueName, responses.LogicalLinkName });
            var response = responses.Item(0);
            Assert.Equal(new[] { 0x19, 2, 0xFF }, response.RequestPDU);
            // Three header bytes, 59 02 FF, are followed by three-byte DTC numbers: 01 00 00 is
            // 65536, 02 00 00 is 131072, and C1 00 00 is 193 × 65536 = 12648448, which the
            // database maps to P0100, P0200 and U0100.
            Assert.Equal(new[] { 0x59, 2, 0xFF, 1, 0, 0, 2, 0, 0, 0xC1, 0, 0 }, response.ResponsePDU);
            Assert.Equal(
                new[] { "P0100 65536 MassAirFlow: Mass air flow circuit (2)", "P0200 131072 InjectorCircuit: Injector circuit (3)", "U0100 12648448 LostCommunication: Lost communication with the gateway (1)" },
                Names<IPmECUDiagnostics2DTC>(response.DTCs.GetEnumerator(), d => $"{d.DisplayTroubleCode} {d.DTCNumber} {d.ShortName}: {d.Text} ({d.Level})"));
        }

        [Fact]
        public void EnvironmentDataIsReadForOneDtcAndForAll()
        {
            Automation.Connect();
            // ReadDTCs runs first so that the DTC object for P0100 can be passed on.
            var massAirFlow = FaultMemory.ReadDTCs().Item(0).DTCs.Item(0);

            var one = FaultMemory.ReadEnvironmentData(massAirFlow);
            var all = FaultMemory.ReadDTCsWithEnvironmentData();

            Assert.Equal("ReadDTCSnapshot", one.EnvreadServiceUniqueName);
            // 19 04, then the DTC 0x010000 as the three bytes 01 00 00, then FF.
            Assert.Equal(new[] { 0x19, 4, 1, 0, 0, 0xFF }, one.Item(0).RequestPDU);
            var dtc = one.Item(0).DTCs.Item(0);
            Assert.Equal("P0100", dtc.DisplayTroubleCode);
            Assert.Equal(
                new[] { "CoolantTemperature=-5", "EngineSpeed=2450", "OperatingHours=1234" },
                Names<IPmECUDiagnostics2ResponseParameter>(dtc.Parameters.GetEnumerator(), p => p.ShortName + "=" + p.Value).OrderBy(n => n));
            // ReadDTCsWithEnvironmentData gives one response per stored DTC, in the order the
            // fault memory reports them.
            Assert.Equal(new[] { "P0100", "P0200", "U0100" }, Names<IPmECUDiagnostics2EnvreadResponse>(all.GetEnumerator(), r => r.DTCs.Item(0).DisplayTroubleCode));
            // The snapshot of P0200 carries a single parameter.
            Assert.Equal(1, all.Item(1).DTCs.Item(0).Parameters.Count);
            // 0x999 is not one of the stored DTCs, so the call throws.
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_DTC_CANNOT_BE_SET, Assert.Throws<ArgumentException>(() => FaultMemory.ReadEnvironmentData(0x999)).Message);
        }

        [Fact]
        public void OneDtcAndAllDtcsAreCleared()
        {
            // Copied once, so that the calls before and after Connect use the same object.
            var faultMemory = FaultMemory;
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_LOGICAL_LINK_NOT_ONLINE, Assert.Throws<COMException>(() => faultMemory.ClearAllDTCs()).Message);
            Automation.Connect();

            // ClearDTC sends 14 followed by 0x020000 as the three bytes 02 00 00; the read after
            // it shows P0200 gone and the other two kept.
            var single = faultMemory.ClearDTC(0x20000);
            var remaining = faultMemory.ReadDTCs().Item(0).DTCs;
            var all = faultMemory.ClearAllDTCs();

            Assert.Equal(new object[] { "ClearDTC", new[] { 0x14, 2, 0, 0 } }, new object[] { single.FaultclearSingleServiceUniqueName, single.Item(0).RequestPDU });
            Assert.Equal(new[] { "P0100", "U0100" }, Names<IPmECUDiagnostics2DTC>(remaining.GetEnumerator(), d => d.DisplayTroubleCode));
            Assert.Equal(new object[] { "ClearAllDTCs", ECUDiagnosticsResponseType.Positive }, new object[] { all.FaultclearAllServiceUniqueName, all.Item(0).ResponseType });
            Assert.Equal(0, faultMemory.ReadDTCs().Item(0).DTCs.Count);
            Assert.Throws<ArgumentException>(() => faultMemory.ClearDTC(0x999));
            var body = Automation.ActiveLogicalLinks.Item("LL_Body").ConfiguredFaultreadServices.Item(0);
            // The body link cannot create a single clear service: the call ends in a
            // NullReferenceException, and the failure naming FAULTCLEAR_SINGLE and LL_Body is
            // logged.
            Assert.Throws<NullReferenceException>(() => body.ClearDTC(0x9000));
            Assert.Contains("Create Service For Dtc Handling Failed: FAULTCLEAR_SINGLE, LL_Body", NewMessages());
        }

        [Fact]
        public void TheSelectedClearServiceIsTheOneSent()
        {
            // By default the engine uses ReadDTCs, with ReadDTCSnapshot and ClearAllDTCs selected.
            var configuration = Engine.FaultreadServiceConfiguration.FaultreadServices;
            var clearAlls = configuration.Item("ReadDTCs").FaultclearAllServices;
            Assert.Equal("ReadDTCs", configuration.DefaultItem.ShortName);
            Assert.Equal("ReadDTCSnapshot", configuration.Item("ReadDTCs").EnvreadServices.GetSelectedEnvread().ShortName);
            Assert.Equal("ClearAllDTCs", clearAlls.GetSelectedFaultclearAll().ShortName);

            // The selection is made before Connect and decides which clear-all service
            // FaultMemory.ClearAllDTCs sends.
            clearAlls.Item("ClearPowertrainDTCs").Select();
            Automation.Connect();
            var cleared = FaultMemory.ClearAllDTCs();

            // The patch leaves exactly two clear-all services; after the selection, only
            // ClearPowertrainDTCs, the second in enumeration order, is selected.
            Assert.Equal(new[] { false, true }, Names<IPmECUDiagnostics2FaultclearAll>(clearAlls.GetEnumerator(), c => c.ShortName).Select(n => clearAlls.Item(n).IsSelected));
            Assert.Equal("ClearPowertrainDTCs", cleared.FaultclearAllServiceUniqueName);
            // ClearPowertrainDTCs refers to the request RQ.ClearDiagnosticInformation, whose PDU
            // here is 14 FF 00.
            Assert.Equal(new[] { 0x14, 0xFF, 0 }, cleared.Item(0).RequestPDU);
        }

        [Fact]
        public void TheProtocolParameterSetIsExecutedAndItsValuesBecomeActive()
        {
            var set = Engine.ProtocolParameterSet;
            // Setting a value in the set is allowed while disconnected, but executing the set
            // through Update is not.
            set.ProtocolParameters.Item("CP_P2Max").Value = 60000;
            Assert.Throws<COMException>(() => set.Update());
            Automation.Connect();

            var response = set.Update();

            Assert.Equal(new object[] { ECUDiagnosticsRequestStatus.Succeeded, ECUDiagnosticsResponseType.Positive }, new object[] { response.RequestState, response.ResponseType });
            // One Update makes 60000 visible in three places: the response, the set's active
            // values and the engine's comparam configuration.
            Assert.Equal(60000UL, response.ResponseParameters.Item("CP_P2Max").Value);
            Assert.Equal(60000UL, set.ActiveValues.Item("CP_P2Max").Value);
            Assert.Equal(60000UL, Engine.ComParamsConfiguration.ComParams.Item("CP_P2Max").ActiveValue);
        }

        [Fact]
        public void ConfiguredComparamsAreActivatedWhileDisconnected()
        {
            var configuration = Engine.ComParamsConfiguration;
            var p2Max = configuration.ComParams.Item("CP_P2Max");
            // While disconnected, P2Max reports its ODX value 50000 and class TIMING but no active
            // value.
            Assert.Equal(new object[] { 50000UL, "TIMING", null }, new[] { p2Max.ODXValue, p2Max.Class, p2Max.ActiveValue });
            Assert.Throws<ArgumentException>(() => p2Max.ConfiguredValue = -1);

            // A configured value takes effect only with UseConfiguredValuesEnabled and an Update
            // while disconnected; Connect then activates 70000.
            p2Max.ConfiguredValue = 70000;
            configuration.UseConfiguredValuesEnabled = true;
            configuration.Update();
            Automation.Connect();

            Assert.Equal(70000UL, p2Max.ActiveValue);
            // Update while connected throws with the device-disconnected resource text.
            Assert.Equal(CommonResources.IDS_EXCEPT_METHOD_NOT_AVAILABLE_DEVICE_DISCONNECTED, Assert.Throws<COMException>(() => configuration.Update()).Message);
            Automation.Disconnect();
            // The reset runs after Disconnect and copies the ODX values back into the configured
            // values.
            configuration.ComParams.ResetConfiguredValuesToODXValues();
            Assert.Equal(50000UL, p2Max.ConfiguredValue);
            // Confirms that no warning is pending yet, so the next Contains proves the Update
            // below raised it.
            Assert.DoesNotContain("Warning Comparam Configuration P2max Tptime", NewMessages());
            // A tester present time of 40000, set while P2Max is back at 50000, makes Update log
            // the P2max/Tptime warning.
            configuration.ComParams.Item("CP_TesterPresentTime").ConfiguredValue = 40000;
            configuration.Update();
            Assert.Contains("Warning Comparam Configuration P2max Tptime", NewMessages());
            // The casts to the concrete classes reach UpdateValues, which is called with the body
            // link's comparams configuration; afterwards the engine configuration reports an ODX
            // baud rate of 10400.
            var body = (PmECUDiagnostics2ActiveLogicalLink)Automation.ActiveLogicalLinks.Item("LL_Body");
            ((PmECUDiagnostics2ComParamsConfiguration)configuration).UpdateValues(body.ComparamsConfiguration);
            Assert.Equal(10400UL, configuration.ComParams.Item("CP_Baudrate").ODXValue);
        }

        [Fact]
        public void ConnectionChecksArePerLinkAndGlobal()
        {
            // Per-link settings on the engine, global settings for all active links, and the
            // diagnostics settings are all changed while disconnected.
            var check = Engine.ConnectionCheckSettings;
            var global = Automation.ActiveLogicalLinks.ConnectionCheckSettings;
            var settings = Automation.DiagnosticsSettings;

            check.CyclicConnectionStateCheckEnabled = false;
            check.ExecuteTesterPresentEnabled = false;
            global.ExecuteStartCommEnabled = false;
            // Switching the limits check off lets SessionType take 9, which is outside the range
            // the database allows.
            settings.DiagComParameterLimitsCheck = false;

            // Serialized reloads the stored data, so these checks show the writes were persisted
            // and not only held in memory.
            var stored = Serialized("LL_Engine");
            // The engine's own ExecuteStartComm stays true even though the global flag is off.
            Assert.Equal(new[] { false, true, false }, new[] { stored.CyclicConnectionCheck, stored.ExecuteStartComm, stored.ExecuteTesterPresent });
            Assert.False(settings.ExecuteStartCommDuringConnectionCheck);
            // The global flag is mirrored into the diagnostics settings and into the device's
            // global connection check data.
            Assert.False(Device.GlobalConnectionCheckData.ExecuteStartComm);
            var service = Engine.Services.Item("DiagnosticSessionControl");
            service.RequestParameters.Item("SessionType").Value = 9;
            Automation.Connect();
            // Sent unchecked, 9 reaches the ECU and gets the same 7F 10 31 as the custom PDU 10
            // 09.
            Assert.Equal(new[] { 0x7F, 0x10, 0x31 }, service.Execute().Item(0).ResponsePDU);
            // Connection check settings cannot be changed while connected.
            Assert.Throws<COMException>(() => check.ExecuteStartCommEnabled = false);
            Automation.Disconnect();
            // Reset after Disconnect brings the stored cyclic check back to on.
            check.Reset();
            Assert.True(Serialized("LL_Engine").CyclicConnectionCheck);
        }

        [Fact]
        public void TheTesterPresentIsConfigured()
        {
            var testerPresent = Engine.ConnectionCheckSettings.TesterPresentConfiguration;
            // The defaults come from the database: semantic TESTERPRESENT and request 3E 00.
            Assert.Equal(new object[] { "TESTERPRESENT", new[] { 0x3E, 0 } }, new[] { testerPresent.Semantic, testerPresent.RequestPDU });

            // Each setter is written through to the device, as the serialized data below shows.
            testerPresent.TesterPresentBehavior = ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptSpecifiedResponsePDU;
            testerPresent.RequestPDU = new[] { 0x3E, 0x80 };
            // The response PDU is given as a hex string and stored as the bytes 7E 80.
            testerPresent.ResponsePDU = "7E 80";
            testerPresent.Semantic = "IDENTIFICATION";

            var stored = Serialized("LL_Engine").TesterPresentData;
            Assert.Equal(ServiceConnectionCheckHandling.SendPDUAcceptSpecifiedResponsePDU, stored.Handling);
            Assert.Equal(new object[] { new byte[] { 0x3E, 0x80 }, new byte[] { 0x7E, 0x80 }, "IDENTIFICATION" }, new object[] { stored.RequestPdu, stored.ResponsePdu, stored.Semantic });
            // FAULTREAD is offered among the semantics, while setting FLASH throws.
            Assert.Contains("FAULTREAD", testerPresent.AvailableSemantics);
            Assert.Throws<ArgumentException>(() => testerPresent.Semantic = "FLASH");
        }

        [Fact]
        public void SecurityAccessIsConfiguredWhileDisconnected()
        {
            var security = Engine.SecurityAccessSettings;
            Assert.Equal(SecurityAccess.NoExecution, Serialized("LL_Engine").SecurityAccessExecutionBehavior);

            // The automation enum and the interface enum are cast into each other; the round trip
            // below shows their values match.
            security.ExecutionBehavior = (ECUDiagnosticsSecurityAccessExecutionBehavior)SecurityAccess.ExecuteIfVariableDescriptionExsits;

            Assert.Equal(SecurityAccess.ExecuteIfVariableDescriptionExsits, (SecurityAccess)security.ExecutionBehavior);
            Assert.Equal(SecurityAccess.ExecuteIfVariableDescriptionExsits, Serialized("LL_Engine").SecurityAccessExecutionBehavior);
            Automation.Connect();
            // Reset is refused while connected; after Disconnect it works and restores
            // NoExecution.
            Assert.Throws<COMException>(() => security.Reset());
            Automation.Disconnect();
            security.Reset();
            Assert.Equal(SecurityAccess.NoExecution, (SecurityAccess)security.ExecutionBehavior);
        }

        [Fact]
        public void TheEcuVariantIsIdentified()
        {
            // Variant identification runs on the logical link selection, before any Connect.
            var links = Automation.LogicalLinkSelection.LogicalLinks;
            var identification = links.Item("LL_Engine").VariantIdentification;

            // Identifying yields Engine_B, which then also appears in the selection as a link of
            // type IDENTIFIEDVARIANT.
            Assert.Equal("Engine_B", identification.IdentifyVariant().ShortName);
            Assert.Equal("Engine_B", identification.IdentifiedVariant.ShortName);
            Assert.Equal(ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT, links.Item("Engine_B").Type);
            // The body link offers no variant identification.
            Assert.Null(links.Item("LL_Body").VariantIdentification);
            Automation.Connect();
            // Once connected, IdentifyVariant throws.
            Assert.Throws<COMException>(() => identification.IdentifyVariant());
        }

        /// <summary>Gets the connection check the device keeps for a link.</summary>
        private IConnectionCheckData Serialized(string link)
        {
            // Single throws unless exactly one device link has that short name.
            var options = Device.LogicalLinks.Single(l => l.ShortName == link).ConnectionCheckOptions;
            // Reloads the options from the stored values, so the returned data shows what was
            // persisted rather than changes held only in memory.
            options.ResetToSerializedValues();
            return options.ConnectionCheckData;
        }
    }
}
