namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A line of the flash dialog's results: a name with its value, which the user can select and copy.
    /// </summary>
    public abstract class ParameterBase : ViewModelBase
    {
        private bool isSelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBase"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        protected ParameterBase(string name, string value)
        {
            // Name and Value are fixed at construction, so only IsSelected needs to notify the
            // view.
            this.Name = name;
            this.Value = value;
        }

        /// <summary>Gets the name.</summary>
        public string Name { get; }

        /// <summary>Gets the value.</summary>
        public string Value { get; }

        /// <summary>
        /// Gets or sets whether the line is selected (copied by the copy command).
        /// </summary>
        public bool IsSelected
        {
            get { return this.isSelected; }
            // Raised on every set, even when the value is unchanged.
            set { this.isSelected = value; this.OnPropertyChanged("IsSelected"); }
        }

        public override string ToString()
        {
            // With Name "Voltage" and Value "12.1" this gives "Voltage", a tab and "12.1". A null
            // or empty value gives the name alone, so a blank line copies as an empty string.
            return string.IsNullOrEmpty(this.Value) ? this.Name : this.Name + "\t" + this.Value;
        }
    }
}
