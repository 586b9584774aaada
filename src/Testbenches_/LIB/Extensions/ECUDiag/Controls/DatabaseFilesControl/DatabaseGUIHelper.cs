using System.Windows.Forms;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;

/// <summary>
/// Shows the ODX versions in a combo box: undefined, 2.0.1 and 2.2.0, in the order of <see cref="OdxVersionType"/>.
/// </summary>
public static class DatabaseGUIHelper
{
    /// <summary>
    /// Gets the ODX version selected in the combo box (undefined if none is selected).
    /// </summary>
    /// <param name="odxVersionComboBox">The combo box of the ODX versions.</param>
    /// <returns>The selected ODX version.</returns>
    public static OdxVersionType ConvertToOdxVersionType(ComboBox odxVersionComboBox)
    {
        return odxVersionComboBox.SelectedIndex < 0 ? OdxVersionType.ODX_NONE : (OdxVersionType)odxVersionComboBox.SelectedIndex;
    }

    /// <summary>
    /// Fills the combo box with the ODX versions, if it is empty, and selects one.
    /// </summary>
    /// <param name="odxVersionComboBox">The combo box of the ODX versions.</param>
    /// <param name="odxVersion">The ODX version to select.</param>
    /// <param name="automaticOdxVersionDetection">Whether the ODX version is detected from the files (the combo box is then disabled).</param>
    public static void UpdateOdxVersionComboboxSelection(ComboBox odxVersionComboBox, OdxVersionType odxVersion, bool automaticOdxVersionDetection)
    {
        if (odxVersionComboBox.Items.Count == 0)
        {
            odxVersionComboBox.Items.AddRange(new object[]
            {
                DiagDeviceExtension2Resources.ODX_VERSION_UNDEFINED, DiagDeviceExtension2Resources.ODX_VERSION_2_0_1, DiagDeviceExtension2Resources.ODX_VERSION_2_2_0,
            });
        }

        odxVersionComboBox.SelectedIndex = (int)odxVersion;
        odxVersionComboBox.Enabled = !automaticOdxVersionDetection;
    }
}
