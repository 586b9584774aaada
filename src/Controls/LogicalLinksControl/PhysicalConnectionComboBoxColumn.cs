/*
 * Combo box column whose template, and so every cell it creates, is a
 * PhysicalConnectionComboBoxCell; the CellTemplate override only forwards to the base.
 */
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

public class PhysicalConnectionComboBoxColumn
  : DataGridViewComboBoxColumn
{
  public
    PhysicalConnectionComboBoxColumn() =>
    CellTemplate = new PhysicalConnectionComboBoxCell();

  public
    override DataGridViewCell
      CellTemplate
  {
    get => base.CellTemplate;

    set
    {
      base.CellTemplate = value;
    }
  }
}
