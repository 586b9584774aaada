using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.ExceptionLogger;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Base class for response collections.
    /// </summary>
    /// <typeparam name="T">Type of the derived response objects, which must be derived from <see cref="AResponse"/>.</typeparam>
    public abstract class AServiceResponseCollection<T> : AResponseCollection<T>
        where T : AResponse
    {
        /// <summary>
        /// Holds the PDU that was used to send the request.
        /// </summary>
        protected int[] requestPDU;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AServiceResponseCollection{T}"/> class using the short
        /// name of the diag com, the execution time stamp, the short name of the logical link and the PDU of
        /// the request to handle.
        /// </summary>
        /// <param name="diagComName">Short name of the diag com used for sending the request.</param>
        /// <param name="executionTimeStamp">The execution time of the diag com command.</param>
        /// <param name="logicalLinkName">Short name of the logical link the request is sent on.</param>
        /// <param name="requestPDU">The PDU the request is sent with.</param>
        /// <param name="diagComsAccess">The DiagCom access.</param>
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1642:ConstructorSummaryDocumentationMustBeginWithStandardText", Justification = "By design.")]
        protected AServiceResponseCollection(string diagComName, DateTime executionTimeStamp, string logicalLinkName, int[] requestPDU, IDiagComsAccess diagComsAccess)
            : base(diagComName, executionTimeStamp, logicalLinkName, diagComsAccess)
        {
            this.requestPDU = requestPDU;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AServiceResponseCollection{T}"/> class.
        /// </summary>
        /// <param name="diagComsAccess">The DiagCom access.</param>
        protected AServiceResponseCollection(IDiagComsAccess diagComsAccess)
            : base(diagComsAccess)
        {
            // An empty array keeps RequestPDU non-null for collections built without request data.
            this.requestPDU = new int[0];
        }

        #endregion

        /// <summary>
        /// Gets the PDU that was used as request PDU.
        /// </summary>
        /// <value>
        /// The PDU that was used as request PDU.
        /// </value>
        public int[] RequestPDU
        {
            get
            {
                return this.requestPDU;
            }
        }

        /// <summary>
        /// Gets or sets the request parameters.
        /// </summary>
        /// <value>
        /// The request parameters.
        /// </value>
        protected abstract PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal { get; set; }

        /// <summary>
        /// For internal use only!
        /// A new response will be added to the collection.
        /// This method uses the methods CreateParameterList and CreateServiceResponse to create the used objects.
        /// </summary>
        /// <param name="ppiDiagParameters">The response parameters as <see cref="IDSDiagnosticParameter"/> objects.</param>
        /// <param name="resstflResponseState">State of the response as defined in enumeration <see cref="ResponseStateFlag"/>.</param>
        /// <param name="daTime">Timestamp, the response has arrived.</param>
        /// <param name="bstrPDU">Data field of the response, coded according to the current protocol.</param>
        [SuppressMessage(
            "StyleCop.CSharp.SpacingRules",
            "SA1008:OpeningParenthesisMustBeSpacedCorrectly",
            Justification = "By design as result of multi line lambda statement.")]
        public override void AddResponseToCollection(
            IDSDiagnosticParameter[] ppiDiagParameters,
            ResponseStateFlag resstflResponseState,
            DateTime daTime,
            string bstrPDU)
        {
            var responseParameterList = new List<PmECUDiagnostics2ServiceResponseParameter>();
            string paramName;
            List<PmECUDiagnostics2DTC> responseDTCs = new List<PmECUDiagnostics2DTC>();
            PmECUDiagnostics2DTC currentDTC;
            PmECUDiagnostics2DTCs dtcs = null;

            // convert parameters
            if (ppiDiagParameters != null)
            {
                foreach (var diagParam in ppiDiagParameters)
                {
                    currentDTC = null;
                    paramName = diagParam.ShortName;

                    // Short names starting with a space that contain one of these markers are DTC
                    // annotations, not ordinary parameters. "DTC level" and "DTC text" entries are
                    // dropped entirely.
                    if (paramName.StartsWith(" "))
                    {
                        if (paramName.Contains("Display trouble code") || paramName.Contains("DTC level") || paramName.Contains("DTC text"))
                        {
                            if (!paramName.Contains("Display trouble code"))
                            {
                                continue;
                            }

                            // create pmecudiag.PmECUDiagnostics2DTC object
                            currentDTC = new PmECUDiagnostics2DTC();
                            // A trouble code annotates the most recently converted parameter. The
                            // list must not be empty here, or the indexer throws
                            // ArgumentOutOfRangeException. If the preceding parameter failed to
                            // convert, the code attaches to the one before it.
                            var lastParameter = responseParameterList[responseParameterList.Count - 1];
                            if (lastParameter != null)
                            {
                                _ = lastParameter.ShortName;
                                lastParameter.AdditionalDTCInformation = currentDTC;
                                currentDTC.DTCValue = lastParameter.Value;
                                try
                                {
                                    // If the value is not convertible to int, the failure is only
                                    // logged and DTCNumber keeps its default. DTCValue is already
                                    // set.
                                    currentDTC.DTCNumber = (int)Convert.ChangeType(lastParameter.Value, typeof(int));
                                }
                                catch (Exception e)
                                {
                                    UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
                                }
                            }

                            // The DTC is collected even when there was no previous parameter to
                            // take its value from.
                            responseDTCs.Add(currentDTC);
                            continue;
                        }
                    }

                    try
                    {
                        // A parameter that cannot be created is skipped. The error is logged and
                        // reported through the device adapter. That path requires DiagComsAccess
                        // to be a COMDeviceAdapterDiagComsHelper, or the cast throws out of this
                        // method.
                        var param = SimpleResponseParameterFactory.CreateServiceResponseParameter(diagParam, paramName);
                        responseParameterList.Add(param);
                    }
                    catch (Exception e)
                    {
                        UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
                        var mgs = new IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER(diagParam.ShortNamePath, e.Message);
                        var handler = ((COMDeviceAdapterDiagComsHelper)this.DiagComsAccess).DeviceAdapter;
                        handler.MessagesHandlerWrapper.LogMessage(mgs);
                    }
                }

                // load additional DTC Information if present
                if (responseDTCs.Count > 0)
                {
                    // Additional information is queried only when at least one DTC was found. The
                    // list is passed by ref and may be replaced.
                    this.DiagComsAccess.GetAdditionalDTCInformation(this.LogicalLinkName, ref responseDTCs);
                }

                // create DTC response objects
                currentDTC = null;
                // Each parameter carrying a DTC opens a group, and the plain parameters after it
                // are added to that DTC until the next one. Parameters before the first DTC belong
                // to no DTC.
                foreach (var abstractResponseParameter in responseParameterList)
                {
                    var param = abstractResponseParameter as PmECUDiagnostics2ServiceResponseParameter;

                    if (param != null)
                    {
                        if (param.AdditionalDTCInformation != null)
                        {
                            currentDTC = param.AdditionalDTCInformation;
                        }
                        else
                        {
                            currentDTC?.AddResponseParameter(SimpleResponseParameterFactory.CreateResponseParameter(param, param.ErrorInformation));
                        }
                    }
                }

                dtcs = new PmECUDiagnostics2DTCs();

                dtcs.UpdateValues(responseDTCs, true, null);
            }
            else
            {
                // Without parameters, the response gets empty DTC and parameter collections.
                dtcs = new PmECUDiagnostics2DTCs();
            }

            // create response parameter collection
            var responseParameterCollection = new PmECUDiagnostics2ServiceResponseParameters();
            responseParameterCollection.UpdateValues(responseParameterList, true, null);

            int[] responsePDU;
            try
            {
                // An unparsable PDU yields an empty array. A FormatException is expected and not
                // logged; other exceptions are.
                responsePDU = DiagDeviceExtension2Constants.ConvertPDUStringToPDU(bstrPDU);
            }
            catch (FormatException)
            {
                responsePDU = new int[0];
            }
            catch (Exception e)
            {
                responsePDU = new int[0];
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            }

            // create service response object and add it to the collection
            var response = this.CreateServiceResponse(
                                                    DateTime.Now,                                                               // response time stamp
                                                    DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType(resstflResponseState),     // response type
                                                    null,                                                                       // no error information yet
                                                    this.requestPDU,                                                            // request PDU
                                                    responsePDU,                                                                // response PDU
                                                    responseParameterCollection,                                                // response parameter collection
                                                    this.RequestParametersInternal,                                             // request parameter collection
                                                    dtcs);

            this.uniqueIdentifiableObjects.Add(response);
        }

        /// <summary>
        /// Informs the response collection about the current request data, which may trigger requests with updated information.
        /// </summary>
        /// <param name="diagComName">A string that holds the short name of the diag com used within the current request as defined in ODX.</param>
        /// <param name="executionTimeStamp">The execution time stamp.</param>
        /// <param name="requestPDU">The request PDU.</param>
        public void ProvideRequestInformation(string diagComName, DateTime executionTimeStamp, int[] requestPDU)
        {
            // Name and time stamp are set through the base overload. The new PDU applies only to
            // responses created afterwards, while earlier responses keep the array they were
            // given.
            this.ProvideRequestInformation(diagComName, executionTimeStamp);
            this.requestPDU = requestPDU;
        }

        /// <summary>
        /// For internal use, overwrite, if additional request parameter shall be set.
        /// </summary>
        /// <param name="response">The newly created response.</param>
        /// <param name="requestParameters">The request parameters.</param>
        /// <param name="requestPDU">The request PDU.</param>
        protected virtual void UpdateResponseWithRequestValues(AResponse response, PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, int[] requestPDU)
        {
            // Only PmECUDiagnostics2ServiceResponse instances receive the request PDU and
            // parameters; other response types are left unchanged.
            if (response is PmECUDiagnostics2ServiceResponse serviceResponse)
            {
                serviceResponse.RequestPDU = requestPDU;
                serviceResponse.RequestParameters = requestParameters;
            }
        }

        /// <summary>
        /// Overwrite this method to provide additional response values.
        /// This method is called by <see cref="AddResponseToCollection"/>.
        /// </summary>
        /// <param name="responseTimeStamp">Timestamp, the response has arrived.</param>
        /// <param name="responseType">An object of type ECUDiagnosticsResponseType which indicated typ of response.</param>
        /// <param name="errorInformation">Is non zero only in error cases. Contains information about the error.</param>
        /// <param name="requestPDU">Request PDU.</param>
        /// <param name="responsePDU">Response PDU.</param>
        /// <param name="responseParameters">A collection of response parameters.</param>
        /// <param name="requestParameters">A collection of request parameters.</param>
        /// <param name="dtcs">List of Diagnostic Trouble Codes</param>
        /// <returns>Newly created service response.</returns>
        protected abstract T CreateServiceResponse(
            DateTime responseTimeStamp,
            ECUDiagnosticsResponseType responseType,
            PmECUDiagnostics2ErrorInformation errorInformation,
            int[] requestPDU,
            int[] responsePDU,
            PmECUDiagnostics2ServiceResponseParameters responseParameters,
            PmECUDiagnostics2ServiceResponseRequestParameters requestParameters,
            PmECUDiagnostics2DTCs dtcs = null);
    }
}
