using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.Common.Types.Wizard;
using torneTec.MessageHandlerWrapper;
using torneTec.PlatformManagement.Automation;
using torneTec.Stubs;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// A screen of the platform the host created, driven through its own handlers; a modal dialog is worked from a
    /// timer of the message loop that shows it.
    /// </summary>
    public abstract class ScreenTest : PlatformTest
    {
        private Exception failure;

        protected ScreenTest()
        {
            RecordingMessageHandlerWrapper.Answer = DialogResultCode.OK;
        }

        /// <summary>Works the first open form of type <typeparamref name="T"/> once the modal loop shows it, then closes it if it is still open.</summary>
        protected void WhenShown<T>(Action<T> work) where T : Form
        {
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }

                timer.Dispose();
                try
                {
                    work(form);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }

                if (form.Visible && form.DialogResult == DialogResult.None)
                {
                    form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>Rethrows what failed while a modal form was worked.</summary>
        protected void Check()
        {
            if (failure != null)
            {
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

        /// <summary>Gets the row of the grid whose first cell shows <paramref name="text"/>.</summary>
        protected static DataGridViewRow Row(DataGridView grid, string text) =>
            grid.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells[0].Value, text));
    }

    /// <summary>The configuration wizard and its pages.</summary>
    public class WizardTests : ScreenTest
    {
        [Fact]
        public void J06_TheWizardCommitsOnFinishAndRollsBackOnCancel()
        {
            WhenShown<WizardDialog>(wizard =>
            {
                Click(wizard, "Next >");
                var vehicles = All<DataGridView>(wizard).Single();
                Row(vehicles, "Sedan").Selected = true;
                Click(wizard, "Next >");
                var links = All<DataGridTreeView>(wizard).Single();
                Row(links, "LL_Engine").Cells[1].Value = true;
                Click(wizard, "Next >");
                Click(wizard, "Finish");
            });
            Assert.True(Platform.WizardPagesHelper.ShowWizard());
            Check();

            AssertConfiguration("Sedan", "LL_Engine");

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
            Automation.StartMeasurement();
            Assert.False(Platform.WizardPagesHelper.ShowWizard());
            Assert.Contains("Calibration Started", NewMessages().Last());
        }

        private void AssertConfiguration(string vehicle, params string[] links)
        {
            Assert.Equal(vehicle, Automation.VehicleSelection.SelectedVehicle.ShortName);
            Assert.Equal(links, Names<IPmECUDiagnostics2ActiveLogicalLink>(Automation.ActiveLogicalLinks.GetEnumerator(), l => l.ShortName));
        }
    }
}
