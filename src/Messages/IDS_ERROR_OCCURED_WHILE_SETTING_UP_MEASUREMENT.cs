/*
 * Builds a parameterless error message with code 606 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_OCCURED_WHILE_SETTING_UP_MEASUREMENT : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_ERROR_OCCURED_WHILE_SETTING_UP_MEASUREMENT() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // No parameters are added, so callers cannot attach detail to this message through its
            // constructor.
            base.MessageCode = 606;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
