using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// A single response to a control primitive. It pairs the parameters received with the request
    /// parameters that were in effect when it was produced.
    /// </summary>
    [Guid("F76749DA-8B83-4033-B5EA-A3F9B579B408"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2ControlPrimitiveResponse)), ComVisible(true), TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2ControlPrimitiveResponse : AResponse, IPmECUDiagnostics2ControlPrimitiveResponse
    {
        // Request parameters which were valid at the time of response generation
        private readonly PmECUDiagnostics2ResponseRequestParameters requestParameters;
        
        // The response parameters contained in the response
        private readonly PmECUDiagnostics2ResponseParameters responseParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ControlPrimitiveResponse"/> class.
        /// </summary>
        public PmECUDiagnostics2ControlPrimitiveResponse()
        {
            // The parameterless path starts with empty collections, so both parameter properties
            // return objects rather than null. Timestamp, type and error information come from the
            // base class defaults.
            this.responseParameters = new PmECUDiagnostics2ResponseParameters();
            this.requestParameters = new PmECUDiagnostics2ResponseRequestParameters();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ControlPrimitiveResponse"/> class.
        /// </summary>
        /// <param name="responseTimeStamp">Time of the response acknowledgement occurred in the device driver.</param>
        /// <param name="responseType">Response type</param>
        /// <param name="errorInformation">The error information.</param>
        /// <param name="responseParameters">The collection of parameters contained in the response.</param>
        /// <param name="requestParameters">The request parameters which were used to generate this response.</param>
        public PmECUDiagnostics2ControlPrimitiveResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation, PmECUDiagnostics2ResponseParameters responseParameters, PmECUDiagnostics2ResponseRequestParameters requestParameters) : base(responseTimeStamp, responseType, errorInformation)
        {
            // The objects are stored as passed, without null checks, so a null argument shows up
            // as a null property value.
            this.responseParameters = responseParameters;
            this.requestParameters = requestParameters;
        }

        /// <summary>
        /// Gets the request parameters.
        /// </summary>
        /// <remarks>
        /// The request parameters which were valid at the time of response generation. The object is unique during execution of a response handler
        /// </remarks>
        /// <value>
        /// The request parameters.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        public PmECUDiagnostics2ResponseRequestParameters RequestParameters
        {
            get { return this.requestParameters; }
        }

        /// <summary>
        /// Gets the response parameters.
        /// </summary>
        /// <remarks>
        /// The parameters which are contained in the response. The object is unique during execution of a response handler
        /// </remarks>
        /// <value>
        /// The response parameters.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        public PmECUDiagnostics2ResponseParameters ResponseParameters
        {
            get { return this.responseParameters; }
        }

        /// <summary>
        /// Gets the response timestamp.
        /// </summary>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        public DateTime ResponseTimeStamp
        {
            // This forwards the value the base class received from the constructor. In the
            // parameterless path it is whatever the base class supplies by default.
            get { return base.ResponseTimeStamp; }
        }
    }
}
