using System.ComponentModel;
using System.Drawing;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A row of the flash dialog whose text color shows whether it can be edited. The color is held as "#AARRGGBB"
    /// text, which the view's binding turns into a brush, so that the model runs where WPF does not.
    /// </summary>
    public abstract class VisibleStyleModel : INotifyPropertyChanged
    {
        /// <summary>The color of text that can be edited.</summary>
        protected static readonly string ControlTextColor = ToText(SystemColors.ControlText);

        /// <summary>The color of text that cannot be edited.</summary>
        protected static readonly string GrayTextColor = ToText(SystemColors.GrayText);

        private string foregroundColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="VisibleStyleModel"/> class with its default colors.
        /// </summary>
        protected VisibleStyleModel()
        {
            this.SetColorDefault();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the text color ("#AARRGGBB").
        /// </summary>
        public string ForegroundColor
        {
            get { return this.foregroundColor; }
            set { this.foregroundColor = value; this.NotifyPropertyChanged("ForegroundColor"); }
        }

        /// <summary>
        /// Sets the default colors; derived rows choose by their editable state.
        /// </summary>
        public virtual void SetColorDefault()
        {
            this.ForegroundColor = ControlTextColor;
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
            this.NotifyPropertyChanged(e.PropertyName);
        }

        private static string ToText(Color color)
        {
            return "#" + color.ToArgb().ToString("X8");
        }
    }
}
