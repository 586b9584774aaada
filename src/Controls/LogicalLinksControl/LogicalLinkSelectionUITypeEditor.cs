/*
 * Edits a logical link selection from a property grid through a modal wizard dialog that holds the
 * selection's own wizard page. On OK the selection is flagged so its GUI logical links get
 * updated. On any other result its values are re-read with the helper's error messages suppressed,
 * and a failure is logged rather than thrown. The helper is reset after either path.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.Types.Wizard;
using torneTec.ExceptionLogger;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;

public class LogicalLinkSelectionUITypeEditor : UITypeEditor
{
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        var uiTypeEditorInstance= value as PmECUDiagnostics2LogicalLinkSelection;
        var wizardPagesHelper = uiTypeEditorInstance.WizardPagesHelper;
        var wiz = new WizardDialog();
        wiz.AddWizardPane(uiTypeEditorInstance.ProvideWizardPage());
        wiz.ShowInTaskbar = false;
        wiz.ShowIcon = false;
        wiz.ClientSize = new System.Drawing.Size(800, 400);
        wiz.AutoScaleMode = AutoScaleMode.Font;
        wiz.StartPosition = FormStartPosition.CenterParent;
        wizardPagesHelper.StartedInUiTypeEditor = true;
        var dialogResult = wiz.ShowWizard();
        if(dialogResult == DialogResult.OK)
        {
            uiTypeEditorInstance.UpdateLogicalLinks4GUI = true;
        }
        else
        {
            // Suppression is undone in finally, so messages come back even when UpdateValues
            // throws.
            wizardPagesHelper.SuppressErrorMessages();
            try
            {
                uiTypeEditorInstance.UpdateValues();                    
            }
            catch(Exception e)
            {
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(e);
            }
            finally
            {
                wizardPagesHelper.ShowErrorMessagesAgain();
            }
        }
        wizardPagesHelper.Reset();

        // Null is returned; the results are kept on the selection object itself.
        return null;
    }
        
    /// <summary>
    /// Modal makes the property grid offer a button that calls EditValue.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }
}
