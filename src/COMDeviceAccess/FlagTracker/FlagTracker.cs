namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker
{
    /// <summary>
    /// Tracks if the flag has been changed.
    /// </summary>
    public class FlagTracker
    {
        /// <summary>
        /// The new value.
        /// </summary>
        private object newValue = null;

        /// <summary>
        /// The old value.
        /// </summary>
        private object oldValue = null;

        /// <summary>
        /// Gets the current value.
        /// </summary>
        /// <value>The current value.</value>
        public object CurrentValue
        {
            get
            {
                // A null new value means nothing is pending, so the old value is reported; for the
                // same reason, null itself can never become a pending value.
                if (newValue == null)
                {
                    return oldValue;
                }
                else
                {
                    return newValue;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the flag value has changed.
        /// </summary>
        public bool FlagChanged
        {
            get
            {
                // A change counts only when both values are set and they differ by both Equals and
                // numeric comparison. For example, old int 5 and new long 5 are not a change.
                if ((newValue == null) || (oldValue == null) || (newValue.Equals(oldValue)) || (NummericComparer.CompareNummeric(newValue, oldValue)))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        /// <value>The new value.</value>
        public object NewValue
        {
            get
            {
                return newValue;
            }

            set
            {
                this.newValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>The old value.</value>
        public object OldValue
        {
            get
            {
                return oldValue;
            }

            set
            {
                this.oldValue = value;
                // Setting a new baseline discards any pending new value.
                this.newValue = null;
            }
        }

        /// <summary>
        /// Returns whether the value is set and is the <see cref="CurrentValue"/>.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>
        /// True if the value is equal to the <see cref="CurrentValue"/>, otherwise false.
        /// </returns>
        public bool IsCurrentValueAndInitialized(object val)
        {
            // An uninitialized tracker returns false for any argument, including null.
            if (oldValue == null)
            {
                return false;
            }
            else if (newValue == null)
            {
                return oldValue.Equals(val);
            }

            return newValue.Equals(val);
        }

        /// <summary>
        /// Returns whether the value is set and is the <see cref="OldValue"/>.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>True if the value is equal to the <see cref="OldValue"/>, otherwise false</returns>
        public bool IsOldValueAndInitialized(object val)
        {
            return oldValue != null && oldValue.Equals(val);
        }

        /// <summary>
        /// Resets the flag.
        /// </summary>
        public void Reset()
        {
            // Commits the pending value as the new baseline; with nothing pending, the old value
            // stays.
            if (newValue != null)
            {
                this.oldValue = newValue;
            }

            newValue = null;
        }
    }
}
