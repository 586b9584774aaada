// Placeholders for types of other stand-ins (automation type library, K-Line platform, service provider) that the
// diagnostics interop and base library stand-ins name in signatures; dropped when the work is merged.
using System.Collections.Generic;

namespace torneTec.PlatformManagement.Automation
{
    public enum OdxVersionType { }

    public enum ECUDiagnosticsProtocol { }

    public enum ECUDiagnosticsPhysicalConnection { CAN, K_Line, Ethernet }

    public enum ECUDiagnosticsLogicalLinkType { }
}

namespace torneTec.PlatformObjects.KLine
{
    public class KLineChannelIdentity { }
}

namespace torneTec.Common.ServiceProviderInterfaces
{
    public interface ISpService
    {
        object Service { get; }
    }
}

namespace torneTec.Common.ServiceProvider
{
    public class ServiceProvider
    {
        public IEnumerable<ServiceProviderInterfaces.ISpService> Services => new ServiceProviderInterfaces.ISpService[0];
    }
}
