/*
 * Checks that inner-call scopes nest: IsInnerCall stays true after an inner scope is disposed
 * while an outer one is still open, and turns false only once the last scope has been disposed.
 */
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    public class ObjectAccessTests
    {
        [Fact]
        public void InnerCallCountsNestedScopes()
        {
            using (new DiagDeviceExtensionInnerCall())
            {
                using (new DiagDeviceExtensionInnerCall())
                {
                }

                Assert.True(InnerCall.Instance.IsInnerCall);
            }

            Assert.False(InnerCall.Instance.IsInnerCall);
        }
    }
}
