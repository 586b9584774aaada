/*
 * Draws a boolean property-grid cell as a themed checkbox on the left, plus a row of status icons
 * at the right edge for custom informations, errors, warnings and informations from an
 * IPropertyAdditionalInformationsProvider. Draw lays the icons out from right to left and
 * remembers where each one landed. OnMouseMove passes the mouse position to SetToolTip, which
 * hit-tests those rectangles and shows the matching messages as a tooltip on the parent control.
 * The mouse handlers keep two flags that pick the hot and pressed checkbox looks on the next Draw.
 * Releasing the left button, or pressing Space or Return, toggles the value.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using torneTec.Visualization.PropertyGrid;

    /// <summary>
    /// Custom boolean drawing cell for property grids to show custom images for errors, warnings and information.
    /// </summary>
    public class WarningCheckboxPropertyGridDrawingCell : GridCellContentBase
    {
        /// <summary>
        /// Separator placed between messages of the error, warning and information lists within one
        /// tooltip.
        /// </summary>
        private const string PropertySeperatorString = "\n";

        /// <summary>
        /// Bounds of each custom image from the last Draw, mapped to its tooltip text; rebuilt on
        /// every Draw that has a provider.
        /// </summary>
        private readonly Dictionary<Rectangle, string> customInformationRectangles;
        private readonly ToolTip tip;
        /// <summary>
        /// Hit-test area of the error icon, set by Draw and read by SetToolTip; an empty Rectangle
        /// contains no point, so nothing matches before the first draw.
        /// </summary>
        private Rectangle errorsRectangle;
        /// <summary>
        /// Scaled copy of the system error icon, created on first use in Draw and reused
        /// afterwards.
        /// </summary>
        private Image errorIcon;
        private IPropertyAdditionalInformationsProvider informationsProvider;
        private Rectangle infosRectangle;
        /// <summary>
        /// True while the left button is held down on the cell; selects the pressed checkbox look.
        /// </summary>
        private bool mouseClicked;
        /// <summary>
        /// True between mouse enter and leave; selects the hot checkbox look.
        /// </summary>
        private bool mouseOver;
        private string propertyName;

        private Rectangle warningsRectangle;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningCheckboxPropertyGridDrawingCell"/> class.
        /// </summary>
        public WarningCheckboxPropertyGridDrawingCell()
        {
            this.mouseOver = false;
            this.mouseClicked = false;
            this.tip = new ToolTip();
            this.informationsProvider = null;
            this.propertyName = string.Empty;
            this.customInformationRectangles = new Dictionary<Rectangle, string>();
            this.errorsRectangle = new Rectangle();
            this.warningsRectangle = new Rectangle();
            this.infosRectangle = new Rectangle();
        }

        /// <summary>
        /// Gets the informations provider.
        /// </summary>
        private IPropertyAdditionalInformationsProvider InformationsProvider
        {
            // Casts only the first reflected object; if it is not a provider, the result stays
            // null and the cast is tried again on every access.
            get
            {
                if (this.informationsProvider == null)
                {
                    this.informationsProvider = this.PropertyHolder.ReflectedObjects[0] as IPropertyAdditionalInformationsProvider;
                }

                return this.informationsProvider;
            }
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        private string PropertyName
        {
            get
            {
                // An empty cached name is read again from the PropertyDescriptor, so the
                // descriptor is consulted until it yields a non-empty name.
                if (string.IsNullOrEmpty(this.propertyName))
                {
                    this.propertyName = this.PropertyHolder.PropertyDescriptor.Name;
                }

                return this.propertyName;
            }
        }

        /// <summary>
        /// Draws the specified e.
        /// </summary>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        public override void Draw(PaintEventArgs e)
        {
            // The property value must be a bool for this cast to succeed.
            bool cellValue = (bool)this.PropertyHolder.Value;

            CheckBoxState state;

            // Read-only takes precedence over mouse state, then pressed over hot. Example:
            // editable, hovered, left button held, value true gives CheckedPressed.
            if (this.PropertyHolder.IsReadOnly)
            {
                state = cellValue ? CheckBoxState.CheckedDisabled : CheckBoxState.UncheckedDisabled;
            }
            else if (this.mouseOver)
            {
                if (this.mouseClicked)
                {
                    state = cellValue ? CheckBoxState.CheckedPressed : CheckBoxState.UncheckedPressed;
                }
                else
                {
                    state = cellValue ? CheckBoxState.CheckedHot : CheckBoxState.UncheckedHot;
                }
            }
            else
            {
                state = cellValue ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
            }

            Size checkBoxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);

            // Centres the glyph vertically. Example: bounds Y 100, height 20, glyph height 13
            // gives 100 + (20 - 13) / 2 = 103, with integer division dropping the half pixel.
            int upperY = this.Cell.Bounds.Y + ((this.Cell.Bounds.Height - checkBoxSize.Height) / 2);

            // The checkbox sits 2 pixels from the left edge of the cell.
            int currentX = this.Cell.Bounds.X + 2;

            Point location = new Point(currentX, upperY);

            CheckBoxRenderer.DrawCheckBox(e.Graphics, location, state);

            if (this.InformationsProvider != null)
            {
                Image errorImage = DiagDeviceExtension2Resources.Warning;
                Image infoImage = DiagDeviceExtension2Resources.Information;
                // The error icon is the system error icon resized to the Warning resource size, so
                // the icons share one height and line up on upperY.
                Image customImage = this.errorIcon ?? (this.errorIcon = new Bitmap(SystemIcons.Error.ToBitmap(), errorImage.Size));

                upperY = this.Cell.Bounds.Y + ((this.Cell.Bounds.Height - errorImage.Height) / 2);

                // Icons are laid out right to left, starting 2 pixels inside the right edge;
                // before each icon is drawn, currentX moves left by its width plus a 4 pixel gap.
                // Example: X 0, width 200 and a 16 pixel image put its left edge at 198 - 20 =
                // 178.
                currentX = this.Cell.Bounds.X + this.Cell.Bounds.Width - 2;

                // Cleared so hit testing only sees the images from this layout.
                this.customInformationRectangles.Clear();

                foreach (var item in this.InformationsProvider.GetCustomInformations(this.PropertyName))
                {
                    // Entries without an image take no space and get no tooltip rectangle.
                    if (item.Item1 != null)
                    {
                        currentX -= item.Item1.Width + 4;

                        e.Graphics.DrawImage(item.Item1, currentX, upperY);

                        this.customInformationRectangles.Add(new Rectangle(currentX, upperY, item.Item1.Width, item.Item1.Height), item.Item2);
                    }
                }

                // After the custom images come errors, then warnings, then informations, so the
                // informations icon ends up leftmost.
                if (this.InformationsProvider.GetErrors(this.PropertyName).Any())
                {
                    currentX -= customImage.Width + 4;
                    e.Graphics.DrawImage(customImage, currentX, upperY);
                    this.errorsRectangle = new Rectangle(currentX, upperY, customImage.Width, customImage.Height);
                }

                if (this.InformationsProvider.GetWarnings(this.PropertyName).Any())
                {
                    currentX -= errorImage.Width + 4;
                    e.Graphics.DrawImage(errorImage, currentX, upperY);
                    this.warningsRectangle = new Rectangle(currentX, upperY, errorImage.Width, errorImage.Height);
                }

                if (this.InformationsProvider.GetInformations(this.PropertyName).Any())
                {
                    currentX -= infoImage.Width + 4;
                    e.Graphics.DrawImage(infoImage, currentX, upperY);
                    this.infosRectangle = new Rectangle(currentX, upperY, infoImage.Width, infoImage.Height);
                }
            }
        }

        /// <summary>
        /// Called when [key up].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        public override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Keyboard toggle for the focused cell, equivalent to a mouse click.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                this.SetNewValue();
            }
        }

        /// <summary>
        /// Called when [mouse down].
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                // Only the left button counts, matching OnMouseUp, which clears this flag and
                // toggles.
                this.mouseClicked = true;
            }
        }

        /// <summary>
        /// Called when [mouse enter].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseOver = true;
        }

        /// <summary>
        /// Called when [mouse leave].
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseOver = false;

            // Checks the field rather than InformationsProvider, so leaving the cell does not
            // trigger the provider lookup.
            if (this.informationsProvider != null)
            {
                this.tip.RemoveAll();
            }
        }

        /// <summary>
        /// Called when [mouse move].
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            this.SetToolTip(e.Location);
        }

        /// <summary>
        /// Called when [mouse up].
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        public override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                this.mouseClicked = false;
                // Toggling on release rather than on press means one full left click flips the
                // value once.
                this.SetNewValue();
            }
        }

        /// <summary>
        /// Sets the new value.
        /// </summary>
        private void SetNewValue()
        {
            // Read-only properties ignore clicks and keys; otherwise the current value is negated
            // and written through SetSingleValue at index 0.
            if (!this.PropertyHolder.IsReadOnly)
            {
                bool cellValue = (bool)this.PropertyHolder.Value;

                this.PropertyHolder.SetSingleValue(0, !cellValue);
            }
        }

        /// <summary>
        /// Sets the tooltip.
        /// </summary>
        /// <param name="mouseLocation">The mouse location.</param>
        private void SetToolTip(Point mouseLocation)
        {
            if (this.InformationsProvider != null)
            {
                StringBuilder text = new StringBuilder();

                string propertyName = this.PropertyName;

                bool firstItem = true;

                // Each list is added only when the mouse lies in that icon's rectangle; firstItem
                // is shared, so messages are joined with the separator across lists too.
                if (this.errorsRectangle.Contains(mouseLocation))
                {
                    foreach (string error in this.InformationsProvider.GetErrors(propertyName))
                    {
                        if (!firstItem)
                        {
                            text.Append(PropertySeperatorString);
                        }

                        text.Append(error);
                        firstItem = false;
                    }
                }

                if (this.warningsRectangle.Contains(mouseLocation))
                {
                    foreach (string warning in this.InformationsProvider.GetWarnings(propertyName))
                    {
                        if (!firstItem)
                        {
                            text.Append(PropertySeperatorString);
                        }

                        text.Append(warning);
                        firstItem = false;
                    }
                }

                if (this.infosRectangle.Contains(mouseLocation))
                {
                    foreach (string info in this.InformationsProvider.GetInformations(propertyName))
                    {
                        if (!firstItem)
                        {
                            text.Append(PropertySeperatorString);
                        }

                        text.Append(info);
                        firstItem = false;
                    }
                }

                // Custom texts are appended without a separator, directly after any list messages.
                foreach (Rectangle rect in this.customInformationRectangles.Keys)
                {
                    if (rect.Contains(mouseLocation))
                    {
                        text.Append(this.customInformationRectangles[rect]);
                    }
                }

                // Replaces the tooltip only when the text has changed, so moving within one icon
                // does not reset it; over no icon the text is empty and the tooltip is set to that
                // empty text.
                if (!this.tip.GetToolTip(this.ParentControl).Equals(text.ToString()))
                {
                    this.tip.RemoveAll();
                    this.tip.SetToolTip(this.ParentControl, text.ToString());
                }
            }
        }
    }
}
