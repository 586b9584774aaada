using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A name of a flash job parameter (its name or its path) with display name and description.
    /// </summary>
    public class FlashSessionParameter : INotifyPropertyChanged
    {
        private string description;
        private string displayName;
        private string shortName;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Description"));
            }
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set
            {
                this.displayName = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DisplayName"));
            }
        }

        public string ShortName
        {
            get { return this.shortName; }
            set
            {
                this.shortName = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ShortName"));
            }
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
