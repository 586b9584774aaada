using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_LOGICAL_LINK_NOT_FOUND message.
    /// </summary>
    public class IDS_LOGICAL_LINK_NOT_FOUND : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_LOGICAL_LINK_NOT_FOUND"/> class.
        /// </summary>
        public IDS_LOGICAL_LINK_NOT_FOUND(object param1) : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 904;
            this.DialogFormat = DialogFormat.ShowModeless;
            // The one argument is added as given, null included. 901 is the separate code for when
            // no links exist at all.
            base.AddParameter(param1);
        }
    }
}
