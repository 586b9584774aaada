using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// The names of a flash job parameter (its name or its path).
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

        /// <summary>Gets or sets the description.</summary>
        public string Description
        {
            get { return this.description; }
            // Raised on every set, even when the value is unchanged. Each name passed must match
            // its property's name exactly, or bound views will not update.
            set { this.description = value; this.OnPropertyChanged("Description"); }
        }

        /// <summary>Gets or sets the display name.</summary>
        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; this.OnPropertyChanged("DisplayName"); }
        }

        /// <summary>Gets or sets the short name.</summary>
        public string ShortName
        {
            get { return this.shortName; }
            set { this.shortName = value; this.OnPropertyChanged("ShortName"); }
        }

        public override string ToString()
        {
            // Null until DisplayName is set.
            return this.DisplayName;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers this does nothing. The handler is read once, so a handler
            // removed meanwhile cannot cause a null call.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
