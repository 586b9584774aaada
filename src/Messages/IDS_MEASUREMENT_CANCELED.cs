/*
 * Builds a parameterless error message with code 611 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_MEASUREMENT_CANCELED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_MEASUREMENT_CANCELED() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Severity is fixed to error by the base constructor call, not by anything set here.
            base.MessageCode = 611;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
