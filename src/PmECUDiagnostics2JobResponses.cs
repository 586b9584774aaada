using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  ///   Container object for multiple responses of an ECU diagnostics job
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2JobResponses))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("D72D6C7A-3D9A-4F5F-8B1C-30C116CB83CE")]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class PmECUDiagnostics2JobResponses : AResponseCollection<PmECUDiagnostics2JobResponse>,
      IPmECUDiagnostics2JobResponses
  {
    #region Data members

    /// <summary>
    /// Each collection has its own invoker. Every interface member below goes through it before
    /// touching the collection.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion Data members

    #region ctor

    public PmECUDiagnostics2JobResponses(String diagComName, DateTime executionTimeStamp, String logicalLinkName, PmECUDiagnostics2ResponseRequestParameters responseRequestParameters, IDiagComsAccess diagComsAccess)
      : base(diagComName, executionTimeStamp, logicalLinkName, diagComsAccess)
    {
      // Stored once here and passed to every response that AddResponseToCollection creates, so all
      // of them share this one object.
      ResponseRequestParameters = responseRequestParameters;
    }

    #endregion ctor

    #region Properties

    private PmECUDiagnostics2ResponseRequestParameters ResponseRequestParameters { get; set; }

    public String JobName
    {
      // The job name is the base ServiceName, not a separate value.
      get { return ServiceName; }
    }

    #endregion Properties

    #region IPmECUDiagnostics2JobResponses Members

    int IPmECUDiagnostics2JobResponses.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponses)this).Count;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return Count;
      }
    }

    DateTime IPmECUDiagnostics2JobResponses.ExecutionTimeStamp
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<DateTime> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponses)this).ExecutionTimeStamp;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return ExecutionTimeStamp;
      }
    }

    String IPmECUDiagnostics2JobResponses.JobName
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<String> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponses)this).JobName;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return JobName;
      }
    }

    String IPmECUDiagnostics2JobResponses.LogicalLinkName
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<String> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponses)this).LogicalLinkName;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return LogicalLinkName;
      }
    }

    ECUDiagnosticsRequestStatus IPmECUDiagnostics2JobResponses.RequestState
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2JobResponses)this).RequestState;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return RequestState;
      }
    }


    bool IPmECUDiagnostics2JobResponses.Contains(Object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The wrapper binds the explicit interface method itself. Calling through the invoker
        // re-enters this member with the same argument, and the flagged branch does the lookup.
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<Boolean, Object>(((IPmECUDiagnostics2JobResponses)this).Contains), Item);
      };
      using (new AutomationFlag())
        return Contains(Item);
    }


    IEnumerator IPmECUDiagnostics2JobResponses.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IEnumerator>(((IPmECUDiagnostics2JobResponses)this).GetEnumerator));
      };
      using (new AutomationFlag())
        return GetEnumerator();
    }


    IPmECUDiagnostics2JobResponse IPmECUDiagnostics2JobResponses.Item(Object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmECUDiagnostics2JobResponse, Object>(((IPmECUDiagnostics2JobResponses)this).Item), Item);
      };
      using (new AutomationFlag())
        return this.Item(Item);
    }


    #endregion IPmECUDiagnostics2JobResponses Members

    #region Other
    /// <summary>
    /// Builds exactly one job response per call. A null parameter array still adds a response, with
    /// an empty parameter set.
    /// </summary>
    public override void AddResponseToCollection(IDSDiagnosticParameter[] ppiDiagParameters, ResponseStateFlag resstflResponseState, DateTime daTime, String bstrPDU)
    {
      List<PmECUDiagnostics2ResponseParameter> parameterList = new List<PmECUDiagnostics2ResponseParameter>();

      if (ppiDiagParameters != null)
      {
        foreach (IDSDiagnosticParameter diagnosticParameter in ppiDiagParameters)
        {
          // A parameter whose creation throws is logged and skipped, so one bad parameter does not
          // drop the rest of the response.
          try
          {
            PmECUDiagnostics2ResponseParameter parameter = SimpleResponseParameterFactory.CreateResponseParameter(diagnosticParameter);
            parameterList.Add(parameter);
          }
          catch (Exception e)
          {
            // Logging casts DiagComsAccess to COMDeviceAdapterDiagComsHelper. Whenever a parameter
            // fails, it must be that type, or the cast throws out of this catch.
            IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER logMessage = new IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER(diagnosticParameter.ShortNamePath, e.Message);
            ((COMDeviceAdapterDiagComsHelper)DiagComsAccess).DeviceAdapter.MessagesHandlerWrapper.LogMessage(logMessage);
          }
        }
      }

      // SortItems is set before the values are filled in.
      var parameters = new PmECUDiagnostics2ResponseParameters() { SortItems = true };
      parameters.UpdateValues(parameterList, true);

      // The timestamp is taken when the response is added. Error information is always null for
      // responses built here.
      PmECUDiagnostics2JobResponse newJobResponse = new PmECUDiagnostics2JobResponse(DateTime.Now,
                                                                                     DiagDeviceExtension2Constants.ConvertResponseFlagToResponseType(resstflResponseState),
                                                                                     null,
                                                                                     ResponseRequestParameters,
                                                                                     parameters);
      // Adds directly to the item store, bypassing any update hooks.
      uniqueIdentifiableObjects.Add(newJobResponse);
    }

    /// <summary>
    /// An existing response is never overwritten on update; the target keeps its own values.
    /// </summary>
    protected override void UpdateCollectionItem(PmECUDiagnostics2JobResponse source, PmECUDiagnostics2JobResponse target)
    {
    }

    #endregion Other
  }
}
