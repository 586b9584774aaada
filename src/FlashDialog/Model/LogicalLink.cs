using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A logical link the flash dialog offers for flashing.
    /// </summary>
    public class LogicalLink : IComparable<LogicalLink>
    {
        public string Description { get; set; }

        public string DisplayName { get; set; }

        public string ShortName { get; set; }

        /// <summary>
        /// Compares the logical links by their display names.
        /// </summary>
        /// <param name="other">The other logical link.</param>
        /// <returns>See <see cref="string.Compare(string, string)"/>.</returns>
        public int CompareTo(LogicalLink other)
        {
            return string.Compare(this.DisplayName, other?.DisplayName);
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
