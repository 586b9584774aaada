/*
 * Wraps a flash-session response for COM automation. The AResponse base receives the timestamp,
 * response type and error information, and this class keeps the request and response parameter
 * sets in readonly fields set once in the constructor. Each explicit
 * IPmECUDiagnostics2FlashSessionResponse getter follows one pattern. When m_STAInvoker reports
 * InvokeRequired, the getter builds a delegate to itself by name and returns what
 * m_STAInvoker.Call gives back. Otherwise it reads the matching class member inside an
 * AutomationFlag scope.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FlashSessionResponse))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C4DE2E68-3B80-4D58-9FB3-C28A8920841D")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2FlashSessionResponse : AResponse, IPmECUDiagnostics2FlashSessionResponse
    {
        /// <summary>
        /// Each response gets its own invoker when the object is created, and every explicit getter
        /// below checks it before reading anything.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Reads the ErrorInformation member inherited from AResponse, whose constructor receives
        /// the errorInformation argument.
        /// </summary>
        IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2FlashSessionResponse.ErrorInformation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    
                    // The string is the compiled name of this explicit getter (namespace,
                    // interface, get_ prefix), so the delegate points back at this very method;
                    // renaming the interface, its namespace or the property without updating the
                    // string makes CreateDelegate throw ArgumentException when this branch runs.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation> wrapperForSTA = 
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>), 
                            this, 
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessionResponse.get_ErrorInformation"
                        );
                    // Call receives the self-referencing delegate and its result is returned
                    // unchanged; the value itself is only read in the else branch.
                    return m_STAInvoker.Call<IPmECUDiagnostics2ErrorInformation>(wrapperForSTA);
                }
                else
                {
                    // The flag object lives until the using block ends, after the return
                    // expression is evaluated, so the property is read while the flag is active
                    // and the flag is disposed even if the read throws.
                    using (new torneTec.Common.Automation.AutomationFlag(true)) 
                    {                       
                        // The simple name binds to the inherited class member, not to this
                        // explicit implementation, so there is no recursion here.
                        return ErrorInformation;
                    }                
                }
            }
        }
        
        IPmECUDiagnostics2ResponseRequestParameters IPmECUDiagnostics2FlashSessionResponse.InputParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    
                    // Same self-referencing pattern; the name string must match this getter
                    // exactly.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters> wrapperForSTA = 
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters>), 
                            this, 
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessionResponse.get_InputParameters"
                        );
                    return m_STAInvoker.Call<IPmECUDiagnostics2ResponseRequestParameters>(wrapperForSTA);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true)) 
                    {                       
                        // Resolves to the public InputParameters property below, which returns the
                        // requestParameters field exactly as given to the constructor, null if
                        // null was passed.
                        return InputParameters;
                    }                
                }
            }
        }
        
        IPmECUDiagnostics2ResponseParameters IPmECUDiagnostics2FlashSessionResponse.OutputParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters> wrapperForSTA = 
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>), 
                            this, 
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessionResponse.get_OutputParameters"
                        );
                    return m_STAInvoker.Call<IPmECUDiagnostics2ResponseParameters>(wrapperForSTA);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true)) 
                    {                       
                        // Resolves to the public OutputParameters property, returning the stored
                        // responseParameters reference.
                        return OutputParameters;
                    }                
                }
            }
        }
        
        DateTime IPmECUDiagnostics2FlashSessionResponse.ResponseTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<DateTime> wrapperForSTA = 
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<DateTime>), 
                            this, 
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessionResponse.get_ResponseTimeStamp"
                        );
                    // DateTime is a value type, so the caller gets a copy of the timestamp held by
                    // AResponse.
                    return m_STAInvoker.Call<DateTime>(wrapperForSTA);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true)) 
                    {                       
                        return ResponseTimeStamp;
                    }                
                }
            }
        }
        
        ECUDiagnosticsResponseType IPmECUDiagnostics2FlashSessionResponse.ResponseType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsResponseType> wrapperForSTA = 
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>), 
                            this, 
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessionResponse.get_ResponseType"
                        );
                    return m_STAInvoker.Call<ECUDiagnosticsResponseType>(wrapperForSTA);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true)) 
                    {                       
                        // The inherited enum value is returned as is, with no mapping between the
                        // class and COM views.
                        return ResponseType;
                    }                
                }
            }
        }
        
        /// <summary>
        /// Held by reference, not copied, so changes made to the object elsewhere show through
        /// InputParameters and OutputParameters.
        /// </summary>
        private readonly PmECUDiagnostics2ResponseRequestParameters requestParameters;
        private readonly PmECUDiagnostics2ResponseParameters responseParameters;

        /// <summary>
        /// The first three arguments go to AResponse and only the two parameter sets are stored
        /// here; no argument is checked for null.
        /// </summary>
        public PmECUDiagnostics2FlashSessionResponse(
            DateTime responseTimeStamp,
            ECUDiagnosticsResponseType responseType,
            PmECUDiagnostics2ErrorInformation errorInformation,
            PmECUDiagnostics2ResponseRequestParameters requestParameters,
            PmECUDiagnostics2ResponseParameters responseParameters)
            : base(responseTimeStamp, responseType, errorInformation)
        {
            this.requestParameters = requestParameters;
            this.responseParameters = responseParameters;
        }
        public PmECUDiagnostics2ResponseRequestParameters InputParameters
        {
            get { return requestParameters; }
        }
        public PmECUDiagnostics2ResponseParameters OutputParameters
        {
            get { return responseParameters; }
        }
    }
}
