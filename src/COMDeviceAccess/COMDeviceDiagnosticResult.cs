/*
 * Fans out diagnostic result callbacks to a list of response listeners. The constructor registers
 * a first listener and AddListener appends more. Each callback forwards its data to every listener
 * in registration order. RequestCanceled and RequestFinished clear the list after notifying it, so
 * later callbacks reach no listener until AddListener is called again. RequestFailed and
 * NewProgressState leave the list intact.
 */
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using System.Collections.Generic;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    public class COMDeviceDiagnosticResult : IDSDiagnosticResult
    {
        #region attributes
        private List<IResponseListener> responseListeners;
        #endregion
        #region constructor
        public COMDeviceDiagnosticResult(IResponseListener responseListener)
        {
            responseListeners = new List<IResponseListener>();
            responseListeners.Add(responseListener);
        }
        #endregion
        #region IDSDiagnosticResult
        public void AddListener(IResponseListener listener)
        {
            responseListeners.Add(listener);
        }
        /// <summary>
        /// lParamCount is not forwarded; listeners receive the parameter array itself and must take
        /// its length from it.
        /// </summary>
        public void NewResults(int lParamCount, IDSDiagnosticParameter[] ppiDiagParameters, ResponseStateFlag resstflResponseState, System.DateTime daTime, string bstrPDU)
        {
            foreach (IResponseListener listener in responseListeners)
            {
                listener.AddResponse(ppiDiagParameters, resstflResponseState, daTime, bstrPDU);
            }
        }

        public void RequestCanceled()
        {
            foreach (IResponseListener listener in responseListeners)
            {
                listener.RequestCanceled();
            }
            responseListeners.Clear();
        }

        /// <summary>
        /// errorCode is dropped; only the error text reaches the listeners.
        /// </summary>
        public void RequestFailed(string bstrErrorInfo, long errorCode)
        {
            foreach (IResponseListener listener in responseListeners)
            {
                listener.RequestFailed(bstrErrorInfo);
            }
        }

        public void RequestFinished()
        {
            foreach (IResponseListener listener in responseListeners)
            {
                listener.RequestFinished();
            }
            responseListeners.Clear();
        }

        /// <summary>
        /// PDU changes are accepted but not passed on to any listener.
        /// </summary>
        public void RequestPDUChanged(string bstrPDU, System.DateTime daTime)
        {
        }

        public void NewProgressState(int lProgress)
        {
            foreach (IResponseListener listener in responseListeners)
            {
                listener.NewProgressState(lProgress);
            }
        }
        #endregion
    }
}
