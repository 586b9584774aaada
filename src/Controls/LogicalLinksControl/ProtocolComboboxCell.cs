/*
 * Rebuilds a grid cell's combo box each time editing starts with the allowed protocols, each
 * wrapped with its localized display name. The drop-down is widened to the widest name, measured
 * in the combo box font.
 */
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

using System;

public class ProtocolComboboxCell : DataGridViewComboBoxCell
{
  public
    override void InitializeEditingControl(int rowIndex,
      object?
        initialFormattedValue,
      DataGridViewCellStyle
        dataGridViewCellStyle)
  {
    base.InitializeEditingControl(rowIndex,
      initialFormattedValue,
      dataGridViewCellStyle);

    if((DataGridView.EditingControl) is not ComboBox comboBox)
      return;

    // Data source (of combobox) not set to null, otherwise exception
    // might be occure.
    comboBox.DataSource = null;

    // Items need to be cleared, otherwise items are added multiple times
    comboBox.Items.Clear();

    var maxWidth = 0;
    foreach(var platformDevice in ECUDiagnostics2EnumExtender.GetAllowedProtocols())
    {
      // Protocols whose enum value is 0 are left out of the list.
      if(platformDevice == 0)
        continue;
      var displayedPlatformDevice = platformDevice.GetDisplayName();
      maxWidth = Math.Max(
        TextRenderer.MeasureText(displayedPlatformDevice, comboBox.Font).Width, maxWidth);
      comboBox.Items.Add(
        new LocalizedEnumWrapper(platformDevice, displayedPlatformDevice));
    }

    DropDownWidth = maxWidth;
    // The text is set after the items are rebuilt, so the cell's current value stays shown.
    comboBox.Text = initialFormattedValue.ToString();
  }
}
