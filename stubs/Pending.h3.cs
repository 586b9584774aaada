// Placeholders for types of other stand-ins (automation type library, diagnostics interfaces) that the host
// framework stand-ins name in signatures; dropped at the merge, when the owners' files take their place.
namespace torneTec.PlatformManagement.Automation
{
    public enum ConnectionState { Disconnected, CS_Online }
    public enum PlugState { Unplugged, Plugged }
    public enum MeasurementState { MS_STARTED = 1 }
    public enum PlatformCalibrationState { PCS_STARTED = 1 }
    public enum PlatformProposedCalibrationState { }
    public enum PlatformType { }
    public enum Capabilities { }
    public enum OnlineCalibrationBehavior { }
    public enum AutomaticReconnectBehavior { }
    public interface IPmInheritanceSettings { }
    public interface IPmCANChannels { }
    public interface IPmCANInterfaceSearchAttributes { }
    public interface IPmCANSelectedChannel { }
    public interface IPmCANInterfaceVendors { }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    [System.Flags]
    public enum DisplayModeFlags { Hex = 1, Binary = 4 }
}
