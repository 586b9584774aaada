/*
 * Holds the request parameters of a diagnostic service as a collection with SortItems switched on,
 * and exposes count, lookup, enumeration and reset over COM. Storage and Count, Contains, Item,
 * GetEnumerator and ResetToDefault come from the ARequestParametersCollection base. The explicit
 * interface members either reroute through m_STAInvoker when it reports InvokeRequired or wrap the
 * base call in an AutomationFlag scope. The class itself adds a position-based
 * UniqueObjectCompare, an item-refresh hook and a scan for KEY parameters.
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
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceRequestParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4D544EE1-0E37-426D-80B7-9B25B83BFDED")]
    [ComVisible(true)]
    public class PmECUDiagnostics2ServiceRequestParameters : ARequestParametersCollection<PmECUDiagnostics2ServiceRequestParameter>, IPmECUDiagnostics2ServiceRequestParameters
    {
        /// <summary>
        /// Every instance has sorting enabled; nothing in this class turns it off again.
        /// </summary>
        public PmECUDiagnostics2ServiceRequestParameters(ADiagComObject diagComObject) : base(diagComObject)
        {
            SortItems = true;
        }

        #region IPmECUDiagnostics2ServiceRequestParameters Members

        int IPmECUDiagnostics2ServiceRequestParameters.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> deleg =
                      (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameters.get_Count");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return Count;
                    }
                }
            }
        }

        bool IPmECUDiagnostics2ServiceRequestParameters.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The argument is handed through Call with the delegate. The name string must
                // match this explicit method's compiled name, or CreateDelegate throws
                // ArgumentException.
                STAInvoker.STACallWrapper<bool, object> deleg =
                  (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameters.Contains");

                return m_STAInvoker.Call(deleg, Item);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    return Contains(Item);
                }
            }
        }

        IEnumerator IPmECUDiagnostics2ServiceRequestParameters.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> deleg =
                  (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameters.GetEnumerator");

                return m_STAInvoker.Call(deleg);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    return GetEnumerator();
                }
            }
        }

        IPmECUDiagnostics2ServiceRequestParameter IPmECUDiagnostics2ServiceRequestParameters.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceRequestParameter, object> deleg =
                  (STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceRequestParameter, object>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceRequestParameter, object>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameters.Item");

                return m_STAInvoker.Call(deleg, Index);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    return Item(Index);
                }
            }
        }

        void IPmECUDiagnostics2ServiceRequestParameters.ResetToDefault()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid deleg =
                  (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameters.ResetToDefault");

                m_STAInvoker.Call(deleg);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    ResetToDefault();
                }
            }
        }

        #endregion
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Scans items in enumeration order and stops at the first KEY parameter; an empty
        /// collection yields false. Each element is cast, so every item must be a
        /// PmECUDiagnostics2ServiceRequestParameter. Unlike the interface members, this neither
        /// checks InvokeRequired nor opens an AutomationFlag scope.
        /// </summary>
        public bool ContainsKeyParameter
        {
            get
            {
                bool ret = false;

                foreach (object item in this)
                {
                    if (((PmECUDiagnostics2ServiceRequestParameter)item).IsKEYParameter)
                    {
                        ret = true;
                        break;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Orders parameters by BytePosition, then BitPosition, then Path. For example, (byte 2,
        /// bit 0) sorts before (byte 2, bit 4), which sorts before (byte 3, bit 0). Two parameters
        /// both at byte 2 bit 4 fall back to comparing Path, and 0 is returned only when their
        /// paths compare equal.
        /// </summary>
        protected override int UniqueObjectCompare(PmECUDiagnostics2ServiceRequestParameter x,
          PmECUDiagnostics2ServiceRequestParameter y)
        {
            if (x.BytePosition == y.BytePosition)
            {
                if (x.BitPosition == y.BitPosition)
                {
                    // Without a StringComparison argument, string.Compare uses the current
                    // culture, so the order of same-position paths can depend on culture settings;
                    // a null path sorts before any non-null one.
                    return string.Compare(x.Path, y.Path);
                }
                else if (x.BitPosition > y.BitPosition)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (x.BytePosition > y.BytePosition)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Keeps the target instance and copies the source's values into it via UpdateValues, so
        /// anyone holding the target keeps the same object.
        /// </summary>
        protected override void UpdateCollectionItem(PmECUDiagnostics2ServiceRequestParameter source,
          PmECUDiagnostics2ServiceRequestParameter target)
        {
            target.UpdateValues(source);
        }
    }
}
