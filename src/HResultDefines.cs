/*
 * Defines one unsigned HRESULT-style error code, named for job cancellation.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    internal class HResultDefines
    {
        public static uint IN2S_ERROR_JOB_CANCEL = 0x80040948;
    }
}
