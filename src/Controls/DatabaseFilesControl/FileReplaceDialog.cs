using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
  /// <summary>
  /// Asks whether a database file that exists already is replaced: yes, no, yes to all, no to all, or cancel.
  /// </summary>
  public class FileReplaceDialog : Form
  {
    private readonly Label questionLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
    private eFileReplaceDialogResult result = eFileReplaceDialogResult.eFileReplaceCancel;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileReplaceDialog"/> class.
    /// </summary>
    public FileReplaceDialog()
    {
      Text = DiagDeviceExtension2Resources.DIAGDIALOG_FILE_EXISTS;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MinimizeBox = false;
      MaximizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(460, 120);
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
      var cancelButton = AddButton(buttons, DiagDeviceExtension2Resources.DIAGDIALOG_CANCEL_BUTTON, eFileReplaceDialogResult.eFileReplaceCancel);
      AddButton(buttons, DiagDeviceExtension2Resources.DIAGDIALOG_NOALL_BUTTON, eFileReplaceDialogResult.eFileReplaceNoAll);
      AddButton(buttons, DiagDeviceExtension2Resources.DIAGDIALOG_YESALL_BUTTON, eFileReplaceDialogResult.eFileReplaceYesAll);
      AddButton(buttons, DiagDeviceExtension2Resources.DIAGDIALOG_NO_BUTTON, eFileReplaceDialogResult.eFileReplaceNo);
      AcceptButton = AddButton(buttons, DiagDeviceExtension2Resources.DIAGDIALOG_YES_BUTTON, eFileReplaceDialogResult.eFileReplaceYes);
      CancelButton = cancelButton;
      Controls.Add(questionLabel);
      Controls.Add(buttons);
    }

    /// <summary>
    /// The answers of the dialog.
    /// </summary>
    public enum eFileReplaceDialogResult
    {
      eFileReplaceYes,
      eFileReplaceNo,
      eFileReplaceYesAll,
      eFileReplaceNoAll,
      eFileReplaceCancel
    }

    /// <summary>
    /// Gets the answer of the last showing; cancel if the dialog was closed.
    /// </summary>
    /// <returns>The answer.</returns>
    public eFileReplaceDialogResult getResult()
    {
      return result;
    }

    /// <summary>
    /// Sets the name of the file the dialog asks about.
    /// </summary>
    /// <param name="fileName">The file name.</param>
    public void setDialogText(string fileName)
    {
      questionLabel.Text = fileName + "\r\n\r\n" + DiagDeviceExtension2Resources.DIAGDIALOG_OVERWRITE_QUESTION;
    }

    protected override void OnShown(System.EventArgs e)
    {
      result = eFileReplaceDialogResult.eFileReplaceCancel;
      base.OnShown(e);
    }

    private Button AddButton(FlowLayoutPanel buttons, string text, eFileReplaceDialogResult buttonResult)
    {
      var button = new Button { Text = text, DialogResult = DialogResult.OK, AutoSize = true };
      button.Click += (sender, e) => result = buttonResult;
      buttons.Controls.Add(button);
      return button;
    }
  }
}
