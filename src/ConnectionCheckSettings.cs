using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformManagement.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Holds the connection check configuration of one logical link. Every setter writes the whole
    /// configuration back to UCD and then raises its event, so handlers read a state that is
    /// already stored.
    /// </summary>
    public class ConnectionCheckSettings : IConnectionCheckSettings
    {
        private IConnectionCheckData connectionCheckConfiguration;
        private HashSet<String> supportedSemantics;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="diagComsAccess">interface to access ucd</param>
        /// <param name="logicalLink">logical link to configure the connection checks for</param>
        /// <param name="initalConnectionCheckData">connection check related data</param>
        public ConnectionCheckSettings(IDiagComsAccess diagComsAccess, PmECUDiagnostics2ActiveLogicalLink logicalLink, IConnectionCheckData initalConnectionCheckData)
        {
            // DiagComsAccess and LogicalLink must be assigned before GetSerializedValues, which
            // reads LogicalLink.ShortName and calls DiagComsAccess. No handler can be subscribed
            // yet, so the events raised during construction reach nobody.
            DiagComsAccess = diagComsAccess;
            LogicalLink = logicalLink;
            //Get Values in UCD and convert to internal structure
            // Values from UCD are needed in both cases either for default or for import
            GetSerializedValues();
            //If Data was available then override the values with it, otherwise Values from ucd get used
            SetInitialConnectionCheckValues(initalConnectionCheckData);
            // With initial data, SetValuesFromData has already serialized once and this writes the
            // same state again. Without it, the values just read from UCD are written back
            // unchanged.
            SerializeValues();
        }

        /// <summary>
        /// Fires if something linked to cyclic connection check has changed value.
        /// (Exe Cyclic changed and how its handled if its implemented for some parts of cyclic checks as well)
        /// </summary>
        public event OnConnectionCheckChanged CyclicStateCheckChanged;

        /// <summary>
        /// Fire when its active (SaCheck activ an a service provieded with sa)
        /// </summary>
        public event OnConnectionCheckChanged SecurityAccessExecutionBehaviorChanged;

        /// <summary>
        /// Fired if something linked to connection check with service has changed value
        /// (Exe TP and all params for it like semantic/requestPDU etc.)
        /// </summary>
        public event OnConnectionCheckChanged ServiceConnectionCheckChanged;

        /// <summary>
        /// Fired if something linked to connection check startcomm has changed value
        /// (Exe StartComm and maybe later parameters which are needed for startcomm as well)
        /// </summary>
        public event OnConnectionCheckChanged StartCommConnectionCheckChanged;

        /// <summary>
        /// Fired if something linked to startUnplugged feature has chnaged
        /// </summary>
        public event OnConnectionCheckChanged StartUnpluggedChanged;

        #region IConnectionCheckSettings implementation

        /// <summary>
        /// Gets or sets dlcExecuteCyclicCheck element of UCD )
        /// </summary>
        public bool ExecuteCyclicConnectionStateCheck
        {
            get
            {
                return connectionCheckConfiguration.CyclicConnectionCheck;
            }
            set
            {
                connectionCheckConfiguration.CyclicConnectionCheck = value;
                SerializeValues();
                // The event is raised only after SerializeValues has returned. If serialization
                // throws, the in-memory value has already changed but no handler is notified.
                if (CyclicStateCheckChanged != null)
                {
                    CyclicStateCheckChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets ExecuteStartComm based on UCD dlcConnectionCheckExecuteStartComm element
        /// </summary>
        public bool ExecuteStartcomm
        {
            get
            {
                return connectionCheckConfiguration.ExecuteStartComm;
            }
            set
            {
                connectionCheckConfiguration.ExecuteStartComm = value;
                SerializeValues();
                if (StartCommConnectionCheckChanged != null)
                {
                    StartCommConnectionCheckChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets Tester Pesent execution based on UCD dlcConnectionCheckExecuteTP element
        /// </summary>
        public bool ExecuteTesterPresent
        {
            get
            {
                return connectionCheckConfiguration.ExecuteTesterPresent;
            }
            set
            {
                connectionCheckConfiguration.ExecuteTesterPresent = value;
                SerializeValues();
                if (ServiceConnectionCheckChanged != null)
                {
                    ServiceConnectionCheckChanged();
                }
            }
        }

        /// <summary>
        /// Gets the currently active logical link
        /// </summary>
        public PmECUDiagnostics2ActiveLogicalLink LogicalLink
        {
            // Replacing the link does not reload the configuration or the semantics.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Tester Present servie request PDU (UCD dlcConnectionCheckCheckServicePDU elementl gets query/changed)
        /// </summary>
        public int[] RequestPDU
        {
            get
            {
                // Returns a fresh copy on every call. Changing its elements does not change the
                // configuration; the array has to be assigned back through the setter.
                return ByteArrayToIntArray(connectionCheckConfiguration.TesterPresentData.RequestPdu);
            }
            set
            {
                // Each int is cut to its low 8 bits: 256 becomes 0, 0x13E becomes 0x3E, -1 becomes
                // 255. A null array throws NullReferenceException before anything is stored.
                connectionCheckConfiguration.TesterPresentData.RequestPdu = IntArryToByteArray(value);
                SerializeValues();
                if (ServiceConnectionCheckChanged != null)
                {
                    ServiceConnectionCheckChanged();
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the Tester present service response PDU (UCD:dlcConnectionCheckSuccessResponsePDU)
        /// </summary>
        public int[] ResponsePDU
        {
            get
            {
                return ByteArrayToIntArray(connectionCheckConfiguration.TesterPresentData.ResponsePdu);
            }
            set
            {
                connectionCheckConfiguration.TesterPresentData.ResponsePdu = IntArryToByteArray(value);
                SerializeValues();
                if (ServiceConnectionCheckChanged != null)
                {
                    ServiceConnectionCheckChanged();
                }
            }
        }

        public SecurityAccessExecutionBehavior SecurityAccessExecutionBehavior
        {
            get
            {
                return SecurityAccessExecutionBehaviorEnumHelper.ConvertServiceHandlingToServiceOption(connectionCheckConfiguration.SecurityAccessExecutionBehavior);
            }
            set
            {
                connectionCheckConfiguration.SecurityAccessExecutionBehavior = SecurityAccessExecutionBehaviorEnumHelper.ConvertServiceOptionToServiceHandling(value);
                SerializeValues();
                if (SecurityAccessExecutionBehaviorChanged != null)
                {
                    SecurityAccessExecutionBehaviorChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the behaviour to send the service for the connection check or to use a response pdu to check the response
        /// </summary>
        public ServiceConnectionCheckBehavior ServiceConnectionCheckBehavior
        {
            get
            {
                return ConnectionCheckSettingsEnumHelper.ConvertServiceHandlingToServiceOption(connectionCheckConfiguration.TesterPresentData.Handling);
            }
            set
            {
                connectionCheckConfiguration.TesterPresentData.Handling = ConnectionCheckSettingsEnumHelper.ConvertServiceOptionToServiceHandling(value);
                SerializeValues();
                if (ServiceConnectionCheckChanged != null)
                {
                    ServiceConnectionCheckChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the used semantic (UCD dlcConnectionCheckSemantic element)
        /// </summary>
        public string ServiceSemantic
        {
            get
            {
                return connectionCheckConfiguration.TesterPresentData.Semantic;
            }
            set
            {
                connectionCheckConfiguration.TesterPresentData.Semantic = value;
                SerializeValues();
                if (ServiceConnectionCheckChanged != null)
                {
                    ServiceConnectionCheckChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the start Unplugged configuration
        /// </summary>
        public bool StartUnplugged
        {
            get
            {
                return connectionCheckConfiguration.StartUnplugged;
            }
            set
            {
                connectionCheckConfiguration.StartUnplugged = value;
                SerializeValues();
                if (StartUnpluggedChanged != null)
                {
                    StartUnpluggedChanged();
                }
            }
        }

        /// <summary>
        /// Gets all semantics of the pectific logical link
        /// </summary>
        public IEnumerable<string> SupportedSemanticValues
        {
            get
            {
                // This is the live set, which FillSupportedSemantics clears and refills.
                // Enumerating it while a refill happens throws InvalidOperationException.
                return supportedSemantics;
            }
        }

        #endregion
        /// <summary>
        /// Access to the com-device (Diag device) to get/set the required UCD Data
        /// </summary>
        private IDiagComsAccess DiagComsAccess
        {
            get;
            set;
        }

        /// <summary>
        /// Checks if different naming conventions for enabling/disabling tester present have to be used
        /// </summary>
        /// <param name="protocolToCheck">the selcted protocol</param>
        /// <returns>Behaviour should be used (true) or not (false)</returns>
        public static Boolean IsKWPBehavior(ECUDiagnosticsProtocol protocolToCheck)
        {
            Boolean kwpLike = false;
            ICmnDSConfigurationAdapter access = new CmnDSConfigurationAdapter();
            // A new adapter is created on every call. Entries are matched against the enum's
            // integer as a decimal string, so a protocol with value 5 matches the entry "5". An
            // entry that throws InvalidCastException is skipped and the search goes on.
            System.Collections.IEnumerable keyWordbasedProtocols = (System.Collections.IEnumerable)access.ConvertStringToList(access.KWPLikeProtocolsList);
            foreach(Object object_ in keyWordbasedProtocols)
            {
                try
                {
                    if(object_.ToString().Equals(((Int32)protocolToCheck).ToString()))
                    {
                        kwpLike = true;
                        break;
                    }
                }catch (InvalidCastException){}
                
            }
            return kwpLike;
        }

        /// <summary>
        /// Checks if different naming conventions for enabling/disabling tester present have to be used
        /// </summary>
        /// <param name="protocolToCheck">the selcted protocol</param>
        /// <returns>Behaviour should be used (true) or not (false)</returns>
        public static Boolean IsOBDBehavior(ECUDiagnosticsProtocol protocolToCheck)
        {
            Boolean obdLike = false;
            ICmnDSConfigurationAdapter access = new CmnDSConfigurationAdapter();
            System.Collections.IEnumerable keyWordbasedProtocols = (System.Collections.IEnumerable)access.ConvertStringToList(access.OBDLikeProtocolsList);
            foreach(Object object_ in keyWordbasedProtocols)
            {
                try
                {
                    if(object_.ToString().Equals(((Int32)protocolToCheck).ToString()))
                    {
                        obdLike = true;
                        break;
                    }
                }catch (InvalidCastException){}
                
            }
            return obdLike;
        }

        /// <summary>
        /// Appends the warning sting to a semantic which is not known intially
        /// </summary>
        /// <param name="semantic">the semantic based on which the warning is added.</param>
        /// <returns>semantic with the new warning attached.</returns>
        public static String NotAvailableSemantic(String semantic)
        {
            return semantic + " " + DiagDeviceExtension2Resources.CONNECTION_CHECK_NOT_AVAILABLE_SEMANTIC;
        }

        /// <summary>
        /// Returns The semantic name without the appended warning.
        /// </summary>
        /// <param name="semantic">the semantic (with or wihtout warning) based on which the stripped version is returned</param>
        /// <returns>the stripped semantic</returns>
        public static String StrippedSemantic(String semantic)
        {
            // Inverse of NotAvailableSemantic: "X" becomes "X <marker>" and strips back to "X".
            // Everything from the first occurrence of the marker onward is removed, and the result
            // is always trimmed. A null semantic throws.
            int index = semantic.IndexOf(DiagDeviceExtension2Resources.CONNECTION_CHECK_NOT_AVAILABLE_SEMANTIC);
            if(index > -1)
            {
                return semantic.Substring(0, index).Trim();
            }
            return semantic.Trim();
        }

        /// <summary>
        /// Generates a handleable connection check structure
        /// </summary>
        /// <returns>gerenrated connection check structure</returns>
        public IConnectionCheckData GetConnectionCheckData()
        {
            // Returns a clone so callers cannot change the stored configuration without going
            // through a setter, which would bypass serialization and the events.
            return (IConnectionCheckData)connectionCheckConfiguration.Clone();
        }

        /// <summary>
        /// Get the serialized Values from Com (UCD)
        /// </summary>
        public void GetSerializedValues()
        {
            // This replaces the whole configuration object. All events fire before
            // FillSupportedSemantics runs, so a handler that reads SupportedSemanticValues during
            // them still sees the previous link's semantics. ResetToDefault fills the semantics
            // first instead.
            connectionCheckConfiguration = DiagComsAccess.GetSerializedConnectionCheckValues(LogicalLink.ShortName);
            if (ServiceConnectionCheckChanged != null)
            {
                ServiceConnectionCheckChanged();
            }
            if (StartCommConnectionCheckChanged != null)
            {
                StartCommConnectionCheckChanged();
            }
            if (CyclicStateCheckChanged != null)
            {
                CyclicStateCheckChanged();
            }
            if (SecurityAccessExecutionBehaviorChanged != null)
            {
                SecurityAccessExecutionBehaviorChanged();
            }
            if (StartUnpluggedChanged != null)
            {
                StartUnpluggedChanged();
            }
            FillSupportedSemantics();
        }

        /// <summary>
        /// Resets the standard to the default Values
        /// </summary>
        public void ResetToDefault()
        {
            FillSupportedSemantics();
            //Only specified elements get reset to their default values
            ICmnDSConfigurationAdapter access = new CmnDSConfigurationAdapter();
            Boolean kwpLike = IsKWPBehavior(this.LogicalLink.Protocol);
            // KWP-like takes precedence, and the OBD list is only consulted when the protocol is
            // not KWP-like. Each default is an int where 0 means false and any other value means
            // true.
            Boolean obdLike = kwpLike == false ? IsOBDBehavior(this.LogicalLink.Protocol) : false;
            //Set execute Start Comm and Tester present depending if obd or kwp or others
            if (kwpLike)
            {
                connectionCheckConfiguration.ExecuteStartComm = access.ConnectionCheckKWPExecuteStartCommDefault == 0 ? false : true;
                connectionCheckConfiguration.ExecuteTesterPresent = access.ConnectionCheckKWPExecuteTPDefault == 0 ? false : true;
            }
            else if (obdLike)
            {
                connectionCheckConfiguration.ExecuteStartComm = access.OBDConnectionCheckExecuteStartCommDefault == 0 ? false : true;
                connectionCheckConfiguration.ExecuteTesterPresent = access.OBDConnectionCheckExecuteTPDefault == 0 ? false : true;
            }
            else
            {
                connectionCheckConfiguration.ExecuteStartComm = access.ConnectionCheckConnectionCheckExecuteStartCommDefault == 0 ? false : true;
                connectionCheckConfiguration.ExecuteTesterPresent = access.ConnectionCheckConnectionCheckExecuteTPDefault == 0 ? false : true;
            }
            //Set cyclic handling
            connectionCheckConfiguration.CyclicConnectionCheck = access.ConnectionCheckExecuteCyclicCheckDefault == 0 ? false : true;
            //security access handling
            this.SecurityAccessExecutionBehavior = SecurityAccessExecutionBehaviorEnumHelper.
            ConvertServiceHandlingToServiceOption((torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.SecurityAccessExecutionBehavior)access.ExecutionType);
            // SecurityAccessExecutionBehavior above is assigned through its property. It has
            // therefore already serialized and raised its event while the fields below still held
            // their old values, and FireConfigurationChanged raises that event a second time.
            // StartUnplugged is true only when both the global enable and the link default are
            // nonzero.
            connectionCheckConfiguration.StartUnplugged = access.EnableStartUnpluggedForLogicalLinks != 0 && access.ConnectionCheckStartUnpluggedDefault != 0;
            connectionCheckConfiguration.TesterPresentData.Semantic = access.ConnectionCheckSemanticDefault;
            // The PDU choice uses IsKWP2000 (four fixed protocols), not the configurable KWP-like
            // list. A protocol can therefore get KWP StartComm/TP defaults but UDS PDUs, or the
            // reverse.
            connectionCheckConfiguration.TesterPresentData.RequestPdu = IntArryToByteArray(ConvertStringRepresentationInUCDToBytefield(IsKWP2000(LogicalLink.Protocol) ? 
                access.ConnectionCheckRequestPDUKWPDefault : access.ConnectionCheckRequestPDUUDSDefault)); 
            connectionCheckConfiguration.TesterPresentData.ResponsePdu = IntArryToByteArray(ConvertStringRepresentationInUCDToBytefield(IsKWP2000(LogicalLink.Protocol) ? 
                access.ConnectionCheckResponsePDUKWPDefault : access.ConnectionCheckResponsePDUUDSDefault));
            // The numeric default is cast to the enum without a range check, so an undefined
            // number is stored as is.
            connectionCheckConfiguration.TesterPresentData.Handling = (ServiceConnectionCheckHandling)access.ConnectionCheckServiceBehaviorDefault;
            SerializeValues();
            FireConfigurationChanged();
        }

        /// <summary>
        /// Sets the values from a given data structure
        /// </summary>
        /// <param name="connectionCheckData">data in which the connection check configuration follows</param>
        public void SetValuesFromData(IConnectionCheckData connectionCheckData)
        {
            // Copies into the existing instance rather than replacing it. A null argument throws;
            // SetInitialConnectionCheckValues is the path that guards against null.
            connectionCheckData.CopyTo(connectionCheckConfiguration);
            SerializeValues();
            FireConfigurationChanged();
        }

        /// <summary>
        /// Converts a byte array to an int array
        /// </summary>
        /// <param name="bytes">Source array</param>
        /// <returns>converted int array</returns>
        private static int[] ByteArrayToIntArray(byte[] bytes)
        {
            int[] ints = new int[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                ints[i] = bytes[i];
            }
            return ints;
        }

        /// <summary>
        /// COnverts an int array to an byte array
        /// </summary>
        /// <param name="ints">Source Array</param>
        /// <returns>converted byte array</returns>
        private static byte[] IntArryToByteArray(int[] ints)
        {
            byte[] bytes = new byte[ints.Length];
            for(int i = 0; i < ints.Length; i++)
            {
                // The cast keeps the low 8 bits without any overflow check.
                bytes[i] = (byte)ints[i];
            }
            return bytes;
        }

        /// <summary>
        /// Splits the comma separated byte field string used in UCD into its integer values
        /// </summary>
        /// <param name="byteFieldString">the byte field as string which has to be split</param>
        /// <returns>an Array of the contained values</returns>
        private int[] ConvertStringRepresentationInUCDToBytefield(string byteFieldString)
        {
            // Only decimal entries parse, e.g. "1, 2,,3" gives [1, 2, 3]. Empty entries between
            // commas are dropped, but a whitespace-only entry like " " trims to "" and makes
            // ChangeType throw FormatException, as does any non-decimal text.
            return byteFieldString.Split(new char[] { ',' }).Where(element => (!string.IsNullOrEmpty(element)))
                .Select(element => (Int32)Convert.ChangeType(element.Trim(), TypeCode.Int32)).ToArray();
        }

        /// <summary>
        /// Inits the semantics list and fills it with the supported semantics of the logical link
        /// </summary>
        private void FillSupportedSemantics()
        {
            //Init 
            if(supportedSemantics == null)
            {
                // The set is created once and then cleared and refilled, so references obtained
                // from SupportedSemanticValues stay the same object.
                supportedSemantics = new HashSet<String>();
            }
            supportedSemantics.Clear();
            foreach(PmECUDiagnostics2Service service in LogicalLink.Services)
            {
                //Avoid double entries
                if(!String.IsNullOrEmpty(service.Semantic))
                {
                    // HashSet ignores a semantic already added. Null or empty semantics are never
                    // listed.
                    supportedSemantics.Add(service.Semantic);
                }
            }
        }

        /// <summary>
        /// Fires all connection check relelvant events.
        /// 
        /// usefull when something is changed which leads to an environement change for
        /// all connection check releated code like the GUI.
        /// e.g. when changing the semantic bahavior (tester present/check part of other semantic)
        /// StartComm gets also updated because the starcomm gets displayed within the GUI behaviour
        /// e.g. param name and value gets set. If the service properties are used there this could be inconsistent
        /// so regeneration of every relevant parameter is done to avoid inconsistency.
        /// </summary>
        private void FireConfigurationChanged()
        {
            // Fires every event, in the same order as GetSerializedValues, so GUI parts that show
            // values from several groups are rebuilt together.
            if (ServiceConnectionCheckChanged != null)
            {
                ServiceConnectionCheckChanged();
            }
            if (StartCommConnectionCheckChanged != null)
            {
                StartCommConnectionCheckChanged();
            }
            if (CyclicStateCheckChanged != null)
            {
                CyclicStateCheckChanged();
            }
            if (SecurityAccessExecutionBehaviorChanged != null)
            {
                SecurityAccessExecutionBehaviorChanged();
            }
            if(StartUnpluggedChanged != null)
            {
                StartUnpluggedChanged();
            }
        }

        /// <summary>
        /// Checks if its K mode or ISO mode. In K mode context different naming conventions are used for the
        /// the internally used service (Tester present) and provided service (Start/StopCommunication).
        /// </summary>
        /// <param name="protocolTypes">the protocol which has to be checked</param>
        /// <returns>true = K mode behaviour (avialble for Start/StopCommunication), if false than the protocol uses the ISO specific naming convention</returns>
        private Boolean IsKWP2000(ECUDiagnosticsProtocol protocolTypes)
        {
            // Only these four protocols are treated as KWP2000. Every other protocol, including
            // ones in the configured KWP-like list, gets the UDS PDU defaults.
            if (protocolTypes == ECUDiagnosticsProtocol.eKWP2000D20 ||
                protocolTypes == ECUDiagnosticsProtocol.eKWP2000D3 ||
                protocolTypes == ECUDiagnosticsProtocol.eKWP2000D4 ||
                protocolTypes == ECUDiagnosticsProtocol.eKWP2000D2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serialize the values into UCD
        /// </summary>
        private void SerializeValues()
        {
            // Writes go to the UCD entry named by the current LogicalLink.ShortName. LogicalLink
            // is publicly settable, so after it changes, writes target the new link while the
            // in-memory values stay those of the old one until GetSerializedValues runs.
            DiagComsAccess.SerializeConnectionCheckValues(LogicalLink.ShortName, connectionCheckConfiguration);
        }

        /// <summary>
        /// Sets the connection check data within this object. Checks of the given data is not null
        /// </summary>
        /// <param name="initalConnectionCheckData">the data which should be set within this object during init phase</param>
        private void SetInitialConnectionCheckValues(IConnectionCheckData initalConnectionCheckData)
        {
            // When the data is null, the values just read from UCD stay in effect.
            if (initalConnectionCheckData != null)
            {
                SetValuesFromData(initalConnectionCheckData);
            }
        }
    }
}
