using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Helpers
{
    /// <summary>
    /// Enables and disables the owner window of the flash dialog while the dialog is modal.
    /// </summary>
    public static class DialogHelper
    {
        /// <summary>
        /// Enables or disables the input to a window.
        /// </summary>
        /// <param name="hWnd">The window; nothing happens for <see cref="IntPtr.Zero"/>.</param>
        /// <param name="enable">True to enable the window.</param>
        public static void EnableWindow(IntPtr hWnd, bool enable)
        {
            if (hWnd == IntPtr.Zero)
            {
                return;
            }

            try
            {
                NativeEnableWindow(hWnd, enable);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // no user32 (Mono): the window is a Windows Forms control or nothing
                var control = Control.FromHandle(hWnd);
                if (control != null)
                {
                    control.Enabled = enable;
                }
            }
        }

        /// <summary>
        /// Tells whether a window takes input.
        /// </summary>
        /// <param name="hWnd">The window; <see cref="IntPtr.Zero"/> counts as enabled.</param>
        /// <returns>True if the window is enabled.</returns>
        public static bool IsWindowEnabled(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero)
            {
                return true;
            }

            try
            {
                return NativeIsWindowEnabled(hWnd);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return Control.FromHandle(hWnd)?.Enabled ?? true;
            }
        }

        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        private static extern bool NativeEnableWindow(IntPtr hWnd, bool bEnable);

        [DllImport("user32.dll", EntryPoint = "IsWindowEnabled")]
        private static extern bool NativeIsWindowEnabled(IntPtr hWnd);
    }
}
