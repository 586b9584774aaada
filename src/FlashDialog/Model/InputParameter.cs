namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// An input parameter of a flash session as it is listed with the results.
    /// </summary>
    public class InputParameter : ParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputParameter"/> class.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public InputParameter(string name, string value)
            : base(name, value)
        {
        }
    }
}
