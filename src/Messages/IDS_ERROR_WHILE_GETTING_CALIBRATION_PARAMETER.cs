/*
 * Builds error message 702 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_WHILE_GETTING_CALIBRATION_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Getting Operation</param>
        public IDS_ERROR_WHILE_GETTING_CALIBRATION_PARAMETER(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 702;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The single argument is forwarded as given; the constructor itself neither formats
            // nor validates it.
            base.AddParameter(param1);
        }
    }
}
