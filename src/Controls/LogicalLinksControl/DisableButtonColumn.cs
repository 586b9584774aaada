using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
	/// <summary>
	/// Describes a grid column that can have disabled buttons on its cells.
	/// </summary>
	public class DisableButtonColumn : DataGridViewButtonColumn
	{

		public DisableButtonColumn()
			: base()
		{
			// Cells added through this column are cloned from this template, so they are
			// DisableButtonCell instances.
			base.CellTemplate = new DisableButtonCell();
			// Columns start enabled. Clearing this draws every cell disabled, whatever each cell's
			// own flag holds.
			this.Enabled = true;
		}

		/// <summary>
		/// Gets or sets the  CellTemplate used as a template to create new cells.
		/// </summary>
		/// <value>
		/// A  DataGridViewCell representing the cell used as a template.
		/// </value>
		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				base.CellTemplate = value;
			}
		}

		/// <summary>
		/// Gets or sets a value to enable or disable the button cell.
		/// </summary>
		public bool Enabled { get; set; }

	}

}
