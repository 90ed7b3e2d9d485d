/*
 * Lists, in a drop-down, each concrete sensor type of the data-flow library that has a
 * parameterless constructor, leaving out the synthesized waveform. On Add, the pane creates a new
 * instance of the chosen type, gives it the trimmed name and hands it to the callback. The pane
 * keeps no list of the sensors it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DF;

namespace CydeTec
{
	/// <summary>
	/// The editor's "Add a sensor..." pane: the user picks a sensor type, names it, and the new
	/// sensor goes to the callback.
	/// </summary>
	public class SensorAddPane : UserControl
	{
		private AddSensorCallback mCallback;
		private ComboBox comboBoxType;
		private TextBox textBoxName;
		private Button buttonAdd;

		public SensorAddPane(AddSensorCallback callback)
		{
			mCallback = callback;
			InitializeComponent();
			// The sensor types of the data-flow library, except the synthesized one, which only
			// the runners create.
			foreach (Type t in typeof(SensorBase).Assembly.GetTypes())
			{
				if (t.IsSubclassOf(typeof(SensorBase)) && !t.IsAbstract && t != typeof(SensorSynthesizedWaveform) && t.GetConstructor(Type.EmptyTypes) != null)
					comboBoxType.Items.Add(new SensorType(t));
			}
			if (comboBoxType.Items.Count > 0) comboBoxType.SelectedIndex = 0;
		}

		private class SensorType
		{
			public Type Type;
			public SensorType(Type t) { Type = t; }
			/// <summary>
			/// The drop-down shows an item by its ToString, so each call creates a throwaway sensor
			/// only to read its Name.
			/// </summary>
			public override string ToString() { return ((SensorBase)Activator.CreateInstance(Type)).Name; }
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			if (comboBoxType.SelectedItem == null || textBoxName.Text.Trim().Length == 0)
			{
				Base.Sysout.FlashControl(textBoxName);
				return;
			}
			SensorBase sensor = (SensorBase)Activator.CreateInstance(((SensorType)comboBoxType.SelectedItem).Type);
			sensor.UserAssignedName = textBoxName.Text.Trim();
			// Clearing the name here means the next sensor added must be given a new name.
			textBoxName.Text = "";
			mCallback(sensor);
		}

		private void InitializeComponent()
		{
			TableLayoutPanel table = new TableLayoutPanel();
			table.ColumnCount = 2;
			table.AutoSize = true;
			table.Dock = DockStyle.Top;
			comboBoxType = new ComboBox();
			comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxType.Width = 200;
			textBoxName = new TextBox();
			textBoxName.Width = 200;
			buttonAdd = new Button();
			buttonAdd.Text = "Add";
			buttonAdd.Click += new EventHandler(buttonAdd_Click);
			table.Controls.Add(new Label { Text = "Sensor type", AutoSize = true });
			table.Controls.Add(comboBoxType);
			table.Controls.Add(new Label { Text = "Name", AutoSize = true });
			table.Controls.Add(textBoxName);
			table.Controls.Add(new Label());
			table.Controls.Add(buttonAdd);
			Controls.Add(table);
			Name = "SensorAddPane";
		}
	}
}
