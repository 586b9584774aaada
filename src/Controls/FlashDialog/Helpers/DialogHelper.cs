using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Helpers
{
    /// <summary>
    /// Enables and disables the owner window of a dialog that is shown modeless but shall act modal.
    /// Where the system has no user32 (Mono on Linux), the enabled state of the windows is kept here.
    /// </summary>
    internal static class DialogHelper
    {
        private static readonly HashSet<IntPtr> DisabledWindows = new HashSet<IntPtr>();
        /// <summary>
        /// Latches after the first missing user32 or entry point. From then on every call goes
        /// straight to the set below, and the native call is never tried again.
        /// </summary>
        private static bool noUser32;

        /// <summary>
        /// Enables or disables mouse and keyboard input to a window.
        /// </summary>
        /// <param name="windowHandle">The handle of the window.</param>
        /// <param name="enable">True to enable the window, false to disable it.</param>
        /// <returns>True if the window was disabled before.</returns>
        public static bool EnableWindow(IntPtr windowHandle, bool enable)
        {
            if (!noUser32)
            {
                try
                {
                    return NativeMethods.EnableWindow(windowHandle, enable);
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    // Falls through to the set, so the call that found the library missing still
                    // gets an answer.
                    noUser32 = true;
                }
            }

            lock (DisabledWindows)
            {
                bool wasDisabled = DisabledWindows.Contains(windowHandle);
                if (enable)
                {
                    DisabledWindows.Remove(windowHandle);
                }
                else
                {
                    DisabledWindows.Add(windowHandle);
                }

                // Mirrors the native return value: true if the window was disabled before this
                // call. The set keeps no count, so one enable undoes any number of disables.
                return wasDisabled;
            }
        }

        /// <summary>
        /// Gets whether a window takes mouse and keyboard input.
        /// </summary>
        /// <param name="windowHandle">The handle of the window.</param>
        /// <returns>True if the window is enabled.</returns>
        public static bool IsWindowEnabled(IntPtr windowHandle)
        {
            if (!noUser32)
            {
                try
                {
                    return NativeMethods.IsWindowEnabled(windowHandle);
                }
                catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                {
                    noUser32 = true;
                }
            }

            lock (DisabledWindows)
            {
                // A handle that was never disabled through this class counts as enabled.
                return !DisabledWindows.Contains(windowHandle);
            }
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool EnableWindow(IntPtr windowHandle, [MarshalAs(UnmanagedType.Bool)] bool enable);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool IsWindowEnabled(IntPtr windowHandle);
        }
    }
}
