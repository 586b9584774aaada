using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.LogicalLinksControl
{
	internal class CheckBoxEx : CheckBox
	{

		public event EventHandler<CancelEventArgs> BeforeCheck;


		protected override void OnClick(EventArgs e)
		{

			//If you're using AutoCheck mode, the control automatically call the Click event handler when clicked.
			// In this mode, the checked state of the check box or radio button control changes when the control is clicked by the mouse.

			if (AutoCheck)
			{
				// Only the unchecked-to-checked change can be vetoed through BeforeCheck. Every
				// other state uses the base click handling.
				if (CheckState == CheckState.Unchecked)
				{
					CancelEventArgs ce = new CancelEventArgs(false);

					if (BeforeCheck != null)
						BeforeCheck(this, ce);

					if (!ce.Cancel)
					{
						// The state is set directly instead of calling the base handler, so
						// checking does not raise Click.
						CheckState = CheckState.Checked;
					}
				}
				else
				{
					base.OnClick(e);
				}
			}
		}


	}
}
