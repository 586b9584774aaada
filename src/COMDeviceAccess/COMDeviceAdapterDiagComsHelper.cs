using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DiagnosticsManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using System;
using System.Collections.Generic;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Helper class calling for the COMDeviceAdapter diagcoms related functions
    /// </summary>
    internal class COMDeviceAdapterDiagComsHelper : IDiagComsAccess
    {
        /// <summary>
        /// Reference to the device adapter to access COM objects.
        /// </summary>
        readonly private COMDeviceAdapter deviceAdapter;

        /// <summary>
        /// Reference to the diagnostics settings of the device adapter.
        /// </summary>
        readonly private PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;

        /// <summary>
        /// Helper for the flash dialog
        /// </summary>
        readonly private FlashEcu flashDialogHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="COMDeviceAdapterDiagComsHelper"/> class.
        /// </summary>
        /// <param name="deviceAdapter">The device adapter.</param>
        /// <param name="diagnosticsSettings">The diagnostics settings.</param>
        public COMDeviceAdapterDiagComsHelper(COMDeviceAdapter deviceAdapter, PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings)
        {
            // The fields are set before the flash device lookup, because that lookup reads the
            // adapter through the DeviceAdapter property.
            this.deviceAdapter = deviceAdapter;
            this.diagnosticsSettings = diagnosticsSettings;

            // flashDevice is null when the platform device does not implement
            // IDSDiagDeviceFlashEcu. The dialog helper is created in either case.
            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            this.flashDialogHelper = new FlashEcu(flashDevice, this.deviceAdapter.ErrorHandler);
        }

        /// <summary>
        /// Gets the reference to the device adapter to access COM objects.
        /// </summary>
        /// <value>
        /// The device adapter.
        /// </value>
        public COMDeviceAdapter DeviceAdapter
        {
            get { return this.deviceAdapter; }
        }

        /// <summary>
        /// Flashes the ECU helper for the flash dialog
        /// </summary>
        public FlashEcu FlashDialogHelper
        {
            get { return this.flashDialogHelper; }
        }

        /// <summary>
        /// Clears the DTC for the given service information.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique name of the parameterized service.</param>
        /// <param name="dtc">The DTC.</param>
        /// <returns>Information about the execution and its receverd response values</returns>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTCLEAR_SINGLE' service for logical link '{0}'</exception>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTREAD' service for logical link '{0}'</exception>
        /// <exception cref="T:System.ArgumentException">EXCEPTION_DTC_CANNOT_BE_SET</exception>
        public PmECUDiagnostics2FaultclearSingleResponses ClearDTC(string logicalLinkName, string parameterizedServiceUniqueName, object dtc)
        {
            // An unknown logical link makes the null-conditional yield null. A missing link and a
            // missing parameterized service both end in the 'FAULTREAD' error below.
            IDSParameterizedService parameterizedService = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName)?.ParameterizedServices[parameterizedServiceUniqueName];
            if (parameterizedService != null)
            {
                // Only the currently selected faultclear-single variant is used. When none is
                // selected, the error is reported as 'FAULTCLEAR_SINGLE'.
                IDSParameterizedFaultclearSingle selectedFaultclearSingle = parameterizedService.ParameterizedFaultclearSingles.Selected;
                if (selectedFaultclearSingle != null)
                {
                    PmECUDiagnostics2FaultclearSingleResponses fcResponses = new PmECUDiagnostics2FaultclearSingleResponses(parameterizedServiceUniqueName, selectedFaultclearSingle.UniqueName, logicalLinkName, this);
                    COMDeviceDiagnosticResult fcResult = new COMDeviceDiagnosticResult(fcResponses);
                    // The timestamp is taken before the request is sent and is recorded as its
                    // request time.
                    DateTime requestTimeStamp = DateTime.Now;

                    IDSRequestParameters requestParameters;
                    object requestPDU;
                    try
                    {
                        parameterizedService.ExecuteClearSingleDTC(dtc, fcResult, out requestParameters, out requestPDU);
                    }
                    catch (ArgumentException)
                    {
                        // Exception handling here as the exceptions from the IDS show up late as they are thrown asynronously in the task that wait for the response
                        // which is quite delayed due to the single test step mode.
                        throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_DTC_CANNOT_BE_SET);
                    }

                    // requestParameters and requestPDU are out values of the call above, so this
                    // step is reached only after that call returns normally.
                    PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = this.CreateServiceResponseRequestParameters(requestParameters);
                    int[] pduInteger = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                    fcResponses.ProvideRequestInformation(parameterizedService.ParameterizedFaultclearSingles.Selected.ShortName, requestTimeStamp, pduInteger, serviceResponseRequestParameters);
                    // The request PDU and parameters are known only after execution, so they are
                    // stamped onto the responses collected by then.
                    foreach (PmECUDiagnostics2ServiceResponse response in fcResponses)
                    {
                        // Each response gets its own converted PDU array, whereas ClearDTCs shares
                        // one array between all responses.
                        response.RequestPDU = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                        response.RequestParameters = serviceResponseRequestParameters;
                    }

                    return fcResponses;
                }
                else
                {
                    IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTCLEAR_SINGLE", logicalLinkName);
                    // The message is logged first and its text becomes the exception message.
                    // Callers see a NullReferenceException carrying the logged text.
                    throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
                }
            }
            else
            {
                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTREAD", logicalLinkName);
                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
            }

        }

        /// <summary>
        /// Clears all DTCs for the given service information.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique name of the parameterized service.</param>
        /// <returns>Information about the execution and its receverd response values</returns>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTCLEAR_ALL' service for logical link '{0}'</exception>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTREAD' service for logical link '{0}'</exception>
        public PmECUDiagnostics2FaultclearAllResponses ClearDTCs(string logicalLinkName, string parameterizedServiceUniqueName)
        {
            IDSParameterizedService parameterizedService = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName)?.ParameterizedServices[parameterizedServiceUniqueName];
            if (parameterizedService != null)
            {
                IDSParameterizedFaultclearAll selected = parameterizedService.ParameterizedFaultclearAlls.Selected;
                if (selected != null)
                {
                    PmECUDiagnostics2FaultclearAllResponses fcResponses = new PmECUDiagnostics2FaultclearAllResponses(parameterizedServiceUniqueName, selected.UniqueName, logicalLinkName, this);
                    COMDeviceDiagnosticResult fcResult = new COMDeviceDiagnosticResult(fcResponses);
                    DateTime requestTimeStamp = DateTime.Now;

                    IDSRequestParameters requestParameters;
                    object requestPDU;
                    // There is no ArgumentException translation here, so exceptions from the
                    // device call reach the caller unchanged.
                    parameterizedService.ExecuteClearAllDTCs(fcResult, out requestParameters, out requestPDU);
                    PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = this.CreateServiceResponseRequestParameters(requestParameters);
                    int[] pduInteger = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                    // This overload takes the request parameters before the PDU, the reverse of
                    // the one used in ClearDTC.
                    fcResponses.ProvideRequestInformation(parameterizedService.ParameterizedFaultclearAlls.Selected.ShortName, requestTimeStamp, serviceResponseRequestParameters, pduInteger);
                    foreach (PmECUDiagnostics2ServiceResponse response in fcResponses)
                    {
                        // All responses share this one pduInteger array instance.
                        response.RequestPDU = pduInteger;
                        response.RequestParameters = serviceResponseRequestParameters;
                    }

                    return fcResponses;
                }
                else
                {
                    IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTCLEAR_ALL", logicalLinkName);
                    throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
                }
            }
            else
            {
                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTREAD", logicalLinkName);
                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
            }
        }

        /// <summary>
        /// Executes the control primitive.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="primitive">The control primitive.</param>
        /// <returns>The responses that are checkable</returns>
        public PmECUDiagnostics2ControlPrimitivesResponses ExecuteControlPrimitive(string logicalLinkName, PmECUDiagnostics2ControlPrimitive primitive)
        {
            DiagDeviceExtension2Constants.DiagComTypes diagComType = DiagDeviceExtension2Constants.DiagComTypes.ControlPrimitive;
            IDSDiagnosticItem internalDiagComControlPrimitiveObject = GetDiagnosticItem(logicalLinkName, primitive.ShortName, diagComType);

            PmECUDiagnostics2ControlPrimitivesResponses controlPrimitivesResponses;

            // values and paths are parallel arrays, so entry ii of each belongs to request
            // parameter ii. The count is passed to Execute separately, and with no parameters both
            // arrays are empty and Execute is still called.
            int totalNumParams = primitive.RequestParameters.Count;
            object[] values = new object[totalNumParams];
            string[] paths = new string[totalNumParams];

            for (int ii = 0; ii < totalNumParams; ii++)
            {
                values[ii] = ValuesFormater.ValuesFromType(primitive.RequestParameters.Item(ii).DeviceInternalDataType, primitive.RequestParameters.Item(ii).Value);
                paths[ii] = primitive.RequestParameters.Item(ii).Path;
            }

            // The responses object is created, with its timestamp, before the request is executed.
            // It is wrapped by diagResult so the device's results are reported into it.
            controlPrimitivesResponses = new PmECUDiagnostics2ControlPrimitivesResponses(primitive.ShortName, DateTime.Now, logicalLinkName, this.GetRequestParametersForResponse(primitive), this);
            COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(controlPrimitivesResponses);

            IDSDiagnosticExecuteAccessor requestParameters;
            // The accessor returned here is the one the wait below cancels if waiting fails.
            internalDiagComControlPrimitiveObject.Execute(0.0, totalNumParams, paths, values, diagResult, out requestParameters);

            // The method returns only after this wait. The responses object is returned in
            // whatever state the wait left it.
            this.WaitUntilExecutionFinished(requestParameters, controlPrimitivesResponses);

            return controlPrimitivesResponses;
        }

        /// <summary>
        /// Executes the job.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="job">The job.</param>
        /// <returns>
        /// The responses that are checkable
        /// </returns>
        public PmECUDiagnostics2JobResponses ExecuteJob(string logicalLinkName, PmECUDiagnostics2Job job)
        {
            DiagDeviceExtension2Constants.DiagComTypes diagComType = DiagDeviceExtension2Constants.DiagComTypes.Job;
            IDSDiagnosticItem internalDiagComJobObject = this.GetDiagnosticItem(logicalLinkName, job.ShortName, diagComType);

            PmECUDiagnostics2JobResponses responses;
            
            int totalNumParams = job.InputParameters.Count;
            object[] values = new object[totalNumParams];
            string[] paths = new string[totalNumParams];

            for (int ii = 0; ii < totalNumParams; ii++)
            {
                values[ii] = ValuesFormater.ValuesFromType(job.InputParameters.Item(ii).DeviceInternalDataType, job.InputParameters.Item(ii).Value);
                paths[ii] = job.InputParameters.Item(ii).Path;
            }

            responses = new PmECUDiagnostics2JobResponses(job.ShortName, DateTime.Now, logicalLinkName, this.GetRequestParametersForResponse(job), this);
            COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(responses);

            IDSDiagnosticExecuteAccessor requestParameters;
            internalDiagComJobObject.Execute(0.0, totalNumParams, paths, values, diagResult, out requestParameters);

            // Same blocking wait and cancel-on-failure as in ExecuteControlPrimitive.
            this.WaitUntilExecutionFinished(requestParameters, responses);

            return responses;
        }

        /// <summary>
        /// Executes the protocol parameter set.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="protocolParameterSet">The protocol parameter set.</param>
        /// <param name="requestParameters">The request parameters.</param>
        /// <param name="activeValuesManager">The active values manager.</param>
        /// <returns>
        /// Information about the execution and its receverd response values
        /// </returns>
        public PmECUDiagnostics2ProtocolParameterSetResponse ExecuteProtocolParameterSet(string logicalLinkName, PmECUDiagnostics2ProtocolParameterSet protocolParameterSet, List<ARequestParameter> requestParameters, IResponseListener activeValuesManager)
        {
            DiagDeviceExtension2Constants.DiagComTypes diagComType = DiagDeviceExtension2Constants.DiagComTypes.ProtocolParameterSet;
            IDSDiagnosticItem internalDiagComProtocolParameterSetObject = this.GetDiagnosticItem(logicalLinkName, protocolParameterSet.ShortName, diagComType);

            // The values sent come from requestParameters, while the parameters recorded on the
            // response come from protocolParameterSet.ProtocolParameters. The two lists are not
            // checked against each other.
            int totalNumParams = requestParameters.Count;

            object[] values = new object[totalNumParams];
            string[] paths = new string[totalNumParams];
            for (int ii = 0; ii < totalNumParams; ii++)
            {
                values[ii] = ValuesFormater.ValuesFromType(requestParameters[ii].DeviceInternalDataType, requestParameters[ii].Value);
                paths[ii] = requestParameters[ii].Path;
            }

            List<PmECUDiagnostics2ResponseRequestParameter> paramsResponse = new List<PmECUDiagnostics2ResponseRequestParameter>();
            foreach (object param in protocolParameterSet.ProtocolParameters)
            {
                // Every element of ProtocolParameters must be a PmECUDiagnostics2RequestParameter,
                // or the cast throws InvalidCastException.
                PmECUDiagnostics2ResponseRequestParameter parameter = new PmECUDiagnostics2ResponseRequestParameter((PmECUDiagnostics2RequestParameter)param);
                paramsResponse.Add(parameter);
            }

            PmECUDiagnostics2ResponseRequestParameters requestParamsResponse = new PmECUDiagnostics2ResponseRequestParameters();
            requestParamsResponse.UpdateValues(paramsResponse, true, null);

            PmECUDiagnostics2ProtocolParameterSetResponse protocolparameterSetResponse = new PmECUDiagnostics2ProtocolParameterSetResponse(DateTime.Now, logicalLinkName, requestParamsResponse, this.deviceAdapter.MessagesHandlerWrapper);
            COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(protocolparameterSetResponse);
            // activeValuesManager is added as a listener, so it receives the results alongside the
            // response object.
            diagResult.AddListener(activeValuesManager);

            IDSDiagnosticExecuteAccessor executeAccessor;
            internalDiagComProtocolParameterSetObject.Execute(0.0d, requestParameters.Count, paths, values, diagResult, out executeAccessor);

            this.WaitUntilExecutionFinished(executeAccessor, protocolparameterSetResponse);

            return protocolparameterSetResponse;

        }

        /// <summary>
        /// Executes the service.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="service">The service.</param>
        /// <returns></returns>
        public PmECUDiagnostics2ServiceResponses ExecuteService(string logicalLinkName, PmECUDiagnostics2Service service)
        {
            DiagDeviceExtension2Constants.DiagComTypes diagComType = DiagDeviceExtension2Constants.DiagComTypes.Service;
            IDSDiagnosticItem internalDiagComServiceObject = this.GetDiagnosticItem(logicalLinkName, service.ShortName, diagComType);

            PmECUDiagnostics2ServiceResponses responses;

            int totalNumParams = service.RequestParameters.Count;
            object[] values = new object[totalNumParams];
            string[] paths = new string[totalNumParams];

            for (int ii = 0; ii < totalNumParams; ii++)
            {
                values[ii] = ValuesFormater.ValuesFromType(service.RequestParameters.Item(ii).DeviceInternalDataType, service.RequestParameters.Item(ii).Value);
                paths[ii] = service.RequestParameters.Item(ii).Path;
            }

            // The response records service.RequestPDU as its request PDU, taken from the service
            // object rather than from the device.
            responses = new PmECUDiagnostics2ServiceResponses(service.ShortName, DateTime.Now, logicalLinkName, service.RequestPDU, this.GetRequestParametersForResponse(service), this);
            // Services run through ExecuteSync, so no wait on the response flags follows. The item
            // must implement IDSDiagnosticItemServices, otherwise the call fails with
            // NullReferenceException.
            COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(responses);
            (internalDiagComServiceObject as IDSDiagnosticItemServices).ExecuteSync(totalNumParams, paths, values, diagResult);

            return responses;
        }

        /// <summary>
        /// Executes the flash session.
        /// </summary>
        /// <param name="logicalLink">The logical link.</param>
        /// <param name="flashSession">The flash session.</param>
        /// <returns>The responses</returns>
        public PmECUDiagnostics2FlashSessionResponses ExecuteFlashSessionAsync(PmECUDiagnostics2ActiveLogicalLink logicalLink, PmECUDiagnostics2FlashSession flashSession)
        {
            // The responses object is created before any parameters are collected. The request
            // parameters it records come from flashSession.FlashJob, the same source as wjPaths
            // and wjValues.
            PmECUDiagnostics2FlashSessionResponses flashSessionResponse = new PmECUDiagnostics2FlashSessionResponses(flashSession.FlashJob.ShortName, DateTime.Now, logicalLink.ShortName, flashSession, this.GetRequestParametersForResponse(flashSession.FlashJob), this);

            int numParams = flashSession.FlashJob.InputParameters.Count;
            object[] wjValues = new object[numParams];
            string[] wjPaths = new string[numParams];
            for (int ii = 0; ii < numParams; ii++)
            {
                wjValues[ii] = ValuesFormater.ValuesFromType(flashSession.FlashJob.InputParameters.Item(ii).DeviceInternalDataType, flashSession.FlashJob.InputParameters.Item(ii).Value);
                wjPaths[ii] = flashSession.FlashJob.InputParameters.Item(ii).Path;
            }

            int numBlocks = flashSession.DataBlocks.Count;
            string[] blockShortNames = new string[numBlocks];
            string[] blockFileNames = new string[numBlocks];
            int[] blockIsLateBound = new int[numBlocks];
            // A null data block leaves its slot with a null short name, a null file name and a
            // late-bound flag of 0. The arrays keep numBlocks entries, so their indexes still
            // match the count passed to the device.
            for (int ii = 0; ii < numBlocks; ii++)
            {
                var dataBlock = flashSession.DataBlocks.Item(ii);
                if (dataBlock != null)
                {
                    blockShortNames[ii] = dataBlock.ShortName;
                    blockFileNames[ii] = dataBlock.DataFile;
                    blockIsLateBound[ii] = dataBlock.Latebound ? 1 : 0;
                }
            }

            // ExecuteFlashSession is called through this reference without a null check, so the
            // platform device has to implement IDSDiagDeviceFlashEcu. A null here surfaces as a
            // NullReferenceException, which the COMException handler below does not catch.
            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;

            // The device interface takes flags as int, so booleans are passed as 1 or 0, as for
            // blockIsLateBound above.
            int startComm = flashSession.Options.FlashJobContainsStartCommunication ? 1 : 0;
            flashSessionResponse.ResetFlags();

            // If AttachDialogToExecution throws a COMException and HandleCOMException returns,
            // executionInterface stays null. The flash session is then still started with a null
            // result interface.
            IDSDiagnosticResult executionInterface = null;
            try
            {
                executionInterface = flashDialogHelper.AttachDialogToExecution();
            }
            catch (System.Runtime.InteropServices.COMException comEx)
            {
                this.deviceAdapter.HandleCOMException(comEx, "AttachFlashDialogToExecution");
            }

            // Only a COMDeviceDiagnosticResult can take listeners. Any other result type, or null,
            // is passed to the device without flashSessionResponse being registered on it.
            COMDeviceDiagnosticResult diagResult = executionInterface as COMDeviceDiagnosticResult;
            if (diagResult != null)
            {
                diagResult.AddListener(flashSessionResponse);
            }

            // The dialog is started and given the link, session and block selection before
            // execution begins.
            flashDialogHelper.StartFlashDialog(flashDevice, false);
            flashDialogHelper.UpdateDialogSelection(logicalLink.ShortName, flashSession.ShortName, numBlocks, blockShortNames, blockFileNames);

            try
            {
                // No wait on the response flags follows this call, unlike ExecuteJob. Results
                // reach flashSessionResponse only through the listener attached above.
                flashDevice.ExecuteFlashSession(logicalLink.ShortName, flashSession.ShortName, numBlocks, blockShortNames, blockFileNames, blockIsLateBound, numParams, wjPaths, wjValues, 
                                                startComm, executionInterface);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // cancel the response handling
                try
                {
                    // Cleanup runs before HandleCOMException. The execution is cancelled if the
                    // device still returns an accessor for it, and RequestFinished is signalled on
                    // the result so its listeners see the request as ended.
                    var executeAccessor = flashDevice.GetExecuteAccessor(logicalLink.ShortName, flashSession.ShortName);
                    if (executeAccessor != null)
                    {
                        executeAccessor.Cancel();
                    }
                    if (diagResult != null)
                    {
                        diagResult.RequestFinished();
                    }
                }
                catch (System.Exception internalEx)
                {
                    torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(internalEx);
                }

                this.deviceAdapter.HandleCOMException(ex, "ExecuteFlashSession");
            }

            return flashSessionResponse;
        }

        /// <summary>
        /// Gets the execute accessor to the given flash session
        /// </summary>
        /// <param name="logicalLinkShortName">The logical link short name.</param>
        /// <param name="flashSessionShortName">The flash session short name.</param>
        /// <returns> The accessor or null if the handling the flash job is done internal in the device adapter.</returns>
        public IDSDiagnosticExecuteAccessor GetExecuteAccessor(string logicalLinkShortName, string flashSessionShortName)
        {
            // A device without the flash interface gives null here instead of an exception.
            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            if (flashDevice != null)
            {
                return flashDevice.GetExecuteAccessor(logicalLinkShortName, flashSessionShortName);
            }
            return null;
        }

        /// <summary>
        /// Fires the flash session response received.
        /// </summary>
        /// <param name="flashSession">The flash session.</param>
        /// <param name="response">The response.</param>
        public void FireFlashSessionResponseReceived(PmECUDiagnostics2FlashSession flashSession, PmECUDiagnostics2FlashSessionResponse response)
        {
            try
            {
                // The service and its events interface are resolved on every call. A failed
                // lookup, or a failed cast to IDiagnosticsManagementEvents, is logged and then
                // rethrown unchanged, and the other two Fire methods behave the same way.
                var diagnosticsManagementAutomation = (IDiagnosticsManagementEvents)ServiceProviderHelper.GetService<IDiagnosticsManagementComponent>().DiagnosticsManagementAutomation;
                diagnosticsManagementAutomation.FireFlashSessionResponseReceived(this.DeviceAdapter.Platform, flashSession, response);
            }
            catch (Exception ex)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Fires the flash session terminated.
        /// </summary>
        /// <param name="flashSession">The flash session.</param>
        public void FireFlashSessionTerminated(PmECUDiagnostics2FlashSession flashSession)
        {
            try
            {
                var diagnosticsManagementAutomation = (IDiagnosticsManagementEvents)ServiceProviderHelper.GetService<IDiagnosticsManagementComponent>().DiagnosticsManagementAutomation;
                diagnosticsManagementAutomation.FireFlashSessionTerminated(this.DeviceAdapter.Platform, flashSession);
            }
            catch (Exception ex)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Fires the flash session progress info received.
        /// </summary>
        /// <param name="flashSession">The flash session.</param>
        /// <param name="progress">The progress.</param>
        public void FireFlashSessionProgressInfoReceived(PmECUDiagnostics2FlashSession flashSession, int progress)
        {
            try
            {
                var diagnosticsManagementAutomation = (IDiagnosticsManagementEvents)ServiceProviderHelper.GetService<IDiagnosticsManagementComponent>().DiagnosticsManagementAutomation;
                diagnosticsManagementAutomation.FireFlashSessionProgressInfoReceived(this.DeviceAdapter.Platform, flashSession, progress);
            }
            catch (Exception ex)
            {
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a flash session is running. C# property.
        /// </summary>
        public bool IsFlashSessionRunning
        {
            get
            {
                bool retVal = false;
                try
                {
                    // On a device without IDSDiagDeviceFlashEcu the cast gives null and the next
                    // line throws. That failure, like any other, is logged and reported as false,
                    // so false does not tell "not running" apart from "could not be queried".
                    IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
                    retVal = flashDevice.IsExecutionRunning;
                }
                catch (Exception ex)
                {
                    torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the additional DTC information.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="dtcs">The DTCS to retrieve the information for.</param>
        /// <exception cref="T:System.NullReferenceException">
        /// </exception>
        public void GetAdditionalDTCInformation(string logicalLinkName, ref List<PmECUDiagnostics2DTC> dtcs)
        {
            // The unique set of dtcs to query for the details
            HashSet<int> uniqueDTCs = new HashSet<int>();
            // Duplicates are dropped so each DTC number is queried only once. For numbers 16, 16
            // and 32 the query array holds two elements, in HashSet enumeration order.
            foreach (PmECUDiagnostics2DTC dtc in dtcs)
            {
                uniqueDTCs.Add(dtc.DTCNumber);
            }

            int[] uniqueDTCsArray = new int[uniqueDTCs.Count];
            int index = 0;
            foreach (int dtcNumber in uniqueDTCs)
            {
                uniqueDTCsArray[index] = dtcNumber;
                index++;
            }

            // The link is looked up only after the query array is built. A missing link is
            // reported after dtcs has been enumerated but before any entry is changed.
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            if (logicalLink != null)
            {
                object[] additionalInfos = logicalLink.GetDTCInformation(uniqueDTCsArray);
                // Matching is by the raw DTC value at index 5, not by position, because the query
                // array comes from a HashSet whose order need not follow dtcs. Every list entry
                // with that number, duplicates included, is updated from the first matching info
                // entry. Entries without a match keep their values.
                for (index = 0; index < dtcs.Count; index++)
                {
                    for (int jj = 0; jj < additionalInfos.Length; jj++)
                    {
                        PmECUDiagnostics2DTC dtcToCompare = dtcs[index];
                        object[] infoForDTC = (object[])additionalInfos[jj];
                        // The (int) cast unboxes, so it succeeds only when index 5 holds a boxed
                        // int. Any other numeric type throws InvalidCastException.
                        if (dtcToCompare != null && dtcToCompare.DTCNumber == (int)infoForDTC[5])
                        {
                            // At the moment, the infoForDTC array contains the following information:
                            // 0: the selected fault type
                            // 1: the fault type list
                            // 2: the mnemonic
                            // 3: HasEnvironmentDataSets
                            // 4: physical value
                            // 5: raw value
                            // 6: text
                            // 7: whether it's a read only DTC
                            dtcToCompare.UpdateValues((string)infoForDTC[6], (string)infoForDTC[4], (string)infoForDTC[0], (string)infoForDTC[7], (int)infoForDTC[5], (int)infoForDTC[3], (string)infoForDTC[2]);

                            break;
                        }
                    }
                }
            }
            else
            {
                // A missing logical link is reported with a bare NullReferenceException and no
                // logged message, unlike the DTC read and clear methods.
                throw new NullReferenceException();
            }
        }

        /// <summary>
        /// Gets the control primitives for logical link.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns>
        /// The list of available control primitives
        /// </returns>
        public List<PmECUDiagnostics2ControlPrimitive> GetControlPrimitivesForLogicalLink(string logicalLinkName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            List<PmECUDiagnostics2ControlPrimitive> controlPrimitives = new List<PmECUDiagnostics2ControlPrimitive>();
            
            if (logicalLink.ControlPrimitives != null)
            {
                foreach (IDSDiagnosticItem item in logicalLink.ControlPrimitives)
                {
                    IDSDiagnosticItemPrimitives extendedControlPrimitive = item as IDSDiagnosticItemPrimitives;
                    
                    // Items without IDSDiagnosticItemPrimitives get an empty semantic and
                    // HasOperation false. SuppressPositiveResponse is read inside the lambda, so
                    // it is fetched from the device item on each call rather than copied now.
                    PmECUDiagnostics2ControlPrimitive controlPrimitive = new PmECUDiagnostics2ControlPrimitive(item.ShortName, item.LongName, item.Description, extendedControlPrimitive != null ? extendedControlPrimitive.Semantic : string.Empty, this.GetFunctionalClassShortNames(item), extendedControlPrimitive != null && extendedControlPrimitive.HasOperation, () => 
                    {
                        return extendedControlPrimitive != null && extendedControlPrimitive.SuppressPositiveResponse;
                    }, this);
                    controlPrimitives.Add(controlPrimitive);
                }
            }
            return controlPrimitives;
        }

        /// <summary>
        /// Gets the diagnostic item protocol parmeter set.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns></returns>
        public IDSDiagnosticItem GetDiagnosticItemProtocolParmeterSet(string logicalLinkName)
        {
            return this.DeviceAdapter.GetInternalLLInterface(logicalLinkName).ProtocolParameterSet;
        }

        /// <summary>
        /// Gets the functional class.
        /// </summary>
        /// <param name="functionalClassName">Name of the functional class.</param>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="diagComName">Name of the service.</param>
        /// <param name="type">The type.</param>
        /// <returns>Object containing the data of the functional class</returns>
        public PmECUDiagnostics2FunctionalClass GetFunctionalClass(string functionalClassName, string logicalLinkName, string diagComName, DiagDeviceExtension2Constants.DiagComTypes type)
        {
            var logicalLinkAccess = this.GetDiagnosticItem(logicalLinkName, diagComName, type);

            int count;
            string[] shortNames;
            // The count from the short-name query is passed by ref to every later query, so all
            // display arrays are requested for the same number of classes.
            logicalLinkAccess.GetShortNameFunctionalClasses(out count, out shortNames);
            string[] longNames = null;
            logicalLinkAccess.GetDisplayFunctionalClasses(ref count, ref longNames);

            // These stay empty when the item does not implement the interface matching its type.
            string[] longNamesOfFC = new string[0];
            string[] descriptionsOfFC = new string[0];
            switch (type)
            {
                case DiagDeviceExtension2Constants.DiagComTypes.Service:
                    {
                        IDSDiagnosticItemServices logicalLinkServices = logicalLinkAccess as IDSDiagnosticItemServices;
                        if (logicalLinkServices != null)
                        {
                            logicalLinkServices.GetDisplayFunctionalClassesLongNames(ref count, ref longNamesOfFC);
                            logicalLinkServices.GetDisplayFunctionalClassesDescriptions(ref count, ref descriptionsOfFC);
                        }
                        break;
                    }
                case DiagDeviceExtension2Constants.DiagComTypes.Job:
                    {
                        IDSDiagnosticItemJobs logicalLinkJobs = logicalLinkAccess as IDSDiagnosticItemJobs;
                        if (logicalLinkJobs != null)
                        {
                            logicalLinkJobs.GetDisplayFunctionalClassesLongNames(ref count, ref longNamesOfFC);
                            logicalLinkJobs.GetDisplayFunctionalClassesDescriptions(ref count, ref descriptionsOfFC);
                        }
                        break;
                    }
                // The default branch covers ControlPrimitive and ProtocolParameterSet, both read
                // through IDSDiagnosticItemPrimitives.
                default:
                    {
                        IDSDiagnosticItemPrimitives logicalLinkPrimitives = logicalLinkAccess as IDSDiagnosticItemPrimitives;
                        if (logicalLinkPrimitives != null)
                        {
                            logicalLinkPrimitives.GetDisplayFunctionalClassesLongNames(ref count, ref longNamesOfFC);
                            logicalLinkPrimitives.GetDisplayFunctionalClassesDescriptions(ref count, ref descriptionsOfFC);
                        }
                        break;
                    }
            }

            PmECUDiagnostics2FunctionalClass parsedFunctionalClass = null;
            // The same index ii is used in all four arrays, so longNamesOfFC, descriptionsOfFC and
            // longNames must run parallel to shortNames. string.Equals compares ordinally and
            // case-sensitively, and null is returned when no short name matches.
            for (int ii = 0; ii < shortNames.Length; ii++)
            {
                if (shortNames[ii].Equals(functionalClassName))
                {
                    parsedFunctionalClass = new PmECUDiagnostics2FunctionalClass(shortNames[ii], longNamesOfFC[ii], descriptionsOfFC[ii], longNames[ii]);
                    break;
                }
            }

            return parsedFunctionalClass;
        }

        /// <summary>
        /// Gets the short name of the functional classes.
        /// </summary>
        /// <param name="item">The diagnostic object item (can be ILogicalLink, IService, ...</param>
        /// <returns></returns>
        public string[] GetFunctionalClassShortNames(IDSDiagnosticItem item)
        {
            int count;
            string[] shortNames;
            item.GetShortNameFunctionalClasses(out count, out shortNames);
            // A null array from the device becomes an empty one, so callers always get an array to
            // iterate. count is not used.
            return shortNames ?? new string[0];
        }

        /// <summary>
        /// Gets the hexservice for logical link.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns>
        /// The hex service for the provided logical link
        /// </returns>
        public PmECUDiagnostics2Service GetHexServiceForLogicalLink(string logicalLinkName)
        {
            PmECUDiagnostics2Service hexService = null;

            IDSDiagnosticItemServices hexServiceExternal = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName).HexService;
            if (hexServiceExternal != null)
            {
                // The hex service is created with -1 where GetServicesForLogicalLink passes
                // item.ServiceID.
                hexService = new PmECUDiagnostics2Service(hexServiceExternal.ShortName, hexServiceExternal.LongName, hexServiceExternal.Description, hexServiceExternal.Semantic, -1, this.GetFunctionalClassShortNames(hexServiceExternal), this.DeviceAdapter.DeviceStateAccess, this);
            }

            return hexService;
        }

        /// <summary>
        /// Gets the jobs for logical link.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns>
        /// A list of available diagnostic jobs
        /// </returns>
        public List<PmECUDiagnostics2Job> GetJobsForLogicalLink(string logicalLinkName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            List<PmECUDiagnostics2Job> jobs = new List<PmECUDiagnostics2Job>();
            if (logicalLink.DiagnosticJobs != null)
            {
                // The foreach casts each element to IDSDiagnosticItemJobs, so an item of another
                // type throws InvalidCastException.
                foreach (IDSDiagnosticItemJobs item in logicalLink.DiagnosticJobs)
                {
                    //in this coding we skip the flash jobs of an ILinkDiagLayerFlashEcu object, as they are not available as normal diagnostics job
                    if (item.JobType == DiagnosticsJobType.cdtNormal)
                    {
                        PmECUDiagnostics2Job job = new PmECUDiagnostics2Job(item.ShortName, item.LongName, item.Description, item.Semantic, this.GetFunctionalClassShortNames(item), this);
                        jobs.Add(job);
                    }
                }
            }
            return jobs;
        }

        /// <summary>
        /// Gets the flashjob that is defined by the flash session name
        /// </summary>
        /// <param name="logicalLink">The logical link.</param>
        /// <param name="flashSession">The flash session.</param>
        /// <returns>The dired flashjob.</returns>
        public PmECUDiagnostics2Job GetFlashJobForLogicalLink(PmECUDiagnostics2ActiveLogicalLink logicalLink, PmECUDiagnostics2FlashSession flashSession)
        {
            string logicalLinkName = logicalLink.ShortName; 
            string flashSessionName = flashSession.ShortName;
            string flashJobName = null;

            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            if (flashDevice != null)
            {
                try
                {
                    flashDevice.GetFlashJobRefFromFlashSession(logicalLinkName, flashSessionName, ref flashJobName);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    this.deviceAdapter.HandleCOMException(ex, "GetFlashJobRefFromFlashSession");
                }
            }

            IDSLogicalLink logicalLinkAccess = this.DeviceAdapter.GetInternalLLInterface(logicalLink.ShortName);

            PmECUDiagnostics2Job flashJob = null;
            // flashJobName stays null when the device has no flash interface, or when the lookup
            // failed without HandleCOMException rethrowing. In that case the jobs are not scanned
            // and null is returned.
            if (logicalLinkAccess.DiagnosticJobs != null && !String.IsNullOrEmpty(flashJobName))
            {
                foreach (IDSDiagnosticItemJobs item in logicalLinkAccess.DiagnosticJobs)
                {
                    // Only a job of type cdtFlash with exactly this short name matches. A normal
                    // job with the same name is ignored.
                    if (item.JobType == DiagnosticsJobType.cdtFlash && item.ShortName == flashJobName)
                    {
                        flashJob = new PmECUDiagnostics2Job(item.ShortName, item.LongName, item.Description, item.Semantic, this.GetFunctionalClassShortNames(item), this) { LogicalLink = logicalLink };
                        break;
                    }
                }
            }

            return flashJob;
        }

        /// <summary>
        /// Gets the flash sessions for logical link.
        /// </summary>
        /// <param name="logicalLink">The logical link.</param>
        /// <returns>
        /// A list of available flash sessions
        /// </returns>
        public List<PmECUDiagnostics2FlashSession> GetFlashSessionsForLogicalLink(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            // The list stays empty when the device has no flash interface, or when the query fails
            // and HandleCOMException returns.
            List<PmECUDiagnostics2FlashSession> flashSessions = new List<PmECUDiagnostics2FlashSession>();

            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            if (flashDevice != null)
            {
                try
                {
                    int count = 0;
                    string[] shortNames;
                    string[] uniqueNames;
                    string[] longNames;
                    string[] descriptions;
                    string defaultFlashSessionName;

                    flashDevice.GetFlashSessionsForLogicalLink(logicalLink.ShortName, out count, out shortNames, out uniqueNames, out longNames, out descriptions, out defaultFlashSessionName);

                    // The loop uses count as returned by the device, so every array must hold at
                    // least count entries.
                    for (int ii = 0; ii < count; ii++)
                    {
                        PmECUDiagnostics2FlashSession flashSession = new PmECUDiagnostics2FlashSession(shortNames[ii], uniqueNames[ii], descriptions[ii], this, this.deviceAdapter.MessagesHandlerWrapper);
                        flashSessions.Add(flashSession);
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    this.deviceAdapter.HandleCOMException(ex, "GetFlashSessionsForLogicalLink");
                }
            }

            return flashSessions;
        }

        /// <summary>
        /// Gets the flash data for a flash session.
        /// </summary>
        /// <param name="logicalLinkName">The logical link short name.</param>
        /// <param name="flashSessionName">The flash session short name.</param>
        /// <returns>The requested flash data blocks.</returns>
        public List<PmECUDiagnostics2FlashDataBlock> GetFlashDataBlocksForFlashSession(string logicalLinkName, string flashSessionName)
        {
            // The list stays empty when the device has no flash interface, or when the device call
            // fails and HandleCOMException returns.
            List<PmECUDiagnostics2FlashDataBlock> flashDataBlocks = new List<PmECUDiagnostics2FlashDataBlock>();

            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            if (flashDevice != null)
            {
                try
                {
                    int count = 0;
                    string[] flashBlockNames;
                    string[] uniqueNames;
                    string[] flashBlockLongNames;
                    string[] flashBlockDisplayNames;
                    string[] defaultFileNames;
                    string[] paths;
                    int[] isLateBound;
                    

                    flashDevice.GetFlashDataForFlashSession(logicalLinkName, flashSessionName, out flashBlockNames, out uniqueNames, out flashBlockLongNames, out flashBlockDisplayNames, out defaultFileNames, out paths, out isLateBound, 1);
                    count = flashBlockNames.Length;
                    // All seven arrays are read with one shared index below, so each must be as
                    // long as flashBlockNames. Throwing a COMException routes a mismatch through
                    // this method's own catch block, so it reaches HandleCOMException just like a
                    // failed device call.
                    if(uniqueNames.Length != count || flashBlockDisplayNames.Length != count || flashBlockLongNames.Length != count || defaultFileNames.Length != count || paths.Length != count || isLateBound.Length != count)
                    {
                        throw new System.Runtime.InteropServices.COMException(String.Format(DiagDeviceExtension2Resources.COMDeviceAdapterDiagComsHelper_GetFlashDataBlocksForFlashSession_Get_flash_data_fro_flash_session_failed__Not_all_array_have_the_same_size_, flashSessionName));
                    }
                    for (int ii = 0; ii < count; ii++)
                    {
                        // Any nonzero late-bound entry counts as true.
                        PmECUDiagnostics2FlashDataBlock dataBlock = new PmECUDiagnostics2FlashDataBlock(flashBlockNames[ii], uniqueNames[ii], flashBlockDisplayNames[ii], defaultFileNames[ii], isLateBound[ii] != 0, this);
                        flashDataBlocks.Add(dataBlock);
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    this.deviceAdapter.HandleCOMException(ex, "GetFlashDataForFlashSession");
                }
            }

            return flashDataBlocks;
        }

        /// <summary>
        /// Gets the flash options for flash session.
        /// </summary>
        /// <param name="flashSession"> The flash session to get the options from. </param>
        /// <returns> The available options for the flash session </returns>
        public PmECUDiagnostics2FlashOptions GetFlashOptionsForFlashSession(PmECUDiagnostics2FlashSession flashSession)
        {
            PmECUDiagnostics2FlashOptions flashOptions = new PmECUDiagnostics2FlashOptions(this) { LogicalLink = flashSession.LogicalLink, FlashSession = flashSession };

            IDSDiagDeviceFlashEcu flashDevice = this.DeviceAdapter.Platform.Device as IDSDiagDeviceFlashEcu;
            // Without a flash device or a logical link, the options are returned with
            // FlashJobContainsStartCommunication left at the value the constructor gives it.
            if (flashDevice != null && flashSession.LogicalLink != null)
            {
                try
                {
                    int includeStartCommunication;
                    // flashOptions.LogicalLink was set from flashSession.LogicalLink above, so
                    // this is the session's own link.
                    flashDevice.HasFlashJobInludeStartCommunication(flashOptions.LogicalLink.ShortName, flashSession.ShortName, out includeStartCommunication, 1);
                    flashOptions.FlashJobContainsStartCommunication = includeStartCommunication != 0;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    this.deviceAdapter.HandleCOMException(ex, "HasFlashJobInludeStartCommunication");
                }
            }

            return flashOptions;
        }

        /// <summary>
        /// Gets the protocol parameter set for logical link.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns>
        /// The protocol parameter set for the provided logical link
        /// </returns>
        public PmECUDiagnostics2ProtocolParameterSet GetProtocolParameterSetForLogicalLink(string logicalLinkName)
        {
            PmECUDiagnostics2ProtocolParameterSet protocolParameterSet = null;

            IDSLogicalLink internalLL = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            if (internalLL != null)
            {
                IDSDiagnosticItem protocolParamSetExternal = internalLL.ProtocolParameterSet;
                if (protocolParamSetExternal != null)
                {
                    protocolParameterSet = new PmECUDiagnostics2ProtocolParameterSet(protocolParamSetExternal.ShortName, this, this.DeviceAdapter.DeviceConfigurationAccess);
                }
            }

            return protocolParameterSet;
        }

        /// <summary>
        /// Gets the serialized connection check values.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link to get the connectioncheck settings from.</param>
        /// <returns></returns>
        public IConnectionCheckData GetSerializedConnectionCheckValues(string logicalLinkName)
        {
            IDSConnectionCheckOptions options = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName).ConnectionCheckOptions;
            // The options are reset before ConnectionCheckData is read, so the returned data
            // reflects the options after the reset.
            options.ResetToSerializedValues();
            return options.ConnectionCheckData;
        }

        /// <summary>
        /// Gets the services for logical link.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <returns>
        /// A list of available services
        /// </returns>
        public List<PmECUDiagnostics2Service> GetServicesForLogicalLink(string logicalLinkName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            List<PmECUDiagnostics2Service> services = new List<PmECUDiagnostics2Service>();
           
            if (logicalLink.DiagnosticsServices != null)
            {
                foreach (IDSDiagnosticItemServices item in logicalLink.DiagnosticsServices)
                {
                    PmECUDiagnostics2Service service = new PmECUDiagnostics2Service(item.ShortName, item.LongName, item.Description, item.Semantic, item.ServiceID,
                                                                                     this.GetFunctionalClassShortNames(item), this.DeviceAdapter.DeviceStateAccess, this);
                    services.Add(service);
                }
            }
            
            return services;
        }

        /// <summary>
        /// Gets the start communication for logical link.
        /// </summary>
        /// <param name="shortName">The short name.</param>
        /// <returns>
        /// The start communication control primitive
        /// </returns>
        public PmECUDiagnostics2ControlPrimitive GetStartCommForLogicalLink(string shortName)
        {
            // Null is returned when the link is unknown or has no start communication.
            PmECUDiagnostics2ControlPrimitive startComm = null;

            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(shortName);
            if (logicalLink != null)
            {
                IDSDiagnosticItemPrimitives startCommExternal = logicalLink.StartComm;

                if (startCommExternal != null)
                {
                    // As in GetControlPrimitivesForLogicalLink, the lambda reads
                    // SuppressPositiveResponse from the device item on every call.
                    startComm = new PmECUDiagnostics2ControlPrimitive(startCommExternal.ShortName, startCommExternal.LongName, startCommExternal.Description, startCommExternal.Semantic, this.GetFunctionalClassShortNames(startCommExternal), startCommExternal.HasOperation,
                                                                           () => startCommExternal.SuppressPositiveResponse, this);
                }
            }

            return startComm;
        }

        /// <summary>
        /// Reads the DTCs.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique name of the parameterized service.</param>
        /// <returns>Information about the execution and its receverd response values</returns>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTREAD' service for logical link '{0}'</exception>
        public PmECUDiagnostics2FaultreadResponses ReadDTCs(string logicalLinkName, string parameterizedServiceUniqueName)
        {
            IDSParameterizedService parameterizedService = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName)?.ParameterizedServices[parameterizedServiceUniqueName];
            if (parameterizedService != null)
            {
                // Passed by ref so the device can replace it with the names of extra parameters it
                // requires. If the device leaves it unchanged, CreateExtendedParametersInformation
                // receives this empty array.
                string[] additionalRequiredExternalParameters = new string[0];
                PmECUDiagnostics2FaultreadResponses frResponses = new PmECUDiagnostics2FaultreadResponses(parameterizedServiceUniqueName, logicalLinkName, this);
                COMDeviceDiagnosticResult frResult = new COMDeviceDiagnosticResult(frResponses);
                DateTime requestTimeStamp = DateTime.Now;

                // Both are initialized because ref arguments must be assigned before the call.
                IDSRequestParameters requestParameters = null;
                object requestPDU = null;
                parameterizedService.ExecuteReadDTC(frResult, ref additionalRequiredExternalParameters, ref requestParameters, ref requestPDU);
                PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = this.CreateServiceResponseRequestParameters(requestParameters);
                int[] pduInteger = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                // Uses the short name of the parameterized service itself, not that of a selected
                // variant as the clear and environment reads do.
                frResponses.ProvideRequestInformation(parameterizedService.ShortName, requestTimeStamp, serviceResponseRequestParameters, pduInteger);
                foreach (PmECUDiagnostics2FaultreadResponse response in frResponses)
                {
                    response.RequestPDU = pduInteger;
                    response.RequestParameters = serviceResponseRequestParameters;
                }

                // Fill in the additional required parameters list
                frResponses.CreateExtendedParametersInformation(additionalRequiredExternalParameters);

                return frResponses;
            }
            else
            {
                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTREAD", logicalLinkName);
                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
            }
        }

        /// <summary>
        /// Reads the DTCs with environment data.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique name of the parameterized service.</param>
        /// <returns>
        /// Information about the execution and its receverd response values
        /// </returns>
        /// <exception cref="T:System.NullReferenceException">
        /// Could not create service for DTC handling: 'ENVREAD' service for logical link '{0}'
        /// or
        /// Could not create service for DTC handling: 'FAULTREAD' service for logical link '{0}'
        /// </exception>
        public PmECUDiagnostics2EnvreadResponses ReadDTCsWithEnvironmentData(string logicalLinkName, string parameterizedServiceUniqueName)
        {
            // Automatically trigger readdtc to determine all DTCs
            PmECUDiagnostics2FaultreadResponses frResponses = this.ReadDTCs(logicalLinkName, parameterizedServiceUniqueName);
            PmECUDiagnostics2EnvreadResponses envResponses = null;
            IDSParameterizedService parameterizedService = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName)?.ParameterizedServices[parameterizedServiceUniqueName];
            if (parameterizedService != null)
            {
                // First, deal with the result of the FR request. 
                // In case of an error, simply fire the text 'result has error'
                // Otherwise, iterate through all the DTCs and execute ER for this DTC. 
                if (frResponses.RequestState == ECUDiagnosticsRequestStatus.ecuDiagnosticsRequestStatusError)
                {
                    string errorDetails = ": ";
                    // Check for all the DTC Responses (most likely only one) if any error occurred
                    if (frResponses.Count != 0)
                    {

                        for (int ii = 0; ii < frResponses.Count; ii++)
                        {
                            PmECUDiagnostics2FaultreadResponse response = frResponses.Item(ii);
                            if (response != null && response.ErrorInformation != null)
                            {
                                // Each error text is appended in quotes with a trailing space
                                // after the initial ": ". Errors "A" and "B" give ": 'A' 'B' ",
                                // and if no response carries error information the details stay ":
                                // ".
                                errorDetails = errorDetails + "'" + response.ErrorInformation.ErrorText + "' ";
                            }
                        }
                    }

                    IDS_DSYSTEM_RESULT_HAS_ERROR msg = new IDS_DSYSTEM_RESULT_HAS_ERROR(parameterizedServiceUniqueName, errorDetails);
                    throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
                }
                else
                {
                    // When the fault read returned no responses, this loop never runs and
                    // envResponses stays null. The method then returns null instead of throwing.
                    foreach (PmECUDiagnostics2FaultreadResponse singleFrResponse in frResponses)
                    {
                        // The environment-read responses object is created once, on the first
                        // fault-read response, and collects the results for the DTCs of all
                        // responses. A missing 'ENVREAD' variant is therefore only detected when
                        // at least one fault-read response exists.
                        if (envResponses == null)
                        {
                            IDSParameterizedEnvread selectedEnvread = parameterizedService.ParameterizedEnvreads.Selected;
                            if (selectedEnvread != null)
                            {
                                // Create the ER Responses object
                                envResponses = new PmECUDiagnostics2EnvreadResponses(parameterizedServiceUniqueName, selectedEnvread.UniqueName, logicalLinkName, this);
                            }
                            else
                            {
                                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("ENVREAD", logicalLinkName);
                                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
                            }
                        }

                        // Iterate through all found DTCs and execute ER
                        int initialEnvReadCount;
                        foreach (PmECUDiagnostics2DTC dtc in singleFrResponse.DTCs)
                        {
                            // The count is captured before this DTC's request, so the loop below
                            // touches only the responses this request added. With 3 responses
                            // already present and 2 new ones, indices 3 and 4 are updated and the
                            // first three keep their own request data.
                            initialEnvReadCount = envResponses.Count;

                            // Get all the additional information for ER
                            string[] externalParameterNames = dtc.ExtendedParameterNames;
                            object[] externalParameterValues = new object[externalParameterNames.Length];
                            for (int nn = 0; nn < externalParameterNames.Length; nn++)
                            {
                                externalParameterValues[nn] = dtc.GetExtendedParameterValue(externalParameterNames[nn]);
                            }

                            COMDeviceDiagnosticResult erResult = new COMDeviceDiagnosticResult(envResponses);
                            // The DTC value is always converted as cdtString32, whatever type the
                            // DTC itself reports.
                            object dtcValue = ValuesFormater.ValuesFromType(DataTypes.cdtString32, dtc.DTCValue);
                            // Flags are reset before each DTC's request, so waiting state from the
                            // previous DTC is not carried into the next one.
                            envResponses.ResetFlags();
                            try
                            {
                                IDSRequestParameters requestParameters;
                                object requestPDU;
                                parameterizedService.ExecuteReadEnvironmentData(dtcValue, erResult, externalParameterNames, externalParameterValues, out requestParameters, out requestPDU);

                                PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = this.CreateServiceResponseRequestParameters(requestParameters);
                                int[] pduInteger = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                                // Every environment-read request is stamped with the execution
                                // time of the fault read, not with a time of its own.
                                envResponses.ProvideRequestInformation(parameterizedService.ParameterizedEnvreads.Selected.ShortName, frResponses.ExecutionTimeStamp, serviceResponseRequestParameters, pduInteger);
                                for (int ii = initialEnvReadCount; ii < envResponses.Count; ii++)
                                {
                                    PmECUDiagnostics2EnvreadResponse response = envResponses.Item(ii);
                                    response.RequestPDU = pduInteger;
                                    response.RequestParameters = serviceResponseRequestParameters;
                                    foreach (PmECUDiagnostics2DTC dtcFromEnvResponse in response.DTCs)
                                    {
                                        for (int nn = 0; nn < externalParameterNames.Length; nn++)
                                        {
                                            // Every DTC in the responses added by this request
                                            // gets the same extended parameters that were sent
                                            // with the request.
                                            dtcFromEnvResponse.AddExtendedParameter(externalParameterNames[nn], externalParameterValues[nn]);
                                        }
                                    }
                                }
                            }
                            catch (ArgumentException)
                            {
                                // Exception handling here as the exceptions from the IDS show up late as they are thrown asynronously in the task that wait for the response
                                // which is quite delayed due to the single test step mode.
                                erResult.RequestFailed(DiagDeviceExtension2Resources.EXCEPTION_DTC_CANNOT_BE_SET, -1L);
                            }
                        }

                        // No DTCs found inside this response, so signal to the responses Request Finished has occured
                        if (envResponses.Count == 0)
                        {
                            envResponses.RequestFinished();
                        }
                    }
                }
            }
            else
            {
                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTREAD", logicalLinkName);
                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
            }

            return envResponses;
        }

        /// <summary>
        /// Reads the environment data.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="externalParameterNames">The external parameter names.</param>
        /// <param name="externalParameterValues">The external parameter values.</param>
        /// <param name="parameterizedServiceUniqueName">Unique name of the parameterized service.</param>
        /// <param name="dtc">The DTC.</param>
        /// <returns>Information about the execution and its receverd response values</returns>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'ENVREAD' service for logical link '{0}'</exception>
        /// <exception cref="T:System.NullReferenceException">Could not create service for DTC handling: 'FAULTREAD' service for logical link '{0}'</exception>
        /// <exception cref="T:System.ArgumentException"></exception>
        public PmECUDiagnostics2EnvreadResponses ReadEnvironmentData(string logicalLinkName, string[] externalParameterNames, object[] externalParameterValues, string parameterizedServiceUniqueName, object dtc)
        {
            IDSParameterizedService parameterizedService = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName)?.ParameterizedServices[parameterizedServiceUniqueName];
            if (parameterizedService != null)
            {
                // Only the currently selected environment-read variant is used. When none is
                // selected, the error is reported as 'ENVREAD'.
                IDSParameterizedEnvread selectedEnvread = parameterizedService.ParameterizedEnvreads.Selected;
                if (selectedEnvread != null)
                {
                    PmECUDiagnostics2EnvreadResponses erResponses = new PmECUDiagnostics2EnvreadResponses(parameterizedServiceUniqueName, selectedEnvread.UniqueName, logicalLinkName, this);
                    COMDeviceDiagnosticResult erResult = new COMDeviceDiagnosticResult(erResponses);
                    DateTime requestTimeStamp = DateTime.Now;

                    IDSRequestParameters requestParameters;
                    object requestPDU;
                    try
                    {
                        parameterizedService.ExecuteReadEnvironmentData(dtc, erResult, externalParameterNames, externalParameterValues, out requestParameters, out requestPDU);
                    }
                    catch (ArgumentException)
                    {
                        // Exception handling here as the exceptions from the IDS show up late as they are thrown asynronously in the task that wait for the response
                        // which is quite delayed due to the single test step mode.
                        throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_DTC_CANNOT_BE_SET);
                    }

                    PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = this.CreateServiceResponseRequestParameters(requestParameters);
                    erResponses.ProvideRequestInformation(parameterizedService.ParameterizedEnvreads.Selected.ShortName, requestTimeStamp, serviceResponseRequestParameters, DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU));
                    foreach (PmECUDiagnostics2EnvreadResponse response in erResponses)
                    {
                        // As in ClearDTC, each response gets a freshly converted PDU array.
                        response.RequestPDU = DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(requestPDU);
                        response.RequestParameters = serviceResponseRequestParameters;
                    }

                    // Fill in the additional required parameters list
                    erResponses.CreateExtendedParametersInformation(externalParameterNames, externalParameterValues);

                    return erResponses;
                }
                else
                {
                    IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("ENVREAD", logicalLinkName);
                    throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
                }
            }
            else
            {
                IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED msg = new IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED("FAULTREAD", logicalLinkName);
                throw new NullReferenceException(this.DeviceAdapter.MessagesHandlerWrapper.LogMessage(msg).Text);
            }
        }

        /// <summary>
        /// Requests the parameters changed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="diagComName">Name of the service.</param>
        /// <param name="changedParameterPath">The changed parameter path.</param>
        /// <param name="type">The type.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="requestParameters">The request parameters.</param>
        /// <returns> PDU which results from the changed request parameteres for binary. </returns>
        /// <exception cref="T:System.Runtime.InteropServices.COMException">EXCEPTION_VALUE_COULD_NOT_BE_SET</exception>
        public int[] RequestParametersChanged<T>(string logicalLinkName, string diagComName, string changedParameterPath, DiagDeviceExtension2Constants.DiagComTypes type, List<ARequestParameter> parameters, out List<T> requestParameters)
            where T : ARequestParameter
        {
            requestParameters = new List<T>();
            int[] pdu = new int[0];

            // A null or empty diagComName skips the device call entirely. The method then returns
            // an empty PDU and an empty requestParameters list.
            if (!String.IsNullOrEmpty(diagComName))
            {
                IDSDiagnosticItem logicalLinkService = this.GetDiagnosticItem(logicalLinkName, diagComName, type);
                int totalNumParams = parameters.Count;
                object[] values = new object[totalNumParams];
                string[] paths = new string[totalNumParams];

                for (int ii = 0; ii < totalNumParams; ii++)
                {
                    values[ii] = ValuesFormater.ValuesFromType(parameters[ii].DeviceInternalDataType, parameters[ii].Value);
                    paths[ii] = parameters[ii].Path;
                }

                COMDeviceRequestParameterChangedResult requestParameterRequestChangedResult = new COMDeviceRequestParameterChangedResult();
                logicalLinkService.RequestParametersChanged(totalNumParams, paths, values, changedParameterPath, requestParameterRequestChangedResult);
                
                // The device reports failure through the result object rather than by throwing, so
                // it is checked here before the parameters or the PDU are read.
                if (requestParameterRequestChangedResult.ErrorOccurred)
                {
                    throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
                }
                
                foreach (IDSRequestParameter requestParameter in requestParameterRequestChangedResult.RequestParameters)
                {
                    // T has to fit type. Service yields a PmECUDiagnostics2ServiceRequestParameter
                    // and every other type a PmECUDiagnostics2RequestParameter, and any other T
                    // fails the cast with InvalidCastException.
                    requestParameters.Add(this.ConvertInternalRequestParameter<T>(requestParameter, type));
                }
                pdu = requestParameterRequestChangedResult.PDU;
            }
            return pdu;
        }

        /// <summary>
        /// Serializes the connection check values.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link to set the connection check option to.</param>
        /// <param name="connectionCheckSettings">The connection check settings.</param>
        public void SerializeConnectionCheckValues(string logicalLinkName, IConnectionCheckData connectionCheckSettings)
        {
            IDSConnectionCheckOptions options = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName).ConnectionCheckOptions;
            // The settings are copied into the options first and serialized afterwards. Reversing
            // the two steps would store the values held before the copy.
            connectionCheckSettings.CopyTo(options.ConnectionCheckData);
            options.SerializeValues();
        }

        /// <summary>
        /// Executes the hex service.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="pdu">The PDU.</param>
        /// <returns>
        /// Information about the execution and its receverd response values
        /// </returns>
        /// <exception cref="T:System.Runtime.InteropServices.COMException">EXCEPTION_EXTENDED_INTERFACE_NOT_AVAILABLE</exception>
        PmECUDiagnostics2ServiceResponses IDiagComsAccess.ExecuteHexService(string logicalLinkName, int[] pdu)
        {
            // This is an explicit interface implementation, so it is reachable only through
            // IDiagComsAccess. A missing logical link is reported as a COMException.
            PmECUDiagnostics2ServiceResponses responses = null;

            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            if(logicalLink != null)
            {
                // "HEXSERVICE" is the short name recorded on the responses, and the request
                // parameter set stays empty.
                responses = new PmECUDiagnostics2ServiceResponses("HEXSERVICE", DateTime.Now, logicalLinkName, pdu, new PmECUDiagnostics2ServiceResponseRequestParameters(), this);
                COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(responses);

                int[] pduIntExpression = pdu;
                byte[] pduByte = new byte[pduIntExpression.Length];
                for (int ii = 0; ii < pduIntExpression.Length; ii++)
                {
                    // Convert.ChangeType checks the range, so every element must lie between 0 and
                    // 255. A value such as 256 or -1 raises an OverflowException before anything
                    // is sent.
                    pduByte[ii] = (byte)Convert.ChangeType(pduIntExpression[ii], typeof(byte));
                }
                object pduObject = pduByte;
                IDSDiagnosticExecuteAccessor requestParameters;
                logicalLink.ExecuteHexService(0, pduObject, diagResult, out requestParameters);

                this.WaitUntilExecutionFinished(requestParameters, responses);
           }
            else
            {
                throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.EXCEPTION_EXTENDED_INTERFACE_NOT_AVAILABLE);
            }
            
            return responses;
        }

        /// <summary>
        /// Executes the PDU.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="serviceShortName">Short name of the service.</param>
        /// <param name="requestPDU">The request PDU.</param>
        /// <returns>
        /// The responses that are checkable
        /// </returns>
        PmECUDiagnostics2ServiceResponses IDiagComsAccess.ExecutePDU(string logicalLinkName, string serviceShortName, int[] requestPDU)
        {
            PmECUDiagnostics2ServiceResponses responses = null;
            IDSDiagnosticItem logicalLinkService = this.GetDiagnosticItem(logicalLinkName, serviceShortName, DiagDeviceExtension2Constants.DiagComTypes.Service);
            PmECUDiagnostics2ServiceResponseRequestParameters sentRequestParams = new PmECUDiagnostics2ServiceResponseRequestParameters();
            responses = new PmECUDiagnostics2ServiceResponses(serviceShortName, DateTime.Now, logicalLinkName, requestPDU, sentRequestParams, this);
            COMDeviceDiagnosticResult diagResult = new COMDeviceDiagnosticResult(responses);

            int[] requestPDUIntExpression = requestPDU;
            byte[] requestPDUByte = new byte[requestPDUIntExpression.Length];
            for (int pduPos = 0; pduPos < requestPDUIntExpression.Length; pduPos++)
            {
                // Each element must fit in a byte (0 to 255). Otherwise Convert.ChangeType throws
                // an OverflowException and nothing reaches the device.
                requestPDUByte[pduPos] = (byte)Convert.ChangeType(requestPDUIntExpression[pduPos], typeof(byte));
            }
            // Runs through ExecutePduSync without a wait, and the item must implement
            // IDSDiagnosticItemServices. The response carries an empty request parameter set
            // because only the raw PDU is sent.
            object requestPDUObject = requestPDUByte;
            (logicalLinkService as IDSDiagnosticItemServices).ExecutePduSync(requestPDUObject, diagResult);
            return responses;
        }

        private PmECUDiagnostics2RequestParameter ConvertInternalDiagComRequestParameter(IDSRequestParameter requestParameter, ECUDiagnosticsParameterType parameterType, AECUDiagnostics2Object valueRestrictions)
        {
            // A ReadOnly value above zero counts as read-only, and the float flag is set only for
            // dtFloat.
            return new PmECUDiagnostics2RequestParameter(requestParameter.ShortName, requestParameter.LongName, requestParameter.Description, requestParameter.ShortNamePath, requestParameter.Semantic,
                                                   parameterType, requestParameter.ParameterType, requestParameter.Unit, requestParameter.Value, requestParameter.DefaultValue, requestParameter.ReadOnly > 0, requestParameter.ParameterType == DataTypes.dtFloat, valueRestrictions,
                                                   requestParameter.DisplayMode, DiagDeviceExtension2Constants.ConvertRangeInfoToValidityType(requestParameter.RangeInfo.ValueRangeInformation), this.diagnosticsSettings, requestParameter.ErrorText);
        }

        private T ConvertInternalRequestParameter<T>(IDSRequestParameter internalRequestParameter, DiagDeviceExtension2Constants.DiagComTypes type)
            where T : ARequestParameter 
         {
            ARequestParameter retVal;
            ECUDiagnosticsParameterType parameterType = DiagDeviceExtension2Constants.GetParameterType(internalRequestParameter.ParameterType);
            
            AECUDiagnostics2Object valueRestrictions = SimpleValueRestrictionsFactory.CreateValueRestriction(internalRequestParameter, parameterType);
            
            // Only services carry byte position, bit position and length. Jobs, control primitives
            // and protocol parameter sets use the plain request parameter.
            if (type == DiagDeviceExtension2Constants.DiagComTypes.Service)
            {
                retVal = this.ConvertInternalServiceRequestParameter(internalRequestParameter, parameterType, valueRestrictions, this.diagnosticsSettings);
            }
            else 
            {
                retVal = this.ConvertInternalDiagComRequestParameter(internalRequestParameter, parameterType, valueRestrictions);
            }
            // This cast succeeds only when T matches the branch taken above.
            return (T)retVal;
         }

        private PmECUDiagnostics2ServiceRequestParameter ConvertInternalServiceRequestParameter(IDSRequestParameter requestParameter, ECUDiagnosticsParameterType diagnosticsParameterType, AECUDiagnostics2Object valueRestrictions, PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings)
        {
            return new PmECUDiagnostics2ServiceRequestParameter(requestParameter.ShortName, requestParameter.LongName, requestParameter.Description, requestParameter.ShortNamePath, requestParameter.Semantic,
                                                                diagnosticsParameterType, requestParameter.ParameterType, requestParameter.Unit, requestParameter.Value, requestParameter.DefaultValue, requestParameter.ReadOnly > 0,
                                                                valueRestrictions, requestParameter.BytePosition, requestParameter.BitPosition, requestParameter.ParameterType == DataTypes.dtFloat, requestParameter.Length,
                                                                requestParameter.DisplayMode, DiagDeviceExtension2Constants.ConvertRangeInfoToValidityType(requestParameter.RangeInfo.ValueRangeInformation), diagnosticsSettings, requestParameter.ErrorText);

        }

        /// <summary>
        /// Creates the service response request parameters.
        /// </summary>
        /// <param name="requestParameters">The request parameters.</param>
        /// <returns></returns>
        private PmECUDiagnostics2ServiceResponseRequestParameters CreateServiceResponseRequestParameters(IDSRequestParameters requestParameters)
        {
            PmECUDiagnostics2ServiceResponseRequestParameters serviceResponseRequestParameters = new PmECUDiagnostics2ServiceResponseRequestParameters();
            List<PmECUDiagnostics2ServiceResponseRequestParameter> serviceResponseRequestParametersList = new List<PmECUDiagnostics2ServiceResponseRequestParameter>();
            foreach (IDSRequestParameter requestParameter in requestParameters)
            {
                // Parameters are always converted as service parameters, whatever kind of request
                // produced them.
                PmECUDiagnostics2ServiceResponseRequestParameter serviceResponseRequestParameter = new PmECUDiagnostics2ServiceResponseRequestParameter(this.ConvertInternalRequestParameter<PmECUDiagnostics2ServiceRequestParameter>(requestParameter, DiagDeviceExtension2Constants.DiagComTypes.Service));
                serviceResponseRequestParametersList.Add(serviceResponseRequestParameter);
            }
            serviceResponseRequestParameters.UpdateValues(serviceResponseRequestParametersList, true, null);
            return serviceResponseRequestParameters;
        }

        /// <summary>
        /// Gets the diagnostic item.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="itemName">The name of the item.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        /// <exception cref="T:System.ArgumentOutOfRangeException"></exception>
        private IDSDiagnosticItem GetDiagnosticItem(string logicalLinkName, string itemName, DiagDeviceExtension2Constants.DiagComTypes type)
        {
            switch (type)
            {
                case DiagDeviceExtension2Constants.DiagComTypes.Service:
                    return this.GetDiagnosticItemService(logicalLinkName, itemName);

                case DiagDeviceExtension2Constants.DiagComTypes.Job:
                    return this.GetDiagnosticsItemJob(logicalLinkName, itemName);

                case DiagDeviceExtension2Constants.DiagComTypes.ControlPrimitive:
                    return this.GetDiagnosticsItemControlPrimitive(logicalLinkName, itemName);

                case DiagDeviceExtension2Constants.DiagComTypes.ProtocolParameterSet:
                    // The protocol parameter set is looked up by logical link only, and itemName
                    // is ignored.
                    return this.GetDiagnosticItemProtocolParmeterSet(logicalLinkName);

                default:
                    // Any DiagComTypes value not listed above ends here.
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Gets the diagnostic item service.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns>
        /// The diagnostic item for the requested service
        /// </returns>
        private IDSDiagnosticItem GetDiagnosticItemService(string logicalLinkName, string serviceName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            
            foreach (IDSDiagnosticItem item in logicalLink.DiagnosticsServices)
            {
                if (item.ShortName.Equals(serviceName))
                {
                    return item;
                }
            }

            // The hex service is checked only after the regular services, so a regular service
            // with the same short name is returned instead. Null is returned when neither matches,
            // and both comparisons are ordinal and case-sensitive.
            if (logicalLink.HexService.ShortName.Equals(serviceName))
            {
                return logicalLink.HexService;
            }

            return null;
        }

        /// <summary>
        /// Gets the diagnostics item control primitive.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="controlPrimitiveName">Name of the control primitive.</param>
        /// <returns>The diagnostic item for the requested control primitive</returns>
        private IDSDiagnosticItem GetDiagnosticsItemControlPrimitive(string logicalLinkName, string controlPrimitiveName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            
            foreach (IDSDiagnosticItem item in logicalLink.ControlPrimitives)
            {
                if (item.ShortName.Equals(controlPrimitiveName))
                {
                    return item;
                }
            }
            // Null is returned when no control primitive has this short name.
            return null;
        }

        /// <summary>
        /// Gets the diagnostics item job.
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <returns>The diagnostic item for the requested diagnostic job</returns>
        private IDSDiagnosticItem GetDiagnosticsItemJob(string logicalLinkName, string jobName)
        {
            IDSLogicalLink logicalLink = this.DeviceAdapter.GetInternalLLInterface(logicalLinkName);
            
            foreach (IDSDiagnosticItem item in logicalLink.DiagnosticJobs)
            {
                if (item.ShortName.Equals(jobName))
                {
                    return item;
                }
            }

            // Null is returned when no job has this short name.
            return null;
        }

        /// <summary>
        /// Gets the request parameters for response.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <returns></returns>
        private PmECUDiagnostics2ServiceResponseRequestParameters GetRequestParametersForResponse(PmECUDiagnostics2Service service)
        {
            List<PmECUDiagnostics2ServiceResponseRequestParameter> requestParametersForResponse = new List<PmECUDiagnostics2ServiceResponseRequestParameter>();
            foreach (object param in service.RequestParameters)
            {
                // Each request parameter of a service must be a
                // PmECUDiagnostics2ServiceRequestParameter, or this cast throws
                // InvalidCastException.
                PmECUDiagnostics2ServiceResponseRequestParameter parameter = new PmECUDiagnostics2ServiceResponseRequestParameter((PmECUDiagnostics2ServiceRequestParameter)param);
                requestParametersForResponse.Add(parameter);
            }
            PmECUDiagnostics2ServiceResponseRequestParameters requestParamsResponse = new PmECUDiagnostics2ServiceResponseRequestParameters();
            requestParamsResponse.UpdateValues(requestParametersForResponse, true, null);
            return requestParamsResponse;
        }

        /// <summary>
        /// Gets the request parameters for response.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <returns>
        /// Child object of PmECUDiagnostics2ResponseRequestParameters that contains all given request parameters.
        /// </returns>
        private PmECUDiagnostics2ResponseRequestParameters GetRequestParametersForResponse(PmECUDiagnostics2Job job)
        {
            List<PmECUDiagnostics2ResponseRequestParameter> requestParametersForResponse = new List<PmECUDiagnostics2ResponseRequestParameter>();
            foreach (object param in job.InputParameters)
            {
                // Each input parameter must be a PmECUDiagnostics2RequestParameter, or this cast
                // throws InvalidCastException.
                PmECUDiagnostics2ResponseRequestParameter parameter = new PmECUDiagnostics2ResponseRequestParameter((PmECUDiagnostics2RequestParameter)param);
                requestParametersForResponse.Add(parameter);
            }
            PmECUDiagnostics2ResponseRequestParameters requestParamsResponse = new PmECUDiagnostics2ResponseRequestParameters();
            requestParamsResponse.UpdateValues(requestParametersForResponse, true, null);
            return requestParamsResponse;
        }

        /// <summary>
        /// Gets the request parameters for response.
        /// </summary>
        /// <param name="primitive">The primitive.</param>
        /// <returns>
        /// Child object of PmECUDiagnostics2ResponseRequestParameters that contains all given request parameters.
        /// </returns>
        private PmECUDiagnostics2ResponseRequestParameters GetRequestParametersForResponse(PmECUDiagnostics2ControlPrimitive primitive)
        {
            List<PmECUDiagnostics2ResponseRequestParameter> requestParametersForResponse = new List<PmECUDiagnostics2ResponseRequestParameter>();
            foreach (object param in primitive.RequestParameters)
            {
                PmECUDiagnostics2ResponseRequestParameter parameter = new PmECUDiagnostics2ResponseRequestParameter((PmECUDiagnostics2RequestParameter)param);
                requestParametersForResponse.Add(parameter);
            }
            PmECUDiagnostics2ResponseRequestParameters requestParamsResponse = new PmECUDiagnostics2ResponseRequestParameters();
            requestParamsResponse.UpdateValues(requestParametersForResponse, true, null);
            return requestParamsResponse;
        }

        /// <summary>
        /// Waits the until execution finished.
        /// </summary>
        /// <param name="executeAccessor">The execute accessor.</param>
        /// <param name="waitingFlagProvider">The waiting flag provider.</param>
        private void WaitUntilExecutionFinished(IDSDiagnosticExecuteAccessor executeAccessor, IWaitingFlagProvider waitingFlagProvider)
        {
            TimeoutHelper timeoutHelper = new TimeoutHelper(waitingFlagProvider);
            try
            {
                // Only an exception from the wait leads to cancellation. A normal return leaves
                // the execution accessor untouched.
                timeoutHelper.WaitUntilTimemout();
            }
            catch (Exception ex)
            {
                // Unexpected exception occurred while waiting for the timout.
                torneTec.ExceptionLogger.UnexpectedExceptionLogFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                // Cancel runs before rethrowing, and "throw;" keeps the original exception and
                // stack trace for the caller.
                executeAccessor.Cancel();
                throw;
            }
        }
    }
}
