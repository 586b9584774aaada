/*
 * Builds a parameterless error message with code 707 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_WRITE_OPERATION_FAILED2 : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_WRITE_OPERATION_FAILED2() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // No parameters are added, so every instance holds identical settings.
            base.MessageCode = 707;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
