// Stand-in for the logical links of the diagnostics device and what they hand out (services, jobs, control primitives,
// protocol parameter set, fault read services, connection check), with the simulated ECU behind each link.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.Stubs
{
    /// <summary>
    /// A logical link the device runs. Its simulated ECU answers a service positively with the request's parameters and PDU
    /// (service id + 0x40), reports the database's DTCs not yet cleared, their environment data, and clears them; it answers
    /// a request value out of its limits with NRC 0x31 and an unknown PDU with NRC 0x11 or 0x13.
    /// </summary>
    internal sealed class Link : IDSLogicalLink
    {
        private readonly DiagnosticsDevice device;
        private readonly Odx odx;
        private readonly List<XElement> dtcs;
        private bool plugged;

        public Link(DiagnosticsDevice device, Odx odx, LinkDef definition)
        {
            this.device = device;
            this.odx = odx;
            Definition = definition;
            dtcs = odx.Dtcs(definition.Layer);
            var flashJobs = new HashSet<string>(odx.FlashSessions(definition.Layer).Select(s => s.Job));
            foreach (var comm in odx.Comms(definition.Layer))
            {
                (comm.IsJob ? Jobs : comm.Semantic == "COMMUNICATION" ? Primitives : Services).Add(new Item(this, comm, flashJobs.Contains(comm.ShortName)));
            }

            HexService = new Item(this, null, false);
            var comparams = new ComparamSet(this, odx.Comparams(definition.Layer));
            ProtocolParameterSet = comparams;
            Active = comparams.Defaults().ToDictionary(p => p.ShortName, p => p.Value);
            Func<string, bool, List<Item>> services = (semantic, withDtc) =>
                Services.Where(i => i.Comm.Semantic == semantic && i.Comm.Request.Any(p => p.Dtcs != null) == withDtc).ToList();
            var faultServices = new FaultServices(this);
            faultServices.AddRange(services("FAULTREAD", false).Select(read => new FaultService(this, faultServices, read,
                services("FAULTREAD", true), services("FAULTCLEAR", true), services("FAULTCLEAR", false))));
            ParameterizedServices = faultServices;
            ConnectionCheckOptions = new CheckOptions(device, definition);
        }

        public LinkDef Definition { get; }

        public DiagnosticsDevice Device => device;

        public string ShortName => Definition.ShortName;

        public LogicalLinkConnectionState ConnectionState =>
            !device.IsConnected ? LogicalLinkConnectionState.LOGICAL_LINK_STATE_DISCONNECTED
            : plugged || !device.Check(Definition).StartUnplugged ? LogicalLinkConnectionState.LOGICAL_LINK_STATE_CONNECTED
            : LogicalLinkConnectionState.LOGICAL_LINK_STATE_UNPLUGGED;

        public IDSParameterizedServices ParameterizedServices { get; }

        public IDSDiagnosticItemProtocolParameterSet ProtocolParameterSet { get; }

        public IDSDiagnosticsServices DiagnosticsServices => new ItemList(Services);

        public IDSControlPrimitives ControlPrimitives => new ItemList(Primitives);

        public IDSDiagnosticJobs DiagnosticJobs => new ItemList(Jobs);

        public IDSDiagnosticItemServices HexService { get; }

        /// <summary>Gets the first control primitive, the one that starts the communication.</summary>
        public IDSDiagnosticItemPrimitives StartComm => Primitives.FirstOrDefault();

        public IDSConnectionCheckOptions ConnectionCheckOptions { get; }

        /// <summary>Gets the active comparam values by short name.</summary>
        public Dictionary<string, object> Active { get; }

        internal List<Item> Services { get; } = new List<Item>();

        internal List<Item> Primitives { get; } = new List<Item>();

        internal List<Item> Jobs { get; } = new List<Item>();

        /// <summary>Gets the name of the link to the ECU (of the base variant link for an ECU variant).</summary>
        private string Ecu => Definition.Parent.Length > 0 ? Definition.Parent : ShortName;

        public void ExecuteHexService(double cyclicTime, object pdu, IDSDiagnosticResult result, out IDSDiagnosticExecuteAccessor executeAccessor)
        {
            executeAccessor = new Accessor();
            AnswerPdu(null, (byte[])pdu, result);
        }

        public object[] GetDTCInformation(int[] dtcNumbers) =>
            dtcNumbers.Select(n => dtcs.FirstOrDefault(d => Code(d) == n)).Where(d => d != null).Select(d => (object)new object[]
            {
                Odx.Text(d, "DESC"), new string[0], Odx.Text(d, "DISPLAY-TROUBLE-CODE"), (int?)d.Element("LEVEL") ?? 0,
                Odx.Text(d, "LONG-NAME"), (int)Code(d), Odx.Name(d), Odx.Text(d, "TEXT"),
            }).ToArray();

        /// <summary>Takes the link off the ECU (the platform connected or disconnected).</summary>
        internal void Reset() => plugged = false;

        internal object Setting(string key) => device.Setting(ShortName + "/" + key);

        internal void Setting(string key, object value) => device.Setting(ShortName + "/" + key, value);

        /// <summary>Finds a DTC of the link by display trouble code, short name or trouble code (decimal or 0x hex).</summary>
        internal XElement Dtc(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
            bool hex = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
            bool number = long.TryParse(hex ? text.Substring(2) : text, hex ? NumberStyles.AllowHexSpecifier : NumberStyles.Integer, CultureInfo.InvariantCulture, out long code);
            return dtcs.FirstOrDefault(d => Odx.Text(d, "DISPLAY-TROUBLE-CODE") == text || Odx.Name(d) == text || (number && Code(d) == code));
        }

        /// <summary>Sends a request: fails it when the link does not communicate, else delivers the ECU's response.</summary>
        internal void Answer(Comm comm, IDSDiagnosticResult result, Func<Tuple<IDSDiagnosticParameter[], ResponseStateFlag, string>> respond)
        {
            bool startComm = comm != null && comm == (StartComm as Item)?.Comm;
            string failure = !device.IsConnected ? "the platform is disconnected"
                : ConnectionState == LogicalLinkConnectionState.LOGICAL_LINK_STATE_UNPLUGGED && !startComm ? "the logical link is unplugged" : null;
            if (failure != null)
            {
                result.RequestFailed((comm?.ShortName ?? "The PDU") + " cannot be sent on " + ShortName + ": " + failure + ".", unchecked((uint)DiagnosticsDevice.NotConnected));
                result.RequestFinished();
                return;
            }

            var response = respond();
            if (startComm && response.Item2 != ResponseStateFlag.eST_NRC)
            {
                Plug();
            }

            result.NewResults(response.Item1.Length, response.Item1, response.Item2, DateTime.Now, response.Item3);
            result.RequestFinished();
        }

        /// <summary>Sends a raw PDU as the request of <paramref name="comm"/> (null: of the service the PDU is one of).</summary>
        internal void AnswerPdu(Comm comm, byte[] pdu, IDSDiagnosticResult result)
        {
            var candidates = comm != null ? new List<Comm> { comm } : Services.Concat(Primitives).Select(i => i.Comm).ToList();
            foreach (var candidate in candidates)
            {
                var request = candidate.Defaults();
                try
                {
                    Param.Read(request, pdu);
                    Answer(candidate, result, () => Respond(candidate, request));
                    return;
                }
                catch (Exception e) when (e is InvalidDataException || e is FormatException || e is OverflowException)
                {
                }
            }

            bool known = pdu.Length > 0 && candidates.Any(c => c.ServiceId == pdu[0]);
            Answer(null, result, () => Negative(pdu, known ? 0x13 : 0x11));
        }

        /// <summary>The simulated ECU's response to a request.</summary>
        internal Tuple<IDSDiagnosticParameter[], ResponseStateFlag, string> Respond(Comm comm, List<Param> request)
        {
            if (comm.IsJob)
            {
                return Response(request.Select(p => p.Clone()), ResponseStateFlag.eST_DONE, new byte[0]);
            }

            byte[] pdu = Param.Pdu(request);
            var dtcParam = request.FirstOrDefault(p => p.Dtcs != null);
            var dtc = dtcParam == null ? null : Dtc(dtcParam.Value);
            if (request.Any(p => p.ValueRangeInformation != ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_VALID)
                || (dtcParam != null && (dtc == null || (comm.Semantic == "FAULTREAD" && device.Cleared(Ecu).Contains(Code(dtc))))))
            {
                return Negative(pdu, 0x31);
            }

            if (comm.SendOnly)
            {
                return Response(new Param[0], ResponseStateFlag.eST_NONE, new byte[0]);
            }

            var response = request.Select(p => p.Clone()).ToList();
            var serviceId = response.FirstOrDefault(p => p.ReadOnly != 0 && p.BytePosition == 0);
            if (serviceId != null)
            {
                serviceId.Value = serviceId.Parse(Convert.ToInt32(serviceId.Value, CultureInfo.InvariantCulture) + 0x40);
            }

            var data = new List<byte>(Param.Pdu(response));
            if (comm.Semantic == "FAULTREAD")
            {
                var found = dtc != null ? new List<XElement> { dtc } : dtcs.Where(d => !device.Cleared(Ecu).Contains(Code(d))).ToList();
                for (int i = 0; i < found.Count; i++)
                {
                    var dop = found[i].Parent.Parent;
                    var code = odx.Param(dop, dop, Odx.Text(found[i], "TROUBLE-CODE"));
                    code.ShortNamePath = code.ShortName + "[" + i + "]";
                    code.BytePosition = data.Count;
                    response.Add(code);
                    response.Add(Param.Text(" Display trouble code", code.ShortNamePath + "/Display trouble code", Odx.Text(found[i], "DISPLAY-TROUBLE-CODE")));
                    data.AddRange(code.Bytes());
                }

                foreach (var environment in odx.EnvDatas(Definition.Layer).Where(e => dtc != null
                    && (e.Element("ALL-VALUE") != null || e.Descendants("DTC-VALUE").Any(v => (long)v == Code(dtc)))))
                {
                    foreach (var element in environment.Element("PARAMS")?.Elements("PARAM") ?? Enumerable.Empty<XElement>())
                    {
                        var param = odx.Param(element, odx.Ref(element, "DOP-REF"), null);
                        param.ShortNamePath = Odx.Name(environment) + "/" + param.ShortName;
                        param.BytePosition = data.Count;
                        response.Add(param);
                        data.AddRange(param.Bytes());
                    }
                }
            }
            else if (comm.Semantic == "FAULTCLEAR")
            {
                device.Cleared(Ecu).UnionWith(dtc != null ? new[] { Code(dtc) } : dtcs.Select(Code));
                foreach (var service in ParameterizedServices)
                {
                    device.Fire<IDtcInstrumentEvents>(e => e.OnDTCsChanged(ShortName, service.ParameterizedServiceUniqueName));
                }
            }

            return Response(response, ResponseStateFlag.eST_DONE, data.ToArray());
        }

        private static long Code(XElement dtc) => (long)dtc.Element("TROUBLE-CODE");

        private static Tuple<IDSDiagnosticParameter[], ResponseStateFlag, string> Response(IEnumerable<Param> parameters, ResponseStateFlag state, byte[] pdu) =>
            Tuple.Create(parameters.ToArray<IDSDiagnosticParameter>(), state, ValuesFormater.FormatBytefieldAsString(pdu));

        /// <summary>A negative response: 0x7F, the request's service id and the response code.</summary>
        private static Tuple<IDSDiagnosticParameter[], ResponseStateFlag, string> Negative(byte[] request, int code)
        {
            byte[] pdu = { 0x7F, request.Length > 0 ? request[0] : (byte)0, (byte)code };
            var names = new[] { "SID_NR", "SIDRQ_NR", "NRC" };
            return Response(names.Select((name, i) => new Param
            {
                ShortName = name, ShortNamePath = name, ParameterType = DataTypes.UINT8, Length = 8, BytePosition = i, Value = pdu[i], DefaultValue = pdu[i],
            }), ResponseStateFlag.eST_NRC, pdu);
        }

        private void Plug()
        {
            var before = ConnectionState;
            plugged = true;
            if (ConnectionState != before)
            {
                device.Fire<IDtcInstrumentEvents>(e => e.OnLogicalLinkChanged(ShortName, string.Empty));
            }
        }
    }

    /// <summary>A service, job or control primitive of a link (the hex service when it has no DIAG-COMM).</summary>
    internal class Item : IDSDiagnosticItemServices, IDSDiagnosticItemJobs, IDSDiagnosticItemPrimitives
    {
        private readonly bool flashJob;

        public Item(Link link, Comm comm, bool flashJob)
        {
            Link = link;
            Comm = comm;
            this.flashJob = flashJob;
        }

        public virtual string ShortName => Comm?.ShortName ?? "HEXSERVICE";

        public string LongName => Odx.Text(Comm?.Element, "LONG-NAME");

        public string Description => Odx.Text(Comm?.Element, "DESC");

        public string Semantic => Comm?.Semantic ?? string.Empty;

        public int ServiceID => Comm?.ServiceId ?? -1;

        public DiagnosticsJobType JobType => flashJob ? DiagnosticsJobType.cdtFlash : DiagnosticsJobType.cdtNormal;

        public bool HasOperation => Comm != null;

        public bool SuppressPositiveResponse => Comm?.SendOnly == true;

        internal Comm Comm { get; }

        protected Link Link { get; }

        public void Execute(double cyclicTime, int count, string[] paths, object[] values, IDSDiagnosticResult result, out IDSDiagnosticExecuteAccessor executeAccessor)
        {
            executeAccessor = new Accessor();
            Answer(Values(count, paths, values), result);
        }

        public void ExecuteSync(int count, string[] paths, object[] values, IDSDiagnosticResult result) => Answer(Values(count, paths, values), result);

        public void ExecutePduSync(object pdu, IDSDiagnosticResult result) => Link.AnswerPdu(Comm, (byte[])pdu, result);

        public void RequestParametersChanged(int count, string[] paths, object[] values, string changedParameterPath, IDSRequestParameterChangedResult result)
        {
            List<Param> parameters;
            try
            {
                parameters = Values(count, paths, values);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                result.OnUpdateRequestParametersFailed();
                return;
            }

            result.OnUpdateRequestParameters(new ParamList(parameters), Comm == null || Comm.IsJob ? new byte[0] : Param.Pdu(parameters));
        }

        public void GetShortNameFunctionalClasses(out int count, out string[] shortNames) => count = (shortNames = FunctionalClasses("SHORT-NAME")).Length;

        public void GetDisplayFunctionalClasses(ref int count, ref string[] displayNames) => count = (displayNames = FunctionalClasses("SHORT-NAME")).Length;

        public void GetDisplayFunctionalClassesLongNames(ref int count, ref string[] longNames) => count = (longNames = FunctionalClasses("LONG-NAME")).Length;

        public void GetDisplayFunctionalClassesDescriptions(ref int count, ref string[] descriptions) => count = (descriptions = FunctionalClasses("DESC")).Length;

        /// <summary>The request parameters with their defaults, the given values set (constants keep theirs).</summary>
        internal List<Param> Values(int count, string[] paths, object[] values)
        {
            var parameters = Defaults();
            for (int i = 0; i < count; i++)
            {
                parameters.FirstOrDefault(p => p.ShortNamePath == paths[i] && p.ReadOnly == 0)?.Set(values[i]);
            }

            return parameters;
        }

        internal virtual List<Param> Defaults() => Comm?.Defaults() ?? new List<Param>();

        protected virtual void Answer(List<Param> request, IDSDiagnosticResult result) => Link.Answer(Comm, result, () => Link.Respond(Comm, request));

        private string[] FunctionalClasses(string element) => Comm?.FunctClasses.Select(f => Odx.Text(f, element)).ToArray() ?? new string[0];
    }

    /// <summary>
    /// The comparams of a link: executing it makes the given values active (and tells the extension); it keeps the configured values.
    /// </summary>
    internal sealed class ComparamSet : Item, IDSDiagnosticItemProtocolParameterSet
    {
        private readonly List<Param> comparams;

        public ComparamSet(Link link, List<Param> comparams)
            : base(link, null, false) => this.comparams = comparams;

        public override string ShortName => Odx.Name(Link.Definition.Protocol);

        /// <summary>Copies comparam data, the class of each taken from <paramref name="classOf"/> where it knows one.</summary>
        public static ComparamDatas Copy(IComparamDatas datas, Func<string, string> classOf = null)
        {
            var copy = new ComparamDatas { ComparamsHandling = datas.ComparamsHandling };
            copy.AddRange(datas.Select(d => (IComparamData)new ComparamData
            {
                ShortName = (d as ComparamData)?.ShortName ?? d.ShortNamePath,
                ShortNamePath = d.ShortNamePath,
                Class = classOf?.Invoke(d.ShortNamePath) ?? d.Class,
                DataType = d.DataType,
                Value = d.Value,
                DefaultValue = (d as ComparamData)?.DefaultValue,
                ActiveValue = d.ActiveValue,
            }));
            return copy;
        }

        /// <summary>The comparams with their database, configured and active values.</summary>
        public static ComparamDatas Datas(List<Param> comparams, IComparamDatas configured, IDictionary<string, object> active)
        {
            var datas = new ComparamDatas { ComparamsHandling = configured?.ComparamsHandling ?? ProtocolParameterSetHandling.UseODXValues };
            datas.AddRange(comparams.Select(c => (IComparamData)new ComparamData
            {
                ShortName = c.ShortName,
                ShortNamePath = c.ShortName,
                Class = c.Semantic,
                DataType = c.ParameterType,
                DefaultValue = c.DefaultValue,
                Value = configured != null && configured.Contains(c.ShortName) ? configured[c.ShortName].Value : c.DefaultValue,
                ActiveValue = active != null && active.TryGetValue(c.ShortName, out object value) ? value : null,
            }));
            return datas;
        }

        public IComparamDatas GetActiveValues() => Datas(comparams, Link.Device.Comparams(Link.ShortName), Link.Active);

        public IComparamDatas GetSerializedValues() => GetActiveValues();

        public void SerializeValues(IComparamDatas comparamDatas) => Link.Device.Comparams(Link.ShortName, Copy(comparamDatas));

        public IComparamDatas GetComparamClasses(IComparamDatas comparamDatas) =>
            Copy(comparamDatas, path => comparams.FirstOrDefault(c => c.ShortName == path)?.Semantic);

        /// <summary>The comparams with their database values, or the configured ones when those are to be used.</summary>
        internal override List<Param> Defaults()
        {
            var configured = Link.Device.Comparams(Link.ShortName);
            bool useConfigured = configured?.ComparamsHandling == ProtocolParameterSetHandling.UseConfiguredValues;
            return comparams.Select(c =>
            {
                var param = c.Clone();
                if (useConfigured && configured.Contains(c.ShortName))
                {
                    param.Set(configured[c.ShortName].Value);
                }

                return param;
            }).ToList();
        }

        protected override void Answer(List<Param> request, IDSDiagnosticResult result)
        {
            foreach (var param in request)
            {
                Link.Active[param.ShortName] = param.Value;
            }

            result.NewResults(request.Count, request.ToArray<IDSDiagnosticParameter>(), ResponseStateFlag.eST_DONE, DateTime.Now, string.Empty);
            result.RequestFinished();
            Link.Device.Fire<IDiagExtensionEvents>(e => e.OnProtocolParameterSetExecuted(Link.ShortName));
        }
    }

    /// <summary>A fault read service with the environment read and clear services of its link.</summary>
    internal sealed class FaultService : IDSParameterizedService
    {
        private readonly Link link;
        private readonly FaultServices owner;
        private readonly Item read;
        private readonly Choices environmentReads, clearSingles, clearAlls;

        public FaultService(Link link, FaultServices owner, Item read, List<Item> environmentReads, List<Item> clearSingles, List<Item> clearAlls)
        {
            this.link = link;
            this.owner = owner;
            this.read = read;
            this.environmentReads = new Choices(link, read.ShortName + "/envread", environmentReads);
            this.clearSingles = new Choices(link, read.ShortName + "/clearsingle", clearSingles);
            this.clearAlls = new Choices(link, read.ShortName + "/clearall", clearAlls);
        }

        public string ShortName => read.ShortName;

        public string LongName => read.LongName;

        public string Description => read.Description;

        public string DisplayName => read.ShortName;

        public string ParameterizedServiceUniqueName => read.ShortName;

        public int Selected => owner.DefaultItem == ShortName ? 1 : 0;

        public IDSParameterizedEnvreads ParameterizedEnvreads => environmentReads;

        public IDSParameterizedFaultclearSingles ParameterizedFaultclearSingles => clearSingles;

        public IDSParameterizedFaultclearAlls ParameterizedFaultclearAlls => clearAlls;

        public void ExecuteReadDTC(IDSDiagnosticResult result, ref string[] externalParameters, ref IDSRequestParameters requestParameters, ref object pdu)
        {
            externalParameters = environmentReads.Selected?.Item.Comm.Request.Where(p => p.ReadOnly == 0 && p.Dtcs == null).Select(p => p.ShortNamePath).ToArray() ?? new string[0];
            Send(read, null, new string[0], new object[0], result, out requestParameters, out pdu);
        }

        public void ExecuteClearAllDTCs(IDSDiagnosticResult result, out IDSRequestParameters requestParameters, out object pdu) =>
            Send(clearAlls.Selected?.Item, null, new string[0], new object[0], result, out requestParameters, out pdu);

        public void ExecuteClearSingleDTC(object dtc, IDSDiagnosticResult result, out IDSRequestParameters requestParameters, out object pdu) =>
            Send(clearSingles.Selected?.Item, dtc, new string[0], new object[0], result, out requestParameters, out pdu);

        public void ExecuteReadEnvironmentData(object dtc, IDSDiagnosticResult result, string[] externalParameters, object[] externalParameterValues, out IDSRequestParameters requestParameters, out object pdu) =>
            Send(environmentReads.Selected?.Item, dtc, externalParameters, externalParameterValues, result, out requestParameters, out pdu);

        /// <summary>Sends the service with its defaults, the given values and the DTC; throws ArgumentException for an unknown DTC.</summary>
        private void Send(Item item, object dtc, string[] paths, object[] values, IDSDiagnosticResult result, out IDSRequestParameters requestParameters, out object pdu)
        {
            if (item == null)
            {
                throw new System.Runtime.InteropServices.COMException("The logical link " + link.ShortName + " has no such service for " + ShortName + ".");
            }

            var request = item.Values(paths?.Length ?? 0, paths, values);
            if (dtc != null)
            {
                var found = link.Dtc(dtc) ?? throw new ArgumentException("The DTC " + dtc + " is not one of " + link.ShortName + ".", nameof(dtc));
                request.First(p => p.Dtcs != null).Set(Odx.Text(found, "TROUBLE-CODE"));
            }

            requestParameters = new ParamList(request);
            pdu = Param.Pdu(request);
            link.Answer(item.Comm, result, () => link.Respond(item.Comm, request));
        }
    }

    /// <summary>The fault read services of a link; the default one is kept by the device.</summary>
    internal sealed class FaultServices : List<IDSParameterizedService>, IDSParameterizedServices
    {
        private readonly Link link;

        public FaultServices(Link link) => this.link = link;

        public string DefaultItem
        {
            get => link.Setting("defaultservice") as string ?? this.FirstOrDefault()?.ParameterizedServiceUniqueName ?? string.Empty;
            set => link.Setting("defaultservice", value);
        }

        public IDSParameterizedService this[string uniqueName] => this.FirstOrDefault(s => s.ParameterizedServiceUniqueName == uniqueName);
    }

    /// <summary>The environment read, clear single or clear all services of a fault read service; the device keeps the selection.</summary>
    internal sealed class Choices : IDSParameterizedEnvreads, IDSParameterizedFaultclearSingles, IDSParameterizedFaultclearAlls
    {
        private readonly Link link;
        private readonly string key;
        private readonly List<Choice> choices;

        public Choices(Link link, string key, IEnumerable<Item> items)
        {
            this.link = link;
            this.key = key;
            choices = items.Select(i => new Choice(this, i)).ToList();
        }

        public Choice Selected => choices.FirstOrDefault(c => c.UniqueName == SelectedName);

        internal string SelectedName
        {
            get => link.Setting(key) as string ?? choices.FirstOrDefault()?.UniqueName;
            set => link.Setting(key, value);
        }

        IDSParameterizedEnvread IDSParameterizedEnvreads.Selected => Selected;

        IDSParameterizedFaultclearSingle IDSParameterizedFaultclearSingles.Selected => Selected;

        IDSParameterizedFaultclearAll IDSParameterizedFaultclearAlls.Selected => Selected;

        IEnumerator<IDSParameterizedEnvread> IEnumerable<IDSParameterizedEnvread>.GetEnumerator() => choices.GetEnumerator();

        IEnumerator<IDSParameterizedFaultclearSingle> IEnumerable<IDSParameterizedFaultclearSingle>.GetEnumerator() => choices.GetEnumerator();

        IEnumerator<IDSParameterizedFaultclearAll> IEnumerable<IDSParameterizedFaultclearAll>.GetEnumerator() => choices.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => choices.GetEnumerator();
    }

    internal sealed class Choice : IDSParameterizedEnvread, IDSParameterizedFaultclearSingle, IDSParameterizedFaultclearAll
    {
        private readonly Choices owner;

        public Choice(Choices owner, Item item)
        {
            this.owner = owner;
            Item = item;
        }

        public string ShortName => Item.ShortName;

        public string LongName => Item.LongName;

        public string Description => Item.Description;

        public string DisplayName => Item.ShortName;

        public string UniqueName => Item.ShortName;

        public int Selected => owner.SelectedName == UniqueName ? 1 : 0;

        internal Item Item { get; }

        public void Select() => owner.SelectedName = UniqueName;
    }

    /// <summary>The services, control primitives or jobs of a link.</summary>
    internal sealed class ItemList : IDSDiagnosticsServices, IDSControlPrimitives, IDSDiagnosticJobs
    {
        private readonly List<Item> items;

        public ItemList(List<Item> items) => this.items = items;

        IEnumerator<IDSDiagnosticItemServices> IEnumerable<IDSDiagnosticItemServices>.GetEnumerator() => items.Cast<IDSDiagnosticItemServices>().GetEnumerator();

        IEnumerator<IDSDiagnosticItem> IEnumerable<IDSDiagnosticItem>.GetEnumerator() => items.Cast<IDSDiagnosticItem>().GetEnumerator();

        IEnumerator<IDSDiagnosticItemJobs> IEnumerable<IDSDiagnosticItemJobs>.GetEnumerator() => items.Cast<IDSDiagnosticItemJobs>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    internal sealed class ParamList : List<IDSRequestParameter>, IDSRequestParameters
    {
        public ParamList(IEnumerable<Param> parameters)
            : base(parameters)
        {
        }
    }

    /// <summary>The connection check of a link: a working copy, serialized into the device.</summary>
    internal sealed class CheckOptions : IDSConnectionCheckOptions
    {
        private readonly DiagnosticsDevice device;
        private readonly LinkDef link;

        public CheckOptions(DiagnosticsDevice device, LinkDef link)
        {
            this.device = device;
            this.link = link;
            ConnectionCheckData = device.Check(link).Clone();
        }

        public IConnectionCheckData ConnectionCheckData { get; }

        public void ResetToSerializedValues() => device.Check(link).CopyTo(ConnectionCheckData);

        public void SerializeValues() => device.Check(link.ShortName, ConnectionCheckData.Clone());
    }

    /// <summary>Cancels an execution; one that ran synchronously has nothing left to cancel.</summary>
    internal sealed class Accessor : IDSDiagnosticExecuteAccessor
    {
        private readonly Action cancel;

        public Accessor(Action cancel = null) => this.cancel = cancel;

        public void Cancel() => cancel?.Invoke();
    }
}
