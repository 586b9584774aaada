/*
 * Exposes a named collection of flash sessions to COM and ties sessions to the active logical link
 * that owns the collection. The explicit IPmECUDiagnostics2FlashSessions members use the same
 * STAInvoker pattern as the response wrapper: when InvokeRequired is true they pass a delegate to
 * themselves to m_STAInvoker.Call, otherwise they call the inherited ANamedCollection member
 * inside an AutomationFlag scope. Of the three overrides, ChangesBeforeUpdate clears a session's
 * LogicalLink and ChangesAfterUpdate sets it to the collection's link. UpdateCollectionItem sets
 * the link on the target before copying values into it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2

{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FlashSessions))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("18F41BB6-2F04-4EF7-B8DE-EC943A9A3F1B")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmECUDiagnostics2FlashSessions : ANamedCollection<PmECUDiagnostics2FlashSession> , IPmECUDiagnostics2FlashSessions
    {
        /// <summary>
        /// Created with the collection and checked first by every explicit member below.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        int IPmECUDiagnostics2FlashSessions.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {

                    // The name string must match the compiled name of this explicit getter
                    // exactly, otherwise CreateDelegate throws ArgumentException.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> wrapperForSTA =
                        (torneTec.Common.Automation.STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                            typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<int>),
                            this,
                            "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessions.get_Count"
                        );
                    return m_STAInvoker.Call<int>(wrapperForSTA);
                }
                else
                {
                    using (new torneTec.Common.Automation.AutomationFlag(true))
                    {
                        // Binds to the inherited Count, not to this explicit property.
                        return Count;
                    }
                }
            }
        }

        bool IPmECUDiagnostics2FlashSessions.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {

                // The first type argument is the result and the second the single parameter,
                // matching Contains(object); Call<bool, object> forwards Item as that argument.
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object> wrapperForSTA =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, object>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessions.Contains"
                    );
                return m_STAInvoker.Call<bool, object>(wrapperForSTA, Item);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Item is passed through as an object without conversion, so how a name or
                    // index is matched is left to the inherited Contains.
                    return Contains(Item);
                }
            }
        }

        System.Collections.IEnumerator IPmECUDiagnostics2FlashSessions.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {

                torneTec.Common.Automation.STAInvoker.STACallWrapper<System.Collections.IEnumerator> wrapperForSTA =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<System.Collections.IEnumerator>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<System.Collections.IEnumerator>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessions.GetEnumerator"
                    );
                return m_STAInvoker.Call<System.Collections.IEnumerator>(wrapperForSTA);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Returns the inherited enumerator unchanged, created on whichever thread
                    // reaches this branch.
                    return GetEnumerator();
                }
            }
        }

        IPmECUDiagnostics2FlashSession IPmECUDiagnostics2FlashSessions.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {

                torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashSession, object> wrapperForSTA =
                    (torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashSession, object>)Delegate.CreateDelegate(
                        typeof(torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashSession, object>),
                        this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FlashSessions.Item"
                    );
                return m_STAInvoker.Call<IPmECUDiagnostics2FlashSession, object>(wrapperForSTA, Index);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Calls the inherited Item method; its concrete session is returned as the COM
                    // interface type.
                    return Item(Index);
                }
            }
        }

        /// <summary>
        /// The link handed to sessions by the overrides below; it is fixed for the lifetime of the
        /// collection.
        /// </summary>
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;

        public PmECUDiagnostics2FlashSessions(PmECUDiagnostics2ActiveLogicalLink activeLogicalLink)
        {
            logicalLink = activeLogicalLink;
            // Turns on the base class's SortItems option; the ordering itself is up to
            // ANamedCollection.
            SortItems = true;
        }

        protected override void ChangesAfterUpdate(PmECUDiagnostics2FlashSession session)
        {
            // Reattaches the session to this collection's link.
            session.LogicalLink = logicalLink;
        }

        protected override void ChangesBeforeUpdate(PmECUDiagnostics2FlashSession session)
        {
            // The base hook runs first, so it still sees the session's old LogicalLink before it
            // is cleared.
            base.ChangesBeforeUpdate(session);
            session.LogicalLink = null;
        }
        protected override void UpdateCollectionItem(PmECUDiagnostics2FlashSession source, PmECUDiagnostics2FlashSession target)
        {
            // The link is set before UpdateValues, so anything UpdateValues does already sees the
            // target attached to this collection's link.
            target.LogicalLink = logicalLink;
            target.UpdateValues(source);
        }
    }
}
