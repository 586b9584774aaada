/*
 * Builds a parameterless error message with code 725 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_OCCURED_WHILE_CONVERTING_STRING_TO_BYTEFILED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_ERROR_OCCURED_WHILE_CONVERTING_STRING_TO_BYTEFILED() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Apart from this code, the values set here are the same as in the class using code
            // 724.
            base.MessageCode = 725;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
