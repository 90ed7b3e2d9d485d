/*
 * Shows the startup tips in a fixed dialog with Accept and Decline buttons, and records when the
 * form closes whether it closed with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydeTec
{
	/// <summary>
	/// The startup acceptance screen: tips for using the test, to accept or decline.
	/// </summary>
	public class WelrilixTipsDialog : Form
	{
		private bool mAccepted;

		public WelrilixTipsDialog()
		{
			Text = "Decomposition Test";
			ClientSize = new Size(480, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = MinimizeBox = false;

			Label tips = new Label();
			tips.Dock = DockStyle.Fill;
			tips.Padding = new Padding(12);
			tips.Text = "Before you start:\n\n" +
				"- Remove the offsets of every channel with an Offset Compensation task.\n" +
				"- Obtain an MVC before any task that is normalized against it.\n" +
				"- Check the array's placement with a Signal Quality Check before collecting data.\n" +
				"- Keep the subject relaxed during the countdowns.\n\n" +
				"Accept to use the test; Decline to close the program.";

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			// Right-to-left flow puts the first-added Decline at the right edge and Accept to its
			// left.
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 40;
			Button decline = new Button();
			decline.Text = "Decline";
			decline.DialogResult = DialogResult.Cancel;
			Button accept = new Button();
			accept.Text = "Accept";
			accept.DialogResult = DialogResult.OK;
			buttons.Controls.Add(decline);
			buttons.Controls.Add(accept);

			// The filling label is added before the bottom panel because docking lays out the
			// last-added control first; reversed, the label would also cover the buttons' strip.
			Controls.Add(tips);
			Controls.Add(buttons);
			// Enter clicks Accept and Escape clicks Decline.
			AcceptButton = accept;
			CancelButton = decline;
			// ORs in the close result: Accept's OK sets the flag, while Decline, Escape or the
			// close box leave it as it was, so it is never cleared.
			FormClosed += delegate { mAccepted = mAccepted || DialogResult == DialogResult.OK; };
		}

		/// <summary>
		/// True once the user has accepted, for the rest of this run of the program.
		/// </summary>
		public bool Accepted
		{
			get { return mAccepted; }
		}
	}
}
