/*
 * Runs a data-collection task in which the subject traces a trajectory read from a file.
 * ConfigureThePipe adds a temporary synthesized trajectory sensor. It sends the feedback sensor
 * through optional RMS and lowpass input filters and an MVC normalization output filter onto a
 * subject plot shared with the trajectory, and puts the acquisition sensor on a scrolling operator
 * plot. PreStartDF writes channel indices and MVC values into the run's properties,
 * FirstSampleAcquired starts the countdowns and zooms the subject plot, and PostStopDF runs the
 * signal-quality computation. That computation reads the paths stored in fields by
 * ConfigureThePipe, so it needs ConfigureThePipe to have run first.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Base;
using DF;
using UIHelpers;
using Utilities;

using EW4App;

#endregion


namespace CydeTec.WelrilixTaskRun
{
	public class WelrilixDataCollectTrajectoryTR : WelrilixTaskRunner
	{
		#region Data and properties

		/// <summary>
		/// Time axis of the operator plot, captured at the end of ConfigureThePipe.
		/// </summary>
		DF.TimeAxis mOperTimeAxis;
		/// <summary>
		/// Paths of the acquisition sensor, one per channel description; the signal-quality handler
		/// reads the first four entries by index.
		/// </summary>
		ChannelDataPathList      mWelrilixChannelDataPaths;
		/// <summary>
		/// Last feedback path built in ConfigureThePipe; it carries the RMS and normalization
		/// filters.
		/// </summary>
		ChannelDataPath          mWelrilixFeedbackCDP;
		ChannelDataPath          mWelrilixTrajectoryCDP;
		/// <summary>
		/// Temporary sensor added to the pipeline configuration in ConfigureThePipe and removed
		/// again in UserChoseTaskDone; its waveform descriptor also gives the quiescent lead-in for
		/// signal quality.
		/// </summary>
		SensorSynthesizedWaveform sensorTrajectory;
		/// <summary>
		/// Subject-facing plot container that holds one curve output for both the feedback and the
		/// trajectory paths.
		/// </summary>
		SubjectCurvePOC          subjectPOC;

		#endregion


		#region Constructor and destructor

		/// <summary>
		/// Leaves InitializeComponent uncalled and the button and countdown events unwired; only
		/// the two-argument constructor sets these up.
		/// </summary>
		public WelrilixDataCollectTrajectoryTR()
		{

		}


		// Here we do everything except configure the data path pipelines.
		// These are configured in ConfigureThePipe.
		public WelrilixDataCollectTrajectoryTR(CydeTecMain mainTest,
										WelrilixDataCollectTrajectoryTaskSettings settings)
		 :	base(mainTest, settings)
		{
			InitializeComponent(); // For WinForms Designer
			// The Signal Quality button is shown but stays disabled until PostStopDF enables it
			// after a run.
			buttonCustomAction.Text = "Signal Quality";
			buttonCustomAction.Visible = true;
			buttonCustomAction.Enabled = false;
			buttonCustomAction.Click += new EventHandler(buttonCustomAction_Click);

			// Prepare Operator instruction labels
			labelOperatorPrompt.Text = "Press Start.";
			ShowSubjectText("");

			countdownLabelOperator.Visible = true;
			countdownLabelSubject.Visible = true;
			countdownLabelOperator.PlayBeep = true;
			// Only the operator countdown has a completion handler, and that handler also
			// recolours the subject countdown.
			countdownLabelOperator.CountdownDone += new EventHandler(countdownLabelOperator_CountdownDone);
		} // ctor


		private void buttonCustomAction_Click(object sender, EventArgs e)
		{
			// The window starts half a second in and ends at the earlier of the current and last
			// available time; at 2000 Hz the start is 1000 samples.
			SampleTime sigQualStart = new SampleTime(DFController.Get().SampleRate * 0.5);
			SampleTime sigQualEnd = SampleTime.Min(DFController.Get().CurrentDFTime, DFController.Get().LastAvailableTime);

			WelrilixDataCollectTrajectoryTaskSettings welrilixSettings = (WelrilixDataCollectTrajectoryTaskSettings)mSettings;
			// The quiescent length found over RunTime is multiplied by the sample rate; a value of
			// 1.5 at 2000 Hz gives an offset of 3000 samples.
			SampleTime INFrontOffset = new SampleTime(
				sensorTrajectory.SWD.FindInitialQuiescentRegion((float)welrilixSettings.RunTime) * DFController.Get().SampleRate);

			// Decomposition channels
			ChannelBase[] ichansWelrilix = new ChannelBase[4];
			for (int i = 0; i < 4; i++)
			{
				// Reads the first four acquisition paths by index, so at least four must have been
				// added in ConfigureThePipe.
				ichansWelrilix[i] = DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixChannelDataPaths[i]);
			} // for traj channels

			DIDisplayForm frmDI = new DIDisplayForm(mMainTest);
			// The dialog is shown only when ComputeDIFor returns true, and the form is disposed
			// either way.
			if (frmDI.ComputeDIFor(sigQualStart, sigQualEnd, ichansWelrilix,
				DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixFeedbackCDP),
				DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixTrajectoryCDP),
				INFrontOffset))
			{
				frmDI.ShowDialog(Base.Sysout.MF);
			} // if ok
			frmDI.Dispose();
		} // buttonCustomAction_Click()


		// We configure the acquisition and output pipelines: the feedback sensor with its
		// filters, the synthesized trajectory and the acquired sensor for the operator plot.
		public override bool ConfigureThePipe()
		{
			// Base setup runs before any sensor or path is created here.
			base.ConfigureThePipe();

			TestConfigurationDescriptor tcd = mMainTest.TCD;
			PipelineConfigurationCollection pipes = mMainTest.TCD.PCC;

			WelrilixDataCollectTrajectoryTaskSettings welrilixSettings =	// cast
				 (WelrilixDataCollectTrajectoryTaskSettings)mSettings;
			WelrilixAcquireMvcTaskSettings mvcSettings = welrilixSettings.MVCTask;
			// Prompts when no MVC was acquired or the MVC is entered by hand; Cancel marks the
			// task incomplete and returns false before anything is added.
			if (!mvcSettings.AcquiredMvcValue.HasValue || mvcSettings.ManuallyEnteredMVC)
			{
				if (PromptUserForMVC(mvcSettings) == DialogResult.Cancel)
				{
					welrilixSettings.Completed = false;
					return false;
				} // if cancel
			} // if no mvc available

			// Create temporary sensor
			sensorTrajectory = new SensorSynthesizedWaveform();
			sensorTrajectory.UserAssignedName = "Feedback Trace";

			SyntheticWaveformDescriptor swd = SyntheticWaveformDescriptor.ReadFromFile(welrilixSettings.TrajectoryFile);
			// The initial delay is prepended and a one-second ending delay appended, both with
			// RunTime passed in.
			swd.AddInitialDelay(welrilixSettings.InitialDelaySec, welrilixSettings.RunTime);
			swd.AddEndingDelay(1, welrilixSettings.RunTime);
			sensorTrajectory.SWD = swd;

			string nameSSTraj = null;
			foreach (InputSubsystemBase iss in DFController.Get().DFHardwareInputBlock.SubsystemList)
			{
				// Every synthesized source subsystem stops streaming and follows the primary
				// input's timing; nameSSTraj keeps the name of the last one found, or stays null
				// if there are none.
				if (iss is SynthesizedDataSourceSS)
				{
					((SynthesizedDataSourceSS)iss).StreamData = false;
					((SynthesizedDataSourceSS)iss).MasterTimeSubsystem = DFController.Get().DFHardwareInputBlock.SSForName(mMainTest.TCD.PrimaryInputSSName);
					nameSSTraj = iss.Name;
				}
			} // foreach subsystem
			// Adding the sensor here puts it in pipes.Sensors, so the loop below matches it by
			// name and builds its path.
			mMainTest.TCD.PCC.AddSensor(sensorTrajectory, nameSSTraj, sensorTrajectory.NumChannels);
			sensorTrajectory.ColorFamily = Color.Red;

			// Make operator plot
			ScrollingPOC operPOC = new ScrollingPOC();
			subjectPOC = new SubjectCurvePOC();
			mWelrilixChannelDataPaths = new ChannelDataPathList();
			POPlotCurve poPlotCurPrototype = new POPlotCurve();
			PipelineOutputBase poPlot = null;

			DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectPOC);
			subjectPOC.Dock = DockStyle.Fill;

			// Shared across all channel descriptions of the feedback sensor: the first RMS filter
			// put on the input stack is reused, and later ones made by MakeRMSFilter are not
			// added.
			DFFilterBase unipolarFilter = null;
			// Clear the stacks while we are at it.
			DFController.Get().DFInputFilterStackBlock.ClearStack();
			DFController.Get().DFOutputFilterStackBlock.ClearStack();
			SensorBase selSensor = welrilixSettings.SensorForAcquire;
			// Process and add each path
			foreach (SensorBase sensor in pipes.Sensors)
			{
				foreach (CDPDescription cdpd in sensor.OwnedCDPDs)
				{
					DFOutputManager mgr = DFController.Get().DFOutputManagerBlock;
					if (sensor.SameUserAssignedNameAs(mvcSettings.SensorForFeedback))
					{
						ChannelDataPath cdpFeedback = cdpd.MakeCDP();
						FilterSimpleNormalize normInputFilter;

						// RMS filtering applies only with RMS MVC settings; otherwise the feedback
						// path gets only the normalization filter.
						if (mvcSettings is WelrilixAcquireMvcRmsTaskSettings)
						{
							// RMS use filters
							WelrilixAcquireMvcRmsTaskSettings rmsSettings = (WelrilixAcquireMvcRmsTaskSettings)mvcSettings;
							if (sensor is SensorEMG)
							{
								FilterSlidingRMS filter = MakeRMSFilter(rmsSettings.RMSWindowLength,
									rmsSettings.RMSWindowTimeUnit, tcd.SampleRate,
									rmsSettings.UseSlewRateLimiting);
								// re-use the filter if previously added
								if (unipolarFilter == null)
								{
									unipolarFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(filter);
								}
								cdpFeedback.InputFilterStackBlock.FilterInstances.Add(unipolarFilter);
							}
							else
							{
								FilterMultiChanRMS filterMultiChan = MakeMultiChanRMSFilter(rmsSettings.RMSWindowLength,
									rmsSettings.RMSWindowTimeUnit, tcd.SampleRate,
									rmsSettings.UseSlewRateLimiting);
								// re-use the filter if previously added
								if (unipolarFilter == null)
								{
									unipolarFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(filterMultiChan);
									unipolarFilter.InstanceName = "RMS";
								}
								cdpFeedback.InputFilterStackBlock.FilterInstances.Add(unipolarFilter);

								// Filter it with a 1 Hz lowpass
								FilterNTap1 ft = new FilterNTap1();
								// Unlike the shared RMS filter, a new lowpass instance is put on
								// the input stack for each feedback channel description.
								FilterNTap1 rmsFilter = (FilterNTap1)DFController.Get().DFInputFilterStackBlock.AddFilter(ft);
								rmsFilter.NumTaps = 1001;
								rmsFilter.InstanceName = "LP 1 Hz";
								rmsFilter.NTapFilterType = FilterNTap1.ENTapFilterType.LOW_PASS;
								rmsFilter.WindowType = FilterNTap1.EFilterWindowType.BOXCAR;
								rmsFilter.CutoffFreq = 1.0;
								rmsFilter.DumpFilterKernel = false;
								cdpFeedback.InputFilterStackBlock.FilterInstances.Add(rmsFilter);

							}
						} // if RMS

						normInputFilter = new FilterSimpleNormalize();
						FilterSimpleNormalize normFilter = (FilterSimpleNormalize)DFController.Get().DFOutputFilterStackBlock.AddFilter(normInputFilter);
						// Casting the nullable values needs an MVC and an offset to be set, either
						// by acquisition or through the prompt above.
						normFilter.MaxVal = (double)mvcSettings.AcquiredMvcValue;
						normFilter.Offset = (double)mvcSettings.AcquiredMvcOffset;
						cdpFeedback.OutputFilterStackBlock.FilterInstances.Add(normFilter);

						// Add to an plot if user selected
						if (poPlot == null)
						{
							poPlot = mgr.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poPlotCurPrototype, subjectPOC);
							DrawingParameters dpCurvePo = MakeCurvePoParams(mMainTest, sensor.ColorFamily);
							DrawingParameters dpForCurve = MakeCurveParams(sensor.ColorFamily, ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);
							poPlot.DrawingParameters = dpCurvePo;
							cdpFeedback.OutputManagerBlock.AddStrip(0, poPlot, poPlot.MainPort, dpForCurve);
						} // if plot not cloned yet
						mWelrilixFeedbackCDP = cdpFeedback;
						DFController.Get().AddCDP(cdpFeedback);
					} // if is feedback feedback sensor

					if (sensor.SameUserAssignedNameAs(sensorTrajectory))
					{
						ChannelDataPath cdpTraj = cdpd.MakeCDP();
						// Reuses the feedback curve output, so trajectory and feedback are drawn
						// by the same output; if the trajectory comes first it creates that
						// output.
						if (poPlot == null)
						{
							poPlot = mgr.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poPlotCurPrototype, subjectPOC);
						}
						DrawingParameters dpCurvePo = MakeCurvePoParams(mMainTest, sensor.ColorFamily);
						DrawingParameters dpForCurve = MakeCurveParams(sensor.ColorFamily, ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);
						poPlot.DrawingParameters = dpCurvePo;
						cdpTraj.OutputManagerBlock.AddStrip(0, poPlot, poPlot.MainPort, dpForCurve);
						mWelrilixTrajectoryCDP = cdpTraj;
						DFController.Get().AddCDP(cdpTraj);
					} // if is trajectory sensor

					// Each channel of the acquisition sensor gets its own strip on the operator
					// plot and is collected for signal quality.
					if (sensor.SameUserAssignedNameAs(selSensor))
					{
						// Now do operator plot setup
						ChannelDataPath cdp = cdpd.MakeCDP();
						if (sensor.SameUserAssignedNameAs(mvcSettings.SensorForFeedback))
						{
							// When acquisition and feedback are the same sensor, ".raw" marks this
							// unfiltered path apart from the filtered feedback path.
							cdp.Name = cdp.Name + ".raw";
						} // if acquire and feedback are same sensor
						POPlotCurveHWAcc curvePO = new POPlotCurveHWAcc();
						DrawingParameters dp = MakeCurvePoParams(mMainTest, sensor.ColorFamily);
						DrawingParameters dpForCurve = MakeCurveParams(sensor.ColorFamily);

						DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operPOC);
						operPOC.Dock = DockStyle.Fill;

						// Add to plot
						PipelineOutputBase poPlot1 = mgr.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, curvePO, operPOC);
						poPlot1.DrawingParameters = dp;

						cdp.OutputManagerBlock.AddStrip(0, poPlot1, poPlot1.MainPort, dpForCurve);
						mWelrilixChannelDataPaths.Add(cdp);
						DFController.Get().AddCDP(cdp);
					}
				} // foreach cdp
			} // foreach senosr

			// The newly built containers replace whatever the plot panels held before.
			panelOperatorPlotArea.Controls.Clear();
			panelOperatorPlotArea.Controls.Add(operPOC);
			mOperTimeAxis = operPOC.TimeAxis;

			subjectPOC.Dock = DockStyle.Fill;
			panelSubjectPlotArea.Controls.Clear();
			panelSubjectPlotArea.Controls.Add(subjectPOC);

			// Make sure o chans created before calling this.
			DFController.Get().PrepForRun();

			// Looked up by the name saved in the subsystem loop above.
			SynthesizedDataSourceSS issTraj =
				(SynthesizedDataSourceSS)DFController.Get().DFHardwareInputBlock.SSForName(nameSSTraj);

			// Widens the subject y axis by 10% of its range on each side; a 0 to 100 range becomes
			// -10 to 110. poPlot is set only if a feedback or trajectory path was found.
			double range = poPlot.BandYAxis.WholeSampleValueRange * 0.1;
			poPlot.BandYAxis.SetNewSampleValues(
				poPlot.BandYAxis.FirstSampleValue - range,
				poPlot.BandYAxis.LastSampleValue + range,
				false);
			issTraj.Vmax = 100f;

			AutoFitPlots(new PipelineOutputContainerBase[] { operPOC, subjectPOC });
			operPOC.TimeAxis.SetZoomFactor(1.0, false, SampleTime.Zero, false);
			return true;
		} // ConfigureThePipe()


		public override void PreStartDF()
		{
			base.PreStartDF();

			WelrilixDataCollectTrajectoryTaskSettings settings = (WelrilixDataCollectTrajectoryTaskSettings)mSettings;	// cast

			string indexStringWelrilix = "";
			string indexStringFeedback = "";
			bool feedbackDone = false;
			// Builds space-separated file-manager indices for the stored channels, such as "3 4 5
			// 6 ".
			foreach (ChannelBase c in DFController.Get().DFStorageManagerBlock.InternalChannelList)
			{
				StorageManagerCDS cds = (StorageManagerCDS)c.LocalChannelDataSource;
				int channelIndex = cds.FileManagerIndex;
				SensorBase s = c.OwnerCDPs[0].Sensor;
				// Only paths with no input filters count as decomposition channels, so the RMS and
				// lowpass feedback paths of the same sensor are left out of "WelrilixChans".
				if (s.SameUserAssignedNameAs(settings.SensorForAcquire)
						&& c.OwnerCDPs[0].InputFilterStackBlock.FilterInstances.Count == 0)
				{
					indexStringWelrilix = indexStringWelrilix + channelIndex.ToString() + " ";
				}

				// Only the first matching channel is recorded for feedback; feedbackDone blocks
				// the rest.
				if (s.SameUserAssignedNameAs(settings.MVCTask.SensorForFeedback) && !feedbackDone)
				{
					// There may be multiple feedback channels (i.e. with out without input filters),
					// but we only want to store one of its channels.
					indexStringFeedback = indexStringFeedback + channelIndex.ToString() + " ";
					feedbackDone = true;
				}
			} // foreach channel

			mMainTest.RepRun.Props.Add("WelrilixChans", indexStringWelrilix.ToString());
			mMainTest.RepRun.Props.Add("FeedbackChans", indexStringFeedback.ToString());
			mMainTest.RepRun.Props.Add("Type", "Trajectory");
			// Values are formatted with English culture so the stored numbers always use a decimal
			// point; Value needs both to be set.
			mMainTest.RepRun.Props.Add("MVC", settings.MVCTask.AcquiredMvcValue.Value.ToString(WelrilixTaskRunner.EnglishCultureInfo));
			mMainTest.RepRun.Props.Add("Offset", settings.MVCTask.AcquiredMvcOffset.Value.ToString(WelrilixTaskRunner.EnglishCultureInfo));
			mMainTest.RepRun.CommitModifications();

			// The repetition lasts RunTime, which is the same span passed to the delay calls on
			// the waveform.
			mMainTest.TCD.RepDuration = settings.RunTime;

			ShowOperatorText("Subject will trace trajectory.");
			ShowSubjectText("Get ready");
			buttonCustomAction.Enabled = false;
		} // PreStartDF()


		public override void FirstSampleAcquired()
		{
			base.FirstSampleAcquired();

			WelrilixDataCollectTrajectoryTaskSettings settings = (WelrilixDataCollectTrajectoryTaskSettings)mSettings;	// cast

			// Counts down one second less than the initial delay, floored at zero: a delay of 5
			// gives 4, and a delay of 0 gives 0.
			countdownLabelOperator.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));
			countdownLabelSubject.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));
			countdownLabelOperator.IndicatorColor = Color.Red;
			countdownLabelSubject.IndicatorColor = Color.Red;

			// Shows either the whole trajectory or only its first 30 seconds, which is 30 ×
			// SampleRate samples.
			if (settings.ShowWholeTrajectory)
			{
				subjectPOC.TimeAxis.SetZoomFactor(1.0, false, SampleTime.Zero, false);
			}
			else
			{
				subjectPOC.TimeAxis.ZoomToFit(SampleTime.Zero,
													new SampleTime(DFController.Get().SampleRate * 30),
						true);
			}
		} // FirstSampleAcquired()


		public override void PostStopDF()
		{
			base.PostStopDF();
			buttonCustomAction.Enabled = true;
			// Enables the button and runs the signal-quality computation at once with a null
			// sender, which the handler does not read.
			buttonCustomAction_Click(null, new EventArgs());
		} // PostStopDF()


		#endregion


		void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
		{
			// Fires when the operator countdown ends, switching the subject prompt and both
			// indicators to the go state.
			ShowSubjectText("Follow trajectory");
			countdownLabelOperator.IndicatorColor = Color.Lime;
			countdownLabelSubject.IndicatorColor = Color.Lime;
		} // countdownLabelOperator_CountdownDone()


		public override void UserChoseTaskDone()
		{
			base.UserChoseTaskDone();
			// sensorTrajectory is non-null only once ConfigureThePipe has got past the MVC prompt;
			// the sensor is removed before the configuration is saved.
			if (sensorTrajectory != null)
			{
				mMainTest.TCD.PCC.RemoveSensor(sensorTrajectory);
				mMainTest.DoSaveConfig();
			} // if sensor added manually
		} // UserChoseTaskDone()


		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components only on explicit disposal, then defers to the base.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Sets only the scaling mode and name; the panels it lays out come from the base runner.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelSubject.SuspendLayout();
			this.SuspendLayout();
			// 
			// WelrilixDataCollectTrajectoryTR
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "WelrilixDataCollectTrajectoryTR";
			this.panelSubject.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion
	} // class
} // ns
