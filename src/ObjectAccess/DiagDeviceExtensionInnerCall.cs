/*
 * Scope object for a using block: constructing it adds one to the shared inner-call counter and
 * Dispose removes one, so nested scopes stack.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class DiagDeviceExtensionInnerCall : System.IDisposable
    {
        public DiagDeviceExtensionInnerCall()
        {
            (InnerCall.Instance as IInnerCallSetter).IsInnerCall = true;
        }

        public void Dispose()
        {
            (InnerCall.Instance as IInnerCallSetter).IsInnerCall = false;
        }
    }
}
