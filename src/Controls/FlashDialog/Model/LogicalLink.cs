using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A logical link the flash dialog offers.
    /// </summary>
    public class LogicalLink : IComparable<LogicalLink>
    {
        /// <summary>Gets or sets the short name.</summary>
        public string ShortName { get; set; }

        /// <summary>Gets or sets the display name.</summary>
        public string DisplayName { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>
        /// Compares to another logical link by display name.
        /// </summary>
        /// <param name="other">The other logical link.</param>
        /// <returns>See <see cref="string.Compare(string, string)"/>.</returns>
        public int CompareTo(LogicalLink other)
        {
            // string.Compare puts a null string before any other, so a null other or a null
            // display name sorts first.
            return string.Compare(this.DisplayName, other?.DisplayName);
        }

        public override string ToString()
        {
            // Lists that show the link itself show the display name, which may be null.
            return this.DisplayName;
        }
    }
}
