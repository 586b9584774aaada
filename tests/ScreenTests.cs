/*
 * Drives the platform's configuration screens (wizard pages, dialogs and property grids) the way a
 * user would, then checks the automation model for the outcome. ScreenTest supplies the shared
 * means. WhenShown starts a Windows Forms timer that polls the open forms while a modal call
 * blocks, works the matching form from within that call's message loop and keeps the first
 * exception. Check must follow each modal call: it stops the timers that never fired and rethrows
 * that exception. The other helpers find controls, click buttons by their text, reach private
 * fields and handlers by reflection, and copy database files; each test class covers one screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.Common.Types.Wizard;
using torneTec.Common.Wizard;
using torneTec.MessageHandlerWrapper;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FaultreadServiceConfigurationDialog;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.VariableDescriptionConfiguration;
using torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid;
using torneTec.Stubs;
using torneTec.Visualization.PropertyGrid;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// A screen of the platform the host created, driven through its own handlers; a modal dialog is worked from a
    /// timer of the message loop that shows it.
    /// </summary>
    public abstract class ScreenTest : PlatformTest
    {
        /// <summary>
        /// Holds the timers of WhenShown calls whose form has not appeared yet. Check fails when
        /// any remain.
        /// </summary>
        private readonly List<Timer> pending = new List<Timer>();
        /// <summary>
        /// Holds the first exception thrown while a form was worked inside a modal loop, so that
        /// Check can rethrow it once the modal call has returned.
        /// </summary>
        private Exception failure;

        protected ScreenTest()
        {
            // Answer is static, so each constructor resets it to OK. Because xunit builds a new
            // instance for each test, a Cancel left by one test cannot carry over into the next.
            RecordingMessageHandlerWrapper.Answer = DialogResultCode.OK;
        }

        /// <summary>
        /// Makes the same reset for tests that start the platform over other database files, as
        /// FaultreadServiceDialogTests does.
        /// </summary>
        protected ScreenTest(string[] odxFiles)
            : base(odxFiles)
        {
            RecordingMessageHandlerWrapper.Answer = DialogResultCode.OK;
        }

        /// <summary>Works the first open form of type <typeparamref name="T"/> once the modal loop shows it, then closes it if it is still open.</summary>
        protected void WhenShown<T>(Action<T> work, Func<T, bool> which = null) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread's message loop, and a modal dialog's
            // nested loop counts as one. It can therefore fire while the dialog blocks and touch
            // the form directly, every 20 ms.
            var timer = new Timer { Interval = 20 };
            pending.Add(timer);
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so a form that is created but not yet shown is
                // skipped. The optional filter tells apart forms of the same type, such as the
                // open-file dialog among plain Forms.
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null)
                {
                    // The form has not been shown yet, so the handler waits for the next tick.
                    return;
                }

                // The timer is stopped before the work runs. Otherwise a second modal form opened
                // by the work would run a nested loop in which this timer could tick again and
                // find the same form.
                timer.Dispose();
                pending.Remove(timer);
                try
                {
                    work(form);
                }
                catch (Exception ex)
                {
                    // Only the first failure is kept, and later ones are dropped.
                    failure = failure ?? ex;
                }

                // This ends the modal loop when the work left the form open without a result, so
                // the test cannot hang. A form that the work closed, or one that was given a
                // DialogResult, is left alone.
                if (form.Visible && form.DialogResult == DialogResult.None)
                {
                    form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>Rethrows what failed while a modal form was worked; fails if a form to work was not shown.</summary>
        protected void Check()
        {
            // Disposing stops the timers of forms that never appeared from ticking in later modal
            // loops. They stay in the list, so Assert.Empty fails on exactly those timers.
            pending.ForEach(t => t.Dispose());
            Assert.Empty(pending);
            if (failure != null)
            {
                // Wrapping the failure keeps its original stack trace as the inner exception.
                throw new Exception("Failed in a modal form", failure);
            }
        }

        /// <summary>Gets the controls of type <typeparamref name="T"/> within <paramref name="root"/>, depth first.</summary>
        protected static T[] All<T>(Control root) where T : Control =>
            root.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(All<T>(c))).ToArray();

        /// <summary>Clicks the button with <paramref name="text"/> within <paramref name="root"/>.</summary>
        protected static void Click(Control root, string text) => All<Button>(root).First(b => b.Text == text).PerformClick();

        /// <summary>Gets a private field of a screen.</summary>
        protected static T Field<T>(object screen, string name) =>
            (T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);

        /// <summary>Calls a private handler of a screen.</summary>
        protected static object Call(object screen, string name, params object[] arguments) =>
            screen.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, arguments);

        /// <summary>Gets the row of the grid whose cell in <paramref name="column"/> shows <paramref name="text"/>.</summary>
        protected static DataGridViewRow Row(DataGridView grid, string text, int column = 0) =>
            grid.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[column].Value, text));

        /// <summary>Shows the platform's wizard pages in the host's wizard, as the host does, and works them.</summary>
        protected DialogResult RunWizard(Action<WizardDialog, object[]> work)
        {
            // Asks for the pages as the host does for its use case and drops any null entries. If
            // the platform gives no pages at all, this call fails, as happens while a measurement
            // runs.
            var pages = Platform.ProvideWizardPages(WizardPurpose.UseCase, 0).Where(p => p != null).ToArray();
            using (var wizard = new WizardDialog())
            {
                foreach (var page in pages)
                {
                    wizard.AddWizardPane(page);
                }

                // The work is registered before ShowWizard because that call blocks until the
                // wizard closes.
                WhenShown<WizardDialog>(w => work(w, pages));
                var result = wizard.ShowWizard();
                // Check runs after ShowWizard returns, so a failure inside the work fails
                // RunWizard itself. The wizard's result is returned for the test to assert.
                Check();
                return result;
            }
        }

        /// <summary>Copies example database files to a folder of their own, written anew: gives their paths.</summary>
        protected static string[] Copies(string folder, params string[] files)
        {
            // Each test gets its own folder under the experiment folder, so that copies made by
            // different tests do not collide.
            folder = Path.Combine(Host.ExperimentFolder, "ScreenTests", folder);
            Directory.CreateDirectory(folder);
            return files.Select(f =>
            {
                string copy = Path.Combine(folder, f);
                // The source files come from the Database folder beside the test binaries, and a
                // copy left by an earlier run is overwritten.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", f), copy, true);
                // Stamps the copy with the current time instead of the source's write time, which
                // File.Copy carries over.
                File.SetLastWriteTime(copy, DateTime.Now);
                return copy;
            }).ToArray();
        }
    }

    /// <summary>The configuration wizard and its pages.</summary>
    public class WizardTests : ScreenTest
    {
        [Fact]
        public void TheWizardCommitsOnFinishAndRollsBackOnCancel()
        {
            // On the first pass Sedan and LL_Engine are chosen across the pages and the wizard is
            // finished. ShowWizard then reports true and the configuration keeps both choices.
            WhenShown<WizardDialog>(wizard =>
            {
                // The first Next leaves the database files page. The vehicle grid is the only
                // DataGridView on the next page.
                Click(wizard, "Next >");
                var vehicles = All<DataGridView>(wizard).Single();
                Row(vehicles, "Sedan").Selected = true;
                Click(wizard, "Next >");
                var links = All<DataGridTreeView>(wizard).Single();
                // Column 1 of the links tree holds the tick that selects a link.
                Row(links, "LL_Engine").Cells[1].Value = true;
                // This Next leads to the comparams page, and Finish is clicked from there.
                Click(wizard, "Next >");
                Click(wizard, "Finish");
            });
            Assert.True(Platform.WizardPagesHelper.ShowWizard());
            Check();

            AssertConfiguration("Sedan", "LL_Engine");

            // The second pass chooses Van, and leaving the vehicle page already selects it in the
            // automation model. Cancel then rolls the configuration back to Sedan with LL_Engine.
            WhenShown<WizardDialog>(wizard =>
            {
                Click(wizard, "Next >");
                Row(All<DataGridView>(wizard).Single(), "Van").Selected = true;
                Click(wizard, "Next >");
                Assert.Equal("Van", Automation.VehicleSelection.SelectedVehicle.ShortName);
                Click(wizard, "Cancel");
            });
            Assert.False(Platform.WizardPagesHelper.ShowWizard());
            Check();

            AssertConfiguration("Sedan", "LL_Engine");
            // While a measurement runs the wizard refuses to open. ShowWizard gives false, the
            // platform raises a message, and ProvideWizardPages gives null rather than an empty
            // array.
            Automation.StartMeasurement();
            Assert.False(Platform.WizardPagesHelper.ShowWizard());
            Assert.Contains("Calibration Started", NewMessages().Last());
            Assert.Null(Platform.ProvideWizardPages(WizardPurpose.UseCase, 0));
        }

        private void AssertConfiguration(string vehicle, params string[] links)
        {
            Assert.Equal(vehicle, Automation.VehicleSelection.SelectedVehicle.ShortName);
            // Assert.Equal compares the sequences in order, so the order of the active links
            // counts.
            Assert.Equal(links, Names<IPmECUDiagnostics2ActiveLogicalLink>(Automation.ActiveLogicalLinks.GetEnumerator(), l => l.ShortName));
        }
    }

    /// <summary>The page "database files" and its dialogs.</summary>
    public class DatabaseFilesPageTests : ScreenTest
    {
        [Fact]
        public void TheFilesPageAndItsDialogsChangeTheDatabase()
        {
            // Fresh copies of both files are made for this test. At the end Vehicles.odx must come
            // from its copy and Layers.odx must not, because the replace prompt is answered No.
            string[] copies = Copies("files", "Vehicles.odx", "Layers.odx");
            Assert.Equal(DialogResult.OK, RunWizard((wizard, pages) =>
            {
                var page = (DatabaseFilesControl)pages[0];
                // With automatic detection off and the first version entry chosen, OK is refused
                // with a message. The second entry, with optimizing off, is then accepted, and the
                // checks after the wizard show that this entry is V201.
                WhenShown<DatabaseConfigurationDialog>(dialog =>
                {
                    Field<CheckBox>(dialog, "automaticDetectionCheckBox").Checked = false;
                    Field<ComboBox>(dialog, "odxVersionComboBox").SelectedIndex = 0;
                    Click(dialog, DiagDeviceExtension2Resources.DIAGDIALOG_OK_BUTTON);
                    Assert.Contains("Odx Version Is Undefined 2", NewMessages().Last());
                    Field<ComboBox>(dialog, "odxVersionComboBox").SelectedIndex = 1;
                    Field<CheckBox>(dialog, "optimizeDatabaseCheckBox").Checked = false;
                    Click(dialog, DiagDeviceExtension2Resources.DIAGDIALOG_OK_BUTTON);
                });
                // The click opens the configuration dialog modally, and the WhenShown above works
                // it from inside that loop.
                Field<Button>(page, "databaseConfigurationButton").PerformClick();

                var name = Field<TextBox>(page, "dbNameTextBox");
                // An empty name makes Next fail with a message. The name is then set to the one
                // checked at the end.
                name.Text = string.Empty;
                Click(wizard, "Next >");
                Assert.Contains("Error Odx Database Name Invalid", NewMessages().Last());
                name.Text = "Renamed";

                var grid = Field<FilesControl>(page, "filesControl").FilesGridView;
                // The selection is cleared first so that only the Vehicles.odx row, named in
                // column 1, is removed.
                grid.ClearSelection();
                Row(grid, "Vehicles.odx", 1).Selected = true;
                Field<Button>(page, "btnRemove").PerformClick();
                Click(wizard, "Next >");
                // With Vehicles.odx gone, Next is refused again with another message.
                Assert.Contains("Error No Vi For Odx", NewMessages().Last());

                // Both handlers are queued before the import click, because the open-file dialog
                // and then the replace prompt open modally one after the other. The open-file
                // dialog is told apart from other Forms by its type name.
                WhenShown<Form>(
                    dialog =>
                    {
                        // Typing both copies into the editable combo box, each in quotes and
                        // separated by spaces, picks several files in one go.
                        All<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", copies.Select(c => "\"" + c + "\""));
                        Click(dialog, "Open");
                    },
                    dialog => dialog.GetType().Name == "DialogForm");
                // Layers.odx is still in the database, so importing it raises the replace prompt.
                // Answering No keeps its old source, while Vehicles.odx is imported from its copy.
                WhenShown<FileReplaceDialog>(dialog => Click(dialog, DiagDeviceExtension2Resources.DIAGDIALOG_NO_BUTTON));
                Field<Button>(page, "btnImport").PerformClick();
                Click(wizard, "Finish");
            }));

            var database = Automation.ActiveDiagnosticsDatabase;
            Assert.Equal("Renamed", database.Name);
            Assert.Equal(OdxVersionType.V201, database.OdxVersion);
            Assert.False(database.AutomaticOdxVersionDetectionEnabled);
            Assert.Equal(copies[0], database.DatabaseFiles.Item("Vehicles.odx").SourcePath);
            Assert.NotEqual(copies[1], database.DatabaseFiles.Item("Layers.odx").SourcePath);
            // The re-imported Vehicles.odx gives the database its two vehicles again.
            Assert.Equal(2, database.VehicleSelection.Vehicles.Count);
        }

        [Fact]
        public void TheTemplateDialogReplacesTheFilesByATemplate()
        {
            var settings = new CmnDSConfigurationAdapter();
            string templates = settings.ODXTemplatePath;
            // Copies puts the files in .../templates/Sample. Taking the directory name twice gives
            // .../templates, which makes Sample the only template there.
            settings.ODXTemplatePath = Path.GetDirectoryName(Path.GetDirectoryName(Copies(Path.Combine("templates", "Sample"), "Vehicles.odx", "Layers.odx")[0]));
            try
            {
                RunWizard((wizard, pages) =>
                {
                    var page = (DatabaseFilesControl)pages[0];
                    var info = Field<ODXTemplateInfoControl>(page, "odxTemplateControl").InfoTextBox;
                    // All files are removed first, which shows that selecting a template fills an
                    // empty database.
                    Field<Button>(page, "btnRemoveAll").PerformClick();
                    Assert.Equal(0, Automation.ActiveDiagnosticsDatabase.DatabaseFiles.Count);

                    WhenShown<OdxTemplatesDialog>(dialog => Click(dialog, DiagDeviceExtension2Resources.OdxTemplatesDialog_OdxTemplatesDialog_Select));
                    Field<Button>(page, "selectTemplateButton").PerformClick();
                    var database = Automation.ActiveDiagnosticsDatabase;
                    Assert.Equal("Sample", database.TemplateSelection.SelectedTemplate.Name);
                    // The names are sorted, so their order in the collection does not count.
                    Assert.Equal(new[] { "Layers.odx", "Vehicles.odx" }, Names<IPmECUDiagnostics2DatabaseFile>(database.DatabaseFiles.GetEnumerator(), f => f.Name).OrderBy(n => n));
                    Assert.Contains("Sample", info.Text);

                    // Deselecting drops the template and its files again, and the info box no
                    // longer names it.
                    Field<Button>(page, "deselectTemplateButton").PerformClick();
                    Assert.Null(database.TemplateSelection.SelectedTemplate);
                    Assert.Equal(0, database.DatabaseFiles.Count);
                    Assert.DoesNotContain("Sample", info.Text);
                    // The wizard is cancelled and its result is not checked.
                    Click(wizard, "Cancel");
                });
            }
            finally
            {
                // The old template path is restored even when an assert has failed.
                settings.ODXTemplatePath = templates;
            }
        }
    }

    /// <summary>The pages "vehicle" and "logical links" and the dialogs of the links.</summary>
    public class SelectionPagesTests : ScreenTest
    {
        [Fact]
        public void TheVehiclePageSelectsTheChosenVehicle()
        {
            RunWizard((wizard, pages) =>
            {
                Click(wizard, "Next >");
                // The vehicle page blocks Next until a vehicle is chosen. The page's own flag and
                // the wizard's Next button both show this.
                var page = (IWizardInhibitNextPage)pages[1];
                Assert.False(page.IsSwitchToNextPageAllowed);
                Assert.False(All<Button>(wizard).Single(b => b.Text == "Next >").Enabled);
                Row(All<DataGridView>(wizard).Single(), "Van").Selected = true;
                // Answering Cancel to the question raised on Next leaves no vehicle selected. The
                // answer is set back to OK before Finish, so that Van is selected in the end.
                RecordingMessageHandlerWrapper.Answer = DialogResultCode.Cancel;
                Click(wizard, "Next >");
                Assert.Null(Automation.VehicleSelection.SelectedVehicle);
                RecordingMessageHandlerWrapper.Answer = DialogResultCode.OK;
                Click(wizard, "Finish");
            });

            Assert.Equal("Van", Automation.VehicleSelection.SelectedVehicle.ShortName);
        }

        [Fact]
        public void TheLinksPageSelectsLinksAndSettlesTheirKLineConflict()
        {
            // Sedan is selected before the wizard opens, so the links page lists Sedan's links.
            // The links collection is the automation view that is checked while the page is
            // worked.
            Automation.VehicleSelection.Vehicles.Item("Sedan").Select();
            var links = Automation.LogicalLinkSelection.LogicalLinks;
            RunWizard((wizard, pages) =>
            {
                Click(wizard, "Next >");
                Click(wizard, "Next >");
                var tree = All<DataGridTreeView>(wizard).Single();
                // Column 2 of the tree shows each link's protocol.
                Assert.Equal("KWP2000 on K-Line", Row(tree, "LL_Body").Cells[2].FormattedValue);
                // With no link ticked, Next is blocked and a message asks for a link.
                Assert.False(All<Button>(wizard).Single(b => b.Text == "Next >").Enabled);
                Assert.False(((IWizardInhibitNextPage)pages[2]).IsSwitchToNextPageAllowed);
                Assert.Contains(DiagDeviceExtension2Resources.EXCEPTION_ONE_LOGICAL_LINK_NEEDS_TO_BE_SELECTED, NewMessages().Last());
                Row(tree, "LL_Body").Cells[1].Value = true;
                Row(tree, "LL_Engine").Cells[1].Value = true;

                // Switching LL_Engine to KWP2000S raises the conflict dialog. Cancel keeps
                // UDSonCAN and leaves LL_Body selected.
                WhenShown<InvalidPhysicalConnectionOptionDialog>(dialog => Click(dialog, DiagDeviceExtension2Resources.DIAGDIALOG_CANCEL_BUTTON));
                Row(tree, "LL_Engine").Cells[2].Value = ECUDiagnosticsProtocol.KWP2000S;
                Assert.Equal(ECUDiagnosticsProtocol.UDSonCAN, links.Item("LL_Engine").Protocol);
                Assert.True(links.Item("LL_Body").IsSelected);

                // On the second switch, LL_Body is unticked in the dialog's grid (name in column
                // 2, tick in column 0) and OK takes the new protocol. Only LL_Engine stays active,
                // on K-Line.
                WhenShown<InvalidPhysicalConnectionOptionDialog>(dialog =>
                {
                    Row(All<DataGridView>(dialog).Single(), "LL_Body", 2).Cells[0].Value = false;
                    Click(dialog, DiagDeviceExtension2Resources.DIAGDIALOG_OK_BUTTON);
                });
                Row(tree, "LL_Engine").Cells[2].Value = ECUDiagnosticsProtocol.KWP2000S;
                Click(wizard, "Finish");
            });

            var engine = Automation.ActiveLogicalLinks.Item("LL_Engine");
            Assert.Equal(new[] { "LL_Engine" }, Names<IPmECUDiagnostics2ActiveLogicalLink>(Automation.ActiveLogicalLinks.GetEnumerator(), l => l.ShortName));
            Assert.Equal(ECUDiagnosticsProtocol.KWP2000S, engine.Protocol);
            Assert.Equal(ECUDiagnosticsPhysicalConnection.K_Line, engine.PhysicalConnection);
        }

        [Fact]
        public void TheLinksPageIdentifiesTheVariantAndConfiguresTheVariableDescription()
        {
            SelectVehicle("Sedan", "LL_Engine");
            // The flag is read first so that the dialog can flip it from whatever value it starts
            // with.
            bool dtcVariables = Automation.LogicalLinkSelection.VariableDescriptionConfiguration.GenerateDTCVariables;
            RunWizard((wizard, pages) =>
            {
                Click(wizard, "Next >");
                Click(wizard, "Next >");
                var page = (LogicalLinkSelectionControl)pages[2];
                var tree = All<DataGridTreeView>(wizard).Single();
                // Identify and then Confirm in the variant dialog. Afterwards the only active link
                // is named Engine_B.
                WhenShown<VariantIdentificationDialog>(dialog =>
                {
                    Click(dialog, DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Identify);
                    Click(dialog, DiagDeviceExtension2Resources.VariantIdentificationDialog_VariantIdentificationDialog_Confirm);
                });
                // The private handler is called by reflection with the event arguments a click in
                // column 5 of the LL_Engine row would give, and that opens the variant dialog.
                Call(page, "OnCellContentClick", tree, new DataGridViewCellEventArgs(5, Row(tree, "LL_Engine").Index));

                WhenShown<VariableDescriptionConfigurationControl>(dialog =>
                {
                    // The checkbox is set to the opposite of the value read before the wizard, and
                    // the check after Finish expects that flip.
                    Field<CheckBox>(dialog, "GenerateDTCCheckbox").Checked = !dtcVariables;
                    Click(dialog, DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_OK_BUTTON);
                });
                Click(page, DiagDeviceExtension2Resources.GUI_VARIABLE_DESCRIPTION_CONFIG_BUTTON);
                Click(wizard, "Finish");
            });

            Assert.Equal(new[] { "Engine_B" }, Names<IPmECUDiagnostics2ActiveLogicalLink>(Automation.ActiveLogicalLinks.GetEnumerator(), l => l.ShortName));
            Assert.Equal(!dtcVariables, Automation.LogicalLinkSelection.VariableDescriptionConfiguration.GenerateDTCVariables);
        }
    }

    /// <summary>The page of the active links' comparams and connection checks.</summary>
    public class ComparamsPageTests : ScreenTest
    {
        [Fact]
        public void TheComparamsPageConfiguresComparamsAndConnectionChecks()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var engine = Automation.ActiveLogicalLinks.Item("LL_Engine");
            // WorkComparamsPage moves to the fourth page and passes on the page, its grid and the
            // row of CP_P2Max.
            RunWizard((wizard, pages) => WorkComparamsPage(wizard, pages, (page, grid, p2Max) =>
            {
                Field<CheckBox>(page, "checkboxUseConfiguredValues").Checked = true;
                // With configured values on, a text that is not a number is refused with a message
                // and 60000 is then taken.
                Edit(page, grid, p2Max, "abc");
                Assert.Contains("Comparam Value Cannot Be Set", NewMessages().Last());
                Edit(page, grid, p2Max, "60000");

                var checks = Field<DataGridTreeView>(page, "ConnectionCheckTreeView");
                var cyclic = Row(checks, DiagDeviceExtension2Resources.PROPERTY_ACTIVE_LOGICAL_LINK_CYCLIC_CONNECTION_STATE_CHECK_DISPLAY_NAME);
                // The handler for column 1 of the connection checks tree toggles the cyclic state
                // check. After Finish that check is off.
                Call(page, "ConnectionCheckTreeViewOnCellContenClicked", checks, new DataGridViewCellEventArgs(1, cyclic.Index));
                Click(wizard, "Finish");
            }));

            var configuration = engine.ComParamsConfiguration;
            Assert.True(configuration.UseConfiguredValuesEnabled);
            Assert.Equal(60000UL, configuration.ComParams.Item("CP_P2Max").ConfiguredValue);
            Assert.False(engine.ConnectionCheckSettings.CyclicConnectionStateCheckEnabled);

            // On the second run the reset gives back 50000 at once, but Cancel restores 60000.
            RunWizard((wizard, pages) => WorkComparamsPage(wizard, pages, (page, grid, p2Max) =>
            {
                Field<Button>(page, "buttonResetAllValues").PerformClick();
                Assert.Equal(50000UL, configuration.ComParams.Item("CP_P2Max").ConfiguredValue);
                Click(wizard, "Cancel");
            }));

            Assert.Equal(60000UL, configuration.ComParams.Item("CP_P2Max").ConfiguredValue);
        }

        /// <summary>
        /// Three Next clicks reach pages[3]. The comparam's index in the page's private list is
        /// used as its grid row, so the list must follow the grid's row order.
        /// </summary>
        private static void WorkComparamsPage(WizardDialog wizard, object[] pages, Action<Control, DataGridView, int> work)
        {
            Click(wizard, "Next >");
            Click(wizard, "Next >");
            Click(wizard, "Next >");
            var page = (Control)pages[3];
            var grid = Field<DataGridView>(page, "comparamsGridView");
            work(page, grid, Field<List<IComparam>>(page, "comparamsList").FindIndex(c => c.ShortName == "CP_P2Max"));
        }

        /// <summary>Edits the value of a comparam in its row as the grid does: a click on the value, the value typed, the edit ended.</summary>
        private static void Edit(Control page, DataGridView grid, int row, string value)
        {
            // Column 3 holds the value. CellValuePushed is the event a DataGridView in virtual
            // mode raises to store an edited value, so the typed text reaches the page through it,
            // between the click and the end of the edit.
            Call(page, "OnComparamsGridViewCellClick", grid, new DataGridViewCellEventArgs(3, row));
            Call(page, "comparamsGridView_CellValuePushed", grid, new DataGridViewCellValueEventArgs(3, row) { Value = value });
            Call(page, "OnComparamsGridViewCellEndEdit", grid, new DataGridViewCellEventArgs(3, row));
        }
    }

    /// <summary>The settings page, shown in the wizard's property grid.</summary>
    public class SettingsPageTests : ScreenTest
    {
        [Fact]
        public void TheSettingsPageKeepsItsValuesOnFinishAndRestoresThemOnCancel()
        {
            SelectVehicle("Sedan", "LL_Engine");
            var settings = new CmnDSConfigurationAdapter();
            // The setting is 0 for the test and set to 1 in finally.
            settings.EnableStartUnplugged = 0;
            try
            {
                // Cancel runs first, and its checks show the starting values: the limits check on
                // and reconnect set to OnOpen. Finish then runs from those same values.
                foreach (string button in new[] { "Cancel", "Finish" })
                {
                    RunWizard((wizard, pages) =>
                    {
                        // Four Next clicks reach the settings page, which holds the wizard's only
                        // property grid.
                        for (int i = 0; i < 4; i++)
                        {
                            Click(wizard, "Next >");
                        }

                        var page = All<System.Windows.Forms.PropertyGrid>(wizard).Single().SelectedObject;
                        var properties = TypeDescriptor.GetProperties(page);
                        // The values are set through the type descriptor's properties, as the grid
                        // itself writes them. The check below shows the automation setting changes
                        // at once, before Finish or Cancel.
                        properties["DiagComParameterLimitsCheck"].SetValue(page, false);
                        properties["AutomaticReconnectBehavior"].SetValue(page, AutomaticReconnectBehavior.UserActivity);
                        Assert.False(Automation.DiagnosticsSettings.DiagComParameterLimitsCheck);
                        // The page restricts the values offered for StartOnlineCalibrationBehavior
                        // and refuses ApplyCalValuesFromRAMToMemory among them.
                        Assert.False(((IRestrictEnumeration)page).IsValidEnumValue("StartOnlineCalibrationBehavior", typeof(OnlineCalibrationBehavior), OnlineCalibrationBehavior.ApplyCalValuesFromRAMToMemory));
                        Click(wizard, button);
                    });

                    // Finish keeps both changes, and Cancel gives back the limits check on and
                    // reconnect set to OnOpen.
                    Assert.Equal(button == "Finish", !Automation.DiagnosticsSettings.DiagComParameterLimitsCheck);
                    Assert.Equal(button == "Finish" ? AutomaticReconnectBehavior.UserActivity : AutomaticReconnectBehavior.OnOpen, Automation.GeneralSettings.AutomaticReconnectBehavior);
                }
            }
            finally
            {
                settings.EnableStartUnplugged = 1;
            }
        }
    }

    /// <summary>The platform in the host's property grid, with the property grids of its parts and their editors.</summary>
    public class PropertyGridTests : ScreenTest
    {
        [Fact]
        public void ThePropertyGridsAndTheirEditorsChangeThePlatform()
        {
            using (var form = new Form())
            {
                // The form is shown so that the grid builds its items. The root is then found by
                // walking up from the selected item.
                var grid = new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Platform };
                form.Controls.Add(grid);
                form.Show();
                var root = grid.SelectedGridItem;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }

                // Items flattens the categories and the names are sorted, so only the set of
                // top-level properties counts.
                Assert.Equal(
                    new[] { "ActiveDiagnosticsDatabase4GUI", "DiagnosticsSettings", "GeneralSettings", "LogicalLinkSelection4GUI", "TypeInternal", "VehicleSelection4GUI" },
                    Items(root).Select(i => i.PropertyDescriptor.Name).OrderBy(n => n));

                var vehicle = Item(root, "VehicleSelection4GUI", "ShortName");
                // The vehicle's ShortName offers the vehicles as standard values, and setting it
                // selects that vehicle in the automation model.
                Assert.Equal(new[] { "Sedan", "Van" }, vehicle.PropertyDescriptor.Converter.GetStandardValues((ITypeDescriptorContext)vehicle).Cast<string>());
                vehicle.PropertyDescriptor.SetValue(Platform.VehicleSelection4GUI, "Sedan");
                Assert.Equal("Sedan", Automation.VehicleSelection.SelectedVehicle.ShortName);

                // The links editor opens a wizard showing only the links page. Ticking LL_Engine
                // and finishing makes it active.
                WhenShown<WizardDialog>(wizard =>
                {
                    Row(All<DataGridTreeView>(wizard).Single(), "LL_Engine").Cells[1].Value = true;
                    Click(wizard, "Finish");
                });
                Edit(Item(root, "LogicalLinkSelection4GUI", "LogicalLinks"));
                Assert.Equal("LL_Engine", Item(root, "LogicalLinkSelection4GUI", "ActiveLogicalLinksList").Value.ToString());

                // The comparams editor opens a wizard with the protocol parameters page, where
                // configured values are switched on.
                WhenShown<WizardDialog>(wizard =>
                {
                    var page = All<ProtocolParametersControl>(wizard).Single();
                    Field<CheckBox>(page, "checkboxUseConfiguredValues").Checked = true;
                    Click(wizard, "Finish");
                });
                Edit(Item(root, "LogicalLinkSelection4GUI", "Comparams"));
                Assert.True(Automation.ActiveLogicalLinks.Item("LL_Engine").ComParamsConfiguration.UseConfiguredValuesEnabled);

                // The active links list shown in the grid holds property-grid objects, and its
                // first item is LL_Engine running UDSonCAN.
                var link = (ActiveLogicalLinkPropertyGrid)((IPropertyGridBaseList)Item(root, "LogicalLinkSelection4GUI", "ActiveLogicalLinksList").Value).Item(0);
                Assert.Equal(new object[] { "LL_Engine", ECUDiagnosticsProtocol.UDSonCAN }, new object[] { link.ShortName, link.Protocol });

                var database = Item(root, "ActiveDiagnosticsDatabase4GUI", "Name4GUI");
                // The name is set to GridName and UpdateFiles4GUI to true, and the automation
                // database then carries the new name.
                database.PropertyDescriptor.SetValue(Platform.ActiveDiagnosticsDatabase4GUI, "GridName");
                Item(root, "ActiveDiagnosticsDatabase4GUI", "UpdateFiles4GUI").PropertyDescriptor.SetValue(Platform.ActiveDiagnosticsDatabase4GUI, true);
                Assert.Equal("GridName", Automation.ActiveDiagnosticsDatabase.Name);
            }
        }

        /// <summary>Gets the properties shown below an item (within their categories).</summary>
        private static GridItem[] Items(GridItem item) =>
            item.GridItems.Cast<GridItem>().SelectMany(i => i.GridItemType == GridItemType.Category ? Items(i) : new[] { i }).ToArray();

        /// <summary>Gets the grid item of a property below the platform, expanding the items on the way as the user does.</summary>
        private static GridItem Item(GridItem root, params string[] path)
        {
            var item = root;
            foreach (string name in path)
            {
                // Each item is expanded before its children are read, so the children are in
                // place.
                item.Expanded = true;
                // The ?. skips items that have no property descriptor.
                item = Items(item).First(i => i.PropertyDescriptor?.Name == name);
            }

            return item;
        }

        /// <summary>Opens the editor of a grid item as the grid's button does.</summary>
        private void Edit(GridItem item)
        {
            var editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            // The editor must be modal, like the one behind the grid's button. EditValue blocks
            // while its dialog runs, so the work is done by the WhenShown registered before and
            // Check follows.
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle((ITypeDescriptorContext)item));
            editor.EditValue((ITypeDescriptorContext)item, (IServiceProvider)item, item.Value);
            Check();
        }
    }

    /// <summary>The fault-read service configuration dialog of the device navigator, over a database with two clear-all services.</summary>
    public class FaultreadServiceDialogTests : ScreenTest
    {
        /// <summary>
        /// The platform starts over the database of DiagComTests, and Sedan with LL_Engine is
        /// selected for each test.
        /// </summary>
        public FaultreadServiceDialogTests()
            : base(DiagComTests.Database.Value)
        {
            SelectVehicle("Sedan", "LL_Engine");
        }

        [Fact]
        public void TheDialogSelectsTheServicesOfTheReadService()
        {
            var clearAlls = Automation.ActiveLogicalLinks.Item("LL_Engine").FaultreadServiceConfiguration.FaultreadServices.Item("ReadDTCs").FaultclearAllServices;
            // OK runs first and chooses ClearPowertrainDTCs. Cancel then tries ClearAllDTCs, and
            // that choice is dropped, so both passes end with ClearPowertrainDTCs.
            foreach (string button in new[] { DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_OK, DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_CANCEL })
            {
                // The selection is read anew on each pass. On the Cancel pass the third combo box
                // shows the choice that OK made.
                string selected = clearAlls.GetSelectedFaultclearAll().ShortName;
                WhenShown<FaultreadServiceConfigurationDialog>(dialog =>
                {
                    var boxes = All<ComboBox>(dialog);
                    // The first two boxes show the read service and its snapshot service, and the
                    // third shows the current clear-all service.
                    Assert.Equal(new[] { "ReadDTCs", "ReadDTCSnapshot", selected }, boxes.Take(3).Select(b => b.Text));
                    boxes[2].SelectedIndex = boxes[2].FindStringExact(button == DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_OK ? "ClearPowertrainDTCs" : "ClearAllDTCs");
                    // Help is clicked on each pass, and the host's last help topic is checked
                    // afterwards.
                    Click(dialog, DiagDeviceExtension2Resources.FAULTREADSERVICECONFIGURATIONDIALOG_HELP);
                    Click(dialog, button);
                });
                // This call opens the dialog modally for this read service and link.
                Platform.OnConfigureReadService("ReadDTCs", "LL_Engine");
                Check();
                Assert.Equal("ClearPowertrainDTCs", clearAlls.GetSelectedFaultclearAll().ShortName);
                Assert.Equal("#11183", Host.Services.HelpTopics.Last());
            }
        }
    }
}
