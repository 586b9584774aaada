/*
 * Strategy that checks validity and then device configurability, only while automation is active.
 */
using torneTec.Common.Automation;
using torneTec.Common.ManagedResources;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class ValidConfigurableAccess : IAccessableStrategy
    {
        private readonly INeedsDeviceConfigurableCheck deviceConfigurableCheck;

        private bool valid = true;

        public ValidConfigurableAccess(INeedsDeviceConfigurableCheck deviceConfigurableCheck)
        {
            valid = true;
            this.deviceConfigurableCheck = deviceConfigurableCheck;
        }

        public bool Valid
        {
            get => valid;
            set => valid = value;
        }

        public void CheckAccessability()
        {
            // Outside automation neither check runs, so invalid objects stay accessible and
            // configurability is not tested.
            if (AutomationFlag.IsAutomated)
            {
                if (!valid && !InnerCall.Instance.IsInnerCall)
                {
                    // Uses the same message and error code as ValidAccess, but as a plain
                    // COMException.
                    throw new System.Runtime.InteropServices.COMException(Resource.Invalidobject, unchecked((int)0x80010108));
                }

                // Runs whenever the validity check passes, including for an invalidated object
                // inside an inner-call scope.
                deviceConfigurableCheck.DeviceConfigurableCheck.IsDeviceConfigurable(true);
            }
        }
    }
}
