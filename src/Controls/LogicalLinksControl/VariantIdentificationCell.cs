/*
 * Paints a grid button cell according to the state of the logical link found for its row. When
 * variant identification is possible, it draws a normal button with a centered Identify image.
 * Otherwise it draws a plain background and border, plus either a disabled button with a grayed,
 * half-transparent Identify image for a base variant, or a left-aligned Identified image for an
 * identified variant. The link is looked up through the owning VariantIdentificationColumn and the
 * tree node tag of the row. Each drawing step catches its own exceptions, logs them and, when the
 * grid's parent is a LogicalLinkSelectionControl, reports them to that control's message handler,
 * so a failure leaves the cell partly painted instead of throwing out of painting.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using torneTec.Common.MessageHandler;
using torneTec.ExceptionLogger;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.Types.DataGridTreeView;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

public class VariantIdentificationCell : DataGridViewButtonCell
{
    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
        DataGridViewElementStates elementState, object? value, object? formattedValue,
        string? errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
        DataGridViewPaintParts paintParts)
    {
        try
        {
            // All flags start false, so a row without a link, or a link whose properties throw, is
            // painted as an empty cell with no image.
            PmECUDiagnostics2LogicalLink? logicalLink = null;
            var isIdentifiedEcuVariant = false;
            var variantIdentificationPossible = false;
            var isBaseVariant = false;

            logicalLink = this.GetLogicalLinkFromColumn();

            try
            {
                if (logicalLink != null)
                {
                    isIdentifiedEcuVariant = logicalLink.IsIdentifiedEcuVariant;
                    variantIdentificationPossible = logicalLink.VariantIdentificationPossible;
                    isBaseVariant = logicalLink.Type == PlatformManagement.Automation.ECUDiagnosticsLogicalLinkType.BaseVariant;
                }
            }
            catch (Exception e)
            {
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            }

            // Base variant wins over identified when both hold, because the base-variant check
            // comes first.
            if (!variantIdentificationPossible)
            {
                this.DrawCell(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle, paintParts);
                if (isBaseVariant)
                {
                    var area = this.CalulateDrawArea(cellBounds, advancedBorderStyle);
                    this.DrawBaseVariantButton(graphics, area);
                }
                else if (isIdentifiedEcuVariant)
                {
                    var area = this.CalulateDrawArea(cellBounds, advancedBorderStyle);
                    var image = DiagDeviceExtension2Resources.Identified;
                    // The image is centered vertically; for an area 22 high and an image 16 high,
                    // y = area.Y + 3.
                    var y = area.Y + ((area.Height - image.Height) / 2);
                    // The image is kept 2 pixels from the left edge instead of being centered.
                    var x = area.X + 2;
                    graphics.DrawImage(image, x, y);
                }
            }
            else
            {
                // Only this branch draws the standard button, so only this case looks clickable.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                    cellStyle,
                    advancedBorderStyle,
                    paintParts);

                var area = this.CalulateDrawArea(cellBounds, advancedBorderStyle);
                var image = DiagDeviceExtension2Resources.Identify;
                var y = area.Y + ((area.Height - image.Height) / 2);
                // The image is centered both ways; for an area 60 by 22 and an image 16 by 16, it
                // starts at (area.X + 22, area.Y + 3).
                var x = area.X + ((area.Width - image.Width) / 2);
                graphics.DrawImage(image, x, y);
            }
        }
        catch (Exception e)
        {
            // If the parent is not a LogicalLinkSelectionControl, the error is only logged.
            UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            (this.DataGridView.Parent as LogicalLinkSelectionControl)?.DiagnosticsMessageHandler.MessagesHandlerWrapper.
                LogMessage(new IDS_INTERFACE_METHOD_FAILED("VariantIdentificationCell::Paint",
                    "error message: " + e.Message));
        }
    }

    /// <summary>
    /// Shifts the cell bounds by the X and Y values returned by BorderWidths and subtracts its
    /// Width and Height values. For bounds (0, 0, 100, 22) with BorderWidths (0, 0, 1, 1), the
    /// result is (0, 0, 99, 21). If BorderWidths throws, the unchanged cell bounds are returned.
    /// </summary>
    private Rectangle CalulateDrawArea(Rectangle cellBounds, DataGridViewAdvancedBorderStyle advancedBorderStyle)
    {
        var area = new Rectangle();
        try
        {
            area = cellBounds;
            var bounds = this.BorderWidths(advancedBorderStyle);
            area.X += bounds.X;
            area.Y += bounds.Y;
            area.Height -= bounds.Height;
            area.Width -= bounds.Width;
        }
        catch (Exception e)
        {
            UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            (this.DataGridView.Parent as LogicalLinkSelectionControl)?.DiagnosticsMessageHandler.MessagesHandlerWrapper.
                LogMessage(new IDS_INTERFACE_METHOD_FAILED("VariantIdentificationCell::CalulateDrawArea",
                    "error message: " + e.Message));
        }

        return area;
    }

    /// <summary>
    /// Draws a disabled push button over the whole area, then draws the Identify image at its
    /// natural size, centered, through a color matrix.
    /// </summary>
    private void DrawBaseVariantButton(Graphics graphics, Rectangle area)
    {
        try
        {
            var image = DiagDeviceExtension2Resources.Identify;
            var y = area.Y + ((area.Height - image.Height) / 2);
            var x = area.X + ((area.Width - image.Width) / 2);

            // Draw button
            ButtonRenderer.DrawButton(graphics, area, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

            // Change color for image
            var img = new ImageAttributes();
            // Each output red, green and blue channel becomes 0.299 R + 0.587 G + 0.114 B, which
            // gives gray, and alpha is halved; pure red (255, 0, 0) becomes a gray of about 76 at
            // half opacity.
            var matrix = new ColorMatrix(new[]
            {
                new[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                new[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                new[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                new[] { 0f, 0f, 0f, 0.5f, 0 },
                new[] { 0f, 0f, 0f, 0, 1f }
            });
            img.SetColorMatrix(matrix);

            // Draw image with color
            var rectangle = new Rectangle(x, y, image.Width, image.Height);
            graphics.DrawImage(image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, img);
        }
        catch (Exception e)
        {
            UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            (this.DataGridView.Parent as LogicalLinkSelectionControl)?.DiagnosticsMessageHandler.MessagesHandlerWrapper.
                LogMessage(new IDS_INTERFACE_METHOD_FAILED("VariantIdentificationCell::DrawBaseVariantButton",
                    "error message: " + e.Message));
        }
    }

    /// <summary>
    /// Paints only the parts requested in paintParts and fills with the grid's BackgroundColor
    /// rather than the cell style's color, so the cell shows no button face.
    /// </summary>
    private void DrawCell(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, DataGridViewCellStyle cellStyle,
        DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        try
        {
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                SolidBrush cellBackground = new SolidBrush(this.DataGridView.BackgroundColor);
                graphics.FillRectangle(cellBackground, cellBounds);
                cellBackground.Dispose();
            }

            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
            {
                this.PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }
        }
        catch (Exception e)
        {
            UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            (this.DataGridView.Parent as LogicalLinkSelectionControl)?.DiagnosticsMessageHandler.MessagesHandlerWrapper.
                LogMessage(new IDS_INTERFACE_METHOD_FAILED("VariantIdentificationCell::DrawCell",
                    "error message: " + e.Message));
        }
    }

    /// <summary>
    /// Returns null unless all of these hold: the cell belongs to a VariantIdentificationColumn
    /// with links, it sits in a DataGridTreeView, its row index runs from 0 to one less than the
    /// link count, and the row's tree node has a non-empty Tag. The Tag text is then used as the
    /// key for LogicalLinks.Item.
    /// </summary>
    private PmECUDiagnostics2LogicalLink? GetLogicalLinkFromColumn()
    {
        PmECUDiagnostics2LogicalLink? logicalLink = null;
        try
        {
            if (this.OwningColumn is VariantIdentificationColumn vIDColumn &&
                this.DataGridView is DataGridTreeView dataGridView)
            {

                if (vIDColumn?.LogicalLinks != null && this.RowIndex > -1 && this.RowIndex < vIDColumn.LogicalLinks.Count)
                {
                    var tagName = Convert.ToString(dataGridView.GetNodeForRow(this.RowIndex)?.Tag);
                    if (!string.IsNullOrEmpty(tagName))
                    {
                        try
                        {
                            logicalLink = vIDColumn.LogicalLinks.Item(tagName);
                        }
                        catch (Exception e)
                        {
                            // A failed lookup by key is only logged, not reported to the message
                            // handler, and the method returns null.
                            UnexpectedExceptionLogFactory
                                .CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            (this.DataGridView.Parent as LogicalLinkSelectionControl)?.DiagnosticsMessageHandler.MessagesHandlerWrapper.
                LogMessage(new IDS_INTERFACE_METHOD_FAILED("VariantIdentificationCell::GetLogicalLinkFromColumn",
                    "error message: " + e.Message));
        }

        return logicalLink;
    }
}
