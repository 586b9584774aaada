/*
 * Builds error message 607 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_SIGNALNAME_NOT_FOUND_IN_RASTER : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Signal Name</param>
        public IDS_SIGNALNAME_NOT_FOUND_IN_RASTER(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 607;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The single value is added last and forwarded as given, with no type or null check.
            base.AddParameter(param1);
        }
    }
}
