/*
 * Builds a parameterless error message with code 710 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_EXCEPTION_WHILE_PARSING_SAFEARRAY : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_EXCEPTION_WHILE_PARSING_SAFEARRAY() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // This code is the value that separates the message from siblings sharing its module
            // name and numbers.
            base.MessageCode = 710;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
