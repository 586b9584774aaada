/*
 * Builds a parameterless error message with code 616 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_MEASUREMENT_CANCELED_BECAUSE_OF_FAILURE : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_MEASUREMENT_CANCELED_BECAUSE_OF_FAILURE() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Only this code and the class name differ from the parameterless message with code
            // 611.
            base.MessageCode = 616;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
