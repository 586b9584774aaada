using System;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Used to preserve the selected display type, even if no diag device is open.
    /// </summary>
    public static class StaticDisplayDefaultsHelper
    {
        /// <summary>
        /// The <see cref="DisplayNameFlags"/> provider function.
        /// </summary>
        private static Func<DisplayNameFlags> displayNameProviderFunction;

        /// <summary>
        /// The last used <see cref="DisplayNameFlags"/>.
        /// </summary>
        private static DisplayNameFlags lastDisplayNameFlag;

        /// <summary>
        /// Gets the active DiplayName type.
        /// </summary>
        /// <value>The display name type.</value>
        public static DisplayNameFlags DisplayNameType
        {
            get
            {
                // Every read queries the provider and caches the result. Without a provider, the
                // last cached value is returned, which is default(DisplayNameFlags) before any
                // provider was set.
                lastDisplayNameFlag = displayNameProviderFunction != null ? displayNameProviderFunction() : lastDisplayNameFlag;
                return lastDisplayNameFlag;
            }
        }

        /// <summary>
        /// Sets the provider function to receive the current <see cref="DisplayNameFlags"/>.
        /// </summary>
        /// <param name="getCurrentDisplayName">Name of the get current display.</param>
        public static void Init(Func<DisplayNameFlags> getCurrentDisplayName)
        {
            // Passing null removes the provider; later reads then return the last value it
            // produced.
            displayNameProviderFunction = getCurrentDisplayName;
        }
    }
}
