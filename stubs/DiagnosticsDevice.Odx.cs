// Stand-in for the diagnostics device's ODX database reader: reads a small ODX 2.2 subset from the files of a database
// (*.odx* files, *.pdx archives of them) and codes parameter values into PDUs and back.
//
// The subset (elements in no namespace; ID-REFs are resolved over all files of the database, DOCREFs are ignored):
//   VEHICLE-INFORMATION: SHORT-NAME, LONG-NAME, DESC, LOGICAL-LINKS/LOGICAL-LINK (SHORT-NAME, LONG-NAME, DESC,
//     PROTOCOL-REF, FUNCTIONAL-GROUP-REF, BASE-VARIANT-REF).
//   Layers PROTOCOL, FUNCTIONAL-GROUP, BASE-VARIANT, ECU-VARIANT: @ID, SHORT-NAME, LONG-NAME, DESC, PARENT-REFS/PARENT-REF,
//     FUNCT-CLASSS/FUNCT-CLASS (SHORT-NAME, LONG-NAME, DESC),
//     DIAG-COMMS/DIAG-SERVICE (@SEMANTIC, @TRANSMISSION-MODE, SHORT-NAME, LONG-NAME, DESC, FUNCT-CLASS-REFS, REQUEST-REF),
//     DIAG-COMMS/SINGLE-ECU-JOB (@SEMANTIC, SHORT-NAME, LONG-NAME, DESC, FUNCT-CLASS-REFS,
//       INPUT-PARAMS/INPUT-PARAM with SHORT-NAME, PHYSICAL-DEFAULT-VALUE, DOP-BASE-REF),
//     REQUESTS/REQUEST/PARAMS/PARAM of xsi:type CODED-CONST (@SEMANTIC, SHORT-NAME, BYTE-POSITION, BIT-POSITION,
//       CODED-VALUE, DIAG-CODED-TYPE) or VALUE (@SEMANTIC, SHORT-NAME, BYTE-POSITION, BIT-POSITION, PHYSICAL-DEFAULT-VALUE, DOP-REF),
//     DATA-OBJECT-PROP (@ID, DIAG-CODED-TYPE @BASE-DATA-TYPE with BIT-LENGTH, PHYSICAL-TYPE @BASE-DATA-TYPE @DISPLAY-RADIX,
//       INTERNAL-CONSTR with LOWER-LIMIT and UPPER-LIMIT, UNIT-REF to a UNIT with DISPLAY-NAME),
//     DTC-DOP (the same, and DTCS/DTC with SHORT-NAME, LONG-NAME, DESC, TROUBLE-CODE, DISPLAY-TROUBLE-CODE, TEXT, LEVEL),
//     ENV-DATA (SHORT-NAME, PARAMS/PARAM as VALUE, ALL-VALUE or DTC-VALUES/DTC-VALUE),
//     COMPARAM-REFS/COMPARAM-REF (@ID-REF, SIMPLE-VALUE), ECU-VARIANT-PATTERN/MATCHING-PARAMETERS/MATCHING-PARAMETER
//     (EXPECTED-VALUE, DIAG-COMM-SNREF, OUT-PARAM-IF-SNREF), and in a PROTOCOL COMPARAM-SPEC-REF and PROT-STACK-SNREF.
//   COMPARAM-SPEC/PROT-STACKS/PROT-STACK: SHORT-NAME, PDU-PROTOCOL-TYPE, PHYSICAL-LINK-TYPE.
//   COMPARAM-SUBSET/COMPARAMS/COMPARAM: @ID, @PARAM-CLASS, SHORT-NAME, PHYSICAL-DEFAULT-VALUE, DATA-OBJECT-PROP-REF.
//   FLASH/ECU-MEMS/ECU-MEM: SHORT-NAME, MEM with SESSIONS/SESSION (SHORT-NAME, LONG-NAME, DESC, DATABLOCK-REFS),
//     DATABLOCKS/DATABLOCK (SHORT-NAME, LONG-NAME, FLASHDATA-REF), FLASHDATAS/FLASHDATA (DATAFILE @LATEBOUND-DATAFILE);
//   FLASH/ECU-MEM-CONNECTORS/ECU-MEM-CONNECTOR: SESSION-DESCS/SESSION-DESC (SESSION-SNREF, DIAG-COMM-SNREF, the flash
//     job), ECU-MEM-REF, LAYER-REFS/LAYER-REF.
// How the device reads it: a logical link has the type of the layer it refers to (base variant, else functional group,
// else protocol); each ECU variant below that base variant is a child link (an identified variant where it has an
// ECU-VARIANT-PATTERN); protocol and physical connection come from the PROT-STACK its protocol names; a layer inherits
// DIAG-COMMS, DTCs, ENV-DATAs and comparam values from its parents (the nearest wins); its comparams are those its layers
// refer to. DIAG-SERVICEs with SEMANTIC COMMUNICATION are control primitives (the first one starts the communication), FAULTREAD ones read DTCs (with a request parameter of a DTC-DOP:
// the environment data of that DTC), FAULTCLEAR ones clear all DTCs (with a DTC parameter: that one). Values are coded
// big endian at their byte and bit position; the physical value is the coded one (COMPU-METHOD IDENTICAL).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;

namespace torneTec.Stubs
{
    /// <summary>The ODX files of a database, their elements indexed by ID.</summary>
    internal sealed class Odx
    {
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly XElement[] None = new XElement[0];
        private readonly Dictionary<string, XElement> ids = new Dictionary<string, XElement>();
        private readonly List<XElement> roots = new List<XElement>();

        public Odx(IEnumerable<string> files)
        {
            foreach (string file in files)
            {
                if (OdxFileHelper.IsPdxFile(file, null))
                {
                    using (var zip = new ZipArchive(File.OpenRead(file)))
                    {
                        foreach (var entry in zip.Entries.Where(e => OdxFileHelper.IsOdxFile(e.Name, null)))
                        {
                            using (var stream = entry.Open())
                            {
                                roots.Add(XDocument.Load(stream).Root);
                            }
                        }
                    }
                }
                else if (OdxFileHelper.IsOdxFile(file, null))
                {
                    roots.Add(XDocument.Load(file).Root);
                }
            }

            foreach (var element in roots.SelectMany(r => r.DescendantsAndSelf()).Where(e => e.Attribute("ID") != null))
            {
                ids[(string)element.Attribute("ID")] = element;
            }
        }

        /// <summary>Gets the MODEL-VERSION of the files ("2.2.0").</summary>
        public string ModelVersion => roots.Select(r => (string)r.Attribute("MODEL-VERSION")).FirstOrDefault(v => v != null);

        public static string Text(XElement element, string name) => element?.Element(name)?.Value.Trim() ?? string.Empty;

        public static string Name(XElement element) => Text(element, "SHORT-NAME");

        public static string SnRef(XElement element, string name) => (string)element?.Element(name)?.Attribute("SHORT-NAME") ?? string.Empty;

        public IEnumerable<XElement> All(string name) => roots.SelectMany(r => r.DescendantsAndSelf(name));

        public XElement Ref(XElement element, string name) => Find((string)element?.Element(name)?.Attribute("ID-REF"));

        /// <summary>The elements the references in the list element <paramref name="list"/> point to.</summary>
        public IEnumerable<XElement> Refs(XElement element, string list) =>
            (element?.Element(list)?.Elements() ?? None).Select(r => Find((string)r.Attribute("ID-REF"))).Where(e => e != null);

        /// <summary>The layer and its parents, the nearest first.</summary>
        public List<XElement> Chain(XElement layer)
        {
            var chain = new List<XElement>();
            var next = new Queue<XElement>(new[] { layer }.Where(l => l != null));
            while (next.Count > 0)
            {
                var current = next.Dequeue();
                if (!chain.Contains(current))
                {
                    chain.Add(current);
                    // Every PARENT-REF is followed in full: the NOT-INHERITED-DIAG-COMMS and other
                    // NOT-INHERITED lists that ODX 2.2 allows in a PARENT-REF are not read, so
                    // services a parent excludes are still inherited here.
                    foreach (var parent in Refs(current, "PARENT-REFS"))
                    {
                        next.Enqueue(parent);
                    }
                }
            }

            return chain;
        }

        /// <summary>The DIAG-COMMS of the layer, its own and inherited ones.</summary>
        public List<Comm> Comms(XElement layer) =>
            Chain(layer).SelectMany(l => l.Element("DIAG-COMMS")?.Elements() ?? None).GroupBy(Name).Select(g => new Comm(this, g.First())).ToList();

        public List<XElement> Dtcs(XElement layer) => Chain(layer).SelectMany(l => l.Descendants("DTC")).GroupBy(Name).Select(g => g.First()).ToList();

        public IEnumerable<XElement> EnvDatas(XElement layer) => Chain(layer).SelectMany(l => l.Descendants("ENV-DATA"));

        /// <summary>The comparams the layer and its parents refer to, with the value of the nearest layer.</summary>
        public List<Param> Comparams(XElement layer)
        {
            var values = new Dictionary<XElement, string>();
            foreach (var reference in Chain(layer).AsEnumerable().Reverse().SelectMany(l => l.Element("COMPARAM-REFS")?.Elements("COMPARAM-REF") ?? None))
            {
                var comparam = Find((string)reference.Attribute("ID-REF"));
                if (comparam != null)
                {
                    values[comparam] = reference.Element("SIMPLE-VALUE")?.Value.Trim()
                        ?? (values.TryGetValue(comparam, out string inherited) ? inherited : Text(comparam, "PHYSICAL-DEFAULT-VALUE"));
                }
            }

            return values.Select(v =>
            {
                var param = Param(v.Key, Ref(v.Key, "DATA-OBJECT-PROP-REF"), v.Value);
                param.Semantic = (string)v.Key.Attribute("PARAM-CLASS") ?? string.Empty;
                return param;
            }).ToList();
        }

        /// <summary>The logical links of a vehicle, each followed by the ECU variants below its base variant.</summary>
        public List<LinkDef> Links(string vehicle)
        {
            var links = new List<LinkDef>();
            var information = All("VEHICLE-INFORMATION").FirstOrDefault(v => Name(v) == vehicle);
            foreach (var link in information?.Element("LOGICAL-LINKS")?.Elements("LOGICAL-LINK") ?? None)
            {
                XElement baseVariant = Ref(link, "BASE-VARIANT-REF"), group = Ref(link, "FUNCTIONAL-GROUP-REF");
                var layer = baseVariant ?? group ?? Ref(link, "PROTOCOL-REF");
                var protocol = Ref(link, "PROTOCOL-REF") ?? Chain(layer).FirstOrDefault(l => l.Name == "PROTOCOL");
                var spec = Ref(protocol, "COMPARAM-SPEC-REF");
                var stack = (spec?.Descendants("PROT-STACK") ?? All("PROT-STACK")).FirstOrDefault(s => Name(s) == SnRef(protocol, "PROT-STACK-SNREF"));
                var definition = new LinkDef(link, layer, protocol, baseVariant != null ? ECUDiagnosticsLogicalLinkType.BaseVariant
                    : group != null ? ECUDiagnosticsLogicalLinkType.FunctionalGroup : ECUDiagnosticsLogicalLinkType.Protocol)
                {
                    ProtocolType = ProtocolOf(Text(stack, "PDU-PROTOCOL-TYPE")),
                    Physical = PhysicalOf(Text(stack, "PHYSICAL-LINK-TYPE")),
                };
                links.Add(definition);
                foreach (var variant in All("ECU-VARIANT").Where(v => baseVariant != null && Refs(v, "PARENT-REFS").Contains(baseVariant)))
                {
                    var type = variant.Element("ECU-VARIANT-PATTERNS") != null ? ECUDiagnosticsLogicalLinkType.IDENTIFIEDVARIANT : ECUDiagnosticsLogicalLinkType.Variant;
                    links.Add(new LinkDef(variant, variant, protocol, type)
                    {
                        Parent = definition.ShortName,
                        ProtocolType = definition.ProtocolType,
                        Physical = definition.Physical,
                    });
                }
            }

            return links;
        }

        /// <summary>The flash sessions whose ECU memory connector names the layer or one of its parents.</summary>
        public IEnumerable<FlashSession> FlashSessions(XElement layer)
        {
            var chain = Chain(layer);
            return from connector in All("ECU-MEM-CONNECTOR")
                   where Refs(connector, "LAYER-REFS").Any(chain.Contains)
                   let memory = Ref(connector, "ECU-MEM-REF")
                   from description in connector.Descendants("SESSION-DESC")
                   let session = memory?.Descendants("SESSION").FirstOrDefault(s => Name(s) == SnRef(description, "SESSION-SNREF"))
                   where session != null
                   select new FlashSession(Name(memory) + "." + Name(session), session, SnRef(description, "DIAG-COMM-SNREF"),
                       Refs(session, "DATABLOCK-REFS").Select(b => Tuple.Create(b, Ref(b, "FLASHDATA-REF")?.Element("DATAFILE"))).ToList());
        }

        /// <summary>Makes a parameter of a PARAM, INPUT-PARAM or COMPARAM (with its DOP), its value from <paramref name="value"/>.</summary>
        public Param Param(XElement element, XElement dop, string value)
        {
            bool coded = (string)element.Attribute(Xsi + "type") == "CODED-CONST";
            var codedType = coded ? element.Element("DIAG-CODED-TYPE") : dop?.Element("DIAG-CODED-TYPE");
            var physical = dop?.Element("PHYSICAL-TYPE") ?? codedType;
            int bits = (int?)codedType?.Element("BIT-LENGTH") ?? 0;
            string radix = (string)physical?.Attribute("DISPLAY-RADIX");
            var param = new Param
            {
                ShortName = Name(element),
                LongName = Text(element, "LONG-NAME"),
                Description = Text(element, "DESC"),
                Semantic = (string)element.Attribute("SEMANTIC") ?? string.Empty,
                ParameterType = TypeOf((string)physical?.Attribute("BASE-DATA-TYPE"), bits),
                Length = bits,
                BytePosition = (int?)element.Element("BYTE-POSITION") ?? -1,
                BitPosition = (int?)element.Element("BIT-POSITION") ?? 0,
                Unit = Text(Ref(dop, "UNIT-REF"), "DISPLAY-NAME"),
                DisplayMode = radix == "HEX" ? DisplayModeFlags.Hex : radix == "BIN" ? DisplayModeFlags.Binary : DisplayModeFlags.Decimal,
                ReadOnly = coded ? 1 : 0,
                Dtcs = dop?.Name == "DTC-DOP" ? dop : null,
            };
            param.ShortNamePath = param.ShortName;
            var limits = dop?.Element("INTERNAL-CONSTR");
            param.Min = limits?.Element("LOWER-LIMIT") != null ? param.Parse(Text(limits, "LOWER-LIMIT")) : param.Limit(false);
            param.Max = limits?.Element("UPPER-LIMIT") != null ? param.Parse(Text(limits, "UPPER-LIMIT")) : param.Limit(true);
            value = coded ? Text(element, "CODED-VALUE") : value ?? element.Element("PHYSICAL-DEFAULT-VALUE")?.Value;
            param.DefaultValue = param.Value = value != null ? param.Parse(value) : param.Min ?? param.Parse(param.ParameterType > DataTypes.DOUBLE ? (object)string.Empty : 0);
            if (coded)
            {
                param.Min = param.Max = param.DefaultValue;
            }

            return param;
        }

        private XElement Find(string id) => id != null && ids.TryGetValue(id, out XElement element) ? element : null;

        private static DataTypes TypeOf(string baseType, int bits)
        {
            switch (baseType)
            {
                case "A_INT32": return bits > 0 && bits <= 8 ? DataTypes.INT8 : bits > 0 && bits <= 16 ? DataTypes.INT16 : DataTypes.INT32;
                case "A_UINT32": return bits > 0 && bits <= 8 ? DataTypes.UINT8 : bits > 0 && bits <= 16 ? DataTypes.UINT16 : DataTypes.UINT32;
                case "A_FLOAT32": return DataTypes.FLOAT;
                case "A_FLOAT64": return DataTypes.DOUBLE;
                case "A_BYTEFIELD": return DataTypes.TYPE_BYTEFIELD;
                case "A_UNICODE2STRING": return DataTypes.UNICODE2STRING;
                default: return DataTypes.STRING;
            }
        }

        private static ProtocolTypes ProtocolOf(string type) =>
            type.Contains("HSFZ") ? ProtocolTypes.PROTOCOL_TYPE_IPV4_HSFZ
            : type.Contains("13400") ? ProtocolTypes.PROTOCOL_TYPE_IPV4_UDS
            : type.Contains("15031") ? ProtocolTypes.PROTOCOL_TYPE_OBD_II
            : type.Contains("14230") ? ProtocolTypes.PROTOCOL_TYPE_KWP2000
            : type.Contains("10681") || type.Contains("FLEXRAY") ? ProtocolTypes.PROTOCOL_TYPE_FLEXRAYENABLEDUDS
            : type.Contains("15765_3") || type.Contains("14229_3") ? ProtocolTypes.PROTOCOL_TYPE_ISO15765_3
            : ProtocolTypes.PROTOCOL_TYPE_GENERIC;

        private static PhysicalTypes PhysicalOf(string type) =>
            type.StartsWith("ISO_11898", StringComparison.Ordinal) ? PhysicalTypes.PHYSICAL_TYPE_VCICAN
            : type.Contains("UART") ? PhysicalTypes.PHYSICAL_TYPE_ISKLINE
            : type.StartsWith("IEEE_802_3", StringComparison.Ordinal) ? PhysicalTypes.PHYSICAL_TYPE_DOIP
            : type.Contains("17458") || type.Contains("FLEXRAY") ? PhysicalTypes.PHYSICAL_TYPE_FLEXRAY
            : throw new InvalidDataException("The physical link type '" + type + "' is not supported.");
    }

    /// <summary>A logical link of a vehicle, or an ECU variant below one, as the database defines it.</summary>
    internal sealed class LinkDef
    {
        public LinkDef(XElement element, XElement layer, XElement protocol, ECUDiagnosticsLogicalLinkType type)
        {
            ShortName = Odx.Name(element);
            LongName = Odx.Text(element, "LONG-NAME");
            Description = Odx.Text(element, "DESC");
            Layer = layer;
            Protocol = protocol;
            Type = type;
        }

        public string ShortName { get; }

        public string LongName { get; }

        public string Description { get; }

        public XElement Layer { get; }

        public XElement Protocol { get; }

        public ECUDiagnosticsLogicalLinkType Type { get; }

        public string Parent { get; set; } = string.Empty;

        public ProtocolTypes ProtocolType { get; set; }

        public PhysicalTypes Physical { get; set; }
    }

    /// <summary>A DIAG-SERVICE or SINGLE-ECU-JOB with its request (or input) parameters.</summary>
    internal sealed class Comm
    {
        public Comm(Odx odx, XElement element)
        {
            Element = element;
            Request = IsJob
                ? (element.Element("INPUT-PARAMS")?.Elements("INPUT-PARAM") ?? Enumerable.Empty<XElement>()).Select(p => odx.Param(p, odx.Ref(p, "DOP-BASE-REF"), null)).ToList()
                : (odx.Ref(element, "REQUEST-REF")?.Element("PARAMS")?.Elements("PARAM") ?? Enumerable.Empty<XElement>()).Select(p => odx.Param(p, odx.Ref(p, "DOP-REF"), null)).ToList();
            FunctClasses = odx.Refs(element, "FUNCT-CLASS-REFS").ToList();
        }

        public XElement Element { get; }

        public string ShortName => Odx.Name(Element);

        public string Semantic => (string)Element.Attribute("SEMANTIC") ?? string.Empty;

        public bool IsJob => Element.Name == "SINGLE-ECU-JOB";

        public bool SendOnly => (string)Element.Attribute("TRANSMISSION-MODE") == "SEND-ONLY";

        public List<Param> Request { get; }

        public List<XElement> FunctClasses { get; }

        /// <summary>Gets the service id: the constant at byte 0 of the request, -1 for none.</summary>
        public int ServiceId => Request.Where(p => p.ReadOnly != 0 && p.BytePosition == 0).Select(p => Convert.ToInt32(p.Value, CultureInfo.InvariantCulture)).DefaultIfEmpty(-1).First();

        public List<Param> Defaults() => Request.Select(p => p.Clone()).ToList();
    }

    /// <summary>A flash session of an ECU memory with its flash job and data blocks (with their DATAFILE).</summary>
    internal sealed class FlashSession
    {
        public FlashSession(string uniqueName, XElement session, string job, List<Tuple<XElement, XElement>> blocks)
        {
            UniqueName = uniqueName;
            Session = session;
            Job = job;
            Blocks = blocks;
        }

        public string UniqueName { get; }

        public XElement Session { get; }

        public string Job { get; }

        public List<Tuple<XElement, XElement>> Blocks { get; }
    }

    /// <summary>A request, response or comparam parameter with its value, limits and position in the PDU.</summary>
    internal sealed class Param : IDSRequestParameter, IDSDiagnosticParameterExtended, IDSRangeInfo, IDSRequestParameterOptions
    {
        public string ShortName { get; set; }

        public string LongName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string Semantic { get; set; } = string.Empty;

        public string ShortNamePath { get; set; }

        public string ShortPath { get; set; } = string.Empty;

        public string DisplayName => ShortName;

        public string DisplayPath => ShortNamePath;

        public string Unit { get; set; } = string.Empty;

        public DataTypes ParameterType { get; set; }

        public DisplayModeFlags DisplayMode { get; set; } = DisplayModeFlags.Decimal;

        public object Value { get; set; }

        public object DefaultValue { get; set; }

        public object Min { get; set; }

        public object Max { get; set; }

        public int ReadOnly { get; set; }

        public int BytePosition { get; set; } = -1;

        public int BitPosition { get; set; }

        /// <summary>Gets or sets the length in bits (0: as long as the value).</summary>
        public int Length { get; set; }

        public string ErrorText { get; set; } = string.Empty;

        public ValueRangeInformations ValueRangeInformation { get; set; }

        /// <summary>Gets or sets the DTC-DOP whose DTCs the parameter holds.</summary>
        public XElement Dtcs { get; set; }

        public IDSRangeInfo RangeInfo => this;

        /// <summary>Gets the texttable values offered: none, the subset has no TEXTTABLE compu methods.</summary>
        public IDSRequestParameterOptions RequestParameterOptions => this;

        object IDSRangeInfo.MinValue => Min;

        object IDSRangeInfo.MaxValue => Max;

        int IDSRequestParameterOptions.Count => 0;

        IDSRequestParameterOption IDSRequestParameterOptions.this[int index] => throw new ArgumentOutOfRangeException(nameof(index));

        private bool Signed => ParameterType == DataTypes.INT8 || ParameterType == DataTypes.INT16 || ParameterType == DataTypes.INT32 || ParameterType == DataTypes.INT64;

        private int Bits => Length > 0 ? Length
            : ParameterType == DataTypes.INT8 || ParameterType == DataTypes.UINT8 ? 8
            : ParameterType == DataTypes.INT16 || ParameterType == DataTypes.UINT16 ? 16
            : ParameterType == DataTypes.INT64 || ParameterType == DataTypes.UINT64 || ParameterType == DataTypes.DOUBLE ? 64 : 32;

        /// <summary>Codes the parameters into a PDU, each at its byte position or after the one before.</summary>
        public static byte[] Pdu(IEnumerable<Param> parameters)
        {
            var pdu = new List<byte>();
            int next = 0;
            foreach (var param in parameters)
            {
                byte[] bytes = param.Bytes();
                int position = param.BytePosition >= 0 ? param.BytePosition : next;
                while (pdu.Count < position + bytes.Length)
                {
                    pdu.Add(0);
                }

                for (int i = 0; i < bytes.Length; i++)
                {
                    pdu[position + i] |= bytes[i];
                }

                next = position + bytes.Length;
            }

            return pdu.ToArray();
        }

        /// <summary>Reads the parameters from a PDU; throws InvalidDataException if it does not hold them.</summary>
        public static void Read(List<Param> parameters, byte[] pdu)
        {
            int next = 0;
            foreach (var param in parameters)
            {
                int position = param.BytePosition >= 0 ? param.BytePosition : next;
                object value = param.Decode(pdu, position);
                if (param.ReadOnly != 0 && !Equals(value, param.DefaultValue))
                {
                    throw new InvalidDataException(param.ShortName + " is not " + param.DefaultValue + ".");
                }

                param.Value = value;
                param.Check();
                next = position + param.Bytes().Length;
            }

            if (next != pdu.Length)
            {
                throw new InvalidDataException("The PDU has " + pdu.Length + " bytes, the request " + next + ".");
            }
        }

        public static Param Text(string name, string path, object value) =>
            new Param { ShortName = name, ShortNamePath = path, ParameterType = DataTypes.STRING, Value = value, DefaultValue = value };

        public Param Clone() => (Param)MemberwiseClone();

        public object Parse(object value) => ValuesFormater.ValuesFromType(ParameterType, value);

        /// <summary>Sets the value (converted to the parameter's type) and checks it against the limits.</summary>
        public void Set(object value)
        {
            Value = Parse(value);
            Check();
        }

        /// <summary>Gets the lowest or highest value the coded length holds (integers only).</summary>
        public object Limit(bool highest)
        {
            if (ParameterType > DataTypes.UINT64)
            {
                return null;
            }

            int bits = Math.Min(Bits, 63);
            return Signed ? Parse(highest ? (1L << (bits - 1)) - 1 : -(1L << (bits - 1))) : Parse(highest ? (1UL << bits) - 1 : 0UL);
        }

        /// <summary>Codes the value into its bytes (at its bit position, big endian).</summary>
        public byte[] Bytes()
        {
            if (Value is string || Value is byte[])
            {
                byte[] data = Value as byte[] ?? (ParameterType == DataTypes.UNICODE2STRING ? Encoding.BigEndianUnicode : Encoding.ASCII).GetBytes((string)Value);
                return Length > 0 ? data.Concat(new byte[Length / 8]).Take(Length / 8).ToArray() : data;
            }

            int bits = Bits;
            ulong raw = Value is float single ? BitConverter.ToUInt32(BitConverter.GetBytes(single), 0)
                : Value is double number ? (ulong)BitConverter.DoubleToInt64Bits(number)
                : Signed ? unchecked((ulong)Convert.ToInt64(Value, CultureInfo.InvariantCulture)) : Convert.ToUInt64(Value, CultureInfo.InvariantCulture);
            // The IS-HIGHLOW-BYTE-ORDER attribute of DIAG-CODED-TYPE is not read, so a value whose
            // type sets it to false is still coded high byte first here, unlike ODX, where false
            // means the low byte comes first.
            raw = (bits < 64 ? raw & ((1UL << bits) - 1) : raw) << BitPosition;
            int count = (BitPosition + bits + 7) / 8;
            return Enumerable.Range(0, count).Select(i => (byte)(raw >> (8 * (count - 1 - i)))).ToArray();
        }

        private object Decode(byte[] pdu, int position)
        {
            int count = Value is string || Value is byte[] ? (Length > 0 ? Length / 8 : pdu.Length - position) : (BitPosition + Bits + 7) / 8;
            if (position + count > pdu.Length || count < 0)
            {
                throw new InvalidDataException("The PDU is too short for " + ShortName + ".");
            }

            byte[] data = pdu.Skip(position).Take(count).ToArray();
            if (Value is string)
            {
                return (ParameterType == DataTypes.UNICODE2STRING ? Encoding.BigEndianUnicode : Encoding.ASCII).GetString(data).TrimEnd('\0');
            }

            if (Value is byte[])
            {
                return data;
            }

            int bits = Bits;
            ulong raw = data.Aggregate(0UL, (r, b) => (r << 8) | b) >> BitPosition;
            raw = bits < 64 ? raw & ((1UL << bits) - 1) : raw;
            return Parse(ParameterType == DataTypes.FLOAT ? BitConverter.ToSingle(BitConverter.GetBytes((uint)raw), 0)
                : ParameterType == DataTypes.DOUBLE ? BitConverter.Int64BitsToDouble((long)raw)
                : Signed && bits < 64 && ((raw >> (bits - 1)) & 1) != 0 ? unchecked((long)(raw | ~((1UL << bits) - 1)))
                : Signed ? (object)(long)raw : raw);
        }

        private void Check()
        {
            var state = ReadOnly != 0 && !Equals(Value, DefaultValue) ? ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_NOT_EQUAL
                : Min != null && Compare(Value, Min) < 0 ? ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_TOO_LOW
                : Max != null && Compare(Value, Max) > 0 ? ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_TOO_HIGH
                : ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_VALID;
            ValueRangeInformation = state;
            ErrorText = state == ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_VALID ? string.Empty
                : string.Format(CultureInfo.InvariantCulture, "{0}: {1} is not in [{2}, {3}].", ShortName, Value, Min, Max);
        }

        private static int Compare(object value, object limit) =>
            Convert.ToDecimal(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(limit, CultureInfo.InvariantCulture));
    }
}
