using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage
{
    /// <summary>
    /// Represents a checkbox cell in a DataGridView that can optionally display warning, information, or custom icons
    /// with accompanying tooltips. Used to indicate validation status or additional context for a boolean value in a grid cell.
    /// </summary>
    /// <remarks>Use this cell type when you need to visually indicate warnings, informational messages, or
    /// provide custom context for a boolean value in a DataGridView column. Warning and informational icons are displayed
    /// alongside the checkbox when corresponding messages are added, and tooltips provide user guidance on hover. Custom
    /// images and descriptive text can also be set to further clarify the cell's state. This class does not validate the
    /// contents of the cell; it only displays indicators and tooltips as configured by the calling code.</remarks>
    public class DataGridViewDisableCheckboxCell : DataGridViewCheckBoxCell
    {
        private const string ToolTipSeperator = "\n";
        private readonly List<string> informations;
        /// <summary>
        /// One ToolTip per cell instance, but it is attached to the whole DataGridView control, so
        /// its text must be kept in sync with whichever icon is under the pointer.
        /// </summary>
        private readonly ToolTip tip;
        private readonly List<string> warnings;
        private Image customImage;
        /// <summary>
        /// The three hit rectangles are in cell-relative coordinates and are assigned during Paint.
        /// Until the corresponding icon has been painted they are empty and match no point.
        /// </summary>
        private Rectangle customInfoRectangle;
        private string customText;
        private Rectangle infoRectangle;
        private Rectangle warningRectangle;

        /// <summary>
        /// Initializes a new instance of the DataGridViewDisableCheckboxCell class.
        /// </summary>
        public DataGridViewDisableCheckboxCell()
        {
            this.warnings = new List<string>();
            this.informations = new List<string>();
            this.customImage = null;
            this.infoRectangle = new Rectangle();
            this.warningRectangle = new Rectangle();
            this.customInfoRectangle = new Rectangle();
            this.tip = new ToolTip();
        }

        /// <summary>
        /// Sets a custom image to be displayed within the associated component.
        /// </summary>
        public Image CustomImage
        {
            set
            {
                this.customImage = value;
            }
        }

        /// <summary>
        /// Sets the custom text to be displayed or stored by the object.
        /// </summary>
        public string CustomText
        {
            set
            {
                this.customText = value;
            }
        }

        /// <summary>
        /// Gets the number of informational messages currently stored.
        /// </summary>
        public int NumberOfInformations
        {
            get
            {
                return this.informations.Count;
            }
        }

        /// <summary>
        /// Gets the number of warnings currently recorded.
        /// </summary>
        public int NumberOfWarnings
        {
            get
            {
                return this.warnings.Count;
            }
        }

        /// <summary>
        /// Adds the specified text to the collection of information entries.
        /// </summary>
        /// <remarks>If the specified text already exists in the collection, no new entry is added. The
        /// collection does not permit duplicate information entries.</remarks>
        /// <param name="text">The text to add to the collection of information entries.</param>
        public void AddInformation(string text)
        {
            // Duplicates are ignored, so each message appears at most once in the tooltip and a
            // single RemoveInformation call removes it completely.
            if (!this.informations.Contains(text))
            {
                this.informations.Add(text);
            }
        }

        /// <summary>
        /// Adds the specified warning message to the collection of warnings.
        /// </summary>
        /// <remarks>Duplicate warning messages are ignored; each unique message is only added once to the
        /// collection.</remarks>
        /// <param name="text">The warning message to add.</param>
        public void AddWarning(string text)
        {
            // Duplicates are ignored, so a single RemoveWarnings call removes the message
            // completely.
            if (!this.warnings.Contains(text))
            {
                this.warnings.Add(text);
            }
        }

        /// <summary>
        /// Removes the specified informational message from the collection if it exists.
        /// </summary>
        /// <param name="text">The informational message to remove. The comparison is case-sensitive and must match exactly.</param>
        public void RemoveInformation(string text)
        {
            if (this.informations.Contains(text))
            {
                this.informations.Remove(text);
            }
        }

        /// <summary>
        /// Removes the specified warning message from the collection of warnings, if it exists.
        /// </summary>
        /// <param name="text">The warning message to remove. The comparison is case-sensitive and must match exactly.</param>
        public void RemoveWarnings(string text)
        {
            if (this.warnings.Contains(text))
            {
                this.warnings.Remove(text);
            }
        }

        /// <summary>
        /// Handles the mouse leave event for the specified row, hiding any tooltip associated with the control.
        /// </summary>
        /// <param name="rowIndex">The zero-based index of the row over which the mouse cursor has left.</param>
        protected override void OnMouseLeave(int rowIndex)
        {
            // The tooltip belongs to the DataGridView, so it is cleared explicitly when the
            // pointer leaves this cell; otherwise it would keep showing over other cells.
            this.tip.RemoveAll();
        }

        /// <summary>
        /// Handles the mouse move event for the cell and updates the tooltip text based on the current mouse position.
        /// </summary>
        /// <param name="e">Provides data for cell mouse events, including the position of the mouse pointer and the row and column indices.</param>
        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            // The tooltip text is updated before the base handler runs, using the cell-relative
            // pointer position.
            this.SetToolTipText(e.Location);
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Paints the cell’s content, including the check box and optional status icons, within the specified bounds of
        /// the grid view.
        /// </summary>
        /// <remarks>This method overrides the base implementation to provide custom painting for grid cells
        /// that include a check box and optional image. It ensures correct appearance for different cell states such as
        /// selected, read-only, or normal. Use this method only when customizing cell rendering; all standard painting
        /// logic is handled internally.</remarks>
        /// <param name="graphics">The graphics surface used to paint the cell contents.</param>
        /// <param name="clipBounds">The rectangle that defines the area to paint, often corresponding to the dirty rectangle on the form.</param>
        /// <param name="cellBounds">The rectangle that defines the bounds of the cell to paint.</param>
        /// <param name="rowIndex">The zero-based index of the row containing the cell.</param>
        /// <param name="elementState">The state of the cell (such as selected, read-only, or normal) used to determine painting behavior.</param>
        /// <param name="value">The value of the cell to paint; typically a Boolean value for check box cells.</param>
        /// <param name="formattedValue">The formatted value of the cell as displayed (not used for check box cells).</param>
        /// <param name="errorText">The error text to display for the cell, or an empty string if there is no error.</param>
        /// <param name="cellStyle">The style used to paint the cell, including colors and alignment settings.</param>
        /// <param name="advancedBorderStyle">The advanced border style settings for the cell.</param>
        /// <param name="paintParts">A bitwise combination of DataGridViewPaintParts values that specifies which parts of the cell require painting.</param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Nothing is painted for a negative row index.
            if (rowIndex > -1)
            {
                // The base painting is not called, so the background and border are drawn here.
                // The selection colour is used while the cell is selected.
                if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                {
                    SolidBrush cellBackground;
                    if (this.Selected)
                    {
                        cellBackground = new SolidBrush(cellStyle.SelectionBackColor);
                    }
                    else
                    {
                        cellBackground = new SolidBrush(cellStyle.BackColor);
                    }

                    graphics.FillRectangle(cellBackground, cellBounds);
                    // The brush is created per paint call and released immediately after use.
                    cellBackground.Dispose();
                }

                if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                {
                    this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
                }

                // Null, DBNull or any non-bool value is painted as unchecked.
                bool val = value is bool && (bool)value;
                Rectangle cellRect = cellBounds;
                Rectangle borders = this.BorderWidths(advancedBorderStyle);
                cellRect.X += borders.X;
                cellRect.Y += borders.Y;
                cellRect.Height -= borders.Height;
                cellRect.Width -= borders.Width;
                CheckBoxState state;
                // A read-only cell is drawn with the disabled glyph variants. This greys out the
                // checkbox while keeping its checked state visible.
                if (this.ReadOnly)
                {
                    if (val)
                    {
                        state = CheckBoxState.CheckedDisabled;
                    }
                    else
                    {
                        state = CheckBoxState.UncheckedDisabled;
                    }
                }
                else
                {
                    if (val)
                    {
                        state = CheckBoxState.CheckedNormal;
                    }
                    else
                    {
                        state = CheckBoxState.UncheckedNormal;
                    }
                }

                var glyphSize = CheckBoxRenderer.GetGlyphSize(graphics, state);
                // Vertically centres the checkbox glyph inside the area left after subtracting the
                // borders.
                var y = cellRect.Y + ((cellRect.Height - glyphSize.Height) / 2);
                // The glyph sits 2 pixels in from the left border.
                var x = cellRect.X + 2;
                var position = new Point(x, y);

                // draw custom images
                var warning = DiagDeviceExtension2Resources.Warning;
                var info = DiagDeviceExtension2Resources.Information;
                // All status icons share one vertical position, centred on the warning image's
                // height, so they line up on a single row whatever their own heights.
                y = cellRect.Y + ((cellRect.Height - warning.Height) / 2);
                x = x + glyphSize.Width + 4;

                CheckBoxRenderer.DrawCheckBox(graphics, position, state);
                // Icons are laid out from the right edge inward: warning rightmost, then
                // information, then the custom image, each with a 4-pixel gap. For example, with
                // cellRect.X = 100, Width = 80 and 16-pixel-wide icons, the warning starts at x =
                // 158 and the information icon at x = 138.
                x = (cellRect.X + cellRect.Width) - 2;

                // The warning icon is only drawn while at least one warning is stored.
                if (this.warnings.Count > 0)
                {
                    x = x - warning.Width - 4;
                    graphics.DrawImage(warning, x, y);
                    // Hit rectangles are stored relative to the cell's top-left corner because
                    // DataGridViewCellMouseEventArgs.Location in OnMouseMove is cell-relative, not
                    // grid-relative.
                    this.warningRectangle = new Rectangle(x - cellBounds.X, y - cellBounds.Y, warning.Width, warning.Height);
                }

                if (this.informations.Count > 0)
                {
                    x = x - info.Width - 4;
                    graphics.DrawImage(info, x, y);
                    this.infoRectangle = new Rectangle(x - cellBounds.X, y - cellBounds.Y, info.Width, info.Height);
                }

                if (this.customImage != null)
                {
                    x = x - this.customImage.Width - 4;
                    // The custom image is drawn scaled to 16x16 pixels, but it is positioned using
                    // its own width.
                    graphics.DrawImage(this.customImage, x, y, 16, 16);
                    this.customInfoRectangle = new Rectangle(x - cellBounds.X, y - cellBounds.Y, this.customImage.Width, this.customImage.Height);
                }
            }
        }

        private void SetToolTipText(Point mousePosition)
        {
            StringBuilder text = new StringBuilder();
            // Starts true so the first appended entry gets no leading separator. After that, every
            // further entry is preceded by ToolTipSeperator.
            bool printNewLine = true;

            // Custom text comes first, then warnings, then informations. Custom text is only shown
            // when it is non-empty and the pointer is over the custom image.
            if (this.customInfoRectangle.Contains(mousePosition) && !string.IsNullOrEmpty(this.customText))
            {
                printNewLine = false;
                text.Append(this.customText);
            }

            if (this.warningRectangle.Contains(mousePosition))
            {
                foreach (string warning in this.warnings)
                {
                    if (!printNewLine)
                    {
                        text.Append(ToolTipSeperator);
                    }

                    text.Append(warning);
                    printNewLine = false;
                }
            }

            if (this.infoRectangle.Contains(mousePosition))
            {
                foreach (string info in this.informations)
                {
                    if (!printNewLine)
                    {
                        text.Append(ToolTipSeperator);
                    }

                    text.Append(info);
                    printNewLine = false;
                }
            }

            // Only replace the text when it changes; calling SetToolTip on every mouse move would
            // keep resetting the shown tooltip. An empty result clears the tooltip when the
            // pointer is over no icon.
            if (!this.tip.GetToolTip(this.DataGridView).Equals(text.ToString()))
            {
                this.tip.SetToolTip(this.DataGridView, text.ToString());
            }
        }
    }
}
