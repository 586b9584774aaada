using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

using torneTec.Visualization.GridControlLibrary;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
  /// <summary>
  ///  GridCellContenntBase class for a special grid cell entry with logical link type
  /// </summary>
  public class LogicalLinkTypeDrawingCell : GridCellContentBase
  {
    /// <summary>
    /// Called when the grid cell shall be redrawn.
    /// </summary>
    /// <param name="e">An is used to paint the cell which needs to be drawn.</param>
    public override void Draw(System.Windows.Forms.PaintEventArgs e)
    {
      // PropertyHolder.Value must hold an ECUDiagnosticsLogicalLinkType. Its image is drawn at its
      // own size from the cell's top-left corner and is not scaled to the cell bounds.
      Image image = ((PlatformManagement.Automation.ECUDiagnosticsLogicalLinkType)PropertyHolder.Value).GetImage();
      e.Graphics.DrawImage(image, Cell.Bounds.X, Cell.Bounds.Y, image.Width, image.Height);
    }
  }

  /// <summary>
  /// Editor for editing the comparams for a specific logical link.
  /// </summary>
  public class ComparamsUITypeEditor : UITypeEditor
  {
    /// <summary>
    /// Method to edit the value of the given context.
    /// </summary>
    /// <param name="context">The context to edit.</param>
    /// <param name="provider">Provider which gives the service.</param>
    /// <param name="value">Object provided for editing.</param>
    /// <returns>The edited object.</returns>
    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
      // The value must be a PmECUDiagnostics2LogicalLinkSelection, because selection is
      // dereferenced straight away.
      var selection = value as PmECUDiagnostics2LogicalLinkSelection;
      var wizardPagesHelper = selection.WizardPagesHelper;
      var wizardDialog = new torneTec.Common.Types.Wizard.WizardDialog();
      wizardDialog.AddWizardPane(selection.ProvideActiveLogicalLinksPage(ProtocolParametersPage.ConfigurationType.Comparams));
      wizardDialog.ShowInTaskbar = false;
      wizardDialog.ShowIcon = false;
      // The size is given in font-based units, so it grows with AutoScaleMode.Font.
      wizardDialog.ClientSize = new Size(800, 400);
      wizardDialog.AutoScaleMode = AutoScaleMode.Font;
      wizardDialog.StartPosition = FormStartPosition.CenterParent;

      // The flag is set before the wizard is shown so the pages can see they were opened from the
      // grid editor. Reset runs only after ShowWizard returns.
      wizardPagesHelper.StartedInUiTypeEditor = true;
      wizardDialog.ShowWizard();
      wizardPagesHelper.Reset();

      // Edits are made through the wizard page itself, so this editor always returns null.
      return null;
    }

    /// <summary>
    /// Gets the style the UI Type editor uses to display its components.
    /// </summary>
    /// <param name="context">Contextual information about the GridCell.</param>
    /// <returns>Returns the style the UI Type editor uses to edit the GridCell.</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      // Modal makes the grid offer a button that opens EditValue instead of a drop-down.
      UITypeEditorEditStyle result = UITypeEditorEditStyle.Modal;
      return result;
    }
  }

  /// <summary>
  /// Editor for editing the connection check for a specific logical link.
  /// </summary>
  public class ConnectionCheckUITypeEditor : UITypeEditor
  {
    /// <summary>
    /// Method to edit the value of the given context.
    /// </summary>
    /// <param name="context">The context to edit.</param>
    /// <param name="provider">Provider which gives the service.</param>
    /// <param name="value">Object provided for editing.</param>
    /// <returns>The edited object.</returns>
    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
      var selection = value as PmECUDiagnostics2LogicalLinkSelection;
      var wizardPagesHelper = selection.WizardPagesHelper;
      var wizardDialog = new torneTec.Common.Types.Wizard.WizardDialog();
      // This is the same as the comparams editor, but the page is set up for the connection check.
      wizardDialog.AddWizardPane(selection.ProvideActiveLogicalLinksPage(ProtocolParametersPage.ConfigurationType.ConnectionCheck));
      wizardDialog.ShowInTaskbar = false;
      wizardDialog.ShowIcon = false;
      wizardDialog.ClientSize = new Size(800, 400);
      wizardDialog.AutoScaleMode = AutoScaleMode.Font;
      wizardDialog.StartPosition = FormStartPosition.CenterParent;

      wizardPagesHelper.StartedInUiTypeEditor = true;
      wizardDialog.ShowWizard();
      wizardPagesHelper.Reset();

      return null;
    }

    /// <summary>
    /// Gets the style the UI Type editor uses to display its components.
    /// </summary>
    /// <param name="context">Contextual information about the GridCell.</param>
    /// <returns>Returns the style the UI Type editor uses to edit the GridCell.</returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      UITypeEditorEditStyle result = UITypeEditorEditStyle.Modal;
      return result;
    }
  }
}
