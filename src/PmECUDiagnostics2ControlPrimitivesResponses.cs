using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Collects the responses to one control primitive execution. Every response added here is
    /// linked to the same request parameters object.
    /// </summary>
    [Guid("52F32033-EE15-4AAB-9FAF-6FE977B61C6E"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2ControlPrimitivesResponses)), ComVisible(true), TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2ControlPrimitivesResponses : AResponseCollection<PmECUDiagnostics2ControlPrimitiveResponse>, IPmECUDiagnostics2ControlPrimitivesResponses
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ControlPrimitivesResponses" /> class.
        /// </summary>
        /// <param name="diagComName">Name of control primitive.</param>
        /// <param name="executionTimeStamp">Timestamp when execution of control primitive has been sent.</param>
        /// <param name="logicalLinkName">Name of logical link (if null, the physical link has been selected)</param>
        /// <param name="requestParameters">The request parameters which where used to generate the response.</param>
        /// <param name="diagComsAccess">The diag communication access.</param>
        public PmECUDiagnostics2ControlPrimitivesResponses(string diagComName, DateTime executionTimeStamp, string logicalLinkName, PmECUDiagnostics2ResponseRequestParameters requestParameters, IDiagComsAccess diagComsAccess) : base(diagComName, executionTimeStamp, logicalLinkName, diagComsAccess)
        {
            // Kept so that each response created in AddResponseToCollection refers to the request
            // parameters used for this execution.
            this.RequestParametersInternal = requestParameters;
        }

        private PmECUDiagnostics2ResponseRequestParameters RequestParametersInternal { get; set; }


        /// <summary>
        /// Gets the name of corresponding control primitive.
        /// </summary>
        /// <value>
        /// The Name of the control primitive.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        public string ControlPrimitiveName
        {
            // The control primitive name is the service name held by the base collection.
            get { return ServiceName; }
        }

        /// <summary>
        /// Adds a new response into the collection.
        /// </summary>
        /// <param name="ppiDiagParameters">The diag parameters.</param>
        /// <param name="resstflResponseState">State of the resstfl response.</param>
        /// <param name="daTime">The da time.</param>
        /// <param name="bstrPDU">The BSTR PDU.</param>
        public override void AddResponseToCollection(IDSDiagnosticParameter[] ppiDiagParameters, ResponseStateFlag resstflResponseState, DateTime daTime, string bstrPDU)
        {
            List<PmECUDiagnostics2ResponseParameter> responseParametersList = new List<PmECUDiagnostics2ResponseParameter>();
            // A null parameter array still produces a response, one with an empty parameter
            // collection, rather than an exception.
            if (ppiDiagParameters != null)
            {
                foreach (IDSDiagnosticParameter idsDiagnosticParameter in ppiDiagParameters)
                {
                    // Each diagnostic parameter is converted one to one, in array order, so the
                    // response keeps the order the device delivered.
                    var responseParameter = SimpleResponseParameterFactory.CreateResponseParameter(idsDiagnosticParameter);
                    responseParametersList.Add(responseParameter);
                }
            }
            PmECUDiagnostics2ResponseParameters responseParameters = new PmECUDiagnostics2ResponseParameters();
            responseParameters.UpdateValues(responseParametersList, true, null);
            // Responses built here never carry error information. Their response type is derived
            // only from the response state flag, and their timestamp is the local time at which
            // the response was added.
            PmECUDiagnostics2ControlPrimitiveResponse item = new PmECUDiagnostics2ControlPrimitiveResponse(DateTime.Now, DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType(resstflResponseState), null, responseParameters, RequestParametersInternal);
            // The item is appended to the base collection without a check for duplicates, so each
            // call adds exactly one entry.
            this.uniqueIdentifiableObjects.Add(item);
        }

        /// <summary>
        /// Updates the collection item.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        protected override void UpdateCollectionItem(PmECUDiagnostics2ControlPrimitiveResponse source, PmECUDiagnostics2ControlPrimitiveResponse target)
        {
        }
    }
}
