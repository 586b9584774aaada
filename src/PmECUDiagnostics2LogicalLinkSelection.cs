namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using torneTec.Common.Automation;
    using torneTec.Common.ECUDiagnostics.Base;
    using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
    using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
    using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

    [Guid("32BA00C3-1BCA-4585-89FE-307B0EFB097D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2LogicalLinkSelection))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    public class PmECUDiagnostics2LogicalLinkSelection : AECUDiagnostics2Object, IPmECUDiagnostics2LogicalLinkSelection, INeedsDeviceConfigurableCheck, IDisposable
    {
        /// <summary>
        /// AppDomain data key read by CheckConfigurationAllowed; a host blocks configuration by
        /// storing a two-item object array under it, a bool and a string reason.
        /// </summary>
        private const string ConfigurationAllowedKey = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        /// <summary>
        /// Gateway to the device: pushes and reads link info, identifies variants, reloads
        /// services, and owns the GeneralFlagTracker whose change flags decide whether
        /// SetLogicalLinks and Update do any device work.
        /// </summary>
        private readonly IDeviceConfigurationAccess deviceConfigurationAccess;
        private readonly PmECUDiagnostics2VariableDescriptionConfiguration variableDescriptionConfiguration;
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        /// <summary>
        /// Every explicit interface member asks this invoker whether the caller is off the STA
        /// thread and, if so, re-runs itself through it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Looked up by ShortName; ConfirmSelection rebuilds it from the selected entries of
        /// logicalLinks after each push or read.
        /// </summary>
        private PmECUDiagnostics2ActiveLogicalLinks activeLogicalLinks;            // contains ALL selected logical links
        /// <summary>
        /// Mirrors the device value; UpdateValues and ResetValues overwrite it directly without
        /// going through the flag tracker.
        /// </summary>
        private bool createVarDesc = false;
        private bool hideFunctionalGroupAndProtocolNodes = false;

        /// <summary>
        /// All links offered by the device, rebuilt by UpdateValues; the Valid setter,
        /// ConfirmSelection, Update and SetLogicalLinks dereference it, so it must be assigned
        /// first.
        /// </summary>
        private PmECUDiagnostics2LogicalLinks logicalLinks;

        /// <summary>
        /// Passes this instance to the variable description configuration so it can refer back to
        /// this selection; the link collections are not created here and arrive later through the
        /// property setters.
        /// </summary>
        public PmECUDiagnostics2LogicalLinkSelection(
            IDeviceConfigurationAccess deviceConfigurationAccess,
            DiagnosticsWizardPagesHelper wizardPagesHelper,
            WizardPagesProvider wizardPagesProvider)
        {
            this.deviceConfigurationAccess = deviceConfigurationAccess;
            this.wizardPagesHelper = wizardPagesHelper;
            this.WizardPagesProvider = wizardPagesProvider;

            this.variableDescriptionConfiguration = new PmECUDiagnostics2VariableDescriptionConfiguration(
                this.deviceConfigurationAccess,
                this.wizardPagesHelper,
                this);
        }

        /// <summary>
        /// Pattern shared by all explicit members: off the STA thread, a delegate is bound to this
        /// same explicit member by its interface-qualified name and run through STAInvoker, which
        /// re-enters this getter on the right thread; there, the AutomationFlag scope wraps the
        /// forward to the public member. The name string must match the interface namespace and
        /// accessor name exactly, or Delegate.CreateDelegate throws at runtime.
        /// </summary>
        IPmECUDiagnostics2ActiveLogicalLinks IPmECUDiagnostics2LogicalLinkSelection.ActiveLogicalLinks
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLinks>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLinks>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.get_ActiveLogicalLinks");
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2ActiveLogicalLinks>(call);
                }

                using (new AutomationFlag(true))
                {
                    return this.ActiveLogicalLinks;
                }
            }
        }

        bool IPmECUDiagnostics2LogicalLinkSelection.CreateVariableDescriptionForSelectedLogicalLinks
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.get_CreateVariableDescriptionForSelectedLogicalLinks");
                    return this.m_STAInvoker.Call<bool>(call);
                }

                using (new AutomationFlag(true))
                {
                    return this.CreateVariableDescriptionForSelectedLogicalLinks;
                }
            }

            // The configuration-allowed check runs only after the call has reached the STA thread,
            // so a host block raises InvalidOperationException before the value is touched.
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<bool>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.set_CreateVariableDescriptionForSelectedLogicalLinks");
                    this.m_STAInvoker.Call<bool>(call, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    CheckConfigurationAllowed();
                    this.CreateVariableDescriptionForSelectedLogicalLinks = value;
                }
            }
        }

        IPmECUDiagnostics2LogicalLinks IPmECUDiagnostics2LogicalLinkSelection.LogicalLinks
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinks>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinks>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.get_LogicalLinks");
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2LogicalLinks>(call);
                }

                using (new AutomationFlag(true))
                {
                    return this.LogicalLinks;
                }
            }
        }

        IPmECUDiagnostics2VariableDescriptionConfiguration IPmECUDiagnostics2LogicalLinkSelection.VariableDescriptionConfiguration
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2VariableDescriptionConfiguration>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2VariableDescriptionConfiguration>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.get_VariableDescriptionConfiguration");
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2VariableDescriptionConfiguration>(call);
                }

                using (new AutomationFlag(true))
                {
                    return this.VariableDescriptionConfiguration;
                }
            }
        }

        void IPmECUDiagnostics2LogicalLinkSelection.Update()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                var call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapperVoid),
                    this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinkSelection.Update");
                this.m_STAInvoker.Call(call);
                return;
            }

            using (new AutomationFlag(true))
            {
                CheckConfigurationAllowed();
                this.Update();
            }
        }

        /// <summary>
        /// Throws only when the AppDomain entry is an object array of exactly two items whose first
        /// is the bool false and whose second is a string, using that string as the message. Any
        /// other shape lets the call go on, including no entry or a true first item. Example:
        /// {false, "locked"} throws with "locked", while {false, null} does not throw.
        /// </summary>
        private static void CheckConfigurationAllowed()
        {
            object[] configurationAllowed = AppDomain.CurrentDomain.GetData(ConfigurationAllowedKey) as object[];
            if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool allowed && !allowed)
            {
                string reason = configurationAllowed[1] as string;
                if (reason != null)
                {
                    throw new InvalidOperationException(reason);
                }
            }
        }

        [Browsable(false)]
        public PmECUDiagnostics2ActiveLogicalLinks ActiveLogicalLinks
        {
            get
            {
                // The validity check comes before the read; the setter below assigns without any
                // check.
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.activeLogicalLinks;
                }
            }

            set
            {
                this.activeLogicalLinks = value;
            }
        }

        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Starts as Disconnected so that a missing DeviceState or any exception from
                // GetConnectionState reports Disconnected instead of throwing to the caller.
                ConnectionState connectionState = ConnectionState.Disconnected;

                try
                {
                    connectionState = this.DeviceState.GetConnectionState();
                }
                catch (System.Exception)
                {
                    // IGNORE EXCEPTION
                }

                return connectionState;
            }
        }

        [Browsable(false)]
        public bool CreateVariableDescriptionForSelectedLogicalLinks
        {
            get
            {
                this.IsValid();
                return this.createVarDesc;
            }

            set
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The device state check runs before the comparison, so even a write of the
                    // current value goes through it.
                    this.DeviceState.CheckDisconnectedAndPrimitivesIdle();
                    // Only a real change records NewValue in CreateVarDescFlagTracker; this feeds
                    // the general flag tracker that SetLogicalLinks and Update consult before
                    // pushing data.
                    if (this.createVarDesc != value)
                    {
                        this.deviceConfigurationAccess.GeneralFlagTracker.CreateVarDescFlagTracker.NewValue = value;
                        this.createVarDesc = value;
                    }
                }
            }
        }

        public IDeviceConfigurable DeviceConfigurableCheck { get; set; }

        /// <summary>
        /// Set-only from outside; Update and the CreateVariableDescriptionForSelectedLogicalLinks
        /// setter call CheckDisconnectedAndPrimitivesIdle on it, so it must be assigned before
        /// them.
        /// </summary>
        public IDeviceStateAccess DeviceState { private get; set; }

        /// <summary>
        /// Used to report COM exceptions in SetLogicalLinksFromWizard and Update and to log
        /// comparam errors in ShowComParamErrors.
        /// </summary>
        public IErrorHandler DiagnosticsMessageHandler { private get; set; }

        public bool HideFunctionalGroup
        {
            get
            {
                return this.hideFunctionalGroupAndProtocolNodes;
            }

            // Unlike the create-variable-description setter there is no validity or device state
            // check, and the tracker gets NewValue even when the value is unchanged; UpdateValues
            // sets the tracker's OldValue to the device value as the baseline.
            set
            {
                this.hideFunctionalGroupAndProtocolNodes = value;
                this.deviceConfigurationAccess.GeneralFlagTracker.HideProtocolTracker.NewValue = value;
            }
        }

        public PmECUDiagnostics2LogicalLinks LogicalLinks
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.logicalLinks;
                }
            }

            set
            {
                this.logicalLinks = value;
            }
        }

        public IuiHelper UiHelper { private get; set; }

        /// <summary>
        /// A write-triggered action for the GUI: reading always returns false, and any assigned
        /// value runs Update.
        /// </summary>
        public bool UpdateLogicalLinks4GUI
        {
            get
            {
                return false;
            }

            set
            {
                // Exceptions from Update are shown through the wizard helper instead of rethrown,
                // and the helper is reset afterwards whether Update succeeded or not.
                try
                {
                    this.Update();
                }
                catch (Exception caughtException)
                {
                    this.WizardPagesHelper.ShowExceptionMessage(caughtException, "LogicalLinkSelection.Update");
                }

                this.wizardPagesHelper.Reset();
            }
        }

        [Browsable(false)]
        public new bool Valid
        {
            get
            {
                return base.Valid;
            }

            // Hides the base property so that invalidating this object also invalidates both link
            // collections and the variable description configuration; Dispose uses it, and both
            // collections must already be assigned.
            set
            {
                base.Valid = value;
                this.logicalLinks.Valid = value;
                this.activeLogicalLinks.Valid = value;
                this.variableDescriptionConfiguration.Valid = value;
            }
        }

        // for SER 391548
        [Browsable(false)]
        public IPmECUDiagnostics2VariableDescriptionConfiguration VariableDescriptionConfiguration
        {
            get
            {
                this.IsValid();
                return this.variableDescriptionConfiguration;
            }
        }

        public DiagnosticsWizardPagesHelper WizardPagesHelper
        {
            get
            {
                return this.wizardPagesHelper;
            }
        }

        private WizardPagesProvider WizardPagesProvider { get; set; }

        /// <summary>
        /// Walks all links: a selected link is kept in order for the active collection, while a
        /// deselected link that still has an active entry gets that entry's comparam and
        /// connection-check data copied back into its LogicalLinkData so the settings remain on the
        /// link. Example: A selected, B deselected but active; B takes its active settings, and the
        /// active collection is updated with [A].
        /// </summary>
        public void ConfirmSelection()
        {
            // collect DatabaseProperties and Connection Data
            var stillSelectedLogicalLinks = new List<PmECUDiagnostics2LogicalLink>();
            foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinks)
            {
                if (!logicalLink.IsSelected)
                {
                    ILogicalLinkData logicalLinkSource = logicalLink.LogicalLinkData;
                    if (this.activeLogicalLinks.Contains(logicalLinkSource.ShortName))
                    {
                        PmECUDiagnostics2ActiveLogicalLink activeLogicalLink = this.activeLogicalLinks.Item(logicalLinkSource.ShortName);
                        IComparamsConfiguration comparamsConfiguration = activeLogicalLink.ComparamsConfiguration;
                        IConnectionCheckSettings connectionCheckSettings = activeLogicalLink.ConnectionCheckSettingsInternal;

                        // Either configuration may be missing; a missing one leaves the matching
                        // data on the link unchanged.
                        if (comparamsConfiguration != null)
                        {
                            IComparamDatas comparamDatas = comparamsConfiguration.GetComparamDatas();
                            logicalLinkSource.ComparamDatas = comparamDatas;
                        }

                        if (connectionCheckSettings != null)
                        {
                            IConnectionCheckData ccDatas = connectionCheckSettings.GetConnectionCheckData();
                            logicalLinkSource.ConnectionCheckData = ccDatas;
                        }
                    }
                }
                else
                {
                    stillSelectedLogicalLinks.Add(logicalLink);
                }
            }

            this.activeLogicalLinks.UpdateValues(stillSelectedLogicalLinks);
        }

        /// <summary>
        /// Copies protocol, physical connection, the CAN, K-Line and Ethernet interfaces, and
        /// comparam data; connection-check data and the selection state are not copied.
        /// </summary>
        public void CopyConfigurationValues(PmECUDiagnostics2LogicalLink sourceLink, PmECUDiagnostics2LogicalLink targetLink)
        {
            targetLink.Protocol = sourceLink.Protocol;
            targetLink.PhysicalConnection = sourceLink.PhysicalConnection;
            targetLink.LogicalLinkData.CanInterface = sourceLink.LogicalLinkData.CanInterface;
            targetLink.LogicalLinkData.KLineInterface = sourceLink.LogicalLinkData.KLineInterface;
            targetLink.LogicalLinkData.EthernetInterface = sourceLink.LogicalLinkData.EthernetInterface;
            targetLink.LogicalLinkData.ComparamDatas = sourceLink.LogicalLinkData.ComparamDatas;
        }

        public void Dispose()
        {
            this.Valid = false;
        }

        /// <summary>
        /// First refreshes the link's comparam data from an active entry with the same ShortName so
        /// the device identifies the variant with current parameters, then maps the returned
        /// variant name to a link in logicalLinks.
        /// </summary>
        public PmECUDiagnostics2LogicalLink IdentifyVariant(PmECUDiagnostics2LogicalLink logicalLink)
        {
            ILogicalLinkData logicalLinkData = logicalLink.LogicalLinkData;
            if (this.activeLogicalLinks.Contains(logicalLinkData.ShortName))
            {
                IComparamsConfiguration comparamsConfiguration = this.activeLogicalLinks.Item(logicalLinkData.ShortName).ComparamsConfiguration;
                if (comparamsConfiguration != null)
                {
                    IComparamDatas comparamDatas = comparamsConfiguration.GetComparamDatas();
                    logicalLinkData.ComparamDatas = comparamDatas;
                }
            }

            string variant = this.deviceConfigurationAccess.IdentifyVariant(logicalLink.LogicalLinkData);
            PmECUDiagnostics2LogicalLink foundLogicalLink = null;
            // A null or empty name, or one not in the collection, yields null; the result is
            // stored in IdentifiedVariant either way, so an earlier identification is cleared.
            if (!string.IsNullOrEmpty(variant) && this.logicalLinks.Contains(variant))
            {
                foundLogicalLink = this.logicalLinks.Item(variant);
            }

            logicalLink.IdentifiedVariant = foundLogicalLink;
            return foundLogicalLink;
        }

        /// <summary>
        /// Non-throwing counterpart of the selection check in Update: true only if at least one
        /// link is selected and every selected link passes the combination check; an empty
        /// collection gives false. Device state is not checked here.
        /// </summary>
        public bool IsLogicalLinksUpdateable()
        {
            bool logLinkSelected = false;
            bool wrongConnection = false;
            foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinks)
            {
                if (logicalLink.IsSelected)
                {
                    logLinkSelected = true;

                    wrongConnection = wrongConnection || !this.IsProtocolPhysicalConnectionCombinationAllowed(logicalLink, false);
                }
            }

            return logLinkSelected && !wrongConnection;
        }

        /// <summary>
        /// Rules: KWP needs K-Line or FlexRay; GMLAN, AUTOSAR4, SAEJ1939, HIS and ClassicAUTOSAR
        /// need CAN, FlexRay, or Ethernet when Ethernet interfaces are shown; UNDEF is always
        /// rejected; any other protocol passes with any connection. throwExceptionOnFalse picks
        /// between a COMException naming the link and a false return.
        /// </summary>
        public bool IsProtocolPhysicalConnectionCombinationAllowed(PmECUDiagnostics2LogicalLink logicalLink, bool throwExceptionOnFalse)
        {
            switch (logicalLink.Protocol)
            {
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_KWP:
                    if (logicalLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_KLine
                        && logicalLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_FlexRay)
                    {
                        if (throwExceptionOnFalse)
                        {
                            throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_WRONG_PHYSICAL_CONNECTION_WITH_KLINE + " " + logicalLink.ShortName);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    break;

                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_GMLAN:
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_AUTOSAR4:
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_SAEJ1939:
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_HIS:
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_ClassicAUTOSAR:
                    // Ethernet is checked first because it is allowed only when the configuration
                    // adapter reports ShowEthernetInterfaces as nonzero; a new adapter is created
                    // on each call.
                    if (logicalLink.PhysicalConnection == ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_Ethernet)
                    {
                        ICmnDSConfigurationAdapter configurationAdapter = new CmnDSConfigurationAdapter();
                        if (configurationAdapter.ShowEthernetInterfaces != 0)
                        {
                            break;
                        }
                        else
                        {
                            if (throwExceptionOnFalse)
                            {
                                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_WRONG_PHYSICAL_CONNECTION_WITH_CAN + " " + logicalLink.ShortName);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (logicalLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_CAN
                        && logicalLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_Ethernet
                        && logicalLink.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ecuDiagnosticsPhysicalConnection_FlexRay)
                    {
                        if (throwExceptionOnFalse)
                        {
                            throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_WRONG_PHYSICAL_CONNECTION_WITH_CAN + " " + logicalLink.ShortName);
                        }
                        else
                        {
                            return false;
                        }
                    }

                    break;

                // UNDEF fails regardless of the physical connection.
                case ECUDiagnosticsProtocol.ecuDiagnosticsProtocol_UNDEF:
                    if (throwExceptionOnFalse)
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_WRONG_PROTOCOL_TYPE + " " + logicalLink.ShortName);
                    }
                    else
                    {
                        return false;
                    }
            }

            return true;
        }

        public System.Windows.Forms.Control ProvideActiveLogicalLinksPage(Controls.ProtocolParametersPage.ConfigurationType configurationType)
        {
            // The provider receives this selection plus the configuration type and builds the
            // active link settings control for it.
            return this.WizardPagesProvider.ProvideActiveLogicalLinkSettings(this, configurationType);
        }

        [Browsable(false)]
        public System.Windows.Forms.Control ProvideWizardPage()
        {
            // The wizard helper is reset before the control is built, as is also done after
            // UpdateLogicalLinks4GUI runs Update.
            this.wizardPagesHelper.Reset();
            return this.WizardPagesProvider.ProvideLogicalLinkSelectionControl(this);
        }

        // Set all ILogicalLinkData to non BTServer
        public void ResetCollections()
        {
            this.logicalLinks.ResetCollection();
            this.activeLogicalLinks.ResetCollection();
        }

        /// <summary>
        /// Same collection reset as ResetCollections, but also clears both flags directly, without
        /// going through their flag trackers.
        /// </summary>
        public void ResetValues()
        {
            this.logicalLinks.ResetCollection();
            this.activeLogicalLinks.ResetCollection();

            this.createVarDesc = false;
            this.hideFunctionalGroupAndProtocolNodes = false;
        }

        // set the selected Logical Links at the ECUProvider for the Use
        // saves parametrization with clicking 'next' or 'finish'
        public void SetLogicalLinks()
        {
            // Pushes only when something changed: the wizard reports a configuration change or any
            // of the listed tracker flags is set; otherwise the method does nothing.
            try
            {
                // SER 391548
                bool useProtocolInformation = this.variableDescriptionConfiguration.UseProtocolInformation;
                // The four variable description settings are read once at the start and passed
                // unchanged to the device call.
                bool generateDTCVariables = this.variableDescriptionConfiguration.GenerateDTCVariables;
                bool useECUBaseVariantNameInsteadOfECUVariantName = this.variableDescriptionConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled;
                bool addMeasurementsAdditionalToParameters = this.variableDescriptionConfiguration.AddMeasurementsAdditionalToParameters;

                IGeneralFlagTracker generalFlagTracker = this.deviceConfigurationAccess.GeneralFlagTracker;
                if (this.wizardPagesHelper.ConfigurationChanged
                    || (generalFlagTracker.GenerateDTCFlagTracker.FlagChanged)
                    || (generalFlagTracker.UseProtocolFlagTracker.FlagChanged)
                    || (generalFlagTracker.UseBaseVariantShortNameFlagTracker.FlagChanged)
                    || (generalFlagTracker.AddMeasurementsAdditionalToParametersFlagTracker.FlagChanged)
                    || (this.deviceConfigurationAccess.GeneralFlagTracker.CrateVarDescFlagModification)
                    || generalFlagTracker.ParametrizedServicesNeedToBeReloaded
                    || generalFlagTracker.LogicalLinkFlagsChanged)
                {
                    // helper collection to handover logical links with relevant ECUProvider settings (comparams/cc data)
                    ILogicalLinkDatas logicalLinkDatas = new LogicalLinkDatas();

                    // Every link, selected or not, is added; each takes current comparam and
                    // connection-check data from any active entry whose ShortName matches by
                    // case-sensitive string Equals.
                    foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinks)
                        {
                            ILogicalLinkData ecuProviderDatas = logicalLink.LogicalLinkData;
                            foreach (PmECUDiagnostics2ActiveLogicalLink switchedLogicalLink in this.activeLogicalLinks)
                                {
                                    if (switchedLogicalLink.ShortName.Equals(logicalLink.ShortName))
                                    {
                                        // Without a comparams configuration the link keeps the
                                        // comparam data it already had.
                                        if (switchedLogicalLink.ComparamsConfiguration != null)
                                        {
                                        ecuProviderDatas.ComparamDatas = switchedLogicalLink.ComparamsConfiguration.GetComparamDatas();
                                        }

                                        if (switchedLogicalLink.ConnectionCheckSettingsInternal != null)
                                        {
                                            // ECUProvider always uses ConnectionCheckSettings, so please assure it is not NULL
                                            ecuProviderDatas.ConnectionCheckData = switchedLogicalLink.ConnectionCheckSettingsInternal.GetConnectionCheckData();
                                        }
                                    }
                                }

                            logicalLinkDatas.Add(ecuProviderDatas);
                        }

                    // Sends the full link list with the hide and create-variable-description
                    // flags, the LogicalLinkFlagsChanged state and the four variable description
                    // settings.
                    this.deviceConfigurationAccess.SetLogicalLinksInfoToDevice(
                            logicalLinkDatas,
                            this.hideFunctionalGroupAndProtocolNodes,
                            this.createVarDesc,
                            this.deviceConfigurationAccess.GeneralFlagTracker.LogicalLinkFlagsChanged,
                            useProtocolInformation,
                            generateDTCVariables,
                            useECUBaseVariantNameInsteadOfECUVariantName,
                            addMeasurementsAdditionalToParameters);

                    // update selection after 'finish'-press to check on LogicalLinkFlagsChanged after downloading project
                    this.ConfirmSelection();
                }
            }
            catch (Exception e)
            {
                // On failure the active collection is reset and the exception is rethrown with its
                // original stack trace; ConfirmSelection is not reached on this path.
                this.activeLogicalLinks.ResetCollection();
                ExceptionDispatchInfo.Capture(e).Throw();
            }
        }

        /// <summary>
        /// Wizard entry point: returns false instead of throwing, passing COM exceptions to the
        /// message handler and others to the wizard helper. Unlike Update it does not check device
        /// state or the selection, reload services or reset the trackers.
        /// </summary>
        public bool SetLogicalLinksFromWizard()
        {
            bool ret = true;
            try
            {
                this.SetLogicalLinks();

                // these variants are no longer valid
                for (int i = 0; i < this.logicalLinks.Count; i++)
                {
                    // Reached only after a successful push; every identified variant is cleared
                    // because the device configuration may have changed.
                    this.logicalLinks.Item(i).IdentifiedVariant = null;
                }
            }
            catch (COMException cEx)
            {
                ret = false;
                this.DiagnosticsMessageHandler.HandleCOMException(cEx, "SetLogicalLinks");
            }
            catch (Exception ex)
            {
                ret = false;
                this.WizardPagesHelper.ShowExceptionMessage(ex, "SetLogicalLinks");
            }

            return ret;
        }

        public override string ToString()
        {
            // With the ExpandableObjectConverter, a property grid takes the display text from
            // ToString, so this object shows as blank.
            return string.Empty;
        }

        public void Update()
        {
            // Validity, then device state, then the selection are checked before anything is
            // pushed, so a failed check leaves the device unchanged.
            this.IsValid();

            using (new DiagDeviceExtensionInnerCall())
            {
                this.DeviceState.CheckDisconnectedAndPrimitivesIdle();

                // throw exception if no logical link is selected
                bool logLinkSelected = false;

                // throw exception if link + connection combination not allowed (needed for servicewizard)
                foreach (PmECUDiagnostics2LogicalLink logicalLink in this.logicalLinks)
                {
                    if (logicalLink.IsSelected)
                    {
                        logLinkSelected = true;

                        // Passing true makes the first disallowed combination throw a COMException
                        // naming that link.
                        this.IsProtocolPhysicalConnectionCombinationAllowed(logicalLink, true);
                    }
                }

                if (!logLinkSelected)
                {
                    throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_ONE_LOGICAL_LINK_NEEDS_TO_BE_SELECTED);
                }

                // recognize '...Update call ONLY after Update (without a LinSwitch (...NotifyGUI was never called))'
                if (this.deviceConfigurationAccess.GeneralFlagTracker.LogicalLinkFlagsChanged ||
                    this.deviceConfigurationAccess.GeneralFlagTracker.CrateVarDescFlagModification)
                {
                    // COM exceptions from the push are reported and Update continues to the reload
                    // and tracker reset; other exceptions propagate.
                    try
                    {
                        this.SetLogicalLinks();
                    }
                    catch (COMException cex)
                    {
                        this.DiagnosticsMessageHandler.HandleCOMException(cex, "SetLogicalLinks");
                    }
                }

                // these variants are no longer valid
                for (int i = 0; i < this.logicalLinks.Count; i++)
                {
                    // Identified variants are cleared even when nothing was pushed.
                    this.logicalLinks.Item(i).IdentifiedVariant = null;
                }

                // reload Service and Directory Services
                if (this.deviceConfigurationAccess.GeneralFlagTracker.ParametrizedServicesNeedToBeReloaded ||
                    this.deviceConfigurationAccess.GeneralFlagTracker.CrateVarDescFlagModification)
                {
                    // Must run before the trackers are reset, because both of its conditions and
                    // its first argument read tracker flags that the reset clears.
                    this.deviceConfigurationAccess.ExecuteCommandFinish(
                    this.deviceConfigurationAccess.GeneralFlagTracker.CrateVarDescFlagModification,
                    false);
                }

                // Clearing the trackers means the next Update pushes and reloads nothing unless a
                // flag changes again.
                this.deviceConfigurationAccess.GeneralFlagTracker.ResetAllLogicalLinkFlagTracker();

                // Comparam errors are logged on every successful Update, whether or not anything
                // was pushed.
                this.ShowComParamErrors();
            }
        }

        /// <summary>
        /// For each active link, every comparam with non-empty ErrorText is added as a child
        /// message, and when at least one was found a single message tree is logged under the
        /// link's ShortName. Example: two faulty comparams on one link give one logged tree with
        /// two children.
        /// </summary>
        public void ShowComParamErrors()
        {
            // update and check wrong comParams
            foreach (PmECUDiagnostics2ActiveLogicalLink activeLogicalLink in this.activeLogicalLinks)
            {
                PmECUDiagnostics2ComParamsConfiguration comParamsConfiguration = activeLogicalLink.ComParamsConfiguration;
                torneTec.MessageHandlerWrapper.Interfaces.IMessageHandlerWrapper msgHandlerWrapper = this.DiagnosticsMessageHandler.MessagesHandlerWrapper;
                bool haveErrors = false; // update Message when first ComParam contains error message.

                foreach (PmECUDiagnostics2ComParam comParam in comParamsConfiguration.ComParams)
                {
                    string errorText = comParam.InternalComparam.ErrorText;
                    if (!string.IsNullOrEmpty(errorText))
                    {
                        haveErrors = true;
                        msgHandlerWrapper.AddChildMessage(new IDS_COMPARAM_ERROR(comParam.ShortName, errorText));
                    }
                }

                if (haveErrors)
                {
                    msgHandlerWrapper.LogMessageTree(new IDS_COMPARAM_SPECIFICATION_CONTAINS_ERROR(activeLogicalLink.ShortName));
                }
            }
        }

        public void UpdateValues()
        {
            // Starts as an empty list so that if the device read throws before assigning it, the
            // catch block still has a list to rebuild from.
            var logicalLinkDatas = new List<PmECUDiagnostics2LogicalLink>();
            try
            {
                this.deviceConfigurationAccess.GetLogicalLinksInfoFromDevice(
                    out bool hideFuncGroupAndProtNodes,
                    out bool createvardesc,
                    out logicalLinkDatas,
                    this);

                // update VariableDescriptionConfiguration, SER 391548
                this.deviceConfigurationAccess.GetVariableDescriptionConfiguration(
                    out bool useProtocolInformation,
                    out bool generateDTCVariables,
                    out bool useECUBaseVariantNameInsteadOfECUVariantName,
                    out bool addMeasurementsAdditionalToParameters);

                // The device's variable description settings are applied internally before the
                // flags and collections are updated.
                this.variableDescriptionConfiguration.SetInternal(
                    useProtocolInformation,
                    generateDTCVariables,
                    useECUBaseVariantNameInsteadOfECUVariantName,
                    addMeasurementsAdditionalToParameters);

                this.createVarDesc = createvardesc;
                this.hideFunctionalGroupAndProtocolNodes = hideFuncGroupAndProtNodes;
                // Sets the hide tracker's OldValue to the device value as the baseline for later
                // changes made through HideFunctionalGroup.
                this.deviceConfigurationAccess.GeneralFlagTracker.HideProtocolTracker.OldValue = hideFuncGroupAndProtNodes;
                // Links are rebuilt before ConfirmSelection, which reads IsSelected on the rebuilt
                // entries to resync the active collection.
                this.logicalLinks.UpdateValues(logicalLinkDatas, true, null);
                this.ConfirmSelection();
            }
            catch (Exception e)
            {
                // On failure the collections are still rebuilt from whatever was read, possibly
                // the empty list, and resynced before the exception is rethrown with its original
                // stack; the flags and variable description settings keep their values if the read
                // failed before reaching them.
                this.logicalLinks.UpdateValues(logicalLinkDatas, true, null);
                this.ConfirmSelection();
                ExceptionDispatchInfo.Capture(e).Throw();
            }
        }
    }
}
