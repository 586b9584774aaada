// Stand-in for the host's wizard framework: the wizard pane interfaces and the wizard dialog that pages through
// the panes with Back, Next, Finish and Cancel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common.Wizard;

namespace torneTec.Common.Wizard
{
    /// <summary>A page of a wizard; told when it is shown, left, and when the wizard ends.</summary>
    public interface IWizardPane
    {
        void PaneEntered();

        void PaneLeft();

        void WizardCanceled();

        void WizardFinished();
    }

    /// <summary>Gives the caption the wizard shows for the pane.</summary>
    public interface IWizardCaptionStringProvider
    {
        string CaptionString { get; }
    }

    /// <summary>Asked before the wizard leaves the pane forwards.</summary>
    public interface IWizardInhibitNextPage
    {
        bool IsSwitchToNextPageAllowed { get; }
    }

    /// <summary>A pane that must be complete before the wizard goes on.</summary>
    public interface IWizardPaneFlowControl
    {
        event EventHandler PaneConfigurationChanged;

        bool PaneConfigurationComplete { get; }
    }
}

namespace torneTec.Common.HelpAccess
{
    /// <summary>Gives the help topic of a pane or control.</summary>
    public interface IHelpIDSupporter
    {
        int HelpID { get; }
    }
}

namespace torneTec.Common.Types.Wizard
{
    /// <summary>
    /// A wizard: shows one pane at a time; a pane that is not a control is shown in a property grid.
    /// </summary>
    public class WizardDialog : Form
    {
        private readonly List<object> panes = new List<object>();
        private readonly List<Control> views = new List<Control>();
        private readonly Panel host = new Panel { Dock = DockStyle.Fill };
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(SystemFonts.DialogFont, FontStyle.Bold) };
        private readonly Button back = new Button { Text = "< Back" };
        private readonly Button next = new Button { Text = "Next >" };
        private readonly Button finish = new Button { Text = "Finish" };
        private readonly Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private int current = -1;

        public WizardDialog()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.AddRange(new Control[] { cancel, finish, next, back });
            Controls.Add(host);
            Controls.Add(caption);
            Controls.Add(buttons);
            CancelButton = cancel;
            back.Click += (s, e) => ShowPane(current - 1);
            next.Click += (s, e) =>
            {
                if (!(panes[current] is IWizardInhibitNextPage inhibit) || inhibit.IsSwitchToNextPageAllowed)
                {
                    ShowPane(current + 1);
                }
            };
            finish.Click += (s, e) =>
            {
                if (panes[current] is IWizardInhibitNextPage inhibit && !inhibit.IsSwitchToNextPageAllowed)
                {
                    return;
                }

                LeavePane();
                ForEachPane(p => p.WizardFinished());
                DialogResult = DialogResult.OK;
            };
            FormClosed += (s, e) =>
            {
                if (DialogResult != DialogResult.OK)
                {
                    LeavePane();
                    ForEachPane(p => p.WizardCanceled());
                }
            };
        }

        public void AddWizardPane(object pane)
        {
            panes.Add(pane);
            var view = pane as Control ?? new System.Windows.Forms.PropertyGrid { SelectedObject = pane };
            view.Dock = DockStyle.Fill;
            views.Add(view);
            if (pane is IWizardPaneFlowControl flow)
            {
                flow.PaneConfigurationChanged += (s, e) => UpdateButtons();
            }
        }

        /// <summary>Shows the wizard from its first pane; OK when it was finished.</summary>
        public DialogResult ShowWizard()
        {
            if (panes.Count == 0)
            {
                return DialogResult.Cancel;
            }

            return ShowDialog();
        }

        /// <summary>Enters the first pane once the dialog and its controls exist.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPane(0);
        }

        private void ShowPane(int index)
        {
            LeavePane();
            current = index;
            host.Controls.Add(views[index]);
            caption.Text = (panes[index] as IWizardCaptionStringProvider)?.CaptionString ?? string.Empty;
            (panes[index] as IWizardPane)?.PaneEntered();
            UpdateButtons();
        }

        private void LeavePane()
        {
            if (current >= 0 && host.Controls.Count > 0)
            {
                (panes[current] as IWizardPane)?.PaneLeft();
                host.Controls.Clear();
            }
        }

        private void UpdateButtons()
        {
            bool complete = !(panes[current] is IWizardPaneFlowControl flow) || flow.PaneConfigurationComplete;
            back.Enabled = current > 0;
            next.Enabled = complete && current < panes.Count - 1;
            finish.Enabled = complete;
        }

        private void ForEachPane(Action<IWizardPane> action)
        {
            foreach (var pane in panes)
            {
                if (pane is IWizardPane wizardPane)
                {
                    action(wizardPane);
                }
            }
        }
    }
}
