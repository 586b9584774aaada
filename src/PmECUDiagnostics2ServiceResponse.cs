/*
 * Holds the result of one diagnostic service call: the request and response PDUs as int arrays,
 * the request and response parameters, and the timestamp, response type and error information
 * handed to the AResponse base. The constructor fills everything at once. Afterwards the two
 * request members stay settable, while the response PDU and response parameters sit in readonly
 * fields. COM clients read the data through the explicit IPmECUDiagnostics2ServiceResponse
 * getters. Each getter either routes the read through m_STAInvoker or reads the matching public
 * member inside an AutomationFlag scope.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

using STAWrapper = torneTec.Common.Automation.STAInvoker;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  using Common = torneTec.Common;

  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponse))]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [Guid("17ED94BF-9959-4DDD-95AC-0BE7FAD7B733")]
  public class PmECUDiagnostics2ServiceResponse : AResponse, IPmECUDiagnostics2ServiceResponse
  {
    /// <summary>
    /// One invoker per instance; every explicit interface getter below asks it InvokeRequired
    /// before touching any data.
    /// </summary>
    private STAWrapper   m_STAInvoker = new STAWrapper();

    /// <summary>
    /// Constructor 
    /// </summary>
    public PmECUDiagnostics2ServiceResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation,
      int[] requestPDU, int[] responsePDU, PmECUDiagnostics2ServiceResponseParameters responseParameters, PmECUDiagnostics2ServiceResponseRequestParameters requestParameters) : 
      base(responseTimeStamp, responseType, errorInformation)
    {
      // The arrays are stored by reference with no null or length check, so later changes a caller
      // makes to requestPDU or responsePDU show through RequestPDU and ResponsePDU.
      this.RequestPDU       = requestPDU;
      // responsePDU and responseParameters are readonly, so this constructor is the only place
      // they can be set; RequestPDU and RequestParameters can still be replaced through their
      // public setters.
      this.responsePDU      = responsePDU;
      this.responseParameters = responseParameters;
      this.RequestParameters  = requestParameters;
    }
    #region IPmECUDiagnostic2ServiceResponse Members
    IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2ServiceResponse.ErrorInformation
    {
      get
      {
        // When InvokeRequired is true, the lambda wraps this same explicit getter and Call runs
        // it, so InvokeRequired is checked again wherever Call executes the delegate; the else
        // branch does the actual read.
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<IPmECUDiagnostics2ErrorInformation> del = new STAWrapper.STACallWrapper<IPmECUDiagnostics2ErrorInformation>(() => ((IPmECUDiagnostics2ServiceResponse)this).ErrorInformation);
          return m_STAInvoker.Call(del);
        }
        else
        {
          // this.ErrorInformation binds to the class member inherited from AResponse, not to this
          // explicit interface getter, so the read does not recurse; the flag is disposed as the
          // using block exits after the value is taken.
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            return this.ErrorInformation;
          }
        }
      }
    }

    int[] IPmECUDiagnostics2ServiceResponse.RequestPDU
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<int[]> del = new STAWrapper.STACallWrapper<int[]>(() => ((IPmECUDiagnostics2ServiceResponse)this).RequestPDU);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            // Returns the same array instance held by the auto-property, not a copy.
            return this.RequestPDU;
          }
        }
      }
    }

    IPmECUDiagnostics2ServiceResponseRequestParameters IPmECUDiagnostics2ServiceResponse.RequestParameters
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters> del = new STAWrapper.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters>(() => ((IPmECUDiagnostics2ServiceResponse)this).RequestParameters);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            // The concrete request parameters object is returned as its interface; null passes
            // through unchanged if none was supplied.
            return this.RequestParameters;
          }
        }
      }
    }

    int[] IPmECUDiagnostics2ServiceResponse.ResponsePDU
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<int[]> del = new STAWrapper.STACallWrapper<int[]>(() => ((IPmECUDiagnostics2ServiceResponse)this).ResponsePDU);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            // Same pattern as RequestPDU, but the public getter reads the readonly responsePDU
            // field.
            return this.ResponsePDU;
          }
        }
      }
    }

    IPmECUDiagnostics2ServiceResponseParameters IPmECUDiagnostics2ServiceResponse.ResponseParameters
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters> del = new STAWrapper.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters>(() => ((IPmECUDiagnostics2ServiceResponse)this).ResponseParameters);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            return this.ResponseParameters;
          }
        }
      }
    }

    DateTime IPmECUDiagnostics2ServiceResponse.ResponseTimeStamp
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<DateTime> del = new STAWrapper.STACallWrapper<DateTime>(() => ((IPmECUDiagnostics2ServiceResponse)this).ResponseTimeStamp);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            // ResponseTimeStamp and ResponseType come from AResponse, which received
            // responseTimeStamp and responseType in the constructor.
            return this.ResponseTimeStamp;
          }
        }
      }
    }

    ECUDiagnosticsResponseType IPmECUDiagnostics2ServiceResponse.ResponseType
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<ECUDiagnosticsResponseType> del = new STAWrapper.STACallWrapper<ECUDiagnosticsResponseType>(() => ((IPmECUDiagnostics2ServiceResponse)this).ResponseType);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            return this.ResponseType;
          }
        }
      }
    }

    #endregion

    public int[] RequestPDU { get; set; }

    public PmECUDiagnostics2ServiceResponseRequestParameters RequestParameters { get; set; }

    /// <summary>
    /// Read-only view of the PDU given at construction; unlike RequestPDU it has no setter.
    /// </summary>
    public int[] ResponsePDU
    {
      get { return this.responsePDU; }
    }
    public PmECUDiagnostics2ServiceResponseParameters ResponseParameters
    {
      get { return this.responseParameters; }
    }

    private readonly int[]                              responsePDU;
    private readonly PmECUDiagnostics2ServiceResponseParameters responseParameters;
  }
}
