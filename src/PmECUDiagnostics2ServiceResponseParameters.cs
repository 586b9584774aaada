/*
 * Holds the response parameters of a diagnostics service in a collection sorted by location: byte
 * position, then bit position, then path. The constructor turns sorting on, and
 * UniqueObjectCompare supplies the order. Count, Contains, GetEnumerator and Item are exposed to
 * COM as explicit interface members. Each one either re-issues the call through the instance's
 * STAInvoker or calls the inherited member inside an AutomationFlag(true) scope.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Provides the service response parameter list.
    /// </summary>
    [Guid("80C4626E-62D7-48C1-AC12-D989BFBFF68D")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponseParameters))]
    public class PmECUDiagnostics2ServiceResponseParameters : ADuplicatedNamedItemCollection<PmECUDiagnostics2ServiceResponseParameter>,
                                                                  IPmECUDiagnostics2ServiceResponseParameters
    {
        #region Members

        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Constructor

        /// <summary>
        /// The class constructor.
        /// </summary>
        public PmECUDiagnostics2ServiceResponseParameters()
        {
            // Sorting is turned on at construction, so the UniqueObjectCompare order applies from
            // the start.
            SortItems = true;
        }

        #endregion

        #region Properties

        int IPmECUDiagnostics2ServiceResponseParameters.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameters.get_Count");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Count;
            }
        }

        #endregion

        #region Methods

        // Internal compare function used by the collection object for sorting and searching 
        protected override int UniqueObjectCompare(PmECUDiagnostics2ServiceResponseParameter x, PmECUDiagnostics2ServiceResponseParameter y)
        {
            // For example, x at byte 2 bit 0 and y at byte 1 bit 7 gives 1 from the byte check
            // alone. Bit positions matter only when the byte positions match, and Path only when
            // both match.
            if (x.BytePosition == y.BytePosition)
            {
                if (x.BitPosition == y.BitPosition)
                {
                    // String.Compare with no options is culture-sensitive and ranks a null Path
                    // below any non-null one. 0 comes back only when byte, bit and Path all match.
                    return String.Compare(x.Path, y.Path);
                }
                else
                {
                    // Only the sign matters, so fixed 1 and -1 are returned instead of a
                    // difference of positions. That difference could overflow for extreme int
                    // values.
                    if (x.BitPosition > y.BitPosition)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            else
            {
                if (x.BytePosition > y.BytePosition)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        bool IPmECUDiagnostics2ServiceResponseParameters.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // This has the same marshal-or-direct split as Count, and the Item argument is
                // passed on to the marshalled call.
                var d = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameters.Contains");
                return m_STAInvoker.Call(d, Item);
            }
            else
            {
                using (new AutomationFlag(true)) return Contains(Item);
            }
        }

        IEnumerator IPmECUDiagnostics2ServiceResponseParameters.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameters.GetEnumerator");
                return m_STAInvoker.Call(d);
            }
            else
            {
                // The AutomationFlag scope ends when this method returns, before the caller walks
                // the returned enumerator.
                using (new AutomationFlag(true)) return GetEnumerator();
            }
        }

        IPmECUDiagnostics2ServiceResponseParameter IPmECUDiagnostics2ServiceResponseParameters.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameter, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameter, object>), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameters.Item");
                return m_STAInvoker.Call(d, Index);
            }
            else
            {
                // The object Index is passed unchanged to the inherited lookup, which decides how
                // it is interpreted.
                using (new AutomationFlag(true)) return Item(Index);
            }
        }

        #endregion
    }

}
