using System.Runtime.InteropServices;
using torneTec.MessageHandlerWrapper.Interfaces;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handles the errors of the diagnostics device.
    /// </summary>
    public interface IErrorHandler
    {
        /// <summary>Gets the message handler wrapper.</summary>
        IMessageHandlerWrapper MessagesHandlerWrapper { get; }

        /// <summary>Reports a COM exception of the device, unless device error messages are suppressed.</summary>
        /// <param name="ex">The exception.</param>
        /// <param name="functionName">The function that failed.</param>
        void HandleCOMException(COMException ex, string functionName);

        /// <summary>Ends one suppression of device error messages.</summary>
        void ShowDeviceErrorMessages();

        /// <summary>Suppresses device error messages until <see cref="ShowDeviceErrorMessages"/>.</summary>
        void SuppressDeviceErrorMessages();
    }
}
