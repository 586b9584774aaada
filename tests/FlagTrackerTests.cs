/*
 * Checks the change flags: a tracker reports a change only when its new value differs from the old
 * one, and Reset makes the new value the old one. The general tracker raises
 * CrateVarDescFlagModification when the protocol-use flag changes while variable descriptions are
 * set to be created, and ResetFlags clears it.
 */
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    public class FlagTrackerTests
    {
        [Fact]
        public void FlagChangesOnlyForAnotherValueAndResetTakesTheNewValue()
        {
            var tracker = new FlagTracker { OldValue = 500 };

            // A long 500 against the int 500 set before is expected to count as unchanged, so the
            // values are compared by value and not by their boxed types.
            tracker.NewValue = 500L;
            Assert.False(tracker.FlagChanged);

            tracker.NewValue = 600;
            Assert.True(tracker.FlagChanged);

            // After Reset, 600 is the old value, so the tracker no longer reports a change.
            tracker.Reset();
            Assert.False(tracker.FlagChanged);
            Assert.True(tracker.IsOldValueAndInitialized(600));
        }

        [Fact]
        public void ChangedVariableDescriptionSettingRequiresANewVariableDescription()
        {
            var tracker = new GeneralFlagTracker();
            tracker.CreateVarDescFlagTracker.OldValue = true;
            tracker.UseProtocolFlagTracker.OldValue = false;
            Assert.False(tracker.CrateVarDescFlagModification);

            tracker.UseProtocolFlagTracker.NewValue = true;

            Assert.True(tracker.CrateVarDescFlagModification);
            tracker.ResetFlags();
            Assert.False(tracker.CrateVarDescFlagModification);
        }
    }
}
