// The example does the host's part: it creates the ECU Diagnostics 2 platform over the example database with the
// stand-in host, shows the platform's configuration wizard, then its property grid, and ends when that is closed.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Types.Wizard;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.ECUDiagnostics2;
using torneTec.Stubs;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
        var platform = Host.CreatePlatform<DiagPlatform2>("ECU_Diagnostics", Directory.GetFiles(database, "*.odx"));
        try
        {
            using (var wizard = new WizardDialog { Text = "Configure ECU Diagnostics", ClientSize = new Size(760, 480) })
            {
                foreach (var page in (platform.ProvideWizardPages(WizardPurpose.UseCase, 0) ?? new object[0]).Where(p => p != null))
                {
                    wizard.AddWizardPane(page);
                }

                wizard.ShowWizard();
            }

            using (var form = new Form { Text = platform.DisplayName, ClientSize = new Size(520, 640) })
            {
                form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = platform });
                Application.Run(form);
            }
        }
        finally
        {
            Host.Dispose(platform);
        }
    }
}
