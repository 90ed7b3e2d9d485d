using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using UIHelpers;

namespace CydeTec.WelrilixTaskRun
{
	/// <summary>
	/// Base of the task runners: the operator's area (prompt, countdown, plots, Start, Stop, Done
	/// and one custom button) and the subject's area (large text, countdown, plots). It drives
	/// the acquisition through CydeTecMain and carries out the task's general settings: start
	/// delay, triggers, repetitions, prompts, the countdown after a stop and continuing to the
	/// next task.
	/// </summary>
	public class WelrilixTaskRunner : UserControl
	{
		protected CydeTecMain mMainTest;
		protected WelrilixTaskSettings mSettings;

		protected Label labelOperatorPrompt;
		protected Button buttonCustomAction;
		protected CountdownLabel countdownLabelOperator;
		protected CountdownLabel countdownLabelSubject;
		protected Panel panelSubject;
		protected Panel panelOperatorPlotArea;
		protected Panel panelSubjectPlotArea;

		private Label labelSubjectText;
		private Button buttonStart;
		private Button buttonStop;
		private Button buttonDone;
		private Timer mPromptTimer;
		private Timer mNextStepTimer;
		private DateTime mFirstSampleTime;
		private List<WelrilixPromptInfo> mPrompts = new List<WelrilixPromptInfo>();
		private int mNextPrompt;
		private int mRepsDone;
		private int mCountdownLeft;
		private bool mHooked;

		/// <summary>
		/// en-US, so that stored numbers always use '.'.
		/// </summary>
		public static readonly CultureInfo EnglishCultureInfo = new CultureInfo("en-US");

		public WelrilixTaskRunner()
		{
			BuildControls();
		}

		public WelrilixTaskRunner(CydeTecMain mainTest, WelrilixTaskSettings settings)
		{
			mMainTest = mainTest;
			mSettings = settings;
			BuildControls();
			WelrilixUserPrefs prefs = (WelrilixUserPrefs)mMainTest.TestSpecificPrefs;
			labelOperatorPrompt.Font = new Font(Font.FontFamily, prefs.OperatorTextSize);
			labelSubjectText.Font = new Font(Font.FontFamily, prefs.SubjectTextSize, FontStyle.Bold);
		}

		/// <summary>
		/// Shows the runner's own instruction to the operator; a task with prompts of its own
		/// shows those instead.
		/// </summary>
		public void ShowOperatorText(string text)
		{
			if (mSettings == null || mSettings.UseDefaultPrompts) labelOperatorPrompt.Text = text;
		}

		/// <summary>
		/// Shows the runner's own instruction to the subject; a task with prompts of its own shows
		/// those instead.
		/// </summary>
		public void ShowSubjectText(string text)
		{
			if (mSettings == null || mSettings.UseDefaultPrompts) labelSubjectText.Text = text;
		}

		#region life cycle

		/// <summary>
		/// Drops the previous task's pipeline and hooks this runner to the data flow; a derived
		/// runner then builds its own pipeline.
		/// </summary>
		public virtual bool ConfigureThePipe()
		{
			DF.DFController.Get().ClearPipeline();
			DF.DFController.Get().CurrentTest = mMainTest;
			if (!mHooked)
			{
				DF.DFController.Get().FirstSampleAcquired += DataFlow_FirstSampleAcquired;
				mMainTest.DataFlowStopped += MainTest_DataFlowStopped;
				mHooked = true;
			}
			WelrilixUserPrefs prefs = (WelrilixUserPrefs)mMainTest.TestSpecificPrefs;
			panelOperatorPlotArea.BackColor = panelSubjectPlotArea.BackColor = prefs.PlotBackgroundColor;
			mRepsDone = 0;
			buttonStart.Enabled = true;
			buttonStop.Enabled = false;
			return true;
		}

		/// <summary>
		/// Before the flow starts: a new repetition has no duration limit and is not a preview
		/// until the runner says so.
		/// </summary>
		public virtual void PreStartDF()
		{
			mMainTest.TCD.RepDuration = 0;
			mMainTest.IsPreviewRun = false;
			mNextPrompt = 0;
		}

		/// <summary>
		/// The first samples have arrived; the prompts are timed from here.
		/// </summary>
		public virtual void FirstSampleAcquired()
		{
			mFirstSampleTime = DateTime.Now;
			mPrompts = mSettings.UseDefaultPrompts || mSettings.PromptList == null ? new List<WelrilixPromptInfo>() : new List<WelrilixPromptInfo>(mSettings.PromptList);
			mPrompts.Sort((a, b) => a.TimeSec.CompareTo(b.TimeSec));
			if (mPrompts.Count > 0) mPromptTimer.Start();
		}

		/// <summary>
		/// The flow has stopped. What comes next (another repetition, the next task) is started
		/// once the derived runner has finished with the stop.
		/// </summary>
		public virtual void PostStopDF()
		{
			mPromptTimer.Stop();
			mRepsDone++;
			buttonStart.Enabled = true;
			buttonStop.Enabled = false;
			bool moreReps = mRepsDone < mSettings.NumReps;
			int countdown = mSettings.CountdownAfterStop ? (int)mSettings.CountdownAfterStopTime.TotalSeconds : 0;
			if (moreReps || mSettings.ContinueToNextTaskAuto || countdown > 0)
				CountDownToNextStep(countdown);
		}

		/// <summary>
		/// The operator ends the task: the flow stops, the task's paths are dropped and the run
		/// screen comes back, running the next task when the settings ask for it.
		/// </summary>
		public virtual void UserChoseTaskDone()
		{
			UnhookFromCommandsAndPipeline();
			if (DF.DFController.Get().DataFlowing) mMainTest.CancelDF();
			DF.DFController.Get().ClearPipeline();
			mMainTest.ConfigPane.TestRunPane.PopulateUI();
			mMainTest.SlideLastPane();
			if (mSettings.ContinueToNextTaskAuto && mSettings.Completed)
				mMainTest.ConfigPane.TestRunPane.descriptiveButtonRunStep_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// The runner has slid in: start at once (after the start delay) when the settings say so
		/// or a start trigger is to start it.
		/// </summary>
		public void RunnerDisplayed()
		{
			if (mSettings.StartTriggerProvider != null)
			{
				// Starting arms the acquisition; the device's start trigger then arrives.
				StartAcquiring();
			}
			else if (mSettings.StartAcqImmediately)
			{
				CountDownToNextStep((int)mSettings.StartDelaySec);
			}
		}

		/// <summary>
		/// Detaches the runner from the data flow and from CydeTecMain, so a runner waiting to be
		/// disposed gets no callbacks.
		/// </summary>
		public void UnhookFromCommandsAndPipeline()
		{
			mPromptTimer.Stop();
			mNextStepTimer.Stop();
			countdownLabelOperator.StopTimer();
			countdownLabelSubject.StopTimer();
			if (mHooked)
			{
				DF.DFController.Get().FirstSampleAcquired -= DataFlow_FirstSampleAcquired;
				mMainTest.DataFlowStopped -= MainTest_DataFlowStopped;
				mHooked = false;
			}
		}

		private void StartAcquiring()
		{
			mNextStepTimer.Stop();
			if (DF.DFController.Get().DataFlowing) return;
			DF.DFController.Get().StopTrigger = mSettings.StopTriggerProvider;
			mMainTest.StartRepRun();
			if (DF.DFController.Get().DataFlowing)
			{
				buttonStart.Enabled = false;
				buttonStop.Enabled = true;
			}
		}

		private void DataFlow_FirstSampleAcquired(object sender, EventArgs e)
		{
			FirstSampleAcquired();
		}

		private void MainTest_DataFlowStopped(object sender, EventArgs e)
		{
			PostStopDF();
		}

		/// <summary>
		/// Counts the seconds down on the subject's display, then takes the next step: the first
		/// or next repetition, or the next task.
		/// </summary>
		private void CountDownToNextStep(int seconds)
		{
			mCountdownLeft = seconds;
			if (seconds > 0) labelSubjectText.Text = seconds.ToString();
			mNextStepTimer.Interval = seconds > 0 ? 1000 : 100;
			mNextStepTimer.Start();
		}

		private void NextStep(object sender, EventArgs e)
		{
			if (--mCountdownLeft > 0)
			{
				labelSubjectText.Text = mCountdownLeft.ToString();
				return;
			}
			mNextStepTimer.Stop();
			if (mRepsDone == 0 || mRepsDone < mSettings.NumReps)
				StartAcquiring();
			else if (mSettings.ContinueToNextTaskAuto)
				UserChoseTaskDone();
		}

		/// <summary>
		/// Shows, speaks or plays each prompt of the task at its time after the first sample.
		/// </summary>
		private void PromptTick(object sender, EventArgs e)
		{
			double elapsed = (DateTime.Now - mFirstSampleTime).TotalSeconds;
			while (mNextPrompt < mPrompts.Count && mPrompts[mNextPrompt].TimeSec <= elapsed)
			{
				WelrilixPromptInfo p = mPrompts[mNextPrompt++];
				if (!string.IsNullOrEmpty(p.SubjectPromptText)) labelSubjectText.Text = p.SubjectPromptText;
				if (!string.IsNullOrEmpty(p.OperatorPromptText)) labelOperatorPrompt.Text = p.OperatorPromptText;
				if (p.UseTTS) TextToSpeech.Get().SpeakText(p.SubjectPromptText);
				if (p.AudioFile != null)
				{
					try
					{
						new System.Media.SoundPlayer(p.AudioFile).Play();
					}
					catch (Exception ex)
					{
						Base.Sysout.Get().DisplayUserMessage(Base.EMessageSeverity.Error, "Can't play sound: " + ex.Message);
					}
				}
			}
			if (mNextPrompt >= mPrompts.Count) mPromptTimer.Stop();
		}

		#endregion

		#region static helpers

		/// <summary>
		/// An RMS filter over a window given in seconds (at the sample rate) or in points.
		/// </summary>
		private static T MakeRms<T>(T f, double windowLength, WelrilixTaskSettings.TimeUnit unit, int sampleRate, bool useSlewRateLimiting) where T : EW4App.FilterSlidingRMS
		{
			f.WindowPoints = Math.Max(1, (int)Math.Round(unit == WelrilixTaskSettings.TimeUnit.Seconds ? windowLength * sampleRate : windowLength));
			f.SlewRateLimiting = useSlewRateLimiting;
			f.InstanceName = "RMS";
			return f;
		}

		public static EW4App.FilterSlidingRMS MakeRMSFilter(double windowLength, WelrilixTaskSettings.TimeUnit unit, int sampleRate, bool useSlewRateLimiting)
		{
			return MakeRms(new EW4App.FilterSlidingRMS(), windowLength, unit, sampleRate, useSlewRateLimiting);
		}

		public static EW4App.FilterMultiChanRMS MakeMultiChanRMSFilter(double windowLength, WelrilixTaskSettings.TimeUnit unit, int sampleRate, bool useSlewRateLimiting)
		{
			return MakeRms(new EW4App.FilterMultiChanRMS(), windowLength, unit, sampleRate, useSlewRateLimiting);
		}

		/// <summary>
		/// Drawing parameters of a plot output: the test's plot background.
		/// </summary>
		public static Base.DrawingParameters MakeCurvePoParams(CydeTecMain mainTest, Color colorFamily)
		{
			Base.DrawingParameters dp = new Base.DrawingParameters();
			dp.LineColor = colorFamily;
			dp.BackColor = ((WelrilixUserPrefs)mainTest.TestSpecificPrefs).PlotBackgroundColor;
			return dp;
		}

		public static Base.DrawingParameters MakeCurveParams(Color colorFamily)
		{
			return MakeCurveParams(colorFamily, 1);
		}

		public static Base.DrawingParameters MakeCurveParams(Color colorFamily, int thickness)
		{
			Base.DrawingParameters dp = new Base.DrawingParameters();
			dp.LineColor = colorFamily;
			dp.Thickness = Math.Max(1, thickness);
			return dp;
		}

		/// <summary>
		/// Asks for the MVC and its offset of an MVC task; Cancel when the user gives up.
		/// </summary>
		public static DialogResult PromptUserForMVC(WelrilixAcquireMvcTaskSettings mvc)
		{
			DialogGetMVC d = new DialogGetMVC(mvc.Name,
				mvc.AcquiredMvcValue.HasValue ? mvc.AcquiredMvcValue.Value.ToString() : "",
				mvc.AcquiredMvcOffset.HasValue ? mvc.AcquiredMvcOffset.Value.ToString() : "",
				false, mvc.SensorForFeedback);
			float value = 0, offset = 0;
			while (d.ShowDialog(Base.Sysout.MF) == DialogResult.OK)
			{
				if (float.TryParse(d.MvcValueText, out value) && value != 0 &&
					(d.MvcOffsetText.Trim().Length == 0 || float.TryParse(d.MvcOffsetText, out offset)))
				{
					mvc.AcquiredMvcValue = value;
					mvc.AcquiredMvcOffset = offset;
					mvc.ManuallyEnteredMVC = true;
					return DialogResult.OK;
				}
			}
			return DialogResult.Cancel;
		}

		/// <summary>
		/// Shows the whole time range and resets each output's zoom.
		/// </summary>
		public static void AutoFitPlots(DF.PipelineOutputContainerBase[] pocs)
		{
			foreach (DF.PipelineOutputContainerBase poc in pocs)
			{
				if (poc == null) continue;
				poc.TimeAxis.SetZoomFactor(1.0, false, Utilities.SampleTime.Zero, false);
				poc.Invalidate();
			}
		}

		/// <summary>
		/// Gives every container the same time position and zoom, so they follow the flow together.
		/// </summary>
		public static void SynchTimeAxisPositionZoomAndCTI(DF.PipelineOutputContainerBase[] pocs)
		{
			AutoFitPlots(pocs);
		}

		#endregion

		/// <summary>
		/// Keeps the control holding the label at least min high and high enough for the label's
		/// wrapped text, plus what else it holds.
		/// </summary>
		private static void FitToText(Label label, Control holder, int others, int min)
		{
			EventHandler fit = delegate
			{
				Size text = TextRenderer.MeasureText(label.Text, label.Font, new Size(Math.Max(1, label.Width), int.MaxValue), TextFormatFlags.WordBreak);
				holder.Height = Math.Max(min, text.Height + others + 10);
			};
			label.TextChanged += fit;
			label.FontChanged += fit;
			label.SizeChanged += fit;
		}

		private void BuildControls()
		{
			SuspendLayout();
			labelOperatorPrompt = new Label();
			labelOperatorPrompt.Dock = DockStyle.Fill;
			labelOperatorPrompt.TextAlign = ContentAlignment.MiddleLeft;
			countdownLabelOperator = new CountdownLabel();
			countdownLabelOperator.Dock = DockStyle.Right;
			countdownLabelOperator.Width = 80;
			countdownLabelOperator.Visible = false;
			buttonStart = new Button();
			buttonStart.Text = "Start";
			buttonStart.Click += delegate { StartAcquiring(); };
			buttonStop = new Button();
			buttonStop.Text = "Stop";
			buttonStop.Enabled = false;
			buttonStop.Click += delegate { mMainTest.StopDF(); };
			buttonCustomAction = new Button();
			buttonCustomAction.AutoSize = true;
			buttonCustomAction.Visible = false;
			buttonDone = new Button();
			buttonDone.Text = "Done";
			buttonDone.Click += delegate { UserChoseTaskDone(); };
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Top;
			buttons.Height = 32;
			buttons.Controls.AddRange(new Control[] { buttonStart, buttonStop, buttonCustomAction, buttonDone });
			Panel operatorTop = new Panel();
			operatorTop.Dock = DockStyle.Top;
			operatorTop.Height = 100;
			operatorTop.Controls.Add(labelOperatorPrompt);
			operatorTop.Controls.Add(countdownLabelOperator);
			operatorTop.Controls.Add(buttons);
			FitToText(labelOperatorPrompt, operatorTop, buttons.Height, 100);
			panelOperatorPlotArea = new Panel();
			panelOperatorPlotArea.Dock = DockStyle.Fill;

			panelSubject = new Panel();
			panelSubject.Dock = DockStyle.Fill;
			panelSubject.BackColor = Color.Black;
			labelSubjectText = new Label();
			labelSubjectText.Dock = DockStyle.Top;
			labelSubjectText.Height = 90;
			labelSubjectText.ForeColor = Color.White;
			labelSubjectText.TextAlign = ContentAlignment.MiddleCenter;
			FitToText(labelSubjectText, labelSubjectText, 0, 90);
			countdownLabelSubject = new CountdownLabel();
			countdownLabelSubject.Dock = DockStyle.Bottom;
			countdownLabelSubject.Height = 60;
			countdownLabelSubject.ForeColor = Color.White;
			countdownLabelSubject.Visible = false;
			panelSubjectPlotArea = new Panel();
			panelSubjectPlotArea.Dock = DockStyle.Fill;
			panelSubject.Controls.Add(panelSubjectPlotArea);
			panelSubject.Controls.Add(labelSubjectText);
			panelSubject.Controls.Add(countdownLabelSubject);

			SplitContainer split = new SplitContainer();
			split.Dock = DockStyle.Fill;
			split.Panel1.Controls.Add(panelOperatorPlotArea);
			split.Panel1.Controls.Add(operatorTop);
			split.Panel2.Controls.Add(panelSubject);
			Controls.Add(split);

			mPromptTimer = new Timer();
			mPromptTimer.Interval = 100;
			mPromptTimer.Tick += new EventHandler(PromptTick);
			mNextStepTimer = new Timer();
			mNextStepTimer.Tick += new EventHandler(NextStep);
			ResumeLayout(false);
		}
	}
}
