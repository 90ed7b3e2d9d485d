using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CydeTec.WelrilixTaskRun
{
	/// <summary>
	/// The operator's panel of the offset compensation task: each channel's measured offset and
	/// standard deviation with a check mark, a status line, and Save and Reset buttons.
	/// </summary>
	public class OffsetCompensateCtrl : UserControl
	{
		private Label labelStatus;
		private ListView listViewOffsets;
		private Button buttonSave;
		private Button buttonReset;

		public OffsetCompensateCtrl()
		{
			InitializeComponent();
		}

		public Button ButtonSave
		{
			get { return buttonSave; }
		}

		public Button ButtonReset
		{
			get { return buttonReset; }
		}

		/// <summary>
		/// One check mark a channel, in the order FillList was given them.
		/// </summary>
		public List<bool> Checkmarks
		{
			get
			{
				List<bool> l = new List<bool>();
				foreach (ListViewItem i in listViewOffsets.Items) l.Add(i.Checked);
				return l;
			}
		}

		/// <summary>
		/// Shows the status; while busy the list and the buttons are disabled.
		/// </summary>
		public void SetStatus(string text, bool busy)
		{
			labelStatus.Text = text;
			labelStatus.ForeColor = busy ? SystemColors.GrayText : SystemColors.ControlText;
			listViewOffsets.Enabled = buttonSave.Enabled = buttonReset.Enabled = !busy;
		}

		public void FillList(List<string> ids, List<string> units, List<float> offsets, List<float> stdevs)
		{
			listViewOffsets.Items.Clear();
			for (int i = 0; i < ids.Count; i++)
			{
				ListViewItem item = new ListViewItem(ids[i]);
				item.SubItems.Add(offsets[i].ToString("G4", CultureInfo.CurrentCulture) + " " + units[i]);
				item.SubItems.Add(stdevs[i].ToString("G4", CultureInfo.CurrentCulture) + " " + units[i]);
				listViewOffsets.Items.Add(item);
			}
		}

		/// <summary>
		/// Fits the operator area, no larger than its designed size, so that the buttons show.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			Control parent = Parent;
			if (parent == null) return;
			EventHandler fit = delegate { Size = new Size(Math.Min(440, parent.ClientSize.Width), Math.Min(300, parent.ClientSize.Height)); };
			parent.Resize += fit;
			fit(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			labelStatus = new Label();
			labelStatus.Dock = DockStyle.Top;
			labelStatus.Height = 30;
			labelStatus.TextAlign = ContentAlignment.MiddleLeft;
			listViewOffsets = new ListView();
			listViewOffsets.Dock = DockStyle.Fill;
			listViewOffsets.View = View.Details;
			listViewOffsets.CheckBoxes = true;
			listViewOffsets.FullRowSelect = true;
			listViewOffsets.Columns.Add("Channel", 160);
			listViewOffsets.Columns.Add("Offset", 120);
			listViewOffsets.Columns.Add("Std. dev.", 120);
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttonSave = new Button();
			buttonSave.Text = "Save";
			buttonReset = new Button();
			buttonReset.Text = "Reset";
			buttons.Controls.Add(buttonSave);
			buttons.Controls.Add(buttonReset);
			Controls.Add(listViewOffsets);
			Controls.Add(labelStatus);
			Controls.Add(buttons);
			Size = new Size(440, 300);
			Name = "OffsetCompensateCtrl";
		}
	}
}
