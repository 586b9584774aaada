/*
 * Holds the switches that control how variable descriptions are generated, and exposes them to COM
 * automation clients and to in-process callers. Each explicit interface member re-runs itself
 * through m_STAInvoker when called from another thread; otherwise it runs inside an
 * AutomationFlag(true) scope and forwards to the public property of the same name. Automation
 * setters also read an AppDomain data slot and refuse the change with InvalidOperationException
 * when that slot forbids configuration. The public properties call IsValid and, inside a
 * DiagDeviceExtensionInnerCall scope, store only real changes and report each one to its flag
 * tracker in the configuration access. SetInternal loads all four fields without any of these
 * steps.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic object representing the configuration of the VarDesc generation.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2VariableDescriptionConfiguration))]
    [Guid("D1003715-A191-4EDE-A6DD-BFD7EBEA0B8A")]
    public class PmECUDiagnostics2VariableDescriptionConfiguration : AECUDiagnostics2Object,
        IPmECUDiagnostics2VariableDescriptionConfiguration
    {
        #region IPmECUDiagnostics2VariableDescriptionConfiguration Members
        bool IPmECUDiagnostics2VariableDescriptionConfiguration.GenerateDTCVariables
        {
            get
            {
                // From a foreign thread the same interface getter is invoked again through
                // m_STAInvoker; that nested call finds InvokeRequired false and takes the direct
                // path below.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<bool>(() =>
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this).GenerateDTCVariables);

                // The public getter runs inside an AutomationFlag(true) scope that ends when the
                // using block disposes it.
                using (new AutomationFlag(true))
                    return GenerateDTCVariables;
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // value is handed to the invoker as an argument and comes back as newValue, so
                    // the marshaled call assigns the caller's value.
                    m_STAInvoker.Call<bool>((newValue) =>
                    {
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this).GenerateDTCVariables = newValue;
                    }, value);
                    // Without this return the assignment would run a second time on the calling
                    // thread after the marshaled one.
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // The slot may be unset or hold any object. Only an object[] of exactly two
                    // items whose first item is false and second is a string blocks the change.
                    // For example, {false, "msg"} throws with "msg", while {true, "msg"}, {false,
                    // 5} or a missing slot let it through.
                    object[] state = AppDomain.CurrentDomain.GetData(AUTOMATION_CONFIGURATION_DATA_NAME) as
                        object[];
                    if ((state is not null) && (state.Length == 2) && (state[0] is bool) && !((bool) state[0]) &&
                        (state[1] is string))
                        throw new System.InvalidOperationException((string) state[1]);
                    // Assigning through the public property keeps the change check and the flag
                    // tracker update on the automation path.
                    GenerateDTCVariables = value;
                }
            }
        }

        /// <summary>
        /// Uses the same marshaling and configuration guard as GenerateDTCVariables. The public
        /// setter it reaches can still leave the value unchanged if the wizard helper declines.
        /// </summary>
        bool IPmECUDiagnostics2VariableDescriptionConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<bool>(() =>
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this)
                        .UseECUBaseVariantNameInsteadOfECUVariantNameEnabled);

                using (new AutomationFlag(true))
                    return UseECUBaseVariantNameInsteadOfECUVariantNameEnabled;
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<bool>((newValue) =>
                    {
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this)
                            .UseECUBaseVariantNameInsteadOfECUVariantNameEnabled = newValue;
                    }, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    object[] state = AppDomain.CurrentDomain.GetData(AUTOMATION_CONFIGURATION_DATA_NAME) as
                        object[];
                    if ((state is not null) && (state.Length == 2) && (state[0] is bool) && !((bool) state[0]) &&
                        (state[1] is string))
                        throw new System.InvalidOperationException((string) state[1]);
                    UseECUBaseVariantNameInsteadOfECUVariantNameEnabled = value;
                }
            }
        }

        /// <summary>
        /// Uses the same marshaling and guard pattern. Here too, the public setter may drop the
        /// change when the wizard helper answers false.
        /// </summary>
        bool IPmECUDiagnostics2VariableDescriptionConfiguration.UseProtocolInformation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<bool>(() =>
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this).UseProtocolInformation);

                using (new AutomationFlag(true))
                    return UseProtocolInformation;
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<bool>((newValue) =>
                    {
                        ((IPmECUDiagnostics2VariableDescriptionConfiguration) this).UseProtocolInformation = newValue;
                    }, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    object[] state = AppDomain.CurrentDomain.GetData(AUTOMATION_CONFIGURATION_DATA_NAME) as
                        object[];
                    if ((state is not null) && (state.Length == 2) && (state[0] is bool) && !((bool) state[0]) &&
                        (state[1] is string))
                        throw new System.InvalidOperationException((string) state[1]);
                    UseProtocolInformation = value;
                }
            }
        }
        #endregion

        #region Members
        /// <summary>
        /// Key of the AppDomain data slot that every automation setter checks before changing a
        /// value.
        /// </summary>
        private const string AUTOMATION_CONFIGURATION_DATA_NAME =
            "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

        /// <summary>
        /// Supplies GeneralFlagTracker; each accepted change is written to the matching tracker's
        /// NewValue.
        /// </summary>
        private readonly IDeviceConfigurationAccess configurationAccess;
        /// <summary>
        /// Consulted before UseProtocolInformation, AddMeasurementsAdditionalToParameters or the
        /// base-variant name setting change; a false answer cancels the change.
        /// </summary>
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;
        private bool generateDTCVariables;
        private bool useProtocol;
        private bool useBaseVariantShortName;
        private bool addMeasurementsAdditionalToParameters;
        /// <summary>
        /// Each instance owns its invoker; its InvokeRequired decides whether an automation call
        /// must be marshaled.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PmECUDiagnostics2VariableDescriptionConfiguration(IDeviceConfigurationAccess configurationAccess, DiagnosticsWizardPagesHelper wizardPagesHelper,
            PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            this.configurationAccess = configurationAccess;
            this.wizardPagesHelper = wizardPagesHelper;
        }
        #endregion

        #region Properties
        public bool GenerateDTCVariables
        {
            get
            {
                IsValid();
                return generateDTCVariables;
            }

            // Unlike the other three setters, no wizard confirmation is asked here: a differing
            // value is stored and reported at once.
            set
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    // Equal values are ignored, so the tracker only sees real transitions; setting
                    // true twice in a row updates it once.
                    if (generateDTCVariables != value)
                    {
                        generateDTCVariables = value;
                        this.configurationAccess.GeneralFlagTracker.GenerateDTCFlagTracker.NewValue = value;
                    }
                }
            }
        }

        public bool UseProtocolInformation
        {
            get
            {
                IsValid();
                return useProtocol;
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    if (useProtocol != value)
                    {
                        // On a false answer, both the field and the tracker stay unchanged and the
                        // setter returns without an error. A caller therefore cannot tell a
                        // declined change from an accepted one.
                        if (!wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                            return;
                        // The field is written before the tracker, so a getter in a tracker
                        // callback would already see the new value.
                        useProtocol = value;
                        configurationAccess.GeneralFlagTracker.UseProtocolFlagTracker.NewValue = value;
                    }
            }
        }

        public bool AddMeasurementsAdditionalToParameters
        {
            get
            {
                IsValid();
                return addMeasurementsAdditionalToParameters;
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    if (addMeasurementsAdditionalToParameters != value)
                    {
                        // This is the same confirmation step as UseProtocolInformation; declining
                        // leaves the field and its tracker untouched.
                        if (!wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                            return;
                        addMeasurementsAdditionalToParameters = value;
                        configurationAccess.GeneralFlagTracker.AddMeasurementsAdditionalToParametersFlagTracker.
                            NewValue = value;
                    }
            }
        }

        /// <summary>
        /// Hidden from property grids, but still readable and writable through the automation
        /// interface.
        /// </summary>
        [Browsable(false)]
        public bool UseECUBaseVariantNameInsteadOfECUVariantNameEnabled
        {
            get
            {
                IsValid();
                return useBaseVariantShortName;
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    if (useBaseVariantShortName != value)
                    {
                        if (!wizardPagesHelper.ChangeValueAlthoughVarDescReloadMayBeNeeded())
                            return;
                        useBaseVariantShortName = value;
                        configurationAccess.GeneralFlagTracker.UseBaseVariantShortNameFlagTracker.NewValue = value;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Writes the four backing fields directly, skipping IsValid, the change check, the wizard
        /// confirmation and the flag trackers, so the values loaded here are not reported as
        /// changes.
        /// </summary>
        public void SetInternal(bool useProtocolArg, bool generateDTCVariablesArg, bool useBaseVariantShortNameArg,
            bool addMeasurementsAdditionalToParameters)
        {
            useProtocol = useProtocolArg;
            generateDTCVariables = generateDTCVariablesArg;
            useBaseVariantShortName = useBaseVariantShortNameArg;
            this.addMeasurementsAdditionalToParameters = addMeasurementsAdditionalToParameters;
        }
    }
}
