using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A result of the flash session: a response parameter with its time, or a message.
    /// </summary>
    public class OutputParameter : ParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputParameter"/> class for a response parameter.
        /// </summary>
        /// <param name="time">The time of the response.</param>
        /// <param name="isTextValue">False if the value is binary data.</param>
        /// <param name="name">The display name of the parameter.</param>
        /// <param name="value">The value.</param>
        public OutputParameter(DateTime time, bool isTextValue, string name, string value)
            : base(name, value)
        {
            // The message constructor passes DateTime.Now here, so a message carries the local
            // time it was created, not a response time.
            this.Time = time;
            // Messages always pass true; only response parameters can be marked as binary.
            this.IsTextValue = isTextValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputParameter"/> class for a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public OutputParameter(string message)
            : this(DateTime.Now, true, message, string.Empty)
        {
        }

        /// <summary>Gets the time of the result.</summary>
        public DateTime Time { get; }

        /// <summary>Gets whether the value is text (not binary data).</summary>
        public bool IsTextValue { get; }

        public override string ToString()
        {
            // A message at 14:03:07.125 gives "14:03:07.125", a tab and the message. The empty
            // value adds no trailing tab.
            return this.Time.ToString("HH:mm:ss.fff") + "\t" + base.ToString();
        }
    }
}
