/*
 * Builds a parameterless error message for the ECUDiagnostics2 module with message code 700, shown
 * as a modeless dialog.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_END_OF_MEASUREMENT : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public IDS_END_OF_MEASUREMENT() : base(Severity.Error)
        {
            // Severity comes from the base constructor call, which runs before these assignments,
            // so every instance is an error.
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 700;
            base.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
