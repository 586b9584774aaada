/*
 * Builds error message 615 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_MEASUREMENT_OF_RASTER_CANCELED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Raster name</param>
        public IDS_MEASUREMENT_OF_RASTER_CANCELED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 615;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The argument is passed on as an object, unchecked, after all fixed settings are
            // assigned.
            base.AddParameter(param1);
        }
    }
}
