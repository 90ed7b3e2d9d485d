using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CydeTec.WelrilixTaskSettingsUI;
using CydeTec.WelrilixUI;
using DF;
using Xunit;
using static CydeTec.Tests.EditorTests;
using static CydeTec.Tests.Harness;

namespace CydeTec.Tests
{
	/// <summary>The seven task settings editors in the protocol's "Task Specific" tab (E14).</summary>
	public class TaskSettingsTests
	{
		/// <summary>The settings editor that selecting the task shows.</summary>
		static WelrilixTSUI Editor(CydeTecMain test, int task)
		{
			// The editor is the only child read from this page, at index zero.
			return (WelrilixTSUI)Field<Control>(Tabs(test, task), "ultraTabPageControl1").Controls[0];
		}

		/// <summary>The tabs that selecting the task shows.</summary>
		static TabbedSettingsContainer Tabs(CydeTecMain test, int task)
		{
			ProtocolDetailsPane pane = Protocol(test);
			Field<ProtocolSequenceView>(pane, "protocolTasks").SelectedIndex = task;
			// Handles pending window messages so anything the selection change posts has run
			// before the hosted control is read.
			Application.DoEvents();
			return (TabbedSettingsContainer)Field<TaskSettingsView>(pane, "taskSettingsView1").HostedControl;
		}

		/// <summary>The control of the editor's row with this label.</summary>
		static T Row<T>(WelrilixTSUI ui, string label, int nth = 0) where T : Control
		{
			TableLayoutPanel table = ui.Controls.OfType<TableLayoutPanel>().Single();
			Control[] cells = table.Controls.Cast<Control>().ToArray();
			// Takes the cell after each matching label, since each row's label sits directly
			// before its control. The index guard skips a label that is the last cell. nth picks
			// among rows sharing a label, and First throws when no row matches.
			return (T)cells.Where((c, i) => i + 1 < cells.Length && c is Label && c.Text == label).Select(c => cells[Array.IndexOf(cells, c) + 1]).Skip(nth).First();
		}

		/// <summary>
		/// Matches the displayed text, and First throws when no item has it, so a wrong name fails
		/// here rather than at a later assert.
		/// </summary>
		static void Choose(ComboBox c, string text) { c.SelectedItem = c.Items.Cast<object>().First(o => o.ToString() == text); }

		/// <summary>
		/// Zero means the task validates with no messages.
		/// </summary>
		static int Problems(CydeTecMain test, int task) { return test.TCD.WelrilixTasks[task].Validate(test).Count; }

		[Fact]
		public void TaskNameRowRenamesTheTaskAndMakesATakenNameUnique()
		{
			CydeTecMain test = OpenEditor();
			AddTask(test, "MVC (Force)");
			AddTask(test, "MVC (Force)");
			TextBox name = Row<TextBox>(Editor(test, 1), "Task name");
			// A second task of the same type gets " (1)" appended to keep names unique.
			Assert.Equal("MVC (Force) (1)", name.Text);
			name.Text = "Grip MVC";
			// Focus never moves in the test, so the leave handler is called directly to commit the
			// name.
			Call(name, "OnLeave", EventArgs.Empty);
			Assert.Equal("Grip MVC", test.TCD.WelrilixTasks[1].Name);
			Assert.Equal("Grip MVC", Field<ProtocolSequenceView>(Protocol(test), "protocolTasks").Items[1].Name);
			Assert.Contains("Grip MVC", Root(test, "protocol").Nodes.Cast<TreeNode>().Select(n => n.Text));
			// Validation messages use the new name.
			Assert.Contains("Grip MVC does not specify a sensor for feedback", test.TCD.WelrilixTasks[1].Validate(test));

			name = Row<TextBox>(Editor(test, 0), "Task name");
			name.Text = "Grip MVC";
			Call(name, "OnLeave", EventArgs.Empty);
			// Renaming to a name another task already has gets the same " (1)" suffix.
			Assert.Equal("Grip MVC (1)", name.Text);
			Assert.Equal(new[] { "Grip MVC (1)", "Grip MVC" }, test.TCD.WelrilixTasks.Select(t => t.Name));
		}

		[Fact]
		public void MvcEditorOffersTheSensorsOfItsTypeAndKeepsTheAttempts()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "Force Sensor", "Grip");
			AddSensor(test, "EMG Sensor", "Biceps");
			AddTask(test, "MVC (Force)");
			WelrilixTSUI ui = Editor(test, 0);
			Assert.IsType<WelrilixAcquireMvcTSUI>(ui);
			ComboBox sensor = Row<ComboBox>(ui, "Feedback sensor");
			// Only the force sensor is listed; the EMG sensor is of another type.
			Assert.Equal(new[] { "Grip" }, sensor.Items.Cast<object>().Select(o => o.ToString()));
			Assert.Contains("MVC (Force) does not specify a sensor for feedback", test.TCD.WelrilixTasks[0].Validate(test));
			Choose(sensor, "Grip");
			Row<NumericUpDown>(ui, "Number of attempts").Value = 2;
			Assert.Equal(0, Problems(test, 0));

			// SaveAndReload returns a new instance, so everything after this is read from it.
			test = SaveAndReload(test);
			WelrilixAcquireMvcTaskSettings task = (WelrilixAcquireMvcTaskSettings)test.TCD.WelrilixTasks[0];
			Assert.Equal(2, task.NumberOfAttempts);
			Assert.Equal("Grip", task.SensorForFeedback.UserAssignedName);
			// The reopened editor shows the saved sensor.
			Assert.Equal("Grip", Row<ComboBox>(Editor(test, 0), "Feedback sensor").Text);
		}

		[Fact]
		public void FeedbackPreviewEditorKeepsThePlotStyleAndWindow()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			AddTask(test, "Feedback Signal Preview");
			WelrilixTSUI ui = Editor(test, 0);
			Assert.IsType<WelrilixSetupMonitoringTSUI>(ui);
			// The only problem is the missing feedback sensor.
			Assert.Equal(1, Problems(test, 0));
			Choose(Row<ComboBox>(ui, "Feedback sensor"), "Biceps");
			Choose(Row<ComboBox>(ui, "Operator plot"), "RMS");
			Row<NumericUpDown>(ui, "RMS window").Value = 0.25m;
			Assert.Equal(0, Problems(test, 0));
			test = SaveAndReload(test);
			WelrilixSetupMonitoringTaskSettings task = (WelrilixSetupMonitoringTaskSettings)test.TCD.WelrilixTasks[0];
			Assert.Equal(WelrilixSetupMonitoringTaskSettings.PlotStyle.RMS, task.OperatorPlotStyle);
			Assert.Equal(0.25, task.RMSWindowLength);
		}

		[Fact]
		public void ArrayPreviewEditorOffersOnlyArrays()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			AddSensor(test, "Array Sensor", "Arr");
			AddTask(test, "Array Signal Preview");
			WelrilixTSUI ui = Editor(test, 0);
			Assert.IsType<WelrilixSetupArrayTSUI>(ui);
			Assert.Contains("Array Signal Preview does not specify a sensor", test.TCD.WelrilixTasks[0].Validate(test));
			ComboBox sensor = Row<ComboBox>(ui, "Array sensor");
			Assert.Equal(new[] { "Arr" }, sensor.Items.Cast<object>().Select(o => o.ToString()));
			Choose(sensor, "Arr");
			Row<CheckBox>(ui, "Listen on speakers").Checked = true;
			test = SaveAndReload(test);
			Assert.True(((WelrilixSetupArrayTaskSettings)test.TCD.WelrilixTasks[0]).UseAudioOut);
			Assert.Equal(0, Problems(test, 0));
		}

		[Fact]
		public void SignalQualityEditorTakesItsMvcFromAnEarlierTask()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "Array Sensor", "Arr");
			AddTask(test, "Fixed Target Force");
			AddTask(test, "Signal Quality Check");
			WelrilixTSUI ui = Editor(test, 1);
			Assert.IsType<WelrilixDICheckTSUI>(ui);
			Choose(Row<ComboBox>(ui, "Array sensor"), "Arr");
			Assert.Contains("Signal Quality Check does not specify where to obtain the MVC from.", test.TCD.WelrilixTasks[1].Validate(test));
			// The MVC source is chosen by the earlier task's name.
			Choose(Row<ComboBox>(ui, "MVC from"), "Fixed Target Force");
			Row<NumericUpDown>(ui, "Target contraction (% MVC)").Value = 35;
			Assert.Equal(0, Problems(test, 1));
			test = SaveAndReload(test);
			WelrilixDICheckTaskSettings task = (WelrilixDICheckTaskSettings)test.TCD.WelrilixTasks[1];
			Assert.Equal(35, task.TargetContraction);
			// Same, not Equal: after reload the reference points at the reloaded first task.
			Assert.Same(test.TCD.WelrilixTasks[0], task.MVCTask);
		}

		[Fact]
		public void ProfileTrackingEditorChecksTheTrajectoryFile()
		{
			// The GUID file name keeps separate runs from sharing a file.
			string traj = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".traj");
			File.WriteAllLines(traj, new[] { "0 0", "1 0.3" });
			CydeTecMain test = OpenEditor();
			AddSensor(test, "Array Sensor", "Arr");
			AddTask(test, "Fixed Target Force");
			AddTask(test, "Profile Tracking (Single Sensor)");
			WelrilixTSUI ui = Editor(test, 1);
			Assert.IsType<WelrilixDataCollectTrajectoryTSUI>(ui);
			Choose(Row<ComboBox>(ui, "Array sensor"), "Arr");
			Choose(Row<ComboBox>(ui, "MVC from"), "Fixed Target Force");
			Row<TextBox>(ui, "Trajectory file").Text = traj + ".missing";
			// This is the only message, so the sensor and MVC choices above are already complete.
			Assert.Equal(new[] { "Specified trajectory file does not exist or is of the wrong format." }, test.TCD.WelrilixTasks[1].Validate(test));
			Row<TextBox>(ui, "Trajectory file").Text = traj;
			Row<NumericUpDown>(ui, "Run time (s)").Value = 12;
			Assert.Equal(0, Problems(test, 1));
			test = SaveAndReload(test);
			Assert.Equal(12, ((WelrilixDataCollectTrajectoryTaskSettings)test.TCD.WelrilixTasks[1]).RunTime);
		}

		[Fact]
		public void MultipleSensorEditorNormalizesTheCheckedSubjectSensors()
		{
			string traj = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".traj");
			File.WriteAllLines(traj, new[] { "0 0", "1 0.3" });
			CydeTecMain test = OpenEditor();
			AddSensor(test, "EMG Sensor", "Biceps");
			AddTask(test, "MVC (EMG RMS)");
			((WelrilixAcquireMvcTaskSettings)test.TCD.WelrilixTasks[0]).SensorForFeedback = test.TCD.PCC.Sensors[0];
			// The MVC task was given its sensor just above, so it can act as a normalization
			// source.
			AddTask(test, "Profile Tracking (Multiple Sensors)");
			WelrilixTSUI ui = Editor(test, 1);
			Assert.IsType<WelrilixDataCollectComplexTSUI>(ui);
			Row<TextBox>(ui, "Trajectory file").Text = traj;
			Assert.Contains("Profile Tracking (Multiple Sensors) should specify at least one sensor on the operator plot.", test.TCD.WelrilixTasks[1].Validate(test));
			Row<CheckedListBox>(ui, "Operator's sensors").SetItemChecked(0, true);
			Row<CheckBox>(ui, "On subject plot").Checked = true;
			// The normalization box sits inside a panel rather than in a labelled row, so Row
			// cannot find it.
			ChooseMVCorRMS normalization = ui.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<ChooseMVCorRMS>()).Single();
			// the whole box is seen, left of the scrollbar
			Assert.True(ui.VerticalScroll.Visible);
			// The box's right edge, in editor coordinates, must not reach under the vertical
			// scrollbar.
			Assert.True(ui.PointToClient(normalization.PointToScreen(new Point(normalization.Width, 0))).X <= ui.ClientSize.Width - SystemInformation.VerticalScrollBarWidth);
			Field<UIHelpers.CheckableGroupBox>(normalization, "checkableGroupBoxUseNormalization").Checked = true;
			Choose(Field<ComboBox>(normalization, "comboBoxMVCFrom"), "MVC (EMG RMS)");
			Assert.Equal(0, Problems(test, 1));
			test = SaveAndReload(test);
			WelrilixDataCollectComplexTaskSettings task = (WelrilixDataCollectComplexTaskSettings)test.TCD.WelrilixTasks[1];
			Assert.Equal("Biceps", task.SensorsForOperator.Single().UserAssignedName);
			Assert.True(task.SensorSettingsForSubject.Single().UseNormalization);
			Assert.Same(test.TCD.WelrilixTasks[0], task.SensorSettingsForSubject.Single().MVCSettings);
		}

		[Fact]
		public void BarFeedbackEditorKeepsTheTargetAndAxis()
		{
			CydeTecMain test = OpenEditor();
			AddSensor(test, "Force Sensor", "Grip");
			AddTask(test, "Bar Feedback");
			WelrilixTSUI ui = Editor(test, 0);
			Assert.IsType<WelrilixBarFeedbackTSUI>(ui);
			Assert.Equal(1, Problems(test, 0));
			Row<CheckedListBox>(ui, "Operator's sensors").SetItemChecked(0, true);
			Row<NumericUpDown>(ui, "Target contraction (% MVC)").Value = 40;
			// one key typed into a box at its minimum is taken when the box is left
			NumericUpDown columns = Row<NumericUpDown>(ui, "Operator plot columns");
			columns.Controls.OfType<TextBox>().Single().Text = "3";
			// Setting the inner text alone leaves Value unchanged until the box validates its
			// text.
			Call(columns, "OnLostFocus", EventArgs.Empty);
			Row<CheckBox>(ui, "Autoscale subject plot").Checked = false;
			Row<NumericUpDown>(ui, "Subject plot maximum").Value = 80;
			Assert.Equal(0, Problems(test, 0));
			test = SaveAndReload(test);
			WelrilixBarFeedbackTaskSettings task = (WelrilixBarFeedbackTaskSettings)test.TCD.WelrilixTasks[0];
			Assert.Equal(40, task.TargetContraction);
			Assert.Equal(3, task.OperatorPlotColumns);
			Assert.False(task.SubjectAxisSettings.Autoscale);
			Assert.Equal(80, task.SubjectAxisSettings.YMax);
		}

		[Fact]
		public void EditorTallerThanItsAreaOpensWithItsScrollbar()
		{
			CydeTecMain test = OpenEditor();
			foreach (string name in new[] { "E1", "E2", "E3" })
				AddSensor(test, "EMG Sensor", name);
			AddTask(test, "Bar Feedback");
			Assert.True(Editor(test, 0).VerticalScroll.Visible);
		}

		[Fact]
		public void PromptingTabEditsThePromptsUnlessDefaultPromptsAreUsed()
		{
			CydeTecMain test = OpenEditor();
			WelrilixTaskSettings task = AddTask(test, "Offset Compensation");
			AddTask(test, "Offset Compensation");
			task.UseDefaultPrompts = false;
			task.PromptList.Add(new WelrilixPromptInfo { TimeSec = 1, UseTTS = true });
			// The task was changed directly before its tab is first shown, so the tab must read
			// those values.
			TabbedSettingsContainer tabs = Tabs(test, 0);
			Assert.True(Field<TextBox>(tabs, "textBoxOpPrompt").Enabled);

			Field<CheckBox>(tabs, "checkBoxUseDefaultPrompt").Checked = true;
			// Showing the other task and then this one again rebuilds the tab from the task, which
			// proves the check box was stored.
			Tabs(test, 1);
			tabs = Tabs(test, 0);
			// With default prompts, no prompt stays selected and the prompt text cannot be edited.
			Assert.Equal(-1, Field<ListBox>(tabs, "listBoxPrompts").SelectedIndex);
			Assert.False(Field<TextBox>(tabs, "textBoxOpPrompt").Enabled);
		}

		[Fact]
		public void GeneralTabTakesOneKeyTypedIntoTheStartDelayAtZero()
		{
			CydeTecMain test = OpenEditor();
			AddTask(test, "Offset Compensation");
			NumericUpDown delay = Field<NumericUpDown>(Tabs(test, 0), "numericUpDownStartDelay");
			delay.Controls.OfType<TextBox>().Single().Text = "3";
			Call(delay, "OnLostFocus", EventArgs.Empty);
			Assert.Equal(3, test.TCD.WelrilixTasks[0].StartDelaySec);
		}
	}
}
