using System;
using System.Globalization;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A result of a flash session: a response parameter with the time it arrived, or a message about the session.
    /// </summary>
    public class OutputParameter : ParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputParameter"/> class for a response parameter.
        /// </summary>
        /// <param name="time">The time the response arrived.</param>
        /// <param name="isTextValue">Whether the value is a text (not a byte field).</param>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        public OutputParameter(DateTime time, bool isTextValue, string name, string value)
            : base(name, value)
        {
            this.Time = time.ToString("T", CultureInfo.CurrentCulture);
            this.IsTextValue = isTextValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputParameter"/> class for a message about the session.
        /// </summary>
        /// <param name="message">The message.</param>
        public OutputParameter(string message)
            : base(message, string.Empty)
        {
            this.Time = string.Empty;
            this.IsTextValue = true;
        }

        public bool IsTextValue { get; }

        public string Time { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Time) ? base.ToString() : this.Time + "\t" + base.ToString();
        }
    }
}
