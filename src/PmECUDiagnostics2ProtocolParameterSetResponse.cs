using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// This object is responsible for response of protocol parameter set. 
    /// It is possible to write/retrieve parameters with corrosponding IO service request
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ProtocolParameterSetResponse))]
    [Guid("4B3FFF8F-7F94-4160-A7AA-6BDEC2B721B5")]
    public class PmECUDiagnostics2ProtocolParameterSetResponse : AResponse, IPmECUDiagnostics2ProtocolParameterSetResponse, IResponseListener, IWaitingFlagProvider
    {
        #region Private members

        /// <summary>
        /// Member exports the execution time stamp of request.
        /// <remarks>
        /// You could get is at ExecutionTimeStamp property.
        /// </remarks>
        /// </summary>
        private readonly DateTime executionTimeStamp;

        /// <summary>
        /// Member exports the name of mapped logical link.
        /// <remarks>
        /// You could get is at LogicalLinkName property.
        /// </remarks>
        /// </summary>
        private readonly string logicalLinkName;

        /// <summary>
        /// Member exports a handle on IMessageHandlerWrapper object. 
        /// </summary>
        private readonly IMessageHandlerWrapper messageHandlerWrapper;

        /// <summary>
        /// Member exports a handle on request parameter for protocol parameter set response.
        /// <remarks>
        /// You could get is at RequestParameters property.
        /// </remarks>
        /// </summary>
        private readonly PmECUDiagnostics2ResponseRequestParameters requestParameters;

        /// <summary>
        /// Member exports the current state of executed service.
        /// <remarks>
        /// You could get is at RequestState property.
        /// </remarks>
        /// </summary>
        private ECUDiagnosticsRequestStatus requestState;

        /// <summary>
        /// Member exports the current all response parameters retrieved from ECU.
        /// <remarks>
        /// You could get is at ResponseParameters property.
        /// </remarks>
        /// </summary>
        private PmECUDiagnostics2ResponseParameters responseParameters;

        #endregion Private members

        /// <summary>
        /// Creates the instance of class PmECUDiagnostics2ProtocolParameterSetResponse.
        /// </summary>
        /// <param name="executionTimeStamp">Execution time stamp.</param>
        /// <param name="logicalLinkName">Name of attached logical link.</param>
        /// <param name="requestParameters">All parameters of sent request.</param>
        /// <param name="messageHandlerWrapper">Instance of MessageHandler-Wrapper for logging results.</param>
        public PmECUDiagnostics2ProtocolParameterSetResponse(DateTime executionTimeStamp, string logicalLinkName, ANamedCollection<PmECUDiagnostics2ResponseRequestParameter> requestParameters, IMessageHandlerWrapper messageHandlerWrapper)
        {
            this.executionTimeStamp = executionTimeStamp;
            this.logicalLinkName = logicalLinkName;
            // The "as" cast gives null when the collection is any other ANamedCollection type, and
            // RequestParameters then returns null instead of throwing.
            this.requestParameters = requestParameters as PmECUDiagnostics2ResponseRequestParameters;
            this.responseParameters = null;
            // Every response starts InProgress, so WaitingFinishedFlag and ProgressFlag stay false
            // until RequestFinished, RequestFailed or RequestCanceled moves the state on.
            this.requestState = ECUDiagnosticsRequestStatus.InProgress;
            this.messageHandlerWrapper = messageHandlerWrapper;
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ErrorInformation" />.
        /// </summary>
        IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2ProtocolParameterSetResponse.ErrorInformation
        {
            get
            {
                // Each automation getter follows this pattern: off the STA thread, the call is
                // re-run through the STAInvoker, which ends up back in this getter on the right
                // thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate binds to the explicit interface getter by its full metadata
                    // name. Renaming or moving the interface compiles fine but makes
                    // CreateDelegate throw at runtime, so the string must change with it.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation> STADelegate = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_ErrorInformation");
                    return m_STAInvoker.Call<IPmECUDiagnostics2ErrorInformation>(STADelegate);
                }

                // The AutomationFlag scope covers only the public property read and is disposed as
                // soon as the value is returned.
                using (new AutomationFlag(true))
                {
                    return ErrorInformation;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ExecutionTimeStamp" />.
        /// </summary>
        DateTime IPmECUDiagnostics2ProtocolParameterSetResponse.ExecutionTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DateTime> STADelegate = (STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DateTime>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_ExecutionTimeStamp");
                    return m_STAInvoker.Call<DateTime>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return ExecutionTimeStamp;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.LogicalLinkName" />.
        /// </summary>
        string IPmECUDiagnostics2ProtocolParameterSetResponse.LogicalLinkName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> STADelegate = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_LogicalLinkName");
                    return m_STAInvoker.Call<string>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return LogicalLinkName;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.RequestParameters" />.
        /// </summary>
        IPmECUDiagnostics2ResponseRequestParameters IPmECUDiagnostics2ProtocolParameterSetResponse.RequestParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters> STADelegate = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_RequestParameters");
                    return m_STAInvoker.Call<IPmECUDiagnostics2ResponseRequestParameters>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return RequestParameters;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.RequestState" />.
        /// </summary>
        ECUDiagnosticsRequestStatus IPmECUDiagnostics2ProtocolParameterSetResponse.RequestState
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus> STADelegate = (STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_RequestState");
                    return m_STAInvoker.Call<ECUDiagnosticsRequestStatus>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return RequestState;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseParameters" />.
        /// </summary>
        IPmECUDiagnostics2ResponseParameters IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters> STADelegate = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_ResponseParameters");
                    return m_STAInvoker.Call<IPmECUDiagnostics2ResponseParameters>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return ResponseParameters;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseTimeStamp" />.
        /// </summary>
        DateTime IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DateTime> STADelegate = (STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DateTime>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_ResponseTimeStamp");
                    return m_STAInvoker.Call<DateTime>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return ResponseTimeStamp;
                }
            }
        }

        /// <summary>
        /// Automation property <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseType" />.
        /// </summary>
        ECUDiagnosticsResponseType IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsResponseType> STADelegate = (STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSetResponse.get_ResponseType");
                    return m_STAInvoker.Call<ECUDiagnosticsResponseType>(STADelegate);
                }

                using (new AutomationFlag(true))
                {
                    return ResponseType;
                }
            }
        }

        /// <summary>
        /// This is a field initializer, so it runs before the constructor body. The invoker
        /// therefore exists before any automation getter can be reached.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region Properties

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ErrorInformation"/>.
        /// </summary>
        public PmECUDiagnostics2ErrorInformation ErrorInformation
        {
            get
            {
                // The validity check runs before any data is read. The same order is used in every
                // public getter.
                this.IsValid();

                // The base error information is read inside a DiagDeviceExtensionInnerCall scope,
                // which is disposed before the caller gets the value.
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.ErrorInformation;
                }
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ExecutionTimeStamp"/>.
        /// </summary>
        public DateTime ExecutionTimeStamp
        {
            get
            {
                this.IsValid();
                return this.executionTimeStamp;
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.LogicalLinkName"/>.
        /// </summary>
        public string LogicalLinkName
        {
            get
            {
                this.IsValid();
                return this.logicalLinkName;
            }
        }

        /// <summary>
        /// Indicates whether this response is in progress or not. Required by interface IWaitingFlagProvider.
        /// </summary>
        public bool ProgressFlag
        {
            get
            {
                // This returns true once the state has left InProgress, the same test as
                // WaitingFinishedFlag.
                return !this.requestState.Equals(ECUDiagnosticsRequestStatus.InProgress);
            }

            // The setter is required by IWaitingFlagProvider; values written here are discarded.
            set
            {
                // Has no effect.
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.RequestParameters"/>.
        /// </summary>
        public PmECUDiagnostics2ResponseRequestParameters RequestParameters
        {
            get
            {
                this.IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.requestParameters;
                }
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.RequestState"/>.
        /// </summary>
        public ECUDiagnosticsRequestStatus RequestState
        {
            get
            {
                this.IsValid();
                return this.requestState;
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseParameters"/>.
        /// </summary>
        public PmECUDiagnostics2ResponseParameters ResponseParameters
        {
            get
            {
                this.IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.responseParameters;
                }
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseTimeStamp"/>.
        /// </summary>
        public DateTime ResponseTimeStamp
        {
            get
            {
                this.IsValid();
                return base.ResponseTimeStamp;
            }
        }

        /// <summary>
        /// Gets <see cref="IPmECUDiagnostics2ProtocolParameterSetResponse.ResponseType"/>.
        /// </summary>
        public ECUDiagnosticsResponseType ResponseType
        {
            get
            {
                this.IsValid();
                return base.ResponseType;
            }
        }

        /// <summary>
        /// Indicates whether this response is waiting finished or not. Required by interface IWaitingFlagProvider.
        /// </summary>
        public bool WaitingFinishedFlag
        {
            get
            {
                // Canceled, Failed and Succeeded all count as finished; only InProgress keeps a
                // waiter waiting.
                return !this.requestState.Equals(ECUDiagnosticsRequestStatus.InProgress);
            }
        }

        #endregion Properties

        #region IResponseListener properties

        /// <summary>
        /// Adds a response to the response list.
        /// </summary>
        /// <param name="diagnosticResponseParameters">The complete response parameter list.</param>
        /// <param name="responseState">The response state flag.</param>
        /// <param name="time">Time of the response (measured time).</param>
        /// <param name="pdu">The complete OSI layer 7 PDU as a hex string including all SID / service parameters.</param>
        public void AddResponse(IDSDiagnosticParameter[] diagnosticResponseParameters, ResponseStateFlag responseState, DateTime time, string pdu)
        {
            // The parameters are collected in a local list first, so the field is replaced in one
            // assignment after the loop.
            List<PmECUDiagnostics2ResponseParameter> fromPlainResponseParameters = new List<PmECUDiagnostics2ResponseParameter>();

            // A null array throws a NullReferenceException here. An empty array still replaces any
            // earlier parameters with an empty collection.
            foreach (IDSDiagnosticParameter diagnosticResponseParameter in diagnosticResponseParameters)
            {
                // A parameter whose creation throws is logged and skipped while the rest are still
                // converted. The result can therefore hold fewer entries than the array passed in.
                try
                {
                    PmECUDiagnostics2ResponseParameter newResponseParameter = SimpleResponseParameterFactory.CreateResponseParameter(diagnosticResponseParameter);
                    fromPlainResponseParameters.Add(newResponseParameter);
                }
                catch (Exception ex)
                {
                    // Possible authorization exception could be thrown.
                    IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER errorMessage = new IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER(diagnosticResponseParameter.ShortNamePath, ex.Message);
                    // Logging goes through the wrapper given to the constructor, so that wrapper
                    // must be non-null when any parameter can fail.
                    this.messageHandlerWrapper.LogMessage(errorMessage);
                }
            }

            // A new collection is created on every call, so a later response replaces the
            // parameters of an earlier one rather than adding to them. Sorting is switched on
            // before the values are loaded.
            this.responseParameters = new PmECUDiagnostics2ResponseParameters { SortItems = true };
            this.responseParameters.UpdateValues(fromPlainResponseParameters, true, null);
            // The response time comes from the local clock at the moment this method runs.
            this.responseTimeStamp = DateTime.Now;
            // The response type is derived from the state flag. This method never changes
            // requestState; completion is signalled separately through RequestFinished or
            // RequestFailed.
            this.responseType = DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType(responseState);
        }

        /// <summary>
        /// Indicates that the request has been canceled.
        /// </summary>
        public void RequestCanceled()
        {
            // Cancellation overwrites whatever state is current, including Succeeded or Failed.
            this.requestState = ECUDiagnosticsRequestStatus.Canceled;
        }

        /// <summary>
        /// Set the error information for request.
        /// </summary>
        /// <param name="errorText">Indicates the occured error text.</param>
        public void RequestFailed(string errorText)
        {
            // The error text is stored before the state becomes Failed, so anyone who sees Failed
            // through the waiting flags already finds the error information in place.
            this.AddErrorInformation(errorText);
            this.requestState = ECUDiagnosticsRequestStatus.Failed;
        }

        /// <summary>
        /// Indicates that the request has been finished successfully.
        /// </summary>
        public void RequestFinished()
        {
            // Only InProgress is promoted to Succeeded. A Failed or Canceled state set earlier is
            // kept when a finish notification arrives afterwards.
            if (this.requestState.Equals(ECUDiagnosticsRequestStatus.InProgress))
            {
                this.requestState = ECUDiagnosticsRequestStatus.Succeeded;
            }
        }

        /// <summary>
        /// Indicates the device accepts the newly change of progress and make an update on view.
        /// </summary>
        public void NewProgressState(int progress)
        {
            // No operation.
        }

        /// <summary>
        /// Resets the finished flags at new request.
        /// </summary>
        public void ResetFlags()
        {
            // Only the state is reset. Response parameters, timestamps and error information from
            // the previous request stay until a new response or error replaces them.
            this.requestState = ECUDiagnosticsRequestStatus.InProgress;
        }

        /// <summary>
        /// Throws an timeout exception.
        /// </summary>
        public void TimeoutAction()
        {
            // The exception goes to whoever calls TimeoutAction. requestState is not changed, so
            // the waiting flags stay as they were.
            throw new TimeoutException(DiagDeviceExtension2Resources.EXCEPTION_DIAG_COM_TIMEOUT);
        }

        #endregion IResponseListener properties
    }
}
