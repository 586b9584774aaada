/*
 * Builds one service response for each answer from the device. AddResponseToCollection turns the
 * raw diagnostic parameters into response parameters and gathers trouble codes into a separate
 * fault memory collection. It also parses the response PDU and passes all of this, together with
 * the stored request PDU and request parameters, to the derived class's CreateServiceResponse. The
 * request PDU comes from the constructor or later from ProvideRequestInformation. Each new
 * response is appended straight to the items.
 */
using System;
using System.Collections.Generic;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Basic implementation of Automation Response instance.
    /// The class is used for the processing of responses to
    /// diagnostic requests.
    /// </summary>
    public abstract class AServiceResponseCollection : AResponseCollection
    {
          /// <summary>
          /// Request bytes held as ints and passed to each response that is created. The
          /// constructor that takes only a platform cookie starts it as an empty array rather than
          /// null.
          /// </summary>
          protected int[] requestPDU;
          /// <summary>
          /// Derived classes implement this to wrap one answer. dtcs defaults to null, but
          /// AddResponseToCollection passes a fault memory collection in both of its branches.
          /// </summary>
          protected abstract AUniqueIdentifiableObject CreateServiceResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType,
              PmECUDiagnostics2ErrorInformation errorInformation,
              int[] requestPDU, int[] responsePDU,
              PmECUDiagnostics2ServiceResponseParameters responseParameters,
              PmECUDiagnostics2ServiceResponseRequestParameters requestParameters,
              PmECUDiagnostics2DTCs dtcs = null);

          protected AServiceResponseCollection(string diagComName, System.DateTime executionTimeStamp, 
              string logicalLinkName, int[] requestPDU, ANamedCollection requestParameters, int platformCookie)
              : base(diagComName, executionTimeStamp, logicalLinkName, requestParameters, platformCookie)
          {
              this.requestPDU = requestPDU;
          }


          /// <summary>
          /// For use when the request details are not yet known; ProvideRequestInformation can
          /// supply them later.
          /// </summary>
          protected AServiceResponseCollection(int platformCookie)
              : base(platformCookie)
          {
              this.requestPDU = new int[0];
          }

          /// <summary>
          /// Unlike the base overload, this one also records the logical link and the request PDU.
          /// Responses added afterwards use both, and the trouble-code lookup uses the logical
          /// link.
          /// </summary>
          public void ProvideRequestInformation(string diagComName, System.DateTime executionTimeStamp,
              string logicalLinkName, ANamedCollection requestParameters, int[] requestPDU)
          {
              base.ProvideRequestInformation(diagComName, executionTimeStamp, requestParameters);
              this.logicalLinkName = logicalLinkName;
              this.requestPDU = requestPDU;
          }

        public int[] RequestPDU
          {
              get
              {
                  return requestPDU;
              }
          }

        /// <summary>
        /// Parameters whose short name starts with a space and contains "Display trouble code",
        /// "DTC level" or "DTC text" are treated as trouble-code markers. Each marker is renamed
        /// after the code parameter that precedes it, and a "Display trouble code" marker also
        /// creates a trouble-code entry. A null parameter array gives a response with no parameters
        /// and an empty fault memory.
        /// </summary>
        public override void AddResponseToCollection(torneTec.Common.InterfaceDefinitions.Diagnostics.IDSDiagnosticParameter[] ppiDiagParameters,
            torneTec.Common.InterfaceDefinitions.Diagnostics.ResponseStateFlag resstflResponseState, DateTime daTime, string bstrPDU)
        {
            List<AUniqueIdentifiableObject> responseParameters = new List<AUniqueIdentifiableObject>();
            string name;

            List<AUniqueIdentifiableObject> dtcEntries = new List<AUniqueIdentifiableObject>();

            PmECUDiagnostics2DTC dtcEntry;
            PmECUDiagnostics2DTCs faultMemory = null;
            string tEString = string.Empty;
            if (ppiDiagParameters != null)
            {
                //If the response for the service contains DTCs, WE PUT THEM IN A SEPARATE PmECUDiagnostics2DTCs collection
                foreach (torneTec.Common.InterfaceDefinitions.Diagnostics.IDSDiagnosticParameter responseParameter in ppiDiagParameters)
                {
                    dtcEntry = null;


                    // Extended data is optional. Without it, the semantic, bit position, byte
                    // position and length further below fall back to an empty string and 0.
                    torneTec.Common.InterfaceDefinitions.Diagnostics.IDSDiagnosticParameterExtended extendedresponseParameter = responseParameter as torneTec.Common.InterfaceDefinitions.Diagnostics.IDSDiagnosticParameterExtended;
                    name = responseParameter.ShortName;
                    // Only names that begin with a space are tested for the markers; all other
                    // names pass through unchanged.
                    if (name.StartsWith(" "))
                    {
                        if (name.Contains("Display trouble code")
                        || name.Contains("DTC level") || name.Contains("DTC text"))
                        {
                            if (name.Contains("Display trouble code"))
                            {

                                dtcEntry = new PmECUDiagnostics2DTC(this.platformCookie);
                                // The marker describes the parameter just before it, so at least
                                // one parameter must already have been added.
                                PmECUDiagnostics2ServiceResponseParameter extendedResponseParameter = responseParameters[responseParameters.Count - 1] as PmECUDiagnostics2ServiceResponseParameter;
                                if (extendedResponseParameter != null)
                                {
                                    // This name persists across iterations, so later level and
                                    // text markers are also named after this code parameter.
                                    // Example: "Code" followed by " DTC level" becomes "Code(DTC
                                    // level)". A marker seen before any code parameter gets only
                                    // the parenthesised part.
                                    tEString = extendedResponseParameter.ShortName;
                                    // Linking the entry to its code parameter marks where that
                                    // trouble code's group starts in the second pass below.
                                    extendedResponseParameter.AdditionalDTCInformation = dtcEntry;
                                    dtcEntry.DTCValue = extendedResponseParameter.Value;
                                    try
                                    {
                                        // The numeric code is best effort: a value that can't be
                                        // converted to int is ignored, and DTCNumber keeps the
                                        // value it was given when the entry was created.
                                        dtcEntry.DTCNumber = (int)Convert.ChangeType(extendedResponseParameter.Value, typeof(int));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                // The entry is added even when the preceding item is not a service
                                // response parameter; in that case it carries no value.
                                dtcEntries.Add(dtcEntry);
                            }
                            // Applies to all three marker kinds and removes the leading space.
                            name = tEString + "(" + name.Trim() + ")";

                        }
                    }

                    // Every incoming parameter, whether a marker or not, becomes one response
                    // parameter in its original order. The path is ShortPath plus the name, which
                    // may have been renamed.
                    PmECUDiagnostics2ServiceResponseParameter pmParam = new PmECUDiagnostics2ServiceResponseParameter(name,
                        responseParameter.LongName, responseParameter.Description,
                        responseParameter.DisplayName, responseParameter.ShortPath + name, responseParameter.ShortPath,
                        null != extendedresponseParameter ? extendedresponseParameter.Semantic : string.Empty,
                        Helpers.DiagDeviceExtension2Constants.GetParameterType(responseParameter.ParameterType) ,
                        responseParameter.ParameterType, responseParameter.Unit,
                        responseParameter.Value, null != extendedresponseParameter ? extendedresponseParameter.BitPosition : 0,
                        null != extendedresponseParameter ? extendedresponseParameter.BytePosition : 0,
                        null != extendedresponseParameter ? extendedresponseParameter.Length : 0,
                        null, null, platformCookie);
                    {
                        responseParameters.Add(pmParam);
                    }
                }
                // The list is passed by reference, so the adapter may change or extend the entries
                // that end up in the fault memory.
                torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.COMDeviceAdapter.GetInstance(platformCookie).DiagComsAccess.GetAdditionalDTCInformation(this.LogicalLinkName, ref dtcEntries); //there may be additional information about a dtc available that is not parknowledged in the response,
                //e.g. specific sub values of a data identifier
                dtcEntry = null;
                //we need to add the parameters to the corresponding dtc entry, for this to make any sense in the GUI this must go separately to the PMECUDIagnosticsServiceResponse that was constructed above:
                foreach (AUniqueIdentifiableObject par in responseParameters)
                {
                    // Groups parameters under trouble codes. A parameter linked to an entry starts
                    // a group, and every later parameter whose short name does not start with a
                    // space is copied into that entry until the next linked parameter. Example:
                    // Code (linked), Speed, Temp gives Code's entry Speed and Temp. Nothing is
                    // copied before the first linked parameter.
                    PmECUDiagnostics2ServiceResponseParameter pmParam = par as PmECUDiagnostics2ServiceResponseParameter;
                    if (pmParam != null)
                    {
                        if (pmParam.AdditionalDTCInformation != null)
                        {
                            dtcEntry = pmParam.AdditionalDTCInformation;
                        }

                        else if (dtcEntry != null && (!pmParam.ShortName.StartsWith(" ")))
                        {
                            //all dtcEntries found by the GetAdditionalDTCInformation have no signal relation to the already parked parameters
                            dtcEntry.AddResponseParameter(new PmECUDiagnostics2ResponseParameter(pmParam.ShortName, pmParam.LongName, pmParam.Description,
                                pmParam.DisplayName, pmParam.Path, pmParam.ShortPath, pmParam.Semantic, pmParam.Type, pmParam.DeviceInternalDataType, pmParam.Unit,
                                pmParam.Value, pmParam.ErrorInformation, this.platformCookie));
                        }
                    }
                }
                faultMemory = new PmECUDiagnostics2DTCs(this.platformCookie);
                faultMemory.UpdateValues(dtcEntries);
            }
            else
            {
                // Even without parameters, the response gets an empty fault memory rather than
                // null.
                faultMemory = new PmECUDiagnostics2DTCs(this.platformCookie);
            }
            PmECUDiagnostics2ServiceResponseParameters parameters = new PmECUDiagnostics2ServiceResponseParameters(this.platformCookie);
            parameters.UpdateValues(responseParameters);
            int[] uiPDU;
            try
            {
                // A PDU string that can't be parsed falls back to an empty PDU, so the response is
                // still created.
                uiPDU = torneTec.PlatformObjects.ECUDiagnostics2.Helpers.DiagDeviceExtension2Constants.ConvertPDUStringToPDU(bstrPDU);
            }
            catch (Exception)
            {
                //if PDU is invalid, we use an empty one:
                uiPDU = new int[0];
            }
            // The time stamp records when the answer was processed, not the daTime passed in.
            // Error information is left null, and the response type is derived from the state
            // flag.
            AUniqueIdentifiableObject pmRes = CreateServiceResponse(DateTime.Now, DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType(resstflResponseState),
                null, this.requestPDU, uiPDU, parameters, this.requestParameters as PmECUDiagnostics2ServiceResponseRequestParameters, faultMemory);
            // Appended directly rather than through UpdateValues, so earlier responses are kept
            // and each call adds exactly one item.
            this.uniqueIdentifiableObjects.Add(pmRes);
        }

        #region helper methods
        /// <summary>
        /// Copies the request PDU and request parameters only onto a
        /// PmECUDiagnostics2ServiceResponse; any other response is left unchanged. Request
        /// parameters of any other type become null through the as cast.
        /// </summary>
        protected virtual void UpdateResponseWithRequestValues(AResponse response, ANamedCollection requestParameters, int[] requestPDU)
        {
            PmECUDiagnostics2ServiceResponse PMresp = response as PmECUDiagnostics2ServiceResponse;
            if (PMresp != null)
            {
                PMresp.RequestPDU = requestPDU;
                PMresp.RequestParameters = requestParameters as PmECUDiagnostics2ServiceResponseRequestParameters;
            }
        }
        #endregion
    }
}
