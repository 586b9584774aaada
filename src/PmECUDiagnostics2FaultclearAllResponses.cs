/*
 * Holds the service responses from a fault-clear-all request and exposes them to COM automation
 * clients. It records which fault-read and fault-clear-all services the request used, plus the
 * caller's request parameters. The AServiceResponseCollection base supplies count, time stamp,
 * logical link name, request state and the items. Each explicit interface member hands the call to
 * m_STAInvoker when InvokeRequired is set. Otherwise it reads the base or public member inside an
 * AutomationFlag(true) scope. The CreateServiceResponse override decides the item type built for
 * each response.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Guid("46146DE6-DBFA-4CEE-9B64-ED536E1E7349"), TypeConverter(typeof(ExpandableObjectConverter)), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearAllResponses)), ComVisible(true)]
    public class PmECUDiagnostics2FaultclearAllResponses : AServiceResponseCollection<PmECUDiagnostics2ServiceResponse>, IPmECUDiagnostics2FaultclearAllResponses
    {
        /// <summary>
        /// Both service names are readonly, so they are fixed by whichever constructor runs and are
        /// returned unchanged by the public properties.
        /// </summary>
        private readonly string faultclearAllServiceUniqueName;
        private readonly string faultreadServiceUniqueName;
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The direct path reads base.Count, so the value reflects the items kept by
        /// AServiceResponseCollection, not anything stored in this class.
        /// </summary>
        int IPmECUDiagnostics2FaultclearAllResponses.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).Count);
                    return m_STAInvoker.Call < int>(d);
                }
                using (new AutomationFlag(true))
                {
                    return base.Count;
                }
            }
        }

        DateTime IPmECUDiagnostics2FaultclearAllResponses.ExecutionTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DateTime> d = new STAInvoker.STACallWrapper<DateTime>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).ExecutionTimeStamp);
                    return m_STAInvoker.Call < DateTime>(d);
                }
                using (new AutomationFlag(true))
                {
                    return base.ExecutionTimeStamp;
                }
            }
        }

        /// <summary>
        /// Here the direct path goes through the public property of this class, which simply
        /// returns the readonly field set in the constructor.
        /// </summary>
        string IPmECUDiagnostics2FaultclearAllResponses.FaultclearAllServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).FaultclearAllServiceUniqueName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.FaultclearAllServiceUniqueName;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAllResponses.FaultreadServiceUniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).FaultreadServiceUniqueName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.FaultreadServiceUniqueName;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAllResponses.LogicalLinkName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).LogicalLinkName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return base.LogicalLinkName;
                }
            }
        }

        /// <summary>
        /// Same pattern; the request state comes straight from the base on the direct path.
        /// </summary>
        ECUDiagnosticsRequestStatus IPmECUDiagnostics2FaultclearAllResponses.RequestState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus> d = new STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).RequestState);
                    return m_STAInvoker.Call < ECUDiagnosticsRequestStatus>(d);
                }
                using (new AutomationFlag(true))
                {
                    return base.RequestState;
                }
            }
        }

        /// <summary>
        /// This method checks whether an item is in the collection.
        /// </summary>
        /// <param name="Item">Index as a string or Numeric</param>
        bool IPmECUDiagnostics2FaultclearAllResponses.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The argument is passed as the second parameter of Call rather than captured, so
                // the lambda receives it as item; the two-type-argument wrapper carries both the
                // bool result and the object argument.
                STAInvoker.STACallWrapper<bool, object> d = new STAInvoker.STACallWrapper<bool, object>(item => ((IPmECUDiagnostics2FaultclearAllResponses)this).Contains(item));
                return m_STAInvoker.Call < bool, object >(d, Item);
            }
            using (new AutomationFlag(true))
            {
                // this.Contains binds to an accessible Contains member of the collection, not to
                // this explicit implementation. C# reaches an explicit implementation only through
                // an interface cast, so there is no recursion.
                return this.Contains(Item);
            }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        IEnumerator IPmECUDiagnostics2FaultclearAllResponses.GetEnumerator()
        {
            // Only creating the enumerator is routed through m_STAInvoker. Later MoveNext and
            // Current calls on the returned enumerator do not pass through this member.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> d = new STAInvoker.STACallWrapper<IEnumerator>(() => ((IPmECUDiagnostics2FaultclearAllResponses)this).GetEnumerator());
                return m_STAInvoker.Call < IEnumerator>(d);
            }
            using (new AutomationFlag(true))
            {
                return this.GetEnumerator();
            }
        }

        /// <summary>
        /// Return specific item as IPmECUDiagnostics2ServiceResponse
        /// </summary>
        /// <param name="Item">Item as String or Numeric</param>
        IPmECUDiagnostics2ServiceResponse IPmECUDiagnostics2FaultclearAllResponses.Item(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // As in Contains, the index object travels as Call's argument. The result is typed
                // as the interface, so COM clients see each item through
                // IPmECUDiagnostics2ServiceResponse.
                STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponse, object> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponse, object>(item => ((IPmECUDiagnostics2FaultclearAllResponses)this).Item(item));
                return m_STAInvoker.Call < IPmECUDiagnostics2ServiceResponse, object >(d, Item);
            }
            using (new AutomationFlag(true))
            {
                return this.Item(Item);
            }
        }

        /// <summary>
        /// Creates a new PmECUDiagnostics2FaultclearAllResponses object.
        /// </summary>
        /// <param name="diagComName">Name of the DiagCom object.</param>
        /// <param name="executionTimeStamp">Execution time stamp of the request.</param>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="requestPDU">The PDU that was sent as a request.</param>
        /// <param name="faultreadServiceUniqueName">The fault read service to use.</param>
        /// <param name="faultclearAllUniqueName">The fault clear all service to use.</param>
        /// <param name="responseRequestParameters">The response parameters provided by the user for the requesting.</param>
        /// <param name="diagComsAccess">The DiagDevice to use.</param>
        public PmECUDiagnostics2FaultclearAllResponses(string diagComName, DateTime executionTimeStamp, string logicalLinkName, int[] requestPDU, string faultreadServiceUniqueName, string faultclearAllUniqueName, PmECUDiagnostics2ServiceResponseRequestParameters responseRequestParameters, IDiagComsAccess diagComsAccess) : base(diagComName, executionTimeStamp, logicalLinkName, requestPDU, diagComsAccess)
        {
            // The base receives name, time stamp, link, request PDU and device access. The two
            // service names and the request parameters are kept here, so a completed response
            // collection carries everything needed to say which request produced it.
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.faultclearAllServiceUniqueName = faultclearAllUniqueName;
            // This assigns the auto-property override, so anything reading
            // RequestParametersInternal sees the caller's parameters from construction on.
            this.RequestParametersInternal = responseRequestParameters;
        }

        /// <summary>
        /// Create a new PmECUDiagnosticsFaultClearAllResponses instance
        /// </summary>
        /// <param name="faultreadServiceUniqueName">the FaultRead service</param>
        /// <param name="faultclearAllUniqueName">the target FaultClearAll service</param>
        /// <param name="logicalLinkName">the logical link</param>
        /// <param name="diagComsAccess">access to the device</param>
        public PmECUDiagnostics2FaultclearAllResponses(string faultreadServiceUniqueName, string faultclearAllUniqueName, string logicalLinkName, IDiagComsAccess diagComsAccess) : base(diagComsAccess)
        {
            // This constructor passes only device access to the base, so RequestParametersInternal
            // stays null until ProvideRequestInformation supplies it.
            this.faultreadServiceUniqueName = faultreadServiceUniqueName;
            this.faultclearAllServiceUniqueName = faultclearAllUniqueName;
            // logicalLinkName is a field not declared in this class; the other constructor passes
            // the link name to the base instead.
            this.logicalLinkName = logicalLinkName;
        }

        /// <summary>
        /// Used FaultClearAll service
        /// </summary>
        public string FaultclearAllServiceUniqueName
        {
            get
            {
                return this.faultclearAllServiceUniqueName;
            }
        }

        /// <summary>
        /// Used FaultRead service
        /// </summary>
        public string FaultreadServiceUniqueName
        {
            get
            {
                return this.faultreadServiceUniqueName;
            }
        }

        /// <summary>
        /// Copy the data from the target to the source collection
        /// </summary>
        /// <param name="source">source collection to update its items</param>
        /// <param name="target">target collection containing the actual item values</param>
        protected override void UpdateCollectionItem(PmECUDiagnostics2ServiceResponse source, PmECUDiagnostics2ServiceResponse target)
        {
        }

        /// <summary>
        /// Provide specific request parameters
        /// </summary>
        protected override PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal { get; set; }

        /// <summary>
        /// Create a new FaultClearAllResponse
        /// </summary>
        protected override PmECUDiagnostics2ServiceResponse CreateServiceResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation, int[] requestPDU, int[] responsePDU, PmECUDiagnostics2ServiceResponseParameters responseParameters, PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, PmECUDiagnostics2DTCs dtcs = null)
        {
            // Every item built here is a plain PmECUDiagnostics2ServiceResponse, made from the
            // given time stamp, response type, error information, both PDUs, and the response and
            // request parameters.
            return new PmECUDiagnostics2ServiceResponse(responseTimeStamp, responseType, errorInformation, requestPDU, responsePDU, responseParameters, requestParameters);
        }

        /// <summary>
        /// Provide specific request parameters
        /// </summary>
        public void ProvideRequestInformation(string shortName, DateTime dateTime, PmECUDiagnostics2ServiceResponseRequestParameters serviceRequestParameters, int[] pdu)
        {
            // The base overload records the short name, time and PDU first; the parameters are
            // stored afterwards. For an instance from the four-argument constructor, this is where
            // RequestParametersInternal first gets a value.
            this.ProvideRequestInformation(shortName, dateTime, pdu);
            this.RequestParametersInternal = serviceRequestParameters;
        }
    }
}
