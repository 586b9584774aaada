using System.Drawing;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
  /// <summary>
  /// Asks whether a file that the database already contains shall be replaced: for this file or for all following.
  /// </summary>
  public class FileReplaceDialog : Form
  {
    private readonly Label questionLabel;
    private eFileReplaceDialogResult result = eFileReplaceDialogResult.eFileReplaceCancel;

    /// <summary>
    /// The answers of the dialog.
    /// </summary>
    public enum eFileReplaceDialogResult
    {
      eFileReplaceYes,
      eFileReplaceNo,
      eFileReplaceYesAll,
      eFileReplaceNoAll,
      eFileReplaceCancel,
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileReplaceDialog"/> class.
    /// </summary>
    public FileReplaceDialog()
    {
      Text = "Replace File";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      MinimizeBox = false;
      MaximizeBox = false;
      ClientSize = new Size(440, 110);

      questionLabel = new Label { Location = new Point(12, 12), Size = new Size(416, 50) };
      Controls.Add(questionLabel);

      AddButton("Yes", eFileReplaceDialogResult.eFileReplaceYes, 0);
      AddButton("Yes to All", eFileReplaceDialogResult.eFileReplaceYesAll, 1);
      AddButton("No", eFileReplaceDialogResult.eFileReplaceNo, 2);
      AddButton("No to All", eFileReplaceDialogResult.eFileReplaceNoAll, 3);
      CancelButton = AddButton("Cancel", eFileReplaceDialogResult.eFileReplaceCancel, 4);
    }

    /// <summary>
    /// Gets the answer given in the dialog (cancel if it was closed without one).
    /// </summary>
    /// <returns>The answer.</returns>
    public eFileReplaceDialogResult getResult()
    {
      return result;
    }

    /// <summary>
    /// Sets the name of the file the dialog asks about.
    /// </summary>
    /// <param name="fileName">The name of the file.</param>
    public void setDialogText(string fileName)
    {
      result = eFileReplaceDialogResult.eFileReplaceCancel;
      questionLabel.Text = "The database already contains the file '" + fileName + "'. Replace it?";
    }

    private Button AddButton(string text, eFileReplaceDialogResult buttonResult, int position)
    {
      var button = new Button { Text = text, Location = new Point(12 + position * 84, 72), Size = new Size(78, 26) };
      button.Click += (sender, e) =>
      {
        result = buttonResult;
        Close();
      };
      Controls.Add(button);
      return button;
    }
  }
}
