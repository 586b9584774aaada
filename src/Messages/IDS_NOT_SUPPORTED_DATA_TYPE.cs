/*
 * Builds error message 727 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NOT_SUPPORTED_DATA_TYPE : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Type</param>
        public IDS_NOT_SUPPORTED_DATA_TYPE(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 727;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The value is added as an object, unconverted, after all fixed settings are in place.
            base.AddParameter(param1);
        }
    }
}
