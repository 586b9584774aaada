/*
 * Builds a parameterless error message with code 714 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NO_RESULT_RECEIVED_FROM_SECURITY_ACCESS_JOB : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_NO_RESULT_RECEIVED_FROM_SECURITY_ACCESS_JOB() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // This code is the one assigned value that differs from the other parameterless
            // messages beside it.
            base.MessageCode = 714;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
