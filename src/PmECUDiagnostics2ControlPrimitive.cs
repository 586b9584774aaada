using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic control primitive
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ControlPrimitive))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("003D30AF-A8DB-4218-AD3F-B80F2AFFC858")]
    public class PmECUDiagnostics2ControlPrimitive : ADiagComObject, IPmECUDiagnostics2ControlPrimitive
    {
        /// <summary>
        /// This is fixed at construction and replaced only by UpdateValues.
        /// </summary>
        private bool hasOperation;
        /// <summary>
        /// This stays null until first requested. RequestParameters loads it lazily, and
        /// UpdateValues reloads it only once it exists.
        /// </summary>
        private PmECUDiagnostics2RequestParameters requestParameters;
        /// <summary>
        /// The delegate is evaluated on every read rather than stored as a value, so the flag
        /// reflects its source at read time.
        /// </summary>
        private Func<bool> suppressPositiveResponse;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region Constructor

        #region public

        /// <summary>
        /// Constructor for the <see cref="PmECUDiagnostics2ControlPrimitive"/> class.
        /// </summary>
        /// <param name="shortName">Unique short name for identifying the ECU diagnostic device object</param>
        /// <param name="longName">Unique long name for identifying the ECU diagnostic device object</param>
        /// <param name="description">General description about the ECU diagnostic device object</param>
        /// <param name="semantic">Semantic of the ECU diagnostic device object</param>
        /// <param name="functionalClassesNames">Functional classes of the link if any</param>
        /// <param name="hasOperation">Has operation feature of the ECU diagnostic device object</param>
        /// <param name="suppressPositiveResponse">Suppress positive response configuration of the ECU diagnostic device object if the realization is possible</param>
        /// <param name="diagComsAccess">DiagCom access for some communication operations to ECU diagnostic services</param>
        public PmECUDiagnostics2ControlPrimitive(string shortName, string longName, string description, string semantic,
            string[] functionalClassesNames, bool hasOperation, Func<bool> suppressPositiveResponse, COMDeviceAccess.IDiagComsAccess diagComsAccess) :
             base(shortName, longName, description, semantic, functionalClassesNames, diagComsAccess)
        {
            // This is left null so the parameters are built only when RequestParameters is first
            // read.
            requestParameters = null;
            this.hasOperation = hasOperation;
            this.suppressPositiveResponse = suppressPositiveResponse;
        }

        #endregion public

        #endregion Constructor

        #region Properties
        #region public

        /// <summary>
        /// Description about the <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// object. Stored in the corresponding .pdx database file.
        /// </summary>
        public new string Description
        {
            get
            {
                // The result is ignored; the call is made for its validity check. The plain name
                // properties skip the inner-call scope that the other getters use.
                IsValid();
                return base.Description;
            }
        }

        /// <summary>
        /// Display name for GUI integration
        /// </summary>
        [Browsable(false)]
        public new string DisplayName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.DisplayName;
                }
            }
        }

        /// <summary>
        /// Collection of all functional classes belonging to the control primitive
        /// </summary>
        public new PmECUDiagnostics2FunctionalClasses FunctionalClasses
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.FunctionalClasses;
                }
            }
        }

        /// <summary>
        /// Determines if the <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// can execute an operation.
        /// </summary>
        public bool HasOperation
        {
            get
            {
                // There is no validity check here, so this stays readable after the object becomes
                // invalid. The same applies to SuppressPositiveResponse.
                return hasOperation;
            }
        }

        /// <summary>
        /// ActiveLogicalLink to which the <see cref="PmECUDiagnostics2ControlPrimitive"/> belongs to.
        /// </summary>
        public new PmECUDiagnostics2ActiveLogicalLink LogicalLink
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.LogicalLink;
                }
            }
            set
            {
                // Unlike the getter, assignment is not gated by IsValid.
                base.LogicalLink = value;
            }
        }

        /// <summary>
        /// Complete and unique name of the <see cref="PmECUDiagnostics2ControlPrimitive"/> object.
        /// Stored in the corresponding .pdx database file.
        /// </summary>
        public new string LongName
        {
            get
            {
                IsValid();
                return base.LongName;
            }
        }

        /// <summary>
        /// Request parameters collection of the
        /// <see cref="PmECUDiagnostics2ControlPrimitive"/> object.
        /// </summary>
        public new PmECUDiagnostics2RequestParameters RequestParameters
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The first access builds the collection and fills it through a full refresh.
                    if (requestParameters == null)
                    {
                        LoadRequestParameters();
                    }
                    return requestParameters;
                }
            }
        }

        /// <summary>
        /// Semantic of the <see cref="PmECUDiagnostics2ControlPrimitive"/> object.
        /// </summary>
        public new string Semantic
        {
            get
            {
                IsValid();
                return base.Semantic;
            }
        }

        /// <summary>
        /// Common name of the <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// object, used for structuring and accessing.
        /// Stored in the corresponding .pdx database file.
        /// </summary>
        public new string ShortName
        {
            get
            {
                IsValid();
                return base.ShortName;
            }
        }

        /// <summary>
        /// Flag indicating, whether a positive response of the ECU
        /// is suppressed for this <see cref="PmECUDiagnostics2ControlPrimitive"/> object.
        /// </summary>
        public bool SuppressPositiveResponse
        {
            get
            {
                return suppressPositiveResponse();
            }
        }

        /// <summary>
        /// Flag to determine the validity of the <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// object
        /// </summary>
        public override bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                // Validity reaches the parameters only if they were loaded; an unloaded collection
                // has nothing to update.
                if (requestParameters != null)
                {
                    requestParameters.Valid = value;
                }
                base.Valid = value;
            }
        }
        #endregion public
        #endregion Properties

        #region Methods

        #region public

        /// <summary>
        /// Executes the <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// </summary>
        /// <returns>All response objects from the device</returns>
        public PmECUDiagnostics2ControlPrimitivesResponses Execute()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The link must be in an executable state before the DiagCom call, which is
                // addressed by the link's short name.
                logicalLink.CheckInExecutableState();
                return DiagComsAccess.ExecuteControlPrimitive(logicalLink.ShortName, this);
            }
        }

        /// <summary>
        /// Updates the internal information of a <see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// object with the information of another one.
        /// </summary>
        /// <param name="controlPrimitive"><see cref="PmECUDiagnostics2ControlPrimitive"/>
        /// object with the new information</param>
        public void UpdateValues(PmECUDiagnostics2ControlPrimitive controlPrimitive)
        {
            UpdateValues(controlPrimitive, true, default);
            // This keeps the current link when the source carries none. Reading the source's
            // LogicalLink also runs the source's IsValid check.
            logicalLink = controlPrimitive.LogicalLink ?? logicalLink;
            hasOperation = controlPrimitive.HasOperation;
            // The lambda captures the source object, so later reads of SuppressPositiveResponse
            // ask the source and keep it reachable.
            suppressPositiveResponse = () => controlPrimitive.SuppressPositiveResponse;
            // Only parameters that were already loaded are reloaded; otherwise they stay lazy.
            if (requestParameters != null)
            {
                LoadRequestParameters();
            }
        }

        #endregion public

        #region protected
        
        /// <summary>
        /// Load the needed information of
        /// <see cref="PmECUDiagnostics2RequestParameter"/> objects, if needed
        /// </summary>
        protected void LoadRequestParameters()
        {
            if (requestParameters == null)
            {
                requestParameters = new PmECUDiagnostics2RequestParameters(this);
            }
            // An empty path asks for a full refresh, so OnParametersUpdated skips the single-value
            // check.
            OnParametersUpdated(string.Empty);
        }

        /// <inheritdoc/>
        protected override void OnParametersUpdated(string parameterPath)
        {
            #region Prepare DiagCom request

            List<ARequestParameter> requestParametersList = new List<ARequestParameter>();
            // This stays default when no parameter path equals parameterPath.
            object parameterValue = default;

            foreach (PmECUDiagnostics2RequestParameter parameter in requestParameters)
            {
                requestParametersList.Add(parameter);
                if (parameter.Path.Equals(parameterPath))
                {
                    // The value is captured before DiagCom runs, because UpdateValues below
                    // overwrites the parameter with the returned value.
                    parameterValue = parameter.Value;
                }
            }
            #endregion Prepare DiagCom request
            #region DiagCom

            // This instance is replaced by the out argument of the call below.
            List<PmECUDiagnostics2RequestParameter> modifiedRequestParameters = new List<PmECUDiagnostics2RequestParameter>();
            // DiagCom receives the whole parameter list, not only the changed parameter, and
            // returns the parameters it modified.
            DiagComsAccess.RequestParametersChanged(logicalLink.ShortName, shortName,
                                                   parameterPath, DiagDeviceExtension2Constants.DiagComTypes.ControlPrimitive,
                                                   requestParametersList, out modifiedRequestParameters);
            #endregion DiagCom

            #region Update request parameters
            requestParameters.UpdateValues(modifiedRequestParameters, true, null);
            // Only a single-parameter change is checked against the value the caller set; a full
            // refresh has nothing to compare.
            if (parameterPath.Length > 0)
            {
                PmECUDiagnostics2RequestParameter parameter = requestParameters.Item(parameterPath);
                CheckValuesMatch(parameter.Value, parameterValue, parameter.DeviceInternalDataType);
            }
            #endregion Update request parameters
        }
        #endregion protected

        #endregion Methods

        #region Interface implementation
        #region IPmECUDiagnostics2ControlPrimitive

        #region public

        string IPmECUDiagnostics2ControlPrimitive.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The call re-enters through the interface on the invoker's thread, where
                    // InvokeRequired is false and the else branch runs.
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).Description);
                }
                else
                {
                    // The automation flag covers only the call to the public member.
                    using (new AutomationFlag(true))
                        return Description;
                }
            }
        }

        IPmECUDiagnostics2FunctionalClasses IPmECUDiagnostics2ControlPrimitive.FunctionalClasses
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).FunctionalClasses);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return FunctionalClasses;
                }
            }
        }

        IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2ControlPrimitive.LogicalLink
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).LogicalLink);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return LogicalLink;
                }
            }
        }

        string IPmECUDiagnostics2ControlPrimitive.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).LongName);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return LongName;
                }
            }
        }

        IPmECUDiagnostics2RequestParameters IPmECUDiagnostics2ControlPrimitive.RequestParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).RequestParameters);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return RequestParameters;
                }
            }
        }

        string IPmECUDiagnostics2ControlPrimitive.Semantic
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).Semantic);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return Semantic;
                }
            }
        }

        string IPmECUDiagnostics2ControlPrimitive.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).ShortName);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return ShortName;
                }
            }
        }

        IPmECUDiagnostics2ControlPrimitivesResponses IPmECUDiagnostics2ControlPrimitive.Execute()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitive)this).Execute());
            }
            else
            {
                using (new AutomationFlag(true))
                    return Execute();
            }
        }
        #endregion public
        #endregion IPmECUDiagnostics2ControlPrimitive
        #endregion Interface implementation
    }
}
