/*
 * Drives the diagnostics database configuration through the automation objects and checks each
 * effect in three places: on the device, in the database folders below the experiment folder, and
 * in the recorded messages. Each test works on its own copies of the example's ODX files: Odx,
 * Write and Pdx put them into a fresh temporary folder, and NewDatabase adds, activates and fills
 * a database from them. Settings that a test changes are put back in a finally block, and Dispose
 * deletes the temporary folder after the base cleanup. Messages only sees what was recorded after
 * the instance was made, so messages from earlier tests do not count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using torneTec.Common.ECUDiagnostics.Base.DoIP;
using torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.Common.MessageHandler;
using torneTec.MessageHandlerWrapper;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.DoIP.Interfaces;
using torneTec.PlatformObjects.KLine;
using torneTec.Stubs;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// The configuration jobs by automation: databases, their files, templates and binary form, vehicle, logical links, their
    /// interfaces and the variable description. New databases are written by the tests from the example's ODX files.
    /// </summary>
    public class ConfigurationTests : PlatformTest, IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder; the folder
        /// exists only once a helper has written into it.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "torneTec.Tests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The recorded list is static and grows over all tests; its length at construction is
        /// where Messages starts reading.
        /// </summary>
        private readonly int firstMessage = RecordingMessageHandlerWrapper.Recorded.Count;

        /// <summary>
        /// The class names IDisposable again, so the interface call made after each test binds to
        /// this method. It hides the base one and therefore has to call it itself.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            // Tests that never write a file leave no folder, and Directory.Delete throws on a
            // missing one.
            if (Directory.Exists(input))
            {
                Directory.Delete(input, true);
            }
        }

        [Fact]
        public void DatabaseConfigurationsAreListedAddedActivatedRenamedAndRemoved()
        {
            var databases = Automation.DiagnosticsDatabases;
            // The database active before the test, with the example's files and the vehicles Sedan
            // and Van.
            string example = Device.OdxDatabaseName;

            // A new database is listed after the existing ones, on both the automation and the
            // device side, and stays inactive until it is activated.
            var second = databases.Add("Second");
            Assert.Equal(new[] { example, "Second" }, Names<IPmECUDiagnostics2DatabaseConfiguration>(databases.GetEnumerator(), d => d.Name));
            Assert.Equal(new[] { example, "Second" }, Databases());
            Assert.False(second.Active);
            // Activation makes it the device's database; because it has no files, it brings no
            // vehicles.
            second.Activate();
            Assert.Equal("Second", Device.OdxDatabaseName);
            Assert.True(second.Active);
            Assert.False(databases.Item(example).Active);
            Assert.Empty(Vehicles());

            databases.Item(example).Activate();
            // The rename reaches the device through Update, done here on the disconnected
            // platform. Afterwards the device is expected to hold the database only under the new
            // name, with its five ODX files in the ODX_DB folder of the renamed folder.
            Automation.Disconnect();
            var database = Automation.ActiveDiagnosticsDatabase;
            database.Name = "Main";
            database.Update();
            databases.Remove("Second");

            Assert.Equal(new[] { "Main" }, Databases());
            Assert.Equal("Main", Device.OdxDatabaseName);
            Assert.Equal(5, DeviceFiles("Main").Length);
            Assert.True(File.Exists(Path.Combine(DeviceFolder("Main"), "ODX_DB", "Layers.odx")));
            Assert.Equal(new[] { "Sedan", "Van" }, Vehicles());
        }

        [Fact]
        public void ActivationIsRefusedWhileOnlineAndRolledBackOnADeviceError()
        {
            var databases = Automation.DiagnosticsDatabases;
            string example = Device.OdxDatabaseName;
            var second = databases.Add("Second");

            // Both an online calibration and a running measurement block the activation, and the
            // device keeps its database.
            Automation.StartOnlineCalibration();
            Assert.Throws<COMException>(() => second.Activate());
            Automation.StopOnlineCalibration();
            Automation.StartMeasurement();
            Assert.Equal("The measurement is running.", Assert.ThrowsAny<Exception>(() => second.Activate()).Message);
            Automation.StopMeasurement();
            Assert.Equal(example, Device.OdxDatabaseName);

            // another client of the device removes the database: its activation fails, the previous one comes back
            Device.RemoveDatabase("Second");
            // Activating a database the device no longer has fails. The test expects the previous
            // database to be active again, with its vehicles, and a rollback message that names it
            // and gives the device's reason.
            Assert.Throws<COMException>(() => second.Activate());

            Assert.Equal(example, Device.OdxDatabaseName);
            Assert.Equal(example, Automation.ActiveDiagnosticsDatabase.Name);
            Assert.Equal(new[] { "Sedan", "Van" }, Vehicles());
            Assert.Contains("Calibration Started", Messages());
            Assert.Contains("Database Rollback: " + example + ", There is no database 'Second'.", Messages());
        }

        [Fact]
        public void DatabaseNamesAreCheckedAndTheirNumberIsLimited()
        {
            var databases = Automation.DiagnosticsDatabases;

            // Three names are refused: an empty one, one ending in .odx, and one already in use.
            // The active database cannot be removed.
            Assert.Throws<ArgumentException>(() => databases.Add(string.Empty));
            Assert.Throws<ArgumentException>(() => databases.Add("Second.odx"));
            Assert.Throws<ArgumentException>(() => databases.Add(Device.OdxDatabaseName));
            Assert.Throws<InvalidOperationException>(() => databases.Remove(Device.OdxDatabaseName));
            // i runs from 1 to 254, so together with the example database there are 255, the
            // limit: the next Add fails and the count stays 255.
            for (int i = 1; i < 255; i++)
            {
                databases.Add("DB " + i);
            }

            Assert.Throws<InvalidOperationException>(() => databases.Add("One too many"));
            Assert.Equal(255, databases.Count);
            Assert.Equal(255, Databases().Length);
            Assert.Contains("Max Odx Databases", Messages());
        }

        [Fact]
        public void TheActiveDatabaseIsBuiltFromItsFilesAndReloadsVehiclesAndLinks()
        {
            // The files are added but not yet built: the ODX version is undefined and the device
            // has none of them until Update.
            var database = NewDatabase("Second", Odx("Second"));
            Assert.Equal(OdxVersionType.Undefined, database.OdxVersion);
            Assert.Empty(DeviceFiles("Second"));

            database.Update();

            // In ordinal order, as DeviceFiles sorts them.
            string[] files = { "ComparamSpec.odx", "Comparams.odx", "Flash.odx", "Layers.odx", "Vehicles.odx" };
            Assert.Equal(files, DeviceFiles("Second"));
            Assert.Equal(OdxVersionType.V220, database.OdxVersion);
            Assert.Equal(new[] { "Sedan", "Van" }, Vehicles());
            // Each ODX file gives a .bin file, and VIS.txt holds the vehicles. Ordinal order puts
            // VIS.txt before Vehicles.odx.bin, since 'I' (0x49) sorts before 'e' (0x65), so the
            // whole list is sorted rather than VIS.txt being appended last.
            Assert.Equal(files.Select(f => f + ".bin").Concat(new[] { "VIS.txt" }).OrderBy(n => n, StringComparer.Ordinal), Binary("Second"));
            // One vehicle short name per line, in the order the files list them.
            Assert.Equal(new[] { "Sedan", "Van" }, File.ReadAllLines(Path.Combine(DeviceFolder("Second"), "BIN_DB", "VIS.txt")));

            // one file replaced, one removed: the vehicles are read again, the selected vehicle and links are kept
            SelectVehicle("Sedan", "LL_Engine");
            // The copy below the input folder is edited, so the example's own files stay
            // unchanged. Adding a file whose name is already in the database is expected to
            // replace it.
            string vehicles = Path.Combine(input, "Second", "Vehicles.odx");
            File.WriteAllText(vehicles, File.ReadAllText(vehicles).Replace(">Van<", ">Truck<"));
            database.DatabaseFiles.Add(vehicles);
            // Files are removed by their name alone, not by their path.
            database.DatabaseFiles.Remove("Flash.odx");
            database.Update();

            Assert.Equal(files.Where(f => f != "Flash.odx"), DeviceFiles("Second"));
            // After the rebuild the vehicle list shows Truck instead of Van. The selection of
            // Sedan and its one link survives, and the binary folder loses Flash.odx.bin.
            Assert.Equal(new[] { "Sedan", "Truck" }, Vehicles());
            Assert.Equal("Sedan", database.VehicleSelection.SelectedVehicle.ShortName);
            Assert.Equal(new[] { "LL_Engine" }, Device.LogicalLinks.Select(l => l.ShortName));
            Assert.DoesNotContain("Flash.odx.bin", Binary("Second"));
        }

        [Fact]
        public void MixedFileTypesAndOdxVersionsAreRefused()
        {
            string files = Odx("Second");
            var database = NewDatabase("Second", null);
            // One archive whose entries disagree: Layers.odx is ODX 2.2.0 and Classic.odx is
            // 2.0.1. Adding the archive is allowed, but a loose ODX file beside it is not, and
            // building fails on the mixed versions.
            database.DatabaseFiles.Add(Pdx("Mixed.pdx", Path.Combine(files, "Layers.odx"), Write("Classic.odx", "<ODX MODEL-VERSION=\"2.0.1\"/>")));
            Assert.Throws<ArgumentOutOfRangeException>(() => database.DatabaseFiles.Add(Path.Combine(files, "Vehicles.odx")));
            Assert.Throws<COMException>(() => database.Update());

            // The same rule the other way round: once a loose ODX file is in the database, an
            // archive is refused.
            database.DatabaseFiles.RemoveAll();
            database.DatabaseFiles.Add(Path.Combine(files, "Layers.odx"));
            Assert.Throws<ArgumentOutOfRangeException>(() => database.DatabaseFiles.Add(Path.Combine(input, "Mixed.pdx")));
            // An unknown version is accepted as a file but refused by Update, and the message
            // names the version.
            database.DatabaseFiles.Add(Write("Future.odx", "<ODX MODEL-VERSION=\"3.0.0\"/>"));
            Assert.Throws<COMException>(() => database.Update());

            // Neither failed build left files on the device.
            Assert.Empty(DeviceFiles("Second"));
            Assert.Contains("Different Odx Version", Messages());
            Assert.Contains("Wrong Odx Version Found: 3.0.0", Messages());
        }

        [Fact]
        public void TheOdxVersionIsSetOnlyWithoutAutomaticDetection()
        {
            var database = Automation.ActiveDiagnosticsDatabase;
            // With automatic detection on, the version cannot be set; with it off, Undefined is
            // still refused.
            Assert.Throws<COMException>(() => database.OdxVersion = OdxVersionType.V201);
            database.AutomaticOdxVersionDetectionEnabled = false;
            Assert.Throws<COMException>(() => database.OdxVersion = OdxVersionType.Undefined);
            database.OdxVersion = OdxVersionType.V201;
            database.Update();
            // ODX 2.0.1 is built without optimisation, so the device's optimise flag is 0.
            Assert.Equal((OdxVersionType.V201, 0), DeviceVersion());

            // detected again from the files: ODX 2.2.0, optimised
            database.AutomaticOdxVersionDetectionEnabled = true;
            database.Update();
            Assert.Equal((OdxVersionType.V220, 1), DeviceVersion());
            Assert.Contains("VIS.txt", Binary(database.Name));
            Assert.Contains("Change Odx Version", Messages());
        }

        [Fact]
        public void ATemplateReplacesTheDatabaseFilesUntilItIsDeselected()
        {
            // The template folders are global settings. The test keeps their values and puts them
            // back in finally, so later tests see the originals.
            var settings = new CmnDSConfigurationAdapter();
            string builtIn = settings.ODXTemplatePath, custom = settings.CustomODXTemplatePath;
            // Odx writes input/BuiltIn/Full. Its parent, input/BuiltIn, becomes the built-in
            // template folder, and its subfolder Full is expected to appear as the only built-in
            // template.
            settings.ODXTemplatePath = Path.GetDirectoryName(Odx(Path.Combine("BuiltIn", "Full")));
            string template = Odx(Path.Combine("Custom", "Classic"), "2.0.1");
            settings.CustomODXTemplatePath = Path.GetDirectoryName(template);
            try
            {
                var database = Automation.ActiveDiagnosticsDatabase;
                var selection = database.TemplateSelection;
                Assert.Equal(new[] { "Full" }, Names<IPmECUDiagnostics2DatabaseTemplate>(selection.BuiltInTemplates.GetEnumerator(), t => t.Name));
                var classic = selection.CustomTemplates.Item("Classic");
                Assert.Equal("2.0.1", classic.OdxVersion);
                // The active database still has the example's files, so selecting a template is
                // refused until they are removed.
                Assert.Throws<COMException>(() => classic.Select());

                database.DatabaseFiles.RemoveAll();
                var selected = classic.Select();
                // While a template is selected, its files cannot be removed one by one.
                Assert.Throws<COMException>(() => database.DatabaseFiles.Remove("Layers.odx"));
                database.Update();

                Assert.Equal(("Classic", ECUDiagnosticsDatabaseTemplateTypes.Custom), (selected.Name, selected.Type));
                Assert.True(classic.IsSelected);
                Assert.Equal(OdxVersionType.V201, database.OdxVersion);
                Device.GetOdxDatabaseInfoForDatabaseName(Platform.Name, database.Name, out object files);
                // Every file path the device holds lies under the custom template folder, and the
                // device stores the template by name.
                Assert.All((IEnumerable<IFileData>)files, f => Assert.StartsWith(template, f.Path));
                var stored = new OdxTemplate();
                Device.GetOdxTemplate(database.Name, stored);
                Assert.Equal("Classic", stored.Name);

                // Deselecting clears the selection and leaves the database with no files.
                selection.SelectedTemplate.Deselect();
                Assert.Null(selection.SelectedTemplate);
                Assert.Equal(0, database.DatabaseFiles.Count);
            }
            finally
            {
                settings.ODXTemplatePath = builtIn;
                settings.CustomODXTemplatePath = custom;
            }
        }

        [Fact]
        public void AnOdx201DatabaseIsOptimisedOnRequest()
        {
            var database = NewDatabase("Classic", Odx("Classic", "2.0.1"));
            database.Update();
            Assert.Equal(OdxVersionType.V201, database.OdxVersion);
            // Without OptimizeDatabaseEnabled, an ODX 2.0.1 database gets no binary files.
            Assert.Empty(Binary("Classic"));

            database.OptimizeDatabaseEnabled = true;
            database.Update();
            // Five .bin files and VIS.txt.
            Assert.Equal(6, Binary("Classic").Length);
            Device.GetTransformatorVersion("Classic", out string version);
            // The device records which transformator built the binary database.
            Assert.Equal(DiagDeviceExtension2Resources.TRANSFORMATOR_2_0_1_VERSION, version);

            database.OptimizeDatabaseEnabled = false;
            database.Update();
            // Turning optimisation off again empties the binary folder.
            Assert.Empty(Binary("Classic"));
        }

        [Fact]
        public void ABinaryDatabaseOfAnOldTransformatorIsReloadedFromItsTemplateAndTransformedAgain()
        {
            var settings = new CmnDSConfigurationAdapter();
            string builtIn = settings.ODXTemplatePath;
            // Revision label 1.0 goes into every ODX file of the built-in template Full.
            string template = Odx(Path.Combine("BuiltIn", "Full"), revision: "1.0");
            Directory.CreateDirectory(Path.Combine(template, "BIN_DB"));
            settings.ODXTemplatePath = Path.GetDirectoryName(template);
            try
            {
                var database = NewDatabase("Second", null);
                // Select the template, build, then build again with optimisation, so the device
                // has a binary database with its VIS.txt.
                database.TemplateSelection.BuiltInTemplates.Item("Full").Select();
                database.Update();
                database.OptimizeDatabaseEnabled = true;
                database.Update();
                Assert.Equal(new[] { "Sedan", "Van" }, File.ReadAllLines(Path.Combine(DeviceFolder("Second"), "BIN_DB", "VIS.txt")));

                // a new minor version of the template, and the device's binary database is of an older transformator
                Odx(Path.Combine("BuiltIn", "Full"), revision: "1.1");
                // The template's Vehicles.odx changes Van to Truck, so VIS.txt shows whether the
                // database was read from the template again.
                File.WriteAllText(Path.Combine(template, "Vehicles.odx"), File.ReadAllText(Path.Combine(template, "Vehicles.odx")).Replace(">Van<", ">Truck<"));
                // Marks the device's binary database as built by transformator 1.0.
                Device.SetTransformatorVersion("Second", "1.0");

                // the device asks when it loads the database; the transformation runs in its dialog
                Callbacks.OnCheckBinaryDatabase(out uint created, out uint regenerate);

                // Both flags come back as 1: the binary database was created and had to be
                // regenerated. The new VIS.txt, the current transformator version and the reload
                // message for Full at revision 1.1 show the template was reloaded first.
                Assert.Equal((1u, 1u), (created, regenerate));
                Assert.Equal(new[] { "Sedan", "Truck" }, File.ReadAllLines(Path.Combine(DeviceFolder("Second"), "BIN_DB", "VIS.txt")));
                Device.GetTransformatorVersion("Second", out string version);
                Assert.Equal(DiagDeviceExtension2Resources.TRANSFORMATOR_2_2_0_VERSION, version);
                Assert.Contains("Odx Templated Reloaded: Full, 1.1", Messages());
            }
            finally
            {
                settings.ODXTemplatePath = builtIn;
            }
        }

        [Fact]
        public void TheSelectedVehicleBringsItsLogicalLinks()
        {
            var vehicles = Automation.VehicleSelection;
            Assert.Equal(new[] { "Sedan", "Van" }, Vehicles());

            // Select returns the vehicle, whose link selection lists only that vehicle's links.
            var van = vehicles.Vehicles.Item("Van").Select();

            Assert.Equal("Van", vehicles.SelectedVehicle.ShortName);
            Assert.True(vehicles.Vehicles.Item("Van").IsSelected);
            Assert.False(vehicles.Vehicles.Item("Sedan").IsSelected);
            // The selection also reaches the device.
            Device.GetSelectedVehicle(out ISelectedVehicleData selected);
            Assert.Equal("Van", selected.SelectedVehicle.ShortName);
            var links = Names<IPmECUDiagnostics2LogicalLink>(van.LogicalLinkSelection.LogicalLinks.GetEnumerator(), l => l.ShortName);
            Assert.Contains("LL_Gateway", links);
            Assert.DoesNotContain("LL_Body", links);
        }

        [Fact]
        public void LogicalLinksAreSelectedAndConfiguredForTheDevice()
        {
            Automation.VehicleSelection.Vehicles.Item("Sedan").Select();
            var selection = Automation.LogicalLinkSelection;
            var links = selection.LogicalLinks;
            // Each link's protocol and physical connection as read from the database: CAN, K-Line
            // and Ethernet.
            Assert.Equal(
                new[]
                {
                    (ECUDiagnosticsProtocol.UDSonCAN, ECUDiagnosticsPhysicalConnection.CAN), (ECUDiagnosticsProtocol.KWP2000S, ECUDiagnosticsPhysicalConnection.K_Line),
                    (ECUDiagnosticsProtocol.ECUDiagnosticsProtocol_IPv4_UDS, ECUDiagnosticsPhysicalConnection.Ethernet),
                },
                new[] { "LL_Engine", "LL_Body", "LL_Gateway" }.Select(n => (links.Item(n).Protocol, links.Item(n).PhysicalConnection)));

            links.Item("LL_Engine").Select();
            links.Item("LL_Body").Select();
            // The protocol is overridden before Update. The device gets it as its protocol type,
            // whose values the test expects to match those of ECUDiagnosticsProtocol.
            links.Item("LL_Engine").Protocol = ECUDiagnosticsProtocol.KWP2KOnCAN;
            selection.Update();
            // Sorted, since the order in which the device keeps its links is not what the test
            // checks.
            Assert.Equal(new[] { "LL_Body", "LL_Engine" }, Device.LogicalLinks.Select(l => l.ShortName).OrderBy(n => n));
            Assert.Equal(ECUDiagnosticsProtocol.KWP2KOnCAN, selection.ActiveLogicalLinks.Item("LL_Engine").Protocol);
            Assert.Equal((ProtocolTypes)ECUDiagnosticsProtocol.KWP2KOnCAN, DeviceLink("LL_Engine").ProtocolType);

            // Deselecting and updating removes the link from the device.
            links.Item("LL_Body").Deselect();
            selection.Update();
            Assert.Equal(new[] { "LL_Engine" }, Device.LogicalLinks.Select(l => l.ShortName));
        }

        [Fact]
        public void AProtocolIsRefusedOnAPhysicalConnectionItCannotUse()
        {
            SelectVehicle("Sedan", "LL_Body");
            var selection = Automation.LogicalLinkSelection;
            var body = selection.LogicalLinks.Item("LL_Body");

            // KWP2000S over CAN is refused, and the error names the link.
            body.PhysicalConnection = ECUDiagnosticsPhysicalConnection.CAN;
            Assert.Contains("LL_Body", Assert.Throws<COMException>(() => selection.Update()).Message);
            // With K-Line restored, Update with LL_Body deselected fails too.
            body.PhysicalConnection = ECUDiagnosticsPhysicalConnection.K_Line;
            body.Deselect();
            Assert.Throws<COMException>(() => selection.Update());

            // Neither failed Update changed the device: it keeps LL_Body on K-Line as its one
            // link.
            Assert.Equal(PhysicalTypes.KLine, DeviceLink("LL_Body").PhysicalConnection);
            Assert.Equal(new[] { "LL_Body" }, Device.LogicalLinks.Select(l => l.ShortName));
        }

        [Fact]
        public void EachLinkHasItsHardwareInterfaceSelection()
        {
            SelectVehicle("Sedan", "LL_Engine", "LL_Body", "LL_Gateway");
            var links = Automation.LogicalLinkSelection.LogicalLinks;
            // The kind of interface selection depends on the link's physical connection: CAN,
            // K-Line or Ethernet (DoIP).
            var can = Assert.IsAssignableFrom<IPmCANInterfaceSelection>(links.Item("LL_Engine").InterfaceSelection);
            var kline = Assert.IsAssignableFrom<IKLinePlatform>(links.Item("LL_Body").InterfaceSelection);
            var doip = Assert.IsAssignableFrom<IDoIpInterfaceInformations>(links.Item("LL_Gateway").InterfaceSelection);

            can.AutomaticAssignment = false;
            // A fixed K-Line channel, index 2 of interface KL with serial 4711, instead of
            // automatic assignment.
            var channel = new KLineChannelIdentity { ChannelIndex = 2, InterfaceName = "KL", VendorName = "torneTec", InterfaceSerialNumber = "4711" };
            kline.SelectedChannel = new KLineSelectedChannelIdentity { AutomaticAssignment = false, Channel = channel };
            doip.AutomaticAssignment = false;
            // A 48-bit entity id; the VIN has 17 characters.
            doip.EntityId = 0x0A0B0C0D0E0F;
            doip.Vin = "WTT00000000000001";
            Automation.LogicalLinkSelection.Update();

            Assert.False(DeviceLink("LL_Engine").CanInterface.AutomaticSelection);
            // The device stores the channel index as text, "2".
            Assert.Equal(("KL", "2"), (DeviceLink("LL_Body").KLineInterface.Name, DeviceLink("LL_Body").KLineInterface.Channel));
            // The channel list and the DoIP entities are each expected to hold a single entry. The
            // entity answers on loopback with the configured id and VIN.
            Assert.Equal("4711", Assert.Single(kline.AvailableKLineChannels).InterfaceSerialNumber);
            var entity = Assert.IsType<DoIpInterfaceInfo>(Assert.Single(doip.GetAvailableEthernetInterfaces()));
            Assert.Equal((IPAddress.Loopback.ToString(), 0x0A0B0C0D0E0FUL, "WTT00000000000001"), (entity.Ip, entity.EntityId, entity.Vin));
            Assert.False(can.AutomaticAssignment);
        }

        [Fact]
        public void TheVariableDescriptionIsConfiguredAndGenerated()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var selection = Automation.LogicalLinkSelection;
            var configuration = selection.VariableDescriptionConfiguration;

            // Each option reaches the device as an int flag: protocol information 1, DTC variables
            // 1, and base variant 0 because it was left unset.
            configuration.GenerateDTCVariables = true;
            configuration.UseProtocolInformation = true;
            selection.CreateVariableDescriptionForSelectedLogicalLinks = true;
            selection.Update();

            Device.GetVariableDescriptionConfiguration(out int protocol, out int dtcs, out int baseVariant, out _);
            Assert.Equal((1, 1, 0), (protocol, dtcs, baseVariant));
            Device.GetLogicalLinksDataBaseInfo(out _, out int create, out _);
            // The create flag of the selected links is 1.
            Assert.Equal(1, create);
            // A description generated for the file named after the database plus .vd carries the
            // database's name, and the device then reports that one exists.
            Assert.Equal(Device.OdxDatabaseName, Platform.GenerateVariableDescription(Device.OdxDatabaseName + ".vd").Name);
            Device.ExistVariableDescription(out int exists);
            Assert.Equal(1, exists);
        }

        /// <summary>Writes the example's ODX files to a folder below the input, of an ODX version and with a revision label.</summary>
        private string Odx(string folder, string version = "2.2.0", string revision = null)
        {
            // The example files contain MODEL-VERSION="2.2.0">, and this text replaces it so the
            // root carries the chosen version and, when a revision is given, a REVISION-LABEL as
            // its first child. For version 2.0.1 and revision 1.0 the root ends in
            // MODEL-VERSION="2.0.1"><REVISION-LABEL>1.0</REVISION-LABEL>. A null revision adds
            // nothing, since concatenating null yields the left string alone.
            string root = "MODEL-VERSION=\"" + version + "\">" + (revision == null ? null : "<REVISION-LABEL>" + revision + "</REVISION-LABEL>");
            folder = Path.Combine(input, folder);
            Directory.CreateDirectory(folder);
            // The sources are the *.odx files of the Database folder next to the test assembly.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database"), "*.odx"))
            {
                // Files are overwritten, so a second call on the same folder replaces a template's
                // files, as the old-transformator test does for revision 1.1.
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllText(file).Replace("MODEL-VERSION=\"2.2.0\">", root));
            }

            return folder;
        }

        private string Write(string name, string text)
        {
            // Write may be the first helper to use the input folder.
            Directory.CreateDirectory(input);
            File.WriteAllText(Path.Combine(input, name), text);
            return Path.Combine(input, name);
        }

        private string Pdx(string name, params string[] files)
        {
            // Create mode opens a new file and fails if the archive already exists, so each name
            // is used once per test. Entries are named by file name only, without folders.
            using (var archive = ZipFile.Open(Path.Combine(input, name), ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    archive.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }

            return Path.Combine(input, name);
        }

        /// <summary>Adds the database <paramref name="name"/>, activates it and adds the files of <paramref name="folder"/>.</summary>
        private IPmECUDiagnostics2Database NewDatabase(string name, string folder)
        {
            // The database is activated before files are added, so ActiveDiagnosticsDatabase is
            // the new one.
            Automation.DiagnosticsDatabases.Add(name).Activate();
            var database = Automation.ActiveDiagnosticsDatabase;
            // A null folder leaves the database without files, for tests that add their own or
            // select a template.
            if (folder != null)
            {
                database.DatabaseFiles.AddFilesFromDirectory(folder);
            }

            return database;
        }

        private List<string> Vehicles() => Names<IPmECUDiagnostics2Vehicle>(Automation.VehicleSelection.Vehicles.GetEnumerator(), v => v.ShortName);

        private string[] Databases()
        {
            // The device's names, in the order it gives them.
            Device.GetDatabases(out _, out string[] names);
            return names;
        }

        /// <summary>
        /// A database's folder on the device, below the experiment folder and the platform's name.
        /// </summary>
        private string DeviceFolder(string database) => Path.Combine(Host.ExperimentFolder, Platform.Name, database);

        private string[] DeviceFiles(string database)
        {
            Device.GetOdxDatabaseInfoForDatabaseName(Platform.Name, database, out object files);
            // Only file names, sorted ordinally, so tests can compare them with fixed sorted lists
            // whatever order the device keeps.
            return ((IEnumerable<IFileData>)files).Select(f => Path.GetFileName(f.Path)).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Gets the files of the database's binary folder (none without it).</summary>
        private string[] Binary(string database)
        {
            string folder = Path.Combine(DeviceFolder(database), "BIN_DB");
            // An empty array when the folder is missing, so Assert.Empty holds before any
            // optimisation.
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
        }

        private (OdxVersionType, int) DeviceVersion()
        {
            OdxVersion version = default;
            Device.GetOdxVersion(null, ref version);
            // The optimise flag as the device's int, which is 0 or 1 in these tests.
            Device.GetOptimizeDatabase(null, out int optimized);
            return (version, optimized);
        }

        private ILogicalLinkData DeviceLink(string name)
        {
            Device.GetLogicalLinksDataBaseInfo(out _, out _, out ILogicalLinkDatas links);
            // Single throws unless exactly one link has the name.
            return Enumerable.Range(0, links.Count).Select(i => links[i]).Single(l => l.ShortName == name);
        }

        /// <summary>Gets the texts of the messages shown or logged since the test began, and of the messages they carry.</summary>
        private List<string> Messages()
        {
            // Flattens a message and its child messages depth-first, each parent before its
            // children.
            IEnumerable<BaseMessage> Tree(BaseMessage message) => new[] { message }.Concat(message.ChildMessages.SelectMany(Tree));
            // Locks the shared list so it is not read while another thread that takes the same
            // lock adds to it.
            lock (RecordingMessageHandlerWrapper.Recorded)
            {
                // ToList copies inside the lock, so callers search a snapshot.
                return RecordingMessageHandlerWrapper.Recorded.Skip(firstMessage).SelectMany(Tree).Select(m => m.GetMessageText()).ToList();
            }
        }
    }
}
