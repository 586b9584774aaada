using System;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Listener, that receives notifications about response.
    /// </summary>
    public interface IResponseListener
    {
        /// <summary>
        /// Adds the response parameters.
        /// </summary>
        /// <param name="responseParameters">The response parameters.</param>
        /// <param name="responseState">State of the response.</param>
        /// <param name="time">The time.</param>
        /// <param name="pdu">The PDU.</param>
        void AddResponse(IDSDiagnosticParameter[] responseParameters, ResponseStateFlag responseState, DateTime time, string pdu);

        /// <summary>
        /// Notifies about request cancellation.
        /// </summary>
        void RequestCanceled();

        /// <summary>
        /// Notifies about the progress of the request.
        /// </summary>
        /// <param name="progress">The progress in percent.</param>
        void NewProgressState(int progress);

        /// <summary>
        /// Notifies about request failure.
        /// </summary>
        /// <param name="errorInformation">The error information.</param>
        void RequestFailed(string errorInformation);

        /// <summary>
        /// Notifies request finish.
        /// </summary>
        void RequestFinished();
    }
}
