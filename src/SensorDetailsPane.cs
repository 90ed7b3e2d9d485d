/*
 * Shows one sensor's name, type, channel count, units, channels and calibration, with a colour
 * swatch and a drop-down of the primary input subsystem's channels. The drop-down starts at the
 * sensor's first owned channel. Recolouring writes to the sensor and asks the config editor to
 * refresh colours. Moving rebuilds the sensor's channel descriptions and repopulates the editor
 * for it. Removing hands the sensor to PCC and repopulates the editor with null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DF;

namespace CydeTec
{
	/// <summary>
	/// The editor's pane for one sensor: its type, colour and channels, with commands to
	/// recolour it, move it to other channels of the input device, or remove it.
	/// </summary>
	public class SensorDetailsPane : UserControl
	{
		private CydeTecMain mMainTest;
		private SensorBase mSensor;
		private Label labelDetails;
		private Panel panelColor;
		private ComboBox comboBoxFirstChannel;
		private Button buttonChooseColor;
		private Button reassignChansButton;
		private Button buttonRemoveSensor;

		public SensorDetailsPane(CydeTecMain mainTest, TCESensorNode node)
		{
			mMainTest = mainTest;
			mSensor = node.Sensor;
			InitializeComponent();
			ShowSensor();
		}

		/// <summary>
		/// A channel is named by its linked input channel's display name when it has one, and by
		/// its raw ChannelName otherwise; a negative calibration key reads as "none".
		/// </summary>
		private void ShowSensor()
		{
			List<string> chans = new List<string>();
			foreach (CDPDescription d in mSensor.OwnedCDPDs)
				chans.Add(d.IChan == null ? d.ChannelName : d.IChan.FullDisplayName);
			labelDetails.Text = mSensor.UserAssignedName + "\n" + mSensor.Name + ", " + mSensor.NumChannels + " channel(s) in " + mSensor.Units() + "\n" +
				"Channels: " + string.Join(", ", chans.ToArray()) + "\n" +
				"Calibration: " + (mSensor.CalibrationRecordKey < 0 ? "none" : new Base.DBCalibrationItem(mSensor.CalibrationRecordKey).ToString());
			panelColor.BackColor = mSensor.ColorFamily;

			comboBoxFirstChannel.Items.Clear();
			// When the primary subsystem is not found the drop-down stays empty, so moving
			// channels only flashes it.
			InputSubsystemBase ss = DFController.Get().DFHardwareInputBlock.SSForName(mMainTest.TCD.PrimaryInputSSName);
			if (ss != null)
				foreach (InputBlockChannel c in ss.MyChannels())
				{
					comboBoxFirstChannel.Items.Add(c.Name);
					if (mSensor.OwnedCDPDs.Count > 0 && mSensor.OwnedCDPDs[0].ChannelName == c.Name)
						comboBoxFirstChannel.SelectedItem = c.Name;
				}
		}

		public void buttonChooseColor_Click(object sender, EventArgs e)
		{
			using (ColorDialog d = new ColorDialog())
			{
				d.Color = mSensor.ColorFamily;
				// On Cancel the sensor keeps its colour and the editor is not refreshed.
				if (d.ShowDialog(this) != DialogResult.OK) return;
				mSensor.ColorFamily = d.Color;
			}
			panelColor.BackColor = mSensor.ColorFamily;
			mMainTest.ConfigPane.ConfigEditor.RefreshSensorColors();
		}

		/// <summary>
		/// Moves the sensor to consecutive channels starting at the chosen one; channels used by
		/// another sensor or past the device's last channel are refused.
		/// </summary>
		public void reassignChansButton_Click(object sender, EventArgs e)
		{
			InputSubsystemBase ss = DFController.Get().DFHardwareInputBlock.SSForName(mMainTest.TCD.PrimaryInputSSName);
			if (ss == null || comboBoxFirstChannel.SelectedIndex < 0)
			{
				Base.Sysout.FlashControl(comboBoxFirstChannel);
				return;
			}
			List<string> names = new List<string>();
			int i = 0;
			foreach (InputBlockChannel c in ss.MyChannels())
			{
				// i counts every channel, including those skipped. With index 2, NumChannels 3 and
				// channels a to f: a and b are skipped, c, d and e are taken, and f is skipped
				// because names is full. Only the channels taken are checked for another owner.
				if (i++ < comboBoxFirstChannel.SelectedIndex || names.Count == mSensor.NumChannels) continue;
				SensorBase owner = mMainTest.TCD.PCC.SensorOn(c.Name);
				if (owner != null && owner != mSensor)
				{
					Base.Sysout.Get().DisplayUserMessage(Base.EMessageSeverity.Warning, c.FullDisplayName + " is used by " + owner.UserAssignedName);
					return;
				}
				names.Add(c.Name);
			}
			// With 6 channels, 3 needed and index 4 chosen, only 2 names are found, so the move is
			// refused.
			if (names.Count < mSensor.NumChannels)
			{
				Base.Sysout.Get().DisplayUserMessage(Base.EMessageSeverity.Warning, mSensor.UserAssignedName + " needs " + mSensor.NumChannels + " channels from the one chosen");
				return;
			}
			// The old channels are dropped only after every check has passed, so a refused move
			// leaves the sensor as it was.
			mSensor.OwnedCDPDs.Clear();
			foreach (string n in names)
				mSensor.OwnedCDPDs.Add(new CDPDescription(mSensor, n));
			ShowSensor();
			mMainTest.ConfigPane.ConfigEditor.PopulateUI(mSensor);
		}

		public void buttonRemoveSensor_Click(object sender, EventArgs e)
		{
			mMainTest.TCD.PCC.RemoveSensor(mSensor);
			mMainTest.ConfigPane.ConfigEditor.PopulateUI(null);
		}

		private void InitializeComponent()
		{
			TableLayoutPanel table = new TableLayoutPanel();
			table.ColumnCount = 2;
			table.AutoSize = true;
			table.Dock = DockStyle.Top;
			labelDetails = new Label();
			labelDetails.AutoSize = true;
			panelColor = new Panel();
			panelColor.Size = new Size(40, 20);
			panelColor.BorderStyle = BorderStyle.FixedSingle;
			buttonChooseColor = new Button();
			buttonChooseColor.Text = "Colour...";
			buttonChooseColor.Click += new EventHandler(buttonChooseColor_Click);
			comboBoxFirstChannel = new ComboBox();
			comboBoxFirstChannel.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxFirstChannel.Width = 160;
			reassignChansButton = new Button();
			reassignChansButton.Text = "Move to channels";
			reassignChansButton.AutoSize = true;
			reassignChansButton.Click += new EventHandler(reassignChansButton_Click);
			buttonRemoveSensor = new Button();
			buttonRemoveSensor.Text = "Remove sensor";
			buttonRemoveSensor.AutoSize = true;
			buttonRemoveSensor.Click += new EventHandler(buttonRemoveSensor_Click);
			table.Controls.Add(labelDetails);
			table.SetColumnSpan(labelDetails, 2);
			table.Controls.Add(panelColor);
			table.Controls.Add(buttonChooseColor);
			table.Controls.Add(comboBoxFirstChannel);
			table.Controls.Add(reassignChansButton);
			table.Controls.Add(buttonRemoveSensor);
			Controls.Add(table);
			Name = "SensorDetailsPane";
		}
	}
}
