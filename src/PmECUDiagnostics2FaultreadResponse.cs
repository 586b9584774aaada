/*
 * Wraps one service response together with its read DTCs into a faultread response that is exposed
 * to COM automation. The constructor copies the timestamp, response type and error information
 * from the wrapped response into the base class. If the wrapped response is null, it uses the
 * current time, the error response type and null error information instead. The public properties
 * read, and for the request values write, straight through to the wrapped response. Each explicit
 * interface getter first checks the invoker: it either routes the read through the invoker or
 * reads the matching public member inside an automation-flag scope.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Implements a response of a faultread service invocation.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultreadResponse))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4E8B51D7-6D85-4834-BB98-4A9FCD744D83")]
    public class PmECUDiagnostics2FaultreadResponse : AResponse, IPmECUDiagnostics2FaultreadResponse
    {
        #region private members

        /// <summary>
        /// Each instance has its own invoker. Every explicit interface getter below consults its
        /// InvokeRequired and, when it is true, routes the read through it instead of reading the
        /// member directly.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Kept exactly as passed in, null included; both the public and the interface DTCs getters
        /// hand this same object back.
        /// </summary>
        private readonly PmECUDiagnostics2DTCs dtcs;
        /// <summary>
        /// May be null. The getters tolerate this with the null-conditional operator, but the
        /// RequestPDU and RequestParameters setters dereference it directly, so they require a
        /// non-null response.
        /// </summary>
        private readonly PmECUDiagnostics2ServiceResponse response;

        #endregion

        #region internal interface

        /// <summary>
        /// Initializes a new instance of <see cref="PmECUDiagnostics2FaultreadResponse"/>.
        /// </summary>
        /// <param name="dtcs">
        /// The read DTCs.
        /// </param>
        /// <param name="response">
        /// The service response the faultread response is derived from.
        /// </param>
        public PmECUDiagnostics2FaultreadResponse(PmECUDiagnostics2DTCs dtcs,
            PmECUDiagnostics2ServiceResponse response) :
          base(response != null ? response.ResponseTimeStamp : DateTime.Now,
          response != null ? response.ResponseType : ECUDiagnosticsResponseType.ECUDiagnosticsResponseTypeError,
          response?.ErrorInformation)
        {
            this.dtcs = dtcs;
            this.response = response;
        }


        #endregion

        #region properties

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadResponse.DTCs"/>
        public PmECUDiagnostics2DTCs DTCs
        {
            get { return dtcs; }
        }

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadResponse.RequestPDU"/>
        public int[] RequestPDU
        {
            // Returns null when the instance was built without a wrapped response.
            get { return response?.RequestPDU; }
            // Assigns onto the wrapped response object itself rather than onto a field of this
            // class, so later reads through either object see the new value.
            set { response.RequestPDU = value; }
        }

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadResponse.RequestParameters"/>
        public PmECUDiagnostics2ServiceResponseRequestParameters RequestParameters
        {
            get { return response?.RequestParameters; }
            // As with RequestPDU, the value is stored on the wrapped response, which must not be
            // null here.
            set { response.RequestParameters = value; }
        }

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadResponse.ResponsePDU"/>
        public int[] ResponsePDU
        {
            // Read-only because the response PDU is fixed by the received data; it returns null
            // without a wrapped response.
            get { return response?.ResponsePDU; }
        }

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadResponse.ResponseParameters"/>
        public PmECUDiagnostics2ServiceResponseParameters ResponseParameters
        {
            get { return response?.ResponseParameters; }
        }

        #endregion

        #region IResponse

        /// <inheritdoc cref="AResponse.UniqueIdentifier"/>
        override public String UniqueIdentifier
        {
            get
            {
                // Forwards the wrapped response's identifier, so this wrapper and its response
                // share one identity; without a response it is null.
                return response?.UniqueIdentifier;
            }
        }

        #endregion

        #region IPmECUDiagnostics2FaultreadResponse

        /// <summary>
        /// Exposes the concrete DTC collection through its interface type for automation clients.
        /// </summary>
        IPmECUDiagnostics2DTCs IPmECUDiagnostics2FaultreadResponse.DTCs
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Binds a delegate to this very explicit getter by its full metadata name, so
                    // the invoker calls back into the same property. Renaming the interface or its
                    // namespace makes the bind fail at runtime with an ArgumentException rather
                    // than at compile time.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DTCs> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2DTCs>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2DTCs>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_DTCs");
                    return m_STAInvoker.Call(sTACall);
                }
                // The flag object lives only for the duration of the read and is disposed when the
                // using block exits, including when the read throws.
                using (new AutomationFlag(true))
                {
                    return DTCs;
                }
            }
        }

        /// <summary>
        /// Reads the error information stored in the base class by the constructor, not the wrapped
        /// response's current value.
        /// </summary>
        IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2FaultreadResponse.ErrorInformation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_ErrorInformation");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return ErrorInformation;
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern as DTCs, returning the request PDU or null.
        /// </summary>
        int[] IPmECUDiagnostics2FaultreadResponse.RequestPDU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int[]> sTACall = (STAInvoker.STACallWrapper<int[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int[]>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_RequestPDU");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return RequestPDU;
                }
            }
        }

        /// <summary>
        /// Returns the request parameters through their interface type, null without a wrapped
        /// response.
        /// </summary>
        IPmECUDiagnostics2ServiceResponseRequestParameters IPmECUDiagnostics2FaultreadResponse.RequestParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_RequestParameters");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return RequestParameters;
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern, returning the response PDU array as held by the wrapped response.
        /// </summary>
        int[] IPmECUDiagnostics2FaultreadResponse.ResponsePDU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int[]> sTACall = (STAInvoker.STACallWrapper<int[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int[]>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_ResponsePDU");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return ResponsePDU;
                }
            }
        }

        /// <summary>
        /// Returns the response parameters through their interface type, null without a wrapped
        /// response.
        /// </summary>
        IPmECUDiagnostics2ServiceResponseParameters IPmECUDiagnostics2FaultreadResponse.ResponseParameters
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_ResponseParameters");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return ResponseParameters;
                }
            }
        }

        /// <summary>
        /// Comes from the base class. When the instance was built without a response, this is the
        /// DateTime.Now captured at construction, not the time of this read.
        /// </summary>
        DateTime IPmECUDiagnostics2FaultreadResponse.ResponseTimeStamp
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<DateTime> sTACall = (STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DateTime>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_ResponseTimeStamp");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    // Resolves to the base-class value set in the constructor, so it does not
                    // follow later changes to the wrapped response.
                    return ResponseTimeStamp;
                }
            }
        }

        /// <summary>
        /// Also taken from the base class. For a null wrapped response it is
        /// ECUDiagnosticsResponseTypeError even though no service reply existed.
        /// </summary>
        ECUDiagnosticsResponseType IPmECUDiagnostics2FaultreadResponse.ResponseType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsResponseType> sTACall = (STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsResponseType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponse.get_ResponseType");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return ResponseType;
                }
            }
        }

        #endregion
    }
}
