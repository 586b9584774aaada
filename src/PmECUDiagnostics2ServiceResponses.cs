using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  #region types
  
  /// <summary>
  /// Collection of service responses for a diagnostics service.
  /// </summary>
  [ComVisible(true)]
  [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponses))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("F12CEA4A-FE4C-477C-9150-7A4675A8A951")]
  public class PmECUDiagnostics2ServiceResponses : torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.AServiceResponseCollection<PmECUDiagnostics2ServiceResponse>, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponses
  {
    /// <summary>
    /// One invoker per collection. Every interface member below routes through it when called from
    /// a thread other than its own.
    /// </summary>
    private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

    #region structors
    /// <summary>
    /// Initializes a new instance of the <see cref="PmECUDiagnostics2ServiceResponses" /> class.
    /// </summary>
    /// <param name="diagComName">Current diagnostic communication connector (DiagCom) name.</param>
    /// <param name="executionTimeStamp">Execution timestamp.</param>
    /// <param name="logicalLinkName">Name of the logical link used.</param>
    /// <param name="requestPDU">Raw request telegram.</param>
    /// <param name="requestParameter">PmECUDiagnostics2ServiceRequestParameters.</param>
    /// <param name="diagComsAccess">Access interface for the IDiagCom's which are contained in this AECUDiagnosticsService2ServiceResponsesObject object.</param>
    public PmECUDiagnostics2ServiceResponses(string diagComName, DateTime executionTimeStamp, string logicalLinkName, int[] requestPDU, PmECUDiagnostics2ServiceResponseRequestParameters requestParameter, COMDeviceAccess.IDiagComsAccess diagComsAccess)
      : base(diagComName, executionTimeStamp, logicalLinkName, requestPDU, diagComsAccess)
    {
      // Assigned after the base constructor has run, so the base constructor still sees
      // RequestParametersInternal as null. The caller's collection is stored by reference, so
      // later changes to it show through here.
      this.RequestParametersInternal = requestParameter;
    }

    #endregion structors

    #region overrriden methods

    /// <summary>
    /// Creates a AECUDiagnosticsService2ServiceResponsesObject instance from its Managed4COM parameters
    /// </summary>
    /// <param name="responseTimeStamp">Timestamp of the service response.</param>
    /// <param name="responseType">Specifies the type of a service Response. Supported values:
    /// <para>
    /// ECUDiagnosticsResponseType_ERROR_MESSAGE,
    /// ECUDiagnosticsResponseType_POSITIVE_RESPONSE,
    /// ECUDiagnosticsResponseType_UNDEFINED.
    /// </para></param>
    /// <param name="errorInformation">An object that contains more information in case of an error.</param>
    /// <param name="requestPDU">RequestPDU Array of integers that specifies raw data of requests (byte by byte).</param>
    /// <param name="responsePDU">Array of integers that specifies raw data of responses (byte by byte).</param>
    /// <param name="responseParameters">An array of parameters of negative responses.</param>
    /// <param name="requestParameters">An array of parameters of positive responses.</param>
    /// <param name="dtcs">Collobarative diagnostic trouble code value.</param>
    /// <returns>PmECUDiagnostics2ServiceResponse object that specifies the detailed information of a diagnostic service response.</returns>
    protected override PmECUDiagnostics2ServiceResponse CreateServiceResponse(DateTime responseTimeStamp, ECUDiagnosticsResponseType responseType, PmECUDiagnostics2ErrorInformation errorInformation, int[] requestPDU, int[] responsePDU, PmECUDiagnostics2ServiceResponseParameters responseParameters, PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, PmECUDiagnostics2DTCs dtcs = null)
    {
      // Builds a new response on each call. The PDU arrays and parameter collections are handed
      // over as references, not copied.
      return new PmECUDiagnostics2ServiceResponse(responseTimeStamp, responseType, errorInformation, requestPDU, responsePDU, responseParameters, requestParameters);
    }

    /// <summary>
    /// Protected method, has to be overriden by the implementing classes. Copies the settable properties of the given item, the item must be the same call as the object
    /// </summary>
    /// <param name="source">The source item with the new values.</param>
    /// <param name="target">The target item to overwrite.</param>
    protected override void UpdateCollectionItem(PmECUDiagnostics2ServiceResponse source, PmECUDiagnostics2ServiceResponse target)
    {
      
    }

    #endregion overrriden methods

    #region access members

    /// <summary>
    ///  Gets the response parameters of the service request.
    /// </summary>
    protected override PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal
    {
      // Auto-property whose only assignment in this class is in the constructor.
      get;
      set;
    }
    

    #endregion access members

    #region IPmECUDiagnostics2ServiceResponses Struktur
    
    /// <summary>
    /// Gets the number of requests.
    /// </summary>
    /// <value>
    /// The number of requests.
    /// </value>
    int IPmECUDiagnostics2ServiceResponses.Count
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          // The lambda goes back through the interface cast, so on the STA thread this getter runs
          // again with InvokeRequired false and takes the direct path. A renamed member breaks
          // this at compile time, unlike a name-based delegate binding.
          STACallWrapper<int> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).Count;
          return m_STAInvoker.Call( getter );
        }
        // The unbraced using covers the return, so the flag is released only after the value has
        // been read.
        using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.Count;
      }
    }

    /// <summary>
    /// Gets the execution timestamp of the diagnostic service.
    /// </summary>
    /// <value>
    /// The execution time stamp of the diagnostic service.
    /// </value>
    DateTime IPmECUDiagnostics2ServiceResponses.ExecutionTimeStamp
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          // DateTime is a value type, so the calling thread receives its own copy of the
          // timestamp.
          STACallWrapper<DateTime> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).ExecutionTimeStamp;
          return m_STAInvoker.Call( getter );
        }
        using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.ExecutionTimeStamp;
      }
    }

    /// <summary>
    /// Gets the name of the logical link used with this service call.
    /// </summary>
    /// <value>
    /// The logical link name.
    /// </value>
    string IPmECUDiagnostics2ServiceResponses.LogicalLinkName
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).LogicalLinkName;
          return m_STAInvoker.Call( getter );
        }
        using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.LogicalLinkName;
      }
    }

    /// <summary>
    /// Gets the execution result of the diagnostic services.
    /// </summary>
    /// <value>
    /// The request state. Supported values:
    /// <para>
    /// ECUDiagnosticsRequestStatus_POSITIVE,
    /// ECUDiagnosticsRequestStatus_NEGATIVE,
    /// ECUDiagnosticsRequestStatus_TIMEOUT.
    /// </para>
    /// </value>
    ECUDiagnosticsRequestStatus IPmECUDiagnostics2ServiceResponses.RequestState
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          STACallWrapper<ECUDiagnosticsRequestStatus> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).RequestState;
          return m_STAInvoker.Call( getter );
        }
        using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.RequestState;
      }
    }
    
    /// <summary>
    /// Gets the name of the service.
    /// </summary>
    /// <value>
    /// The service name.
    /// </value>
    string IPmECUDiagnostics2ServiceResponses.ServiceName
    {
      get
      {
        if( m_STAInvoker.InvokeRequired )
        {
          STACallWrapper<string> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).ServiceName;
          return m_STAInvoker.Call( getter );
        }
        using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
          return this.ServiceName;
      }
    }
    

    /// <summary>
    /// (Method: Contains) Returns true if the collection contains an item equal to the given item.
    /// </summary>
    /// <param name="Item">Object to read. The parameter can be a string value with the name of the ServiceResponse object.</param>
    /// <returns>true if the collection contains an object.</returns>
    bool IPmECUDiagnostics2ServiceResponses.Contains(object Item)
    {
      if( m_STAInvoker.InvokeRequired )
      {
        // The lambda takes the value as its parameter instead of capturing Item, so the argument
        // reaches the STA thread through Call.
        STACallWrapper<bool, object> getter = item => ( (IPmECUDiagnostics2ServiceResponses)this ).Contains( item );
        return m_STAInvoker.Call( getter, Item );
      }
      using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
        return this.Contains( Item );
    }

    /// <summary>
    /// (Method: GetEnumerator) Creates an enumerator for the service responses collection.
    /// </summary>
    /// <returns>The enumerator object for the service responses collection.</returns>
    IEnumerator IPmECUDiagnostics2ServiceResponses.GetEnumerator()
    {
      if( m_STAInvoker.InvokeRequired )
      {
        // Only creating the enumerator is marshalled. Later MoveNext and Current calls run on the
        // caller's thread, after the flag below has already been released.
        STACallWrapper<IEnumerator> getter = () => ( (IPmECUDiagnostics2ServiceResponses)this ).GetEnumerator();
        return m_STAInvoker.Call( getter );
      }
      using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
        return this.GetEnumerator();
    }
    
    /// <summary>
    /// (Method: Item) Retrieves an PmECUDiagnostics2ServiceResponses object from a given index.
    /// </summary>
    /// <param name="Item"> The object to read</param>
    /// <returns> The PmECUDiagnostics2ServiceResponses object.</returns>
    IPmECUDiagnostics2ServiceResponse IPmECUDiagnostics2ServiceResponses.Item(object Item)
    {
      if( m_STAInvoker.InvokeRequired )
      {
        // The lambda parameter carries the index or name. The STA-side call takes the direct
        // branch, where this.Item resolves to the class member even though the parameter is also
        // named Item.
        STACallWrapper<IPmECUDiagnostics2ServiceResponse, object> getter = item => ( (IPmECUDiagnostics2ServiceResponses)this ).Item( item );
        return m_STAInvoker.Call( getter, Item );
      }
      using( new AutomationFlag( true ) )  //< prevent change events, all collection have their own ..
        return this.Item(Item);
    }
    #endregion IPmECUDiagnostics2ServiceResponses Struktur
  }
  #endregion types
}
