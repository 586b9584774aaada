/*
 * Combo box column whose template, and so every cell it creates, is a ProtocolComboboxCell;
 * CellTemplate only forwards to the base.
 */
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

public class ProtocolComboboxColumn
  : DataGridViewComboBoxColumn
{
  public
    ProtocolComboboxColumn() =>
    CellTemplate = new ProtocolComboboxCell();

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
