using System;
using System.Windows;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// Used to display flash data block information for the GUI.
    /// </summary>
    public class FlashDataBlockItem : VisibleStyleModel, IComparable<FlashDataBlockItem>
    {
        private string dataShortName;
        private string displayName;
        private string fileName;
        private bool lateBound;
        private string shortName;

        /// <summary>
        /// Gets or sets the data short name.
        /// </summary>
        /// <value>The data short name.</value>
        public string DataShortName
        {
            get { return this.dataShortName; }
            set 
            {
                this.dataShortName = value;
                this.NotifyPropertyChanged("DataShortName");
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get { return this.displayName; }
            set 
            {
                this.displayName = value;
                this.NotifyPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return this.fileName; }
            set 
            {
                this.fileName = value;
                this.NotifyPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Gets if the flash data block is not late bound (means not $LATE_BOUND).
        /// </summary>
        public bool IsNotLateBound
        {
            get { return !this.lateBound; }
        }

        /// <summary>
        /// Gets or sets if the flash data block is late bound (means $LATE_BOUND).
        /// </summary>
        public bool LateBound
        {
            get { return this.lateBound; }
            set
            {
                // The field is set before SetColorDefault because the color is derived from it.
                // IsNotLateBound is raised too because it is computed from the same field.
                this.lateBound = value;
                SetColorDefault();
                this.NotifyPropertyChanged("LateBound");
                this.NotifyPropertyChanged("IsNotLateBound");
            }
        }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        /// <value>The short name.</value>
        public string ShortName
        {
            get { return this.shortName; }
            set 
            {
                this.shortName = value;
                this.NotifyPropertyChanged("ShortName");
            }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <value>The tool tip.</value>
        public string ToolTip
        {
            get
            {
                return this.FileName;
            }
        }

        /// <summary>
        /// Set the foreground color depending on editable state.
        /// </summary>
        public override void SetColorDefault()
        {
            base.SetColorDefault();

            // Late-bound blocks use the normal text color and all others are grayed. This runs
            // after the base call, so it overrides any ForegroundColor the base sets.
            this.ForegroundColor = lateBound ? SystemColors.ControlTextBrush : SystemColors.GrayTextBrush;
        }

        /// <summary>
        /// A button whose Content is this item (see FlashDataFilesButtonClick) shows this text
        /// unless a template is applied.
        /// </summary>
        public override string ToString()
        {
            return "...";
        }

        #region IComparable<FlashDataBlockItem> Members

        /// <summary>
        /// Compares to other FlashDataBlockItem by display name.
        /// </summary>
        /// <param name="other">The other FlashDataBlockItem.</param>
        /// <returns>See <see cref="string.CompareTo"/>.</returns>
        int IComparable<FlashDataBlockItem>.CompareTo(FlashDataBlockItem other)
        {
            // This is an explicit implementation, reachable only through
            // IComparable<FlashDataBlockItem>, for example by List.Sort with the default comparer.
            // The comparison is culture-sensitive, and a null DisplayName sorts before any string.
            // other must not be null.
            return string.Compare(this.DisplayName, other.DisplayName);
        }
        #endregion
    }
}
