/*
 * Represents one protocol parameter set of an active logical link and keeps two lazily built
 * collections: the request parameters that can be edited and sent to the device, and the active
 * values that are read back from the device configuration. Each COM-facing explicit interface
 * member first moves to the STA thread when needed, then runs its public counterpart inside an
 * AutomationFlag scope. Loading or changing parameters sends the whole request list through
 * DiagComsAccess.RequestParametersChanged and stores the returned values. Active values are then
 * rebuilt from the current comparam data. The logical link must be assigned before any loading,
 * updating or executing, because each of these reads its short name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Defines protocol parameter sets
  /// </summary>
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2ProtocolParameterSet))]
  [Guid("C82AF75E-F813-4C65-90A3-C14D641EC515")]
  public class PmECUDiagnostics2ProtocolParameterSet : AECUDiagnostics2Object, IPmECUDiagnostics2ProtocolParameterSet, IParameterChangedListener, IResponseListener
  {
    #region Private Members

    /// <summary>
    /// Values actually in effect, built by UpdateActiveValues from clones of the request parameters
    /// overridden with comparam active values; null until first loaded.
    /// </summary>
    private PmECUDiagnostics2ResponseParameters activeValues;

    private PmECUDiagnostics2ActiveLogicalLink logicalLink;

    /// <summary>
    /// Editable request parameters, created with this object as their change listener so that edits
    /// come back through OnParameterChanged; null until first loaded.
    /// </summary>
    private PmECUDiagnostics2RequestParameters protocolParameters;

    /// <summary>
    /// Set by UpdateParameters during a batch so that a single value change does not start its own
    /// device round trip in OnParameterChanged.
    /// </summary>
    private bool severalParametersChanging;

    private string shortName;

    /// <summary>
    /// Moves calls to the explicit interface members onto the STA thread when they arrive from
    /// another thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion Private Members

    #region Constructor

    /// <summary>
    /// Creates a new instance of the <see cref="PmECUDiagnostics2ProtocolParameterSet"/> class.
    /// </summary>
    /// <param name="shortName">Short name of the protocol parameter set.</param>
    /// <param name="diagComsAccess"> Provides access to diagnostic communication.</param>
    /// <param name="deviceConfigurationAccess"> Provides access to the device configuration of the access device.</param>
    public PmECUDiagnostics2ProtocolParameterSet(string shortName, IDiagComsAccess diagComsAccess, IDeviceConfigurationAccess deviceConfigurationAccess)
    {
      // Both collections stay null here and are built on first access through
      // LoadProtocolParameters, which already needs the logical link to be set.
      protocolParameters = null;
      activeValues = null;

      this.shortName = shortName;
      DiagComsAccess = diagComsAccess;
      DeviceConfigurationAccess = deviceConfigurationAccess;

      severalParametersChanging = false;
    }

    #endregion Constructor

    #region Automation Members

    IPmECUDiagnostics2ResponseParameters IPmECUDiagnostics2ProtocolParameterSet.ActiveValues
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // Binds a delegate to this explicit implementation by its metadata name, so the
          // marshalled call re-enters this same getter on the STA thread, where InvokeRequired is
          // false and the local path runs.
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters> callWrapper = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSet.get_ActiveValues");
          return m_STAInvoker.Call<IPmECUDiagnostics2ResponseParameters>(callWrapper);
        }

        using (new AutomationFlag(true))
        {
          return ActiveValues;
        }
      }
    }

    IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2ProtocolParameterSet.LogicalLink
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink> callWrapper = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSet.get_LogicalLink");
          return m_STAInvoker.Call<IPmECUDiagnostics2ActiveLogicalLink>(callWrapper);
        }

        using (new AutomationFlag(true))
        {
          return LogicalLink;
        }
      }
    }

    IPmECUDiagnostics2RequestParameters IPmECUDiagnostics2ProtocolParameterSet.ProtocolParameters
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameters> callWrapper = (STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameters>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameters>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSet.get_ProtocolParameters");
          return m_STAInvoker.Call<IPmECUDiagnostics2RequestParameters>(callWrapper);
        }

        using (new AutomationFlag(true))
        {
          return ProtocolParameters;
        }
      }
    }

    IPmECUDiagnostics2ProtocolParameterSetResponse IPmECUDiagnostics2ProtocolParameterSet.Update()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // Same marshal-then-delegate pattern as the getters above, applied to executing the set.
        STAInvoker.STACallWrapper<IPmECUDiagnostics2ProtocolParameterSetResponse> callWrapper = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ProtocolParameterSetResponse>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ProtocolParameterSetResponse>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ProtocolParameterSet.Update");
        return m_STAInvoker.Call<IPmECUDiagnostics2ProtocolParameterSetResponse>(callWrapper);
      }

      using (new AutomationFlag(true))
      {
        return Update();
      }
    }

    #endregion Automation Members

    #region IPmECUDiagnostics2ProtocolParameterSet Members

    /// <summary>
    /// Provides access to the collection of active protocol parameters.
    /// </summary>
    public PmECUDiagnostics2ResponseParameters ActiveValues
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // A null collection triggers a full load, which also fills the request parameters and
          // makes one device round trip.
          if (activeValues == null)
          {
            LoadProtocolParameters();
          }
          return activeValues;
        }
      }
    }

    /// <summary>
    /// Provides access to the logical link used by this protocol.
    /// </summary>
    public PmECUDiagnostics2ActiveLogicalLink LogicalLink
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          return logicalLink;
        }
      }

      set
      {
        // Assigning the link does not reload anything; the new link is used the next time
        // parameters are loaded, changed or executed.
        logicalLink = value;
      }
    }

    /// <summary>
    /// Provides access to the request parameters of the protocol parameter set.
    /// </summary>
    public PmECUDiagnostics2RequestParameters ProtocolParameters
    {
      get
      {
        IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          // Same lazy load as ActiveValues; LoadProtocolParameters creates whichever of the two
          // collections is missing.
          if (protocolParameters == null)
          {
            LoadProtocolParameters();
          }
          return protocolParameters;
        }
      }
    }

    /// <summary>
    /// Short name of the protocol parameter set.
    /// </summary>
    public string ShortName
    {
      get
      {
        return shortName;
      }
    }

    /// <summary>
    /// Gets or sets the validity state.
    /// </summary>
    public override bool Valid
    {
      get { return base.Valid; }

      set
      {
        // Validity is passed on only to collections that already exist; collections not yet
        // created are left untouched.
        base.Valid = value;

        if (protocolParameters != null)
        {
          protocolParameters.Valid = value;
        }

        if (activeValues != null)
        {
          activeValues.Valid = value;
        }
      }
    }

    #endregion IPmECUDiagnostics2ProtocolParameterSet Members

    #region IParameterChangedListener Members

    /// <summary>
    /// Provides access to the device configuration of the access device, used by ProtocolParameterSet.
    /// </summary>
    private IDeviceConfigurationAccess DeviceConfigurationAccess
    {
      get;
      set;
    }

    /// <summary>
    /// Provides access to diagnostic communication, used by logical links, protocol parameter sets and communication parameters.
    /// </summary>
    private IDiagComsAccess DiagComsAccess
    {
      get;
      set;
    }

    /// <summary>
    /// Adds the <paramref name="responseParameters"/> to the protocol parameter set; external call from nonAPI part.
    /// </summary>
    /// <param name="responseParameters">Added response parameters</param>
    /// <param name="responseState">Response state</param>
    /// <param name="time">Current time</param>
    /// <param name="pdu">Logical PDU</param>
    public void AddResponse(IDSDiagnosticParameter[] responseParameters, ResponseStateFlag responseState, DateTime time, string pdu)
    {
      // Parameters that fail conversion are logged and left out, so the list holds only the ones
      // that converted.
      List<PmECUDiagnostics2ResponseParameter> localList = new List<PmECUDiagnostics2ResponseParameter>();

      if (responseParameters != null)
      {
        foreach (IDSDiagnosticParameter diagnosticParameter in responseParameters)
        {
          try
          {
            PmECUDiagnostics2ResponseParameter newResponseParameter = SimpleResponseParameterFactory.CreateResponseParameter(diagnosticParameter);
            localList.Add(newResponseParameter);
          }
          catch (Exception ex)
          {
            IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER message = new(diagnosticParameter.ShortNamePath, ex.Message);
            ((COMDeviceAdapterDiagComsHelper)DiagComsAccess).DeviceAdapter.MessagesHandlerWrapper.LogMessage(message);
          }
        }
      }

      // Expects ActiveValues to have been loaded before any response arrives, because the
      // converted list is handed straight to its UpdateValues.
      activeValues.UpdateValues(localList, true);
    }

    /// <summary>
    /// Loads the protocol parameters and active values.
    /// </summary>
    public void LoadProtocolParameters()
    {
      // Only missing collections are created, so calling this again queries the device again
      // without replacing collection objects that callers already hold.
      if (protocolParameters == null)
      {
        protocolParameters = new PmECUDiagnostics2RequestParameters(this);
        protocolParameters.SortItems = true;
      }

      if (activeValues == null)
      {
        activeValues = new PmECUDiagnostics2ResponseParameters();
        activeValues.AccessStrategy = new ValidAccess();
        protocolParameters.SortItems = true;
      }

      try
      {
        // An empty path makes OnParameterChanged send every request parameter and skip the
        // expected-value check, so this step only fetches the current values from the device.
        OnParameterChanged(string.Empty);
      }
      catch (COMException)
      {
        // On a COM failure the request collection is reset before the exception is rethrown; the
        // finally block still rebuilds the active values from whatever the collection then holds.
        protocolParameters.ResetCollection();
        throw;
      }
      finally
      {
        UpdateActiveValues();
      }
    }

    /// <summary>
    /// Only the active values are rebuilt here; the request parameters keep their values.
    /// </summary>
    public void OnComparamValuesChanged()
    {
      UpdateActiveValues();
    }

    /// <summary>
    /// Is called when the value of a parameter changed.
    /// </summary>
    /// <param name="parameterPath">Parameter path</param>
    public void OnParameterChanged(string parameterPath)
    {
      // During a batch in UpdateParameters this returns at once; the batch makes one call with an
      // empty path when it ends.
      if (!severalParametersChanging)
      {
        List<ARequestParameter> requestParameters = new List<ARequestParameter>();
        object expectedValue = null;

        foreach (PmECUDiagnostics2RequestParameter protocolParameter in ProtocolParameters)
        {
          requestParameters.Add(protocolParameter);

          // Remembers the value the caller just set so it can be compared with what the device
          // reports back. Example: setting the parameter at path P to 500 stores 500 here; if the
          // device returns 400 for P, CheckValuesMatch throws.
          if (protocolParameter.Path.Equals(parameterPath))
          {
            expectedValue = protocolParameter.Value;
          }
        }

        // The full request list is sent, not only the changed parameter, and the returned list is
        // merged back into the existing collection.
        DiagComsAccess.RequestParametersChanged(logicalLink.ShortName, shortName, parameterPath, DiagDeviceExtension2Constants.DiagComTypes.ProtocolParameterSet, requestParameters, out List<PmECUDiagnostics2RequestParameter> newProtocolParameters);
        protocolParameters.UpdateValues(newProtocolParameters, true);

        // Skipped for the empty path used by loads and batches, because no single value was set.
        if (parameterPath.Length > 0)
        {
          PmECUDiagnostics2RequestParameter protocolParameter = protocolParameters.Item(parameterPath);
          CheckValuesMatch(protocolParameter.Value, expectedValue, protocolParameter.DeviceInternalDataType);
        }
      }
    }

    public void RequestCanceled()
    {
    }

    public void RequestFailed(string errorInformation)
    {
    }

    public void RequestFinished()
    {
    }

    public void NewProgressState(int progress)
    {
    }

    /// <summary>
    /// Updates the internal stored values of protocol parameters.
    /// </summary>
    /// <returns>Response holding the protocol parameter set.</returns>
    public PmECUDiagnostics2ProtocolParameterSetResponse Update()
    {
      IsValid();
      using (new DiagDeviceExtensionInnerCall())
      {
        // Checks the state of the logical link before any request is sent.
        logicalLink.CheckInExecutableState();
        return ExecuteProtocolParameterSet();
      }
    }

    public void UpdateParameters(string[] parameterNames, object[] parameterValues)
    {
      // An empty name array returns without loading anything or contacting the device.
      if (parameterNames.Length > 0)
      {
        if (protocolParameters == null)
        {
          LoadProtocolParameters();
        }

        severalParametersChanging = true;

        try
        {
          for (int i = 0; i < parameterNames.Length; i++)
          {
            try
            {
              // Values are set one name at a time without a range check; an exception for any
              // single entry is swallowed and the loop goes on with the next entry.
              ProtocolParameters.Item(parameterNames[i]).SetValueWithoutRangeCheck(parameterValues[i]);
            }
            catch (ArgumentException)
            {
            }
            catch (Exception)
            {
            }
          }

          // The flag is cleared before the final call, because OnParameterChanged would otherwise
          // ignore it; this one call sends all the new values to the device together.
          severalParametersChanging = false;

          OnParameterChanged(string.Empty);
        }
        finally
        {
          // Clears the flag even when the final call throws, so that later single changes are not
          // ignored.
          severalParametersChanging = false;
        }
      }
    }

    /// <summary>
    /// Updates the object's values
    /// </summary>
    /// <param name="protocolParameterSet">Target protocol parameter set</param>
    public void UpdateValues(PmECUDiagnostics2ProtocolParameterSet protocolParameterSet)
    {
      // Only the name is copied; collections that are already loaded are refreshed from the
      // device, and unloaded ones stay lazy.
      shortName = protocolParameterSet.ShortName;

      if (protocolParameters != null)
      {
        LoadProtocolParameters();
      }

      if (activeValues != null)
      {
        UpdateActiveValues();
      }
    }

    #endregion IParameterChangedListener Members

    #region Methods

    internal PmECUDiagnostics2ProtocolParameterSetResponse ExecuteProtocolParameterSet()
    {
      if (protocolParameters == null)
      {
        LoadProtocolParameters();
      }

      List<ARequestParameter> requestParameters = new List<ARequestParameter>();

      foreach (PmECUDiagnostics2RequestParameter protocolParameter in protocolParameters)
      {
        requestParameters.Add(protocolParameter);
      }

      // Sends the current values of all request parameters; this object is passed both as the set
      // and as the last argument.
      return DiagComsAccess.ExecuteProtocolParameterSet(logicalLink.ShortName, this, requestParameters, this);
    }

    internal PmECUDiagnostics2ProtocolParameterSetResponse ExecuteProtocolParameterSetWithDefaultValues()
    {
      if (protocolParameters == null)
      {
        LoadProtocolParameters();
      }

      List<ARequestParameter> requestParameters = new List<ARequestParameter>();

      foreach (PmECUDiagnostics2RequestParameter protocolParameter in protocolParameters)
      {
        // Each parameter is cloned with its default value used as both value and default, so the
        // set executes with defaults while the stored values stay unchanged.
        PmECUDiagnostics2RequestParameter defaultValueParameter = new(protocolParameter.ShortName, protocolParameter.LongName, protocolParameter.Description, protocolParameter.Path, protocolParameter.Semantic, protocolParameter.Type, protocolParameter.DeviceInternalDataType, protocolParameter.Unit, protocolParameter.DefaultValue, protocolParameter.DefaultValue, protocolParameter.IsReadOnly, protocolParameter.IsKEYParameter, protocolParameter.ValueRestrictions as AECUDiagnostics2Object, protocolParameter.RadixInternal, protocolParameter.Validity, protocolParameter.DiagnosticsSettings, protocolParameter.ErrorText);
        requestParameters.Add(defaultValueParameter);
      }

      return DiagComsAccess.ExecuteProtocolParameterSet(logicalLink.ShortName, this, requestParameters, this);
    }

    /// <summary>
    /// Checks whether the current value of a parameter matches the expected value.
    /// </summary>
    /// <param name="currentValue">Current value</param>
    /// <param name="expectedValue">Expected value</param>
    /// <param name="dataType">Internal data type of the parameter</param>
    /// <exception cref="COMException"></exception>
    protected void CheckValuesMatch(object currentValue, object expectedValue, DataTypes dataType)
    {
      if (dataType == DataTypes.FLOAT && currentValue != null && expectedValue != null)
      {
        // For FLOAT parameters a double is narrowed to float, because a boxed float never equals a
        // boxed double. Example: an expected value of 0.1 as a double and a device value of 0.1f
        // both become 0.1f and compare equal.
        currentValue = currentValue is double ? (float)(double)currentValue : currentValue;
        expectedValue = expectedValue is double ? (float)(double)expectedValue : expectedValue;
      }

      // We compare the values differently for int[]. The comparison of the default object Equals() method does not work here.
      if (currentValue is int[] && expectedValue is int[])
      {
        // Arrays match only when they have the same length and equal elements at every index;
        // otherwise the value counts as not set.
        int[] currentIntArray = currentValue as int[];
        int[] expectedIntArray = expectedValue as int[];
        if (currentIntArray.Length != expectedIntArray.Length)
        {
          throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
        }

        for (int i = 0; i < currentIntArray.Length; i++)
        {
          if (currentIntArray[i] != expectedIntArray[i])
          {
            throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
          }
        }

        return;
      }

      // Every other type uses Equals on the device value, so the boxed types on both sides must
      // match as well as their contents.
      if (!currentValue.Equals(expectedValue))
      {
        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
      }
    }

    private void UpdateActiveValues()
    {
      // Does nothing until the active values exist, so ActiveValues stays unloaded until something
      // reads it.
      if (activeValues != null)
      {
        List<PmECUDiagnostics2ResponseParameter> activeValueResponseParameterList = [];

        // The comparam data is fetched once per rebuild for the current logical link and then
        // looked up by each parameter's short name.
        IComparamDatas iComparamDatas = DeviceConfigurationAccess.GetActiveComparamValues(LogicalLink.ShortName);

        foreach (PmECUDiagnostics2RequestParameter protocolParameter in protocolParameters)
        {
          // clone with update of comparam value
          PmECUDiagnostics2RequestParameter activeValueRequestParameterClone = new(protocolParameter.ShortName, protocolParameter.LongName, protocolParameter.Description, protocolParameter.Path, protocolParameter.Semantic, protocolParameter.Type, protocolParameter.DeviceInternalDataType, protocolParameter.Unit, protocolParameter.Value, protocolParameter.DefaultValue, protocolParameter.IsReadOnly, protocolParameter.IsKEYParameter, protocolParameter.ValueRestrictions as AECUDiagnostics2Object, protocolParameter.RadixInternal, protocolParameter.Validity, protocolParameter.DiagnosticsSettings, protocolParameter.ErrorText);

          // The clone starts from the requested value, and a comparam active value overrides it
          // when present, so parameters without comparam data show their requested value.
          IComparamData iComparamData = iComparamDatas.Contains(protocolParameter.ShortName) ? iComparamDatas[protocolParameter.ShortName] : null;

          if (iComparamData != null && iComparamData.ActiveValue != null)
          {
            activeValueRequestParameterClone.SetValueWithoutRangeCheck(iComparamData.ActiveValue);
          }

          try
          {
            PmECUDiagnostics2ResponseParameter activeValueResponseParameter = SimpleResponseParameterFactory.CreateResponseParameter(activeValueRequestParameterClone);
            // Each response parameter gets a ValidAccess strategy, the same strategy the active
            // values collection receives when it is created.
            activeValueResponseParameter.AccessStrategy = new ValidAccess();

            activeValueResponseParameterList.Add(activeValueResponseParameter);
          }
          catch (Exception ex)
          {
            // A parameter that fails conversion is logged under its short name and left out of the
            // rebuilt active values.
            IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER message = new(activeValueRequestParameterClone.ShortName, ex.Message);
            ((COMDeviceAdapterDiagComsHelper)DiagComsAccess).DeviceAdapter.MessagesHandlerWrapper.LogMessage(message);
          }
        }

        activeValues.UpdateValues(activeValueResponseParameterList, true);
      }
    }
    #endregion Methods
  }
}
