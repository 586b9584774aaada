using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Implementation of <see cref="IDSRequestParameterChangedResult"/>.
    /// </summary>
    public class COMDeviceRequestParameterChangedResult : IDSRequestParameterChangedResult
    {
        /// <summary>
        /// The error occurred flag.
        /// </summary>
        private bool errorOccurred;

        /// <summary>
        /// The pdu.
        /// </summary>
        private int[] pdu;

        /// <summary>
        /// The request parameters.
        /// </summary>
        private IDSRequestParameters requestParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="COMDeviceRequestParameterChangedResult"/> class.
        /// </summary>
        public COMDeviceRequestParameterChangedResult()
        {
            this.requestParameters = null;
            this.errorOccurred = false;
            // Before any callback arrives, PDU is an empty array rather than null.
            this.pdu = new int[0];
        }

        /// <summary>
        /// Gets a value indicating whether a error occurred.
        /// </summary>
        /// <value>The error occurred.</value>
        public bool ErrorOccurred => this.errorOccurred;

        /// <summary>
        /// Gets an array with the pdu bytes.
        /// </summary>
        /// <value>The array of pdu bytes.</value>
        public int[] PDU => this.pdu;

        /// <summary>
        /// Gets the request parameters.
        /// </summary>
        /// <value>The request parameters.</value>
        public IDSRequestParameters RequestParameters => this.requestParameters;

        /// <summary>
        /// Called when request parameter updated.
        /// </summary>
        /// <param name="pRequestCollection">The request collection.</param>
        /// <param name="pvarPdu">The PDU.</param>
        public void OnUpdateRequestParameters(IDSRequestParameters pRequestCollection, object pvarPdu)
        {
            // A successful update clears an earlier error, so one instance can receive several
            // callbacks in a row.
            this.errorOccurred = false;
            this.requestParameters = pRequestCollection;
            // A null PDU object yields a null PDU, which differs from the empty array set in the
            // constructor.
            this.pdu = pvarPdu is not null ? DiagDeviceExtension2Constants.ConvertPDUObjectToIntArray(pvarPdu) : null;
        }

        /// <summary>
        /// Called when on update request parameters failed.
        /// </summary>
        public void OnUpdateRequestParametersFailed()
        {
            // A failure keeps the request parameters and PDU from the last successful update.
            this.errorOccurred = true;
        }
    }
}
