using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A flash session of the selected logical link, as the flash dialog offers it.
    /// </summary>
    public class FlashSession : IComparable<FlashSession>
    {
        /// <summary>Gets or sets the short name.</summary>
        public string ShortName { get; set; }

        /// <summary>Gets or sets the long name.</summary>
        public string LongName { get; set; }

        /// <summary>Gets or sets the display name.</summary>
        public string DisplayName { get; set; }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>
        /// Compares to another flash session by display name.
        /// </summary>
        /// <param name="other">The other flash session.</param>
        /// <returns>See <see cref="string.Compare(string, string)"/>.</returns>
        public int CompareTo(FlashSession other)
        {
            // string.Compare puts a null string before any other, so a null other or a null
            // display name sorts first. The comparison uses the current culture.
            return string.Compare(this.DisplayName, other?.DisplayName);
        }

        public override string ToString()
        {
            // Lists that show the object itself show the display name, which is null until it is
            // set.
            return this.DisplayName;
        }
    }
}
