/*
 * Each test class creates its own diagnostics platform through the host over the ODX files in the
 * build's Database folder, or over no files at all. PlatformTest keeps the platform, its device
 * and its automation view. It also counts the messages recorded when it was created, so
 * NewMessages returns only those raised during the test, and disposing the test disposes the
 * platform through the host. Parallel execution is switched off for the whole assembly. The test
 * classes cover the start jobs, the rules that refuse configuration or connection, and a device
 * without a database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.Types.Wizard;
using torneTec.Common.VariableFramework.RasterService.Provider.Diagnose;
using torneTec.Common.VariableFramework.RasterService.Provider.OnChange;
using torneTec.ControlDesk.VariablesManagement.Interfaces;
using torneTec.MessageHandlerWrapper;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.KLine;
using torneTec.Stubs;
using Xunit;

// The tests run one after the other: Mono's loader crashes now and then when test classes load the same assembly
// references for the first time on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// A platform the stand-in host created over the example database, as the example does; each test drives it as an
    /// automation client, the host or the device would.
    /// </summary>
    [Collection("Platform")]
    public abstract class PlatformTest : IDisposable
    {
        /// <summary>
        /// This counter is incremented in both constructors, so each platform created in this
        /// process gets its own name: ECU_Diagnostics_1, ECU_Diagnostics_2 and so on.
        /// </summary>
        private static int count;

        /// <summary>
        /// When withDatabase is false the device gets no ODX files at all, and moreFiles is ignored
        /// as well.
        /// </summary>
        protected PlatformTest(bool withDatabase = true, params string[] moreFiles)
        {
            string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
            // The prefix increment runs before the name is built, so the first platform is named
            // ECU_Diagnostics_1, not ECU_Diagnostics_0.
            Platform = Host.CreatePlatform<DiagPlatform2>("ECU_Diagnostics_" + ++count, withDatabase ? Directory.GetFiles(database, "*.odx").Concat(moreFiles).ToArray() : new string[0]);
            Device = Host.DeviceOf(Platform);
            Automation = Platform;
            // This snapshot of the recorded messages is where NewMessages starts reading.
            Messages = RecordingMessageHandlerWrapper.Recorded.Count;
        }

        /// <summary>Creates the platform over a database of the given ODX files.</summary>
        protected PlatformTest(string[] odxFiles)
        {
            // Uses exactly the given files, without the Database folder.
            Platform = Host.CreatePlatform<DiagPlatform2>("ECU_Diagnostics_" + ++count, odxFiles);
            Device = Host.DeviceOf(Platform);
            Automation = Platform;
            Messages = RecordingMessageHandlerWrapper.Recorded.Count;
        }

        protected DiagPlatform2 Platform { get; }

        protected DiagnosticsDevice Device { get; }

        protected IPmECUDiagnostics2Platform Automation { get; }

        /// <summary>Gets the device's view of the platform: the callbacks the device makes.</summary>
        protected IDiagExtensionEvents Callbacks => Platform;

        private int Messages { get; }

        /// <summary>
        /// Runs after each test. Some tests have already disposed the platform themselves before
        /// this runs.
        /// </summary>
        public void Dispose() => Host.Dispose(Platform);

        /// <summary>Selects a vehicle and its logical links by automation.</summary>
        protected void SelectVehicle(string vehicle, params string[] links)
        {
            // Selecting the vehicle comes first, because the link selection read next depends on
            // the vehicle that is selected.
            Automation.VehicleSelection.Vehicles.Item(vehicle).Select();
            var selection = Automation.LogicalLinkSelection;
            foreach (string link in links)
            {
                selection.LogicalLinks.Item(link).Select();
            }

            // Select only marks each link; Update applies the selection, and only afterwards do
            // the links appear in ActiveLogicalLinks.
            selection.Update();
        }

        /// <summary>Gets the texts of the messages shown or logged since the test began.</summary>
        protected string[] NewMessages()
        {
            lock (RecordingMessageHandlerWrapper.Recorded)
            {
                // Skips every message recorded before this test's platform was created.
                return RecordingMessageHandlerWrapper.Recorded.Skip(Messages).Select(m => m.GetMessageText()).ToArray();
            }
        }

        /// <summary>
        /// Walks a non-generic enumerator and casts each item to T, so an item of another type
        /// throws InvalidCastException.
        /// </summary>
        protected static List<string> Names<T>(IEnumerator items, Func<T, string> name)
        {
            var names = new List<string>();
            while (items.MoveNext())
            {
                names.Add(name((T)items.Current));
            }

            return names;
        }
    }

    /// <summary>One test per job that must run from the start.</summary>
    public class PlatformStartTests : PlatformTest
    {
        /// <summary>
        /// Configures the device directly, as its own interface allows, and checks that the
        /// automation objects show the same database, vehicles and links.
        /// </summary>
        [Fact]
        public void TheObjectGraphMirrorsTheConfiguredDevice()
        {
            Device.GetVehicleInformations(out _, out IVehicleInformationDatas vehicles);
            Device.SetSelectedVehicle(new SelectedVehicleData { Selected = true, SelectedVehicle = vehicles.Single(v => v.ShortName == "Sedan") });
            Device.GetLogicalLinksDataBaseInfo(out _, out _, out ILogicalLinkDatas links);
            for (int i = 0; i < links.Count; i++)
            {
                // Only LL_Engine and LL_Body are marked as selected; every other link is cleared.
                links[i].IsSelected = links[i].ShortName == "LL_Engine" || links[i].ShortName == "LL_Body";
            }

            Device.SetLogicalLinksDataBaseInfo(0, 0, links);
            // The selection is applied through the device's ExecuteCommand rather than through
            // automation; the three flags start as false and are passed by reference.
            object commit = 12325, backup = false, variableDescription = false, services = false;
            Device.ExecuteCommand(39900, ref commit, ref backup, ref variableDescription, ref services);

            var database = Automation.ActiveDiagnosticsDatabase;
            Assert.Equal(Device.OdxDatabaseName, database.Name);
            // The count checks the database files that the device loaded from the Database folder.
            Assert.Equal(5, database.DatabaseFiles.Count);
            Assert.Equal(new[] { "Sedan", "Van" }, Names<IPmECUDiagnostics2Vehicle>(database.VehicleSelection.Vehicles.GetEnumerator(), v => v.ShortName));
            Assert.Equal("Sedan", database.VehicleSelection.SelectedVehicle.ShortName);
            // Both sides are sorted, because only the set of active link names is checked, not
            // their order.
            Assert.Equal(Device.LogicalLinks.Select(l => l.ShortName).OrderBy(n => n), Names<IPmECUDiagnostics2ActiveLogicalLink>(Automation.ActiveLogicalLinks.GetEnumerator(), l => l.ShortName).OrderBy(n => n));
            var engine = Automation.ActiveLogicalLinks.Item("LL_Engine");
            Assert.Equal(ECUDiagnosticsProtocol.UDSonCAN, engine.Protocol);
            Assert.Equal(ECUDiagnosticsPhysicalConnection.CAN, engine.PhysicalConnection);
            Assert.Equal(ECUDiagnosticsPhysicalConnection.K_Line, Automation.ActiveLogicalLinks.Item("LL_Body").PhysicalConnection);
        }

        [Fact]
        public void DisposeUnadvisesTheDeviceEvents()
        {
            // While the platform lives, it holds one sink on each of the device's two event
            // interfaces; disposing the platform removes both.
            Assert.Equal(new[] { 1, 1 }, Sinks());

            Host.Dispose(Platform);

            Assert.Equal(new[] { 0, 0 }, Sinks());
        }

        /// <summary>
        /// Walks through connecting, starting measurement and online calibration, and stopping them
        /// again, and checks the states and the permitted actions at each step.
        /// </summary>
        [Fact]
        public void ConnectionMeasurementAndCalibrationByAutomation()
        {
            SelectVehicle("Sedan", "LL_Engine");
            Assert.Equal(ConnectionState.Disconnected, Automation.ConnectionState);
            // The platform can be assigned only while it is disconnected; connecting clears
            // IsAssignable.
            Assert.True(Automation.IsAssignable);
            Assert.True(Automation.CanStartMeasurement());
            Assert.False(Automation.CanStopMeasurement());

            Automation.Connect();
            Assert.Equal(ConnectionState.CS_Online, Automation.ConnectionState);
            Assert.Equal(PlugState.Plugged, Automation.PlugState);
            Assert.False(Automation.IsAssignable);

            Automation.StartMeasurement();
            Automation.StartOnlineCalibration();
            Assert.Equal(MeasurementState.MS_STARTED, Automation.MeasurementState);
            Assert.Equal(PlatformCalibrationState.PCS_STARTED, Automation.CalibrationState);
            Assert.True(Automation.CanStopMeasurement() && Automation.CanStopOnlineCalibration());
            Assert.False(Automation.CanStartMeasurement() || Automation.CanStartOnlineCalibration());

            // Calibration is stopped before measurement, the reverse of the order in which they
            // were started.
            Automation.StopOnlineCalibration();
            Automation.StopMeasurement();
            Assert.Equal(MeasurementState.MeasurementStateOffline, Automation.MeasurementState);
            Assert.Equal(PlatformCalibrationState.PlatformCalibrationStateOffline, Automation.CalibrationState);
            Automation.Disconnect();
            Assert.Equal(ConnectionState.Disconnected, Automation.ConnectionState);
            // Name and UniqueName both give the name the host created the platform with.
            Assert.Equal(Platform.Name, Automation.Name);
            Assert.Equal(Platform.Name, Automation.UniqueName);
            Assert.NotNull(Automation.InheritanceSettings);
        }

        /// <summary>
        /// Records the platform events of one run, in order, to show how starting and disconnecting
        /// chain the steps between them.
        /// </summary>
        [Fact]
        public void PlatformEventsAndTheLinksConnectionInfo()
        {
            SelectVehicle("Sedan", "LL_Engine", "LL_Body");
            var events = new List<string>();
            Platform.PlatformPlugged += (s, e) => events.Add("Plugged");
            Platform.PlatformConnected += (s, e) => events.Add("Connected");
            Platform.PlatformDisconnected += (s, e) => events.Add("Disconnected");
            Platform.PlatformMeasurementStarting += (s, e) => events.Add("MeasurementStarting");
            Platform.PlatformMeasurementStarted += (s, e) => events.Add("MeasurementStarted");
            Platform.PlatformMeasurementStopped += (s, e) => events.Add("MeasurementStopped");
            Platform.PlatformOnlineCalibrationStarted += (s, e) => events.Add("OnlineCalibrationStarted");
            Platform.PlatformOnlineCalibrationStopped += (s, e) => events.Add("OnlineCalibrationStopped");
            Platform.PlatformMeasurementDataLossDetected += (s, e) => events.Add("DataLossDetected " + e.Timestamp);
            // LL_Body runs on K-Line, and the hardware flag of its interface selection follows the
            // measurement.
            var body = (IKLinePlatform)Automation.LogicalLinkSelection.LogicalLinks.Item("LL_Body").InterfaceSelection;
            Assert.False(body.IsPlatformConnectedToHardware);

            // Starting measurement on a disconnected platform connects it first, so Plugged and
            // Connected come before MeasurementStarting.
            Automation.StartMeasurement();
            Assert.True(body.IsPlatformConnectedToHardware);
            Automation.StartOnlineCalibration();
            // A buffer overflow reported at 12.5 reaches the handlers as a data-loss event with
            // that timestamp.
            Platform.OnPlatformMeasurementBufferOverflowDetected(12.5);
            // Disconnecting during calibration first stops calibration and then measurement, and
            // only then raises Disconnected.
            Automation.Disconnect();

            Assert.False(body.IsPlatformConnectedToHardware);
            Assert.Equal(
                new[]
                {
                    "Plugged", "Connected", "MeasurementStarting", "MeasurementStarted", "OnlineCalibrationStarted", "DataLossDetected 12.5",
                    "OnlineCalibrationStopped", "MeasurementStopped", "Disconnected",
                },
                events);
        }

        [Fact]
        public void SignalsReachTheDeviceAndTheHostGetsRasterProviders()
        {
            // The device receives the signal as "raster/name", here 100ms/LL_Engine.ReadRpm.Rpm.
            Host.Services.AddSignal(new Signal(Platform, "100ms", "LL_Engine.ReadRpm.Rpm"), false);

            Assert.Equal(new[] { "100ms/LL_Engine.ReadRpm.Rpm" }, Device.MeasuredSignals);
            var container = new Container("Database");
            // The host gets two providers, diagnostic first and on-change second, and both are
            // bound to the container passed in.
            var providers = Host.RasterProvidersOf(Platform, container).ToList();
            Assert.Same(container, Assert.IsType<DiagnosticRasterProvider>(providers[0]).Container);
            Assert.Same(container, Assert.IsType<OnChangeRasterProvider>(providers[1]).Container);
        }

        [Fact]
        public void GeneralSettingsByAutomation()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var settings = Automation.GeneralSettings;

            settings.AutomaticReconnectBehavior = AutomaticReconnectBehavior.UserActivity;
            settings.DisplayStatusInformation = true;
            settings.ResumeOnlineCalibrationBehavior = OnlineCalibrationBehavior.StartUnplugged;

            Assert.Equal(AutomaticReconnectBehavior.UserActivity, settings.AutomaticReconnectBehavior);
            Assert.True(settings.DisplayStatusInformation);
            Assert.Equal(OnlineCalibrationBehavior.StartUnplugged, settings.ResumeOnlineCalibrationBehavior);
            // StartUnplugged is supported here; the test further down shows that it is not once
            // the option is switched off.
            Assert.True(settings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior.StartUnplugged));
            Automation.Connect();
            // Disabling the platform while it is connected disconnects it and prevents measurement
            // from being started.
            settings.EnablePlatform = false;
            Assert.Equal(ConnectionState.Disconnected, Automation.ConnectionState);
            Assert.False(Automation.CanStartMeasurement());
        }

        /// <summary>
        /// Calls the navigator callbacks the device makes and checks their effect on the objects,
        /// the selection and the messages.
        /// </summary>
        [Fact]
        public void NavigatorCallbacksWorkOnTheObjects()
        {
            SelectVehicle("Sedan", "LL_Engine");

            // Selecting the database selects the platform itself in the host's selection.
            Callbacks.OnSelectDatabase(Device.OdxDatabaseName);
            Assert.Same(Platform, Host.Services.SelectedObjects.Single());
            // Selecting a link selects an object whose text is the link's name.
            Callbacks.OnSelectLL(Device.OdxDatabaseName, "LL_Engine");
            Assert.Equal("LL_Engine", Host.Services.SelectedObjects.Single().ToString());
            string database = Device.OdxDatabaseName;
            Automation.DiagnosticsDatabases.Add("Second");
            Callbacks.OnActivateDatabase("Second");
            Assert.Equal("Second", Device.OdxDatabaseName);
            // The original database is activated again before the second one is removed.
            Callbacks.OnActivateDatabase(database);
            Callbacks.OnRemoveDatabase("Second");
            Assert.False(Automation.DiagnosticsDatabases.Contains("Second"));
            // Removing a database raises a warning that names it.
            Assert.Contains("Warn Remove Odx Database: Second", NewMessages());
            var changed = new List<string>();
            Platform.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // A property change fired by the device reaches the platform's PropertyChanged with
            // the same property name.
            Callbacks.FirePropertyChanged("DiagnosticsSettings");
            Callbacks.OnCheckBinaryDatabase(out uint binaryCreated, out uint regenerate);
            // With a configured device the flash menu command does not raise "Device Not
            // Configured", unlike on the device without a database.
            Callbacks.OnStartFlashSessionMenuCommand();
            Device.IsMainWindowVisible = false;
            Device.IsMainWindowVisible = true;

            Assert.Equal(new[] { "DiagnosticsSettings" }, changed);
            Assert.Equal(0u, binaryCreated + regenerate);
            Assert.DoesNotContain("Device Not Configured", NewMessages());
        }

        [Fact]
        public void ConfigureDatabaseShowsTheWizardAndReconnects()
        {
            var shown = new List<string>();
            // OnConfigureDatabase blocks while the wizard is open, and the WinForms timer keeps
            // ticking in the dialog's message loop. The timer closes the first visible wizard and
            // stops itself, so exactly one title is recorded.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                var wizard = Application.OpenForms.OfType<WizardDialog>().FirstOrDefault(w => w.Visible);
                if (wizard != null)
                {
                    timer.Stop();
                    shown.Add(wizard.Text);
                    wizard.Close();
                }
            };
            timer.Start();

            Callbacks.OnConfigureDatabase(Device.OdxDatabaseName);

            Assert.Single(shown);
            // Once the wizard is closed, the platform is connected again.
            Assert.Equal(ConnectionState.CS_Online, Automation.ConnectionState);
        }

        [Fact]
        public void DeviceEventsReachTheActiveLinks()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var engine = Platform.ActiveLogicalLinks.Item("LL_Engine");
            var states = new List<bool>();
            // The link reports true on connect and false on disconnect.
            engine.OnConnectionStateChange += connected => states.Add(connected);
            var service = Automation.ActiveLogicalLinks.Item("LL_Engine").Services.Item(0);

            Automation.Connect();
            Automation.Disconnect();
            Device.DisplayRadix = DisplayModeFlags.Hex;

            Assert.Equal(new[] { true, false }, states);
            // The same service object is returned after connecting, disconnecting and changing the
            // display radix, so these steps keep the service objects instead of creating new ones.
            Assert.Same(service, Automation.ActiveLogicalLinks.Item("LL_Engine").Services.Item(0));
            Assert.NotEmpty(service.ShortName);
        }

        [Fact]
        public void AccessIsCheckedForAutomationButNotForInnerCalls()
        {
            // The body link object is fetched while LL_Body is active under Sedan.
            SelectVehicle("Sedan", "LL_Body");
            var body = Automation.ActiveLogicalLinks.Item("LL_Body");

            // Selecting Van with only LL_Gateway makes the fetched LL_Body object inactive.
            SelectVehicle("Van", "LL_Gateway");

            // Automation access to an inactive object fails with a COMException carrying this
            // error code.
            var error = Assert.ThrowsAny<System.Runtime.InteropServices.COMException>(() => body.ShortName);
            Assert.Equal(unchecked((int)0x80010108), error.ErrorCode);
            // Inside an inner-call scope the access check is skipped, so the same property can be
            // read.
            using (new ObjectAccess.DiagDeviceExtensionInnerCall())
            {
                Assert.Equal("LL_Body", body.ShortName);
            }

            Automation.StartMeasurement();
            // A running measurement refuses changes to the settings and rules out device
            // configuration.
            Assert.Equal("The measurement is running.", Assert.ThrowsAny<Exception>(() => Automation.GeneralSettings.DisplayStatusInformation = true).Message);
            Assert.False(Platform.DeviceConfigurationPossible);
        }

        /// <summary>
        /// Counts the connections on the device's connection points for the two event interfaces.
        /// Next returns 0 as long as it fetched an item, so the loop ends at the first call that
        /// fetches none.
        /// </summary>
        private int[] Sinks() => new[] { typeof(IDiagExtensionEvents), typeof(IDtcInstrumentEvents) }.Select(events =>
        {
            Guid guid = events.GUID;
            ((IConnectionPointContainer)Device).FindConnectionPoint(ref guid, out IConnectionPoint point);
            point.EnumConnections(out IEnumConnections connections);
            int sinks = 0;
            while (connections.Next(1, new CONNECTDATA[1], IntPtr.Zero) == 0)
            {
                sinks++;
            }

            return sinks;
        }).ToArray();

        /// <summary>
        /// Acts as its own origin and raster. The raster name is reachable only through IRaster, so
        /// it stays apart from DisplayName.
        /// </summary>
        private sealed class Signal : ISignal, ISignalOrigin, IRaster
        {
            private readonly string raster;

            public Signal(BasePlatform platform, string raster, string name)
            {
                Platform = platform;
                this.raster = raster;
                DisplayName = name;
            }

            public ISignalOrigin Origin => this;

            public IRaster Raster => this;

            public string DisplayName { get; }

            public BasePlatform Platform { get; }

            string IRaster.Name => raster;
        }

        /// <summary>
        /// A container that has nothing but a name, which is enough for the providers to be bound
        /// to it.
        /// </summary>
        private sealed class Container : IVariableDescriptionContainer
        {
            public Container(string name) => Name = name;

            public string Name { get; }
        }
    }

    /// <summary>The rules and error paths the start jobs rest on.</summary>
    public class PlatformRuleTests : PlatformTest
    {
        /// <summary>
        /// Checks that a connection or a running measurement refuses vehicle selection, setting
        /// changes and the configuration wizard, and that the selection survives.
        /// </summary>
        [Fact]
        public void WhileConnectedOrMeasuringTheConfigurationIsRefused()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var settings = Automation.GeneralSettings;
            var vehicle = Automation.VehicleSelection.Vehicles.Item("Van");
            Automation.Connect();
            // While connected, vehicle selection is refused with a COMException.
            Assert.ThrowsAny<System.Runtime.InteropServices.COMException>(() => vehicle.Select());
            Automation.StartMeasurement();

            // During measurement the configure callback opens no wizard and records a "Calibration
            // Started" message instead.
            Callbacks.OnConfigureDatabase(Device.OdxDatabaseName);
            Assert.Equal("The measurement is running.", Assert.ThrowsAny<Exception>(() => settings.AutomaticReconnectBehavior = AutomaticReconnectBehavior.UserActivity).Message);
            Assert.Equal("The measurement is running.", Assert.ThrowsAny<Exception>(() => vehicle.Select()).Message);

            // While measuring, even reading the vehicle selection is refused.
            Assert.Equal("The measurement is running.", Assert.ThrowsAny<Exception>(() => Automation.VehicleSelection).Message);
            Assert.Contains("Calibration Started", NewMessages());
            Assert.Empty(Application.OpenForms.OfType<WizardDialog>());
            Automation.StopMeasurement();
            // After measurement stops, the selection is readable again and still holds Sedan.
            Assert.Equal("Sedan", Automation.VehicleSelection.SelectedVehicle.ShortName);
        }

        [Fact]
        public void ADisabledPlatformDoesNotConnect()
        {
            // Once the platform is disabled, Connect and StartMeasurement both throw, and the
            // state stays Disconnected.
            Automation.GeneralSettings.EnablePlatform = false;

            Assert.Throws<InvalidOperationException>(() => Automation.Connect());
            Assert.Throws<InvalidOperationException>(() => Automation.StartMeasurement());
            Assert.Equal(ConnectionState.Disconnected, Automation.ConnectionState);
        }

        [Fact]
        public void TheHostCanLockTheConfigurationForAutomation()
        {
            const string Flag = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";
            var settings = Automation.GeneralSettings;
            // The host's flag is an array: the first item allows or refuses configuration, and the
            // second is the message of the refusal.
            AppDomain.CurrentDomain.SetData(Flag, new object[] { false, "The experiment is locked." });
            try
            {
                var error = Assert.Throws<InvalidOperationException>(() => settings.AutomaticReconnectBehavior = AutomaticReconnectBehavior.UserActivity);
                Assert.Equal("The experiment is locked.", error.Message);
                // The refused setter leaves the default value OnOpen in place.
                Assert.Equal(AutomaticReconnectBehavior.OnOpen, settings.AutomaticReconnectBehavior);
            }
            finally
            {
                // The flag is cleared in the finally block so that later platforms are not locked.
                AppDomain.CurrentDomain.SetData(Flag, null);
            }
        }

        [Fact]
        public void StartUnpluggedIsRefusedWhenTheOptionIsOff()
        {
            var options = new torneTec.Common.ECUDiagnostics.Base.UCDAccess.CmnDSConfigurationAdapter();
            var settings = Automation.GeneralSettings;
            // Switching the option off on this adapter is seen by the platform's settings: support
            // is denied and the setter throws ArgumentException.
            options.EnableStartUnplugged = 0;
            try
            {
                Assert.False(settings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior.StartUnplugged));
                Assert.Throws<ArgumentException>(() => settings.StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.StartUnplugged);
            }
            finally
            {
                // The option is set back on so that later tests see it enabled again.
                options.EnableStartUnplugged = 1;
            }
        }

        [Fact]
        public void TheObjectsOfADisposedPlatformRefuseAutomation()
        {
            // The settings object is fetched before the dispose, so the call below reaches an
            // object of a platform that no longer exists.
            var settings = Automation.GeneralSettings;

            Host.Dispose(Platform);

            // The error code is the same as the one for the inactive link in the access test.
            Assert.Equal(unchecked((int)0x80010108), Assert.ThrowsAny<System.Runtime.InteropServices.COMException>(() => settings.DisplayStatusInformation).ErrorCode);
        }
    }

    /// <summary>A platform over a device that has no database yet.</summary>
    public class EmptyPlatformTests : PlatformTest
    {
        /// <summary>
        /// With no ODX files the device has no database.
        /// </summary>
        public EmptyPlatformTests()
            : base(withDatabase: false)
        {
        }

        [Fact]
        public void TheFlashDialogIsRefusedWhileTheDeviceHasNoDatabase()
        {
            // Without a database the flash dialog is not opened; only the "Device Not Configured"
            // message is raised.
            Callbacks.OnStartFlashSessionMenuCommand();

            Assert.Equal(new[] { "Device Not Configured" }, NewMessages());
        }
    }
}
