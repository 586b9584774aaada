/*
 * Builds error message 612 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NOT_ALL_CUSTOM_PROPERTIES_WERE_READ : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Message text</param>
        public IDS_NOT_ALL_CUSTOM_PROPERTIES_WERE_READ(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 612;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is typed as object and handed on unchanged, so the constructor puts no
            // constraint on its content.
            base.AddParameter(param1);
        }
    }
}
