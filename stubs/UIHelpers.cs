// Stand-in for the host EMG program's UI library (namespace UIHelpers): the controls and
// dialogs the snap-in's screens use. Plain WinForms controls doing the same work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base;
using DF;

namespace UIHelpers
{
	public class Breadcrumb
	{
		public Breadcrumb(string text, bool clickable) { Text = text; }
		public string Text { get; }
	}

	/// <summary>Shows the trail of screens the user came through.</summary>
	public class BreadcrumbNavigationPanel : Control
	{
		public BreadcrumbNavigationPanel() { DoubleBuffered = true; }
		public List<Breadcrumb> Breadcrumbs { get; } = new List<Breadcrumb>();
		public void SetSize(int n) { if (Breadcrumbs.Count > n) Breadcrumbs.RemoveRange(n, Breadcrumbs.Count - n); }
		/// <summary>
		/// Setting Text is ignored, unlike Control, which stores it; the text shown is always built
		/// from Breadcrumbs.
		/// </summary>
		public override string Text
		{
			get { return string.Join(" > ", Breadcrumbs.ConvertAll(b => b.Text)); }
			set { }
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}

	/// <summary>Pages in the order of Controls; Next and Back show the following or previous one.</summary>
	public class SlidingPanel : Panel
	{
		int mIndex;
		public bool DrawControls { get; set; }
		public event EventHandler MoveComplete;
		public Control CurrentControl { get { return mIndex < Controls.Count ? Controls[mIndex] : null; } }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.Dock = DockStyle.Fill;
			e.Control.Visible = Controls.GetChildIndex(e.Control) == mIndex;
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if (mIndex >= Controls.Count && Controls.Count > 0) Show(Controls.Count - 1);
		}

		public void Next() { if (mIndex + 1 < Controls.Count) Show(mIndex + 1); }
		public void Back() { if (mIndex > 0) Show(mIndex - 1); }

		void Show(int index)
		{
			mIndex = index;
			for (int i = 0; i < Controls.Count; i++) Controls[i].Visible = i == index;
			if (MoveComplete != null) MoveComplete(this, EventArgs.Empty);
		}
	}

	public enum CheckableType { CheckBox, RadioButton }

	/// <summary>A group box with a check box (or radio button) in its caption; its contents follow the check.</summary>
	public class CheckableGroupBox : GroupBox
	{
		readonly CheckBox mCheck = new CheckBox { AutoSize = true, Location = new Point(8, 0) };
		public CheckableGroupBox()
		{
			Controls.Add(mCheck);
			mCheck.CheckedChanged += delegate { Changed(); };
		}
		public CheckableType CheckableType { get; set; }
		public bool Checked { get { return mCheck.Checked; } set { mCheck.Checked = value; } }
		public event EventHandler CheckedChanged;
		public override string Text { get { return mCheck == null ? base.Text : mCheck.Text; } set { if (mCheck != null) mCheck.Text = value; } }

		void Changed()
		{
			foreach (Control c in Controls) if (c != mCheck) c.Enabled = mCheck.Checked;
			if (CheckableType == CheckableType.RadioButton && mCheck.Checked && Parent != null)
				foreach (Control sib in Parent.Controls)
					if (sib != this && sib is CheckableGroupBox g && g.CheckableType == CheckableType.RadioButton) g.Checked = false;
			if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != mCheck) e.Control.Enabled = mCheck.Checked;
		}
	}

	/// <summary>Shows pictures side by side, the selected one framed.</summary>
	public class CoverFlowGallery : Control
	{
		public CoverFlowGallery() { DoubleBuffered = true; }
		public List<Image> ImageList { get; } = new List<Image>();
		public int SelectedIndex { get; set; }
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int size = Math.Max(1, Math.Min(Height - 8, Width / Math.Max(1, ImageList.Count)));
			for (int i = 0; i < ImageList.Count; i++)
			{
				Rectangle r = new Rectangle(4 + i * size, 4, size - 8, size - 8);
				e.Graphics.DrawImage(ImageList[i], r);
				if (i == SelectedIndex) e.Graphics.DrawRectangle(Pens.Blue, r);
			}
		}
	}

	/// <summary>A button with an image, a large caption and a line of detail.</summary>
	public class DescriptiveButton : Button
	{
		string mLarge = "", mDetail = "";
		public string LargeText { get { return mLarge; } set { mLarge = value; base.Text = mLarge + "\n" + mDetail; } }
		public string DetailText { get { return mDetail; } set { mDetail = value; base.Text = mLarge + "\n" + mDetail; } }
		public Image LeftImage { get { return Image; } set { Image = value; ImageAlign = ContentAlignment.MiddleLeft; } }
	}

	/// <summary>An "i" whose text shows when the mouse rests on it.</summary>
	public class InformationFlyout : Label
	{
		readonly ToolTip mTip = new ToolTip();
		string mText;
		public InformationFlyout() { Text = "i"; AutoSize = true; Font = new Font(FontFamily.GenericSerif, 10, FontStyle.Bold | FontStyle.Italic); }
		public string FlyoutText { get { return mText; } set { mText = value; mTip.SetToolTip(this, value); } }
	}

	/// <summary>Lists the acquisition device's input subsystems.</summary>
	public class ADSelector : UserControl
	{
		readonly ComboBox mCombo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		public ADSelector()
		{
			Controls.Add(mCombo);
			Height = mCombo.Height;
			foreach (InputSubsystemBase ss in DFController.Get().DFHardwareInputBlock.SubsystemList)
				if (ss.ChannelType == EDFChannelDataType.Analog) mCombo.Items.Add(ss.Name);
			mCombo.SelectedIndexChanged += delegate { if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); };
		}
		public string SelectedAD
		{
			get { return (string)mCombo.SelectedItem; }
			set { mCombo.SelectedItem = value; }
		}
		PipelineConfigurationCollection mPCC;
		/// <summary>The configuration whose channel allocation is shown; setting it reports the selection again.</summary>
		public PipelineConfigurationCollection PCC
		{
			get { return mPCC; }
			set { mPCC = value; if (SelectedAD != null && SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); }
		}
		public event EventHandler SelectedIndexChanged;
	}

	public class EXColumnHeader : ColumnHeader { }
	public class EXEditableColumnHeader : EXColumnHeader { }
	public class EXBoolColumnHeader : EXColumnHeader
	{
		public bool Editable { get; set; }
		public Image TrueImage { get; set; }
		public Image FalseImage { get; set; }
	}

	public class EXListViewItem : ListViewItem { public EXListViewItem(string text) : base(text) { } }
	public class EXListViewSubItem : ListViewItem.ListViewSubItem { public EXListViewSubItem(string text) { Text = text; } }
	public class EXImageListViewSubItem : EXListViewSubItem
	{
		public EXImageListViewSubItem(string text, Image image, string value) : base(text) { Image = image; Value = value; }
		public Image Image { get; }
		public string Value { get; }
	}
	public class EXBoolListViewSubItem : EXListViewSubItem
	{
		bool mValue;
		public EXBoolListViewSubItem(bool value) : base(value.ToString()) { mValue = value; }
		public bool BoolValue { get { return mValue; } set { mValue = value; Text = value.ToString(); } }
	}

	/// <summary>A list view whose editable cells take text on a double click and whose check cells toggle on a click.</summary>
	public class EXListView : ListView
	{
		TextBox mEditor;
		public int ControlPadding { get; set; }
		/// <summary>Raised with the edited sub-item as sender.</summary>
		public event EventHandler EditComplete;
		public event EventHandler BoolToggleComplete;

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e) { e.DrawDefault = true; }

		protected override void OnDrawItem(DrawListViewItemEventArgs e) { if (View != View.Details) e.DrawDefault = true; }

		/// <summary>Draws a cell: its colours, its image, or a check box for a true/false cell.</summary>
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			Rectangle r = e.Bounds;
			using (SolidBrush b = new SolidBrush(e.Item.Selected ? SystemColors.Highlight : (e.SubItem.BackColor.IsEmpty ? BackColor : e.SubItem.BackColor)))
				e.Graphics.FillRectangle(b, r);
			if (e.SubItem is EXBoolListViewSubItem bsi)
			{
				EXBoolColumnHeader h = e.Header as EXBoolColumnHeader;
				Image img = h == null ? null : (bsi.BoolValue ? h.TrueImage : h.FalseImage);
				if (img != null) e.Graphics.DrawImage(img, r.X + ControlPadding, r.Y + (r.Height - 16) / 2, 16, 16);
				else CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(r.X + ControlPadding, r.Y + (r.Height - 13) / 2), bsi.BoolValue ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
				return;
			}
			if (e.SubItem is EXImageListViewSubItem isi && isi.Image != null)
			{
				e.Graphics.DrawImage(isi.Image, r.X + ControlPadding, r.Y + (r.Height - 16) / 2, 16, 16);
				r = new Rectangle(r.X + 20, r.Y, Math.Max(0, r.Width - 20), r.Height);
			}
			TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, r, e.Item.Selected ? SystemColors.HighlightText : (e.SubItem.ForeColor.IsEmpty ? ForeColor : e.SubItem.ForeColor), TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			ListViewHitTestInfo hit = HitTest(e.Location);
			if (hit.SubItem is EXBoolListViewSubItem b && hit.Item.SubItems.IndexOf(b) is int col && col < Columns.Count && Columns[col] is EXBoolColumnHeader h && h.Editable)
			{
				b.BoolValue = !b.BoolValue;
				if (BoolToggleComplete != null) BoolToggleComplete(b, EventArgs.Empty);
			}
			base.OnMouseClick(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			ListViewHitTestInfo hit = HitTest(e.Location);
			if (hit.SubItem == null) return;
			int col = hit.Item.SubItems.IndexOf(hit.SubItem);
			if (col >= Columns.Count || !(Columns[col] is EXEditableColumnHeader)) return;
			ListViewItem.ListViewSubItem sub = hit.SubItem;
			mEditor = new TextBox { Bounds = sub.Bounds, Text = sub.Text };
			Controls.Add(mEditor);
			mEditor.Focus();
			mEditor.KeyDown += (s, k) => { if (k.KeyCode == Keys.Enter) Focus(); };
			mEditor.Leave += delegate
			{
				sub.Text = mEditor.Text;
				Controls.Remove(mEditor);
				if (EditComplete != null) EditComplete(sub, EventArgs.Empty);
			};
		}
	}

	/// <summary>Lists the people in the database: everyone, the subjects or the operators.</summary>
	public class UserSelectorControl : UserControl
	{
		public enum UserFilter { FILTER_NONE, FILTER_SUBJECT, FILTER_OPERATOR }
		readonly Label mLabel = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
		readonly ComboBox mCombo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		UserFilter mFilter;

		public UserSelectorControl()
		{
			Controls.Add(mCombo);
			Controls.Add(mLabel);
			Height = mCombo.Height;
			mCombo.SelectedIndexChanged += delegate { if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); };
			Reload();
		}

		public string TheLabel { get { return mLabel.Text; } set { mLabel.Text = value; } }
		public UserFilter DisplayedUsersFilter { get { return mFilter; } set { mFilter = value; Reload(); } }
		public event EventHandler SelectedIndexChanged;

		public DBUserItem SelectedUser
		{
			get { return (DBUserItem)mCombo.SelectedItem; }
			set
			{
				foreach (DBUserItem u in mCombo.Items)
					if (value != null && u.Key == value.Key) { mCombo.SelectedItem = u; return; }
			}
		}

		/// <summary>Reads the people from the database again, keeping the selection.</summary>
		public void Reload()
		{
			long key = SelectedUser == null ? -1 : SelectedUser.Key;
			mCombo.Items.Clear();
			foreach (DBUserItem u in DB.Get().UserCollection)
				if (mFilter == UserFilter.FILTER_NONE || (mFilter == UserFilter.FILTER_SUBJECT && u.IsSubject) || (mFilter == UserFilter.FILTER_OPERATOR && u.IsOperator))
				{
					mCombo.Items.Add(u);
					if (u.Key == key) mCombo.SelectedItem = u;
				}
			if (mCombo.SelectedIndex < 0 && mCombo.Items.Count > 0) mCombo.SelectedIndex = 0;
		}
	}

	/// <summary>Edits one person's record.</summary>
	public class EditOneUserCtrl : UserControl
	{
		public class EditOneUserChangedEventArgs : EventArgs { }
		public delegate void EditOneUserControlEventHandler(object sender, EditOneUserChangedEventArgs e);
		public event EditOneUserControlEventHandler EditOneUserControlChanged;

		readonly TextBox mFirst = new TextBox(), mLast = new TextBox();
		readonly CheckBox mSubject = new CheckBox { Text = "Subject" }, mOperator = new CheckBox { Text = "Operator" };
		DBUserItem mUser;
		bool mLoading;

		public EditOneUserCtrl()
		{
			TableLayoutPanel t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			t.Controls.Add(new Label { Text = "First name", AutoSize = true });
			t.Controls.Add(mFirst);
			t.Controls.Add(new Label { Text = "Last name", AutoSize = true });
			t.Controls.Add(mLast);
			t.Controls.Add(mSubject);
			t.Controls.Add(mOperator);
			Controls.Add(t);
			EventHandler changed = delegate
			{
				if (mLoading || mUser == null) return;
				DirtyFlag = mFirst.Text != mUser.FirstName || mLast.Text != mUser.LastName || mSubject.Checked != mUser.IsSubject || mOperator.Checked != mUser.IsOperator;
				if (EditOneUserControlChanged != null) EditOneUserControlChanged(this, new EditOneUserChangedEventArgs());
			};
			mFirst.TextChanged += changed; mLast.TextChanged += changed;
			mSubject.CheckedChanged += changed; mOperator.CheckedChanged += changed;
		}

		public bool DirtyFlag { get; set; }
		public bool ReadOnly { get { return mFirst.ReadOnly; } set { mFirst.ReadOnly = mLast.ReadOnly = value; mSubject.Enabled = mOperator.Enabled = !value; } }

		public DBUserItem UserItem
		{
			get { return mUser; }
			set
			{
				mUser = value;
				mLoading = true;
				mFirst.Text = value == null ? "" : value.FirstName;
				mLast.Text = value == null ? "" : value.LastName;
				mSubject.Checked = value != null && value.IsSubject;
				mOperator.Checked = value != null && value.IsOperator;
				mLoading = false;
				DirtyFlag = false;
			}
		}

		public void SetDataFromControls()
		{
			if (mUser == null) return;
			mUser.FirstName = mFirst.Text; mUser.LastName = mLast.Text;
			mUser.IsSubject = mSubject.Checked; mUser.IsOperator = mOperator.Checked;
			DirtyFlag = false;
		}
	}

	/// <summary>A small modal form with labelled text boxes and OK/Cancel.</summary>
	public class PromptForm : Form
	{
		readonly TableLayoutPanel mTable = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
		public PromptForm(string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			MinimizeBox = MaximizeBox = false;
			Controls.Add(mTable);
		}

		protected T Row<T>(string label, T c) where T : Control
		{
			mTable.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			c.Width = 260;
			mTable.Controls.Add(c);
			return c;
		}

		protected void Buttons()
		{
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			mTable.Controls.Add(ok);
			mTable.Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}

	public class DialogGetOneLine : PromptForm
	{
		readonly TextBox mText;
		public DialogGetOneLine(string title, string prompt, string initial) : base(title)
		{
			mText = Row(prompt, new TextBox { Text = initial });
			Buttons();
		}
		public string OneLineText { get { return mText.Text; } set { mText.Text = value; } }
	}

	/// <summary>Asks for the name of a new test run, its subject and operator, and where its data go.</summary>
	public class DialogGetTestRunName : PromptForm
	{
		readonly TextBox mName, mSampleData, mAVData;
		readonly UserSelectorControl mSubject, mOperator;
		public DialogGetTestRunName(string runName, string configName, string projectName, DBUserItem subject, DBUserItem oper, bool quickRun) : base("New test run")
		{
			Row("Configuration", new Label { Text = configName });
			Row("Project", new Label { Text = projectName });
			mName = Row("Run name", new TextBox { Text = runName });
			mSubject = Row("Subject", new UserSelectorControl { DisplayedUsersFilter = UserSelectorControl.UserFilter.FILTER_SUBJECT, SelectedUser = subject, Enabled = quickRun });
			mOperator = Row("Operator", new UserSelectorControl { DisplayedUsersFilter = UserSelectorControl.UserFilter.FILTER_OPERATOR, SelectedUser = oper, Enabled = quickRun });
			string data = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EMG Data");
			mSampleData = Row("Sample data folder", new TextBox { Text = data });
			mAVData = Row("Audio/video folder", new TextBox { Text = data });
			Buttons();
		}
		public string TestRunName { get { return mName.Text; } set { mName.Text = value; } }
		public DBUserItem SelectedSubject { get { return mSubject.SelectedUser; } }
		public DBUserItem SelectedOperator { get { return mOperator.SelectedUser; } }
		public string SelectedSampleDataPath { get { return mSampleData.Text; } set { mSampleData.Text = value; } }
		public string SelectedAVDataPath { get { return mAVData.Text; } set { mAVData.Text = value; } }
	}

	/// <summary>Asks for an MVC value and its offset, in the sensor's units.</summary>
	public class DialogGetMVC : PromptForm
	{
		readonly TextBox mValue, mOffset;
		public DialogGetMVC(string taskName, string value, string offset, bool readOnly, SensorBase sensor) : base("MVC for " + taskName)
		{
			string units = sensor == null ? "" : " (" + sensor.Units() + ")";
			mValue = Row("MVC value" + units, new TextBox { Text = value, ReadOnly = readOnly });
			mOffset = Row("MVC offset" + units, new TextBox { Text = offset, ReadOnly = readOnly });
			Buttons();
		}
		public string MvcValueText { get { return mValue.Text; } set { mValue.Text = value; } }
		public string MvcOffsetText { get { return mOffset.Text; } set { mOffset.Text = value; } }
	}

	/// <summary>Lets the user write a suggestion to the vendor; here it is written to standard error.</summary>
	public class FeedbackDialog : PromptForm
	{
		public FeedbackDialog(string message, string title) : base(title)
		{
			Row("", new Label { Text = message, AutoSize = true, MaximumSize = new Size(260, 0) });
			TextBox text = Row("Your feedback", new TextBox { Multiline = true, Height = 100 });
			Buttons();
			FormClosed += delegate { if (DialogResult == DialogResult.OK) Console.Error.WriteLine("Feedback: " + text.Text); };
		}
	}

	/// <summary>Speaks text aloud in the host; here it writes it to standard error.</summary>
	public class TextToSpeech
	{
		static readonly TextToSpeech sInstance = new TextToSpeech();
		public static TextToSpeech Get() { return sInstance; }
		public void SpeakText(string text) { Console.Error.WriteLine("Speak: " + text); }
	}

	public class PrintableHeader
	{
		public PrintableHeader(string title) { Title = title; }
		public string Title { get; }
	}

	public class PrintableSectionItem
	{
		public PrintableSectionItem(string name, string value) : this(name, value, null) { }
		public PrintableSectionItem(string name, string value, Image image) { Name = name; Value = value; Image = image; }
		public string Name { get; }
		public string Value { get; }
		public Image Image { get; }
	}

	public class PrintableSection
	{
		public PrintableSection(string title, Image icon) { Title = title; Icon = icon; }
		public string Title { get; }
		public Image Icon { get; }
		public List<PrintableSectionItem> SectionItems { get; } = new List<PrintableSectionItem>();
	}

	/// <summary>Shows a header and sections of name/value items on pages in a preview window; no printer is needed.</summary>
	public class PrintUtility
	{
		static readonly Size PageSize = new Size(850, 1100);
		const int PageMargin = 50;

		public PrintableHeader Header { get; set; }
		public List<PrintableSection> Sections { get; } = new List<PrintableSection>();

		public void Print()
		{
			using (Form preview = new Form { Text = "Print Preview", Size = new Size(920, 800), StartPosition = FormStartPosition.CenterParent })
			using (Font big = new Font(SystemFonts.DefaultFont.FontFamily, SystemFonts.DefaultFont.Size * 1.5f, FontStyle.Bold))
			using (Font bold = new Font(SystemFonts.DefaultFont, FontStyle.Bold))
			{
				FlowLayoutPanel pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
				preview.Controls.Add(pages);
				Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
				preview.Controls.Add(close);
				preview.CancelButton = close;
				Panel page = null;
				int y = 0;
				// Each item moves down by its own height, so an item of several lines pushes the next one down.
				Action<string, Font, Image, int> line = (text, font, image, x) =>
				{
					Label label = new Label { Text = text, Font = font, AutoSize = true, Left = x + (image == null ? 0 : 20) };
					int height = Math.Max(label.GetPreferredSize(Size.Empty).Height, image == null ? 0 : 16) + 2;
					if (page == null || y + height > PageSize.Height - PageMargin)
					{
						page = new Panel { Size = PageSize, BackColor = Color.White, Margin = new Padding(10) };
						pages.Controls.Add(page);
						y = PageMargin;
					}
					label.Top = y;
					page.Controls.Add(label);
					if (image != null) page.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(x, y, 16, 16) });
					y += height;
				};
				if (Header != null) line(Header.Title, big, null, PageMargin);
				foreach (PrintableSection s in Sections)
				{
					line(s.Title, bold, s.Icon, PageMargin);
					foreach (PrintableSectionItem i in s.SectionItems) line(i.Name + ": " + i.Value, SystemFonts.DefaultFont, i.Image, PageMargin + 20);
				}
				preview.ShowDialog(Sysout.MF);
			}
		}
	}

	/// <summary>Counts seconds down to zero and then raises CountdownDone.</summary>
	public class CountdownLabel : Label
	{
		readonly Timer mTimer = new Timer { Interval = 1000 };
		int mRemaining;
		public CountdownLabel()
		{
			TextAlign = ContentAlignment.MiddleCenter;
			Font = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold);
			mTimer.Tick += delegate { Tick(); };
		}
		public bool PlayBeep { get; set; }
		public Color IndicatorColor { get { return BackColor; } set { BackColor = value; } }
		public event EventHandler CountdownDone;

		public void StartTimer(int seconds)
		{
			mRemaining = seconds;
			Text = seconds.ToString();
			// a new start restarts the count; even a zero count ends on the next tick
			mTimer.Stop();
			mTimer.Start();
		}

		public void StopTimer() { mTimer.Stop(); }

		void Tick()
		{
			mRemaining--;
			Text = Math.Max(mRemaining, 0).ToString();
			if (mRemaining > 0) return;
			mTimer.Stop();
			if (PlayBeep) Console.Beep();
			if (CountdownDone != null) CountdownDone(this, EventArgs.Empty);
		}
	}
}
