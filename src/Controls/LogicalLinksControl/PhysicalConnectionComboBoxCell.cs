/*
 * Rebuilds a grid cell's combo box each time editing starts. It lists the physical connections
 * available for the protocol held in the column directly to the left in the same row, each wrapped
 * with its localized display name. The drop-down is widened to the widest name, measured in the
 * combo box font.
 */
using torneTec.PlatformManagement.Automation;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

using System;
using Helpers;

public class PhysicalConnectionComboBoxCell
  : DataGridViewComboBoxCell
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

      // Without a combo box editing control, the base setup is kept unchanged.
      if((DataGridView.EditingControl) is not ComboBox comboBox)
        return;

      // Data source (of combobox) not set to null, otherwise exception
      // might be occure.
      comboBox.DataSource = null;

      // Items need to be cleared, otherwise items are added multiple times
      comboBox.Items.Clear();

      // get selected value
      var selectedProtocol = (ECUDiagnosticsProtocol)DataGridView[ColumnIndex - 1, rowIndex].Value;

      var maxWidth = 0;
      // The cast above needs the left-hand cell to hold an ECUDiagnosticsProtocol value. For names
      // measuring 80 and 120 pixels, maxWidth ends at 120.
      foreach(var physicalConnection in
         ECUDiagnostics2EnumExtender.GetAvailablePhysicalConnections(selectedProtocol))
      {
        var displayedPlatformDevice = physicalConnection.GetDisplayName();
        maxWidth = Math.Max(
          TextRenderer.MeasureText(displayedPlatformDevice, comboBox.Font).
            Width, maxWidth);
        comboBox.Items.Add(
          new LocalizedEnumWrapper(physicalConnection, displayedPlatformDevice));
      }

      DropDownWidth = maxWidth;
      comboBox.Text = initialFormattedValue.ToString();
    }
}
