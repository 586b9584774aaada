/*
 * A process-wide singleton holds two flags read by the access strategies: a plain IsDisposingCall
 * switch and an IsInnerCall value backed by a nesting counter.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    public class InnerCall : IInnerCall, IInnerCallSetter
    {
        private static InnerCall instance;

        private ulong innerCallCount;

        private InnerCall()
        {
            innerCallCount = 0;
        }

        public static IInnerCall Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access to Instance; every later call returns the same
                    // object.
                    instance = new InnerCall();
                }

                return instance;
            }
        }

        /// <summary>
        /// A single bool, not counted, so the first Dispose of any
        /// DiagDeviceExtension2DisposingCall clears it even if another such scope is still open.
        /// </summary>
        public bool IsDisposingCall { get; set; }

        public bool IsInnerCall
        {
            get
            {
                return innerCallCount != 0;
            }

            // True adds one and false subtracts one, never going below zero; with two nested
            // scopes the count is 2, after one Dispose it is 1 and IsInnerCall stays true.
            set
            {
                if (value)
                {
                    innerCallCount++;
                }
                else
                {
                    if (innerCallCount > 0ul)
                    {
                        innerCallCount--;
                    }
                }
            }
        }
    }
}
