/*
 * Builds a parameterless error message with code 720 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_GETTING_SUB_PARAMETERS_FAILED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_GETTING_SUB_PARAMETERS_FAILED() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // The constructor takes no arguments, so every instance carries identical settings and
            // no parameters.
            base.MessageCode = 720;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
