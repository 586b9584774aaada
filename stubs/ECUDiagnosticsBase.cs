// Stand-in for the host's ECU diagnostics base library (torneTec.Common.ECUDiagnostics.Base and sub-namespaces): file-type
// checks, value formatting, comparam checks, the service lookup, file data, DoIP entity infos and the diagnostics message browser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.Common.ECUDiagnostics.Base
{
    /// <summary>Tells the kind of a database file by its extension.</summary>
    public static class OdxFileHelper
    {
        public static bool IsOdxFile(string name, string extension) => Extension(name, extension).StartsWith(".odx", StringComparison.Ordinal);

        public static bool IsPdxFile(string name, string extension) => Extension(name, extension) == ".pdx";

        public static bool IsI2SFile(string name, string extension) => Extension(name, extension) == ".i2s";

        public static bool IsPdxOdxFile(string name, string extension) => IsOdxFile(name, extension) || IsPdxFile(name, extension);

        public static bool IsXmlConfiguration(string name, string extension) => Extension(name, extension) == ".xml";

        /// <summary>Gets whether a change of the file changes the variable description (database contents).</summary>
        public static bool IsVarDescRelevantFile(string name, string extension) =>
            IsPdxOdxFile(name, extension) || IsI2SFile(name, extension) || IsXmlConfiguration(name, extension);

        private static string Extension(string name, string extension) =>
            (string.IsNullOrEmpty(extension) ? Path.GetExtension(name ?? string.Empty) : extension).ToLowerInvariant();
    }

    /// <summary>Facts about the running process.</summary>
    public static class Helper
    {
        public static bool Is64BitProcess => Environment.Is64BitProcess;
    }

    /// <summary>Converts parameter values to the device's data types and formats them for display.</summary>
    public static class ValuesFormater
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>Converts a value to the .NET type of the device data type (bytefields to byte[]).</summary>
        public static object ValuesFromType(DataTypes dataType, object value)
        {
            if (value == null)
            {
                return null;
            }

            switch (dataType)
            {
                case DataTypes.INT8: return ToInteger(value, typeof(sbyte));
                case DataTypes.UINT8: return ToInteger(value, typeof(byte));
                case DataTypes.INT16: return ToInteger(value, typeof(short));
                case DataTypes.UINT16: return ToInteger(value, typeof(ushort));
                case DataTypes.INT32:
                case DataTypes.A_INT32: return ToInteger(value, typeof(int));
                case DataTypes.UINT32:
                case DataTypes.A_UINT32: return ToInteger(value, typeof(uint));
                case DataTypes.INT64: return ToInteger(value, typeof(long));
                case DataTypes.UINT64: return ToInteger(value, typeof(ulong));
                case DataTypes.FLOAT: return Convert.ToSingle(value, Invariant);
                case DataTypes.DOUBLE: return Convert.ToDouble(value, Invariant);
                case DataTypes.STRING:
                case DataTypes.UNICODE2STRING: return Convert.ToString(value, Invariant);
                case DataTypes.A_ASCIISTRING:
                case DataTypes.A_UNICODE2STRING:
                    return value is string ? value : ToBytes(value);
                default:
                    return ToBytes(value);
            }
        }

        /// <summary>Formats a bytefield as hexadecimal bytes separated by blanks ("3E 00").</summary>
        public static string FormatBytefieldAsString(object value)
        {
            if (value == null || value is string)
            {
                return (string)value ?? string.Empty;
            }

            return value is IEnumerable bytes
                ? string.Join(" ", bytes.Cast<object>().Select(b => Convert.ToByte(b, Invariant).ToString("X2", Invariant)))
                : Convert.ToString(value, Invariant);
        }

        /// <summary>Formats an integer in the radixes of <paramref name="radix"/> (decimal if none): "10 / 0xA / 0b1010".</summary>
        public static string FormatIntegerAsString(object value, bool signed, DisplayModeFlags radix)
        {
            if (value == null)
            {
                return string.Empty;
            }

            int size = value is sbyte || value is byte ? 8 : value is short || value is ushort ? 16 : value is int || value is uint ? 32 : 64;
            value = ToInteger(value, signed ? typeof(long) : typeof(ulong));
            ulong bits = (signed ? unchecked((ulong)(long)value) : (ulong)value) & (size == 64 ? ulong.MaxValue : (1UL << size) - 1);
            var parts = new List<string>();
            if ((radix & DisplayModeFlags.Decimal) != 0 || (radix & (DisplayModeFlags.Hex | DisplayModeFlags.Binary)) == 0)
            {
                parts.Add(Convert.ToString(value, Invariant));
            }

            if ((radix & DisplayModeFlags.Hex) != 0)
            {
                parts.Add("0x" + bits.ToString("X", Invariant));
            }

            if ((radix & DisplayModeFlags.Binary) != 0)
            {
                parts.Add("0b" + Convert.ToString(unchecked((long)bits), 2));
            }

            return string.Join(" / ", parts);
        }

        /// <summary>Parses a PDU written as hexadecimal bytes ("3E 00", "0x3E,0x00" or "3E00").</summary>
        public static int[] ConvertPDUStringToPDU(string pduString) => ConvertStringToByteField(pduString);

        /// <summary>Parses a bytefield written as hexadecimal bytes; throws ArgumentOutOfRangeException if it is not one.</summary>
        public static int[] ConvertStringToByteField(string value)
        {
            var bytes = new List<int>();
            foreach (string part in (value ?? string.Empty).Split(new[] { ' ', ',', ';', '-', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string token = part.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? part.Substring(2) : part;
                if (token.Length == 0 || (token.Length > 2 && token.Length % 2 != 0))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Not a bytefield.");
                }

                for (int i = 0; i < token.Length; i += 2)
                {
                    if (!byte.TryParse(token.Substring(i, Math.Min(2, token.Length - i)), NumberStyles.AllowHexSpecifier, Invariant, out byte b))
                    {
                        throw new ArgumentOutOfRangeException(nameof(value), value, "Not a bytefield.");
                    }

                    bytes.Add(b);
                }
            }

            return bytes.ToArray();
        }

        private static object ToInteger(object value, Type type)
        {
            if (value is string text)
            {
                text = text.Trim();
                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    value = ulong.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, Invariant);
                }
                else if (text.StartsWith("0b", StringComparison.OrdinalIgnoreCase))
                {
                    value = Convert.ToUInt64(text.Substring(2), 2);
                }
            }

            return Convert.ChangeType(value, type, Invariant);
        }

        private static byte[] ToBytes(object value) =>
            value is byte[] bytes ? bytes
            : value is string text ? ConvertStringToByteField(text).Select(b => (byte)b).ToArray()
            : ((IEnumerable)value).Cast<object>().Select(b => Convert.ToByte(b, Invariant)).ToArray();
    }

    /// <summary>Checks comparam values for configurations that endanger the communication.</summary>
    public interface IComparamValuesChecker
    {
        bool IsDangerousParameter(string shortName);

        bool DangerousComparamConfiguration(object testerPresentHandling, object testerPresentTime, object p2Max);
    }

    public class ComparamValuesChecker : IComparamValuesChecker
    {
        /// <summary>Comparams that only document the ECU and are not checked against the protocol.</summary>
        public static readonly HashSet<string> ComparamsToIgnore = new HashSet<string> { "CP_ECULayerShortName" };

        private static readonly string[] Involved = { "CP_TesterPresentHandling", "CP_TesterPresentTime", "CP_P2Max" };

        public bool IsDangerousParameter(string shortName) => Involved.Contains(shortName);

        /// <summary>Tester present is sent while a response may still be pending: its interval does not exceed P2max.</summary>
        public bool DangerousComparamConfiguration(object testerPresentHandling, object testerPresentTime, object p2Max)
        {
            try
            {
                return Convert.ToInt64(testerPresentHandling, CultureInfo.InvariantCulture) != 0
                    && Convert.ToDouble(testerPresentTime, CultureInfo.InvariantCulture) <= Convert.ToDouble(p2Max, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }}

namespace torneTec.Common.ECUDiagnostics.Base.ComParams
{
    using torneTec.MessageHandlerWrapper.Interfaces;
    using torneTec.PlatformManagement.Automation;

    /// <summary>The diagnostic runtime whose comparam definitions are used.</summary>
    public class DiagnosticRuntimePath { }

    /// <summary>The protocol and physical connection of a logical link.</summary>
    public class ProtocolIdentifier
    {
        public ProtocolIdentifier(ECUDiagnosticsProtocol protocol, ECUDiagnosticsPhysicalConnection physicalConnection)
        {
            Protocol = protocol;
            PhysicalConnection = physicalConnection;
        }

        internal ECUDiagnosticsProtocol Protocol { get; }

        internal ECUDiagnosticsPhysicalConnection PhysicalConnection { get; }
    }

    /// <summary>The ISO 22900-2 comparams: application layer ones for every link, transport layer ones per connection.</summary>
    public class SupportedComParams
    {
        private const string Application = "CP_P2Max CP_P2Min CP_P2Star CP_P3Func CP_P3Phys CP_TesterPresentHandling CP_TesterPresentTime "
            + "CP_TesterPresentMessage CP_TesterPresentReqRsp CP_TesterPresentSendType CP_TesterPresentAddrMode CP_TesterPresentExpPosResp "
            + "CP_TesterPresentExpNegResp CP_RepeatReqCountApp CP_RC21Handling CP_RC21CompletionTimeout CP_RC21RequestTime CP_RC23Handling "
            + "CP_RC23CompletionTimeout CP_RC23RequestTime CP_RC78Handling CP_RC78CompletionTimeout CP_RCByteOffset CP_SuspendQueueOnError "
            + "CP_StartMsgIndEnable CP_TransmitIndEnable CP_CyclicRespTimeout CP_ChangeSpeedCtrl CP_ChangeSpeedMessage CP_ChangeSpeedRate "
            + "CP_Loopback CP_EnablePerformanceTest CP_ModifyTiming";

        private const string Can = "CP_Baudrate CP_CanPhysReqId CP_CanPhysReqFormat CP_CanPhysReqExtAddr CP_CanRespUSDTId CP_CanRespUSDTFormat "
            + "CP_CanRespUSDTExtAddr CP_CanRespUUDTId CP_CanFuncReqId CP_CanFuncReqFormat CP_CanFillerByte CP_CanFillerByteHandling "
            + "CP_CanDataSizeOffset CP_CanMaxNumWaitFrames CP_Ar CP_As CP_Bs CP_Br CP_Cr CP_Cs CP_BlockSize CP_StMin CP_SendRemoteFrame "
            + "CP_RepeatReqCountTrans";

        private const string KLine = "CP_Baudrate CP_P1Max CP_P1Min CP_P3Min CP_P4Max CP_P4Min CP_5BaudAddressFunc CP_5BaudAddressPhys "
            + "CP_5BaudMode CP_InitializationSettings CP_TIdle CP_TInil CP_TWup CP_W1Max CP_W1Min CP_W2Max CP_W2Min CP_W3Max CP_W3Min "
            + "CP_W4Max CP_W4Min CP_EcuRespSourceAddress CP_FuncReqTargetAddr CP_PhysReqTargetAddr CP_TesterSourceAddress CP_HeaderFormatKW";

        private const string DoIp = "CP_DoIPLogicalGatewayAddress CP_DoIPLogicalEcuAddress CP_DoIPLogicalFunctionalAddress "
            + "CP_DoIPLogicalTesterAddress CP_DoIPNumberOfRetries CP_DoIPRetryPeriod CP_DoIPDiagnosticAckTimeout CP_DoIPConnectionTimeout";

        private static SupportedComParams instance;

        private readonly Dictionary<string, string> layers = new Dictionary<string, string>();

        private SupportedComParams()
        {
            foreach (var layer in new[] { ("A", Application), ("C", Can), ("K", KLine), ("D", DoIp) })
            {
                foreach (string name in layer.Item2.Split(' '))
                {
                    layers[name] = (layers.TryGetValue(name, out string known) ? known : string.Empty) + layer.Item1;
                }
            }
        }

        public static SupportedComParams GetInstance(IMessageHandlerWrapper messagesHandlerWrapper, DiagnosticRuntimePath runtimePath) =>
            instance ?? (instance = new SupportedComParams());

        public bool IsComParamKnown(string shortName) => shortName != null && layers.ContainsKey(shortName);

        public bool IsComParamSupported(string shortName, ProtocolIdentifier protocol)
        {
            if (!IsComParamKnown(shortName))
            {
                return false;
            }

            var connection = protocol.PhysicalConnection;
            string layer = connection == ECUDiagnosticsPhysicalConnection.CAN ? "C"
                : connection == ECUDiagnosticsPhysicalConnection.K_Line ? "K"
                : connection == ECUDiagnosticsPhysicalConnection.Ethernet ? "D" : "A";
            return layers[shortName].Contains("A") || layers[shortName].Contains(layer);
        }
    }
}

namespace torneTec.Common.ECUDiagnostics.Base.MessageHandling
{
    using torneTec.MessageHandlerWrapper;

    /// <summary>The host's diagnostics message browser: lists the messages the message handler took.</summary>
    public class DiagnosticsMessageBrowser
    {
        public DiagnosticsMessageBrowser()
        {
            var list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            EventHandler refresh = (sender, e) =>
            {
                list.Items.Clear();
                list.Items.AddRange(RecordingMessageHandlerWrapper.Recorded.Select(message => (object)message.GetMessageText()).ToArray());
            };
            UserControl.VisibleChanged += refresh;
            UserControl.Resize += refresh;
            UserControl.Controls.Add(list);
        }

        public UserControl UserControl { get; } = new UserControl();
    }
}

namespace torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration
{
    /// <summary>A file of a database with its date and pending modification.</summary>
    public interface IFileData
    {
        string Path { get; }

        DateTime Date { get; }

        ModifyFileFlag State { get; }
    }

    public interface IFileDatas : IEnumerable<IFileData>
    {
        void Add(IFileData fileData);
    }

    public class FileData : IFileData
    {
        public string Path { get; set; }

        public DateTime Date { get; set; }

        public ModifyFileFlag State { get; set; }

        /// <summary>Formats a file date for display.</summary>
        public static string CreateStringFromDateTime(DateTime date) => date.ToString("G", CultureInfo.CurrentCulture);
    }

    public class FileDatas : List<IFileData>, IFileDatas { }
}

namespace torneTec.Common.ECUDiagnostics.Base.VariableDescription.LegacyMapping
{
    /// <summary>Maps a variable description name to the name of its database.</summary>
    public static class DatabaseNameExtractor
    {
        public static string GetDatabaseName(string variableDescriptionName) => Path.GetFileNameWithoutExtension(variableDescriptionName ?? string.Empty);
    }
}

namespace torneTec.Common.ECUDiagnostics.Base.DoIP
{
    using torneTec.PlatformObjects.DoIP.Interfaces;

    /// <summary>
    /// A DoIP entity as the device lists it, "Type=Entity;Ip=...;Vin=...;GroupId=...;EntityId=..." (ids in hex).
    /// Two infos are equal when they name the same entity (group id, VIN and entity id).
    /// </summary>
    public sealed class DoIpInterfaceInfo : IDoIpInterfaceInfo, IEquatable<DoIpInterfaceInfo>
    {
        public bool IsEntityType { get; private set; }

        public string Ip { get; private set; }

        public string Vin { get; private set; }

        public ulong GroupId { get; private set; }

        public ulong EntityId { get; private set; }

        public static DoIpInterfaceInfo Parse(string text)
        {
            var fields = (text ?? string.Empty).Split(';').Select(f => f.Split(new[] { '=' }, 2)).Where(f => f.Length == 2)
                .ToDictionary(f => f[0].Trim(), f => f[1].Trim(), StringComparer.OrdinalIgnoreCase);
            string Field(string key) => fields.TryGetValue(key, out string value) ? value : string.Empty;
            ulong Id(string key) => Field(key).Length == 0 ? 0 : ulong.Parse(Field(key), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new DoIpInterfaceInfo
            {
                IsEntityType = string.Equals(Field("Type"), "Entity", StringComparison.OrdinalIgnoreCase),
                Ip = Field("Ip"),
                Vin = Field("Vin"),
                GroupId = Id("GroupId"),
                EntityId = Id("EntityId"),
            };
        }

        public bool Equals(DoIpInterfaceInfo other) => other != null && GroupId == other.GroupId && EntityId == other.EntityId && Vin == other.Vin;

        public override bool Equals(object obj) => Equals(obj as DoIpInterfaceInfo);

        public override int GetHashCode() => (GroupId, EntityId, Vin).GetHashCode();
    }
}
