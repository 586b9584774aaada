/*
 * Keeps a named collection of diagnostic jobs that all belong to one active logical link. The
 * collection-update hooks attach each incoming or updated job to that link and clear the link on a
 * job before the base class updates it. FunctionalClassesLoaded passes the same notification on to
 * every stored job. The COM interface members use an STAInvoker in the same way as the response
 * class: they marshal the call when required and otherwise run it inside an AutomationFlag scope.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  /// <summary>
  ///   Container class for diagnostic jobs of one ECU
  /// </summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2Jobs))]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("DAB07138-47A2-4C17-B756-1F8384F40B90")]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class PmECUDiagnostics2Jobs : ANamedCollection<PmECUDiagnostics2Job>, IPmECUDiagnostics2Jobs
  {
    #region Data members

    /// <summary>
    /// The one link that the update hooks assign to every job in this collection.
    /// </summary>
    private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;

    private STAInvoker m_STAInvoker = new STAInvoker();

    #endregion Data members

    #region ctor

    public PmECUDiagnostics2Jobs(PmECUDiagnostics2ActiveLogicalLink activeLogicalLink)
    {
      logicalLink = activeLogicalLink;
      SortItems = true;
    }

    #endregion ctor

    #region public methods

    /// <summary>
    /// Walks the base collection's uniqueIdentifiableObjects and forwards the call to each job;
    /// with an empty collection nothing happens.
    /// </summary>
    public void FunctionalClassesLoaded()
    {
      foreach (var job in uniqueIdentifiableObjects)
      {
        job.FunctionalClassesLoaded();
      }
    }

    #endregion public methods

    #region collection handling

    /// <summary>
    /// Runs after the base class has applied an update, so the job ends up attached to this
    /// collection's link.
    /// </summary>
    protected override void ChangesAfterUpdate(PmECUDiagnostics2Job job)
    {
      job.LogicalLink = logicalLink;
    }

    /// <summary>
    /// The base hook runs first, and only then is the job's link cleared, which leaves the job
    /// detached while the base class changes it.
    /// </summary>
    protected override void ChangesBeforeUpdate(PmECUDiagnostics2Job job)
    {
      base.ChangesBeforeUpdate(job);
      job.LogicalLink = null;
    }

    /// <summary>
    /// The link is set before UpdateValues copies from the source, so the target is already
    /// attached when the new values arrive.
    /// </summary>
    protected override void UpdateCollectionItem(PmECUDiagnostics2Job source, PmECUDiagnostics2Job target)
    {
      target.LogicalLink = logicalLink;
      target.UpdateValues(source);
    }

    #endregion collection handling

    #region IPmECUDiagnostics2Jobs Members

    int IPmECUDiagnostics2Jobs.Count
    {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<Int32> invokeDele = delegate
          {
            return ((IPmECUDiagnostics2Jobs)this).Count;
          };
          return m_STAInvoker.Call(invokeDele);
        };
        using (new AutomationFlag())
          return Count;
      }
    }


    bool IPmECUDiagnostics2Jobs.Contains(Object Item)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The interface method itself is passed as the delegate, and Item is forwarded as its
        // argument on the invoker's thread.
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool, Object>(((IPmECUDiagnostics2Jobs)this).Contains), Item);
      };
      using (new AutomationFlag())
        return Contains(Item);
    }


    IEnumerator IPmECUDiagnostics2Jobs.GetEnumerator()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IEnumerator>(((IPmECUDiagnostics2Jobs)this).GetEnumerator));
      };
      using (new AutomationFlag())
        return GetEnumerator();
    }


    IPmECUDiagnostics2Job IPmECUDiagnostics2Jobs.Item(Object Index)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmECUDiagnostics2Job, Object>(((IPmECUDiagnostics2Jobs)this).Item), Index);
      };
      // The explicit interface member cannot be called through this, so this call binds to the
      // collection's own Item method.
      using (new AutomationFlag())
        return this.Item(Index);
    }


    #endregion IPmECUDiagnostics2Jobs Members
  }
}
