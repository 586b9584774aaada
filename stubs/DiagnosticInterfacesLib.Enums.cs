// Stand-in for the enumerations of the diagnostics device's interop library
// (torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib and .Enumerations).
using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    /// <summary>Data type of a diagnostic parameter as the device reports it.</summary>
    public enum DataTypes
    {
        INT8, UINT8, INT16, UINT16, INT32, UINT32, INT64, UINT64,
        FLOAT, DOUBLE, STRING, UNICODE2STRING,
        A_INT32, A_UINT32, A_ASCIISTRING, A_UNICODE2STRING,
        BIT, MULTIPLE, TYPE_BYTEFIELD,
        DataType_Unsigned = UINT32, dtFloat = FLOAT, DATA_TYPE_FLOAT = FLOAT, cdtString32 = STRING,
        TYPE_BIN_DATA = TYPE_BYTEFIELD, TYPE_V_BIN_DATA = TYPE_BYTEFIELD,
    }

    /// <summary>Radix in which numeric values are shown.</summary>
    [Flags]
    public enum DisplayModeFlags
    {
        DISPLAY_FLAG_NONE = 0,
        Decimal = 1, DISPLAY_FLAG_DECIMAL = Decimal, DisplayModeFlagDec = Decimal, eDMF_DEC = Decimal,
        Hex = 2, DISPLAY_FLAG_HEXADECIMAL = Hex, DisplayModeFlagHex = Hex,
        Binary = 4, DISPLAY_FLAG_BINARY = Binary, DisplayModeFlagBin = Binary,
        ParameterValue = 8,
        ShowAll = Decimal | Hex | Binary,
    }

    public enum DiagnosticsDefaultNumericDisplayMode { @decimal, hex, binary }

    public enum DisplayNameFlags { ShortName }

    public enum ModifyFileFlag
    {
        None, MOD_FILE_FLAG_NONE = None, modfileflagNone = None, satNotSet = None,
        modfileflagAdd, MOD_FILE_FLAG_ADD = modfileflagAdd,
        modfileflagReplace, MOD_FILE_FLAG_CHANGE = modfileflagReplace,
        modfileflagDelete, MOD_FILE_FLAG_DELETE = modfileflagDelete,
    }

    /// <summary>Protocol of a logical link; the values are those of the automation's <see cref="ECUDiagnosticsProtocol"/>.</summary>
    public enum ProtocolTypes
    {
        PROTOCOL_TYPE_ISO15765_3 = 2, PROTOCOL_TYPE_KWP2000 = 3, PROTOCOL_TYPE_OBD_II = 7, PROTOCOL_TYPE_GENERIC = 8, PROTOCOL_TYPE_SCP = 9,
        PROTOCOL_TYPE_FLEXRAYENABLEDUDS = 10, PROTOCOL_TYPE_IPV4_UDS = 11, PROTOCOL_TYPE_IPV6_UDS = 17, PROTOCOL_TYPE_IPV4_HSFZ = 18, PROTOCOL_TYPE_IPV6_HSFZ = 19,
    }

    /// <summary>Physical connection of a logical link; the values are those of the automation's <see cref="ECUDiagnosticsPhysicalConnection"/>.</summary>
    public enum PhysicalTypes
    {
        PHYSICAL_TYPE_VCICAN = 2, PHYSICAL_TYPE_ISKLINE = 3, PHYSICAL_TYPE_FLEXRAY = 4, PHYSICAL_TYPE_DOIP = 5, PHYSICAL_TYPE_AUTOSAR = 6,
        KLine = PHYSICAL_TYPE_ISKLINE, LAN = PHYSICAL_TYPE_DOIP,
    }

    public enum ProtocolParameterSetHandling
    {
        ePsUndefinedHandling,
        UseODXValues, OriginalComparam = UseODXValues,
        UseConfiguredValues, ActualComparam = UseConfiguredValues,
    }

    public enum ServiceConnectionCheckHandling
    {
        SendProtocolSpecificTesterPresentService, ExecuteServiceWithSpecifiedSemantic, SendPDUAcceptAnyResponse,
        SendPDUAcceptPositiveResponse, SendPDUAcceptSpecifiedResponsePDU,
    }

    public enum SecurityAccessExecutionBehavior { NoExecution, Execute, ExecuteIfVariableDescriptionExsits }

    public enum ValueRangeInformations
    {
        REQUEST_PARAM_RANGE_INFO_VALID, REQUEST_PARAM_RANGE_INFO_INVALID, REQUEST_PARAM_RANGE_INFO_INVALID_TYPE,
        REQUEST_PARAM_RANGE_INFO_MISSING, REQUEST_PARAM_RANGE_INFO_NOT_EQUAL, REQUEST_PARAM_RANGE_INFO_TOO_HIGH,
        REQUEST_PARAM_RANGE_INFO_TOO_LOW,
    }

    public enum ServerStates { SERVER_STATE_UNKNOWN, SERVER_STATE_RUNNING }

    public enum DiagnosticsJobType { cdtNormal, cdtFlash }

    public enum LogicalLinkConnectionState { LOGICAL_LINK_STATE_DISCONNECTED, LOGICAL_LINK_STATE_UNPLUGGED, LOGICAL_LINK_STATE_CONNECTED }

    public enum tagLocationTypes { }

    /// <summary>State of a response the device reports with its results.</summary>
    public enum ResponseStateFlag { eST_NONE, eST_DONE, eST_NRC, eST_TIMEOUT, diagCommDataResponse }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations
{
    /// <summary>ODX version of a database; converts to and from the automation's <see cref="OdxVersionType"/>.</summary>
    public struct OdxVersion
    {
        private readonly OdxVersionType value;

        private OdxVersion(OdxVersionType value) => this.value = value;

        public static implicit operator OdxVersionType(OdxVersion version) => version.value;

        public static implicit operator OdxVersion(OdxVersionType value) => new OdxVersion(value);

        public override string ToString() => value.ToString();
    }
}
