// Placeholders for types of other stand-ins (automation type library, diagnostics interfaces) that the host
// framework stand-ins name in signatures; dropped at the merge, when the owners' files take their place.
namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    [System.Flags]
    public enum DisplayModeFlags { Hex = 1, Binary = 4 }
}
