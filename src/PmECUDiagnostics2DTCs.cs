/*
 * Exposes a named collection of DTC objects to COM automation through IPmECUDiagnostics2DTCs. Each
 * explicit interface member first checks m_STAInvoker.InvokeRequired. If it is set, the member
 * hands m_STAInvoker.Call a lambda that re-enters the same interface member. Otherwise it calls
 * the matching class member inside an AutomationFlag scope. UpdateValues passes a new list of
 * items to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B50803DB-BDCD-4B6F-AE64-EEA5B190829E")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DTCs))]
    public class PmECUDiagnostics2DTCs : ANamedCollection<PmECUDiagnostics2DTC>,
                                         IPmECUDiagnostics2DTCs
    {
        /// <summary>
        /// All four interface members test this before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        public PmECUDiagnostics2DTCs()
            : base()
        {
        }

        /// <summary>
        /// Update the unique Objects.
        /// </summary>
        /// <param name="uniqueObjects"></param>
        /// <param name="updateAll">If true the variables objects are not updated. 
        /// Default is true because it will also be updated if the object is new started.</param>
        /// <param name="changedItem">Value changed object for the null or empty string parameters.(optional)</param>
        public override void UpdateValues(List<PmECUDiagnostics2DTC> uniqueObjects, bool updateAll = true, string changedItem = null)
        {
            // Replaces the base class's item list with the given one in a single assignment.
            uniqueIdentifiableObjects = uniqueObjects;
        }
        //
        // Enumeration support
        // Be carefully when making changes here...
        //

        int IPmECUDiagnostics2DTCs.Count
        {
            get
            {
                // The lambda casts this to the interface, so the call lands on this explicit
                // member again and not on the class's own Count. The AutomationFlag scope is
                // disposed as soon as Count returns.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<int>(() => ((IPmECUDiagnostics2DTCs)this).Count));
                else
                {
                    using (new AutomationFlag(true))
                        return Count;
                }
            }
        }

        bool IPmECUDiagnostics2DTCs.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call(new STAInvoker.STACallWrapper<bool, object>(item => ((IPmECUDiagnostics2DTCs)this).Contains(item)), Item);
            else
            {
                using (new AutomationFlag(true))
                    return Contains(Item);
            }
        }

        IEnumerator IPmECUDiagnostics2DTCs.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IEnumerator>(() => ((IPmECUDiagnostics2DTCs)this).GetEnumerator()));
            else
            {
                using (new AutomationFlag(true))
                    return GetEnumerator();
            }
        }

        IPmECUDiagnostics2DTC IPmECUDiagnostics2DTCs.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call(new STAInvoker.STACallWrapper<IPmECUDiagnostics2DTC, object>(index => ((IPmECUDiagnostics2DTCs)this).Item(index)), Index);
            else
            {
                // this.Item resolves to the class's own Item, because an explicit interface member
                // cannot be reached through this. So this call does not recurse into itself.
                using (new AutomationFlag(true))
                    return this.Item(Index);
            }
        }
    }
}
