using System.Windows.Forms;
using System.Drawing;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
	/// <summary>
	/// Describes a button cell that can be disabled.
	/// </summary>
	public class DisableButtonCell : DataGridViewButtonCell
	{

		public DisableButtonCell()
			: base()
		{
			// New cells start enabled. The cell draws as disabled when this flag or the column
			// flag is cleared.
			enabledValue = true;
		}

		private bool enabledValue;

		public bool Enabled
		{
			get
			{
				return this.enabledValue;
			}
			set
			{
				this.enabledValue = value;
			}
		}

		public override object Clone()
		{
			DisableButtonCell dataGridViewCell = base.Clone() as DisableButtonCell;
			// The flag is copied here because the base clone knows nothing of it. Cells cloned
			// from the column template would otherwise lose it.
			dataGridViewCell.Enabled = this.Enabled;
			return dataGridViewCell;
		}

		/// <summary>
		/// Draws the button with gray text when the cell or its owning column is disabled. The
		/// owning column must be a DisableButtonColumn, because the cast result is dereferenced
		/// without a check.
		/// </summary>
		protected override void Paint(
			Graphics graphics,
			Rectangle clipBounds,
			Rectangle cellBounds,
			int rowIndex,
			DataGridViewElementStates elementState,
			object value,
			object formattedValue,
			string errorText,
			DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts)
		{
			// If cell value is null rowIndex=-1 when called at Drag and Drop
			if (((!this.enabledValue) || (!((this.OwningColumn as DisableButtonColumn).Enabled))) && (rowIndex > -1))
			{
				// Paint the cell background as specified in paintParts.
				if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
				{
					SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
					graphics.FillRectangle(cellBackground, cellBounds);
					cellBackground.Dispose();
				}
				// Paint the cell border as specified in paintParts.
				if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
				{
					PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
				}
				// Draw the button here using the VisualStyles DrawButton function.
				Rectangle drawRect = cellBounds;
				// Shrinking by the border widths keeps the drawn button inside the painted border.
				Rectangle borders = this.BorderWidths(advancedBorderStyle);
				drawRect.X += borders.X;
				drawRect.Y += borders.Y;
				drawRect.Height -= borders.Height;
				drawRect.Width -= borders.Width;
				//The PushButtonState is Disabled.
				ButtonRenderer.DrawButton(graphics, drawRect, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);
				// Draw the cell text here.
				// If the data source value is a string, draw it.
				if (formattedValue is string)
				{
					// Only MiddleLeft passes explicit flags. Any other alignment draws with the
					// default TextRenderer flags.
					if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
					{
						TextFormatFlags tf = TextFormatFlags.VerticalCenter
							| TextFormatFlags.LeftAndRightPadding;

						TextRenderer.DrawText(
							graphics,
							(string)formattedValue,
							this.DataGridView.Font,
							drawRect,
							SystemColors.GrayText,
							tf);
					}
					else
					{
						TextRenderer.DrawText(
							graphics,
							(string)formattedValue,
							this.DataGridView.Font,
							drawRect,
							SystemColors.GrayText);
					}
				}
			}
			else
			{
				// Enabled cells and calls with rowIndex -1 use the standard button painting.
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			}
		}

	}
}
