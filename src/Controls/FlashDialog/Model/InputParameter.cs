namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A flash job input parameter with the value it was executed with, shown in the results.
    /// </summary>
    public class InputParameter : ParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputParameter"/> class.
        /// </summary>
        /// <param name="name">The display name of the parameter (empty for a blank line).</param>
        /// <param name="value">The displayed value.</param>
        public InputParameter(string name, string value)
            : base(name, value)
        {
        }
    }
}
