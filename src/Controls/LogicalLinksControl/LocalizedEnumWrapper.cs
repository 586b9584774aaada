/*
 * Pairs an arbitrary value with display text so combo items can show localized text while binding
 * to the value. Equality and hashing use only the value.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
    public class LocalizedEnumWrapper
    {
        /// <summary>
        /// These must match the property names DisplayString and Value, since combo columns bind
        /// through them by name.
        /// </summary>
        public const string DisplayMember = "DisplayString";
        public const string ValueMember = "Value";

        private string displayString;

        private object value;

        public LocalizedEnumWrapper(object value, string displayString)
        {
            this.value = value;
            this.displayString = displayString;
        }

        public string DisplayString
        {
            get => displayString;
            set => displayString = value;
        }

        public object Value
        {
            get => value;
            set => this.value = value;
        }

        public override bool Equals(object? obj)
        {
            // Wrappers with the same value but different text are equal, so a cell's value finds
            // its item.
            return obj is LocalizedEnumWrapper wrapper && value.Equals(wrapper.Value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the display text when no DisplayMember is set.
            return displayString;
        }
    }
}
