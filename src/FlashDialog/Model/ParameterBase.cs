namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A line of the results of a flash session: a parameter with its value, which can be selected for copying.
    /// </summary>
    public abstract class ParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterBase"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        protected ParameterBase(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public bool IsSelected { get; set; }

        public string Name { get; }

        public string Value { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Value) ? this.Name : this.Name + "\t" + this.Value;
        }
    }
}
