/*
 * Exposes a set of communication parameters to COM callers as a named collection of
 * PmECUDiagnostics2ComParam wrappers, each built around one entry of an underlying IComparams
 * source. Every COM-facing member either routes itself through an STAInvoker or runs the matching
 * public member inside an AutomationFlag scope. The public members check validity and then work
 * inside a DiagDeviceExtensionInnerCall scope. The collection is rebuilt from the source when it
 * is constructed, when the source raises ComparamsChangedEvent and when a new source is swapped
 * in. During each rebuild, the owning configuration's value-changed handler is detached from each
 * wrapper and then reattached.
 */
using System.Runtime.InteropServices;
using Automation = torneTec.PlatformManagement.Automation;
using System.Collections.Generic;
 
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using System;
using torneTec.Common.Automation;
using IPmECUDiagnostics2ComParams = torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams;
using IPmECUDiagnostics2ComParam = torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam;
using System.Collections;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Represents a collection of communication parameters.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6F6B3658-164D-4C7F-AA26-1CD6AF7C778A")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ComParams))]
    public class PmECUDiagnostics2ComParams : ANamedCollection<PmECUDiagnostics2ComParam>, IPmECUDiagnostics2ComParams
    {
        /// <summary>
        /// The configuration that owns this collection. Its OnComParamValueChanged is attached to
        /// the wrappers during each update, so it must be set before the first rebuild.
        /// </summary>
        private readonly PmECUDiagnostics2ComParamsConfiguration parent;

  #region IPmECUDiagnostics2ComParams Members

        /// <summary>
        /// Each COM member here follows one pattern. When m_STAInvoker reports InvokeRequired, a
        /// delegate is bound to this same explicit member by its full name and passed to
        /// m_STAInvoker.Call. Otherwise the public member runs inside an AutomationFlag scope. The
        /// name string must match the interface's full name exactly, or Delegate.CreateDelegate
        /// throws when the call is made.
        /// </summary>
        int IPmECUDiagnostics2ComParams.Count
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> backend = (STAInvoker.STACallWrapper<int>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams.get_Count");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.Count;
                }

                }

            }
        }

        /// <summary>
        /// Forwards to the public Contains, which also accepts keys found only in the underlying
        /// comparams.
        /// </summary>
        bool IPmECUDiagnostics2ComParams.Contains(object Item)
        {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool, object> backend = (STAInvoker.STACallWrapper<bool, object>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams.Contains");
                    return m_STAInvoker.Call(backend , Item);
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.Contains(Item);
                }

                }

        }

        IEnumerator IPmECUDiagnostics2ComParams.GetEnumerator()
        {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IEnumerator> backend = (STAInvoker.STACallWrapper<IEnumerator>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams.GetEnumerator");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.GetEnumerator();
                }

                }

        }

        /// <summary>
        /// The public Item returns the concrete wrapper, which is handed back here as its COM
        /// interface.
        /// </summary>
        IPmECUDiagnostics2ComParam IPmECUDiagnostics2ComParams.Item(object Index)
        {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParam, object> backend = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParam, object>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ComParam, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams.Item");
                    return m_STAInvoker.Call(backend , Index);
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return this.Item(Index);
                }

                }

        }

        void IPmECUDiagnostics2ComParams.ResetConfiguredValuesToODXValues()
        {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid backend = (STAInvoker.STACallWrapperVoid)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParams.ResetConfiguredValuesToODXValues");
                    m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    this.ResetConfiguredValuesToODXValues();
                }

                }

        }

        #endregion

        /// <summary>
        /// A separate invoker per instance, used by every COM member of this collection.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ComParams"/> class.
        /// </summary>
        /// <param name="comparams">The comparams.</param>
        public PmECUDiagnostics2ComParams(IComparams comparams, PmECUDiagnostics2ComParamsConfiguration comParamsConfiguration)
        {
            Comparams = comparams;
            // After this subscription, any change that the source reports triggers the
            // parameterless UpdateComparams, which rebuilds this collection.
            Comparams.ComparamsChangedEvent += UpdateComparams;
            parent = comParamsConfiguration;
            // Fills the collection right away. This happens after parent is assigned because the
            // update hooks below build delegates from parent.
            UpdateComparams();
        }

        /// <summary>
        /// Gets the comparams.
        /// </summary>
        private IComparams Comparams { get; set; }

        /// <summary>
        /// Determines whether the specified item contains the comparam.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public bool Contains(Object item)
        {
          IsValid();

          using (new DiagDeviceExtensionInnerCall())
          {
              // A match in the wrapper collection is returned first. Only if that fails is the
              // underlying source asked, using item's ToString text, so a non-string key is
              // compared by its text form.
              bool found = base.Contains(item);
              return found ? found : Comparams.Contains(item.ToString());
          }
        }

        /// <summary>
        /// Gets the <see cref="PmECUDiagnostics2ComParam"/> with the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public PmECUDiagnostics2ComParam Item(Object item)
        {
          IsValid();

          using (new DiagDeviceExtensionInnerCall())
          {
              // The underlying source resolves the key first, and the wrapper is then fetched by
              // that comparam's ShortName. Any key form the source accepts therefore works,
              // provided the wrapper collection holds an entry under that short name.
              IComparam comparam = Comparams.Item(item);
              return base.Item(comparam.ShortName);
          }
        }

        /// <summary>
        /// Resets all comparams that have been configured to the odx value.
        /// </summary>
        public void ResetConfiguredValuesToODXValues()
        {
          IsValid();

          using (new DiagDeviceExtensionInnerCall())
          {
            // Resets the wrappers this collection currently holds, one after another.
            foreach (PmECUDiagnostics2ComParam comparam in this)
            {
                comparam.ResetToODXValue();
            }
          }
        }

        /// <summary>
        /// Updates the comparams.
        /// </summary>
        public void UpdateComparams()
        {
            // Builds a fresh wrapper for every comparam in the current source. The wrappers are
            // passed to the base class's UpdateValues so that the collection follows the source's
            // contents.
            List<PmECUDiagnostics2ComParam> rawComparams = new List<PmECUDiagnostics2ComParam>();
            foreach (IComparam comparam in Comparams)
            {
                rawComparams.Add(new PmECUDiagnostics2ComParam(comparam));
            }

            UpdateValues(rawComparams, true, null);
        }

        /// <summary>
        /// Takes the comparams of another configuration and updates from them.
        /// </summary>
        /// <param name="comparams">The comparams.</param>
        public void UpdateComparams(IComparams comparams)
        {
            // Unsubscribing from the old source first stops its later change events from
            // rebuilding this collection after it is no longer the source.
            Comparams.ComparamsChangedEvent -= UpdateComparams;
            Comparams = comparams;
            Comparams.ComparamsChangedEvent += UpdateComparams;
            UpdateComparams();
        }

        protected override void ChangesBeforeUpdate(PmECUDiagnostics2ComParam uniqueObject)
        {
            // Detaching here and reattaching in ChangesAfterUpdate keeps the parent's handler from
            // being attached twice when the same wrapper goes through repeated updates.
            uniqueObject.OnComparamsValueChanged -= parent.OnComParamValueChanged;
        }

        protected override void ChangesAfterUpdate(PmECUDiagnostics2ComParam uniqueObject)
        {
            uniqueObject.OnComparamsValueChanged += parent.OnComParamValueChanged;
        }

        protected override void UpdateCollectionItem(PmECUDiagnostics2ComParam source, PmECUDiagnostics2ComParam target)
        {
            // The existing target wrapper is kept and re-pointed at the comparam of the freshly
            // built source wrapper.
            target.InternalComparam = source.InternalComparam;
        }
    }
}
