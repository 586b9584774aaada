/*
 * Strategy that rejects access to an invalidated object during automation.
 */
using torneTec.Common.Automation;
using torneTec.Common.ManagedResources;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class ValidAccess : IAccessableStrategy
    {
        private bool valid = true;

        public ValidAccess()
        {
            valid = true;
        }

        public bool Valid
        {
            get => valid;
            set => valid = value;
        }

        public void CheckAccessability()
        {
            // Throws only when all three conditions hold; with Valid false inside one
            // DiagDeviceExtensionInnerCall scope the count is 1, so no exception is thrown.
            if (!valid && !InnerCall.Instance.IsInnerCall && AutomationFlag.IsAutomated)
            {
                throw new InvalidAccessException(Resource.Invalidobject, unchecked((int)0x80010108));
            }
        }
    }
}
