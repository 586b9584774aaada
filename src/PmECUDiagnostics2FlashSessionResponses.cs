/*
 * Collects the responses of one flash session run and relays them as events.
 * AddResponseToCollection converts raw diagnostic parameters into a sorted parameter collection
 * and stores a new response. ErrorDuringExecution stores an error response with no parameters.
 * NewProgressState, RequestCanceled and RequestFinished forward progress and termination through
 * DiagComsAccess, tagged with the owning flash session. A volatile state moves to UeExecute on
 * ResetFlags and back to UeIdle when the request is cancelled or finishes, and COM callers use
 * explicit members that pass through m_STAInvoker when required.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
 [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
 [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2FlashSessionResponses))]
 [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
 [System.Runtime.InteropServices.Guid("40608CA1-3603-4A29-98DC-44EA8559F165")]
 [System.Runtime.InteropServices.ComVisible(true)]
 public class PmECUDiagnostics2FlashSessionResponses : AResponseCollection<PmECUDiagnostics2FlashSessionResponse>, IPmECUDiagnostics2FlashSessionResponses
 {
  #region Implementation details

  /// <summary>
  /// Volatile so that a value written by one thread is seen when State is read from another. It
  /// holds the enum's zero value until ResetFlags runs.
  /// </summary>
  private volatile ECUDiagnosticsPrimitiveState state;

  /// <summary>
  /// The owning session; it is passed with every fired event and supplies FlashSessionName.
  /// </summary>
  private readonly PmECUDiagnostics2FlashSession flashSession;

  private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

  /// <summary>
  /// Each explicit member below re-enters itself through m_STAInvoker when InvokeRequired is true.
  /// Otherwise it forwards to the matching public member inside an AutomationFlag(true) scope.
  /// </summary>
  int IPmECUDiagnostics2FlashSessionResponses.Count
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<int> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<int> (
                    () => ((IPmECUDiagnostics2FlashSessionResponses)this).Count );
     return m_STAInvoker.Call<int>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.Count;
    }
   }
  }

  DateTime IPmECUDiagnostics2FlashSessionResponses.ExecutionTimeStamp
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<System.DateTime> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<System.DateTime> (
                    () => ((IPmECUDiagnostics2FlashSessionResponses)this).ExecutionTimeStamp );
     return m_STAInvoker.Call<System.DateTime>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.ExecutionTimeStamp;
    }
   }
  }

  string IPmECUDiagnostics2FlashSessionResponses.FlashSessionName
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashSessionResponses)this).FlashSessionName );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.FlashSessionName;
    }
   }
  }

  string IPmECUDiagnostics2FlashSessionResponses.LogicalLinkName
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<string> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string> (
                    () => ((IPmECUDiagnostics2FlashSessionResponses)this).LogicalLinkName );
     return m_STAInvoker.Call<string>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.LogicalLinkName;
    }
   }
  }

  ECUDiagnosticsRequestStatus IPmECUDiagnostics2FlashSessionResponses.RequestState
  {
   get
   {
    if (m_STAInvoker.InvokeRequired)
    {
     torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ECUDiagnosticsRequestStatus> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.ECUDiagnosticsRequestStatus> (
                    () => ((IPmECUDiagnostics2FlashSessionResponses)this).RequestState );
     return m_STAInvoker.Call<torneTec.PlatformManagement.Automation.ECUDiagnosticsRequestStatus>(_stfInvoker);
    }
    using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
    {
      return this.RequestState;
    }
   }
  }

  bool IPmECUDiagnostics2FlashSessionResponses.Contains( object Item )
  {
   if (m_STAInvoker.InvokeRequired)
   {
    // Members that take an argument pass the method group as the wrapper and hand the argument to
    // Call, so the re-entered call receives the same Item or Index.
    torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object> (
                   ((IPmECUDiagnostics2FlashSessionResponses)this).Contains );
    return m_STAInvoker.Call<bool, object>(_stfInvoker, Item);
   }
   using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
   {
     // Binds to the public Contains rather than this explicit member, so it does not recurse.
     return this.Contains( Item );
   }
  }

  IEnumerator IPmECUDiagnostics2FlashSessionResponses.GetEnumerator()
  {
   if (m_STAInvoker.InvokeRequired)
   {
    torneTec.Common.Automation.STAInvoker.STACallWrapper<System.Collections.IEnumerator> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<System.Collections.IEnumerator> (
                   ((IPmECUDiagnostics2FlashSessionResponses)this).GetEnumerator );
    return m_STAInvoker.Call<System.Collections.IEnumerator>(_stfInvoker);
   }
   using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
   {
     return this.GetEnumerator();
   }
  }

  IPmECUDiagnostics2FlashSessionResponse IPmECUDiagnostics2FlashSessionResponses.Item( object Index )
  {
   if (m_STAInvoker.InvokeRequired)
   {
    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashSessionResponse, object> _stfInvoker = new torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashSessionResponse, object> (
                   ((IPmECUDiagnostics2FlashSessionResponses)this).Item );
    return m_STAInvoker.Call<IPmECUDiagnostics2FlashSessionResponse, object>(_stfInvoker, Index);
   }
   using ( torneTec.Common.Automation.AutomationFlag a = new torneTec.Common.Automation.AutomationFlag (true) )
   {
     return this.Item( Index );
   }
  }
  #endregion

  #region Construction

  /// <summary>
  /// Name, timestamp, link name and diagComsAccess go to the base; the request parameters are kept
  /// to attach to every response created here.
  /// </summary>
  public PmECUDiagnostics2FlashSessionResponses(
    string diagComName,
    DateTime executionTimeStamp,
    string logicalLinkName,
    PmECUDiagnostics2FlashSession flashSession,
    PmECUDiagnostics2ResponseRequestParameters responseRequestParameters,
    IDiagComsAccess diagComsAccess ) : base( diagComName, executionTimeStamp, logicalLinkName,
    diagComsAccess )
  {
   this.ResponseRequestParameters = responseRequestParameters;
   this.flashSession = flashSession;
  }
  #endregion

  #region IPmECUDiagnostics2FlashSessionResponses Members

  public string FlashSessionName
  {
   get
   {
    // Read on every access; a null flashSession throws NullReferenceException here.
    return flashSession.ShortName;
   }
  }


  public ECUDiagnosticsPrimitiveState State
  {
   get
   {
    return this.state;
   }
  }

  #endregion

  #region Dependency management

  /// <summary>
  /// Set once in the constructor and shared by every response this collection creates.
  /// </summary>
  private PmECUDiagnostics2ResponseRequestParameters ResponseRequestParameters { get; set; }

  /// <summary>
  /// Builds one response per callback and converts each raw parameter on its own. A parameter whose
  /// conversion throws is logged and left out, and the response keeps the rest. Example: of three
  /// parameters, if the second throws, the response has two parameters and one message is logged. A
  /// null array gives a response with an empty parameter collection.
  /// </summary>
  public override void AddResponseToCollection( IDSDiagnosticParameter[] ppiDiagParameters, 
                                                ResponseStateFlag resstflResponseState, 
                                                DateTime daTime, string bstrPDU )
  {
   List<PmECUDiagnostics2ResponseParameter> responseParameters = new List<PmECUDiagnostics2ResponseParameter>();
   if ( ppiDiagParameters != null )
   {
    foreach ( IDSDiagnosticParameter iDiagnosticParameter in ppiDiagParameters )
    {
     try
     {
      // Create an adapted parameter 
      PmECUDiagnostics2ResponseParameter adaptedDiagnosticsParameter =
       SimpleResponseParameterFactory.CreateResponseParameter( iDiagnosticParameter );
      responseParameters.Add( adaptedDiagnosticsParameter );
     }
     catch ( Exception e )
     {
      // The message names the parameter's short-name path and the exception text. Logging casts
      // DiagComsAccess to COMDeviceAdapterDiagComsHelper to reach its device adapter's message
      // handler.
      IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER error =
       new IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER( iDiagnosticParameter.ShortNamePath, e.Message );
      ( (COMDeviceAdapterDiagComsHelper)this.DiagComsAccess ).DeviceAdapter.MessagesHandlerWrapper.LogMessage ( error );
     }
    }
   }
   // The object initializer sets SortItems before UpdateValues fills the collection.
   PmECUDiagnostics2ResponseParameters adaptedResponseParameters = new PmECUDiagnostics2ResponseParameters { SortItems = true };
   adaptedResponseParameters.UpdateValues( responseParameters, true, null );

   // Create an adapted diagnostics response object 
   PmECUDiagnostics2FlashSessionResponse adaptedResponse =
    new PmECUDiagnostics2FlashSessionResponse( DateTime.Now,
                                        DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType( resstflResponseState ),
                                        null, ResponseRequestParameters,
                                        adaptedResponseParameters );
   // Add the new response to the collection
   this.uniqueIdentifiableObjects.Add ( adaptedResponse ); 

   // The event fires only after the response is in the collection, so a handler that reads the
   // collection already finds it.
   this.DiagComsAccess.FireFlashSessionResponseReceived( this.flashSession, adaptedResponse );
  }

  /// <summary>
  /// Reports a failure as a response of type UActiveDiagnosticError, carrying errorText in its
  /// error information and an empty, sorted parameter collection. Clients therefore get errors
  /// through the same stored-response and event path as normal responses.
  /// </summary>
  public override void ErrorDuringExecution( string errorText )
  {
   List<PmECUDiagnostics2ResponseParameter> responseParameters = new List<PmECUDiagnostics2ResponseParameter>();
   PmECUDiagnostics2ResponseParameters adaptedResponseParameters = new PmECUDiagnostics2ResponseParameters { SortItems = true };
   adaptedResponseParameters.UpdateValues( responseParameters, true, null );

   PmECUDiagnostics2ErrorInformation errorInformation = new PmECUDiagnostics2ErrorInformation( errorText );

   // Create an adapted diagnostics response object 
   PmECUDiagnostics2FlashSessionResponse adaptedResponse =
    new PmECUDiagnostics2FlashSessionResponse( DateTime.Now,
                                        ECUDiagnosticsResponseType.UActiveDiagnosticError,
                                        errorInformation,
                                        ResponseRequestParameters,
                                        adaptedResponseParameters );
   // Add the new response to the collection
   this.uniqueIdentifiableObjects.Add ( adaptedResponse );

   this.DiagComsAccess.FireFlashSessionResponseReceived( this.flashSession, adaptedResponse );
  }

  public override void NewProgressState( int lProgress )
  {
   // Listeners receive the progress value before the base class processes it.
   this.DiagComsAccess.FireFlashSessionProgressInfoReceived( this.flashSession, lProgress );
   base.NewProgressState( lProgress );
  }

  /// <summary>
  /// Cancellation always sets state to UeIdle before the base handling and before the termination
  /// event, so listeners of FireFlashSessionTerminated already see UeIdle.
  /// </summary>
  public override void RequestCanceled()
  {
   this.state = ECUDiagnosticsPrimitiveState.UeIdle;
   base.RequestCanceled();
   this.DiagComsAccess.FireFlashSessionTerminated( this.flashSession );
  }

  /// <summary>
  /// Finishing changes state from UeExecute to UeIdle but leaves any other value as it is. As on
  /// cancel, the termination event fires after the base handling.
  /// </summary>
  public override void RequestFinished()
  {
   // Only change flag if flag value was set to "execute"
   if (this.state == ECUDiagnosticsPrimitiveState.UeExecute)
   {
    this.state = ECUDiagnosticsPrimitiveState.UeIdle;
   }
   base.RequestFinished();
   this.DiagComsAccess.FireFlashSessionTerminated( this.flashSession );
  }

  public override void ResetFlags()
  {
   // Marks the start of execution; RequestFinished resets state to UeIdle only if it still holds
   // this value.
   this.state = ECUDiagnosticsPrimitiveState.UeExecute;
   base.ResetFlags();
  }

  protected override void UpdateCollectionItem( PmECUDiagnostics2FlashSessionResponse source, PmECUDiagnostics2FlashSessionResponse target )
  {
  }
  #endregion
 }
}
