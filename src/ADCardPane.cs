/*
 * Lets the user pick the analog input device and sample rate for the test, and shows a per-channel
 * table of sensors, gain and three filter flags. PopulateUI copies mMainTest.TCD into the
 * controls, and PopulateTCD copies them back. Changing the device rebuilds the table from
 * TCD.PCC.SensorsOnChannel and writes the device name into TCD. Gain edits, flag toggles and
 * context-menu commands write straight onto the hardware channels, then call the selection handler
 * to rebuild the table from what the channels now hold.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Base;
using DF;
using UIHelpers;
using Utilities;
using CydeTec.WelrilixUI;

namespace CydeTec
{
	public class ADCardPane : UserControl
	{
		/// <summary>
		/// True only while PopulateUI runs; the selection handler checks it and then skips
		/// refreshing the config editor.
		/// </summary>
		private bool bInPopulateUI;

		/// <summary>
		/// Owner whose TCD this pane reads from and writes to.
		/// </summary>
		private CydeTecMain mMainTest;

		private IContainer components;

		private Label label1;

		private ADSelector adSelectorInput;

		private Label label2;

		private Label label3;

		private TableLayoutPanel tableLayoutPanel1;

		private Label label4;

		private EXListView listViewChannelAlloc;

		private EXColumnHeader columnHeader1;

		private EXColumnHeader columnHeader3;

		private EXEditableColumnHeader columnHeader4;

		private EXBoolColumnHeader columnHeader5;

		private NITestPanelPane niTestPanelPane1;

		private ComboBox comboBoxSampleRate;

		private InformationFlyout informationFlyout1;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem allFiltersOffToolStripMenuItem;

		private ToolStripMenuItem aCCouplingOffToolStripMenuItem;

		/// <summary>
		/// The handlers are attached after InitializeComponent because the controls are created
		/// there.
		/// </summary>
		public ADCardPane(CydeTecMain mainTest)
		{
			mMainTest = mainTest;
			InitializeComponent();
			adSelectorInput.SelectedIndexChanged += adSelectorInput_SelectedIndexChanged;
			listViewChannelAlloc.EditComplete += listViewChannelAlloc_EditComplete;
			listViewChannelAlloc.BoolToggleComplete += listViewChannelAlloc_BoolToggleComplete;
		}

		public void PopulateUI()
		{
			bInPopulateUI = true;
			// A stored device name wins. Otherwise the current selection is kept, or the first
			// subsystem whose ChannelType is Analog is chosen.
			if (mMainTest.TCD.PrimaryInputSSName != null)
			{
				adSelectorInput.SelectedAD = mMainTest.TCD.PrimaryInputSSName;
			}
			else
			{
				if (adSelectorInput.SelectedAD == null)
				{
					foreach (InputSubsystemBase subsystem in DFController.Get().DFHardwareInputBlock.SubsystemList)
					{
						if (subsystem.ChannelType == EDFChannelDataType.Analog)
						{
							adSelectorInput.SelectedAD = subsystem.Name;
							break;
						}
					}
				}
				// The chosen name is written back so TCD and the selector agree; it stays null if
				// no analog subsystem was found.
				mMainTest.TCD.PrimaryInputSSName = adSelectorInput.SelectedAD;
			}
			comboBoxSampleRate.Text = mMainTest.TCD.SampleRate.ToString();
			adSelectorInput.PCC = mMainTest.TCD.PCC;
			bInPopulateUI = false;
		}

		/// <summary>
		/// Does nothing when no device is selected. The device name is saved even when the rate
		/// text fails to parse. Any integer is accepted here; the positive-value check is in the
		/// Validating handler.
		/// </summary>
		public void PopulateTCD()
		{
			if (adSelectorInput.SelectedAD != null)
			{
				mMainTest.TCD.PrimaryInputSSName = adSelectorInput.SelectedAD;
				int sampRate;
				if (int.TryParse(comboBoxSampleRate.Text, out sampRate))
				{
					mMainTest.TCD.SampleRate = sampRate;
					return;
				}
				Sysout.FlashControl(comboBoxSampleRate);
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Please input an integer for the desired sampling rate.");
			}
		}

		/// <summary>
		/// Returns without changes if the name matches no subsystem or TCD is null. The test panel
		/// gets a device name only for a DaqMxAInSS subsystem and is cleared otherwise.
		/// </summary>
		private void adSelectorInput_SelectedIndexChanged(object sender, EventArgs e)
		{
			InputSubsystemBase newSS = DFController.Get().DFHardwareInputBlock.SSForName(adSelectorInput.SelectedAD);
			if (newSS != null && mMainTest.TCD != null)
			{
				if (newSS is DaqMxAInSS)
				{
					niTestPanelPane1.DeviceName = newSS.DeviceName;
				}
				else
				{
					niTestPanelPane1.DeviceName = null;
				}
				listViewChannelAlloc.SuspendLayout();
				listViewChannelAlloc.Items.Clear();
				// Each entry maps to a row: [0] row text, [1] optional image, [2] sensor name, [3]
				// cell colour, [4] gain text, [5]–[7] the three flags. This puts the flags at
				// SubItems 3, 4 and 5, which the toggle handler reads by index.
				foreach (object[] args in mMainTest.TCD.PCC.SensorsOnChannel(newSS))
				{
					EXListViewItem item = new EXListViewItem((string)args[0]);
					// The image is shrunk to 16×16, and a null image stays null.
					item.SubItems.Add(new EXImageListViewSubItem((string)args[2], (args[1] == null) ? null : Utilities.Utilities.ResizeImage((Image)args[1], 16, 16, SmoothingMode.AntiAlias), (string)args[2]));
					item.SubItems[item.SubItems.Count - 1].BackColor = (Color)args[3];
					// The text colour is computed to stay readable against the row's colour.
					item.SubItems[item.SubItems.Count - 1].ForeColor = Utilities.Utilities.CalcContrastingColor((Color)args[3], 1d);
					item.SubItems.Add(new EXListViewSubItem((string)args[4]));
					item.SubItems.Add(new EXBoolListViewSubItem((bool)args[5]));
					item.SubItems.Add(new EXBoolListViewSubItem((bool)args[6]));
					item.SubItems.Add(new EXBoolListViewSubItem((bool)args[7]));
					listViewChannelAlloc.Items.Add(item);
				}
				listViewChannelAlloc.ResumeLayout();
				// The config editor is refreshed only outside PopulateUI.
				mMainTest.TCD.PrimaryInputSSName = adSelectorInput.SelectedAD;
				if (!bInPopulateUI)
				{
					mMainTest.ConfigPane.ConfigEditor.PopulateUI();
				}
			}
		}

		/// <summary>
		/// Convert.ToInt32 throws on text that is not numeric or overflows. Zero or negative values
		/// are sent to the same catch by the explicit throw, so "abc" and "0" are both rejected and
		/// "2000" passes. Cancelling keeps focus on the box.
		/// </summary>
		private void comboBoxSampleRate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (Convert.ToInt32(comboBoxSampleRate.Text) <= 0)
				{
					throw new Exception();
				}
			}
			catch (Exception)
			{
				Sysout.FlashControl(comboBoxSampleRate);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Finds the channel by walking MyChannels in order until its position equals the selected
		/// row index. Flags cannot be set on an unallocated channel, so its three checkboxes are
		/// reset.
		/// </summary>
		private void listViewChannelAlloc_BoolToggleComplete(object sender, EventArgs e)
		{
			InputSubsystemBase ss = DFController.Get().DFHardwareInputBlock.SSForName(adSelectorInput.SelectedAD);
			InputBlockChannel channel = null;
			int selectedIndex = listViewChannelAlloc.SelectedIndices[0];
			int i = 0;
			foreach (InputBlockChannel ibi in ss.MyChannels())
			{
				channel = ibi;
				if (i == selectedIndex)
				{
					break;
				}
				i++;
			}
			if (!channel.Allocated)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Option cannot be selected for unallocated channel " + channel.FullDisplayName);
				((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[3]).BoolValue = false;
				((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[4]).BoolValue = false;
				((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[5]).BoolValue = false;
			}
			else
			{
				try
				{
					// If a setter throws NotSupportedException, the flags set before it stay
					// applied.
					channel.AcCouple = ((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[3]).BoolValue;
					channel.LineNoiseReject = ((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[4]).BoolValue;
					channel.MotionArtifactSupress = ((EXBoolListViewSubItem)listViewChannelAlloc.SelectedItems[0].SubItems[5]).BoolValue;
				}
				catch (NotSupportedException except)
				{
					Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Error: " + except.Message);
				}
			}
			// The rebuild makes each row show what the channel actually accepted.
			adSelectorInput_SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// The sender is the edited subitem. Its row is found by searching every row's subitems,
		/// and the channel is then found by position as in the toggle handler.
		/// </summary>
		private void listViewChannelAlloc_EditComplete(object sender, EventArgs e)
		{
			InputSubsystemBase ss = DFController.Get().DFHardwareInputBlock.SSForName(adSelectorInput.SelectedAD);
			InputBlockChannel channel = null;
			int selectedIndex = -1;
			for (int j = 0; j < listViewChannelAlloc.Items.Count; j++)
			{
				if (listViewChannelAlloc.Items[j].SubItems.Contains((ListViewItem.ListViewSubItem)sender))
				{
					selectedIndex = j;
					break;
				}
			}
			int i = 0;
			foreach (InputBlockChannel ibi in ss.MyChannels())
			{
				channel = ibi;
				if (i == selectedIndex)
				{
					break;
				}
				i++;
			}
			double result;
			// "2.5" sets the gain to 2.5. Text that does not parse only shows the message, and the
			// rebuild below then restores the stored gain.
			if (double.TryParse(((EXListViewSubItem)sender).Text, out result))
			{
				channel.ExternalGain = result;
			}
			else
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Gain for " + channel.FullDisplayName + " must be a floating point number");
			}
			adSelectorInput_SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// Clears all three filter flags on every channel of the selected device, then rebuilds the
		/// table so its rows show the cleared flags.
		/// </summary>
		private void allFiltersOffToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (InputBlockChannel channel in DFController.Get().DFHardwareInputBlock.SSForName(adSelectorInput.SelectedAD).MyChannels())
			{
				channel.AcCouple = false;
				channel.LineNoiseReject = false;
				channel.MotionArtifactSupress = false;
			}
			adSelectorInput_SelectedIndexChanged(this, new EventArgs());
		}

		/// <summary>
		/// Clears only AcCouple on every channel of the selected device; the other two flags are
		/// left as they are.
		/// </summary>
		private void aCCouplingOffToolStripMenuItem_Click(object sender, EventArgs e)
		{
			foreach (InputBlockChannel channel in DFController.Get().DFHardwareInputBlock.SSForName(adSelectorInput.SelectedAD).MyChannels())
			{
				channel.AcCouple = false;
			}
			adSelectorInput_SelectedIndexChanged(this, new EventArgs());
		}

		private void listViewChannelAlloc_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The menu opens at the click point, relative to the list.
				contextMenuStrip1.Show(listViewChannelAlloc, e.Location);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The sample-rate box starts disabled here, so its text is normally set by PopulateUI.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.adSelectorInput = new UIHelpers.ADSelector();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.listViewChannelAlloc = new UIHelpers.EXListView();
			this.columnHeader1 = new UIHelpers.EXColumnHeader();
			this.columnHeader3 = new UIHelpers.EXColumnHeader();
			this.columnHeader4 = new UIHelpers.EXEditableColumnHeader();
			this.columnHeader5 = new UIHelpers.EXBoolColumnHeader();
			this.label4 = new System.Windows.Forms.Label();
			this.niTestPanelPane1 = new CydeTec.WelrilixUI.NITestPanelPane();
			this.comboBoxSampleRate = new System.Windows.Forms.ComboBox();
			this.informationFlyout1 = new UIHelpers.InformationFlyout();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.allFiltersOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aCCouplingOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 3;
			// 
			// adSelectorInput
			// 
			this.adSelectorInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.adSelectorInput.Location = new System.Drawing.Point(201, 23);
			this.adSelectorInput.Name = "adSelectorInput";
			this.adSelectorInput.SelectedAD = null;
			this.adSelectorInput.Size = new System.Drawing.Size(357, 43);
			this.adSelectorInput.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.Location = new System.Drawing.Point(23, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(172, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "A/D Device";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(23, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(172, 27);
			this.label3.TabIndex = 4;
			this.label3.Text = "Desired Sample Rate (Hz/channel)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.adSelectorInput, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.listViewChannelAlloc, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.niTestPanelPane1, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxSampleRate, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.informationFlyout1, 2, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(20);
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(967, 478);
			this.tableLayoutPanel1.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.label4, 2);
			this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(23, 60);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(535, 22);
			this.label4.TabIndex = 9;
			this.label4.Text = "A/D Channel Allocation";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// listViewChannelAlloc
			// 
			this.listViewChannelAlloc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.tableLayoutPanel1.SetColumnSpan(this.listViewChannelAlloc, 2);
			this.listViewChannelAlloc.ControlPadding = 4;
			this.listViewChannelAlloc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewChannelAlloc.FullRowSelect = true;
			this.listViewChannelAlloc.Location = new System.Drawing.Point(23, 85);
			this.listViewChannelAlloc.MultiSelect = false;
			this.listViewChannelAlloc.Name = "listViewChannelAlloc";
			this.listViewChannelAlloc.OwnerDraw = true;
			this.listViewChannelAlloc.Size = new System.Drawing.Size(535, 370);
			this.listViewChannelAlloc.TabIndex = 10;
			this.listViewChannelAlloc.UseCompatibleStateImageBehavior = false;
			this.listViewChannelAlloc.View = System.Windows.Forms.View.Details;
			this.listViewChannelAlloc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewChannelAlloc_MouseClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Hardware Channel";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Sensor Name";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Gain (V/V)";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Editable = true;
			this.columnHeader5.FalseImage = global::CydeTec.Properties.Resources.ac_coupled_off;
			this.columnHeader5.Text = "AC Couple";
			this.columnHeader5.TrueImage = global::CydeTec.Properties.Resources.ac_coupled_on;
			// 
			// niTestPanelPane1
			// 
			this.niTestPanelPane1.DeviceName = null;
			this.niTestPanelPane1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.niTestPanelPane1.Location = new System.Drawing.Point(586, 23);
			this.niTestPanelPane1.Name = "niTestPanelPane1";
			this.tableLayoutPanel1.SetRowSpan(this.niTestPanelPane1, 4);
			this.niTestPanelPane1.Size = new System.Drawing.Size(358, 432);
			this.niTestPanelPane1.TabIndex = 11;
			// 
			// comboBoxSampleRate
			// 
			this.comboBoxSampleRate.Enabled = false;
			this.comboBoxSampleRate.FormattingEnabled = true;
			this.comboBoxSampleRate.Items.AddRange(new object[] {
            "1000",
            "2000",
            "4000",
            "10000",
            "20000"});
			this.comboBoxSampleRate.Location = new System.Drawing.Point(201, 36);
			this.comboBoxSampleRate.Name = "comboBoxSampleRate";
			this.comboBoxSampleRate.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSampleRate.TabIndex = 12;
			this.comboBoxSampleRate.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxSampleRate_Validating);
			// 
			// informationFlyout1
			// 
			this.informationFlyout1.FlyoutText = "This table is for informational purposes only, to assist in setting system gains " +
    "and connecting sensors.  To add a sensor to the protocol, visit the \"Add Sensor..." +
    "\" node in the configuration tree.";
			this.informationFlyout1.Location = new System.Drawing.Point(564, 99);
			this.informationFlyout1.Name = "informationFlyout1";
			this.informationFlyout1.Size = new System.Drawing.Size(16, 16);
			this.informationFlyout1.TabIndex = 15;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allFiltersOffToolStripMenuItem,
            this.aCCouplingOffToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(260, 92);
			// 
			// allFiltersOffToolStripMenuItem
			// 
			this.allFiltersOffToolStripMenuItem.Name = "allFiltersOffToolStripMenuItem";
			this.allFiltersOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
			this.allFiltersOffToolStripMenuItem.Text = "All Filters Off";
			this.allFiltersOffToolStripMenuItem.Click += new System.EventHandler(this.allFiltersOffToolStripMenuItem_Click);
			// 
			// aCCouplingOffToolStripMenuItem
			// 
			this.aCCouplingOffToolStripMenuItem.Image = global::CydeTec.Properties.Resources.ac_coupled_on;
			this.aCCouplingOffToolStripMenuItem.Name = "aCCouplingOffToolStripMenuItem";
			this.aCCouplingOffToolStripMenuItem.Size = new System.Drawing.Size(259, 22);
			this.aCCouplingOffToolStripMenuItem.Text = "All AC Coupling Off";
			this.aCCouplingOffToolStripMenuItem.Click += new System.EventHandler(this.aCCouplingOffToolStripMenuItem_Click);
			// 
			// ADCardPane
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.label1);
			this.Name = "ADCardPane";
			this.Size = new System.Drawing.Size(967, 478);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
