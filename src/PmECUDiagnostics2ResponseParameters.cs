/*
 * Holds response parameters in a collection built on ADuplicatedNamedItemCollection with sorting
 * switched on, and exposes it to COM through IPmECUDiagnostics2ResponseParameters. Each interface
 * member checks the per-instance STAInvoker and either re-enters itself through it or runs the
 * inherited member inside an AutomationFlag scope. The UpdateCollectionItem override copies names,
 * description and value from a source item into an existing target item.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;

using torneTec.Common.Automation;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Implements the IPmECUDiagnostics2ResponseParameters interface
  /// </summary>
  [Guid("9E365B12-FFC2-467A-AB54-322326C2C7A6")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2ResponseParameters))]
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class PmECUDiagnostics2ResponseParameters : ADuplicatedNamedItemCollection<PmECUDiagnostics2ResponseParameter>, IPmECUDiagnostics2ResponseParameters
  {
    int IPmECUDiagnostics2ResponseParameters.Count
    {
      get
      {
        if(true == m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> CallRunner = delegate() { return ((IPmECUDiagnostics2ResponseParameters)this).Count; };
          return m_STAInvoker.Call<int>(CallRunner);
        }
        using(AutomationFlag Flag = new AutomationFlag(true)) return Count;
      }

    }

    /// <summary>
    /// The item key arrives as a plain object and goes through the two-argument STACallWrapper, so
    /// the dispatched delegate receives it as paramItem.
    /// </summary>
    bool IPmECUDiagnostics2ResponseParameters.Contains(object Item)
    {
      if(true == m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<bool, object> CallRunner = delegate(object paramItem) { return ((IPmECUDiagnostics2ResponseParameters)this).Contains(paramItem); };
        return m_STAInvoker.Call<bool, object>(CallRunner, Item);
      }
      using(AutomationFlag Flag = new AutomationFlag(true)) return Contains(Item);

    }

    /// <summary>
    /// Only creating the enumerator is routed through m_STAInvoker here; the returned IEnumerator
    /// is handed back as it is.
    /// </summary>
    IEnumerator IPmECUDiagnostics2ResponseParameters.GetEnumerator()
    {
      if(true == m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IEnumerator> CallRunner = delegate() { return ((IPmECUDiagnostics2ResponseParameters)this).GetEnumerator(); };
        return m_STAInvoker.Call<IEnumerator>(CallRunner);
      }
      using(AutomationFlag Flag = new AutomationFlag(true)) return GetEnumerator();

    }

    IPmECUDiagnostics2ResponseParameter IPmECUDiagnostics2ResponseParameters.Item(object Item)
    {
      if(true == m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IPmECUDiagnostics2ResponseParameter, object> CallRunner = delegate(object paramItem) { return ((IPmECUDiagnostics2ResponseParameters)this).Item(paramItem); };
        return m_STAInvoker.Call<IPmECUDiagnostics2ResponseParameter, object>(CallRunner, Item);
      }
      // An explicit interface member cannot be called through this without a cast, so this.Item
      // resolves to the inherited Item and does not recurse.
      using(AutomationFlag Flag = new AutomationFlag(true)) return this.Item(Item);
    }
    #region private members
    private STAInvoker m_STAInvoker = new STAInvoker();
    #endregion

    #region ctor
    /// <summary>
    /// Ctor
    /// </summary>
    public PmECUDiagnostics2ResponseParameters()
    {
      // Sorting is switched on at construction, before any item can be added.
      SortItems = true;
    }
    #endregion ctor

    #region overrides

    /// <summary>
    /// Updates the collection item
    /// </summary>
    /// <param name="source">source</param>
    /// <param name="target">target</param>
    protected override void UpdateCollectionItem(PmECUDiagnostics2ResponseParameter source, PmECUDiagnostics2ResponseParameter target)
    {
      // Only short name, long name, description and value are taken from the source; the target
      // keeps all its other settings.
      target.UpdateValues(source.ShortName, source.LongName, source.Description);
      // The value is assigned through ValueWithoutRangeCheck rather than Value, so the source
      // value is taken over as it stands.
      target.ValueWithoutRangeCheck = source.Value;
    }
    #endregion
  }
}
