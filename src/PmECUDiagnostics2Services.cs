/*
 * Keeps the sorted, named collection of diagnostic services belonging to one active logical link
 * and exposes it to COM. Each COM call enters through an explicit IPmECUDiagnostics2Services
 * member. That member either hands itself to m_STAInvoker.Call or calls the public member inside
 * an AutomationFlag scope. The public members call IsValid and then run the ANamedCollection base
 * operation inside a DiagDeviceExtensionInnerCall scope. The update hooks manage each service's
 * LogicalLink: they clear it before an update, set it after, and set it on the source before its
 * values are copied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

using STAWrapper = torneTec.Common.Automation.STAInvoker;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  using Common = torneTec.Common;

  /// <summary>
  /// ECU Diagnostics 2.0 services belonging to logical link or functional class collection class
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2Services))]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [Guid("899973C7-0262-4C45-A942-8845C7B67C25")]
  public class PmECUDiagnostics2Services : ANamedCollection<PmECUDiagnostics2Service>, IPmECUDiagnostics2Services
  {
    private STAWrapper m_STAInvoker= new STAWrapper();
    /// <summary>
    /// Constructor
    /// </summary>
    public PmECUDiagnostics2Services(PmECUDiagnostics2ActiveLogicalLink parentLogicalLink)
    {
      // The parent is readonly, fixed for the collection's lifetime, and is what the update hooks
      // assign to each service's LogicalLink.
      this.parentLogicalLink = parentLogicalLink;
      this.SortItems = true;
    }
    #region IPmECUDiagnostics2Services Members
    int IPmECUDiagnostics2Services.Count
    {
      get
      {
        // Same dispatch as every explicit member here: if InvokeRequired, the explicit member
        // itself is wrapped and passed to Call, otherwise the public member below runs under an
        // AutomationFlag.
        if (m_STAInvoker.InvokeRequired)
        {
          STAWrapper.STACallWrapper<int> del = new STAWrapper.STACallWrapper<int>(() => ((IPmECUDiagnostics2Services)this).Count);
          return m_STAInvoker.Call(del);
        }
        else
        {
          using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
          {
            return this.Count;
          }
        }
      }
    }

    bool IPmECUDiagnostics2Services.Contains(object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The method group binds to the explicit implementation, and Item is forwarded as the
        // delegate's argument through Call.
        STAWrapper.STACallWrapper<bool, object> del = new STAWrapper.STACallWrapper<bool, object>(((IPmECUDiagnostics2Services)this).Contains);
        return m_STAInvoker.Call(del, Item);
      }
      else
      {
        using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
        {
          return this.Contains(Item);
        }
      }
    }

    System.Collections.IEnumerator IPmECUDiagnostics2Services.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAWrapper.STACallWrapper<System.Collections.IEnumerator> del = new STAWrapper.STACallWrapper<System.Collections.IEnumerator>(((IPmECUDiagnostics2Services)this).GetEnumerator);
        return m_STAInvoker.Call(del);
      }
      else
      {
        using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
        {
          // The enumerator is created inside both scopes, but the caller iterates it after the
          // AutomationFlag and DiagDeviceExtensionInnerCall scopes have been disposed.
          return this.GetEnumerator();
        }
      }
    }

    IPmECUDiagnostics2Service IPmECUDiagnostics2Services.Item(object Index)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAWrapper.STACallWrapper<IPmECUDiagnostics2Service, object> del = new STAWrapper.STACallWrapper<IPmECUDiagnostics2Service, object>(((IPmECUDiagnostics2Services)this).Item);
        return m_STAInvoker.Call(del, Index);
      }
      else
      {
        using (Common.Automation.AutomationFlag flag = new torneTec.Common.Automation.AutomationFlag(true))
        {
          return this.Item(Index);
        }
      }
    }

    #endregion

    public int Count
    {
      get
      {
        // IsValid is called before every public read; whatever it returns is discarded here.
        this.IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
          return base.Count;
        }
      }
    }

    public bool Contains(object item)
    {
      this.IsValid();
      using (new DiagDeviceExtensionInnerCall())
      {
        return base.Contains(item);
      }
    }

    public void FunctionalClassesLoaded()
    {
      // Passes the notification to each service in the base's uniqueIdentifiableObjects through
      // its ADiagComObject type; unlike the other public members, this skips IsValid and the
      // inner-call scope.
      foreach (PmECUDiagnostics2Service service in this.uniqueIdentifiableObjects)
      {
        torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.ADiagComObject aDiagComObject = (object)service as torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses.ADiagComObject;
        aDiagComObject.FunctionalClassesLoaded();
      }
    }
    public System.Collections.IEnumerator GetEnumerator()
    {
      this.IsValid();
      using (new DiagDeviceExtensionInnerCall())
      {
        return base.GetEnumerator();
      }
    }

    public PmECUDiagnostics2Service Item(object index)
    {
      this.IsValid();
      using (new DiagDeviceExtensionInnerCall())
      {
        // index is passed on as an object unchanged, so the lookup kinds ANamedCollection.Item
        // accepts decide what a COM caller may pass.
        return base.Item(index);
      }
    }

    protected override void ChangesAfterUpdate(PmECUDiagnostics2Service service)
    {
      service.LogicalLink = this.parentLogicalLink;
    }
    protected override void ChangesBeforeUpdate(PmECUDiagnostics2Service service)
    {
      // The base hook runs first, then the link is cleared; ChangesAfterUpdate sets it back to
      // parentLogicalLink.
      base.ChangesBeforeUpdate(service);
      service.LogicalLink = null;
    }

    protected override void UpdateCollectionItem(PmECUDiagnostics2Service source, PmECUDiagnostics2Service target)
    {
      // The source gets this collection's link before target.UpdateValues reads from it, so the
      // source already carries the link when its values are copied.
      source.LogicalLink = this.parentLogicalLink;
      target.UpdateValues(source);
    }

    private readonly PmECUDiagnostics2ActiveLogicalLink parentLogicalLink;
  }
}
