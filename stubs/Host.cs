// Stand-in for the measurement host: creates a platform over its diagnostics device with the host's services registered,
// as the host does when an experiment gets a platform, and disposes it. Services that would show UI record what was asked.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration;
using torneTec.Common.Help;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DiagnosticsManagement;
using torneTec.Common.MeasurementConfiguration;
using torneTec.Common.PlatformServices;
using torneTec.Common.ServiceProvider;
using torneTec.Common.BasicVarDesc;
using torneTec.Common.WindowServices;
using torneTec.ControlDesk.VariablesManagement.Interfaces;
using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionConverter;
using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionFormat;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.Common.Inheritance;
using torneTec.Common.VariableFramework.RasterService.Interfaces.Provider;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Stubs
{
    /// <summary>The host: creates platforms over their diagnostics device, e.g. <c>Host.CreatePlatform&lt;DiagPlatform2&gt;("ECU_Diagnostics")</c>.</summary>
    public static class Host
    {
        private static readonly List<DeviceExtensionBase> Platforms = new List<DeviceExtensionBase>();

        /// <summary>The diagnostics device's properties with their defaults, which the host gives a new platform.</summary>
        private static readonly Dictionary<string, object> DeviceProperties = new Dictionary<string, object> { ["DiagComParameterLimitsCheck"] = 1 };

        static Host()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveWpf;
            ServiceProvider.Register(Services);
        }

        /// <summary>Gets the host's services, registered with the service provider.</summary>
        public static HostServices Services { get; } = new HostServices();

        /// <summary>Gets or sets the experiment folder; a platform's device keeps its databases in the folder of its name below it.</summary>
        public static string ExperimentFolder { get; set; } = Path.Combine(Path.GetTempPath(), "torneTec.Host", Process.GetCurrentProcess().Id.ToString());

        /// <summary>
        /// Creates a platform of type <typeparamref name="T"/> named <paramref name="name"/> over a new diagnostics device. With
        /// <paramref name="databaseFiles"/> the device has them as its active database (named after their folder), as an
        /// experiment brings its configured device along.
        /// </summary>
        public static T CreatePlatform<T>(string name, params string[] databaseFiles) where T : DeviceExtensionBase, new()
        {
            var device = new DiagnosticsDevice(name, Path.Combine(ExperimentFolder, name));
            if (databaseFiles.Length > 0)
            {
                string database = Path.GetFileName(Path.GetDirectoryName(Path.GetFullPath(databaseFiles[0])));
                var files = new FileDatas();
                files.AddRange(databaseFiles.Select(f => (IFileData)new FileData
                {
                    Path = Path.GetFullPath(f), Date = File.GetLastWriteTime(f), State = ModifyFileFlag.modfileflagAdd,
                }));
                device.AddDatabase(database);
                device.OdxDatabaseName = database;
                device.GenerateDBFolder(name, database, files, out _);
                object commit = 12325, onlyBackup = false, variableDescription = true, parametrizedServices = true;
                device.ExecuteCommand(39900, ref commit, ref onlyBackup, ref variableDescription, ref parametrizedServices);
            }

            var platform = DeviceExtensionBase.Create<T>(device, new ServiceProvider(), name);
            foreach (var property in DeviceProperties)
            {
                platform.SetDevicePropertyValue(property.Key, property.Value);
            }

            lock (Platforms)
            {
                Platforms.Add(platform);
            }

            return platform;
        }

        /// <summary>Gets the diagnostics device of a platform the host created.</summary>
        public static DiagnosticsDevice DeviceOf(DeviceExtensionBase platform) => (DiagnosticsDevice)platform.Device;

        /// <summary>Gets the raster providers a platform offers for the variables of a variable description, as the host asks for measuring.</summary>
        public static IEnumerable<IRasterProvider> RasterProvidersOf(InheritanceDeviceExtensionBase platform, IVariableDescriptionContainer container) =>
            platform.RasterProviders(Services.Legacy(container));

        /// <summary>Disposes a platform and deletes its device's folder, as removing it from the experiment does.</summary>
        public static void Dispose(DeviceExtensionBase platform)
        {
            lock (Platforms)
            {
                Platforms.Remove(platform);
            }

            platform.Dispose();
            string folder = Path.Combine(ExperimentFolder, platform.Name);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Answers for the WPF runtime where it cannot be loaded (Mono has none) with its stand-in torneTec.Stubs.Wpf,
        /// so that the flash dialog's classes load. Where WPF is there, this is never asked.
        /// </summary>
        private static Assembly ResolveWpf(object sender, ResolveEventArgs args)
        {
            string assembly = new AssemblyName(args.Name).Name;
            return assembly == "PresentationFramework" || assembly == "PresentationCore" ? Assembly.Load("torneTec.Stubs.Wpf") : null;
        }

        internal static DeviceExtensionBase[] All()
        {
            lock (Platforms)
            {
                return Platforms.ToArray();
            }
        }
    }

    /// <summary>
    /// The host's services in one object: main window, help desk, property grid, diagnostics management automation,
    /// measurement configuration, variables management and the project navigator.
    /// </summary>
    public sealed class HostServices : IComponentServices, IOwnerWindowProvider, IHelpDesk, IXGrid2, IDiagnosticsManagementComponent,
        IDiagnosticsManagementEvents, IMeasurementConfigurationEvents, IVariablesManagement, IVarDescWrapperConverter, IDSProjectManager,
        IDSProject5, IPlatformNameProvider
    {
        /// <summary>Navigator item types the extension looks for.</summary>
        private const int DatabaseItem = 3, DeviceItem = 6;

        public event SignalAddedEventHandler SignalAdded;

        /// <summary>Gets or sets the handle of the host's main window that owns dialogs (none by default).</summary>
        public IntPtr MainWindow { get; set; }

        public IntPtr ApplicationWindow => MainWindow;

        /// <summary>Gets the help topics asked for, as "file#topic".</summary>
        public List<string> HelpTopics { get; } = new List<string>();

        /// <summary>Gets or sets the objects the property grid shows.</summary>
        public object[] SelectedObjects { get; set; } = new object[0];

        public object DiagnosticsManagementAutomation => this;

        /// <summary>Gets the diagnostics management events raised to automation clients, as "event flash session [value]".</summary>
        public List<string> AutomationEvents { get; } = new List<string>();

        public IVarDescWrapperConverter VarDescWrapperConverter => this;

        public IntPtr GetDefaultOwnerWindowHandle() => MainWindow;

        public void Open(string helpFile, string topicId) => HelpTopics.Add(helpFile + "#" + topicId);

        public void FireFlashSessionResponseReceived(object platform, object flashSession, object response) => Record("FlashSessionResponseReceived", flashSession);

        public void FireFlashSessionTerminated(object platform, object flashSession) => Record("FlashSessionTerminated", flashSession);

        public void FireFlashSessionProgressInfoReceived(object platform, object flashSession, int progress) => Record("FlashSessionProgressInfoReceived", flashSession, progress);

        /// <summary>Adds a signal to the measurement configuration.</summary>
        public void AddSignal(ISignal signal, bool temporary) => SignalAdded?.Invoke(signal, temporary);

        /// <summary>Gets the legacy form of a variable description, which the converter maps back.</summary>
        public IVDVariableDescription Legacy(IVariableDescriptionContainer container) => new Description(container);

        public IVariableDescription GetModernForLegacy(IVDVariableDescription legacyVariableDescription) =>
            legacyVariableDescription as Description ?? throw new ArgumentException("Not a variable description of this host.", nameof(legacyVariableDescription));

        public object NewItem() => new NavigatorItem();

        public object GetActiveProject() => this;

        /// <summary>Gets the experiment: its items are the platforms the host created, theirs the databases of the platform's device.</summary>
        public object GetActiveExperiment() => new NavigatorItem
        {
            Name = "Experiment",
            Children = () => Host.All().Select(p => new NavigatorItem
            {
                Type = DeviceItem,
                Name = p.Name,
                LinkedItem = p,
                Children = () =>
                {
                    ((IDSDiagDevicePropertyPage)p.Device).GetDatabases(out _, out string[] names);
                    return names.Select(n => new NavigatorItem { Type = DatabaseItem, Name = n });
                },
            }),
        };

        private void Record(string name, object flashSession, int? value = null)
        {
            lock (AutomationEvents)
            {
                string session = (flashSession as IPmECUDiagnostics2FlashSession)?.ShortName ?? Convert.ToString(flashSession);
                AutomationEvents.Add(value.HasValue ? name + " " + session + " " + value : name + " " + session);
            }
        }

        /// <summary>A variable description in both forms.</summary>
        private sealed class Description : IVDVariableDescription, IVariableDescription
        {
            public Description(IVariableDescriptionContainer container) => Container = container;

            public IVariableDescriptionContainer Container { get; }
        }

        /// <summary>An item of the project navigator; finds its children by type and name.</summary>
        private sealed class NavigatorItem : IDSNavigatorItem7
        {
            public int Type { get; set; }

            public string Name { get; set; }

            public object LinkedItem { get; set; }

            public Func<IEnumerable<NavigatorItem>> Children { get; set; } = Enumerable.Empty<NavigatorItem>;

            public NavigatorItems GetItems(IDSNavigatorItem pattern, int searchFlags, int depth)
            {
                var wanted = (IDSNavigatorItem7)pattern;
                return new Found(Children().Where(c => c.Type == wanted.Type && c.Name == wanted.Name).ToArray());
            }
        }

        private sealed class Found : NavigatorItems
        {
            private readonly NavigatorItem[] items;

            public Found(NavigatorItem[] items) => this.items = items;

            public int Count => items.Length;

            public object Item(int index) => items[index];
        }
    }
}
