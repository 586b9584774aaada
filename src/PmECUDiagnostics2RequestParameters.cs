/*
 * Holds the request parameters of one protocol parameter set and reports value changes to the
 * listener passed in at construction. Each COM-facing explicit interface member checks whether the
 * call came from outside the STA thread. If it did, the member re-invokes itself there through a
 * delegate bound by metadata name; if not, it runs the base collection member inside an
 * AutomationFlag scope. UpdateCollectionItem supplies the update of a single item that the base
 * collection uses, delegating to the parameter's own UpdateValues.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Parameters for requests.
  /// </summary>
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2RequestParameters))]
  [Guid("07B7CAC8-DA11-4A4F-A837-A2E2A735FD2A")]
  public class PmECUDiagnostics2RequestParameters : ARequestParametersCollection<PmECUDiagnostics2RequestParameter>, IPmECUDiagnostics2RequestParameters
  {
    #region Private Members

    /// <summary>
    /// Moves calls to the explicit interface members onto the STA thread when they arrive from
    /// another thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion Private Members

    #region Constructor

    /// <summary>
    /// Creates a new instance of the PmECUDiagnostics2RequestParameters class.
    /// </summary>
    /// <param name="parameterChangedListener">Listener on parameter changes.</param>
    public PmECUDiagnostics2RequestParameters(IParameterChangedListener parameterChangedListener) : base(parameterChangedListener) { }

    #endregion Constructor

    #region Automation Members

    int IPmECUDiagnostics2RequestParameters.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // A delegate to this explicit getter, bound by its metadata name, lets the marshalled
          // call rerun it on the STA thread, where InvokeRequired is false and the local path
          // runs.
          STAInvoker.STACallWrapper<int> callWrapper = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters.get_Count");
          return m_STAInvoker.Call<int>(callWrapper);
        }

        using (new AutomationFlag(true))
        {
          return Count;
        }
      }
    }

    bool IPmECUDiagnostics2RequestParameters.Contains(object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> callWrapper = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters.Contains");
        // The argument is forwarded unchanged to the re-invoked member on the STA thread.
        return m_STAInvoker.Call<bool, object>(callWrapper, Item);
      }

      using (new AutomationFlag(true))
      {
        return Contains(Item);
      }
    }

    IEnumerator IPmECUDiagnostics2RequestParameters.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IEnumerator> callWrapper = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters.GetEnumerator");
        return m_STAInvoker.Call<IEnumerator>(callWrapper);
      }

      using (new AutomationFlag(true))
      {
        return GetEnumerator();
      }
    }

    IPmECUDiagnostics2RequestParameter IPmECUDiagnostics2RequestParameters.Item(object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameter, object> callWrapper = (STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameter, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2RequestParameter, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters.Item");
        return m_STAInvoker.Call<IPmECUDiagnostics2RequestParameter, object>(callWrapper, Item);
      }

      using (new AutomationFlag(true))
      {
        // The parameter named Item hides the method name, so this. is needed to call the
        // collection's Item method rather than the argument.
        return this.Item(Item);
      }
    }

    void IPmECUDiagnostics2RequestParameters.ResetToDefault()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapperVoid callWrapper = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2RequestParameters.ResetToDefault");
        m_STAInvoker.Call(callWrapper);
        // Returns right after the marshalled call so that ResetToDefault does not run a second
        // time on the calling thread.
        return;
      }

      using (new AutomationFlag(true))
      {
        ResetToDefault();
      }
    }

    #endregion Automation Members

    #region Methods

    /// <inheritdoc/>
    protected override void UpdateCollectionItem(PmECUDiagnostics2RequestParameter source, PmECUDiagnostics2RequestParameter target)
    {
      // Copies the incoming parameter's data into the existing instance, so objects that callers
      // already hold see the new values.
      target.UpdateValues(source);
    }

    #endregion Methods
  }
}
