// Stand-in for the host's diagnostics device (the COM object behind an ECU diagnostics platform, with the host's
// diagnostics management it hands out): keeps the configuration the extension sets, reads the active database's ODX files
// (DiagnosticsDevice.Odx.cs), runs its logical links (DiagnosticsDevice.Link.cs) and raises its events at its connection points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using CONNECTDATA = System.Runtime.InteropServices.ComTypes.CONNECTDATA;
using System.Threading;
using System.Xml;
using torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.VariableDescription;
using torneTec.Common.VariableFramework.VariableDescriptionModel.Generation;
using torneTec.DiagnosticsInterfaces;
using torneTec.ExceptionLogger;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.KLine;

namespace torneTec.Stubs
{
    /// <summary>
    /// The diagnostics device. Its databases live in folders below its own (a folder per database, the files in ODX_DB);
    /// what the extension configures takes effect with the "finish configuration" command 39900 (12325: commit, 2: roll back).
    /// </summary>
    public sealed class DiagnosticsDevice : Device, IDSDiagDevice, IDSDiagDeviceDiagnostics, IDSDiagDevicePropertyPage, IDSCDiagMngDeviceAccess,
        IDSDiagDeviceFlashEcu, IGenerateVariableDescription, IDeviceConnectionOptionsProvider, IConnectionDeviceEvents, IMeasurementDeviceEvents,
        ICalibrationDeviceEvents, IConnectionPointContainer
    {
        internal const int NotConnected = unchecked((int)0x80040201);
        private const int FinishConfiguration = 39900, Commit = 12325, Rollback = 2;
        private const int Failed = unchecked((int)0x80004005), InvalidArgument = unchecked((int)0x80070057);
        private readonly string name, folder;
        private readonly Dictionary<Guid, Point> points;
        private readonly Dictionary<string, HashSet<long>> cleared = new Dictionary<string, HashSet<long>>();
        private readonly List<string[]> canInterfaceTypes = new List<string[]>();
        private State state = new State();
        private State committed;
        private Odx model;
        private List<Link> links;
        private string[] committedLinks = new string[0];
        private bool deselected, measuring;
        private Flash flash;
        private DisplayModeFlags displayRadix = DisplayModeFlags.Decimal;
        private bool mainWindowVisible = true;

        /// <summary>Creates the device <paramref name="name"/> that keeps its databases below <paramref name="folder"/>.</summary>
        public DiagnosticsDevice(string name, string folder)
        {
            this.name = name;
            this.folder = folder;
            committed = state.Clone();
            points = new[] { typeof(IDiagExtensionEvents), typeof(IDtcInstrumentEvents) }.ToDictionary(t => t.GUID, t => new Point(this, t));
        }

        public string OdxDatabaseName
        {
            get => state.Active;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    Get(value);
                }

                state.Active = string.IsNullOrEmpty(value) ? null : value;
                Invalidate();
            }
        }

        /// <summary>Gets whether the simulated diagnostic server runs: it does, in this process.</summary>
        public ServerStates ServerState => ServerStates.SERVER_STATE_RUNNING;

        /// <summary>Gets the host's diagnostics management, which the device stands in for as well.</summary>
        public object DiagnosticsManagement => this;

        public DisplayNameFlags DisplayName => DisplayNameFlags.ShortName;

        /// <summary>Gets or sets the radix numeric values are shown in; a change is told to the extension.</summary>
        public DisplayModeFlags DisplayRadix
        {
            get => displayRadix;
            set
            {
                displayRadix = value;
                Fire<IDtcInstrumentEvents>(e => e.OnDisplayDefaultsChanged());
            }
        }

        /// <summary>Gets 1 when the active database has files, that is the device is configured.</summary>
        public int DeviceActiveFlag => ActiveDb?.Files.Count > 0 ? 1 : 0;

        public IEnumerable<IDSLogicalLink> LogicalLinks => Links();

        /// <summary>Gets or sets whether the host's main window is visible; a change is told to the extension.</summary>
        public bool IsMainWindowVisible
        {
            get => mainWindowVisible;
            set
            {
                mainWindowVisible = value;
                Fire<IDiagExtensionEvents>(e => e.OnMainWindowVisibleStateChanged(value));
            }
        }

        /// <summary>Gets whether a flash session runs and has not yet reported its end.</summary>
        public bool IsExecutionRunning => flash?.Thread.IsAlive == true && !flash.Ended;

        public IConnectionCheckData GlobalConnectionCheckData
        {
            get => state.Global ?? (state.Global = ConnectionCheck.Default(ProtocolTypes.PROTOCOL_TYPE_ISO15765_3));
            set => state.Global = value?.Clone();
        }

        /// <summary>Gets the signals added to measurement rasters, as "raster/variable".</summary>
        public List<string> MeasuredSignals { get; } = new List<string>();

        internal bool IsConnected { get; private set; }

        private Db ActiveDb => state.Active != null && state.Dbs.TryGetValue(state.Active, out Db db) ? db : null;

        /// <summary>Raises an event at the connection point of <typeparamref name="T"/> to every sink advised there.</summary>
        public void Fire<T>(Action<T> call) where T : class
        {
            foreach (var sink in points[typeof(T).GUID].Sinks().OfType<T>())
            {
                try
                {
                    call(sink);
                }
                catch (Exception e)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(nameof(DiagnosticsDevice)).Error(e);
                }
            }
        }

        public int ExecuteCommand(int commandId, ref object parameter1, ref object parameter2, ref object parameter3, ref object parameter4)
        {
            int action = Convert.ToInt32(parameter1, CultureInfo.InvariantCulture);
            if (commandId != FinishConfiguration || (action != Commit && action != Rollback))
            {
                return InvalidArgument;
            }

            if (action == Rollback)
            {
                state = committed.Clone();
                foreach (var db in state.Dbs)
                {
                    Sync(db.Key, db.Value);
                }
            }
            else
            {
                foreach (string removed in committed.Dbs.Keys.Except(state.Dbs.Keys).Where(d => Directory.Exists(Folder(d))))
                {
                    if (Convert.ToBoolean(parameter2, CultureInfo.InvariantCulture))
                    {
                        Directory.Move(Folder(removed), Folder(removed) + ".bak" + DateTime.Now.Ticks);
                    }
                    else
                    {
                        Directory.Delete(Folder(removed), true);
                    }
                }

                if (Convert.ToBoolean(parameter3, CultureInfo.InvariantCulture) && DeviceActiveFlag != 0)
                {
                    GenerateVariableDescription(state.Active);
                }

                committed = state.Clone();
            }

            deselected = false;
            Invalidate();
            string[] names = Links().Select(l => l.ShortName).ToArray();
            if (!names.SequenceEqual(committedLinks))
            {
                committedLinks = names;
                Fire<IDtcInstrumentEvents>(e => e.OnLogicalLinksChanged());
            }

            return 0;
        }

        public void DeselectProject(out int result)
        {
            deselected = true;
            links = null;
            result = 0;
        }

        public void SignalAdded(string rasterName, string variableName) => MeasuredSignals.Add(rasterName + "/" + variableName);

        public void GenerateVariableDescription(string databaseName)
        {
            var db = Get(databaseName);
            if (db.Files.Count == 0)
            {
                throw new COMException("The database " + databaseName + " has no files to describe.", Failed);
            }

            VarDeskGenerator.Generate(databaseName);
            db.VariableDescription = true;
        }

        #region IDSDiagDevicePropertyPage

        public void GetDiagDeviceName(out string deviceName) => deviceName = name;

        public void GetDatabases(out int numberOfDatabases, out string[] databaseNames) =>
            numberOfDatabases = (databaseNames = state.Dbs.Keys.ToArray()).Length;

        public void AddDatabase(string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName) || state.Dbs.ContainsKey(databaseName))
            {
                throw new COMException("The database name '" + databaseName + "' is empty or taken.", InvalidArgument);
            }

            state.Dbs.Add(databaseName, new Db());
        }

        public void RemoveDatabase(string databaseName)
        {
            Get(databaseName);
            state.Dbs.Remove(databaseName);
            if (state.Active == databaseName)
            {
                OdxDatabaseName = null;
            }
        }

        public void RenameDatabase(string oldDatabaseName, string newDatabaseName)
        {
            var db = Get(oldDatabaseName);
            AddDatabase(newDatabaseName);
            state.Dbs[newDatabaseName] = db;
            state.Dbs.Remove(oldDatabaseName);
            if (Directory.Exists(Folder(oldDatabaseName)))
            {
                Directory.Move(Folder(oldDatabaseName), Folder(newDatabaseName));
            }

            if (state.Active == oldDatabaseName)
            {
                OdxDatabaseName = newDatabaseName;
            }
        }

        public void ExistVariableDescription(out int variableDescriptionFlag) => variableDescriptionFlag = ActiveDb?.VariableDescription == true ? 1 : 0;

        public void GetVehicleInformations(out ISelectedVehicleData selectedVehicle, out IVehicleInformationDatas vehicles)
        {
            var all = new VehicleInfos();
            all.AddRange(Model.All("VEHICLE-INFORMATION").Select(v => new VehicleInfo
            {
                ShortName = Odx.Name(v), LongName = Odx.Text(v, "LONG-NAME"), Description = Odx.Text(v, "DESC"),
            }));
            vehicles = all;
            var selected = all.FirstOrDefault(v => v.ShortName == ActiveDb?.Vehicle);
            selectedVehicle = new SelectedVehicleData { Selected = selected != null, SelectedVehicle = selected };
        }

        public void GetSelectedVehicle(out ISelectedVehicleData selectedVehicle) => GetVehicleInformations(out selectedVehicle, out _);

        public void SetSelectedVehicle(ISelectedVehicleData selectedVehicle) =>
            Active().Vehicle = selectedVehicle.Selected ? selectedVehicle.SelectedVehicle?.ShortName : null;

        public void RemoveSelectedVehicle() => Active().Vehicle = null;

        public void GetLogicalLinksDataBaseInfo(out int hideProtocolFunctionalGroupFlag, out int createVariableDescriptionFlag, out ILogicalLinkDatas logicalLinks)
        {
            var db = ActiveDb;
            hideProtocolFunctionalGroupFlag = db?.Hide == true ? 1 : 0;
            createVariableDescriptionFlag = db?.CreateVariableDescription == true ? 1 : 0;
            var datas = new LogicalLinkDatas();
            foreach (var definition in db?.Vehicle == null ? new List<LinkDef>() : Model.Links(db.Vehicle))
            {
                var data = db.Links.TryGetValue(definition.ShortName, out LogicalLinkData stored) ? stored.Copy()
                    : new LogicalLinkData { ProtocolType = definition.ProtocolType, PhysicalConnection = definition.Physical };
                data.CanInterface = data.CanInterface ?? new HardwareInterfaceData { AutomaticSelection = true };
                data.KLineInterface = data.KLineInterface ?? new HardwareInterfaceData { AutomaticSelection = true, Channel = "0" };
                data.EthernetInterface = data.EthernetInterface ?? new DoIpInterfaceData { AutomaticAssignment = true };
                data.ShortName = definition.ShortName;
                data.LongName = definition.LongName;
                data.Description = definition.Description;
                data.ParentShortName = definition.Parent;
                data.LocationType = definition.Type;
                data.ComparamDatas = ComparamSet.Datas(Model.Comparams(definition.Layer), Comparams(definition.ShortName), null);
                data.ConnectionCheckData = Check(definition).Clone();
                datas.Add(data);
            }

            logicalLinks = datas;
        }

        public void SetLogicalLinksDataBaseInfo(int hideProtocolFunctionalGroupFlag, int createVariableDescriptionFlag, ILogicalLinkDatas logicalLinks)
        {
            var db = Active();
            links = null;
            db.Hide = hideProtocolFunctionalGroupFlag != 0;
            db.CreateVariableDescription = createVariableDescriptionFlag != 0;
            for (int i = 0; i < logicalLinks.Count; i++)
            {
                var data = LogicalLinkData.From(logicalLinks[i]);
                db.Links[data.ShortName] = data;
                if (data.ComparamDatas != null)
                {
                    Comparams(data.ShortName, ComparamSet.Copy(data.ComparamDatas));
                }

                if (data.ConnectionCheckData != null)
                {
                    Check(data.ShortName, data.ConnectionCheckData.Clone());
                }
            }
        }

        /// <summary>Identifies the ECU variant below a base variant link: the first whose pattern the ECU's answers match, else the first.</summary>
        public string IdentifyVariant(ILogicalLinkData logicalLink)
        {
            var all = Model.Links(ActiveDb?.Vehicle);
            var variants = all.Where(d => d.Parent == logicalLink.ShortName && d.Parent.Length > 0).ToList();
            if (!all.Any(d => d.ShortName == logicalLink.ShortName))
            {
                throw new COMException("The logical link " + logicalLink.ShortName + " is not one of the selected vehicle.", InvalidArgument);
            }

            var identified = variants.FirstOrDefault(v => v.Layer.Descendants("ECU-VARIANT-PATTERN").Any(pattern => pattern.Descendants("MATCHING-PARAMETER").All(m =>
            {
                var ecu = new Link(this, Model, v);
                var comm = Model.Comms(v.Layer).FirstOrDefault(c => c.ShortName == Odx.SnRef(m, "DIAG-COMM-SNREF"));
                var answer = comm == null ? null : ecu.Respond(comm, comm.Defaults()).Item1.OfType<Param>().FirstOrDefault(p => p.ShortName == Odx.SnRef(m, "OUT-PARAM-IF-SNREF"));
                return answer != null && Equals(answer.Value, answer.Parse(Odx.Text(m, "EXPECTED-VALUE")));
            })));
            return (identified ?? variants.FirstOrDefault())?.ShortName ?? string.Empty;
        }

        public void GetVariableDescriptionConfiguration(out int useProtocol, out int generateDtcMeasurements, out int useBaseVariantShortName, out int addMeasurementsAdditionalToParameters)
        {
            int[] flags = ActiveDb?.VariableDescriptionConfiguration ?? new int[4];
            useProtocol = flags[0];
            generateDtcMeasurements = flags[1];
            useBaseVariantShortName = flags[2];
            addMeasurementsAdditionalToParameters = flags[3];
        }

        public void SetVariableDescriptionConfiguration(int useProtocol, int generateDtcMeasurements, int useBaseVariantShortName, int addMeasurementsAdditionalToParameters) =>
            Active().VariableDescriptionConfiguration = new[] { useProtocol, generateDtcMeasurements, useBaseVariantShortName, addMeasurementsAdditionalToParameters };

        public void GetOdxTemplate(string databaseName, OdxTemplate odxTemplate)
        {
            var stored = Get(databaseName).Template;
            if (stored != null)
            {
                odxTemplate.Name = stored.Name;
                odxTemplate.Version = stored.Version;
                odxTemplate.OdxVersion = stored.OdxVersion;
                odxTemplate.Description = stored.Description;
                odxTemplate.FullPath = stored.FullPath;
                odxTemplate.IsCustom = stored.IsCustom;
                odxTemplate.IsBinary = stored.IsBinary;
                odxTemplate.Files = stored.Files.ToList();
            }
        }

        public void SetOdxTemplate(string databaseName, IOdxTemplateInernal odxTemplate) => Get(databaseName).Template = new OdxTemplate
        {
            Name = odxTemplate.Name,
            Version = odxTemplate.Version,
            OdxVersion = odxTemplate.OdxVersion,
            Description = odxTemplate.Description,
            FullPath = odxTemplate.FullPath,
            IsCustom = odxTemplate.IsCustom,
            IsBinary = (odxTemplate as OdxTemplate)?.IsBinary == true,
            Files = (odxTemplate as OdxTemplate)?.Files.ToList() ?? new List<string>(),
        };

        public void RemoveOdxTemplate(string databaseName) => Get(databaseName).Template = null;

        /// <summary>Gets the ODX version set for the database, else the MODEL-VERSION of its files.</summary>
        public void GetOdxVersion(string databaseName, ref OdxVersion odxVersion)
        {
            var db = Get(databaseName);
            if (db.Version != OdxVersionType.Undefined)
            {
                odxVersion = db.Version;
                return;
            }

            string version = (string.IsNullOrEmpty(databaseName) || databaseName == state.Active ? Model : Read(databaseName)).ModelVersion;
            odxVersion = version == "2.2.0" ? OdxVersionType.V220 : version?.StartsWith("2.0", StringComparison.Ordinal) == true ? OdxVersionType.V201 : OdxVersionType.Undefined;
        }

        public void SetOdxVersion(string databaseName, OdxVersion odxVersion) => Get(databaseName).Version = odxVersion;

        public void GetAutomaticOdxVersionDetection(string databaseName, out int automatic) => automatic = Get(databaseName).AutomaticVersion ? 1 : 0;

        public void SetAutomaticOdxVersionDetection(string databaseName, int automatic) => Get(databaseName).AutomaticVersion = automatic != 0;

        public void GetOptimizeDatabase(string databaseName, out int optimize) => optimize = Get(databaseName).Optimize ? 1 : 0;

        public void SetOptimizeDatabase(string databaseName, int optimize) => Get(databaseName).Optimize = optimize != 0;

        public void GetOptimizeDatabase201(string databaseName, out int optimize) => optimize = Get(databaseName).Optimize201 ? 1 : 0;

        public void SetOptimizeDatabase201(string databaseName, int optimize) => Get(databaseName).Optimize201 = optimize != 0;

        public void GetTransformatorVersion(string databaseName, out string transformatorVersion) => transformatorVersion = Get(databaseName).Transformator;

        public void SetTransformatorVersion(string databaseName, string transformatorVersion) => Get(databaseName).Transformator = transformatorVersion ?? string.Empty;

        /// <summary>
        /// Gets the DoIP entities of the selected vehicle's DoIP links as "Type=Entity;Ip=..;La=0x..;EntityId=..;GroupId=..;Vin=..":
        /// the address is the option EthernetInterface=address of <paramref name="options"/>, else this machine's loopback; La is
        /// the link's CP_DoIPLogicalEcuAddress, the ids (hex) and VIN are those configured for the link.
        /// </summary>
        public void GetAvailableEthernetInterfaces(string options, out int count, out string[] interfaces)
        {
            string address = (options ?? string.Empty).Split(';').Select(o => o.Trim()).Where(o => o.StartsWith("EthernetInterface=", StringComparison.Ordinal))
                .Select(o => o.Substring("EthernetInterface=".Length)).FirstOrDefault() ?? IPAddress.Loopback.ToString();
            var db = ActiveDb;
            interfaces = (db?.Vehicle == null ? new List<LinkDef>() : Model.Links(db.Vehicle)).Where(d => d.Physical == PhysicalTypes.PHYSICAL_TYPE_DOIP && d.Parent.Length == 0).Select(d =>
            {
                var ethernet = db.Links.TryGetValue(d.ShortName, out LogicalLinkData data) ? data.EthernetInterface : null;
                object address16 = Model.Comparams(d.Layer).FirstOrDefault(c => c.ShortName == "CP_DoIPLogicalEcuAddress")?.Value ?? 0;
                return string.Format(CultureInfo.InvariantCulture, "Type=Entity;Ip={0};La=0x{1:X4};EntityId={2:X12};GroupId={3:X12};Vin={4}",
                    address, Convert.ToUInt16(address16, CultureInfo.InvariantCulture), ethernet?.Eid ?? 0, ethernet?.GroupId ?? 0, ethernet?.Vin);
            }).ToArray();
            count = interfaces.Length;
        }

        /// <summary>Gets the K-Line channels the links are configured with.</summary>
        public void GetAvailableKLineChannels(out int count, out KLineChannelIdentity[] channels)
        {
            channels = (ActiveDb?.Links.Values ?? Enumerable.Empty<LogicalLinkData>()).Select(l => l.KLineInterface).Where(k => !string.IsNullOrEmpty(k?.Name))
                .GroupBy(k => k.Vendor + "/" + k.Name + "/" + k.SerialNumber + "/" + k.Channel).Select(g => g.First()).Select(k => new KLineChannelIdentity
                {
                    InterfaceName = k.Name, VendorName = k.Vendor, InterfaceSerialNumber = k.SerialNumber,
                    ChannelIndex = int.TryParse(k.Channel, NumberStyles.Integer, CultureInfo.InvariantCulture, out int index) ? index : 0,
                }).ToArray();
            count = channels.Length;
        }

        /// <summary>Gets the interface a link is configured for; it is active while the link runs on the connected platform.</summary>
        public void GetConnectedInterfaceInfos(string logicalLinkName, out IHardwareInterfaceBase connectedInterface)
        {
            var data = ActiveDb?.Links.TryGetValue(logicalLinkName, out LogicalLinkData stored) == true ? stored : null;
            bool active = IsConnected && Links().Any(l => l.ShortName == logicalLinkName);
            if (data?.PhysicalConnection == PhysicalTypes.PHYSICAL_TYPE_DOIP)
            {
                var ethernet = data.EthernetInterface;
                connectedInterface = new DoIpInterfaceData
                {
                    Active = active, AutomaticAssignment = ethernet?.AutomaticAssignment ?? true, La = ethernet?.La ?? 0,
                    Eid = ethernet?.Eid ?? 0, GroupId = ethernet?.GroupId ?? 0, Vin = ethernet?.Vin,
                };
                return;
            }

            var hardware = data?.PhysicalConnection == PhysicalTypes.PHYSICAL_TYPE_ISKLINE ? data.KLineInterface : data?.CanInterface;
            connectedInterface = new HardwareInterfaceData
            {
                Active = active, AutomaticSelection = hardware?.AutomaticSelection ?? true, Name = hardware?.Name, Vendor = hardware?.Vendor,
                SerialNumber = hardware?.SerialNumber, Channel = hardware?.Channel, OfflineConfiguration = hardware?.OfflineConfiguration == true,
            };
        }

        /// <summary>Gets the vendor of a CAN API interface type (numbered as the types were asked for).</summary>
        public void GetVendorNameFromCANAPI(uint interfaceType, ref string vendorName)
        {
            if (interfaceType >= 1 && interfaceType <= canInterfaceTypes.Count)
            {
                vendorName = canInterfaceTypes[(int)interfaceType - 1][0];
            }
        }

        public void GetInterfaceNameFromCANAPI(uint interfaceType, ref string interfaceName)
        {
            if (interfaceType >= 1 && interfaceType <= canInterfaceTypes.Count)
            {
                interfaceName = canInterfaceTypes[(int)interfaceType - 1][1];
            }
        }

        public void GetIntefaceTypeFromCANAPI(string vendorName, string interfaceName, ref uint interfaceType)
        {
            int index = canInterfaceTypes.FindIndex(t => t[0] == vendorName && t[1] == interfaceName);
            if (index < 0)
            {
                canInterfaceTypes.Add(new[] { vendorName, interfaceName });
                index = canInterfaceTypes.Count - 1;
            }

            interfaceType = (uint)index + 1;
        }

        #endregion

        #region IDSCDiagMngDeviceAccess

        public int IsDeviceConfigurable(string deviceName, out string reason)
        {
            reason = deviceName != name ? "There is no device " + deviceName + "."
                : IsExecutionRunning ? "A flash session is running."
                : measuring ? "The measurement is running." : string.Empty;
            return reason.Length == 0 ? 1 : 0;
        }

        /// <summary>Copies the database's added and replaced files into its ODX_DB folder and drops the deleted ones.</summary>
        public void GenerateDBFolder(string deviceName, string databaseName, IFileDatas files, out string databasePath)
        {
            CheckName(deviceName);
            var db = Get(databaseName);
            Directory.CreateDirectory(OdxFolder(databaseName));
            var kept = new List<IFileData>();
            foreach (var file in files.Where(f => f.State != ModifyFileFlag.modfileflagDelete))
            {
                string target = Path.Combine(OdxFolder(databaseName), Path.GetFileName(file.Path));
                if (file.State != ModifyFileFlag.None && !string.Equals(Path.GetFullPath(file.Path), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                {
                    if (!File.Exists(file.Path))
                    {
                        throw new COMException("The file " + file.Path + " does not exist.", Failed);
                    }

                    File.Copy(file.Path, target, true);
                }

                kept.Add(new FileData { Path = file.Path, Date = file.Date, State = ModifyFileFlag.None });
            }

            db.Files = kept;
            Sync(databaseName, db);
            Invalidate();
            databasePath = Folder(databaseName);
        }

        public void GetOdxDatabasePath(string deviceName, string databaseName, ref string databasePath)
        {
            CheckName(deviceName);
            Get(databaseName);
            databasePath = Folder(databaseName);
        }

        public void GetRunTimeOdxDatabasePath(string deviceName, ref string databasePath)
        {
            CheckName(deviceName);
            databasePath = state.Active == null ? string.Empty : Folder(state.Active);
        }

        public void GetOdxDatabaseInfoForDatabaseName(string deviceName, string databaseName, out object files)
        {
            CheckName(deviceName);
            var list = new FileDatas();
            list.AddRange(Get(databaseName).Files.Select(f => (IFileData)new FileData { Path = f.Path, Date = f.Date, State = f.State }));
            files = list;
        }

        /// <summary>Takes note that the database changed: its model is read again.</summary>
        public void SetOdxDatabaseInfo2(string deviceName, string databaseName, int dirty, int filesDirty, int updateVehicleAndLogicalLinks, int reserved)
        {
            CheckName(deviceName);
            Get(databaseName);
            if (dirty != 0 || filesDirty != 0 || updateVehicleAndLogicalLinks != 0)
            {
                Invalidate();
            }
        }

        /// <summary>Opens the help topic in the host's help desk.</summary>
        public void StartHelp(int helpId) =>
            new torneTec.Common.ServiceProvider.ServiceProvider().GetService<torneTec.Common.Help.IHelpDesk>()?.Open(string.Empty, helpId.ToString(CultureInfo.InvariantCulture));

        #endregion

        #region IDSDiagDeviceFlashEcu

        public void GetLogicalLinkNames(out int count, out string[] shortNames, out string[] displayNames, out string selectedLogicalLink)
        {
            shortNames = displayNames = Links().Select(l => l.ShortName).ToArray();
            count = shortNames.Length;
            selectedLogicalLink = Setting("flashlink") as string;
            selectedLogicalLink = shortNames.Contains(selectedLogicalLink) ? selectedLogicalLink : shortNames.FirstOrDefault() ?? string.Empty;
        }

        public void SerializeLogicalLinkName(string logicalLinkName) => Setting("flashlink", logicalLinkName);

        public void GetFlashSessionsForLogicalLink(string logicalLinkName, out int count, out string[] shortNames, out string[] uniqueNames, out string[] longNames, out string[] descriptions, out string selectedFlashSession)
        {
            var sessions = Model.FlashSessions(Find(logicalLinkName).Definition.Layer).ToList();
            shortNames = sessions.Select(s => Odx.Name(s.Session)).ToArray();
            uniqueNames = sessions.Select(s => s.UniqueName).ToArray();
            longNames = sessions.Select(s => Odx.Text(s.Session, "LONG-NAME")).ToArray();
            descriptions = sessions.Select(s => Odx.Text(s.Session, "DESC")).ToArray();
            count = sessions.Count;
            selectedFlashSession = Setting(logicalLinkName + "/flashsession") as string;
            selectedFlashSession = shortNames.Contains(selectedFlashSession) ? selectedFlashSession : shortNames.FirstOrDefault() ?? string.Empty;
        }

        public void SerializeFlashSessionForLogicalLink(string logicalLinkName, string flashSessionName) => Setting(logicalLinkName + "/flashsession", flashSessionName);

        public void GetFlashJobRefFromFlashSession(string logicalLinkName, string flashSessionName, ref string flashJobName) =>
            flashJobName = Session(logicalLinkName, flashSessionName).Job;

        /// <summary>Gets the data blocks of a flash session; blocks that share their flash data (same data name) share its file.</summary>
        public void GetFlashDataForFlashSession(string logicalLinkName, string flashSessionName, out string[] blockNames, out string[] uniqueNames, out string[] longNames, out string[] displayNames, out string[] fileNames, out string[] dataNames, out int[] lateBound, int resetToDefaults)
        {
            var blocks = Session(logicalLinkName, flashSessionName).Blocks;
            string key = logicalLinkName + "/" + flashSessionName + "/data/";
            var data = blocks.Select(b => b.Item2 != null ? Odx.Name(b.Item2.Parent) : Odx.Name(b.Item1)).ToArray();
            if (resetToDefaults != 0)
            {
                data.ToList().ForEach(d => Setting(key + d, null));
            }

            blockNames = displayNames = blocks.Select(b => Odx.Name(b.Item1)).ToArray();
            uniqueNames = blocks.Select(b => flashSessionName + "." + Odx.Name(b.Item1)).ToArray();
            longNames = blocks.Select(b => Odx.Text(b.Item1, "LONG-NAME")).ToArray();
            fileNames = blocks.Select((b, i) => Setting(key + data[i]) as string ?? b.Item2?.Value.Trim() ?? string.Empty).ToArray();
            lateBound = blocks.Select(b => (string)b.Item2?.Attribute("LATEBOUND-DATAFILE") == "true" ? 1 : 0).ToArray();
            dataNames = data;
        }

        public void SerializeFlashDataForFlashSession(string logicalLinkName, string flashSessionName, int count, string[] dataNames, string[] fileNames)
        {
            for (int i = 0; i < count; i++)
            {
                Setting(logicalLinkName + "/" + flashSessionName + "/data/" + dataNames[i], fileNames[i]);
            }
        }

        /// <summary>Gets whether the flash job starts the communication itself, as set (not unless set).</summary>
        public void HasFlashJobInludeStartCommunication(string logicalLinkName, string flashSessionName, out int includeStartCommunication, int resetToDefaults)
        {
            string key = logicalLinkName + "/" + flashSessionName + "/startcomm";
            if (resetToDefaults != 0)
            {
                Setting(key, null);
            }

            includeStartCommunication = Setting(key) as int? ?? 0;
        }

        public void SerializeFlashJobInludeStartCommunication(string logicalLinkName, string flashSessionName, int includeStartCommunication) =>
            Setting(logicalLinkName + "/" + flashSessionName + "/startcomm", includeStartCommunication);

        public void RequestParametersChanged(string logicalLinkName, string flashSessionName, int count, string[] paths, object[] values, out IDSRequestParameters parameters, int resetToDefaults)
        {
            string key = logicalLinkName + "/" + flashSessionName + "/input/";
            var job = FlashJob(logicalLinkName, flashSessionName);
            var request = job.Defaults();
            foreach (var param in request)
            {
                if (resetToDefaults != 0)
                {
                    Setting(key + param.ShortNamePath, null);
                }
                else if (Setting(key + param.ShortNamePath) is object stored)
                {
                    param.Set(stored);
                }
            }

            for (int i = 0; i < count; i++)
            {
                request.FirstOrDefault(p => p.ShortNamePath == paths[i] && p.ReadOnly == 0)?.Set(values[i]);
            }

            parameters = new ParamList(request);
        }

        public void SerializeInputParameter(string logicalLinkName, string flashSessionName, int count, string[] paths, object[] values)
        {
            for (int i = 0; i < count; i++)
            {
                Setting(logicalLinkName + "/" + flashSessionName + "/input/" + paths[i], values[i]);
            }
        }

        /// <summary>
        /// Runs the flash session on a worker thread, over the device's own connection to the ECU:
        /// each data block's file is read and reported with the progress, then the job's parameters.
        /// </summary>
        public void ExecuteFlashSession(string logicalLinkName, string flashSessionName, int blockCount, string[] blockNames, string[] fileNames, int[] lateBound, int parameterCount, string[] paths, object[] values, int startCommunication, IDSDiagnosticResult result)
        {
            var link = Find(logicalLinkName);
            var job = FlashJob(logicalLinkName, flashSessionName);
            if (IsExecutionRunning)
            {
                throw new COMException("A flash session is running.", Failed);
            }

            var request = job.Values(parameterCount, paths, values);
            var files = Enumerable.Range(0, blockCount).Select(i => Tuple.Create(blockNames[i], fileNames[i], Resolve(fileNames[i]))).ToList();
            var run = flash = new Flash { Link = logicalLinkName, Session = flashSessionName };
            int written = 0;
            void Run()
            {
                foreach (var file in files)
                {
                    Thread.Sleep(100);
                    if (run.Canceled)
                    {
                        run.Ended = true;
                        result.RequestCanceled();
                        return;
                    }

                    if (!File.Exists(file.Item3))
                    {
                        result.RequestFailed("The data file " + file.Item2 + " of data block " + file.Item1 + " does not exist.", unchecked((uint)Failed));
                        run.Ended = true;
                        result.RequestFinished();
                        return;
                    }

                    var parameters = new[]
                    {
                        Param.Text("DataBlock", "DataBlock", file.Item1), Param.Text("DataFile", "DataFile", file.Item3),
                        new Param { ShortName = "Bytes", ShortNamePath = "Bytes", ParameterType = DataTypes.UINT32, Value = (uint)new FileInfo(file.Item3).Length },
                    };
                    result.NewResults(parameters.Length, parameters, ResponseStateFlag.eST_DONE, DateTime.Now, string.Empty);
                    result.NewProgressState(++written * 100 / (files.Count + 1));
                }

                var response = link.Respond(job.Comm, request);
                result.NewResults(response.Item1.Length, response.Item1, response.Item2, DateTime.Now, response.Item3);
                result.NewProgressState(100);
                run.Ended = true;
                result.RequestFinished();
            }

            // As over COM, an exception of the extension's result sink only returns an error code to the device.
            run.Thread = new Thread(() =>
            {
                try
                {
                    Run();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[DiagnosticsDevice] " + e);
                }
            }) { IsBackground = true, Name = "Flash " + flashSessionName };
            run.Thread.Start();
        }

        public IDSDiagnosticExecuteAccessor GetExecuteAccessor(string logicalLinkName, string flashSessionName) =>
            flash?.Link == logicalLinkName && flash.Session == flashSessionName ? flash : null;

        #endregion

        #region Device events

        public int OnPlatformConnected() => Connection(true);

        public int OnPlatformDisconnected() => Connection(false);

        public int OnPlatformPlugged() => 0;

        public int OnPlatformMeasurementStarting() => 0;

        public int OnPlatformMeasurementStarted()
        {
            measuring = true;
            return 0;
        }

        public int OnPlatformMeasurementStopped()
        {
            measuring = false;
            return 0;
        }

        public int OnPlatformOnlineCalibrationStarting() => 0;

        public int OnPlatformOnlineCalibrationStarted() => 0;

        public int OnPlatformOnlineCalibrationStopped() => 0;

        #endregion

        #region IConnectionPointContainer

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => ppEnum = new PointEnumerator(points.Values.ToArray<IConnectionPoint>());

        /// <summary>
        /// Asking for an interface other than the two event interfaces set up in the constructor
        /// gives a null point without an error in this stub, unlike the COM contract of
        /// FindConnectionPoint, which fails with CONNECT_E_NOCONNECTION.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) => ppCP = points.TryGetValue(riid, out Point point) ? point : null;

        #endregion

        internal object Setting(string key) => ActiveDb != null && ActiveDb.Settings.TryGetValue(key, out object value) ? value : null;

        internal void Setting(string key, object value)
        {
            if (value == null)
            {
                Active().Settings.Remove(key);
            }
            else
            {
                Active().Settings[key] = value;
            }
        }

        /// <summary>Gets the connection check of a link: the serialized one, else the default of its protocol.</summary>
        internal IConnectionCheckData Check(LinkDef link) =>
            ActiveDb != null && ActiveDb.Checks.TryGetValue(link.ShortName, out IConnectionCheckData check) ? check : ConnectionCheck.Default(link.ProtocolType);

        internal void Check(string link, IConnectionCheckData check) => Active().Checks[link] = check;

        /// <summary>Gets the configured comparams of a link (null when none are).</summary>
        internal IComparamDatas Comparams(string link) => ActiveDb != null && ActiveDb.Comparams.TryGetValue(link, out IComparamDatas datas) ? datas : null;

        internal void Comparams(string link, IComparamDatas datas) => Active().Comparams[link] = datas;

        /// <summary>Gets the trouble codes cleared in the ECU behind a link of the active database.</summary>
        internal HashSet<long> Cleared(string link)
        {
            string key = state.Active + "/" + link;
            return cleared.TryGetValue(key, out HashSet<long> codes) ? codes : cleared[key] = new HashSet<long>();
        }

        private Odx Model => model ?? (model = state.Active == null ? new Odx(new string[0]) : Read(state.Active));

        private string Folder(string databaseName) => Path.Combine(folder, databaseName);

        private string OdxFolder(string databaseName) => Path.Combine(Folder(databaseName), "ODX_DB");

        private Odx Read(string databaseName)
        {
            try
            {
                return new Odx(Get(databaseName).Files.Select(f => Path.Combine(OdxFolder(databaseName), Path.GetFileName(f.Path))));
            }
            catch (Exception e) when (e is XmlException || e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                throw new COMException("The ODX files of the database " + databaseName + " cannot be read: " + e.Message, Failed);
            }
        }

        private List<Link> Links()
        {
            var db = ActiveDb;
            return links ?? (links = deselected || db?.Vehicle == null ? new List<Link>()
                : Model.Links(db.Vehicle).Where(d => db.Links.TryGetValue(d.ShortName, out LogicalLinkData data) && data.IsSelected).Select(d => new Link(this, Model, d)).ToList());
        }

        private Link Find(string logicalLinkName) =>
            Links().FirstOrDefault(l => l.ShortName == logicalLinkName) ?? throw new COMException("There is no active logical link " + logicalLinkName + ".", InvalidArgument);

        private FlashSession Session(string logicalLinkName, string flashSessionName) =>
            Model.FlashSessions(Find(logicalLinkName).Definition.Layer).FirstOrDefault(s => Odx.Name(s.Session) == flashSessionName)
            ?? throw new COMException("The logical link " + logicalLinkName + " has no flash session " + flashSessionName + ".", InvalidArgument);

        private Item FlashJob(string logicalLinkName, string flashSessionName)
        {
            string job = Session(logicalLinkName, flashSessionName).Job;
            return Find(logicalLinkName).Jobs.FirstOrDefault(j => j.ShortName == job)
                ?? throw new COMException("The flash job " + job + " is not a job of " + logicalLinkName + ".", InvalidArgument);
        }

        /// <summary>Finds a data file: as given when rooted, else in the database folder, else beside the database's source files.</summary>
        private string Resolve(string file)
        {
            if (string.IsNullOrEmpty(file) || Path.IsPathRooted(file) || state.Active == null)
            {
                return file ?? string.Empty;
            }

            string inDatabase = Path.Combine(OdxFolder(state.Active), file);
            return File.Exists(inDatabase) ? inDatabase
                : ActiveDb.Files.Select(f => Path.Combine(Path.GetDirectoryName(f.Path) ?? string.Empty, file)).FirstOrDefault(File.Exists) ?? inDatabase;
        }

        private Db Get(string databaseName) =>
            state.Dbs.TryGetValue(string.IsNullOrEmpty(databaseName) ? state.Active ?? string.Empty : databaseName, out Db db) ? db
            : throw new COMException("There is no database '" + (string.IsNullOrEmpty(databaseName) ? state.Active : databaseName) + "'.", InvalidArgument);

        private Db Active() => Get(null);

        private void CheckName(string deviceName)
        {
            if (deviceName != name)
            {
                throw new COMException("There is no device " + deviceName + ".", InvalidArgument);
            }
        }

        /// <summary>Makes the ODX_DB folder hold the database's files: copies missing ones, removes others.</summary>
        private void Sync(string databaseName, Db db)
        {
            string target = OdxFolder(databaseName);
            Directory.CreateDirectory(target);
            var names = db.Files.Select(f => Path.GetFileName(f.Path)).ToList();
            foreach (string file in Directory.GetFiles(target).Where(f => !names.Contains(Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)))
            {
                File.Delete(file);
            }

            foreach (var file in db.Files.Where(f => File.Exists(f.Path) && !File.Exists(Path.Combine(target, Path.GetFileName(f.Path)))))
            {
                File.Copy(file.Path, Path.Combine(target, Path.GetFileName(file.Path)));
            }
        }

        private void Invalidate()
        {
            model = null;
            links = null;
        }

        private int Connection(bool connected)
        {
            IsConnected = connected;
            foreach (var link in Links())
            {
                link.Reset();
                Fire<IDtcInstrumentEvents>(e => e.OnLogicalLinkChanged(link.ShortName, string.Empty));
            }

            Fire<IDiagExtensionEvents>(e => e.FirePropertyChanged("ConnectionState"));
            return 0;
        }

        /// <summary>What the extension configured: the databases and the global connection check.</summary>
        private sealed class State
        {
            public Dictionary<string, Db> Dbs { get; private set; } = new Dictionary<string, Db>();

            public string Active { get; set; }

            public IConnectionCheckData Global { get; set; }

            public State Clone() => new State { Dbs = Dbs.ToDictionary(d => d.Key, d => d.Value.Clone()), Active = Active, Global = Global?.Clone() };
        }

        /// <summary>A database: its files and settings, the selected vehicle, the links' configuration and other kept values.</summary>
        private sealed class Db
        {
            public List<IFileData> Files { get; set; } = new List<IFileData>();

            public OdxTemplate Template { get; set; }

            public OdxVersionType Version { get; set; }

            public bool AutomaticVersion { get; set; } = true;

            public bool Optimize { get; set; }

            public bool Optimize201 { get; set; }

            public string Transformator { get; set; } = string.Empty;

            public bool VariableDescription { get; set; }

            public int[] VariableDescriptionConfiguration { get; set; } = new int[4];

            public string Vehicle { get; set; }

            public bool Hide { get; set; }

            public bool CreateVariableDescription { get; set; }

            public Dictionary<string, LogicalLinkData> Links { get; private set; } = new Dictionary<string, LogicalLinkData>();

            public Dictionary<string, IComparamDatas> Comparams { get; private set; } = new Dictionary<string, IComparamDatas>();

            public Dictionary<string, IConnectionCheckData> Checks { get; private set; } = new Dictionary<string, IConnectionCheckData>();

            /// <summary>Gets other kept values: default fault read services, selected services, flash settings.</summary>
            public Dictionary<string, object> Settings { get; private set; } = new Dictionary<string, object>();

            public Db Clone()
            {
                var copy = (Db)MemberwiseClone();
                copy.Files = new List<IFileData>(Files);
                copy.Links = new Dictionary<string, LogicalLinkData>(Links);
                copy.Comparams = new Dictionary<string, IComparamDatas>(Comparams);
                copy.Checks = new Dictionary<string, IConnectionCheckData>(Checks);
                copy.Settings = new Dictionary<string, object>(Settings);
                return copy;
            }
        }

        /// <summary>A running (or the last) flash session execution.</summary>
        private sealed class Flash : IDSDiagnosticExecuteAccessor
        {
            public string Link { get; set; }

            public string Session { get; set; }

            public Thread Thread { get; set; }

            public bool Canceled { get; private set; }

            public bool Ended { get; set; }

            public void Cancel() => Canceled = true;
        }

        /// <summary>A connection point: the sinks advised for one event interface.</summary>
        private sealed class Point : IConnectionPoint
        {
            private readonly DiagnosticsDevice device;
            private readonly Type events;
            private readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
            private int cookie;

            public Point(DiagnosticsDevice device, Type events)
            {
                this.device = device;
                this.events = events;
            }

            public object[] Sinks()
            {
                lock (sinks)
                {
                    return sinks.Values.ToArray();
                }
            }

            public void GetConnectionInterface(out Guid pIID) => pIID = events.GUID;

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => ppCPC = device;

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                if (!events.IsInstanceOfType(pUnkSink))
                {
                    throw new COMException("The sink does not implement " + events.Name + ".", unchecked((int)0x80040202));
                }

                lock (sinks)
                {
                    sinks.Add(pdwCookie = ++cookie, pUnkSink);
                }
            }

            public void Unadvise(int dwCookie)
            {
                lock (sinks)
                {
                    if (!sinks.Remove(dwCookie))
                    {
                        throw new COMException("No sink is advised with cookie " + dwCookie + ".", unchecked((int)0x80040200));
                    }
                }
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                lock (sinks)
                {
                    ppEnum = new ConnectionEnumerator(sinks.Select(s => new CONNECTDATA { dwCookie = s.Key, pUnk = s.Value }).ToArray());
                }
            }
        }

        private abstract class Enumerator<T>
        {
            protected Enumerator(T[] items) => Items = items;

            protected T[] Items { get; }

            protected int Position { get; set; }

            public int Next(int celt, T[] rgelt, IntPtr pceltFetched)
            {
                int fetched = 0;
                for (; fetched < celt && Position < Items.Length; fetched++)
                {
                    rgelt[fetched] = Items[Position++];
                }

                if (pceltFetched != IntPtr.Zero)
                {
                    Marshal.WriteInt32(pceltFetched, fetched);
                }

                return fetched == celt ? 0 : 1;
            }

            public int Skip(int celt)
            {
                int skipped = Math.Min(celt, Items.Length - Position);
                Position += skipped;
                return skipped == celt ? 0 : 1;
            }

            public void Reset() => Position = 0;
        }

        private sealed class PointEnumerator : Enumerator<IConnectionPoint>, IEnumConnectionPoints
        {
            public PointEnumerator(IConnectionPoint[] items)
                : base(items)
            {
            }

            public void Clone(out IEnumConnectionPoints ppenum) => ppenum = new PointEnumerator(Items) { Position = Position };
        }

        private sealed class ConnectionEnumerator : Enumerator<CONNECTDATA>, IEnumConnections
        {
            public ConnectionEnumerator(CONNECTDATA[] items)
                : base(items)
            {
            }

            public void Clone(out IEnumConnections ppenum) => ppenum = new ConnectionEnumerator(Items) { Position = Position };
        }
    }

    /// <summary>The configuration of a logical link as the device hands it out and keeps it.</summary>
    internal sealed class LogicalLinkData : ILogicalLinkData
    {
        public string ShortName { get; set; }

        public string LongName { get; set; }

        public string Description { get; set; }

        public string ParentShortName { get; set; }

        public ECUDiagnosticsLogicalLinkType LocationType { get; set; }

        public bool IsSelected { get; set; }

        public bool IsLogicalLinkCollapsed { get; set; }

        public bool CopyBaseVariantConfiguration { get; set; }

        public ProtocolTypes ProtocolType { get; set; }

        public PhysicalTypes PhysicalConnection { get; set; }

        public IHardwareInterface CanInterface { get; set; }

        public IHardwareInterface KLineInterface { get; set; }

        public IDoIpInterface EthernetInterface { get; set; }

        public IComparamDatas ComparamDatas { get; set; }

        public IConnectionCheckData ConnectionCheckData { get; set; }

        public static LogicalLinkData From(ILogicalLinkData data) => new LogicalLinkData
        {
            ShortName = data.ShortName, LongName = data.LongName, Description = data.Description, ParentShortName = data.ParentShortName,
            LocationType = data.LocationType, IsSelected = data.IsSelected, IsLogicalLinkCollapsed = data.IsLogicalLinkCollapsed,
            CopyBaseVariantConfiguration = data.CopyBaseVariantConfiguration, ProtocolType = data.ProtocolType, PhysicalConnection = data.PhysicalConnection,
            CanInterface = data.CanInterface, KLineInterface = data.KLineInterface, EthernetInterface = data.EthernetInterface,
            ComparamDatas = data.ComparamDatas, ConnectionCheckData = data.ConnectionCheckData,
        };

        public LogicalLinkData Copy() => (LogicalLinkData)MemberwiseClone();
    }

    /// <summary>A connection check; its defaults come from the host's diagnostics settings for the link's protocol.</summary>
    internal sealed class ConnectionCheck : IConnectionCheckData
    {
        public bool ExecuteStartComm { get; set; }

        public bool ExecuteTesterPresent { get; set; }

        public bool CyclicConnectionCheck { get; set; }

        public bool StartUnplugged { get; set; }

        public SecurityAccessExecutionBehavior SecurityAccessExecutionBehavior { get; set; }

        public ITesterPresentData TesterPresentData { get; } = new TesterPresent();

        public static ConnectionCheck Default(ProtocolTypes protocol)
        {
            var settings = new CmnDSConfigurationAdapter();
            Func<string, ProtocolTypes, bool> like = (list, type) =>
                protocol == type || settings.ConvertStringToList(list).Contains(((int)protocol).ToString(CultureInfo.InvariantCulture));
            Func<string, byte[]> bytes = text => settings.ConvertStringToList(text).Select(b => byte.Parse(b, CultureInfo.InvariantCulture)).ToArray();
            bool kwp = like(settings.KWPLikeProtocolsList, ProtocolTypes.PROTOCOL_TYPE_KWP2000), obd = like(settings.OBDLikeProtocolsList, ProtocolTypes.PROTOCOL_TYPE_OBD_II);
            var check = new ConnectionCheck
            {
                ExecuteStartComm = (kwp ? settings.ConnectionCheckKWPExecuteStartCommDefault : obd ? settings.OBDConnectionCheckExecuteStartCommDefault
                    : settings.ConnectionCheckConnectionCheckExecuteStartCommDefault) != 0,
                ExecuteTesterPresent = (kwp ? settings.ConnectionCheckKWPExecuteTPDefault : obd ? settings.OBDConnectionCheckExecuteTPDefault
                    : settings.ConnectionCheckConnectionCheckExecuteTPDefault) != 0,
                CyclicConnectionCheck = settings.ConnectionCheckExecuteCyclicCheckDefault != 0,
                StartUnplugged = settings.ConnectionCheckStartUnpluggedDefault != 0,
                SecurityAccessExecutionBehavior = (SecurityAccessExecutionBehavior)settings.ExecutionType,
            };
            var testerPresent = check.TesterPresentData;
            testerPresent.Handling = (ServiceConnectionCheckHandling)settings.ConnectionCheckServiceBehaviorDefault;
            testerPresent.Semantic = settings.ConnectionCheckSemanticDefault;
            testerPresent.RequestPdu = bytes(kwp ? settings.ConnectionCheckRequestPDUKWPDefault : settings.ConnectionCheckRequestPDUUDSDefault);
            testerPresent.ResponsePdu = bytes(kwp ? settings.ConnectionCheckResponsePDUKWPDefault : settings.ConnectionCheckResponsePDUUDSDefault);
            return check;
        }

        public IConnectionCheckData Clone()
        {
            var copy = new ConnectionCheck();
            CopyTo(copy);
            return copy;
        }

        public void CopyTo(IConnectionCheckData target)
        {
            target.ExecuteStartComm = ExecuteStartComm;
            target.ExecuteTesterPresent = ExecuteTesterPresent;
            target.CyclicConnectionCheck = CyclicConnectionCheck;
            target.StartUnplugged = StartUnplugged;
            target.SecurityAccessExecutionBehavior = SecurityAccessExecutionBehavior;
            target.TesterPresentData.Handling = TesterPresentData.Handling;
            target.TesterPresentData.Semantic = TesterPresentData.Semantic;
            target.TesterPresentData.RequestPdu = TesterPresentData.RequestPdu?.ToArray();
            target.TesterPresentData.ResponsePdu = TesterPresentData.ResponsePdu?.ToArray();
        }

        private sealed class TesterPresent : ITesterPresentData
        {
            public ServiceConnectionCheckHandling Handling { get; set; }

            public string Semantic { get; set; }

            public byte[] RequestPdu { get; set; }

            public byte[] ResponsePdu { get; set; }
        }
    }

    internal sealed class VehicleInfo : IVehicleInformationData
    {
        public string ShortName { get; set; }

        public string LongName { get; set; }

        public string Description { get; set; }

        public IVehicleInformationData Clone() => (IVehicleInformationData)MemberwiseClone();
    }

    internal sealed class VehicleInfos : List<IVehicleInformationData>, IVehicleInformationDatas
    {
    }
}
