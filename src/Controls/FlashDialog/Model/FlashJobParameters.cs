/*
 * Keeps FlashJobParameter items in a list that notifies listeners whenever its contents change.
 */
using System.Collections.ObjectModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    public class FlashJobParameters : ObservableCollection<FlashJobParameter>
    {
        public FlashJobParameters() : base()
        {
        }

    }
}
