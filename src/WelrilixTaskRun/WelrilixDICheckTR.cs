/*
 * Runs a timed contraction task in which the subject tracks a synthesized target trajectory, then
 * analyzes the recorded raw channels in a dialog once the run stops. ConfigureThePipe first makes
 * sure an MVC value exists. It then builds a three-segment trajectory sensor, routes the feedback
 * sensor through optional RMS and a normalization filter onto the subject plot beside the
 * trajectory, and sends the acquire sensor's raw channels to the operator plot. The CDPs it builds
 * are stored in fields that buttonCustomAction_Click reads later. PreStartDF sets the rep length,
 * FirstSampleAcquired starts the countdowns, the countdown handler switches the prompts,
 * PostStopDF runs the analysis, and UserChoseTaskDone removes the synthesized sensor again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataflowException = DataFlowStuff.DataflowException;

using EW4App;

using Utilities;

namespace CydeTec.WelrilixTaskRun
{
	public class WelrilixDICheckTR : WelrilixTaskRunner
	{
		/// <summary>
		/// Length of the relaxed lead-in in seconds: it is multiplied by SampleRate for sample
		/// counts, added to RunTime for the rep duration, and used as the countdown length.
		/// </summary>
		const int kInitialDelay = 5;

		/// <summary>
		/// Set in ConfigureThePipe to the time axis of the scrolling operator container.
		/// </summary>
		DF.TimeAxis						mOperTimeAxis;			// operator plot area
		/// <summary>
		/// Raw CDPs of the acquire sensor, in sensor and CDP description enumeration order; the
		/// analysis reads the first four.
		/// </summary>
		DF.ChannelDataPathList			mWelrilixChannelDataPaths;
		/// <summary>
		/// Set in ConfigureThePipe; if several feedback CDPs are made, it holds the last one. It is
		/// passed to the analysis as the feedback channel.
		/// </summary>
		DF.ChannelDataPath				mWelrilixFeedbackCDP;
		DF.ChannelDataPath				mWelrilixTrajectoryCDP;

		/// <summary>
		/// Added to the pipeline collection in ConfigureThePipe and removed in UserChoseTaskDone;
		/// stays null until configured, which UserChoseTaskDone checks.
		/// </summary>
		DF.SensorSynthesizedWaveform	sensorTrajectory;
		/// <summary>
		/// Holds the feedback and trajectory curves; FirstSampleAcquired zooms its time axis.
		/// </summary>
		DF.SubjectCurvePOC				subjectPOC;

		private System.ComponentModel.IContainer components;



		public WelrilixDICheckTR()
		{
		}

		public WelrilixDICheckTR(CydeTecMain	mainTest, WelrilixDICheckTaskSettings settings)
			:	base(mainTest, settings)
		{
			InitializeComponent();
			
			this.buttonCustomAction.Text	= "Signal Quality";	// aka "Analyze Channels"
			this.buttonCustomAction.Visible = true;
			// Stays disabled until PostStopDF enables it, so the analysis is not offered before a
			// run has been recorded.
			this.buttonCustomAction.Enabled = false;
			this.buttonCustomAction.Click += new EventHandler(this.buttonCustomAction_Click);

			this.labelOperatorPrompt.Text	= "Press Start.";
			this.ShowSubjectText("");
			this.countdownLabelOperator.Visible	= true;
			this.countdownLabelSubject.Visible	= true;
			this.countdownLabelOperator.PlayBeep = true;
			// When the lead-in countdown ends, the handler switches the prompts to holding the
			// target and turns the indicators green.
			this.countdownLabelOperator.CountdownDone	+= new EventHandler(this.countdownLabelOperator_CountdownDone);
		}

		void buttonCustomAction_Click(object sender, System.EventArgs e)
		{
			// Example at SampleRate 2000: the analysis starts at sample 1000, analyzeOffset is 5 *
			// 2000 = 10000 samples, and the end is the earlier of the current dataflow time and
			// the last available time.
			Utilities.SampleTime		firstAvailableDataSS	= new SampleTime(DF.DFController.Get().SampleRate * 0.5);		// allow for at least half a second of data
			Utilities.SampleTime		lastAvailableDataSS		= Utilities.SampleTime.Min(DF.DFController.Get().CurrentDFTime,DF.DFController.Get().LastAvailableTime);
			Utilities.SampleTime    	analyzeOffset   		= new SampleTime(kInitialDelay * DF.DFController.Get().SampleRate);	// compute over only the window that was used for the task, eliminating the initial step in the target waveform, and possible borked EMG
														
			DF.ChannelBase[]			chansToView;
			chansToView	= new DF.ChannelBase[4];
			// Takes the first four raw CDPs, so mWelrilixChannelDataPaths must hold at least four
			// entries; each is mapped to its output channel.
			for (int ii = 0;ii < 4;ii++)
				chansToView[ii] = DF.DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixChannelDataPaths[ii]);

			DIDisplayForm	displayForm;
			displayForm	= new DIDisplayForm(mMainTest);
			// The dialog is shown only when ComputeDIFor reports success, and the form is disposed
			// in both cases.
			if (displayForm.ComputeDIFor(firstAvailableDataSS,	
				lastAvailableDataSS, 
				chansToView,
				DF.DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixFeedbackCDP),
				DF.DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mWelrilixTrajectoryCDP),
				analyzeOffset))
			{
				displayForm.ShowDialog(Base.Sysout.MF);
			}
			displayForm.Dispose();

			
		}

		/// <summary>
		/// Returns false without building anything if the user cancels the MVC prompt; otherwise it
		/// builds the whole pipeline and returns true.
		/// </summary>
		public override bool ConfigureThePipe()
		{
			base.ConfigureThePipe();	// call base class first (applies prefs, hides debug plots, etc)

			DF.TestConfigurationDescriptor		tcd	= mMainTest.TCD;		// shorthand
			DF.PipelineConfigurationCollection	pcc	= mMainTest.TCD.PCC;	// shorthand

			WelrilixDICheckTaskSettings			settings	= (WelrilixDICheckTaskSettings)mSettings;
			WelrilixAcquireMvcTaskSettings		dacq		= settings.MVCTask;		// shorthand

			// Prompts when no MVC was acquired or when it was entered by hand; the normalization
			// below reads AcquiredMvcValue.Value and AcquiredMvcOffset.Value.
			if (!dacq.AcquiredMvcValue.HasValue || dacq.ManuallyEnteredMVC)
			{
				if (WelrilixTaskRunner.PromptUserForMVC(dacq) == DialogResult.Cancel)
				{
					settings.Completed = false;
					return false;
				}
			}

			// setup trajectory
			this.sensorTrajectory	= new DF.SensorSynthesizedWaveform();
			this.sensorTrajectory.UserAssignedName	= "Feedback Trace";

			// Segment times are fractions of the whole rep (delay + RunTime) and values are
			// fractions of full scale; the segments must cover 0 to 1 in order.
			DF.SyntheticWaveformDescriptor	swd		= new DF.SyntheticWaveformDescriptor();
			DF.WaveformSegment				ws0		= new DF.WaveformSegment();
			ws0.WaveformType					= DF.ESynthesizedWaveformType.Linear;
			ws0.V1								= 0.0f;
			ws0.V2								= 0.0f;
			ws0.T1								= 0.0;
			// Example with delay 5, RunTime 20 and TargetContraction 30: ws0 holds 0 from 0 to
			// 0.2, ws1 goes from 0 to 0.3 between 0.2 and 0.4, and ws2 holds 0.3 from 0.4 to 1.0.
			ws0.T2								= (double)kInitialDelay / (kInitialDelay + settings.RunTime);
			swd.Segments.Add(ws0);

			// step up to the contraction level
			DF.WaveformSegment				ws1		= new DF.WaveformSegment();
			ws1.V1								= 0.0f;
			ws1.V2								= settings.TargetContraction / 100.0f;
			ws1.T1								= (double)kInitialDelay / (kInitialDelay + settings.RunTime);
			// The rise takes a quarter of RunTime after the delay.
			ws1.T2								= (double)((kInitialDelay + settings.RunTime / 4.0f) / (kInitialDelay + settings.RunTime));
			swd.Segments.Add(ws1);

			// then stay there
			DF.WaveformSegment				ws2		= new DF.WaveformSegment();

			ws2.V1								= settings.TargetContraction / 100.0f;
			ws2.V2								= settings.TargetContraction / 100.0f;
			ws2.T1								= (double)((kInitialDelay + settings.RunTime / 4.0f) / (kInitialDelay + settings.RunTime));
			ws2.T2								= 1.000f;
			swd.Segments.Add(ws2);

			this.sensorTrajectory.SWD	= swd;

			// stream the trajectory from the master (since there isn't a hwsensor that corresponds to it)
			string					masterSSName	= null;
			// Every synthesized subsystem stops streaming on its own and takes the primary input
			// subsystem as its time master; masterSSName ends up holding the last one's name,
			// which is used both to attach the trajectory and to look up synthSS after PrepForRun.
			foreach (DF.InputSubsystemBase ss in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
			{
				if (ss is DF.SynthesizedDataSourceSS)
				{
					(ss as DF.SynthesizedDataSourceSS).StreamData				= false;
					(ss as DF.SynthesizedDataSourceSS).MasterTimeSubsystem		= DF.DFController.Get().DFHardwareInputBlock.SSForName(this.mMainTest.TCD.PrimaryInputSSName);
					masterSSName			= ss.Name;
				}
			}

			this.mMainTest.TCD.PCC.AddSensor(this.sensorTrajectory,masterSSName,this.sensorTrajectory.NumChannels);
			this.sensorTrajectory.ColorFamily = Color.Red;


			// POCs
			DF.ScrollingPOC							operPOC					= new DF.ScrollingPOC();
			this.subjectPOC											= new DF.SubjectCurvePOC();
			// A new list on each configuration, so raw CDPs from an earlier configuration are not
			// analyzed.
			mWelrilixChannelDataPaths									= new DF.ChannelDataPathList();

			DF.POPlotCurve							poPlotCurve;
			poPlotCurve		= new DF.POPlotCurve();
			DF.PipelineOutputBase					poOperator	= null;

			DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(this.subjectPOC);
			this.subjectPOC.Dock						= DockStyle.Fill;

			// Created on the first RMS feedback CDP and shared by every later one.
			DF.DFFilterBase							filterRMS	= null;
			// Both stacks are cleared so filters from an earlier configuration do not remain.
			DF.DFController.Get().DFInputFilterStackBlock.ClearStack();
			DF.DFController.Get().DFOutputFilterStackBlock.ClearStack();

			DF.SensorBase	streamSensor	= settings.SensorForAcquire;
			// Each CDP description is checked separately for feedback, trajectory and raw use, so
			// one sensor can produce several CDPs.
			foreach (DF.SensorBase s in pcc.Sensors)
			{
				foreach (DF.CDPDescription cdpd in s.OwnedCDPDs)
				{			
					DF.DFOutputManager				oman			= DF.DFController.Get().DFOutputManagerBlock;

					if (s.SameUserAssignedNameAs(dacq.SensorForFeedback))		// plot feedback trace
					{			
						DF.ChannelDataPath			feedbackCDP;
						feedbackCDP		= cdpd.MakeCDP();

						// RMS is added only for RMS-type MVC settings; otherwise the feedback goes
						// straight to normalization.
						if (dacq is WelrilixAcquireMvcRmsTaskSettings)
						{
							WelrilixAcquireMvcRmsTaskSettings	rmsSettings	 = (WelrilixAcquireMvcRmsTaskSettings)dacq;		// shorthand

							if (s is DF.SensorEMG)	// single channel RMS
							{
								EW4App.FilterSlidingRMS	rmsFilter		= WelrilixTaskRunner.MakeRMSFilter(rmsSettings.RMSWindowLength,rmsSettings.RMSWindowTimeUnit,tcd.SampleRate,rmsSettings.UseSlewRateLimiting);
							
								if (filterRMS == null)
									filterRMS						= DF.DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);

								feedbackCDP.InputFilterStackBlock.FilterInstances.Add(filterRMS);
							}
							else	// multi channel RMS
							{
								EW4App.FilterMultiChanRMS	multiFilter		= WelrilixTaskRunner.MakeMultiChanRMSFilter(rmsSettings.RMSWindowLength,rmsSettings.RMSWindowTimeUnit,tcd.SampleRate,rmsSettings.UseSlewRateLimiting);
							
								if (filterRMS == null)
								{
									filterRMS						= DF.DFController.Get().DFInputFilterStackBlock.AddFilter(multiFilter);
									filterRMS.InstanceName			= "RMS";
								}

								feedbackCDP.InputFilterStackBlock.FilterInstances.Add(filterRMS);

								// and add a low-passer

								DF.FilterNTap1				multiFilterPass	= new DF.FilterNTap1();
								// A new 1001-tap low-pass instance is created for each
								// multi-channel feedback CDP and appended after the shared RMS in
								// that CDP's input stack.
								DF.FilterNTap1				f	= (DF.FilterNTap1)DF.DFController.Get().DFInputFilterStackBlock.AddFilter(multiFilterPass);

								f.NumTaps						= 1001;
								f.InstanceName					= "LP 1 Hz";
								f.NTapFilterType				= DF.FilterNTap1.ENTapFilterType.kLowPass;
								f.WindowType					= DF.FilterNTap1.EFilterWindowType.kHanningWindow;
								f.CutoffFreq					= 1.0;		// Hz
								f.DumpFilterKernel				= false;

								feedbackCDP.InputFilterStackBlock.FilterInstances.Add(f);
							}
						}

						EW4App.FilterSimpleNormalize				plotNormalize	= new FilterSimpleNormalize();
						EW4App.FilterSimpleNormalize				f2			 = (FilterSimpleNormalize)DF.DFController.Get().DFOutputFilterStackBlock.AddFilter(plotNormalize);

						// The bounds come from the MVC acquisition, while the trajectory values
						// are fractions (target / 100), so both curves share the subject plot's
						// axis.
						f2.MaxVal								= dacq.AcquiredMvcValue.Value;
						f2.Offset								= dacq.AcquiredMvcOffset.Value;

						feedbackCDP.OutputFilterStackBlock.FilterInstances.Add(f2);

						// One plot-curve output is shared by the feedback and trajectory strips;
						// whichever CDP comes first creates it, and both curves are drawn in it on
						// subjectPOC.
						if (poOperator == null)
						{
							// make a colored curve for each PO on whatever channels are desired
							poOperator							= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,poPlotCurve,this.subjectPOC);
							Base.DrawingParameters				dpOper				= WelrilixTaskRunner.MakeCurvePoParams(this.mMainTest,s.ColorFamily);
							Base.DrawingParameters				dpCurv				= WelrilixTaskRunner.MakeCurveParams(s.ColorFamily,((WelrilixUserPrefs)this.mMainTest.TestSpecificPrefs).SubjectPlotThickness);
		
							poOperator.DrawingParameters		= dpOper;
							feedbackCDP.OutputManagerBlock.AddStrip(0,poOperator,poOperator.MainPort,dpCurv);
						}
						
						this.mWelrilixFeedbackCDP				= feedbackCDP;
						DF.DFController.Get().AddCDP(feedbackCDP);
					}

					if (s.SameUserAssignedNameAs(this.sensorTrajectory))		// plot trajectory
					{
						DF.ChannelDataPath			trajectoryCDP	= cdpd.MakeCDP();
						if (poOperator == null)
						{
							// make a colored curve for each PO on whatever channels are desired
							poOperator							= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,poPlotCurve,this.subjectPOC);
						}

						Base.DrawingParameters				dpOper				= WelrilixTaskRunner.MakeCurvePoParams(this.mMainTest,s.ColorFamily);
						Base.DrawingParameters				dpCurv				= WelrilixTaskRunner.MakeCurveParams(s.ColorFamily,((WelrilixUserPrefs)this.mMainTest.TestSpecificPrefs).SubjectPlotThickness);
		
						poOperator.DrawingParameters		= dpOper;	
						trajectoryCDP.OutputManagerBlock.AddStrip(0,poOperator,poOperator.MainPort,dpCurv);
						mWelrilixTrajectoryCDP				= trajectoryCDP;

						DF.DFController.Get().AddCDP(trajectoryCDP);
					}


					
					if (s.SameUserAssignedNameAs(streamSensor))	// and do the raw one
					{
						DF.ChannelDataPath				rawCDP			= cdpd.MakeCDP();

						// When the acquire and feedback sensors are the same, the suffix keeps
						// this CDP's name distinct from the feedback CDP built from the same
						// description.
						if (s.SameUserAssignedNameAs(dacq.SensorForFeedback))
							rawCDP.Name							= rawCDP.Name + ".raw";

						DF.POPlotCurveHWAcc				unrectified		= new DF.POPlotCurveHWAcc();

						Base.DrawingParameters			dp1				= WelrilixTaskRunner.MakeCurvePoParams(this.mMainTest,s.ColorFamily);
						Base.DrawingParameters			dp2				= WelrilixTaskRunner.MakeCurveParams(s.ColorFamily);
		
						DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operPOC);
						operPOC.Dock									= DockStyle.Fill;
		
						DF.PipelineOutputBase po						= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,unrectified,operPOC);
						po.DrawingParameters							= dp1;
						rawCDP.OutputManagerBlock.AddStrip(0,po,po.MainPort,dp2);
		
						// The order of adding decides which four channels the analysis uses.
						mWelrilixChannelDataPaths.Add(rawCDP);
						DF.DFController.Get().AddCDP(rawCDP);
					}
				}
			}

			this.panelOperatorPlotArea.Controls.Clear();
			this.panelOperatorPlotArea.Controls.Add(operPOC);
			this.mOperTimeAxis								= operPOC.TimeAxis;	// remember where the "program controls" the time axis


			this.subjectPOC.Dock						= DockStyle.Fill;
			this.panelSubjectPlotArea.Controls.Clear();
			this.panelSubjectPlotArea.Controls.Add(this.subjectPOC);

			DF.DFController.Get().PrepForRun();

			// use synthetic data source for trajectory
			DF.SynthesizedDataSourceSS	synthSS	= (DF.SynthesizedDataSourceSS)DF.DFController.Get().DFHardwareInputBlock.SSForName(masterSSName);

			// better margins
			double	adjust					= poOperator.BandYAxis.WholeSampleValueRange * 0.10;
			// Widens the axis by 10% of its range on each side, so a range of 0 to 1 becomes -0.1
			// to 1.1.
			poOperator.BandYAxis.SetNewSampleValues(poOperator.BandYAxis.FirstSampleValue - adjust,poOperator.BandYAxis.LastSampleValue + adjust,false);
			synthSS.Vmax							= 100.0f;

			WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[]{operPOC,this.subjectPOC});
			operPOC.TimeAxis.SetZoomFactor(1.0,false,Utilities.SampleTime.Zero,false);
			return true;
		}

		public override void PreStartDF()
		{
			base.PreStartDF();

			mMainTest.RepRun.Props.Add("Type","DICheck");
			mMainTest.RepRun.CommitModifications();

			WelrilixDICheckTaskSettings		settings	= (WelrilixDICheckTaskSettings)mSettings;

			// Equals the denominator of the trajectory segment times, so the fractions map onto
			// the real rep length.
			mMainTest.TCD.RepDuration					= settings.RunTime + kInitialDelay;

			this.ShowOperatorText("Subject preparing...");
			this.ShowSubjectText("Get ready");

			this.buttonCustomAction.Enabled				= false;

		}

		public override void FirstSampleAcquired()
		{
			base.FirstSampleAcquired();

			WelrilixDICheckTaskSettings		settings	= (WelrilixDICheckTaskSettings)mSettings;

			// Both countdowns run for the lead-in length, matching the flat first trajectory
			// segment.
			this.countdownLabelOperator.StartTimer((int)kInitialDelay);
			this.countdownLabelSubject.StartTimer((int)kInitialDelay);
			this.countdownLabelOperator.IndicatorColor	= Color.Red;		// start off as red; count down to zero, then switch to green
			this.countdownLabelSubject.IndicatorColor	= Color.Red;		// start off as red; count down to zero, then switch to green

			// zoom in
			Utilities.SampleTime	start		= Utilities.SampleTime.Zero;
			// Shows the first 30 seconds (delay * 6); at 1000 samples per second the window is 0
			// to 30000.
			Utilities.SampleTime	end			= new Utilities.SampleTime(DF.DFController.Get().SampleRate * (kInitialDelay * 6));
			this.subjectPOC.TimeAxis.ZoomToFit(start,end,true);

		}
			
		public override void PostStopDF()
		{
			base.PostStopDF();
			this.buttonCustomAction.Enabled							= true;	// enable after the main action has been stopped

			this.ShowSubjectText("Relax");
			// Runs the analysis right after each stop, without a button press; the button stays
			// enabled for reruns.
			this.buttonCustomAction_Click(null,new EventArgs());
		}

		private void countdownLabelOperator_CountdownDone(Object sender, System.EventArgs e)
		{
			this.ShowOperatorText("Subject initially relaxed.");
			this.ShowSubjectText("Maintain the target");
			this.countdownLabelOperator.IndicatorColor	= Color.Lime;
			this.countdownLabelSubject.IndicatorColor	= Color.Lime;
		}

		public override void UserChoseTaskDone()
		{
			base.UserChoseTaskDone();
			if (this.sensorTrajectory != null)
			{
				// Removes the synthesized sensor before saving, so the saved configuration does
				// not contain it.
				this.mMainTest.TCD.PCC.RemoveSensor(this.sensorTrajectory);
				this.mMainTest.DoSaveConfig();
			}

		}



		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panelSubject.SuspendLayout();
			this.SuspendLayout();
			// 
			// WelrilixDICheckTaskRunner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "WelrilixDICheckTR";
			this.panelSubject.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
