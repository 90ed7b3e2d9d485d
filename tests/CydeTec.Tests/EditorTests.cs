using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Base;
using CydeTec.WelrilixUI;
using DF;
using EW4App;
using UIHelpers;
using Xunit;
using static CydeTec.Tests.Harness;

namespace CydeTec.Tests
{
	/// <summary>The configuration editor's jobs (E1-E18) and its sensor panes.</summary>
	public class EditorTests
	{
		/// <summary>A new configuration opened in the editor.</summary>
		internal static CydeTecMain OpenEditor(string name = "New Test Configuration 1")
		{
			CydeTecMain test = Start();
			ManagerTests.Click(test, "toolStripNewButton");
			if (name != "New Test Configuration 1")
			{
				ManagerTests.Select(test, "New Test Configuration 1");
				Call(test.ConfigPane.ConfigManager, "listViewConfigs_AfterLabelEdit", ManagerTests.List(test), new LabelEditEventArgs(ManagerTests.List(test).SelectedIndices[0], name));
			}
			ManagerTests.Select(test, name);
			Field<Button>(test.ConfigPane.ConfigManager, "doneButton").PerformClick();
			return test;
		}

		internal static TreeView Tree(CydeTecMain test) { return Field<TreeView>(test.ConfigPane.ConfigEditor, "treeView1"); }
		internal static TreeNode Root(CydeTecMain test, string field) { return Field<TreeNode>(test.ConfigPane.ConfigEditor, field); }
		internal static Control Pane(CydeTecMain test) { return Field<Panel>(test.ConfigPane.ConfigEditor, "panel1").Controls[0]; }

		internal static void Show(CydeTecMain test, TreeNode node)
		{
			Tree(test).SelectedNode = node;
			Application.DoEvents();
		}

		internal static void AddSensor(CydeTecMain test, string typeName, string name)
		{
			Show(test, Root(test, "sensors").Nodes[0]);
			SensorAddPane pane = (SensorAddPane)Pane(test);
			ComboBox types = Field<ComboBox>(pane, "comboBoxType");
			types.SelectedItem = types.Items.Cast<object>().First(o => o.ToString() == typeName);
			Field<TextBox>(pane, "textBoxName").Text = name;
			Field<Button>(pane, "buttonAdd").PerformClick();
		}

		internal static ProtocolDetailsPane Protocol(CydeTecMain test)
		{
			Show(test, Root(test, "protocol"));
			return (ProtocolDetailsPane)Pane(test);
		}

		/// <summary>Drops a task template at the end of the protocol, as a drag from the template list does.</summary>
		internal static WelrilixTaskSettings AddTask(CydeTecMain test, string template)
		{
			ProtocolDetailsPane pane = Protocol(test);
			ProtocolSequenceView seq = Field<ProtocolSequenceView>(pane, "protocolTasks");
			Point p = seq.PointToScreen(new Point(seq.DisplayRectangle.Width - 20, seq.DisplayRectangle.Height / 2));
			DragEventArgs e = new DragEventArgs(new DataObject(template), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
			Call(pane, "protocolTasks_DragOver", seq, e);
			Call(pane, "protocolTasks_DragDrop", seq, e);
			return test.TCD.WelrilixTasks[test.TCD.WelrilixTasks.Count - 1];
		}

		/// <summary>Saves through the editor (as switching panes does), then loads the configuration again.</summary>
		internal static CydeTecMain SaveAndReload(CydeTecMain test)
		{
			string name = test.TCD.Name;
			Field<Button>(test.ConfigPane.ConfigEditor, "buttonBack").PerformClick();
			test = Restart();
			ManagerTests.Select(test, name);
			Field<Button>(test.ConfigPane.ConfigManager, "doneButton").PerformClick();
			return test;
		}

		[Fact]
		public void TreeShowsThePaneOfEachNode()
		{
			CydeTecMain test = OpenEditor();
			Show(test, Root(test, "people"));
			Assert.IsType<SubjectOperatorPane>(Pane(test));
			Show(test, Root(test, "hardware"));
			Assert.IsType<ADCardPane>(Pane(test));
			Show(test, Root(test, "sensors"));
			Assert.IsType<SensorAddPane>(Pane(test));
			Show(test, Root(test, "protocol"));
			Assert.IsType<ProtocolDetailsPane>(Pane(test));
		}

		[Fact]
		public void EditedPersonIsSavedAndListedUnderTheNewName()
		{
			CydeTecMain test = OpenEditor();
			Show(test, Root(test, "people"));
			SubjectOperatorPane pane = (SubjectOperatorPane)Pane(test);
			EditOneUserCtrl edit = Field<EditOneUserCtrl>(pane, "editOneSubjectCtrl");
			Button update = Field<Button>(pane, "buttonUpdateSubject");
			Assert.False(update.Enabled);
			Field<TextBox>(edit, "mFirst").Text = "Ada";
			Assert.True(update.Enabled);
			update.PerformClick();
			Assert.False(update.Enabled);
			Assert.Equal("Ada Subject", pane.SubjectSelector.SelectedUser.ToString());
			test = SaveAndReload(test);
			Assert.Equal("Ada Subject", test.TCD.Subject.ToString());
		}

		[Fact]
		public void HardwareTableShowsTheSensorsOnTheDevicesChannels()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			Show(test, Root(test, "hardware"));
			ListView table = Field<ListView>(Pane(test), "listViewChannelAlloc");
			Assert.Equal("Dev1/ai", test.TCD.PrimaryInputSSName);
			Assert.Equal(16, table.Items.Count);
			Assert.Equal("Biceps", table.Items[0].SubItems[1].Text);
			Assert.Equal("", table.Items[1].SubItems[1].Text);

			// the test panel is a Windows program, not on this machine: its button finds nothing to start
			NITestPanelPane panel = Field<NITestPanelPane>(Pane(test), "niTestPanelPane1");
			Button diagnostics = panel.Controls.OfType<Button>().Single();
			diagnostics.PerformClick();
			Assert.Same(diagnostics, panel.Controls.OfType<Button>().Single());
		}

		[Fact]
		public void GainIsSetFromItsCellAndRefusedWhenNotANumber()
		{
			CydeTecMain test = OpenEditor();
			Show(test, Root(test, "hardware"));
			ADCardPane pane = (ADCardPane)Pane(test);
			ListView table = Field<ListView>(pane, "listViewChannelAlloc");
			table.Items[2].SubItems[2].Text = "1000";
			Call(pane, "listViewChannelAlloc_EditComplete", table.Items[2].SubItems[2], EventArgs.Empty);
			InputBlockChannel ch = DFController.Get().DFHardwareInputBlock.SSForName("Dev1/ai").MyChannels().ElementAt(2);
			Assert.Equal(1000.0, ch.ExternalGain);
			table = Field<ListView>(pane, "listViewChannelAlloc");
			table.Items[2].SubItems[2].Text = "abc";
			Call(pane, "listViewChannelAlloc_EditComplete", table.Items[2].SubItems[2], EventArgs.Empty);
			Assert.Equal(1000.0, ch.ExternalGain);
			Assert.Equal("Gain for " + ch.FullDisplayName + " must be a floating point number", StatusText());
			ch.ExternalGain = 1;
		}

		[Fact]
		public void AcCouplingIsRefusedOnAnUnallocatedChannel()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			Show(test, Root(test, "hardware"));
			ADCardPane pane = (ADCardPane)Pane(test);
			ListView table = Field<ListView>(pane, "listViewChannelAlloc");
			InputBlockChannel[] chans = DFController.Get().DFHardwareInputBlock.SSForName("Dev1/ai").MyChannels().ToArray();

			table.Items[0].Selected = true;
			((EXBoolListViewSubItem)table.Items[0].SubItems[3]).BoolValue = true;
			Call(pane, "listViewChannelAlloc_BoolToggleComplete", table, EventArgs.Empty);
			Assert.True(chans[0].AcCouple);

			table = Field<ListView>(pane, "listViewChannelAlloc");
			table.Items[5].Selected = true;
			((EXBoolListViewSubItem)table.Items[5].SubItems[3]).BoolValue = true;
			Call(pane, "listViewChannelAlloc_BoolToggleComplete", table, EventArgs.Empty);
			Assert.False(chans[5].AcCouple);
			Assert.Equal("Option cannot be selected for unallocated channel " + chans[5].FullDisplayName, StatusText());

			Call(pane, "aCCouplingOffToolStripMenuItem_Click", pane, EventArgs.Empty);
			Assert.False(chans[0].AcCouple);
			// the table shows the cleared flag, so ticking another box of the row keeps it off
			table = Field<ListView>(pane, "listViewChannelAlloc");
			table.Items[0].Selected = true;
			((EXBoolListViewSubItem)table.Items[0].SubItems[4]).BoolValue = true;
			Call(pane, "listViewChannelAlloc_BoolToggleComplete", table, EventArgs.Empty);
			Assert.True(chans[0].LineNoiseReject);
			Assert.False(chans[0].AcCouple);
			chans[0].LineNoiseReject = false;
		}

		[Fact]
		public void AddedSensorIsKeptAndAFullDeviceRefusesAnother()
		{
			CydeTecMain test = OpenEditor();
			// rebuilding the sensor nodes does not put the protocol pane up for a moment
			int protocolShown = 0;
			test.ConfigPane.ConfigEditor.ProtocolDetailsPane.ParentChanged += delegate { protocolShown++; };
			AddSensor(test, "Array Sensor", "Array");
			Assert.Equal("Array", ((TCESensorNode)Tree(test).SelectedNode).Sensor.UserAssignedName);
			Assert.Equal(0, protocolShown);
			for (int i = 0; i < 12; i++) AddSensor(test, "EMG Sensor", "EMG " + i);
			string said = null;
			AnswerMessageBox(DialogResult.OK, t => said = t);
			AddSensor(test, "EMG Sensor", "One too many");
			Assert.StartsWith("There was a problem adding the sensor \"One too many\"", said);
			test = SaveAndReload(test);
			Assert.Equal(13, test.TCD.PCC.Sensors.Count);
			Assert.Equal(14, Root(test, "sensors").Nodes.Count);
		}

		[Fact]
		public void SensorIsRecolouredMovedAndRemoved()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			AddSensor(test, "EMG Sensor", "Triceps");
			Show(test, Root(test, "sensors").Nodes[1]);
			SensorDetailsPane pane = (SensorDetailsPane)Pane(test);

			Answer<Form>(d => { ColorDialogColor(d, Color.Lime); }, d => d.GetType().Name == "DialogForm");
			Call(test.ConfigPane.ConfigEditor, "changeColorToolStripMenuItem_Click", test, EventArgs.Empty);
			Assert.Equal(Color.Lime.ToArgb(), test.TCD.PCC.Sensors[0].ColorFamily.ToArgb());

			Field<ComboBox>(pane, "comboBoxFirstChannel").SelectedItem = "Dev1/ai/1";
			Call(test.ConfigPane.ConfigEditor, "reassignChannelsToolStripMenuItem_Click", test, EventArgs.Empty);
			Assert.EndsWith("is used by Triceps", StatusText());
			pane = (SensorDetailsPane)Pane(test);
			Field<ComboBox>(pane, "comboBoxFirstChannel").SelectedItem = "Dev1/ai/7";
			Call(test.ConfigPane.ConfigEditor, "reassignChannelsToolStripMenuItem_Click", test, EventArgs.Empty);
			Assert.Equal("Dev1/ai/7", test.TCD.PCC.Sensors[0].OwnedCDPDs[0].ChannelName);

			test = SaveAndReload(test);
			Assert.Equal(Color.Lime.ToArgb(), test.TCD.PCC.Sensors[0].ColorFamily.ToArgb());
			Assert.Equal("Dev1/ai/7", test.TCD.PCC.Sensors[0].OwnedCDPDs[0].ChannelName);

			Show(test, Root(test, "sensors").Nodes[1]);
			Call(test.ConfigPane.ConfigEditor, "removeToolStripMenuItem_Click", test, EventArgs.Empty);
			Assert.Equal(new[] { "Triceps" }, test.TCD.PCC.Sensors.Select(s => s.UserAssignedName));

			AnswerMessageBox(DialogResult.OK);
			Call(test.ConfigPane.ConfigEditor, "removeAllSensorsToolStripMenuItem_Click", test, EventArgs.Empty);
			Assert.Empty(test.TCD.PCC.Sensors);
			Assert.Single(Root(test, "sensors").Nodes);
		}

		/// <summary>Picks a colour in the colour dialog's form and presses OK.</summary>
		static void ColorDialogColor(Form dialog, Color c)
		{
			ColorDialog cd = Field<ColorDialog>(dialog, "owner");
			Field<Panel>(cd, "selectedColorPanel").BackColor = c;
			Field<Button>(cd, "okButton").PerformClick();
		}

		[Fact]
		public void TemplatesDropInWithUniqueNamesAndFilter()
		{
			CydeTecMain test = OpenEditor();
			AddTask(test, "MVC (Force)");
			AddTask(test, "MVC (Force)");
			Assert.Equal(new[] { "MVC (Force)", "MVC (Force) (1)" }, test.TCD.WelrilixTasks.Select(t => t.Name));
			Assert.Equal(KnownColor.Lavender, test.TCD.WelrilixTasks[0].Color);
			// text dropped from another program names no template
			string said = null;
			AnswerMessageBox(DialogResult.OK, t => said = t);
			AddTask(test, "some text");
			Assert.Equal("Unknown or unimplemented task type.", said);
			Assert.Equal(2, test.TCD.WelrilixTasks.Count);

			ProtocolDetailsPane pane = Protocol(test);
			Field<TextBox>(pane, "textBoxTemplateFilter").Text = "mvc";
			Assert.Equal(2, Field<ProtocolSequenceView>(pane, "availibleTasks").Items.Count);
			Field<Control>(pane, "buttonRemoveFilter").Focus();
			Call(pane, "buttonRemoveFilter_Click", pane, EventArgs.Empty);
			Assert.Equal(11, Field<ProtocolSequenceView>(pane, "availibleTasks").Items.Count);
		}

		[Fact]
		public void ProtocolProblemsAreFlaggedOnTheTasks()
		{
			CydeTecMain test = OpenEditor();
			AddTask(test, "Signal Quality Check");
			ProtocolDetailsPane pane = Protocol(test);
			Assert.False(pane.ValidateProtocol());
			Assert.Equal(ProtocolSequenceItem.EmblemStyle.Warning, Field<ProtocolSequenceView>(pane, "protocolTasks").Items[0].Emblem);
			Assert.Contains("Signal Quality Check does not specify where to obtain the MVC from.", test.TCD.WelrilixTasks[0].Validate(test));

			string said = null;
			AnswerMessageBox(DialogResult.OK, t => said = t);
			Field<Button>(test.ConfigPane.ConfigEditor, "buttonNext").PerformClick();
			Assert.StartsWith("The test protocol you have designed has some errors", said);
			Assert.Same(test.ConfigPane.ConfigEditor, test.ConfigPane.CurrentPane);
		}

		[Fact]
		public void SuggestionLinkOpensTheFeedbackDialog()
		{
			CydeTecMain test = OpenEditor();
			ProtocolDetailsPane pane = Protocol(test);
			bool opened = false;
			Answer<FeedbackDialog>(d => { opened = true; d.DialogResult = DialogResult.Cancel; });
			Call(pane, "linkLabelSuggest_LinkClicked", pane, null);
			Assert.True(opened);
		}

		[Fact]
		public void StartTestRecordsANumberedRunAndShowsTheRunScreen()
		{
			CydeTecMain test = OpenEditor();
			AddTask(test, "Offset Compensation");
			Assert.Equal(1, test.TestRunNum);
			string proposed = null;
			Answer<DialogGetTestRunName>(d => { proposed = d.TestRunName; d.TestRunName = "S01 first"; d.DialogResult = DialogResult.OK; });
			Field<Button>(test.ConfigPane.ConfigEditor, "buttonNext").PerformClick();
			Assert.Equal("Run number 2", proposed);
			Assert.Same(test.ConfigPane.TestRunPane, test.ConfigPane.CurrentPane);
			DBTestRun run = DB.Get().TestRunCollection.FindItemByName("S01 first");
			Assert.Equal(test.TCD.Name, run.TestConfigName);
			Assert.Equal(test.TCD.Subject.Key, run.TestSubjectLink);
			Assert.Equal("2", test.TestDescription.Props["MasterRunNum"]);
		}

		[Fact]
		public void BackSavesAndReturnsToTheManager()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "Force Sensor", "Grip");
			Field<Button>(test.ConfigPane.ConfigEditor, "buttonBack").PerformClick();
			Assert.Same(test.ConfigPane.ConfigManager, test.ConfigPane.CurrentPane);
			DF.TestConfigurationDescriptor stored = (DF.TestConfigurationDescriptor)test.TestDescription.GetConfigsOwned(test.TCD.Name)[0].ConfigObject;
			Assert.Equal("Grip", stored.PCC.Sensors[0].UserAssignedName);
		}
	}
}
