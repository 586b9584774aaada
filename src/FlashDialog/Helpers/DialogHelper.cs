using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Helpers
{
    /// <summary>
    /// Enables and disables the owner window of a dialog that is shown modeless but shall act modal.
    /// </summary>
    internal static class DialogHelper
    {
        /// <summary>
        /// Enables or disables mouse and keyboard input to a window.
        /// </summary>
        /// <param name="windowHandle">The handle of the window.</param>
        /// <param name="enable">True to enable the window, false to disable it.</param>
        /// <returns>True if the window was disabled before.</returns>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnableWindow(IntPtr windowHandle, [MarshalAs(UnmanagedType.Bool)] bool enable);

        /// <summary>
        /// Gets whether a window takes mouse and keyboard input.
        /// </summary>
        /// <param name="windowHandle">The handle of the window.</param>
        /// <returns>True if the window is enabled.</returns>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowEnabled(IntPtr windowHandle);
    }
}
