// Stand-in for the host's services: the service registry, help, window and dialog helpers, the measurement
// configuration and variable framework interfaces, the project navigator and the automation list helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace torneTec.Common.ServiceProviderInterfaces
{
    /// <summary>A service the host offers.</summary>
    public interface ISpService
    {
        object Service { get; }
    }

    /// <summary>Finds the host's services by interface id or type.</summary>
    public interface IServiceProvider
    {
        object GetService(Guid interfaceId);

        T GetService<T>();
    }
}

namespace torneTec.Common.ServiceProvider
{
    using torneTec.Common.ServiceProviderInterfaces;

    /// <summary>The host's service registry; every instance sees the services the host registered.</summary>
    public class ServiceProvider : ServiceProviderInterfaces.IServiceProvider
    {
        private static readonly List<ISpService> Registered = new List<ISpService>();

        public IEnumerable<ISpService> Services
        {
            get
            {
                lock (Registered)
                {
                    return Registered.ToArray();
                }
            }
        }

        /// <summary>Registers a service (done by the host).</summary>
        public static void Register(object service)
        {
            lock (Registered)
            {
                Registered.Add(new SpService(service));
            }
        }

        public object GetService(Guid interfaceId) =>
            Services.Select(s => s.Service).FirstOrDefault(s => s.GetType().GetInterfaces().Any(i => i.GUID == interfaceId));

        public T GetService<T>() => Services.Select(s => s.Service).OfType<T>().FirstOrDefault();

        private sealed class SpService : ISpService
        {
            public SpService(object service) => Service = service;

            public object Service { get; }
        }
    }
}

namespace torneTec.Common.PlatformServices
{
    /// <summary>The host's service that names platforms.</summary>
    public interface IPlatformNameProvider
    {
    }
}

namespace torneTec.Common.Help
{
    /// <summary>The host's help viewer.</summary>
    public interface IHelpDesk
    {
        void Open(string helpFile, string topicId);
    }
}

namespace torneTec.Common.WindowServices
{
    public interface IOwnerWindowProvider
    {
        IntPtr GetDefaultOwnerWindowHandle();
    }
}

namespace torneTec.PlatformManagement.Foundation.Utils
{
    /// <summary>Lets a window handle own a Windows Forms dialog.</summary>
    public class NativeWindowWrapper : IWin32Window
    {
        public NativeWindowWrapper(IntPtr handle) => Handle = handle;

        public IntPtr Handle { get; }
    }
}

namespace torneTec.Common.UtilityForms
{
    public enum ProgressBarState
    {
        Normal,
        Error,
        Paused
    }

    /// <summary>Colours a progress bar by its state: green running, red failed, yellow paused.</summary>
    public static class ModifyProgressBarColor
    {
        public static void SetState(ProgressBar progressBar, ProgressBarState state) =>
            progressBar.ForeColor = state == ProgressBarState.Error ? Color.Red : state == ProgressBarState.Paused ? Color.Goldenrod : Color.ForestGreen;
    }
}

namespace torneTec.Common
{
    /// <summary>The host's file dialog: an open or save dialog created with filter, selection mode and title.</summary>
    public class DSCFileDialogWrapper
    {
        private FileDialog dialog;
        private IWin32Window owner;

        public List<string> SelectedFiles { get; } = new List<string>();

        public void CreateFileDialog(bool openFile, string filter, bool multiSelect, string title, IntPtr parentWindowHandle = default(IntPtr))
        {
            dialog = openFile ? new OpenFileDialog { Multiselect = multiSelect } : (FileDialog)new SaveFileDialog();
            dialog.Filter = filter.TrimEnd('|');
            dialog.Title = title;
            owner = parentWindowHandle == IntPtr.Zero ? null : Control.FromHandle(parentWindowHandle);
        }

        public void SetInitialDirectory(string directory) => dialog.InitialDirectory = directory;

        public DialogResult ShowDialog()
        {
            var result = dialog.ShowDialog(owner);
            SelectedFiles.Clear();
            if (result == DialogResult.OK)
            {
                SelectedFiles.AddRange(dialog.FileNames);
            }

            return result;
        }
    }
}

namespace torneTec.Common.OsUtilities.FileSystem
{
    /// <summary>File system helpers that hold on every system the host runs on.</summary>
    public static class PathUtility
    {
        /// <summary>The characters no file name may contain here or on Windows.</summary>
        public static char[] GetInvalidFileNameChars() => Path.GetInvalidFileNameChars().Union("<>:\"/\\|?*").Union(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();
    }
}

namespace torneTec.Common.Types.Automation
{
    /// <summary>Exposes a .NET enumerator to automation clients.</summary>
    public class GenericEnumeratorWrapper : IEnumerator
    {
        private readonly IEnumerator inner;

        public GenericEnumeratorWrapper(IEnumerator inner) => this.inner = inner;

        public object Current => inner.Current;

        public bool MoveNext() => inner.MoveNext();

        public void Reset() => inner.Reset();
    }

    /// <summary>A list to which the host's grid can add an item.</summary>
    public interface IProvideAdd
    {
        void Add();
    }

    public interface IProvideAddEx
    {
        event EventHandler AddStateChanged;

        bool IsAddPossible { get; }
    }
}

namespace torneTec.Common.MeasurementConfiguration
{
    using torneTec.PlatformManagement.PlatformObjects;

    public delegate void MeasurementEventHandler(object sender, MeasurementEventArgs e);

    public delegate void SignalAddedEventHandler(ISignal sender, bool temporary);

    /// <summary>Tells when measurement data was lost.</summary>
    public class MeasurementEventArgs : EventArgs
    {
        public MeasurementEventArgs(double timestamp) => Timestamp = timestamp;

        public double Timestamp { get; }
    }

    /// <summary>A measurement raster, e.g. a time raster or an event.</summary>
    public interface IRaster
    {
        string Name { get; }
    }

    /// <summary>Where a measured signal comes from.</summary>
    public interface ISignalOrigin
    {
        string DisplayName { get; }

        BasePlatform Platform { get; }
    }

    /// <summary>A signal in the measurement configuration.</summary>
    public interface ISignal
    {
        ISignalOrigin Origin { get; }

        IRaster Raster { get; }
    }

    /// <summary>Changes of the host's measurement configuration.</summary>
    public interface IMeasurementConfigurationEvents
    {
        event SignalAddedEventHandler SignalAdded;
    }
}

namespace torneTec.Common.BasicVarDesc
{
    /// <summary>A variable description in the host's legacy format.</summary>
    public interface IVDVariableDescription
    {
    }
}

namespace torneTec.ControlDesk.VariablesManagement.Interfaces
{
    using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionConverter;

    /// <summary>A variable description in the host's variables management.</summary>
    public interface IVariableDescriptionContainer
    {
        string Name { get; }
    }

    public interface IVariablesManagement
    {
        IVarDescWrapperConverter VarDescWrapperConverter { get; }
    }
}

namespace torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionFormat
{
    /// <summary>A variable description in the current format, within its container.</summary>
    public interface IVariableDescription
    {
        IVariableDescriptionContainer Container { get; }
    }
}

namespace torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionConverter
{
    using torneTec.Common.BasicVarDesc;
    using torneTec.ControlDesk.VariablesManagement.Interfaces.VariableDescription.VariableDescriptionFormat;

    /// <summary>Maps legacy variable descriptions to current ones.</summary>
    public interface IVarDescWrapperConverter
    {
        IVariableDescription GetModernForLegacy(IVDVariableDescription legacyVariableDescription);
    }
}

namespace torneTec.Common.VariableFramework.VariableDescriptionModel
{
    using torneTec.ControlDesk.VariablesManagement.Interfaces;

    /// <summary>A variable description container as the generator makes it.</summary>
    public class VariableDescriptionContainer : IVariableDescriptionContainer
    {
        public VariableDescriptionContainer(string name) => Name = name;

        public string Name { get; }
    }
}

namespace torneTec.Common.VariableFramework.VariableDescriptionModel.Generation
{
    using torneTec.ControlDesk.VariablesManagement.Interfaces;

    /// <summary>The host's variable description generator; keeps the description generated last.</summary>
    public static class VarDeskGenerator
    {
        private static IVariableDescriptionContainer current;

        /// <summary>Generates (and makes current) the variable description of the given name.</summary>
        public static IVariableDescriptionContainer Generate(string name) => current = new VariableDescriptionContainer(name);

        public static IVariableDescriptionContainer GetCurrentVariableDescription() => current;
    }
}

namespace torneTec.Common.VariableFramework.RasterService.Interfaces.Provider
{
    /// <summary>Provides the measurement rasters of a variable description.</summary>
    public interface IRasterProvider
    {
    }
}

namespace torneTec.Common.VariableFramework.RasterService.Provider.Diagnose
{
    using torneTec.Common.VariableFramework.RasterService.Interfaces.Provider;
    using torneTec.ControlDesk.VariablesManagement.Interfaces;

    /// <summary>The rasters of diagnostic services in a variable description.</summary>
    public class DiagnosticRasterProvider : IRasterProvider
    {
        public DiagnosticRasterProvider(IVariableDescriptionContainer container) => Container = container;

        public IVariableDescriptionContainer Container { get; }
    }
}

namespace torneTec.Common.VariableFramework.RasterService.Provider.OnChange
{
    using torneTec.Common.VariableFramework.RasterService.Interfaces.Provider;
    using torneTec.ControlDesk.VariablesManagement.Interfaces;

    /// <summary>The on-change raster of a variable description.</summary>
    public class OnChangeRasterProvider : IRasterProvider
    {
        public OnChangeRasterProvider(IVariableDescriptionContainer container) => Container = container;

        public IVariableDescriptionContainer Container { get; }
    }
}

namespace torneTec.ControlDesk.ReentrancyLib.Sync
{
    /// <summary>The lock that serializes tool automation calls; reentrant for its holder.</summary>
    public static class ReentrancyLock
    {
        private static readonly object ToolAutomation = new object();

        public static IDisposable GetToolautomationLock()
        {
            Monitor.Enter(ToolAutomation);
            return new Releaser();
        }

        private sealed class Releaser : IDisposable
        {
            private int released;

            public void Dispose()
            {
                if (Interlocked.Exchange(ref released, 1) == 0)
                {
                    Monitor.Exit(ToolAutomation);
                }
            }
        }
    }
}

namespace torneTec.ProjectExperimentInternalLib5
{
    /// <summary>The host's project manager.</summary>
    public interface IDSProjectManager
    {
        object NewItem();

        object GetActiveProject();
    }

    public interface IDSProject5
    {
        object GetActiveExperiment();
    }

    /// <summary>An item of the project navigator.</summary>
    public interface IDSNavigatorItem
    {
    }

    public interface IDSNavigatorItem7 : IDSNavigatorItem
    {
        int Type { get; set; }

        string Name { get; set; }

        object LinkedItem { get; set; }

        NavigatorItems GetItems(IDSNavigatorItem pattern, int searchFlags, int depth);
    }

    /// <summary>Navigator items found by a search.</summary>
    public interface NavigatorItems
    {
        int Count { get; }

        object Item(int index);
    }
}
