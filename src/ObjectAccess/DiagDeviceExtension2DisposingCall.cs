/*
 * Scope object for a using block: constructing it sets the shared IsDisposingCall flag and Dispose
 * clears it again.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class DiagDeviceExtension2DisposingCall : System.IDisposable
    {
        public DiagDeviceExtension2DisposingCall()
        {
            (InnerCall.Instance as IInnerCallSetter).IsDisposingCall = true;
        }

        public void Dispose()
        {
            (InnerCall.Instance as IInnerCallSetter).IsDisposingCall = false;
        }
    }
}
