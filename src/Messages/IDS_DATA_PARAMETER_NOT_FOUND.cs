/*
 * Builds an error-severity message for the ECUDiagnostics2 module with code 706, shown modelessly,
 * carrying one caller-supplied value as its only parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_DATA_PARAMETER_NOT_FOUND : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Parameter name</param>
        public IDS_DATA_PARAMETER_NOT_FOUND(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 706;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is typed as object and passed on with no check here, so any value, null
            // included, reaches AddParameter unchanged.
            base.AddParameter(param1);
        }
    }
}
