/*
 * COMException carrying a message and an HRESULT, thrown by ValidAccess when an invalidated object
 * is accessed.
 */
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    internal class InvalidAccessException : COMException
    {
        public InvalidAccessException(string message, int errorCode)
            : base(message, errorCode)
        {
        }
    }
}
