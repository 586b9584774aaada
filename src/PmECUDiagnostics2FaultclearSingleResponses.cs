/*
 * Holds the responses gathered for one fault-clear-single execution and exposes them to COM
 * clients. It stores which fault-read service and which fault-clear-single service the request
 * belongs to, together with the request parameters. The AServiceResponseCollection base receives
 * the execution name, timestamp, link name and request PDU. Either the full constructor supplies
 * all of this at once, or the short constructor creates an empty collection that
 * ProvideRequestInformation completes later. CreateServiceResponse supplies the concrete response
 * type. Each COM member marshals through the STAInvoker when needed and reads inside an
 * AutomationFlag scope.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearSingleResponses))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("34770C09-D0D4-48AB-9788-FB0ED3B5FFCD")]
    public class PmECUDiagnostics2FaultclearSingleResponses : AServiceResponseCollection<PmECUDiagnostics2ServiceResponse>, IPmECUDiagnostics2FaultclearSingleResponses
    {
        #region Field

        /// <summary>
        /// Both service names are readonly and set only in a constructor, so they cannot change
        /// once the collection exists; the plain properties below return them as they are.
        /// </summary>
        private readonly string faultclearSingleUniqueName;
        private readonly string faultreadServiceUniqueName;
        /// <summary>
        /// One invoker per collection, used by every explicit COM member in this class.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Constructor

        /// <summary>
        /// Full construction: the execution name, timestamp, link name and request PDU go to the
        /// base, while the two service names and the request parameters are kept here.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingleResponses(string diagComName, DateTime executionTimeStamp,
            string logicalLinkName, int[] requestPDU, string faultreadServiceUniqueName,
            string faultclearSingleUniqueName, PmECUDiagnostics2ServiceResponseRequestParameters responseRequestParameters, IDiagComsAccess diagComsAccess)
            : base(diagComName, executionTimeStamp, logicalLinkName, requestPDU, diagComsAccess)
        {
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.faultclearSingleUniqueName = faultclearSingleUniqueName;
            RequestParametersInternal = responseRequestParameters;
        }

        /// <summary>
        /// Deferred construction: only the device access reaches the base, so the timestamp, PDU
        /// and request parameters stay unset until ProvideRequestInformation runs. The link name is
        /// written to the inherited logicalLinkName field, because this base constructor does not
        /// take it.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingleResponses(string faultreadServiceUniqueName,
            string faultclearSingleUniqueName,
            string logicalLinkName, IDiagComsAccess diagComsAccess)
            : base(diagComsAccess)
        {
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.faultclearSingleUniqueName = faultclearSingleUniqueName;
            this.logicalLinkName = logicalLinkName;
        }

        #endregion

        #region Interface Properties

        public string FaultclearSingleServiceUniqueName
        {
            get { return faultclearSingleUniqueName; }
        }

        public string FaultreadServiceUniqueName
        {
            get { return faultreadServiceUniqueName; }
        }

        #endregion

        #region Helper

        protected override void UpdateCollectionItem(PmECUDiagnostics2ServiceResponse source,
            PmECUDiagnostics2ServiceResponse target)
        {
            // nothing to do
        }

        /// <summary>
        /// Backing store for the request parameters; its value comes from whichever ran last, the
        /// full constructor or ProvideRequestInformation.
        /// </summary>
        protected override PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal { get; set; }

        /// <summary>
        /// Builds a plain PmECUDiagnostics2ServiceResponse, passing the timestamp, response type,
        /// error information, both PDUs and both parameter sets through unchanged.
        /// </summary>
        protected override PmECUDiagnostics2ServiceResponse CreateServiceResponse(DateTime responseTimeStamp,
            ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation,
            int[] requestPDU, int[] responsePDU, PmECUDiagnostics2ServiceResponseParameters responseParameters,
            PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, PmECUDiagnostics2DTCs dtcs = null)
        {
            return new PmECUDiagnostics2ServiceResponse(responseTimeStamp, responseType, errorInformation, requestPDU,
                responsePDU, responseParameters, requestParameters);
        }

        /// <summary>
        /// Completes a collection made with the short constructor. The base overload records the
        /// short name, time and PDU, and this overload then adds the request parameters, which the
        /// base overload does not accept.
        /// </summary>
        public void ProvideRequestInformation(string shortName, DateTime dateTime, int[] pdu,
            PmECUDiagnostics2ServiceResponseRequestParameters serviceRequestParameters)
        {
            ProvideRequestInformation(shortName, dateTime, pdu);
            RequestParametersInternal = serviceRequestParameters;
        }

        #endregion

        #region IPmECUDiagnostics2FaultclearSingleResponses implementation

        /// <summary>
        /// Same wrapper pattern as the item class: a call that needs marshalling re-runs this
        /// interface member through the invoker; otherwise the public member is read inside an
        /// AutomationFlag scope.
        /// </summary>
        int IPmECUDiagnostics2FaultclearSingleResponses.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<int>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).Count);
                using (new AutomationFlag(true))
                    return Count;
            }
        }

        DateTime IPmECUDiagnostics2FaultclearSingleResponses.ExecutionTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<DateTime>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).ExecutionTimeStamp);
                using (new AutomationFlag(true))
                    return ExecutionTimeStamp;
            }
        }

        string IPmECUDiagnostics2FaultclearSingleResponses.FaultclearSingleServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).FaultclearSingleServiceUniqueName);
                using (new AutomationFlag(true))
                    return FaultclearSingleServiceUniqueName;
            }
        }

        string IPmECUDiagnostics2FaultclearSingleResponses.FaultreadServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).FaultreadServiceUniqueName);
                using (new AutomationFlag(true))
                    return FaultreadServiceUniqueName;
            }
        }

        string IPmECUDiagnostics2FaultclearSingleResponses.LogicalLinkName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).LogicalLinkName);
                using (new AutomationFlag(true))
                    return LogicalLinkName;
            }
        }

        ECUDiagnosticsRequestStatus IPmECUDiagnostics2FaultclearSingleResponses.RequestState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<ECUDiagnosticsRequestStatus>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).RequestState);
                using (new AutomationFlag(true))
                    return RequestState;
            }
        }

        /// <summary>
        /// The argument goes to the invoker as a separate value through Call&lt;bool, object&gt;
        /// and is not captured. The lambda parameter is named item so it does not clash with the
        /// Item parameter.
        /// </summary>
        bool IPmECUDiagnostics2FaultclearSingleResponses.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<bool, object>(item => ((IPmECUDiagnostics2FaultclearSingleResponses)this).Contains(item), Item);
            using (new AutomationFlag(true))
                return Contains(Item);
        }

        /// <summary>
        /// When marshalling is needed, the enumerator is created on the invoker's side and handed
        /// back to the caller.
        /// </summary>
        IEnumerator IPmECUDiagnostics2FaultclearSingleResponses.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IEnumerator>(() => ((IPmECUDiagnostics2FaultclearSingleResponses)this).GetEnumerator());
            using (new AutomationFlag(true))
                return GetEnumerator();
        }

        /// <summary>
        /// Inside this body the bare name Item means the object parameter, not the method. The
        /// this. prefix is therefore needed to call the collection's lookup method instead of
        /// trying to invoke the argument.
        /// </summary>
        IPmECUDiagnostics2ServiceResponse IPmECUDiagnostics2FaultclearSingleResponses.Item(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IPmECUDiagnostics2ServiceResponse, object>(item => ((IPmECUDiagnostics2FaultclearSingleResponses)this).Item(item), Item);
            using (new AutomationFlag(true))
                return this.Item(Item);
        }

        #endregion
    }
}
