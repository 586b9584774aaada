// Stand-in for the host's platform framework: the platform base classes a device extension derives from (with
// their connection, measurement and calibration state machine), the platform attributes, events and interfaces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.Common.BasicVarDesc;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using IServiceProvider = torneTec.Common.ServiceProviderInterfaces.IServiceProvider;
using torneTec.Common.VariableFramework.RasterService.Interfaces.Provider;
using torneTec.ControlDesk.VariablesManagement.Interfaces;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    /// <summary>The host's generic device object behind a platform.</summary>
    public interface Device
    {
        int ExecuteCommand(int commandId, ref object parameter1, ref object parameter2, ref object parameter3, ref object parameter4);
    }

    /// <summary>Connection changes of a platform, told to its device (and raised by the device).</summary>
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
    }

    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStopped();
    }

    public interface ICalibrationDeviceEvents
    {
        int OnPlatformOnlineCalibrationStarting();
        int OnPlatformOnlineCalibrationStarted();
        int OnPlatformOnlineCalibrationStopped();
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    /// <summary>Connection events a platform raises for its clients.</summary>
    public interface IConnectionEvents : IConnectionDeviceEvents
    {
    }

    public interface IMeasurementEvents : IMeasurementDeviceEvents
    {
    }

    public interface ICalibrationEvents : ICalibrationDeviceEvents
    {
    }

    public interface IPlatformCalibration
    {
    }

    public interface IPlatformMeasurement
    {
    }

    public interface ISupportingOwnVariableDescriptionMigration
    {
        IVariableDescriptionContainer GenerateVariableDescription(string variableDescriptionName);
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement.Internal
{
    /// <summary>Host components: gives the main window handle dialogs are owned by.</summary>
    public interface IComponentServices
    {
        IntPtr ApplicationWindow { get; }
    }
}

namespace torneTec.PlatformManagement.PlatformObjects
{
    public enum PfmPlatformType
    {
        ECUDiagnostics2 = 1
    }

    public enum WizardPurpose
    {
        UseCase
    }

    public enum SupportedPages
    {
        UserDefined
    }

    /// <summary>Which wizard pages the platform provides.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WizardPagesAttribute : Attribute
    {
        public WizardPagesAttribute(SupportedPages pages) => Pages = pages;

        public SupportedPages Pages { get; }
    }

    /// <summary>Whether the host offers its own configure command for the platform.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigureAttribute : Attribute
    {
        public ConfigureAttribute(bool configure) => Configure = configure;

        public bool Configure { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MaximumOfExperimentInstancesAttribute : Attribute
    {
        public MaximumOfExperimentInstancesAttribute(int maximum) => Maximum = maximum;

        public int Maximum { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SupportsGlobalPlatformAttribute : Attribute
    {
        public SupportsGlobalPlatformAttribute(bool supported) => Supported = supported;

        public bool Supported { get; }
    }

    /// <summary>A platform object of the host: its names and its wizard pages.</summary>
    public abstract class BasePlatform : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; protected set; }

        public string UniqueName { get; protected set; }

        public virtual string DisplayName => PoDisplayName;

        public string PoDisplayName { get; protected set; }

        public string PoExperimentName { get; protected set; }

        public virtual string TypeInternal => GetType().Name;

        public abstract PfmPlatformType ProvidedPlatformType { get; }

        public object SyncRoot { get; } = new object();

        public bool Disposed { get; protected set; }

        public abstract object[] ProvideWizardPages(WizardPurpose purpose, int commandID);

        /// <summary>Tells the host's views that a property of <paramref name="sender"/> changed.</summary>
        public void Update(object sender, string propertyName) => PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));

        /// <summary>Raises a platform event; returns 0 (S_OK) as the host's event sinks do.</summary>
        public int FireEvent(EventHandler<EventArgs> handler)
        {
            handler?.Invoke(this, EventArgs.Empty);
            return 0;
        }

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing) => Disposed = true;
    }
}

namespace torneTec.PlatformObjects
{
    using torneTec.PlatformManagement.PlatformObjects;

    /// <summary>
    /// A platform over a device: holds the device, the host's services, the device properties and the connection,
    /// measurement and calibration states. The host creates it with <see cref="Create{T}"/>.
    /// </summary>
    public abstract class DeviceExtensionBase : BasePlatform
    {
        [ThreadStatic]
        private static Tuple<Device, IServiceProvider, string> creation;

        private readonly Dictionary<string, object> deviceProperties = new Dictionary<string, object>();
        private bool enablePlatform = true;

        protected DeviceExtensionBase()
        {
            var context = creation ?? Tuple.Create<Device, IServiceProvider, string>(null, null, null);
            Device = context.Item1;
            ServiceProvider = context.Item2 ?? new torneTec.Common.ServiceProvider.ServiceProvider();
            Name = UniqueName = PoDisplayName = PoExperimentName = context.Item3 ?? GetType().Name;
        }

        public Device Device { get; }

        public IServiceProvider ServiceProvider { get; }

        public ConnectionState ConnectionState { get; private set; } = ConnectionState.Disconnected;

        public PlugState PlugState { get; private set; } = PlugState.Unplugged;

        public MeasurementState MeasurementState { get; private set; }

        public PlatformCalibrationState CalibrationState { get; private set; }

        public PlatformProposedCalibrationState ProposedCalibrationState { get; }

        public Capabilities Capabilities { get; }

        public PlatformType Type { get; }

        public bool IsAssignable => !IsConnected;

        public object ActiveVariableDescription { get; set; }

        public IList<object> VariableDescriptions { get; } = new List<object>();

        /// <summary>Gets or sets whether the platform takes part in connecting; disabling it disconnects it.</summary>
        public bool EnablePlatform
        {
            get => enablePlatform;
            set
            {
                enablePlatform = value;
                if (!value)
                {
                    Disconnect();
                }
            }
        }

        private bool IsConnected => ConnectionState == ConnectionState.CS_Online;

        /// <summary>Creates a platform of type <typeparamref name="T"/> over <paramref name="device"/>, as the host does.</summary>
        public static T Create<T>(Device device, IServiceProvider services, string name) where T : DeviceExtensionBase, new()
        {
            creation = Tuple.Create(device, services, name);
            try
            {
                return new T();
            }
            finally
            {
                creation = null;
            }
        }

        public bool GetDevicePropertyValue(string propertyName, out object propertyValue) => deviceProperties.TryGetValue(propertyName, out propertyValue);

        public void SetDevicePropertyValue(string propertyName, object propertyValue)
        {
            deviceProperties[propertyName] = propertyValue;
            OnSingleDevicePropertyChanged(propertyName);
        }

        public virtual int OnSingleDevicePropertyChanged(string propertyName) => 0;

        public abstract int OnMultipleDevicePropertiesChanged(ref string[] propertyNames);

        public void Connect()
        {
            if (IsConnected)
            {
                return;
            }

            if (!EnablePlatform)
            {
                throw new InvalidOperationException("The platform " + Name + " is disabled.");
            }

            if (PlugState == PlugState.Unplugged)
            {
                PlugState = PlugState.Plugged;
                Tell<IConnectionDeviceEvents>(e => e.OnPlatformPlugged());
            }

            ConnectionState = ConnectionState.CS_Online;
            Tell<IConnectionDeviceEvents>(e => e.OnPlatformConnected());
        }

        public void Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }

            StopOnlineCalibration();
            StopMeasurement();
            ConnectionState = ConnectionState.Disconnected;
            PlugState = PlugState.Unplugged;
            Tell<IConnectionDeviceEvents>(e => e.OnPlatformDisconnected());
        }

        public bool CanStartMeasurement() => EnablePlatform && MeasurementState != MeasurementState.MS_STARTED;

        public bool CanStopMeasurement() => MeasurementState == MeasurementState.MS_STARTED;

        public bool CanStartOnlineCalibration() => EnablePlatform && CalibrationState != PlatformCalibrationState.PCS_STARTED;

        public bool CanStopOnlineCalibration() => CalibrationState == PlatformCalibrationState.PCS_STARTED;

        /// <summary>Starts measuring; connects first when the platform is offline.</summary>
        public void StartMeasurement()
        {
            Check(CanStartMeasurement(), "start the measurement");
            Connect();
            Tell<IMeasurementDeviceEvents>(e => e.OnPlatformMeasurementStarting());
            MeasurementState = MeasurementState.MS_STARTED;
            Tell<IMeasurementDeviceEvents>(e => e.OnPlatformMeasurementStarted());
        }

        public void StopMeasurement()
        {
            if (CanStopMeasurement())
            {
                MeasurementState = default(MeasurementState);
                Tell<IMeasurementDeviceEvents>(e => e.OnPlatformMeasurementStopped());
            }
        }

        /// <summary>Goes online with calibration; connects first when the platform is offline.</summary>
        public void StartOnlineCalibration()
        {
            Check(CanStartOnlineCalibration(), "start the online calibration");
            Connect();
            Tell<ICalibrationDeviceEvents>(e => e.OnPlatformOnlineCalibrationStarting());
            CalibrationState = PlatformCalibrationState.PCS_STARTED;
            Tell<ICalibrationDeviceEvents>(e => e.OnPlatformOnlineCalibrationStarted());
        }

        public void StopOnlineCalibration()
        {
            if (CanStopOnlineCalibration())
            {
                CalibrationState = default(PlatformCalibrationState);
                Tell<ICalibrationDeviceEvents>(e => e.OnPlatformOnlineCalibrationStopped());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !Disposed)
            {
                Disconnect();
            }

            base.Dispose(disposing);
        }

        private void Check(bool possible, string action)
        {
            if (!possible)
            {
                throw new InvalidOperationException("The platform " + Name + " cannot " + action + " now.");
            }
        }

        /// <summary>Tells the device, then the platform's own event sinks, about a state change.</summary>
        private void Tell<TEvents>(Func<TEvents, int> call) where TEvents : class
        {
            if (Device is TEvents device)
            {
                call(device);
            }

            if (this is TEvents platform)
            {
                call(platform);
            }
        }
    }
}

namespace torneTec.PlatformObjects.Common.Inheritance
{
    using torneTec.PlatformManagement.PlatformObjects;
    using torneTec.PlatformObjects.Common.Inheritance.ModelIsExecutedInRealTime;
    using torneTec.PlatformObjects.Common.Inheritance.Settings;

    /// <summary>Which settings a platform inherits from its global platform.</summary>
    public interface IInheritanceFeature
    {
        bool SupportIPAddress { get; }

        bool SupportModelIsExecutedInRealTime { get; }

        bool SupportSimulationTimeGroup { get; }
    }

    public class InheritanceFeature : IInheritanceFeature
    {
        public bool SupportIPAddress { get; set; }

        public bool SupportModelIsExecutedInRealTime { get; set; }

        public bool SupportSimulationTimeGroup { get; set; }
    }

    /// <summary>A device platform whose settings can be inherited from a global platform.</summary>
    public abstract class InheritanceDeviceExtensionBase : DeviceExtensionBase
    {
        private InheritanceSettings inheritanceSettings;

        public abstract string IPAddressPropertyName { get; }

        public IPmInheritanceSettings InheritanceSettings => inheritanceSettings ?? (inheritanceSettings = new InheritanceSettings(InheritanceFeature));

        protected abstract IInheritanceFeature InheritanceFeature { get; }

        protected abstract IModelIsExecutedInRealTimeBehaviorProvider ModelIsExecutedInRealTimeBehaviorProvider { get; }

        public abstract IDSNavigatorItem7 GetParentNavigatorItemForVariableDescription(IVariableDescriptionContainer container);

        protected abstract Guid GetDeviceGuid();

        protected abstract int GetSubModuleNumber();

        protected abstract IEnumerable<IRasterProvider> GetRasterProvider(IVDVariableDescription legacyVariableDescription);

        internal IEnumerable<IRasterProvider> RasterProviders(IVDVariableDescription legacyVariableDescription) => GetRasterProvider(legacyVariableDescription);
    }
}

namespace torneTec.PlatformObjects.Common.Inheritance.Settings
{
    /// <summary>The inheritance settings of a platform, as its inheritance feature allows them.</summary>
    public class InheritanceSettings : IPmInheritanceSettings
    {
        public InheritanceSettings(IInheritanceFeature feature) => Feature = feature;

        public IInheritanceFeature Feature { get; }
    }
}

namespace torneTec.PlatformObjects.Common.Inheritance.ModelIsExecutedInRealTime
{
    public enum PropertyBehavior
    {
        AlwaysEnabled
    }

    /// <summary>Tells how the "model is executed in real time" property behaves for a platform.</summary>
    public interface IModelIsExecutedInRealTimeBehaviorProvider
    {
        PropertyBehavior GetBehavior();
    }
}

namespace torneTec.PlatformObjects.Common.Resources
{
    /// <summary>Texts of the host's common platform resources.</summary>
    public static class CommonResources
    {
        public static string IDS_CATEGORY_GENERAL_SETTINGS => "General Settings";

        public static string IDS_EXCEPT_METHOD_NOT_AVAILABLE_DEVICE_DISCONNECTED => "The method is not available while the device is disconnected.";
    }
}

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The CAN interface selection of a platform: reads and writes the platform's CAN interface device properties.
    /// </summary>
    public class PmCANInterfaceSelection
    {
        private readonly DeviceExtensionBase platform;
        private readonly Part part;

        public PmCANInterfaceSelection(DeviceExtensionBase platform)
        {
            this.platform = platform;
            part = new Part(this);
        }

        public bool AutomaticAssignment
        {
            get => getDevicePropertyValue("CANInterface_AutomaticAssignment", out object value) && Convert.ToInt32(value) > 0;
            set => setDevicePropertyValue("CANInterface_AutomaticAssignment", value ? 1 : 0);
        }

        public IPmCANChannels AvailableChannels => part;

        public IPmCANInterfaceSearchAttributes InterfaceSearchAttributes => part;

        public IPmCANSelectedChannel SelectedChannel => part;

        public IPmCANInterfaceVendors Vendors => part;

        protected virtual bool getDevicePropertyValue(string propertyName, out object propertyValue) => platform.GetDevicePropertyValue(propertyName, out propertyValue);

        protected virtual bool setDevicePropertyValue(string propertyName, object propertyValue)
        {
            platform.SetDevicePropertyValue(propertyName, propertyValue);
            return true;
        }

        /// <summary>The channel, vendor and search views of one selection.</summary>
        private sealed class Part : IPmCANChannels, IPmCANInterfaceSearchAttributes, IPmCANSelectedChannel, IPmCANInterfaceVendors
        {
            public Part(PmCANInterfaceSelection selection) => Selection = selection;

            public PmCANInterfaceSelection Selection { get; }
        }
    }
}

namespace torneTec.PlatformObjects.KLine
{
    /// <summary>Identifies a K-Line channel of an interface.</summary>
    public class KLineChannelIdentity
    {
        public int ChannelIndex { get; set; }

        public string InterfaceName { get; set; }

        public string InterfaceSerialNumber { get; set; }

        public string VendorName { get; set; }
    }

    public class KLineSelectedChannelIdentity
    {
        public bool AutomaticAssignment { get; set; }

        public KLineChannelIdentity Channel { get; set; }
    }

    /// <summary>A platform that connects over K-Line.</summary>
    public interface IKLinePlatform
    {
        KLineChannelIdentity[] AvailableKLineChannels { get; }

        KLineChannelIdentity ConnectedChannel { get; }

        ConnectionState ConnectionState { get; }

        bool IsPlatformConnectedToHardware { get; }

        KLineSelectedChannelIdentity SelectedChannel { get; set; }
    }
}

namespace torneTec.PlatformObjects.DoIP.Interfaces
{
    /// <summary>A DoIP entity found on the network.</summary>
    public interface IDoIpInterfaceInfo
    {
    }

    /// <summary>A platform that connects over DoIP.</summary>
    public interface IDoIpInterfaceInformations
    {
        bool AutomaticAssignment { get; set; }

        ulong GroupId { get; set; }

        string Vin { get; set; }

        ushort LogicalAddress { get; set; }

        ulong EntityId { get; set; }

        IReadOnlyCollection<IDoIpInterfaceInfo> GetAvailableEthernetInterfaces();
    }
}

namespace torneTec.PlatformObjects.DoIP.Formatter
{
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

    /// <summary>Formats a DoIP group or entity identifier (6 bytes) as hex bytes, e.g. 00:1A:2B:3C:4D:5E.</summary>
    public static class DoIpIdentifierFormatter
    {
        public static string Format(ulong identifier) =>
            string.Join(":", Enumerable.Range(0, 6).Select(i => ((identifier >> (8 * (5 - i))) & 0xFF).ToString("X2")));
    }

    /// <summary>Formats a DoIP logical address in the display mode asked for.</summary>
    public static class DoIpLogicalAddressFormatter
    {
        public static string Format(ushort address, DiagnosticsDefaultNumericDisplayMode displayMode)
        {
            if (displayMode == DiagnosticsDefaultNumericDisplayMode.hex)
            {
                return "0x" + address.ToString("X4");
            }

            return displayMode == DiagnosticsDefaultNumericDisplayMode.binary ? Convert.ToString(address, 2).PadLeft(16, '0') : address.ToString();
        }
    }
}
