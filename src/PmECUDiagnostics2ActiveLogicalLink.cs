/*
 * Wraps one selected logical link and exposes the diagnostic objects of its ECU to automation
 * clients. Each collection property reads its data from diagComsAccess or
 * deviceConfigurationAccess on first get and caches it in a field. UpdateDiagCOMCollections,
 * OnParametrizedServicesChanged and UpdateValues later refresh only the objects already loaded, in
 * place where possible. The explicit interface members marshal through m_STAInvoker when required
 * and wrap the call in an AutomationFlag scope, then delegate to the public properties; those call
 * IsValid and open a DiagDeviceExtensionInnerCall scope. Setting Valid passes the value down to
 * every cached child, and connection events come in through LogicalLinksChangedSubject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// A selected (active) logical link with the diagnostic objects of its ECU: services, jobs, control primitives,
    /// functional classes, fault memory services, flash sessions, protocol parameter set, comparams, connection check
    /// and security access settings. The objects are read from the device on first access.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ActiveLogicalLink))]
    [Guid("2DE58830-18D0-4158-9651-AA8052249ADC")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2ActiveLogicalLink : ANamedObject, IPmECUDiagnostics2ActiveLogicalLink
    {
        #region Delegates

        /// <summary>
        /// Signature of OnConnectionStateChange; connected is true only when ConnectionState reads
        /// Connected at the moment the event is raised, so any other state, such as a pending one,
        /// is reported as false.
        /// </summary>
        public delegate void ConnectionStateChanged(bool connected);

        #endregion Delegates

        #region Events

        /// <summary>Occurs when the device reports a change of the connection state of this logical link.</summary>
        public event ConnectionStateChanged OnConnectionStateChange;

        #endregion Events

        #region Fields

        /// <summary>
        /// Device access objects handed in by the constructor; every lazy load and refresh below
        /// queries through them.
        /// </summary>
        private readonly IDeviceConfigurationAccess deviceConfigurationAccess;
        private readonly IDeviceStateAccess deviceStateAccess;
        private readonly IDiagComsAccess diagComsAccess;
        private readonly IMessageHandlerWrapper messageHandlerWrapper;
        /// <summary>
        /// Used by each explicit interface member to test whether the call must be marshalled, and
        /// to run it again through Call when it must.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Internal comparam configuration; comParamsConfiguration below is the automation wrapper
        /// built on top of it, so this one must exist before that one can.
        /// </summary>
        private IComparamsConfiguration comparamsConfiguration;
        private PmECUDiagnostics2ComParamsConfiguration comParamsConfiguration;
        private PmECUDiagnostics2ConfiguredFaultreadServices configuredFaultreadServices;
        /// <summary>
        /// Automation wrapper; both it and securityAccessSettings are built on the single
        /// connectionCheckSettingsInternal instance below.
        /// </summary>
        private PmECUDiagnostics2ConnectionCheckSettings connectionCheckSettings;
        private IConnectionCheckSettings connectionCheckSettingsInternal;
        private PmECUDiagnostics2ControlPrimitives controlPrimitives;
        private PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration;
        private PmECUDiagnostics2FlashSessions flashSessions;
        private PmECUDiagnostics2FunctionalClasses functionalClasses;
        private PmECUDiagnostics2Jobs jobs;
        /// <summary>
        /// Not readonly because UpdateValues swaps in the logical link of the source object.
        /// </summary>
        private PmECUDiagnostics2LogicalLink logicalLink;
        private ILogicalLinksChanged logicalLinksChangedSubject;
        private PmECUDiagnostics2ProtocolParameterSet protocolParameterSet;
        /// <summary>
        /// Separates "not read yet" from "read and found null", so a link with no protocol
        /// parameter set is not queried again on every get.
        /// </summary>
        private bool protocolParameterSetLoaded;
        private PmECUDiagnostics2SecurityAccessSettings securityAccessSettings;
        private PmECUDiagnostics2Services services;
        private PmECUDiagnostics2ControlPrimitive startComm;
        /// <summary>
        /// Same role as protocolParameterSetLoaded, for the start communication primitive, which
        /// may also legitimately be null.
        /// </summary>
        private bool startCommLoaded;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ActiveLogicalLink"/> class.
        /// </summary>
        /// <param name="logicalLink">The selected logical link of the database.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        /// <param name="deviceConfigurationAccess">The access to the device configuration.</param>
        /// <param name="diagComsAccess">The access to the diagnostic communication.</param>
        /// <param name="messageHandlerWrapper">The message handler.</param>
        public PmECUDiagnostics2ActiveLogicalLink(PmECUDiagnostics2LogicalLink logicalLink, IDeviceStateAccess deviceStateAccess,
            IDeviceConfigurationAccess deviceConfigurationAccess, IDiagComsAccess diagComsAccess, IMessageHandlerWrapper messageHandlerWrapper)
            : base(logicalLink.ShortName, logicalLink.LongName, logicalLink.Description)
        {
            // Only references are stored here; nothing is read from the device until a property is
            // first accessed.
            this.logicalLink = logicalLink;
            this.deviceStateAccess = deviceStateAccess;
            this.deviceConfigurationAccess = deviceConfigurationAccess;
            this.diagComsAccess = diagComsAccess;
            this.messageHandlerWrapper = messageHandlerWrapper;
        }

        #endregion Constructor

        #region IPmECUDiagnostics2ActiveLogicalLink Members

        /// <summary>
        /// Every explicit member follows one pattern: marshal if needed, otherwise run the public
        /// property inside an AutomationFlag scope.
        /// </summary>
        string IPmECUDiagnostics2ActiveLogicalLink.ShortName
        {
            get
            {
                // When marshalling is needed, the lambda re-enters this same interface getter
                // through Call, so the AutomationFlag branch runs wherever Call executes it.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ShortName);
                // The using block disposes the flag even when the inner getter throws.
                using (new AutomationFlag(true))
                    return ShortName;
            }
        }

        string IPmECUDiagnostics2ActiveLogicalLink.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).LongName);
                using (new AutomationFlag(true))
                    return LongName;
            }
        }

        string IPmECUDiagnostics2ActiveLogicalLink.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).Description);
                using (new AutomationFlag(true))
                    return Description;
            }
        }

        string IPmECUDiagnostics2ActiveLogicalLink.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).DisplayName);
                using (new AutomationFlag(true))
                    return DisplayName;
            }
        }

        /// <summary>
        /// Enum-typed members pass the lambda to Call without a type argument; the result type is
        /// inferred from the property.
        /// </summary>
        ECUDiagnosticsLogicalLinkType IPmECUDiagnostics2ActiveLogicalLink.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).Type);
                using (new AutomationFlag(true))
                    return Type;
            }
        }

        ECUDiagnosticsProtocol IPmECUDiagnostics2ActiveLogicalLink.Protocol
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).Protocol);
                using (new AutomationFlag(true))
                    return Protocol;
            }
        }

        ECUDiagnosticsPhysicalConnection IPmECUDiagnostics2ActiveLogicalLink.PhysicalConnection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).PhysicalConnection);
                using (new AutomationFlag(true))
                    return PhysicalConnection;
            }
        }

        /// <summary>
        /// From here on the members return collection objects, and the explicit type argument makes
        /// Call return the interface type rather than the concrete class.
        /// </summary>
        IPmECUDiagnostics2Services IPmECUDiagnostics2ActiveLogicalLink.Services
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2Services>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).Services);
                using (new AutomationFlag(true))
                    return Services;
            }
        }

        IPmECUDiagnostics2Jobs IPmECUDiagnostics2ActiveLogicalLink.SingleECUJobs
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2Jobs>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).SingleECUJobs);
                using (new AutomationFlag(true))
                    return SingleECUJobs;
            }
        }

        IPmECUDiagnostics2ControlPrimitives IPmECUDiagnostics2ActiveLogicalLink.ControlPrimitives
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2ControlPrimitives>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ControlPrimitives);
                using (new AutomationFlag(true))
                    return ControlPrimitives;
            }
        }

        IPmECUDiagnostics2FunctionalClasses IPmECUDiagnostics2ActiveLogicalLink.FunctionalClasses
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2FunctionalClasses>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).FunctionalClasses);
                using (new AutomationFlag(true))
                    return FunctionalClasses;
            }
        }

        /// <summary>
        /// Reaching the public getter may trigger the first device read, so the first call from
        /// automation can be slower than later ones.
        /// </summary>
        IPmECUDiagnostics2ConfiguredFaultreadServices IPmECUDiagnostics2ActiveLogicalLink.ConfiguredFaultreadServices
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2ConfiguredFaultreadServices>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ConfiguredFaultreadServices);
                using (new AutomationFlag(true))
                    return ConfiguredFaultreadServices;
            }
        }

        IPmECUDiagnostics2FaultreadServiceConfiguration IPmECUDiagnostics2ActiveLogicalLink.FaultreadServiceConfiguration
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2FaultreadServiceConfiguration>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).FaultreadServiceConfiguration);
                using (new AutomationFlag(true))
                    return FaultreadServiceConfiguration;
            }
        }

        IPmECUDiagnostics2FlashSessions IPmECUDiagnostics2ActiveLogicalLink.FlashSessions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2FlashSessions>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).FlashSessions);
                using (new AutomationFlag(true))
                    return FlashSessions;
            }
        }

        /// <summary>
        /// May return null when the device has no protocol parameter set for this link.
        /// </summary>
        IPmECUDiagnostics2ProtocolParameterSet IPmECUDiagnostics2ActiveLogicalLink.ProtocolParameterSet
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2ProtocolParameterSet>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ProtocolParameterSet);
                using (new AutomationFlag(true))
                    return ProtocolParameterSet;
            }
        }

        /// <summary>
        /// Null whenever ProtocolParameterSet is null, because the wrapper is built on
        /// ComparamsConfiguration.
        /// </summary>
        IPmECUDiagnostics2ComParamsConfiguration IPmECUDiagnostics2ActiveLogicalLink.ComParamsConfiguration
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2ComParamsConfiguration>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ComParamsConfiguration);
                using (new AutomationFlag(true))
                    return ComParamsConfiguration;
            }
        }

        IPmECUDiagnostics2ConnectionCheckSettings IPmECUDiagnostics2ActiveLogicalLink.ConnectionCheckSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2ConnectionCheckSettings>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).ConnectionCheckSettings);
                using (new AutomationFlag(true))
                    return ConnectionCheckSettings;
            }
        }

        IPmECUDiagnostics2SecurityAccessSettings IPmECUDiagnostics2ActiveLogicalLink.SecurityAccessSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2SecurityAccessSettings>(() => ((IPmECUDiagnostics2ActiveLogicalLink)this).SecurityAccessSettings);
                using (new AutomationFlag(true))
                    return SecurityAccessSettings;
            }
        }

        #endregion IPmECUDiagnostics2ActiveLogicalLink Members

        #region Properties

        /// <summary>Gets the internal comparam configuration (null if the link has no protocol parameter set).</summary>
        [Browsable(false)]
        public IComparamsConfiguration ComparamsConfiguration
        {
            get
            {
                // Validity is checked before the inner-call scope is opened, so a rejected call
                // never enters that scope.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The second operand calls the ProtocolParameterSet getter, which loads the
                    // set on first use; the constructor call below then reads the field that
                    // getter just filled. Without a set, the field stays null and this check
                    // repeats on each get, but the device query inside ProtocolParameterSet runs
                    // only once.
                    if (comparamsConfiguration == null && ProtocolParameterSet != null)
                    {
                        comparamsConfiguration = new ComparamsConfiguration(protocolParameterSet, logicalLink.LogicalLinkData.ComparamDatas,
                            deviceConfigurationAccess, messageHandlerWrapper, diagComsAccess);
                    }

                    return comparamsConfiguration;
                }
            }
        }

        /// <summary>Gets the comparam configuration for automation (null if the link has no protocol parameter set).</summary>
        [Browsable(false)]
        public PmECUDiagnostics2ComParamsConfiguration ComParamsConfiguration
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Calling the ComparamsConfiguration getter builds the chain
                    // ProtocolParameterSet, then comparamsConfiguration, then this wrapper, in
                    // that order.
                    if (comParamsConfiguration == null && ComparamsConfiguration != null)
                    {
                        comParamsConfiguration = new PmECUDiagnostics2ComParamsConfiguration(comparamsConfiguration, this);
                    }

                    return comParamsConfiguration;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2ConfiguredFaultreadServices ConfiguredFaultreadServices
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The collection is assigned to the field before
                    // LoadConfiguredFaultreadServices runs, because that method fills the field
                    // directly; it also reads FaultreadServiceConfiguration, which may load that
                    // object first.
                    if (configuredFaultreadServices == null)
                    {
                        configuredFaultreadServices = new PmECUDiagnostics2ConfiguredFaultreadServices(this);
                        LoadConfiguredFaultreadServices();
                    }

                    return configuredFaultreadServices;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2ConnectionCheckSettings ConnectionCheckSettings
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // CheckDisconnectedAndPrimitivesIdle is handed over as a callback, so the
                    // settings object can ask for the device state check before it changes values.
                    return connectionCheckSettings ??= new PmECUDiagnostics2ConnectionCheckSettings(ConnectionCheckSettingsInternal, CheckDisconnectedAndPrimitivesIdle);
                }
            }
        }

        /// <summary>Gets the internal connection check settings of the logical link.</summary>
        [Browsable(false)]
        public IConnectionCheckSettings ConnectionCheckSettingsInternal
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Created once and shared by ConnectionCheckSettings and
                    // SecurityAccessSettings, so both automation objects see the same underlying
                    // settings.
                    return connectionCheckSettingsInternal ??= new ConnectionCheckSettings(diagComsAccess, this, logicalLink.LogicalLinkData.ConnectionCheckData);
                }
            }
        }

        /// <summary>Gets the connection state of the logical link (the one of the platform).</summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Not cached: each get asks the device state access again.
                    return deviceStateAccess.GetConnectionState();
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2ControlPrimitives ControlPrimitives
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (controlPrimitives == null)
                    {
                        controlPrimitives = new PmECUDiagnostics2ControlPrimitives(this);
                        // The query uses the short name of this link, which the constructor took
                        // from the selected logical link.
                        controlPrimitives.UpdateValues(diagComsAccess.GetControlPrimitivesForLogicalLink(shortName), true, null);
                    }

                    return controlPrimitives;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2FaultreadServiceConfiguration FaultreadServiceConfiguration
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (faultreadServiceConfiguration == null)
                    {
                        faultreadServiceConfiguration = new PmECUDiagnostics2FaultreadServiceConfiguration(deviceConfigurationAccess);
                        // Filled from the default parametrized service that the device
                        // configuration holds for this link's short name.
                        faultreadServiceConfiguration.UpdateValues(shortName, deviceConfigurationAccess.GetDefaultParametrizedService(shortName));
                    }

                    return faultreadServiceConfiguration;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2FlashSessions FlashSessions
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (flashSessions == null)
                    {
                        flashSessions = new PmECUDiagnostics2FlashSessions(this);
                        // Unlike the other collections, the flash session query receives this
                        // object instead of the short name.
                        flashSessions.UpdateValues(diagComsAccess.GetFlashSessionsForLogicalLink(this), true, null);
                    }

                    return flashSessions;
                }
            }
        }

        /// <summary>Gets the functional classes of the logical link with their services, jobs and control primitives.</summary>
        [Browsable(false)]
        public PmECUDiagnostics2FunctionalClasses FunctionalClasses
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (functionalClasses == null)
                    {
                        // LoadFunctionalClasses assigns the field itself, and in doing so loads
                        // Services, SingleECUJobs and ControlPrimitives too.
                        LoadFunctionalClasses();
                    }

                    return functionalClasses;
                }
            }
        }

        /// <summary>Sets the source of the logical link events that tell about connection state changes.</summary>
        [Browsable(false)]
        public ILogicalLinksChanged LogicalLinksChangedSubject
        {
            set
            {
                // The handler is detached from the old subject before it is replaced, so assigning
                // the same subject twice leaves exactly one subscription, and assigning null
                // leaves none.
                if (logicalLinksChangedSubject != null)
                {
                    logicalLinksChangedSubject.LogicalLinksStateChangedEvent -= OnLogicalLinkStateChanged;
                }

                logicalLinksChangedSubject = value;
                if (logicalLinksChangedSubject != null)
                {
                    logicalLinksChangedSubject.LogicalLinksStateChangedEvent += OnLogicalLinkStateChanged;
                }
            }
        }

        [Browsable(false)]
        public string ParentShortName
        {
            get
            {
                IsValid();
                // Read straight from the logical link data, without opening an inner-call scope.
                return logicalLink.LogicalLinkData.ParentShortName;
            }
        }

        [Browsable(false)]
        public ECUDiagnosticsPhysicalConnection PhysicalConnection
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return logicalLink.PhysicalConnectionInternal;
                }
            }
        }

        /// <summary>Gets the plug state of the logical link (the one of the platform).</summary>
        [Browsable(false)]
        public PlugState PlugState
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return deviceStateAccess.PlatformPlugState;
                }
            }
        }

        [Browsable(false)]
        public ECUDiagnosticsProtocol Protocol
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return logicalLink.ProtocolInternal;
                }
            }
        }

        /// <summary>Gets the protocol parameter set of the logical link (null if the device has none for it).</summary>
        [Browsable(false)]
        public PmECUDiagnostics2ProtocolParameterSet ProtocolParameterSet
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (!protocolParameterSetLoaded)
                    {
                        // The flag is set before the query, so this getter asks the device at most
                        // once per instance; refresh methods never reset it.
                        protocolParameterSetLoaded = true;
                        protocolParameterSet = diagComsAccess.GetProtocolParameterSetForLogicalLink(shortName);
                        if (protocolParameterSet != null)
                        {
                            // Gives the set a back reference to this link.
                            protocolParameterSet.LogicalLink = this;
                        }
                    }

                    return protocolParameterSet;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2SecurityAccessSettings SecurityAccessSettings
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return securityAccessSettings ??= new PmECUDiagnostics2SecurityAccessSettings(ConnectionCheckSettingsInternal, CheckDisconnectedAndPrimitivesIdle);
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2Services Services
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (services == null)
                    {
                        services = new PmECUDiagnostics2Services(this);
                        services.UpdateValues(diagComsAccess.GetServicesForLogicalLink(shortName), true, null);
                    }

                    return services;
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2Jobs SingleECUJobs
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (jobs == null)
                    {
                        jobs = new PmECUDiagnostics2Jobs(this);
                        jobs.UpdateValues(diagComsAccess.GetJobsForLogicalLink(shortName), true, null);
                    }

                    return jobs;
                }
            }
        }

        /// <summary>Gets the start communication control primitive (null if the logical link has none).</summary>
        [Browsable(false)]
        public PmECUDiagnostics2ControlPrimitive StartComm
        {
            get
            {
                IsValid();
                // Same load-once pattern as ProtocolParameterSet; UpdateDiagCOMCollections
                // refreshes this value only once it has been loaded here.
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (!startCommLoaded)
                    {
                        startCommLoaded = true;
                        startComm = diagComsAccess.GetStartCommForLogicalLink(shortName);
                        if (startComm != null)
                        {
                            startComm.LogicalLink = this;
                        }
                    }

                    return startComm;
                }
            }
        }

        [Browsable(false)]
        public ECUDiagnosticsLogicalLinkType Type
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return logicalLink.LogicalLinkData.LocationType;
                }
            }
        }

        /// <summary>
        /// The short name serves as the identity of this object.
        /// </summary>
        [Browsable(false)]
        public override string UniqueIdentifier => shortName;

        [Browsable(false)]
        public override bool Valid
        {
            get => base.Valid;
            set
            {
                // Children are given the same value, so invalidating the link invalidates
                // everything it has handed out; unloaded children are null and skipped.
                base.Valid = value;
                // The internal comparamsConfiguration and connectionCheckSettingsInternal are not
                // in this list; only their automation wrappers are.
                foreach (AECUDiagnostics2Object child in new AECUDiagnostics2Object[] { services, jobs, controlPrimitives, startComm, functionalClasses,
                    configuredFaultreadServices, flashSessions, protocolParameterSet, comParamsConfiguration, connectionCheckSettings, securityAccessSettings })
                {
                    if (child != null)
                    {
                        child.Valid = value;
                    }
                }

                // The fault memory service configuration is set on its own, outside the array
                // above.
                if (faultreadServiceConfiguration != null)
                {
                    faultreadServiceConfiguration.Valid = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>Throws if the platform is connected or a primitive runs.</summary>
        public void CheckDisconnectedAndPrimitivesIdle()
        {
            // Delegates to the platform state; this method is also the callback given to the
            // connection check and security access settings.
            deviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
        }

        /// <summary>Throws if the logical link cannot execute diagnostics: the platform is not online or unplugged.</summary>
        /// <exception cref="COMException">The logical link is not online.</exception>
        public void CheckInExecutableState()
        {
            IsValid();
            // Both getters call IsValid again and read the live state. For example, Connected with
            // Unplugged throws, and Disconnected with Plugged also throws.
            if (ConnectionState != ConnectionState.Connected || PlugState == PlugState.Unplugged)
            {
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_LOGICAL_LINK_NOT_ONLINE);
            }
        }

        /// <summary>Reloads the diagnostic objects when the display defaults of the device changed.</summary>
        public void OnDisplayDefaultsChanged()
        {
            // Refreshes only what was already loaded; nothing new is read for collections never
            // accessed.
            UpdateDiagCOMCollections();
        }

        /// <summary>Reloads the fault memory services when the device created the parametrized services anew.</summary>
        public void OnParametrizedServicesChanged()
        {
            // The configuration is refreshed first, because LoadConfiguredFaultreadServices builds
            // its list from FaultreadServiceConfiguration.FaultreadServices.
            if (faultreadServiceConfiguration != null)
            {
                faultreadServiceConfiguration.UpdateValues(shortName, deviceConfigurationAccess.GetDefaultParametrizedService(shortName));
            }

            // Only reloaded if automation has already created the collection; otherwise the next
            // get builds it fresh.
            if (configuredFaultreadServices != null)
            {
                LoadConfiguredFaultreadServices();
            }
        }

        /// <summary>Resets the comparams to their ODX values and the connection check to its defaults.</summary>
        public void ResetComParamAndConnectionCheckConfiguration()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Without a protocol parameter set, the comparam reset is skipped, but the
                // connection check is still reset.
                ComparamsConfiguration?.Comparams.ResetToDefault();
                // This getter creates the internal settings if they did not exist yet, so the
                // reset always has a target.
                ConnectionCheckSettingsInternal.ResetToDefault();
            }
        }

        /// <summary>Reloads the services, jobs, control primitives and functional classes already read from the device.</summary>
        public void UpdateDiagCOMCollections()
        {
            // Null-conditional calls leave collections that were never accessed unloaded.
            services?.UpdateValues(diagComsAccess.GetServicesForLogicalLink(shortName), true, null);
            jobs?.UpdateValues(diagComsAccess.GetJobsForLogicalLink(shortName), true, null);
            controlPrimitives?.UpdateValues(diagComsAccess.GetControlPrimitivesForLogicalLink(shortName), true, null);
            if (startCommLoaded)
            {
                PmECUDiagnostics2ControlPrimitive newStartComm = diagComsAccess.GetStartCommForLogicalLink(shortName);
                // When both the old and new primitive exist, the old object is updated in place,
                // so references held by clients stay valid.
                if (startComm != null && newStartComm != null)
                {
                    startComm.UpdateValues(newStartComm);
                }
                else
                {
                    // Otherwise the new value replaces the old one. For example, old present and
                    // new null makes StartComm null; old null and new present adopts the new one
                    // and sets its back reference.
                    startComm = newStartComm;
                    if (startComm != null)
                    {
                        startComm.LogicalLink = this;
                    }
                }
            }

            // Rebuilt last, because it groups the services, jobs and primitives just refreshed
            // above.
            if (functionalClasses != null)
            {
                LoadFunctionalClasses();
            }
        }

        /// <summary>Takes the values of the given active logical link (the same link read anew).</summary>
        /// <param name="source">The active logical link to take the values from.</param>
        public void UpdateValues(PmECUDiagnostics2ActiveLogicalLink source)
        {
            // Takes over names and the logical link of the source, then re-queries the device
            // through this instance's access objects instead of copying the source's collections.
            UpdateValues(source.shortName, source.longName, source.description);
            logicalLink = source.logicalLink;
            UpdateDiagCOMCollections();
            OnParametrizedServicesChanged();
            // Only called when comparams were already built; otherwise they are created later from
            // the new logical link data.
            comparamsConfiguration?.UpdateValues();
        }

        /// <summary>
        /// Files one diagnostic object under every functional class name it lists and reports each
        /// name through addClass. Example: service S1 with names A and B gives members[A] = [S1]
        /// and members[B] = [S1], and calls addClass(A, S1) and addClass(B, S1).
        /// </summary>
        private static void AddToFunctionalClasses<T>(T diagCom, Dictionary<string, List<T>> members, Action<string, string> addClass)
            where T : ADiagComObject
        {
            foreach (string name in diagCom.FunctionalClassesShortNames)
            {
                // The first object naming a class creates its list; later ones append. A name
                // listed twice by the same object adds it twice.
                if (!members.TryGetValue(name, out List<T> list))
                {
                    members[name] = list = new List<T>();
                }

                list.Add(diagCom);
                addClass(name, diagCom.ShortName);
            }
        }

        private void LoadConfiguredFaultreadServices()
        {
            // One configured service is wrapped per fault memory service of the configuration, and
            // the whole list replaces the collection content.
            var list = new List<PmECUDiagnostics2ConfiguredFaultreadService>();
            foreach (PmECUDiagnostics2FaultreadService faultreadService in FaultreadServiceConfiguration.FaultreadServices)
            {
                list.Add(new PmECUDiagnostics2ConfiguredFaultreadService(faultreadService, diagComsAccess));
            }

            configuredFaultreadServices.UpdateValues(list, true, null);
        }

        /// <summary>
        /// Builds the functional classes from the functional class names of the services, jobs and control primitives,
        /// each with the services, jobs and control primitives that belong to it.
        /// </summary>
        private void LoadFunctionalClasses()
        {
            // Class objects and their member lists are keyed by functional class short name.
            var classes = new Dictionary<string, PmECUDiagnostics2FunctionalClass>();
            var classServices = new Dictionary<string, List<PmECUDiagnostics2Service>>();
            var classJobs = new Dictionary<string, List<PmECUDiagnostics2Job>>();
            var classPrimitives = new Dictionary<string, List<PmECUDiagnostics2ControlPrimitive>>();

            // Only the first object seen for a class name decides the arguments of
            // GetFunctionalClass. A null result is stored as well, so that name is not queried
            // again and is skipped further down.
            void AddClass(string name, string diagComName, DiagDeviceExtension2Constants.DiagComTypes type)
            {
                if (!classes.ContainsKey(name))
                {
                    classes[name] = diagComsAccess.GetFunctionalClass(name, shortName, diagComName, type);
                }
            }

            // Services are walked before jobs and primitives, so a class shared by a service and a
            // job is fetched with the service name and the Service type.
            foreach (PmECUDiagnostics2Service service in Services)
            {
                AddToFunctionalClasses(service, classServices, (name, diagCom) => AddClass(name, diagCom, DiagDeviceExtension2Constants.DiagComTypes.Service));
            }

            foreach (PmECUDiagnostics2Job job in SingleECUJobs)
            {
                AddToFunctionalClasses(job, classJobs, (name, diagCom) => AddClass(name, diagCom, DiagDeviceExtension2Constants.DiagComTypes.Job));
            }

            foreach (PmECUDiagnostics2ControlPrimitive primitive in ControlPrimitives)
            {
                AddToFunctionalClasses(primitive, classPrimitives, (name, diagCom) => AddClass(name, diagCom, DiagDeviceExtension2Constants.DiagComTypes.ControlPrimitive));
            }

            var functionalClassList = new List<PmECUDiagnostics2FunctionalClass>();
            foreach (KeyValuePair<string, PmECUDiagnostics2FunctionalClass> entry in classes)
            {
                PmECUDiagnostics2FunctionalClass functionalClass = entry.Value;
                // Names for which the device returned no class object are left out of the result.
                if (functionalClass == null)
                {
                    continue;
                }

                // Each class gets new collections; a class with no jobs, for example, gets an
                // empty job list rather than null.
                functionalClass.Services = new PmECUDiagnostics2Services(this);
                functionalClass.Services.UpdateValues(classServices.TryGetValue(entry.Key, out var classServiceList) ? classServiceList : new List<PmECUDiagnostics2Service>(), true, null);
                functionalClass.SingleECUJobs = new PmECUDiagnostics2Jobs(this);
                functionalClass.SingleECUJobs.UpdateValues(classJobs.TryGetValue(entry.Key, out var classJobList) ? classJobList : new List<PmECUDiagnostics2Job>(), true, null);
                functionalClass.ControlPrimitives = new PmECUDiagnostics2ControlPrimitives(this);
                functionalClass.ControlPrimitives.UpdateValues(classPrimitives.TryGetValue(entry.Key, out var classPrimitiveList) ? classPrimitiveList : new List<PmECUDiagnostics2ControlPrimitive>(), true, null);
                functionalClassList.Add(functionalClass);
            }

            // The existing collection instance is reused and only its content replaced, so
            // references held by clients stay valid.
            functionalClasses ??= new PmECUDiagnostics2FunctionalClasses();
            functionalClasses.UpdateValues(functionalClassList, true, null);

            // The fields are non-null here because the loops above went through the Services,
            // SingleECUJobs and ControlPrimitives getters.
            services.FunctionalClassesLoaded();
            jobs.FunctionalClassesLoaded();
            controlPrimitives.FunctionalClassesLoaded();
        }

        private void OnLogicalLinkStateChanged(string logicalLinkShortName)
        {
            // The subject reports changes for all links; only the one matching this short name,
            // compared ordinally and case-sensitively, raises the event.
            if (shortName.Equals(logicalLinkShortName))
            {
                OnConnectionStateChange?.Invoke(ConnectionState == ConnectionState.Connected);
            }
        }

        #endregion Methods
    }
}
