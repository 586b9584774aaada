using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Specifies a collection of flash data blocks.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CCC5831A-CFBE-49F0-BDF0-27FBE3EFD298")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FlashDataBlocks))]
    public class PmECUDiagnostics2FlashDataBlocks : ANamedCollection<PmECUDiagnostics2FlashDataBlock>, IPmECUDiagnostics2FlashDataBlocks
    {
        #region public implement
        #region member
        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        int IPmECUDiagnostics2FlashDataBlocks.Count 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>( () => ((IPmECUDiagnostics2FlashDataBlocks)this).Count );
                    return this.m_STAInvoker.Call<int>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.Count; 
                }
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Checks if an object is contained by the collection.
        /// </summary>
        /// <param name="Item">Specifies the object to be checked.</param>
        /// <returns>
        /// Returns TRUE if the object is contained. Otherwise returns FALSE
        /// </returns>
        bool IPmECUDiagnostics2FlashDataBlocks.Contains( object Item )
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> d = new STAInvoker.STACallWrapper<bool, object>(((IPmECUDiagnostics2FlashDataBlocks)this).Contains);
                return this.m_STAInvoker.Call<bool, object>(d, Item);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.Contains( Item );
                }
            }
        }

        /// <summary>
        /// Returns an enumerator to iterate within the collection.
        /// </summary>
        /// <returns>
        /// Returns an enumerator of the collection.
        /// </returns>
        IEnumerator IPmECUDiagnostics2FlashDataBlocks.GetEnumerator()
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> d = new STAInvoker.STACallWrapper<IEnumerator>(((IPmECUDiagnostics2FlashDataBlocks)this).GetEnumerator);
                return this.m_STAInvoker.Call<IEnumerator>(d);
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
        /// Returns an object that belongs to the collection.
        /// </summary>
        /// <param name="Index">Specifies the object that should be returned.</param>
        IPmECUDiagnostics2FlashDataBlock IPmECUDiagnostics2FlashDataBlocks.Item( object Index )
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashDataBlock, object> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FlashDataBlock, object>(((IPmECUDiagnostics2FlashDataBlocks)this).Item);
                return this.m_STAInvoker.Call<IPmECUDiagnostics2FlashDataBlock, object>(d, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.Item( Index );
                }
            }
        }

        #endregion
        #endregion
        #region private elements

        #region member
        /// <summary>
        /// The link and the session are readonly and shared by every block in this collection. The
        /// ChangesAfterUpdate and UpdateCollectionItem overrides below assign them to the blocks.
        /// </summary>
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;
        private readonly PmECUDiagnostics2FlashSession flashSession;

        #endregion
        #region member
        private STAInvoker m_STAInvoker;

        #endregion
        #endregion

        #region public methods

        #region member
        /// <summary>
        /// Constructor of the FlashDataBlocks class.
        /// </summary>
        /// <param name="logicalLink">The diagnostics logical link.</param>
        /// <param name="flashSession">The flash session object.</param>
        public PmECUDiagnostics2FlashDataBlocks(PmECUDiagnostics2ActiveLogicalLink logicalLink, PmECUDiagnostics2FlashSession flashSession)
        {
            // The constructor does not fill the collection. It only stores the link and session
            // for later assignment to blocks.
            this.m_STAInvoker = new STAInvoker();
            this.logicalLink = logicalLink;
            this.flashSession = flashSession;
        }
        #endregion
        #endregion
        #region protected methods

        #region member
        /// <summary>
        /// This method is called to apply all the changes after updating
        /// the selected item in the collection.
        /// </summary>
        protected override void ChangesAfterUpdate( PmECUDiagnostics2FlashDataBlock dataBlock )
        {
            // This reattaches the collection's link and session after an update, and overrides
            // whatever the block held before.
            dataBlock.LogicalLink = this.logicalLink;
            dataBlock.FlashSession = this.flashSession;
        }

        /// <summary>
        /// This method is called to apply all the changes before updating
        /// the selected item in the collection.
        /// </summary>
        protected override void ChangesBeforeUpdate(PmECUDiagnostics2FlashDataBlock dataBlock)
        {
            // The base step runs first. The block's link and session are then cleared, so a block
            // that is not reattached by ChangesAfterUpdate holds neither.
            base.ChangesBeforeUpdate(dataBlock);
            dataBlock.LogicalLink = null;
            dataBlock.FlashSession = null;
        }

        /// <summary>
        /// This method is called when the value of a collection item is updated.
        /// </summary>
        /// <param name="source">Information source item used for updating</param>
        /// <param name="target">Target item that should be updated</param>
        protected override void UpdateCollectionItem( PmECUDiagnostics2FlashDataBlock source, PmECUDiagnostics2FlashDataBlock target )
        {
            // The link and session are assigned before target.UpdateValues(source), so they are
            // already set while the target takes over the source's values.
            target.LogicalLink = this.logicalLink;
            target.FlashSession = this.flashSession;
            target.UpdateValues(source);
        }
        #endregion
        #endregion
    }
}
