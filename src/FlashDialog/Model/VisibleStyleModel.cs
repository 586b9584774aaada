using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// Base of the items the flash dialog shows in a foreground color that tells whether they can be edited.
    /// </summary>
    public abstract class VisibleStyleModel : INotifyPropertyChanged
    {
        private Brush foregroundColor;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the foreground color of the item.
        /// </summary>
        public Brush ForegroundColor
        {
            get { return this.foregroundColor; }
            set
            {
                this.foregroundColor = value;
                this.NotifyPropertyChanged("ForegroundColor");
            }
        }

        /// <summary>
        /// Sets the foreground color of an editable item.
        /// </summary>
        public virtual void SetColorDefault()
        {
            this.ForegroundColor = SystemColors.ControlTextBrush;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Passes the change of a part of the item on as a change of the item.
        /// </summary>
        /// <param name="sender">The changed part.</param>
        /// <param name="e">The event data.</param>
        protected void NotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }
    }
}
