using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections.Generic;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// PmECUDiagnostics2EnvreadResponses represents a collection of PmECUDiagnostics2EnvreadResponse entries.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2EnvreadResponses))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BF7A2A65-E829-4296-82AD-F9CBB805E563")]
    public class PmECUDiagnostics2EnvreadResponses : AServiceResponseCollection<PmECUDiagnostics2EnvreadResponse>, IPmECUDiagnostics2EnvreadResponses
    {
        #region member variables
        /// <summary>
        /// Both unique names are fixed at construction and are only read afterwards.
        /// </summary>
        private readonly string envreadServiceUniqueName;
        private readonly string faultreadServiceUniqueName;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region constructor

        /// <summary>
        /// Creates an instance of the class PmECUDiagnostics2EnvreadResponses.
        /// </summary>
        public PmECUDiagnostics2EnvreadResponses(string diagComName, DateTime executionTimeStamp,
                            string logicalLinkName, int[] requestPDU,
                            string faultreadServiceUniqueName, string envreadServiceUniqueName,
                            PmECUDiagnostics2ServiceResponseRequestParameters requestParameters,
                            IDiagComsAccess diagComsAccess)
            : base(diagComName, executionTimeStamp, logicalLinkName, requestPDU, diagComsAccess)
        {
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.envreadServiceUniqueName = envreadServiceUniqueName;
            // This is assigned only after the base constructor has finished, so anything the base
            // constructor reads through the RequestParametersInternal override still sees null.
            RequestParametersInternal = requestParameters;
        }

        /// <summary>
        /// Creates an instance of the class PmECUDiagnostics2EnvreadResponses.
        /// </summary>
        public PmECUDiagnostics2EnvreadResponses(
            string faultreadServiceUniqueName, string envreadServiceUniqueName,
            string logicalLinkName, IDiagComsAccess diagComsAccess)
            : base(diagComsAccess)
        {
            // This form carries no request PDU, timestamp or request parameters.
            // RequestParametersInternal stays null until ProvideRequestInformation supplies it.
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.envreadServiceUniqueName = envreadServiceUniqueName;
            // The inherited field is set directly because the base constructor used here takes
            // only the access object.
            this.logicalLinkName = logicalLinkName;
        }

        #endregion

        #region IPmECUDiagnostics2EnvreadResponses

        //The following region is only used for automation. One can find the COM ready interface content
        //here. The access modifier for each member is "private", because users that use .NET interfaces,
        //can see all non automation members, which is not preferred. Meanwhile, COM users only can see the
        //public .NET part of the API. Because of that, the due to COM needed democracy doublings of properties
        //and methods is possible. The similarity between the interface and implementation properties and methods,
        //which are automation-relevant, is given due to simplicity purposes.

        #region properties

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.Count property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.Count" />
        /// </summary>
        int IPmECUDiagnostics2EnvreadResponses.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The member is bound by its name string, so the string must match the
                    // explicit implementation exactly. Renaming the interface or its namespace
                    // still compiles but makes CreateDelegate throw ArgumentException at run time.
                    // The bound delegate re-enters this getter on the invoker's thread.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_Count");
                    return m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    // This resolves to the inherited Count, not to this explicit implementation,
                    // so there is no recursion.
                    return this.Count;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.EnvreadServiceUniqueName property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.EnvreadServiceUniqueName" />
        /// </summary>
        string IPmECUDiagnostics2EnvreadResponses.EnvreadServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // This uses the same name-based binding as Count, so the string has to follow
                    // any rename of the property or interface.
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_EnvreadServiceUniqueName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.EnvreadServiceUniqueName;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.ExecutionTimeStamp property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.ExecutionTimeStamp" />
        /// </summary>
        DateTime IPmECUDiagnostics2EnvreadResponses.ExecutionTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DateTime> call = (STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DateTime>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_ExecutionTimeStamp");
                    return m_STAInvoker.Call<DateTime>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.ExecutionTimeStamp;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.FaultreadServiceUniqueName property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.FaultreadServiceUniqueName" />
        /// </summary>
        string IPmECUDiagnostics2EnvreadResponses.FaultreadServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_FaultreadServiceUniqueName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.FaultreadServiceUniqueName;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.LogicalLinkName property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.LogicalLinkName" />
        /// </summary>
        string IPmECUDiagnostics2EnvreadResponses.LogicalLinkName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_LogicalLinkName");
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.LogicalLinkName;
                }
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.RequestState property. <see href="T=PmECUDiagnostics2EnvreadResponses/P=torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.RequestState" />
        /// </summary>
        ECUDiagnosticsRequestStatus IPmECUDiagnostics2EnvreadResponses.RequestState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus> call = (STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.get_RequestState");
                    return m_STAInvoker.Call<ECUDiagnosticsRequestStatus>(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.RequestState;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.Contains method.<see href="T=PmECUDiagnostics2EnvreadResponses/M=torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2EnvreadResponses.Contains" />
        /// </summary>
        bool IPmECUDiagnostics2EnvreadResponses.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The argument is handed through the invoker unchanged, and the bound method is
                // this same explicit Contains.
                STAInvoker.STACallWrapper<bool, object> call = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.Contains");
                return m_STAInvoker.Call<bool, object>(call, Item);
            }
            using (new AutomationFlag(true))
            {
                // This must resolve to a non-explicit Contains(object), because an explicit
                // implementation cannot be reached through this.
                return this.Contains(Item);
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.GetEnumerator method.<see href="T=PmECUDiagnostics2EnvreadResponses/M=torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2EnvreadResponses.GetEnumerator" />
        /// </summary>
        IEnumerator IPmECUDiagnostics2EnvreadResponses.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> call = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.GetEnumerator");
                return m_STAInvoker.Call<IEnumerator>(call);
            }
            using (new AutomationFlag(true))
            {
                return this.GetEnumerator();
            }
        }

        /// <summary>
        /// The class interface IPmECUDiagnostics2EnvreadResponses.Item method.<see href="T=PmECUDiagnostics2EnvreadResponses/M=torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2EnvreadResponses.GetAt" />
        /// </summary>
        IPmECUDiagnostics2EnvreadResponse IPmECUDiagnostics2EnvreadResponses.Item(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The object key is forwarded as is, and the same name-based binding rule applies
                // as for the properties.
                STAInvoker.STACallWrapper<IPmECUDiagnostics2EnvreadResponse, object> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2EnvreadResponse, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2EnvreadResponse, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2EnvreadResponses.Item");
                return m_STAInvoker.Call<IPmECUDiagnostics2EnvreadResponse, object>(call, Item);
            }
            using (new AutomationFlag(true))
            {
                // As with Contains, this resolves to the class's own Item member rather than this
                // explicit implementation.
                return this.Item(Item);
            }
        }

        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Returns the UniqueServiceName of the envread service this PmECUDiagnostics2EnvreadResponses instance related to.
        /// </summary>
        public string EnvreadServiceUniqueName
        {
            get
            {
                return envreadServiceUniqueName;
            }
        }

        /// <summary>
        /// Returns the UniqueServiceName of the faultread service this PmECUDiagnostics2EnvreadResponses instance related to.
        /// </summary>
        public string FaultreadServiceUniqueName
        {
            get
            {
                return faultreadServiceUniqueName;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates ExtendedParameterInformation in each DTC in each envread response in the collection.
        /// </summary>
        /// <param name="externalParameterNames">Parameters from outside of ECU Diagnostics Experiment</param>
        /// <param name="externalParameterValues">Parameter values from outside of ECU Diagnostics Experiment</param>
        public void CreateExtendedParametersInformation(string[] externalParameterNames, object[] externalParameterValues)
        {
            // Every DTC of every response receives the same name/value pairs. For example, 2
            // responses with 3 DTCs each and 2 names give 12 AddExtendedParameter calls.
            foreach (PmECUDiagnostics2EnvreadResponse uniqueIdentifiableObject in base.uniqueIdentifiableObjects)
            {
                //it is safe to cast a PmECUDiagnostics2EnvreadResponses item to ECUDiagnosticsEnvreadResponses, because the collection was filled with corresponding items
                PmECUDiagnostics2EnvreadResponse response;
                response = uniqueIdentifiableObject as PmECUDiagnostics2EnvreadResponse;
                // Null entries are skipped.
                if (null != response)
                {
                    // Each response needs a non-null DTC collection, or this loop throws. Each
                    // element is cast to PmECUDiagnostics2DTC by the foreach.
                    foreach (PmECUDiagnostics2DTC dtc in response.DTCs)
                    {
                        // Names and values are paired by index, and names must not be null. Values
                        // must be at least as long as names: extra values are ignored, fewer
                        // values throw IndexOutOfRangeException. An empty names array adds
                        // nothing.
                        for (int i = 0; i < externalParameterNames.Length; i++)
                        {
                            dtc.AddExtendedParameter(externalParameterNames[i], externalParameterValues[i]);
                        }
                    }
                }
            }
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Updates the the target envread service response with the values of the source item.
        /// </summary>
        protected override void UpdateCollectionItem(PmECUDiagnostics2EnvreadResponse source,
            PmECUDiagnostics2EnvreadResponse target)
        {
            // The source element is a request response. We do not add it to the collection since the faultead response is the main element
            // in the collection.
        }

        /// <summary>
        /// This holds the request parameters set by the first constructor or by
        /// ProvideRequestInformation, and it is null until one of them runs.
        /// </summary>
        protected override PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal { get; set; }

        /// <summary>
        /// This method creates a service response of the given type.
        /// </summary>
        /// <param name="responseType">The type of the response as ECUDiagnosticsResponseType.</param>
        /// <param name="errorInformation">The created error information as PmECUDiagnostics2ErrorInformation.</param>
        /// <param name="requestPDU">The request PDU as array of byte.</param>
        /// <param name="responsePDU">The response PDU as array of byte.</param>
        /// <param name="responseTimeStamp">The timestamp of the generated response.</param>
        /// <param name="responseParameters">The response parameters.</param>
        /// <param name="requestParameters">The request parameters.</param>
        /// <param name="dtcs">The DTCs of the response.</param>
        protected override PmECUDiagnostics2EnvreadResponse CreateServiceResponse(DateTime responseTimeStamp,
            ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation,
            int[] requestPDU, int[] responsePDU, PmECUDiagnostics2ServiceResponseParameters responseParameters,
            PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, PmECUDiagnostics2DTCs dtcs = null)
        {
            // The request and response data go into a plain service response, which the envread
            // response then wraps. Every response created here therefore has a non-null service
            // response, so its RequestPDU and RequestParameters setters work.
            PmECUDiagnostics2ServiceResponse serviceResponse = new PmECUDiagnostics2ServiceResponse(responseTimeStamp, responseType,
                errorInformation, requestPDU, responsePDU, responseParameters, requestParameters);

            // dtcs defaults to null and is passed on as is, so such a response returns null from
            // DTCs.
            return new PmECUDiagnostics2EnvreadResponse(dtcs, serviceResponse);
        }

        protected override void UpdateResponseWithRequestValues(AResponse response, PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, int[] requestPDU)
        {
            // Responses of any other type are left untouched without an error.
            PmECUDiagnostics2EnvreadResponse target = response as PmECUDiagnostics2EnvreadResponse;

            //with this call we copy the properties of the request elemnt to the collection element
            if (null != target)
            {
                // These setters write into the wrapped service response, which responses from
                // CreateServiceResponse always have.
                target.RequestPDU = requestPDU;
                target.RequestParameters = requestParameters;
            }
        }

        #endregion
        #region public request methods

        /// <summary>
        /// The parameters are cached before the standard overload runs, so that overload can
        /// already see them through RequestParametersInternal.
        /// </summary>
        public void ProvideRequestInformation(string shortName, DateTime dateTime, PmECUDiagnostics2ServiceResponseRequestParameters serviceRequestParameters,
            int[] requestPDU)
        {
            // Cache the request parameters
            RequestParametersInternal = serviceRequestParameters;

            // Call stadard action
            ProvideRequestInformation(shortName, dateTime, requestPDU);
        }
        #endregion
    }
}
