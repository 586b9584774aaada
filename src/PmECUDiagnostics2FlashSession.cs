/*
 * Exposes a diagnostic flash session to COM clients and reads its data blocks, options and flash
 * job lazily from the runtime behind IDiagComsAccess. Each explicit interface member first checks
 * whether the call must move to the STA thread and re-invokes itself through the invoker if so;
 * otherwise it sets an AutomationFlag and hands off to the matching public member. Public members
 * call IsValid and run inside a DiagDeviceExtensionInnerCall scope, loading and caching the
 * runtime objects in fields on first access. ExecuteAsync stores the response collection, and the
 * state of that collection then drives State, Responses and Cancel. A logical link has to be
 * assigned before loading or executing, because those paths read its short name or pass it to the
 * runtime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using System.ComponentModel;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;


namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Class representing the PmECUDiagnostics2FlashSession object model
  /// </summary>
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2FlashSession))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("2ADC949B-3694-4FF6-AA9D-1329A40EE124")]
  public class PmECUDiagnostics2FlashSession : ANamedObject, IPmECUDiagnostics2FlashSession
  {
    //Attributes
    private STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Cached data blocks, null until LoadFlashDataBlocks succeeds; a failed load sets it back to
    /// null so that the next access tries again.
    /// </summary>
    private PmECUDiagnostics2FlashDataBlocks dataBlocks;
    /// <summary>
    /// Left null by the constructor and set only through the LogicalLink setter or UpdateValues.
    /// </summary>
    private PmECUDiagnostics2ActiveLogicalLink logicalLink;
    /// <summary>
    /// Cached flash options, filled by LoadFlashOptions and cleared again if that load throws.
    /// </summary>
    private PmECUDiagnostics2FlashOptions options;
    /// <summary>
    /// Null until ExecuteAsync has run; its State is reported by this session and controls whether
    /// Responses and Cancel do anything.
    /// </summary>
    private PmECUDiagnostics2FlashSessionResponses responseCollection;
    /// <summary>
    /// Loaded on demand by LoadFlashJob; the Valid setter passes its value on to this job once the
    /// job is loaded.
    /// </summary>
    private PmECUDiagnostics2Job flashJob;

    /// <summary> Messages handler </summary>
    [SuppressMessage("Microsoft.Usage", "CA1805:DoNotInitializeUnnecessarily", Justification = "It is a performance optimization.")]
    private readonly IMessageHandlerWrapper messageHandler = null;
    #region IPmECUDiagnostics2FlashSession Members

    IPmECUDiagnostics2FlashDataBlocks IPmECUDiagnostics2FlashSession.DataBlocks
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      get
      {
        // Off the STA thread, the getter calls itself again through the invoker, where
        // InvokeRequired is false, so the public property always runs on that thread; every
        // interface member below follows the same pattern.
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IPmECUDiagnostics2FlashDataBlocks> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).DataBlocks;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          // The AutomationFlag scope covers only the delegated call, marking it as coming in
          // through the automation interface.
          using (new AutomationFlag(true))
          return DataBlocks;
        }
      }
    }

    string IPmECUDiagnostics2FlashSession.Description
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).Description;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return Description;
        }
      }
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    IPmECUDiagnostics2RequestParameters IPmECUDiagnostics2FlashSession.InputParameters
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IPmECUDiagnostics2RequestParameters> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).InputParameters;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return InputParameters;
        }
      }
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2FlashSession.LogicalLink
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).LogicalLink;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return LogicalLink;
        }
      }
    }

    string IPmECUDiagnostics2FlashSession.LongName
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).LongName;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return LongName;
        }
      }
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    IPmECUDiagnostics2FlashOptions IPmECUDiagnostics2FlashSession.Options
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IPmECUDiagnostics2FlashOptions> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).Options;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return Options;
        }
      }
    }

    IPmECUDiagnostics2FlashSessionResponses IPmECUDiagnostics2FlashSession.Responses
    {
      [return: MarshalAs(UnmanagedType.Interface)]
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<IPmECUDiagnostics2FlashSessionResponses> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).Responses;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return Responses;
        }
      }
    }

    string IPmECUDiagnostics2FlashSession.ShortName
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).ShortName;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return ShortName;
        }
      }
    }

    ECUDiagnosticsPrimitiveState IPmECUDiagnostics2FlashSession.State
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<ECUDiagnosticsPrimitiveState> callWrapper = () => ((IPmECUDiagnostics2FlashSession)this).State;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return State;
        }
      }
    }

    void IPmECUDiagnostics2FlashSession.Cancel()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The method group points back to this same explicit member, so the invoker re-enters it
        // on the STA thread.
        STACallWrapperVoid callWrapper = ((IPmECUDiagnostics2FlashSession)this).Cancel;
        m_STAInvoker.Call(callWrapper);
      }
      else
      {
        using (new AutomationFlag(true))
        Cancel();
      }
    }

    void IPmECUDiagnostics2FlashSession.ExecuteAsync()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STACallWrapperVoid callWrapper = ((IPmECUDiagnostics2FlashSession)this).ExecuteAsync;
        m_STAInvoker.Call(callWrapper);
      }
      else
      {
        using (new AutomationFlag(true))
        ExecuteAsync();
      }
    }

    #endregion IPmECUDiagnostics2FlashSession Members

    /// <summary>
    /// class constructor
    /// </summary>
    public PmECUDiagnostics2FlashSession(string shortName, string longName, string description,
      IDiagComsAccess diagComsAccess, IMessageHandlerWrapper messageHandler) :
      base(shortName, longName, description)
    {
      // No runtime data is fetched here; links, blocks, options and the job all stay empty until
      // they are first used.
      logicalLink = null;
      flashJob = null;
      DiagComsAccess = diagComsAccess;
      this.messageHandler = messageHandler;
    }

    #region Properties

    /// <summary>
    /// Gets the IPmECUDiagnostics2FlashDataBlocks
    /// </summary>
    public PmECUDiagnostics2FlashDataBlocks DataBlocks
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // Data blocks are loaded on first access; if loading throws, the exception reaches the
          // caller and the field stays null.
          if (dataBlocks == null)
            LoadFlashDataBlocks();

          return dataBlocks;
        }
      }
    }

    /// <summary>
    /// Gets the IPmECUDiagnostics2RequestParameters
    /// </summary>
    public PmECUDiagnostics2RequestParameters InputParameters
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // The runtime can return no job, so this getter yields null parameters instead of
          // throwing.
          if (flashJob == null)
            LoadFlashJob();

          return flashJob != null ? flashJob.InputParameters : null;
        }
      }
    }

    /// <summary>
    /// Gets the PmECUDiagnostics2ActiveLogicalLink
    /// </summary>
    public PmECUDiagnostics2ActiveLogicalLink LogicalLink
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        return logicalLink;
      }
      // Unlike the getter, the setter skips IsValid and the inner-call scope, so a link can be
      // assigned at any time.
      set
      {
        logicalLink = value;
      }
    }

    /// <summary>
    /// Gets the IPmECUDiagnostics2FlashOptions
    /// </summary>
    public PmECUDiagnostics2FlashOptions Options
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          if (options == null)
            LoadFlashOptions();

          return options;
        }
      }
    }

    /// <summary>
    /// Gets the ECUDiagnosticsPrimitiveState
    /// </summary>
    public ECUDiagnosticsPrimitiveState State
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // Before any ExecuteAsync, there is no response collection and the session reports Idle.
          if (responseCollection != null)
            return responseCollection.State;
          else
            return ECUDiagnosticsPrimitiveState.ECUDiagnosticsPrimitiveState_Idle;
        }
      }
    }

    /// <summary>
    /// Gets the IPmECUDiagnostics2FlashSessionResponses
    /// </summary>
    public PmECUDiagnostics2FlashSessionResponses Responses
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // Responses can be read only when a run has been started and its collection is back in
          // Idle; before the first run, or while the state is not Idle, this throws
          // InvalidOperationException.
          if (responseCollection != null && responseCollection.State == ECUDiagnosticsPrimitiveState.ECUDiagnosticsPrimitiveState_Idle)
            return responseCollection;
          else
            throw new InvalidOperationException(DiagDeviceExtension2Resources.EXCEPTION_FLASH_SESSION_ACCESS_RESPONSES);
        }
      }
    }

    /// <summary>
    /// Returns the unique id under which the object needs to be registered
    /// </summary>
    [Browsable(false)]
    public override string UniqueIdentifier
    {
      get
      {
        // Registration uses the short name alone, so two sessions that share a short name get the
        // same key.
        return this.shortName;
      }
    }

    /// <summary>
    /// Determines whether the object is valid, i.e. the referenced runtime object still exists
    /// </summary>
    public override bool Valid
    {
      get
      {
        return base.Valid;
      }

      set
      {
        // Invalidation reaches the job only if it is already loaded; if the job is loaded later,
        // it is not given this value.
        if (flashJob != null)
          flashJob.Valid = value;

        base.Valid = value;
      }
    }

    /// <summary>
    /// Unlike InputParameters, this internal accessor skips IsValid and the inner-call scope.
    /// </summary>
    internal PmECUDiagnostics2Job FlashJob
    {
      get
      {
        if (flashJob == null)
          LoadFlashJob();

        return flashJob;
      }
    }

    /// <summary>
    /// Gets or sets the underlying io.Net.IDiagComsAccess runtime object
    /// </summary>
    protected IDiagComsAccess DiagComsAccess
    {
      get;
      private set;
    }
    #endregion

    #region Methods
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2",
                        Justification = "Accessor must not be null due to earlier checks , but Code Analysis cannot recognize it.")]
    public void Cancel()
    {
      IsValid();

      using (new DiagDeviceExtensionInnerCall())
      {
        // If ExecuteAsync never ran, Cancel returns without doing anything.
        if (responseCollection != null)
        {
          try
          {
            // The accessor is looked up by link short name and session short name; if it comes
            // back null, nothing is cancelled and no error is raised.
            IDSDiagnosticExecuteAccessor execAccessor = DiagComsAccess.GetExecuteAccessor(LogicalLink.ShortName, ShortName);

            execAccessor?.Cancel();
          }
          catch (COMException ex)
          {
            string message = ex.Message;
            // The job-cancel HRESULT gets the resource text, while other COM errors keep their own
            // message. Either way the message is logged and raised again as a new COMException
            // carrying the logged text, so the original HResult is not passed on.
            if (ex.HResult == (int)HResultDefines.IN2S_ERROR_JOB_CANCEL)
              message = DiagDeviceExtension2Resources.CANCEL_FLASH_JOB;
            IDS_CANCEL_FLASH_SESSION normalMessage = new IDS_CANCEL_FLASH_SESSION(message);

            throw new COMException(messageHandler.LogMessage(normalMessage).Message.GetMessageText());
          }
        }
      }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2",
                        Justification = "Accessor must not be null due to earlier checks , but Code Analysis cannot recognize it.")]
    public void ExecuteAsync()
    {
      IsValid();

      using (new DiagDeviceExtensionInnerCall())
      {
        // The checks come first, so if one fails, no run starts and the previous response
        // collection stays in place.
        CheckExecuteAllowed();

        // The new collection replaces any earlier one, so State and Responses from then on refer
        // to this run.
        responseCollection = DiagComsAccess.ExecuteFlashSessionAsync(LogicalLink, this);
      }
    }

    private void CheckExecuteAllowed()
    {
      // This reads the field directly, so it bypasses the IsValid check of the LogicalLink getter.
      logicalLink.CheckDisconnectedAndPrimitivesIdle();

      if (dataBlocks == null)
        LoadFlashDataBlocks();

      // An empty block set blocks execution; for example, Count 0 leads to the logged message
      // being thrown as InvalidOperationException.
      if (dataBlocks.Count <= 0)
      {
        IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION normailzedMessage = new IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION();

        // This message goes through the device adapter's handler rather than the injected
        // messageHandler, and the cast only succeeds if DiagComsAccess is a
        // COMDeviceAdapterDiagComsHelper.
        throw new InvalidOperationException(((COMDeviceAdapterDiagComsHelper)DiagComsAccess).DeviceAdapter.MessagesHandlerWrapper.LogMessage(normailzedMessage).Text);
      }
    }

    /// <summary>
    /// Updates this object properties with values from another object
    /// </summary>
    public void UpdateValues(PmECUDiagnostics2FlashSession session)
    {
      UpdateValues(session.ShortName, session.LongName, session.Description);

      // If the other session has no link, the current one is kept; reading session.LogicalLink
      // runs IsValid on that other session.
      logicalLink = session.LogicalLink != null ? session.LogicalLink : logicalLink;
    }

    /// <summary>
    /// Lazy loads the list of available flash data blocks from the underlying ECUDiagnostics runtime
    /// </summary>
    protected void LoadFlashDataBlocks()
    {
      if (dataBlocks == null)
      {
        if (dataBlocks == null)
          dataBlocks = new PmECUDiagnostics2FlashDataBlocks(LogicalLink, this);

        // The collection object exists before the fetch, so a failed fetch or update must clear
        // it; otherwise a half-filled collection would stay cached.
        try
        {
          List<PmECUDiagnostics2FlashDataBlock> dataBlockList =
            DiagComsAccess.GetFlashDataBlocksForFlashSession(LogicalLink.ShortName, ShortName);

          dataBlocks.UpdateValues(dataBlockList, true, null);
        }
        catch (Exception)
        {
          dataBlocks = null;
          throw;
        }
      }
    }

    /// <summary>
    /// Lazy loads the list of available flash options for flash session from the underlying ECUDiagnostics runtime
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1",
                        Justification = "Option must not be null due to earlier checks , but Code Analysis cannot recognize it.")]
    protected void LoadFlashOptions()
    {
      // An existing options object is reused and refreshed below; only a null field gets a new
      // instance.
      if (options == null)
        options = new PmECUDiagnostics2FlashOptions(DiagComsAccess);

      try
      {
        PmECUDiagnostics2FlashOptions cachedFlashOptions = DiagComsAccess.GetFlashOptionsForFlashSession(this);

        // This goes through the Options property, which runs IsValid and the inner-call scope
        // again; because options is already non-null, the property does not start another load.
        Options.UpdateValues(cachedFlashOptions);
      }
      catch (Exception)
      {
        options = null;
        throw;
      }
    }

    private void LoadFlashJob()
    {
      // There is no null check here, so each call queries the runtime again; callers test flashJob
      // themselves, and the result may be null.
      flashJob = DiagComsAccess.GetFlashJobForLogicalLink(LogicalLink, this);
    }

    #endregion
  }
}
