using System;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.Common.InterfaceDefinitions.Diagnostics;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Collection of responses for a diagnostic communication.
    /// </summary>
    public abstract class AResponseCollection : ANamedCollection, IResponseListener, IWaitingFlagProvider
    {
        #region protected data members
        protected string diagComName;
        protected DateTime executionTimeStamp;
        protected string logicalLinkName;
        protected ANamedCollection requestParameters;
        // The request determines the structure of the response, thus a request and the corresponding response may interact strongly
        // This class holds parameter_ that allow a response to inquire the request to extract the structure of the expected response      
        protected volatile ECUDiagnosticsRequestStatus requestState;
        #endregion

        #region private data members
        private bool responseArrived;
        #endregion

        /// <summary>
        /// Adds a response with the given parameters to the collection.
        /// </summary>
        public abstract void AddResponseToCollection(IDSDiagnosticParameter[] responseParameters, torneTec.Common.InterfaceDefinitions.Diagnostics.ResponseStateFlag responseState, DateTime time, string pdu);

        protected AResponseCollection(string diagComName, DateTime executionTimeStamp, string logicalLinkName, 
            ANamedCollection requestParameters, int platformCookie)
            : base(platformCookie)
        {
            this.logicalLinkName = logicalLinkName;
            this.executionTimeStamp = executionTimeStamp;
            this.diagComName = diagComName;
            this.requestParameters = requestParameters;
            // Undefined means still waiting. Any other state makes WaitingFinishedFlag true.
            this.requestState = ECUDiagnosticsRequestStatus.Undefined;
            this.responseArrived = false;
        }

        protected AResponseCollection(int platformCookie)
            : base(platformCookie)
        {
            this.logicalLinkName = string.Empty;
            // Placeholder values until ProvideRequestInformation supplies the real request data.
            this.executionTimeStamp = DateTime.Now;
            this.diagComName = string.Empty;
            this.requestParameters = null;
            this.requestState = ECUDiagnosticsRequestStatus.Undefined;
            this.responseArrived = false;
        }

        public DateTime ExecutionTimeStamp
        {
            get { return this.executionTimeStamp; }
        }

        /// <summary>
        /// The name of the logical link on which the service was executed 
        /// </summary>
        public string LogicalLinkName
        {
            get { return logicalLinkName; }
        }


        /// <summary>
        /// Flag to communicate to the GUI, that a response has been parsed,
        /// but not yet displayed.
        /// This Flag is set to true, then when the progress bar should progress
        /// one step.
        /// </summary>
        public bool ProgressFlag
        {
            get
            {
                // Set by AddResponse and cleared by ResetFlags or by writing false here.
                return responseArrived;
            }
            set
            {
                responseArrived = value;
            }
        }


        /// <summary>
        /// Indicates the state of the request.
        /// </summary>
        public ECUDiagnosticsRequestStatus RequestState
        {
            get { return requestState; }
        }

        /// <summary>
        /// Retrieves the services name.
        /// </summary>
        public string ServiceName
        {
            get { return diagComName; }
        }


        public bool WaitingFinishedFlag
        {
            // Cancelled and Error count as finished, as does Success.
            get { return (!(this.requestState == ECUDiagnosticsRequestStatus.Undefined)); }
        }

        #region IResponseListener
        public virtual void ErrorDuringExecution(String errorText)
        {
            // The error attaches to the last response only if that response is of type Info;
            // otherwise a new error response is created. The Count check short-circuits so Item is
            // not called on an empty collection.
            if ((this.Count == 0) || !(this.Item(this.Count - 1).ResponseType.Equals(ECUDiagnosticsResponseType.Info)))
            {
                //if no response was passed by the device, we need to create one to annotate the error.
                this.AddResponseToCollection(null, ResponseStateFlag.Error, DateTime.Now, string.Empty);
            }

            //annotate the error in the response (either provided by the device or created just above
            AResponse caller = this.Item(this.Count - 1);
            // The first error creates the error information; later errors are appended to its
            // text.
            if (caller.ErrorInformation == null)
            {
                PmECUDiagnostics2ErrorInformation errInfo = new PmECUDiagnostics2ErrorInformation(errorText, this.platformCookie);
                caller.ErrorInformation = errInfo;
            }
            else
            {
                // Separator is "\n\r", line feed then carriage return.
                caller.ErrorInformation.ErrorText += "\n\r" + errorText;
            }
            // The annotated response always ends up as type Error.
            caller.ResponseType = ECUDiagnosticsResponseType.Error;
        }

        /// <summary>
        /// Does not touch logicalLinkName; the derived overload sets it.
        /// </summary>
        public virtual void ProvideRequestInformation(string diagComName, System.DateTime executionTimeStamp, ANamedCollection requestParameters)
        {
            this.diagComName = diagComName;
            this.executionTimeStamp = executionTimeStamp;
            this.requestParameters = requestParameters;
        }
        #endregion

        /// <summary>
        /// Hides the base Item, so calls through an ANamedCollection reference get the base
        /// version. Returns null for a non-AResponse element.
        /// </summary>
        public new AResponse Item( object index )
        {
            return base.Item( index ) as AResponse;
        }

        #region IResponseListener
        public void AddResponse(IDSDiagnosticParameter[] responseParameters, torneTec.Common.InterfaceDefinitions.Diagnostics.ResponseStateFlag responseState, DateTime time, string pdu)
        {
            this.responseArrived = true;
            this.AddResponseToCollection(responseParameters, responseState, time, pdu);
        }

        public void RequestCanceled()
        {
            this.requestState = ECUDiagnosticsRequestStatus.Cancelled;
        }

        public void RequestFailed(string errorText)
        {
            // The state changes before the error is annotated, and the annotation happens even
            // when no response arrived.
            this.requestState = ECUDiagnosticsRequestStatus.Error;
            this.ErrorDuringExecution(errorText);
        }

        public void RequestFinished()
        {
            // Only an unfinished request becomes Success, so an earlier Cancelled or Error state
            // is kept.
            if (this.requestState == ECUDiagnosticsRequestStatus.Undefined)
            {
                this.requestState = ECUDiagnosticsRequestStatus.Success;
            }
        }
        #endregion
        public void TimeoutAction()
        {
            // Always throws; the timeout is reported only as an exception.
            throw new System.TimeoutException(DiagDeviceExtension2Resources.EXCEPTION_DIAG_COM_TIMEOUT);        
        }

        public void ResetFlags()
        {
            // Returns the collection to the waiting state so it can be reused for another
            // execution.
            this.requestState = ECUDiagnosticsRequestStatus.Undefined;
            this.responseArrived = false;
        }

    }

}
