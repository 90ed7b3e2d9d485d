/*
 * Drives the run screen and the task runner with tasks configured through EditorTests and
 * RunnerTests helpers, then reads the results from private controls, the data-flow controller and
 * the database's test runs. Acquisition and task changes happen while messages are pumped, so the
 * tests poll with PumpUntil and a timeout instead of asserting at once. xUnit disposes the class
 * after each test, so EndSignal runs after every test, including a failing one. Dialogs opened
 * during a run are answered by Answer handlers armed before the call that opens them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using CydeTec.WelrilixTaskRun;
using CydeTec.WelrilixUI;
using DF;
using UIHelpers;
using Xunit;
using static CydeTec.Tests.EditorTests;
using static CydeTec.Tests.Harness;
using static CydeTec.Tests.RunnerTests;

namespace CydeTec.Tests
{
	/// <summary>The run screen's jobs (R1-R9) and the task settings that the runner base carries out.</summary>
	public class RunScreenTests : IDisposable
	{
		public void Dispose() { EndSignal(); }

		/// <summary>
		/// The run screen is the configuration pane's TestRunPane.
		/// </summary>
		static CydeTecRun RunScreen(CydeTecMain test) { return test.ConfigPane.TestRunPane; }
		/// <summary>
		/// The task list is the run screen's private protocolSequenceView. Tasks are selected and
		/// their emblems checked through it.
		/// </summary>
		static ProtocolSequenceView Sequence(CydeTecMain test) { return Field<ProtocolSequenceView>(RunScreen(test), "protocolSequenceView"); }

		[Fact]
		public void RepetitionsPromptsStartDelayAndContinueToTheNextTask()
		{
			Signal(1, t => 0.2);
			CydeTecMain test = Configure("EMG Sensor:A", "Array Sensor:Arr");
			WelrilixTaskSettings offset = AddTask(test, "Offset Compensation");
			// Two repetitions of the offset task, each started automatically after a 1-second
			// delay, with one custom prompt at 0.5 s and a 1-second countdown after each stop.
			offset.NumReps = 2;
			offset.StartAcqImmediately = true;
			offset.StartDelaySec = 1;
			offset.UseDefaultPrompts = false;
			offset.PromptList.Add(new WelrilixPromptInfo { TimeSec = 0.5f, SubjectPromptText = "Hold still", OperatorPromptText = "Watch the subject", UseTTS = true });
			offset.CountdownAfterStop = true;
			offset.CountdownAfterStopTime = TimeSpan.FromSeconds(1);
			offset.ContinueToNextTaskAuto = true;
			WelrilixSetupArrayTaskSettings preview = (WelrilixSetupArrayTaskSettings)AddTask(test, "Array Signal Preview");
			preview.SensorForAcquire = (SensorWelrilix)Sensor(test, "Arr");
			StartRun(test);
			WelrilixTaskRunner runner = RunSelected(test);

			// Half a second in, the 1-second start delay has not yet passed, so no data is
			// flowing.
			Pump(0.5);
			Assert.False(DFController.Get().DataFlowing);
			Assert.True(PumpUntil(() => DFController.Get().DataFlowing, 2));
			// The prompt set for 0.5 s replaces the subject text while data flows.
			Assert.True(PumpUntil(() => Field<Label>(runner, "labelSubjectText").Text == "Hold still", 2));
			Assert.Equal("Watch the subject", Field<Label>(runner, "labelOperatorPrompt").Text);
			// ContinueToNextTaskAuto moves to the array preview runner without user input. The
			// 15-second limit covers both repetitions, their delays and their countdowns.
			Assert.True(PumpUntil(() => test.ConfigPane.CurrentPane is WelrilixSetupArrayTR, 15), "did not go on to the next task");
			Assert.True(PumpUntil(() => DFController.Get().DataFlowing, 2));
			DFController.Get().StopDF();

			// Child runs are found by ParentRun. Each repetition stores its own run, so two offset
			// runs come before the preview run.
			var reps = DB.Get().TestRunCollection.Where(r => r.ParentRun == test.TestRun.Key).Select(r => r.Props["Type"]).ToList();
			Assert.Equal(new[] { "OffsetCompensate", "OffsetCompensate", "SetupArray" }, reps);
			Assert.True(offset.Completed);
		}

		[Fact]
		public void AStartTriggerStartsTheTaskWhenItIsShownAndAStopTriggerStopsItAtTheSignalsEnd()
		{
			Signal(1, t => 0.2);
			CydeTecMain test = Configure("EMG Sensor:A");
			WelrilixTaskSettings offset = AddTask(test, "Offset Compensation");
			offset.StartAcqImmediately = false;
			offset.StartTriggerProvider = "Dev1/ai start trigger";
			offset.StopTriggerProvider = "Dev1/ai stop trigger";
			StartRun(test);
			WelrilixTaskRunner runner = RunSelected(test);
			// With no immediate start, data already flows once the task is shown while Start stays
			// disabled, waiting for the trigger.
			Assert.True(DFController.Get().DataFlowing);
			Assert.False(Field<Button>(runner, "buttonStart").Enabled);
			// the task would record for 3 s; the one-second file ends first
			AcquireUntilStopped(5);
			// Acquisition stopped at the one-second signal's end, which is 1000 samples.
			Assert.Equal(1000, DFController.Get().CurrentDFTime.Samples);
			Assert.True(Field<Button>(runner, "buttonStart").Enabled);
		}

		[Fact]
		public void RunScreenMarksDoneTasksAndSelectsTheNext()
		{
			CydeTecMain test = Configure("Force Sensor:Grip");
			WelrilixFixedMVCTaskSettings mvc = (WelrilixFixedMVCTaskSettings)AddTask(test, "Fixed Target Force");
			mvc.SensorForFeedback = Sensor(test, "Grip");
			AddTask(test, "Offset Compensation");
			StartRun(test);
			Assert.EndsWith("Run: run 1", test.ConfigPane.BreadcrumbNavigator.Text);
			// The run opens with the first task selected.
			Assert.Equal(0, Sequence(test).SelectedIndex);

			// a fixed MVC: asked again while a field is not a number
			int asked = 0;
			Answer<DialogGetMVC>(d =>
			{
				asked++;
				d.MvcValueText = "50"; d.MvcOffsetText = "y";
				d.DialogResult = DialogResult.OK;
				// The re-ask opens only after the first dialog closes, and by then the first timer
				// has stopped. A second handler is therefore armed inside the first to answer it
				// with valid numbers.
				Answer<DialogGetMVC>(d2 => { asked++; d2.MvcValueText = "50"; d2.MvcOffsetText = "0.2"; d2.DialogResult = DialogResult.OK; });
			});
			RunSelected(test);
			// The offset "y" is not a number, so the dialog is shown a second time.
			Assert.Equal(2, asked);
			Assert.Equal(50f, mvc.AcquiredMvcValue);
			Assert.Equal(0.2f, mvc.AcquiredMvcOffset);
			Assert.Equal(ProtocolSequenceItem.EmblemStyle.Check, Sequence(test).Items[0].Emblem);
			// Finishing the first task marks it with a check and selects the next one.
			Assert.Equal(1, Sequence(test).SelectedIndex);

			// Clear MVC on the first task
			Sequence(test).SelectedIndex = 0;
			// Clear MVC on the selected first task resets its acquired value and its completed
			// state.
			Call(RunScreen(test), "clearMVCToolStripMenuItem_Click", RunScreen(test), EventArgs.Empty);
			Assert.Null(mvc.AcquiredMvcValue);
			Assert.False(mvc.Completed);
			Assert.NotEqual(ProtocolSequenceItem.EmblemStyle.Check, Sequence(test).Items[0].Emblem);

			// cancelling the dialog leaves the task to be done
			Sequence(test).SelectedIndex = 0;
			// Cancelling the MVC dialog leaves the task incomplete and unmarked.
			Answer<DialogGetMVC>(d => { asked++; d.DialogResult = DialogResult.Cancel; });
			RunSelected(test);
			Assert.Equal(3, asked);
			Assert.False(mvc.Completed);
			Assert.NotEqual(ProtocolSequenceItem.EmblemStyle.Check, Sequence(test).Items[0].Emblem);
		}

		[Fact]
		public void AnalyzeExportsTheRunToTheChosenFolder()
		{
			Signal(1, t => 0.25);
			CydeTecMain test = Configure("EMG Sensor:A");
			AddTask(test, "Offset Compensation");
			AddTask(test, "Analyze");
			// The run's name "export me" becomes the exported file's name.
			StartRun(test, "export me");
			RunSelected(test);
			AcquireUntilStopped(10);
			// Done on the runner returns to the run screen.
			Field<Button>(test.ConfigPane.LoadedTaskRunner, "buttonDone").PerformClick();
			Assert.Same(test.ConfigPane.TestRunPane, test.ConfigPane.CurrentPane);

			string folder = Path.Combine(Path.GetTempPath(), "cydetec-export-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Answer<Form>(f =>
			{
				// The folder browser is reached through the dialog form's private owner field. The
				// chosen path is set there before the form is closed with OK.
				FolderBrowserDialog d = Field<FolderBrowserDialog>(f, "owner");
				d.SelectedPath = folder;
				f.DialogResult = DialogResult.OK;
			}, f => f.GetType().Name == "DialogForm" || f.Text.StartsWith("Choose folder"));
			// Running the selected Analyze task writes the export into the chosen folder.
			RunSelected(test);
			// the file is complete when it is opened, right after the export
			string text = File.ReadAllText(Path.Combine(folder, "export me.txt"));
			// The constant signal value 0.25 appears in the exported text, together with the run
			// name and the task type.
			Assert.Contains("0.25", text);
			Assert.Contains("Test run: export me", text);
			Assert.Contains("Type = OffsetCompensate", text);
			Assert.True(Sequence(test).DrawBackText);
		}

		[Fact]
		public void PicturesAndNotesStayWithTheRun()
		{
			CydeTecMain test = Configure();
			AddTask(test, "Offset Compensation");
			StartRun(test);
			string picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			using (Bitmap b = new Bitmap(800, 200)) b.Save(picture);
			AnswerFileDialog(picture);
			// The picture is added through a file dialog answered with the bitmap's path.
			Field<Button>(RunScreen(test), "descriptiveButtonAddPicture").PerformClick();
			Field<TextBox>(RunScreen(test), "textBoxNotes").Text = "electrode moved";

			// The notes and the picture are read back from the run's Props in the database, with
			// nothing else done after typing, so setting the text is enough to store the notes.
			DBTestRun run = DB.Get().TestRunCollection.FindItemByName("run 1");
			Assert.Equal("electrode moved", run.Props["notes"]);
			Image stored = Utilities.Utilities.MakeImageFromString(run.Props["image0"]);
			// The 800x200 bitmap is stored at 400x100.
			Assert.Equal(new Size(400, 100), stored.Size);
			// PopulateUI rebuilds the screen from the stored run, so the gallery and notes below
			// come from the database.
			RunScreen(test).PopulateUI();
			Assert.Single(Field<CoverFlowGallery>(RunScreen(test), "coverFlowGallery1").ImageList);
			Assert.Equal("electrode moved", Field<TextBox>(RunScreen(test), "textBoxNotes").Text);
		}

		[Fact]
		public void NextSubjectAsksWhenTasksAreLeftAndStartsANewRunWithoutTheOldNotes()
		{
			CydeTecMain test = Configure();
			AddTask(test, "Offset Compensation");
			StartRun(test);
			Field<TextBox>(RunScreen(test), "textBoxNotes").Text = "electrode moved";
			string asked = null;
			// The message box asks because the offset task has not run. Yes goes on to the next
			// subject, whose run name comes from the dialog answered next.
			AnswerMessageBox(DialogResult.Yes, t => asked = t);
			Answer<DialogGetTestRunName>(d => { d.TestRunName = "run 2"; d.DialogResult = DialogResult.OK; });
			Field<Control>(RunScreen(test), "descriptiveButtonNextSubject").Focus();
			Call(RunScreen(test), "descriptiveButtonNextSubject_Click", RunScreen(test), EventArgs.Empty);
			Assert.StartsWith("All tasks have not been run on the current subject.", asked);
			Assert.Equal("run 2", test.TestRun.Name);
			Assert.Same(test.ConfigPane.TestRunPane, test.ConfigPane.CurrentPane);
			// Starting the new run raises TestRunNum to 3.
			Assert.Equal(3, test.TestRunNum);
			Assert.Equal("", Field<TextBox>(RunScreen(test), "textBoxNotes").Text);
			// The new run carries no notes, or notes other than the old ones.
			Assert.NotEqual("electrode moved", test.TestRun.Props.ContainsKey("notes") ? test.TestRun.Props["notes"] : "");
		}

		[Fact]
		public void ReturnGoesBackToTheEditorShowingTheSelectedNodesPane()
		{
			CydeTecMain test = Configure();
			AddTask(test, "Offset Compensation");
			StartRun(test);
			Call(RunScreen(test), "descriptiveButtonReturnToConfigEditor_Click", RunScreen(test), EventArgs.Empty);
			Assert.Same(test.ConfigPane.ConfigEditor, test.ConfigPane.CurrentPane);
			// Returning to the editor shows the pane of the selected node, and that pane has not
			// been disposed.
			Assert.False(Pane(test).IsDisposed);
			Assert.IsType<ProtocolDetailsPane>(Pane(test));
		}

		[Fact]
		public void StartWithoutARunnerDoesNothing()
		{
			CydeTecMain test = Configure();
			test.StartDF();
			// StartDF with no task runner loaded starts no data flow.
			Assert.False(DFController.Get().DataFlowing);
		}
	}
}
