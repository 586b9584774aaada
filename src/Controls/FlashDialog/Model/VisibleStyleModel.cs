using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A row of the flash dialog whose text color shows whether it can be edited.
    /// </summary>
    public abstract class VisibleStyleModel : INotifyPropertyChanged
    {
        private Brush foregroundColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisibleStyleModel"/> class with its default colors.
        /// </summary>
        protected VisibleStyleModel()
        {
            // This virtual call runs an override before the derived constructor's body, so an
            // override must not depend on fields that body sets.
            this.SetColorDefault();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public Brush ForegroundColor
        {
            get { return this.foregroundColor; }
            // Raised on every set, even when the same brush is set again.
            set { this.foregroundColor = value; this.NotifyPropertyChanged("ForegroundColor"); }
        }

        /// <summary>
        /// Sets the default colors; derived rows choose by their editable state.
        /// </summary>
        public virtual void SetColorDefault()
        {
            // The system's control text brush, so the default follows the system colors.
            this.ForegroundColor = SystemColors.ControlTextBrush;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for the given property.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes on a change of a contained object as a change of this row.
        /// </summary>
        /// <param name="sender">The contained object.</param>
        /// <param name="e">The changed property.</param>
        protected void NotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes on the same property name, so the view sees the change only if this row has a
            // property of that name.
            this.NotifyPropertyChanged(e.PropertyName);
        }
    }
}
