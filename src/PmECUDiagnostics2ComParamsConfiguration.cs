/*
 * Wraps a comparams configuration belonging to one active logical link and exposes it to COM
 * callers. A mode flag maps to the configuration's ComparamsHandling value and is persisted with
 * SerializeValues whenever it is set. The parameter collection is created lazily on first read,
 * with this object as its parent, so that a value change on any parameter calls back into
 * OnComParamValueChanged and persists the configuration. Update activates either the configured or
 * the ODX values, and it does so only while the link is both disconnected and unplugged. Through
 * COM, Update is further gated by a flag stored in the AppDomain. Setting Valid is passed on to
 * the collection once it exists.
 */
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.Common;
using torneTec.PlatformObjects.Common.Resources;
using System.Runtime.InteropServices;
using System;
using torneTec.Common.Automation;
using IPmECUDiagnostics2ComParams = torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams;
using IPmECUDiagnostics2ComParamsConfiguration = torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParamsConfiguration;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// The communication parameters configuration object.
    /// </summary>
    [Guid("7A80C501-A3FE-41EA-90BA-C6FC0E917D43")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ComParamsConfiguration))]
    public class PmECUDiagnostics2ComParamsConfiguration : AECUDiagnostics2Object, IPmECUDiagnostics2ComParamsConfiguration
    {
        /// <summary>
        /// The invoker used by every COM member of this object to decide whether a call has to be
        /// re-dispatched.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


  #region IPmECUDiagnostics2ComParamsConfiguration Members

        /// <summary>
        /// The COM members use the same pattern as the collection. When InvokeRequired is true,
        /// they re-dispatch through m_STAInvoker by full member name. Otherwise they call the
        /// public member under an AutomationFlag scope.
        /// </summary>
        IPmECUDiagnostics2ComParams IPmECUDiagnostics2ComParamsConfiguration.ComParams
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParams> backend = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParams>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParams>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParamsConfiguration.get_ComParams");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.ComParams;
                }

                }

            }
        }

        bool IPmECUDiagnostics2ComParamsConfiguration.UseConfiguredValuesEnabled
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> backend = (STAInvoker.STACallWrapper<bool>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParamsConfiguration.get_UseConfiguredValuesEnabled");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.UseConfiguredValuesEnabled;
                }

                }

            }
            set
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> backend = (STAInvoker.STACallWrapperVoid<bool>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParamsConfiguration.set_UseConfiguredValuesEnabled");
                    m_STAInvoker.Call(backend , value);
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    this.UseConfiguredValuesEnabled = value;
                }

                }

            }
        }

        void IPmECUDiagnostics2ComParamsConfiguration.Update()
        {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid backend = (STAInvoker.STACallWrapperVoid)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParamsConfiguration.Update");
                    m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                  // The AppDomain slot is read as a two-element array holding a bool and a
                  // message. A missing slot or any other shape lets the update go ahead.
                  object[] configAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                  // For example, {false, "text"} throws with "text", while {false, null} and
                  // {true, "text"} both fall through to Update.
                  if (configAllowed != null && (configAllowed.Length == 2) && (configAllowed[0] is bool) && ((bool)configAllowed[0]) == false)
                  {
                    string message = configAllowed[1] as string;
                    if (message != null)
                    {
                      throw new InvalidOperationException(message);
                    }
                  }

                    // The connection and plug checks are made inside the public Update, after this
                    // gate.
                    this.Update();
                }

                }

        }

        #endregion

        /// <summary>
        /// Null until ComParams is first read. LoadComparams and the Valid setter both branch on
        /// that.
        /// </summary>
        private PmECUDiagnostics2ComParams comparams;

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ComParamsConfiguration"/> class.
        /// </summary>
        public PmECUDiagnostics2ComParamsConfiguration(IComparamsConfiguration comparamsConfiguration, PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            // Only stores the references. The collection is not built until ComParams is read.
            ComparamsConfigurationInternal = comparamsConfiguration;
            LogicalLink = logicalLink;
        }

        /// <summary>
        /// Gets the comparams configuration.
        /// </summary>
        /// <value>The comparams configuration.</value>
        private IComparamsConfiguration ComparamsConfigurationInternal { get; set; }

        /// <summary>
        /// The logical link we identify the object upon
        /// </summary>
        private PmECUDiagnostics2ActiveLogicalLink LogicalLink { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use configured values enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use configured values enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool UseConfiguredValuesEnabled
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // Only ActualComparam reads as true. Every other handling value reads as
                    // false, not just OriginalComparam.
                    return ComparamsConfigurationInternal.ComparamsHandling ==
                           (ProtocolParameterSetHandling) (
                               torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.ProtocolParameterSetHandling.
                                   ActualComparam);
                }
            }
            set
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // True selects ActualComparam and false selects OriginalComparam. The values
                    // are serialized after either branch, even when the mode is unchanged.
                    if (value)
                    {
                        ComparamsConfigurationInternal.ComparamsHandling =
                            (ProtocolParameterSetHandling) (
                                torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.ProtocolParameterSetHandling.
                                    ActualComparam);
                    }
                    else
                    {
                        ComparamsConfigurationInternal.ComparamsHandling =
                            (ProtocolParameterSetHandling) (
                                torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.ProtocolParameterSetHandling.
                                    OriginalComparam);
                    }

                    // Commit the update.
                    ComparamsConfigurationInternal.SerializeValues();
                }
            }
        }

        public override bool Valid
        {
            get { return base.Valid; }
            set
            {
                base.Valid = value;
                // The collection exists only after the first ComParams read, so validity is passed
                // to it only once it has been created.
                if (comparams != null)
                {
                    comparams.Valid = value;
                }
            }
        }

        /// <summary>
        /// Gets the comparams.
        /// </summary>
        /// <value>The comparams.</value>
        public PmECUDiagnostics2ComParams ComParams
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // On the first read, the collection is built from the comparams of the
                    // configuration stored at that moment. Later reads return the same instance.
                    if (comparams == null)
                    {
                        LoadComparams();
                    }

                    return comparams;
                }
            }
        }

        /// <summary>
        /// Loads the comparams.
        /// </summary>
        private void LoadComparams()
        {
            // The first load creates a new collection with this object as its parent. Later loads
            // re-point the existing instance at the new comparams, so callers that already hold
            // the collection keep the same object.
            if (comparams == null)
            {
                comparams = new PmECUDiagnostics2ComParams(ComparamsConfigurationInternal.Comparams, this);
            }
            else
            {
                comparams.UpdateComparams(ComparamsConfigurationInternal.Comparams);
            }
        }

        /// <summary>
        /// Updates the values.
        /// </summary>
        /// <param name="comparamsConfiguration">The comparams configuration.</param>
        public void UpdateValues(IComparamsConfiguration comparamsConfiguration)
        {
            // When no collection has been created yet, nothing is loaded now. The next ComParams
            // read builds it from the configuration stored here.
            ComparamsConfigurationInternal = comparamsConfiguration;
            if (comparams != null)
            {
                LoadComparams();
            }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            IsValid();

            using (new DiagDeviceExtensionInnerCall())
            {
                // Both conditions must hold. A link that is disconnected but plugged, or connected
                // in any state, ends in the COMException below.
                if (LogicalLink.ConnectionState == ConnectionState.Disconnected &&
                    LogicalLink.PlugState == PlugState.Unplugged)
                {
                    // The stored handling mode decides what is activated: true activates the
                    // configured values and false the ODX values.
                    if (UseConfiguredValuesEnabled)
                    {
                        ComparamsConfigurationInternal.ActivateConfiguredValues();
                    }
                    else
                    {
                        ComparamsConfigurationInternal.ActivateODXValues();
                    }
                }
                else
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_METHOD_NOT_AVAILABLE_DEVICE_DISCONNECTED);
                }
            }
        }

        public void OnComParamValueChanged()
        {
            // The collection attaches this handler to each parameter wrapper's
            // OnComparamsValueChanged, so a change to a single value persists the whole
            // configuration.
            ComparamsConfigurationInternal.SerializeValues();
        }
    }
}
