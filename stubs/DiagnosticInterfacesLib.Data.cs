// Stand-in for the data interfaces of the diagnostics device's interop library and their data classes
// (torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib): plain holders that keep what is set.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces;
using torneTec.PlatformManagement.Automation;

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    /// <summary>The configuration of a logical link of the database.</summary>
    public interface ILogicalLinkData
    {
        string ShortName { get; }

        string LongName { get; }

        string Description { get; }

        string ParentShortName { get; }

        ECUDiagnosticsLogicalLinkType LocationType { get; }

        bool IsSelected { get; set; }

        bool IsLogicalLinkCollapsed { get; set; }

        bool CopyBaseVariantConfiguration { get; set; }

        ProtocolTypes ProtocolType { get; set; }

        PhysicalTypes PhysicalConnection { get; set; }

        IHardwareInterface CanInterface { get; set; }

        IHardwareInterface KLineInterface { get; set; }

        IDoIpInterface EthernetInterface { get; set; }

        IComparamDatas ComparamDatas { get; set; }

        IConnectionCheckData ConnectionCheckData { get; set; }
    }

    public interface ILogicalLinkDatas
    {
        int Count { get; }

        ILogicalLinkData this[int index] { get; }

        void Add(ILogicalLinkData logicalLinkData);
    }

    public class LogicalLinkDatas : List<ILogicalLinkData>, ILogicalLinkDatas { }

    /// <summary>A comparam with its values.</summary>
    public interface IComparamData
    {
        string ShortNamePath { get; }

        string Class { get; }

        DataTypes DataType { get; }

        object Value { get; }

        object ActiveValue { get; }
    }

    public class ComparamData : IComparamData
    {
        public string ShortName { get; set; }

        public string ShortNamePath { get; set; }

        public string Class { get; set; }

        public DataTypes DataType { get; set; }

        public object Value { get; set; }

        public object DefaultValue { get; set; }

        public object ActiveValue { get; set; }
    }

    /// <summary>The comparams of a logical link and how they are handled.</summary>
    public interface IComparamDatas : IEnumerable<IComparamData>
    {
        ProtocolParameterSetHandling ComparamsHandling { get; set; }

        int Count { get; }

        IComparamData this[int index] { get; }

        IComparamData this[string shortNamePath] { get; }

        bool Contains(string shortNamePath);

        void Add(IComparamData comparamData);
    }

    public class ComparamDatas : List<IComparamData>, IComparamDatas
    {
        public ProtocolParameterSetHandling ComparamsHandling { get; set; }

        public IComparamData this[string shortNamePath] => this.First(item => item.ShortNamePath == shortNamePath);

        public bool Contains(string shortNamePath) => this.Any(item => item.ShortNamePath == shortNamePath);
    }

    /// <summary>The connection check (tester present) of a logical link.</summary>
    public interface IConnectionCheckData
    {
        bool ExecuteStartComm { get; set; }

        bool ExecuteTesterPresent { get; set; }

        bool CyclicConnectionCheck { get; set; }

        bool StartUnplugged { get; set; }

        SecurityAccessExecutionBehavior SecurityAccessExecutionBehavior { get; set; }

        ITesterPresentData TesterPresentData { get; }

        IConnectionCheckData Clone();

        void CopyTo(IConnectionCheckData target);
    }

    public interface ITesterPresentData
    {
        ServiceConnectionCheckHandling Handling { get; set; }

        string Semantic { get; set; }

        byte[] RequestPdu { get; set; }

        byte[] ResponsePdu { get; set; }
    }

    public interface IVehicleInformationData
    {
        string ShortName { get; }

        string LongName { get; }

        string Description { get; }

        IVehicleInformationData Clone();
    }

    public interface IVehicleInformationDatas : IEnumerable<IVehicleInformationData> { }

    public interface ISelectedVehicleData
    {
        bool Selected { get; }

        IVehicleInformationData SelectedVehicle { get; }
    }

    public class SelectedVehicleData : ISelectedVehicleData
    {
        public bool Selected { get; set; }

        public IVehicleInformationData SelectedVehicle { get; set; }
    }

    /// <summary>A CAN or K-Line interface a logical link uses.</summary>
    public interface IHardwareInterface : IHardwareInterfaceBase
    {
        bool AutomaticSelection { get; set; }

        string Name { get; set; }

        string Vendor { get; set; }

        string SerialNumber { get; set; }

        string Channel { get; set; }

        bool OfflineConfiguration { get; set; }
    }

    public class HardwareInterfaceData : IHardwareInterface
    {
        public bool Active { get; set; }

        public bool AutomaticSelection { get; set; }

        public string Name { get; set; }

        public string Vendor { get; set; }

        public string SerialNumber { get; set; }

        public string Channel { get; set; }

        public bool OfflineConfiguration { get; set; }
    }

    /// <summary>The DoIP (Ethernet) interface a logical link uses.</summary>
    public interface IDoIpInterface : IHardwareInterfaceBase
    {
        bool AutomaticAssignment { get; set; }

        ushort La { get; set; }

        ulong Eid { get; set; }

        ulong GroupId { get; set; }

        string Vin { get; set; }
    }

    public class DoIpInterfaceData : IDoIpInterface
    {
        public bool Active { get; set; }

        public bool AutomaticAssignment { get; set; }

        public ushort La { get; set; }

        public ulong Eid { get; set; }

        public ulong GroupId { get; set; }

        public string Vin { get; set; }
    }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces
{
    /// <summary>An interface a logical link is connected through.</summary>
    public interface IHardwareInterfaceBase
    {
        bool Active { get; }
    }
}
