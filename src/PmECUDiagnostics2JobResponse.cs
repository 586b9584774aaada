/*
 * Wraps the outcome of one diagnostic job: a timestamp, a response type and error information
 * handed to the base class, plus request and response parameter objects kept here. The public
 * properties return the stored parameter objects directly. The explicit interface getters first
 * ask the instance's STAInvoker whether the call must be moved to another thread. If so, the
 * getter wraps a call to itself in a delegate and runs it through the invoker. Otherwise it reads
 * the value inside an AutomationFlag scope.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  ///  Container object for request and response parameters
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2JobResponse))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("7C963951-309E-44D2-A31A-D8C1CCA59DBE")]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class PmECUDiagnostics2JobResponse : AResponse, IPmECUDiagnostics2JobResponse
  {
    #region Data members

    /// <summary>
    /// Assigned once in the constructor and never replaced, so every reader sees the same object; a
    /// null passed in is stored without a check.
    /// </summary>
    private readonly PmECUDiagnostics2ResponseRequestParameters requestParameters;
    private readonly PmECUDiagnostics2ResponseParameters responseParameters;

    /// <summary>
    /// Each response owns its own invoker, and all five interface getters consult it before reading
    /// anything.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion Data members

    #region ctor

    /// <summary>
    /// Time stamp, type and error information are passed unchanged to the base class, which exposes
    /// them through the ErrorInformation, ResponseTimeStamp and ResponseType members read below.
    /// </summary>
    public PmECUDiagnostics2JobResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation, PmECUDiagnostics2ResponseRequestParameters requestParameters, PmECUDiagnostics2ResponseParameters responseParameters) :
      base(responseTimeStamp, responseType, errorInformation)
    {
      this.requestParameters = requestParameters;
      this.responseParameters = responseParameters;
    }

    #endregion ctor
    #region Properties

    /// <summary>
    ///   Gets the request parameters.
    /// </summary>
    /// <value>
    ///   The request parameters.
    /// </value>
    public PmECUDiagnostics2ResponseRequestParameters InputParameters
    {
      get { return requestParameters; }
    }

    /// <summary>
    ///   Gets the response parameters.
    /// </summary>
    /// <value>
    ///   The response parameters.
    /// </value>
    public PmECUDiagnostics2ResponseParameters OutputParameters
    {
      get { return responseParameters; }
    }

    #endregion Properties

    #region IPmECUDiagnostics2JobResponse members

    IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2JobResponse.ErrorInformation
    {
      get
      {
        // When the invoker reports a thread switch is needed, the value is not read here; the
        // delegate below calls this same getter again through the invoker.
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation> invokeDele = delegate
          {
            // The interface cast is required because an explicit implementation cannot be reached
            // by its bare name; without it the name would bind to the inherited member and skip
            // the thread check.
            return ((IPmECUDiagnostics2JobResponse)this).ErrorInformation;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        // The using block disposes the flag as soon as the value is returned, even if the read
        // throws.
        using (new AutomationFlag())
          return ErrorInformation;
      }
    }

    /// <summary>
    /// Same thread-switch and flag pattern as ErrorInformation, returning the stored request
    /// parameters.
    /// </summary>
    IPmECUDiagnostics2ResponseRequestParameters IPmECUDiagnostics2JobResponse.InputParameters
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseRequestParameters> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponse)this).InputParameters;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return InputParameters;
      }
    }

    /// <summary>
    /// Same pattern, returning the stored response parameters.
    /// </summary>
    IPmECUDiagnostics2ResponseParameters IPmECUDiagnostics2JobResponse.OutputParameters
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponse)this).OutputParameters;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return OutputParameters;
      }
    }

    /// <summary>
    /// Same pattern for the time stamp given to the constructor.
    /// </summary>
    DateTime IPmECUDiagnostics2JobResponse.ResponseTimeStamp
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<DateTime> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponse)this).ResponseTimeStamp;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return ResponseTimeStamp;
      }
    }

    /// <summary>
    /// Same pattern for the response type given to the constructor.
    /// </summary>
    ECUDiagnosticsResponseType IPmECUDiagnostics2JobResponse.ResponseType
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<ECUDiagnosticsResponseType> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponse)this).ResponseType;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return ResponseType;
      }
    }

    #endregion IPmECUDiagnostics2JobResponse members
  }
}
