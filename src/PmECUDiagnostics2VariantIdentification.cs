/*
 * Exposes variant identification for one logical link to COM automation clients and to in-process
 * callers. The explicit interface members marshal onto the invoker's thread when needed; otherwise
 * they run the public members inside an AutomationFlag(true) scope. The public members call
 * IsValid and, inside a DiagDeviceExtensionInnerCall scope, delegate everything to the logical
 * link passed to the constructor. IdentifyVariant first has the device state access check the
 * disconnected and idle condition.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic object representing the variant identification process in the diagnostic device extension.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2VariantIdentification))]
    [Guid("79009C03-9B7B-435E-B3CC-73A14B477A8A")]
    public class PmECUDiagnostics2VariantIdentification : AECUDiagnostics2Object,
        IPmECUDiagnostics2VariantIdentification
    {
        #region IPmECUDiagnostics2VariantIdentification Members
        IPmECUDiagnostics2LogicalLink IPmECUDiagnostics2VariantIdentification.IdentifiedVariant
        {
            get
            {
                // A call from another thread is repeated through m_STAInvoker; the nested call
                // then reads the public property directly.
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<IPmECUDiagnostics2LogicalLink>(() =>
                        ((IPmECUDiagnostics2VariantIdentification) this).IdentifiedVariant);

                using (new AutomationFlag(true))
                    return IdentifiedVariant;
            }
        }

        IPmECUDiagnostics2LogicalLink IPmECUDiagnostics2VariantIdentification.IdentifyVariant()
        {
            // The same marshaling applies here; identification itself runs only once, on the
            // invoker's thread.
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IPmECUDiagnostics2LogicalLink>(() =>
                    ((IPmECUDiagnostics2VariantIdentification) this).IdentifyVariant());

            using (new AutomationFlag(true))
                return IdentifyVariant();
        }
        #endregion

        #region Members
        /// <summary>
        /// Both the identification and its stored result live in this link; this object keeps no
        /// copy of the identified variant.
        /// </summary>
        private readonly PmECUDiagnostics2LogicalLink logicalLink;
        private readonly IDeviceStateAccess deviceStateAccess;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PmECUDiagnostics2VariantIdentification(PmECUDiagnostics2LogicalLink logicalLink,
            IDeviceStateAccess deviceStateAccess)
        {
            this.logicalLink = logicalLink;
            this.deviceStateAccess = deviceStateAccess;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Identifies the correct variant.
        /// </summary>
        /// <returns>The <see cref="IPmECUDiagnostics2LogicalLink">logical link</see> to use.</returns>
        public IPmECUDiagnostics2LogicalLink IdentifyVariant()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Runs before identification, so if this check throws, logicalLink.IdentifyVariant
                // is never reached.
                deviceStateAccess.CheckDisconnectedAndPrimitivesIdle();
                return logicalLink.IdentifyVariant();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads back whatever the logical link last identified; no device-state check is made for
        /// a plain read.
        /// </summary>
        public IPmECUDiagnostics2LogicalLink IdentifiedVariant
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return logicalLink.IdentifiedVariant;
            }
        }
        #endregion
    }
}
