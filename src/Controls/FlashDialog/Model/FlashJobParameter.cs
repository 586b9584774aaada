using System;
using System.Collections.Generic;
using System.Windows;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog.Model
{
    /// <summary>
    /// Used to wrap the flash job parameter for the GUI.
    /// </summary>
    public class FlashJobParameter : VisibleStyleModel, IComparable<FlashJobParameter>
    {
        /// <summary>
        /// These are property names passed to NotifyPropertyChanged. Each must match its property's
        /// name exactly, or bindings on that property will not update.
        /// </summary>
        public const string DATATYPE = "DataType";
        public const string DISPLAYMODEFLAGS = "DisplayModeFlags";
        public const string DISPLAYVALUE = "DisplayValue";
        public const string MAXVALUE = "MaxValue";
        public const string MINVALUE = "MinValue";
        public const string NAME = "Name";
        public const string PATH = "Path";
        public const string RANGE = "Range";
        public const string READONLY = "ReadOnly";
        public const string UNIT = "Unit";
        public const string VALUE = "Value";
        public const string VALUES = "Values";
        public const string WRITEABLE = "Writeable";
        private string dataType;
        private DisplayModeFlags displayModeFlags;
        private string displayValue;
        private object maxValue;
        private object minValue;
        /// <summary>
        /// Name and Path are created once and never replaced, so bindings to their members stay
        /// valid for the object's lifetime.
        /// </summary>
        private readonly FlashSessionParameter name = new FlashSessionParameter();
        private readonly FlashSessionParameter path = new FlashSessionParameter();
        private string range;
        private bool readOnly;
        private string unit;
        private object value;
        private readonly List<object> values = new List<object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FlashJobParameter"/> class.
        /// </summary>
        public FlashJobParameter()
        {
            // Change events from Name and Path are routed into this object's
            // NotifyPropertyChanged. Both are owned by this instance, so the subscriptions never
            // need to be removed.
            this.name.PropertyChanged += this.NotifyPropertyChanged;
            this.path.PropertyChanged += this.NotifyPropertyChanged;
        }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public string DataType
        {
            get
            {
                return this.dataType;
            }

            set
            {
                // value must not be null, because StartsWith on null throws
                // NullReferenceException. Replace removes every occurrence of "A_", not only the
                // leading one; for example, "A_UINT32" becomes "UINT32".
                if (value.StartsWith("A_"))
                {
                    value = value.Replace("A_", string.Empty);
                }

                this.dataType = value;
                this.NotifyPropertyChanged(DATATYPE);
            }
        }

        /// <summary>
        /// Gets or sets the display mode flags.
        /// </summary>
        /// <value>The display mode flags.</value>
        public DisplayModeFlags DisplayModeFlags
        {
            get
            {
                return this.displayModeFlags;
            }

            set
            {
                this.displayModeFlags = value;
                this.NotifyPropertyChanged(DISPLAYMODEFLAGS);
            }
        }

        /// <summary>
        /// Gets or sets the display value.
        /// </summary>
        /// <value>The display value.</value>
        public string DisplayValue
        {
            get
            {
                return this.displayValue;
            }

            set
            {
                this.displayValue = value;
                this.NotifyPropertyChanged(DISPLAYVALUE);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public object MaxValue
        {
            get
            {
                return this.maxValue;
            }

            set
            {
                this.maxValue = value;
                this.NotifyPropertyChanged(MAXVALUE);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public object MinValue
        {
            get
            {
                return this.minValue;
            }

            set
            {
                this.minValue = value;
                this.NotifyPropertyChanged(MINVALUE);
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public FlashSessionParameter Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public FlashSessionParameter Path
        {
            get
            {
                return this.path;
            }
        }

        /// <summary>
        /// Gets or sets the range.
        /// </summary>
        /// <value>The range.</value>
        public string Range
        {
            get
            {
                return this.range;
            }

            set
            {
                this.range = value;
                this.NotifyPropertyChanged(RANGE);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is [read only].
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }

            set
            {
                // The field is set first because SetColorDefault reads readOnly. Writeable is
                // raised as well because it is derived from the same field.
                this.readOnly = value;
                this.SetColorDefault();
                this.NotifyPropertyChanged("ReadOnly");
                this.NotifyPropertyChanged("Writeable");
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
                return this.DisplayValue;
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit
        {
            get
            {
                return this.unit;
            }

            set
            {
                this.unit = value;
                this.NotifyPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
                this.NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>The values.</value>
        public List<object> Values
        {
            get
            {
                // Values is a plain list with no change notification.
                // FlashJobParameterValueTemplateSelector reads its Count when it picks ComboBox or
                // TextBox, so fill it before the parameter is displayed.
                return this.values;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FlashJobParameter"/> is writeable.
        /// </summary>
        /// <value><c>true</c> if writeable; otherwise, <c>false</c>.</value>
        public bool Writeable
        {
            get
            {
                return !this.readOnly;
            }
        }

        /// <summary>
        /// Set the foreground color depending on editable state.
        /// </summary>
        public override void SetColorDefault()
        {
            base.SetColorDefault();

            // Read-only parameters are grayed and writeable ones use the normal text color. This
            // is the opposite sense from FlashDataBlockItem, where gray marks blocks that are not
            // late bound.
            this.ForegroundColor = this.readOnly ? SystemColors.GrayTextBrush : SystemColors.ControlTextBrush;
        }

        /// <summary>
        /// Compares this object to another FlashJobParameter object by the display name.
        /// </summary>
        /// <param name="other">The other FlashJobParameter.</param>
        /// <returns>See <see cref="string.CompareTo"/>.</returns>
        int IComparable<FlashJobParameter>.CompareTo(FlashJobParameter other)
        {
            // Sorts by Name.DisplayName using a culture-sensitive comparison. other must not be
            // null.
            return string.Compare(this.Name.DisplayName, other.Name.DisplayName);
        }
    }
}
