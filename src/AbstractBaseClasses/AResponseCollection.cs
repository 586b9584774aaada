using System;
using System.Diagnostics.CodeAnalysis;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// With this class it is possible to have a behavior for construction of response collections and the implementation
    ///  of the <see cref="IResponseListener" /> interface for several collections.
    /// </summary>
    /// <typeparam name="T">The response object type used in the derived response collections.</typeparam>
    public abstract class AResponseCollection<T> : AUniqueIdentifiableObjectCollection<T>, IResponseListener, IWaitingFlagProvider
        where T : AResponse
    {
        /// <summary>
        /// The diagnostic communication name of the current service.
        /// </summary>
        protected string diagComName;

        /// <summary>
        /// The execution time of the diag com command.
        /// </summary>
        protected DateTime executionTimeStamp;

        /// <summary>
        /// The logical link short name used in the diag communication.
        /// </summary>
        protected string logicalLinkName;

        /// <summary>
        /// Each request may have a corresponding state: Pending, Success, Failed or Canceled.
        /// This member informs about the related state.
        /// </summary>
        protected volatile ECUDiagnosticsRequestStatus requestState;

        /// <summary>
        /// A flag used for progress handling: become true if the first new response was added after a request call.
        /// </summary>
        private bool responseArrived;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AResponseCollection{T}"/> class using the short name of the diag com before the request has been initiated.
        /// </summary>
        /// <param name="diagComName">Short name of the diag com used for sending the request.</param>
        /// <param name="executionTimeStamp">The execution time of the diag com command.</param>
        /// <param name="logicalLinkName">Short name of the logical link the request is sent on.</param>
        /// <param name="diagComsAccess">The DiagCom access.</param>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1642:ConstructorSummaryDocumentationMustBeginWithStandardText", Justification = "By design.")]
        protected AResponseCollection(string diagComName, DateTime executionTimeStamp, string logicalLinkName, IDiagComsAccess diagComsAccess)
        {
            this.DiagComsAccess = diagComsAccess;
            this.logicalLinkName = logicalLinkName;
            this.executionTimeStamp = executionTimeStamp;
            this.diagComName = diagComName;
            // A new collection starts as pending, so WaitingFinishedFlag stays false until a
            // terminal state is reached.
            this.requestState = ECUDiagnosticsRequestStatus.requestPending;
            this.responseArrived = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AResponseCollection{T}"/> class.
        /// </summary>
        /// <param name="diagComsAccess">The DiagCom access.</param>
        protected AResponseCollection(IDiagComsAccess diagComsAccess)
        {
            this.DiagComsAccess = diagComsAccess;
            this.logicalLinkName = string.Empty;
            // This is a placeholder local time until ProvideRequestInformation supplies the real
            // start.
            this.executionTimeStamp = DateTime.Now;
            this.diagComName = string.Empty;
            this.requestState = ECUDiagnosticsRequestStatus.requestPending;
            this.responseArrived = false;
        }

        #endregion

        #region IResponseCollection members

        /// <summary>
        /// Gets the execution time the diag com command has started.
        /// </summary>
        /// <value>
        /// Execution time stamp of the diag com.
        /// </value>
        public DateTime ExecutionTimeStamp
        {
            get
            {
                return this.executionTimeStamp;
            }
        }

        /// <summary>
        /// Gets the short name of the logical link.
        /// </summary>
        /// <value>
        /// The short name of the logical link.
        /// </value>
        public string LogicalLinkName
        {
            get
            {
                return this.logicalLinkName;
            }
        }

        /// <summary>
        /// Gets or sets a value determining whether the first response arrived.
        /// This flag is internally used for progress handling.
        /// </summary>
        /// <value>
        ///   <c>true</c> if first response arrived; otherwise, <c>false</c>.
        /// </value>
        public bool ProgressFlag
        {
            get
            {
                 return this.responseArrived;
            }

            set
            {
                 this.responseArrived = value;
            }
        }

        /// <summary>
        /// Gets the state the current request is in.
        /// </summary>
        /// <value>
        /// The state the current request is in.
        /// </value>
        public ECUDiagnosticsRequestStatus RequestState
        {
            get
            {
                return this.requestState;
            }
        }

        /// <summary>
        /// Gets the short name of the diag com.
        /// </summary>
        /// <value>
        /// Short name of the diag com.
        /// </value>
        public string ServiceName
        {
            get
            {
                return this.diagComName;
            }
        }

        /// <summary>
        /// For internal use only!
        /// Gets the flag set if the request finished in an expected state.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the request finished in an expected state; otherwise, <c>false</c>.
        /// </value>
        public bool WaitingFinishedFlag
        {
            get
            {
                 // This is true for success, failure and cancellation alike, because any state
                 // other than pending ends the wait.
                 return this.requestState != ECUDiagnosticsRequestStatus.requestPending;
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the DiagCom access.
        /// </summary>
        /// <value>
        /// The DiagCom access.
        /// </value>
        protected IDiagComsAccess DiagComsAccess { get; set; }

        #region IResponseListener Members

        /// <summary>
        /// For internal use only!
        /// Is called to add a response to the current response list.
        /// </summary>
        /// <param name="responseParameters">The response parameters.</param>
        /// <param name="responseState">State of the response.</param>
        /// <param name="time">The timestamp.</param>
        /// <param name="pdu">The PDU.</param>
        public void AddResponse(IDSDiagnosticParameter[] responseParameters, ResponseStateFlag responseState, DateTime time, string pdu)
        {
            // The flag is set before delegating, so it stays set even if adding the response
            // throws.
            this.responseArrived = true;
            this.AddResponseToCollection(responseParameters, responseState, time, pdu);
        }

        /// <summary>
        /// Called the first time an error occurred for this collection.
        /// </summary>
        /// <param name="errorText">A string describing the last error.</param>
        public virtual void ErrorDuringExecution(string errorText)
        {
            // The last entry is reused only while its type is Unknown; otherwise a placeholder
            // response is appended. Item(Count - 1) below relies on AddResponseToCollection having
            // appended an entry.
            if (this.Count == 0 || this.Item(this.Count - 1).ResponseType != ECUDiagnosticsResponseType.EcuDiagnosticsResponseTypeUnknown)
            {
                // The placeholder carries no parameters, a data-response flag and an empty PDU.
                this.AddResponseToCollection(null, ResponseStateFlag.diagCommDataResponse, DateTime.Now, string.Empty);
            }

            T response = this.Item(this.Count - 1);
            if (response.ErrorInformation == null)
            {
                var errorInfo = new PmECUDiagnostics2ErrorInformation(errorText);
                response.ErrorInformation = errorInfo;
            }
            else
            {
                // Repeated errors on the same response accumulate, separated by "\n\r".
                response.ErrorInformation.ErrorText += "\n\r" + errorText;
            }

            // Once marked as Error, the entry is no longer Unknown, so a later call appends a new
            // response instead of reusing this one.
            response.ResponseType = ECUDiagnosticsResponseType.EcuDiagnosticsResponseTypeError;
        }

        /// <summary>
        /// Call the first time the DiagCom will be executed to provide information to the response collection.
        /// It informs about the service short name and time stamp when the diag com started being sent.
        /// </summary>
        /// <param name="diagComName">Name of the DiagCom.</param>
        /// <param name="executionTimeStamp">Execution time stamp.</param>
        public virtual void ProvideRequestInformation(string diagComName, DateTime executionTimeStamp)
        {
            this.diagComName = diagComName;
            this.executionTimeStamp = executionTimeStamp;
        }

        /// <summary>
        /// Informs the response collection that the current request was canceled.
        /// </summary>
        public virtual void RequestCanceled()
        {
            // Cancellation overwrites any state, including success or failure.
            this.requestState = ECUDiagnosticsRequestStatus.requestCanceled;
        }

        /// <summary>
        /// Informs the response collection that the current request was failed.
        /// </summary>
        /// <param name="errorText">A string describing the reason for the request failure.</param>
        public void RequestFailed(string errorText)
        {
            // The state is set before the error is recorded, so waiters see the failure even if
            // recording the error throws.
            this.requestState = ECUDiagnosticsRequestStatus.requestFailed;
            this.ErrorDuringExecution(errorText);
        }

        /// <summary>
        /// Informs the response collection that the current request was successfully finished.
        /// </summary>
        public virtual void RequestFinished()
        {
            // Only a pending request becomes successful; failed or canceled states are kept.
            if (this.requestState == ECUDiagnosticsRequestStatus.requestPending)
            {
                this.requestState = ECUDiagnosticsRequestStatus.requestSuccess;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// For some responses it is possible to receive cyclic information about the progress state.
        /// This progress can be set as integer value between 0 and 100.
        /// </summary>
        /// <remarks>
        /// This method is for internal use only!
        /// </remarks>
        /// <param name="lProgress">Current progress value [%].</param>
        public virtual void NewProgressState(int lProgress)
        {
        }

        /// <summary>
        /// Resets the response collection related to the request start.
        /// The request state will have no valid state and the responseArrived flag is reset.
        /// </summary>
        public virtual void ResetFlags()
        {
            // Only the flags are reset; responses already collected stay in the collection.
            this.requestState = ECUDiagnosticsRequestStatus.requestPending;
            this.responseArrived = false;
        }

        /// <summary>
        /// This is only for internal use.
        /// It will be called whenever a timeout occurred while waiting for the request completion.
        /// </summary>
        public void TimeoutAction()
        {
            // This always throws; the TimeoutException is how the timeout is reported to the
            // caller.
            throw new TimeoutException(DiagDeviceExtension2Resources.EXCEPTION_DIAG_COM_TIMEOUT);
        }

        /// <summary>
        /// Adds the response to the collection.
        /// </summary>
        /// <param name="responseParameters">The response parameters.</param>
        /// <param name="responseState">State of the response.</param>
        /// <param name="time">The time of response arrival.</param>
        /// <param name="pdu">The PDU of the response.</param>
        public abstract void AddResponseToCollection(IDSDiagnosticParameter[] responseParameters, ResponseStateFlag responseState, DateTime time, string pdu);
        #endregion
    }
}
