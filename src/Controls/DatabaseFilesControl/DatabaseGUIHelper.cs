using System.Windows.Forms;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
  /// <summary>
  /// The ODX version combobox of the database dialogs: "undefined" (or "detect automatically"), 2.0.1 and 2.2.0.
  /// </summary>
  public static class DatabaseGUIHelper
  {
    /// <summary>
    /// Gets the ODX version chosen in the combobox.
    /// </summary>
    /// <param name="comboBox">The ODX version combobox.</param>
    /// <returns>The chosen version, <see cref="OdxVersionType.ODX_NONE"/> if none is chosen.</returns>
    public static OdxVersionType ConvertToOdxVersionType(ComboBox comboBox)
    {
      return comboBox.SelectedItem is LocalizedEnumWrapper item ? (OdxVersionType)item.Value : OdxVersionType.ODX_NONE;
    }

    /// <summary>
    /// Fills the combobox (once) and chooses the version; changes the combobox only where it differs.
    /// </summary>
    /// <param name="comboBox">The ODX version combobox.</param>
    /// <param name="odxVersion">The version to choose.</param>
    /// <param name="automaticOdxVersionDetection">Whether the version is detected automatically; the undefined version reads "detect" then.</param>
    public static void UpdateOdxVersionComboboxSelection(ComboBox comboBox, OdxVersionType odxVersion, bool automaticOdxVersionDetection)
    {
      var undefinedItem = new LocalizedEnumWrapper(OdxVersionType.ODX_NONE, automaticOdxVersionDetection
        ? DiagDeviceExtension2Resources.GUI_DETECT_ODX_VERSION
        : DiagDeviceExtension2Resources.ODX_VERSION_UNDEFINED);
      // Only the first call fills the list. The undefined entry must stay at index 0, because the
      // branch below reads and replaces that index.
      if (comboBox.Items.Count == 0)
      {
        comboBox.Items.AddRange(new object[]
        {
          undefinedItem,
          new LocalizedEnumWrapper(OdxVersionType.ODX_2_0_1, DiagDeviceExtension2Resources.ODX_VERSION_2_0_1),
          new LocalizedEnumWrapper(OdxVersionType.Version_2_2_0, DiagDeviceExtension2Resources.ODX_VERSION_2_2_0),
        });
      }
      else if (((LocalizedEnumWrapper)comboBox.Items[0]).DisplayString != undefinedItem.DisplayString)
      {
        // Only the undefined entry's text depends on the detection flag, so the version entries
        // are left in place.
        comboBox.Items[0] = undefinedItem;
      }

      // The combobox looks items up with Equals. This wrapper has no display text, so it finds an
      // entry only if equality goes by the value alone.
      var selectedItem = new LocalizedEnumWrapper(odxVersion, string.Empty);
      // An equal selection is not set again, so the combobox stays unchanged.
      if (!selectedItem.Equals(comboBox.SelectedItem))
      {
        comboBox.SelectedItem = selectedItem;
      }
    }
  }
}
