/*
 * Builds a parameterless error message with code 701 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_STRING3 : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_STRING3() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Only this code distinguishes the message from siblings that share its module name
            // and numbers.
            base.MessageCode = 701;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
