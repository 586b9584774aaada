/*
 * Builds a parameterless error message with code 711 for the ECUDiagnostics2 module, displayed as
 * a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NO_VALUES_FROM_VALUE_STORE : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_NO_VALUES_FROM_VALUE_STORE() : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Severity comes from the base constructor call; only this code varies from sibling
            // messages.
            base.MessageCode = 711;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
