/*
 * Builds error message 613 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_REQUEST_PARAMETER_NOT_FOUND : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">name of the missing parameter</param>
        public IDS_REQUEST_PARAMETER_NOT_FOUND(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 613;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is handed to AddParameter as an unchecked object, after all fixed settings
            // are assigned.
            base.AddParameter(param1);
        }
    }
}
