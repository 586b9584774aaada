/*
 * Builds error message 610 for the ECUDiagnostics2 module, shown modelessly, with two
 * caller-supplied values attached as parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_MEASUREMENT_RESULT_HAS_AN_ERROR : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Error description</param>
        /// <param name="param2">Error description</param>
        public IDS_MEASUREMENT_RESULT_HAS_AN_ERROR(object param1, object param2) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 610;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is always added before param2; swapping these calls would change the order in
            // which the message holds the two values.
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
}
