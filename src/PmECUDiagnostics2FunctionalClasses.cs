/*
 * A sorted, named collection of functional classes, exposed through COM. Each explicit interface
 * member moves onto the STA thread when needed and otherwise sets an AutomationFlag and calls the
 * base ANamedCollection member. When the base collection refreshes an existing entry, it calls
 * UpdateCollectionItem to copy data from a source item into the kept target.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  /// Class representing the PmECUDiagnostics2FunctionalClasses object model
  /// </summary>
  [ComVisible(true)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2FunctionalClasses))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("FF8187BC-8338-4501-B0C3-5FBBBCEA1D79")]
  public class PmECUDiagnostics2FunctionalClasses : ANamedCollection<PmECUDiagnostics2FunctionalClass>, IPmECUDiagnostics2FunctionalClasses
  {
    //Attributes
    private STAInvoker m_STAInvoker = new STAInvoker();

    #region IPmECUDiagnostics2FunctionalClasses Members

    int IPmECUDiagnostics2FunctionalClasses.Count
    {
      [return: MarshalAs(UnmanagedType.Struct)]
      get
      {
        // Off the STA thread, the getter re-enters itself through the invoker, and the members
        // below follow the same pattern.
        if (m_STAInvoker.InvokeRequired)
        {
          STACallWrapper<int> callWrapper = () => ((IPmECUDiagnostics2FunctionalClasses)this).Count;
          return m_STAInvoker.Call(callWrapper);
        }
        else
        {
          using (new AutomationFlag(true))
          return Count;
        }
      }
    }

    bool IPmECUDiagnostics2FunctionalClasses.Contains(
      [In, MarshalAs(UnmanagedType.Struct)] object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The two-type-argument wrapper carries the Item argument across to the STA thread.
        STACallWrapper<bool, object> callWrapper = ((IPmECUDiagnostics2FunctionalClasses)this).Contains;
        return m_STAInvoker.Call(callWrapper, Item);
      }
      else
      {
        using (new AutomationFlag(true))
        return Contains(Item);
      }
    }

    [return: MarshalAs(UnmanagedType.Struct)]
    IEnumerator IPmECUDiagnostics2FunctionalClasses.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IEnumerator> callWrapper = ((IPmECUDiagnostics2FunctionalClasses)this).GetEnumerator;
        return m_STAInvoker.Call(callWrapper);
      }
      else
      {
        using (new AutomationFlag(true))
        return GetEnumerator();
      }
    }

    [return: MarshalAs(UnmanagedType.Interface)]
    IPmECUDiagnostics2FunctionalClass IPmECUDiagnostics2FunctionalClasses.Item(
      [In, MarshalAs(UnmanagedType.Struct)] object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STACallWrapper<IPmECUDiagnostics2FunctionalClass, object> callWrapper = ((IPmECUDiagnostics2FunctionalClasses)this).Item;
        return m_STAInvoker.Call(callWrapper, Item);
      }
      else
      {
        // The this. qualifier is needed because the parameter, also named Item, would otherwise
        // hide the method; it resolves to the base member, not to this explicit one, so there is
        // no recursion.
        using (new AutomationFlag(true))
          return this.Item(Item);
      }
    }

    #endregion IPmECUDiagnostics2FunctionalClasses Members

    /// <summary>
    /// class default constructor
    /// </summary>
    public PmECUDiagnostics2FunctionalClasses()
    {
      // Turns on the base collection's item sorting for every instance.
      SortItems = true;
    }

    #region ANamedCollection<PmECUDiagnostics2FunctionalClass> implementation

    /// <summary>
    /// Updates internal properties of an target functional class
    /// </summary>
    protected override void UpdateCollectionItem(PmECUDiagnostics2FunctionalClass source, PmECUDiagnostics2FunctionalClass target)
    {
      // The target object keeps its identity: its names are updated in place, and its job, service
      // and control-primitive lists are assigned from the source.
      target.UpdateValues(source.ShortName, source.LongName, source.Description);

      target.SingleECUJobs = source.SingleECUJobs;
      target.Services = source.Services;
      target.ControlPrimitives = source.ControlPrimitives;
    }
    #endregion
  }
}
