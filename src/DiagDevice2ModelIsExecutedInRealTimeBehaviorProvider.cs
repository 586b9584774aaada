/*
 * Reports the real-time execution property as always enabled for this device model, without
 * checking any state.
 */
using torneTec.PlatformObjects.Common.Inheritance.ModelIsExecutedInRealTime;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    internal class DiagDevice2ModelIsExecutedInRealTimeBehaviorProvider : IModelIsExecutedInRealTimeBehaviorProvider
    {
        public PropertyBehavior GetBehavior()
        {
            return PropertyBehavior.AlwaysEnabled;
        }
    }
}
