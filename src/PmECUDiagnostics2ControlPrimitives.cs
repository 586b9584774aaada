/*
 * A sorted, named collection of control primitives that all belong to one active logical link,
 * which the constructor stores. During a collection update the base class calls the override hooks
 * below: an item loses its link before the update and gets it back afterwards. A refreshed item
 * copies its values from a source that was first bound to the same link. The explicit COM members
 * hand the call to the STA thread when the invoker says so, and otherwise forward to the inherited
 * members inside an AutomationFlag scope.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// List of control primitives of a specific diagnostic logical link.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ControlPrimitives))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FBF2C50F-954B-4D61-8B2A-1ACDB3778012")]
    public class PmECUDiagnostics2ControlPrimitives : ANamedCollection<PmECUDiagnostics2ControlPrimitive>,
        IPmECUDiagnostics2ControlPrimitives
    {
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Parent link that each control primitive in this collection is bound to in the update
        /// hooks.
        /// </summary>
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;
        #region Constructor

        #region public

        /// <summary>
        /// Constructor for the <see cref="PmECUDiagnostics2ControlPrimitives"/> class
        /// </summary>
        /// <param name="logicalLink">Parent logical link</param>
        public PmECUDiagnostics2ControlPrimitives(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            this.logicalLink = logicalLink;
            SortItems = true;
        }

        #endregion public

        #endregion Constructor
        #region Methods

        #region public

        /// <summary>
        /// Loads definition data for all <see cref="PmECUDiagnostics2ControlPrimitive"/> objects
        /// within this collection. 
        /// </summary>
        public void FunctionalClassesLoaded()
        {
            // Passes the notification on to each stored primitive, so that each one loads its own
            // definition data.
            foreach (PmECUDiagnostics2ControlPrimitive item in uniqueIdentifiableObjects)
            {
                item.FunctionalClassesLoaded();
            }
        }

        #endregion public

        #region protected

        /// <inheritdoc/>
        protected override void ChangesAfterUpdate(PmECUDiagnostics2ControlPrimitive controlPrimitive)
        {
            controlPrimitive.LogicalLink = logicalLink;
        }

        /// <inheritdoc/>
        protected override void ChangesBeforeUpdate(PmECUDiagnostics2ControlPrimitive controlPrimitive)
        {
            base.ChangesBeforeUpdate(controlPrimitive);
            // The base hook runs first, then the link is cleared, so the item is detached while
            // the update is running.
            controlPrimitive.LogicalLink = null;
        }

        /// <inheritdoc/>
        protected override void UpdateCollectionItem(PmECUDiagnostics2ControlPrimitive source, PmECUDiagnostics2ControlPrimitive target)
        {
            // The link is set on the source first because the target's UpdateValues uses the
            // source link and keeps its old link only when the source link is null. This way the
            // target always ends up bound to this collection's link.
            source.LogicalLink = logicalLink;
            target.UpdateValues(source);
        }
        #endregion protected

        #endregion Methods

        #region Interface implementation
        #region IPmECUDiagnostics2ControlPrimitives

        #region public

        int IPmECUDiagnostics2ControlPrimitives.Count
        {
            get
            {
                // When a thread switch is needed, the lambda calls this same explicit member again
                // on the invoker's thread, where the else branch then does the work.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitives)this).Count);
                }
                else
                {
                    // The flag stays set only while the forwarded call runs, because the using
                    // statement ends the scope as soon as the value is returned.
                    using (new AutomationFlag(true))
                        return Count;
                }
            }
        }

        bool IPmECUDiagnostics2ControlPrimitives.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitives)this).Contains(Item));
            }
            else
            {
                using (new AutomationFlag(true))
                    return Contains(Item);
            }
        }

        IEnumerator IPmECUDiagnostics2ControlPrimitives.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitives)this).GetEnumerator());
            }
            else
            {
                using (new AutomationFlag(true))
                    return GetEnumerator();
            }
        }

        IPmECUDiagnostics2ControlPrimitive IPmECUDiagnostics2ControlPrimitives.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2ControlPrimitives)this).Item(Index));
            }
            else
            {
                using (new AutomationFlag(true))
                    return Item(Index);
            }
        }
        #endregion public
        #endregion IPmECUDiagnostics2ControlPrimitives
        #endregion Interface implementation
    }
}
