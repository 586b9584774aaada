/*
 * Builds a parameterless error message with code 605 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NO_DATA_HANDLER_OBJECT : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_NO_DATA_HANDLER_OBJECT() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // With no constructor arguments, every instance carries the same settings and no
            // parameters.
            base.MessageCode = 605;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
