using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// A flash session of a logical link the flash dialog offers.
    /// </summary>
    public class FlashSession : IComparable<FlashSession>
    {
        public string Description { get; set; }

        public string DisplayName { get; set; }

        public string LongName { get; set; }

        public string ShortName { get; set; }

        /// <summary>
        /// Compares the flash sessions by their display names.
        /// </summary>
        /// <param name="other">The other flash session.</param>
        /// <returns>See <see cref="string.Compare(string, string)"/>.</returns>
        public int CompareTo(FlashSession other)
        {
            return string.Compare(this.DisplayName, other?.DisplayName);
        }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
