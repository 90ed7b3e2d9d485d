/*
 * Runs one complex-trajectory collection task. ConfigureThePipe checks MVC calibration and builds
 * a synthesized "Feedback Trace" sensor from a trajectory file. It then wires each sensor channel
 * through RMS, low-pass, normalize or absolute-value filters into a shared subject curve and into
 * one or more operator scrolling plot columns. PreStartDF records the rep type and duration and
 * disables the custom action button. FirstSampleAcquired starts both countdowns and sets the
 * subject zoom, and the operator countdown's done event switches the subject prompt to "Follow
 * trajectory". UserChoseTaskDone removes the synthesized sensor from the configuration and saves
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DF;
using Utilities;
using Base;
using CydeTec;

namespace CydeTec.WelrilixTaskRun {
    /// <summary>
    /// Task runner whose sensorTrajectory and subjectPOC fields are set in ConfigureThePipe and
    /// then read by the later run-phase overrides, so ConfigureThePipe has to run first.
    /// </summary>
    public class WelrilixDataCollectComplexTR : WelrilixTaskRunner {
        #region Fields - operator and subject display
        /// <summary>
        /// Synthesized waveform sensor created in ConfigureThePipe and added to the pipeline
        /// configuration; it stays null until then, and UserChoseTaskDone removes it only when it
        /// is non-null.
        /// </summary>
        DF.SensorSynthesizedWaveform sensorTrajectory = null;
        /// <summary>
        /// Subject display container created in ConfigureThePipe; FirstSampleAcquired zooms its
        /// time axis without a null check.
        /// </summary>
        DF.SubjectCurvePOC subjectPOC = null;
        #endregion

        #region Constructors and destructors
        /// <summary>
        /// Does not call InitializeComponent or subscribe the countdown handler; only the
        /// two-argument constructor prepares the control for a run.
        /// </summary>
        public WelrilixDataCollectComplexTR() {
        }

        /// <summary>
        /// Shows both countdown labels but subscribes only to the operator countdown, so the
        /// operator timer alone decides when the subject is told to follow the trajectory.
        /// </summary>
        public WelrilixDataCollectComplexTR(CydeTecMain mainTest, WelrilixDataCollectComplexTaskSettings settings) :
            base(mainTest, settings) {
            InitializeComponent();
            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");
            countdownLabelOperator.Visible = true;
            countdownLabelSubject.Visible = true;
            countdownLabelOperator.CountdownDone += new EventHandler(countdownLabelOperator_CountdownDone);
        }
        #endregion

        /// <summary>
        /// Returns false, with the settings marked not completed, if the user cancels an MVC
        /// prompt; otherwise builds the whole pipeline and returns true.
        /// </summary>
        public override bool ConfigureThePipe() {
            base.ConfigureThePipe();
            TestConfigurationDescriptor tcd = mMainTest.TCD;
            PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
            WelrilixDataCollectComplexTaskSettings dccs = (WelrilixDataCollectComplexTaskSettings)mSettings;
            // Verify the necessory MVC calibration...
            foreach (SubjectSensorSettings ss in dccs.SensorSettingsForSubject) {
                if (ss.UseNormalization) {
                    // A prompt is needed when normalization is on and the MVC either was never
                    // acquired or was entered by hand; normalization later reads
                    // AcquiredMvcValue.Value and AcquiredMvcOffset.Value.
                    if (!ss.MVCSettings.AcquiredMvcValue.HasValue || ss.MVCSettings.ManuallyEnteredMVC) {
                        if (WelrilixTaskRunner.PromptUserForMVC(ss.MVCSettings) == DialogResult.Cancel) {
                            dccs.Completed = false;
                            return false;
                        }
                    }
                }
            }
            this.sensorTrajectory = new SensorSynthesizedWaveform();
            this.sensorTrajectory.UserAssignedName = "Feedback Trace";
            SyntheticWaveformDescriptor swd = SyntheticWaveformDescriptor.ReadFromFile(dccs.TrajectoryFile);
            // The initial delay is put in front of the waveform read from the trajectory file, so
            // the countdown started in FirstSampleAcquired lines up with the start of the trace.
            swd.AddInitialDelay(dccs.InitialDelaySec, dccs.RunTime);
            this.sensorTrajectory.SWD = swd;
            // Find the synthesized data source ss (doesn't support more than one)
            string primarySSName = null;
            // Every synthesized source found stops streaming and is timed by the primary input
            // subsystem; with more than one, primarySSName ends up holding the last one's name.
            foreach (InputSubsystemBase ss in DFController.Get().DFHardwareInputBlock.SubsystemList) {
                if (ss is SynthesizedDataSourceSS) {
                    ((SynthesizedDataSourceSS)ss).StreamData = false;
                    ((SynthesizedDataSourceSS)ss).MasterTimeSubsystem = DFController.Get().DFHardwareInputBlock.SSForName(mMainTest.TCD.PrimaryInputSSName);
                    primarySSName = ss.Name;
                }
            }
            // Registering the sensor makes it appear in pcc.Sensors below, where it is recognized
            // by its user-assigned name and given its own subject path.
            mMainTest.TCD.PCC.AddSensor(this.sensorTrajectory, primarySSName, this.sensorTrajectory.NumChannels);
            this.sensorTrajectory.ColorFamily = System.Drawing.Color.Red;
            // Counted with the same FindMatchIn test used when operator paths are built, so the
            // column index NumCurveIndex / idealCurvesPerColumn stays below the column count as
            // long as each matched sensor owns as many CDP descriptions as its NumChannels.
            int NumCurvesForOperator = 0; //channels of feedback; used to determine number displayed per POC column (operator only)
            int NumCurveIndex = 0; //increment every time a CDP is added to a POC (operator only)
            foreach (SensorBase sb in pcc.Sensors) {
                if (FindMatchIn(sb, dccs.SensorsForOperator)) {
                    NumCurvesForOperator += sb.NumChannels;
                }
            }
            // Example: 5 operator channels over 2 columns gives ceil(2.5) = 3, so curves 0 to 2 go
            // to column 0 and curves 3 and 4 go to column 1.
            int idealCurvesPerColumn = (int)Math.Ceiling((double)NumCurvesForOperator / (double)dccs.OperatorPlotColumns);
            ScrollingPOC[] operatorFeedbackSPOC = new ScrollingPOC[dccs.OperatorPlotColumns];
            for(int column=0; column<operatorFeedbackSPOC.Length; column++) {
                operatorFeedbackSPOC[column] = new ScrollingPOC();
                // MultiColumn is set only when more than one column is requested.
                if (dccs.OperatorPlotColumns > 1) {
                    operatorFeedbackSPOC[column].MultiColumn = true;
                }
            }
            this.subjectPOC = new SubjectCurvePOC();
            POPlotCurve pocpoi = new POPlotCurve();
            // One subject curve output is shared by all subject paths; the first path that needs
            // it creates it, and later paths reuse it.
            PipelineOutputBase feedbackPOCPOIClone = null;
            // send to subject only for now...
            DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectPOC);
            subjectPOC.Dock = DockStyle.Fill;
            DFFilterBase clonedRMSFilter = null;
            // Declared outside the sensor loop, so one absolute-value filter instance is shared by
            // every sensor that falls into the torque branch, unlike the per-sensor RMS filter.
            DFFilterBase clonedABVFilter = null;
            // Both stacks are emptied before any filter is added, so filters from an earlier
            // configuration do not stay in the stacks.
            DFController.Get().DFInputFilterStackBlock.ClearStack();
            DFController.Get().DFOutputFilterStackBlock.ClearStack();
            foreach (SensorBase sb in pcc.Sensors) {
                clonedRMSFilter = null; // the channels of one sensor share its own RMS filter
                foreach (CDPDescription cdpd in sb.OwnedCDPDs) {
                    DFOutputManager dfom = DFController.Get().DFOutputManagerBlock;
                    // A null result means this sensor gets no subject feedback path; it can still
                    // get an operator path below.
                    SubjectSensorSettings ss = dccs.SensorSettingsForSubject.FindSettingsForSensor(sb);
                    if (ss != null) {
                        ChannelDataPath subjectFeedbackCDP = cdpd.MakeCDP(); // from IChan
                        // The suffix separates the subject path's name from the operator path
                        // built from the same description.
                        subjectFeedbackCDP.Name += ".feedback";
                        if (ss.UseNormalization) {
                            // RMS filtering is added only when the MVC settings are the RMS kind;
                            // otherwise the path gets only the normalize filter.
                            if (ss.MVCSettings is WelrilixAcquireMvcRmsTaskSettings) {
                                WelrilixAcquireMvcRmsTaskSettings mvcSettings = (WelrilixAcquireMvcRmsTaskSettings)ss.MVCSettings;
                                if (sb is SensorEMG) {
                                    // A new RMS filter is built for every channel, but only the
                                    // first one's stack instance, returned by AddFilter, is used
                                    // for all of this sensor's channel paths.
                                    EW4App.FilterSlidingRMS rmsFilter = MakeRMSFilter(
                                        mvcSettings.RMSWindowLength, mvcSettings.RMSWindowTimeUnit, tcd.SampleRate,
                                        mvcSettings.UseSlewRateLimiting);
                                    // Only the sensor's first RMS filter built is added to the
                                    // input filter stack; its later channel paths reuse that same
                                    // instance.
                                    if (clonedRMSFilter == null) {
                                        clonedRMSFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);
                                    }
                                    subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedRMSFilter);
                                }
                                else { // multichannel source - apply RMS filter in the single channel MVC acq part
                                    // Built like the EMG case but multichannel; the RMS instance
                                    // in the stack is named "RMS".
                                    EW4App.FilterMultiChanRMS rmsFilter = MakeMultiChanRMSFilter(
                                        mvcSettings.RMSWindowLength, mvcSettings.RMSWindowTimeUnit, tcd.SampleRate,
                                        mvcSettings.UseSlewRateLimiting);
                                    if (clonedRMSFilter == null) {
                                        clonedRMSFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);
                                        clonedRMSFilter.InstanceName = "RMS";
                                    }
                                    subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedRMSFilter);
                                    // Add Low-pass to make mean low-pass
                                    DF.FilterNTap1 lpFilter = new DF.FilterNTap1();
                                    // Unlike the RMS filter, a new low-pass instance is added to
                                    // the input stack for every channel path.
                                    FilterNTap1 clonedLPFilter = (FilterNTap1)DFController.Get().DFInputFilterStackBlock.AddFilter(lpFilter);
                                    // 1001-tap Hamming-windowed low-pass with a 1 Hz cutoff
                                    // smooths the RMS output toward a mean.
                                    clonedLPFilter.NumTaps = 1001;
                                    clonedLPFilter.InstanceName = "LP 1 Hz";
                                    clonedLPFilter.NTapFilterType = FilterNTap1.ENTapFilterType.LowPass;
                                    clonedLPFilter.WindowType = FilterNTap1.EFilterWindowType.Hamming;
                                    clonedLPFilter.CutoffFreq = 1;    // BW=1 inside
                                    clonedLPFilter.DumpFilterKernel = false;
                                    subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedLPFilter);
                                }
                            }
                            EW4App.FilterSimpleNormalize normFilter = new EW4App.FilterSimpleNormalize();
                            EW4App.FilterSimpleNormalize clonedNormFilter = (EW4App.FilterSimpleNormalize)DFController.Get().DFOutputFilterStackBlock.AddFilter(normFilter);
                            // Scales the output by the acquired MVC value and offset; these reads
                            // rely on the calibration check at the top of this method.
                            clonedNormFilter.MaxVal = ss.MVCSettings.AcquiredMvcValue.Value;
                            clonedNormFilter.Offset = ss.MVCSettings.AcquiredMvcOffset.Value;
                            subjectFeedbackCDP.OutputFilterStackBlock.FilterInstances.Add(clonedNormFilter);
                        }
                        else if (sb is SensorEMG) {
                            EW4App.FilterSlidingRMS rmsFilter = MakeRMSFilter(
                                ss.RMSWindowLength, ss.RMSWindowTimeUnit, tcd.SampleRate, false);
                            if (clonedRMSFilter == null) {
                                clonedRMSFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);
                            }
                            subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedRMSFilter);
                        }
                        else if (sb is SensorWelrilix) {
                            EW4App.FilterMultiChanRMS rmsFilter = MakeMultiChanRMSFilter(
                                ss.RMSWindowLength, ss.RMSWindowTimeUnit, tcd.SampleRate, false);
                            if (clonedRMSFilter == null) {
                                clonedRMSFilter = DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);
                                clonedRMSFilter.InstanceName = "RMS";
                            }
                            subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedRMSFilter);
                            // LP 1 Hz
                            // Add Low-pass to make mean low-pass
                            DF.FilterNTap1 lpFilter = new DF.FilterNTap1();
                            FilterNTap1 clonedLPFilter = (FilterNTap1)DFController.Get().DFInputFilterStackBlock.AddFilter(lpFilter);
                            clonedLPFilter.NumTaps = 1001;
                            clonedLPFilter.InstanceName = "LP 1 Hz";
                            clonedLPFilter.NTapFilterType = FilterNTap1.ENTapFilterType.LowPass;
                            clonedLPFilter.WindowType = FilterNTap1.EFilterWindowType.Hamming;
                            clonedLPFilter.CutoffFreq = 1; // BW=1 inside
                            clonedLPFilter.DumpFilterKernel = false;
                            subjectFeedbackCDP.InputFilterStackBlock.FilterInstances.Add(clonedLPFilter);
                        }
                        else { // raw torque?
                            EW4App.FilterAbsoluteValue filter = new EW4App.FilterAbsoluteValue();
                            if (clonedABVFilter == null) {
                                clonedABVFilter = DFController.Get().DFOutputFilterStackBlock.AddFilter(filter);
                            }
                            subjectFeedbackCDP.OutputFilterStackBlock.FilterInstances.Add(clonedABVFilter);
                        }
                        // The drawing parameters of the shared output are reassigned on every
                        // subject path, so the color family of the last sensor processed is the
                        // one that remains.
                        if (feedbackPOCPOIClone == null) {
                            feedbackPOCPOIClone = dfom.CloneAndAddPipelineOutput(
                                cdpd.IChan.DisplayName, pocpoi, subjectPOC);
                        }
                        Base.DrawingParameters cpoparams = MakeCurvePoParams(mMainTest, sb.ColorFamily);
                        Base.DrawingParameters dparams = MakeCurveParams(sb.ColorFamily,
                            ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);
                        feedbackPOCPOIClone.DrawingParameters = cpoparams;
                        if (sb is SensorWelrilix) {
                            // Only the first channel of a SensorWelrilix is drawn, but a CDP is
                            // still added for each of its channels, so all of them are filtered.
                            if (sb.OwnedCDPDs.IndexOf(cdpd) == 0) { // plot first only
                                subjectFeedbackCDP.OutputManagerBlock.AddStrip(0, feedbackPOCPOIClone, feedbackPOCPOIClone.MainPort, dparams);
                            }
                        }
                        else {
                            subjectFeedbackCDP.OutputManagerBlock.AddStrip(0, feedbackPOCPOIClone, feedbackPOCPOIClone.MainPort, dparams);
                        }
                        DFController.Get().AddCDP(subjectFeedbackCDP);
                    }
                    // The synthesized trajectory's path goes unfiltered into the same subject
                    // curve output as the feedback, so the subject sees both on one plot.
                    if (sb.SameUserAssignedNameAs(this.sensorTrajectory)) { // check if cdp is the synthesized waveform
                        ChannelDataPath feedbackTraceCDP = cdpd.MakeCDP(); // from IChan
                        if (feedbackPOCPOIClone == null) {
                            feedbackPOCPOIClone = dfom.CloneAndAddPipelineOutput(
                                cdpd.IChan.DisplayName, pocpoi, subjectPOC);
                        }
                        Base.DrawingParameters cpoparams = MakeCurvePoParams(mMainTest, sb.ColorFamily);
                        Base.DrawingParameters dparams = MakeCurveParams(sb.ColorFamily,
                            ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);
                        feedbackPOCPOIClone.DrawingParameters = cpoparams;
                        feedbackTraceCDP.OutputManagerBlock.AddStrip(0, feedbackPOCPOIClone, feedbackPOCPOIClone.MainPort, dparams);
                        DFController.Get().AddCDP(feedbackTraceCDP);
                    }
                    // Each operator channel gets its own hardware-accelerated curve, with no
                    // filtering, in the column picked by integer division of the running curve
                    // index.
                    if (FindMatchIn(sb, dccs.SensorsForOperator)) {
                        ChannelDataPath operatorFeedbackCDP = cdpd.MakeCDP();
                        POPlotCurveHWAcc opPOI = new POPlotCurveHWAcc();
                        Base.DrawingParameters cpoparams = MakeCurvePoParams(mMainTest, sb.ColorFamily);
                        Base.DrawingParameters dparams = MakeCurveParams(sb.ColorFamily);
                        DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operatorFeedbackSPOC[NumCurveIndex / idealCurvesPerColumn]); // distribute
                        operatorFeedbackSPOC[NumCurveIndex / idealCurvesPerColumn].Dock = DockStyle.Fill;
                        PipelineOutputBase opPOIClone = dfom.CloneAndAddPipelineOutput(
                            cdpd.IChan.DisplayName, opPOI, operatorFeedbackSPOC[NumCurveIndex / idealCurvesPerColumn]);
                        opPOIClone.DrawingParameters = cpoparams;
                        operatorFeedbackCDP.OutputManagerBlock.AddStrip(0, opPOIClone, opPOIClone.MainPort, dparams);
                        DFController.Get().AddCDP(operatorFeedbackCDP);
                        NumCurveIndex++;
                    }
                }
            }
            // The columns are passed in order to the nested splitter builder, so column 0 holds
            // the first operator curves.
            List<Control> tempPlotArea = new List<Control>();
            foreach (ScrollingPOC spoc in operatorFeedbackSPOC) {
                tempPlotArea.Add(spoc);
            }
            Utilities.Utilities.BuildNestedSplitter(panelOperatorPlotArea.Controls, tempPlotArea, Orientation.Vertical);
            // The resize handler is attached only when the splitter builder put a SplitContainer
            // first in the panel.
            if(panelOperatorPlotArea.Controls[0] is SplitContainer) {
                panelOperatorPlotArea.Controls[0].SizeChanged += Utilities.Utilities.SizeChanged_Splitter;
            }
            // With several columns, one time zoom/pan control docked at the bottom drives the time
            // axis of every column.
            if (dccs.OperatorPlotColumns > 1) { // add in one global time axis
                DF.TimeZoomPanControls tzpc = new DF.TimeZoomPanControls();
                tzpc.Dock = DockStyle.Bottom;
                panelOperatorPlotArea.Controls.Add(tzpc);
                foreach (ScrollingPOC spoc in operatorFeedbackSPOC) {
                    spoc.TimeZoomPanControls = tzpc;
                }
            }
            subjectPOC.Dock = DockStyle.Fill;
            // Clears the subject panel before adding subjectPOC, so only the new container is
            // shown.
            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(subjectPOC);
            // PrepForRun comes before Vmax is set and before the subject Y axis is read and set
            // below.
            DFController.Get().PrepForRun();
            SynthesizedDataSourceSS syntheticSS = ((SynthesizedDataSourceSS)(DFController.Get().DFHardwareInputBlock.SSForName(primarySSName)));
            syntheticSS.Vmax = 100; // always 100 V
            // fix the display for waveform
            if (dccs.SubjectAxisSettings.Autoscale) {
                // Example of the autoscale: with a range of 100 the margin is 10, so the axis runs
                // from 10 below the first sample value to 10 above the last.
                double range = feedbackPOCPOIClone.BandYAxis.WholeSampleValueRange;
                double margin = range * .1; // 10% 
                feedbackPOCPOIClone.BandYAxis.SetNewSampleValues(
                    feedbackPOCPOIClone.BandYAxis.FirstSampleValue - margin, feedbackPOCPOIClone.BandYAxis.LastSampleValue + margin, false);
            }
            else {
                // Fixed scaling uses the Y minimum and maximum from the subject axis settings.
                feedbackPOCPOIClone.BandYAxis.SetNewSampleValues(
                        dccs.SubjectAxisSettings.YMin, dccs.SubjectAxisSettings.YMax, false);
            }
            // could use the static equivalent but would need to raise events in the scope of this object
            foreach (PipelineOutputContainerBase popc in operatorFeedbackSPOC) {
                SynchTimeAxisPositionZoomAndCTI(new PipelineOutputContainerBase[] { popc });
                AutoFitPlots(new PipelineOutputContainerBase[] { popc });
                popc.TimeAxis.SetZoomFactor(1.0, false, SampleTime.Zero, false); // override
            }
            AutoFitPlots(new PipelineOutputContainerBase[] { subjectPOC });
            return true;
        }

        /// <summary>
        /// Matches by user-assigned name rather than by reference; returns false for an empty list.
        /// </summary>
        bool FindMatchIn(SensorBase sensorToMatch, SensorList possibleMatches) {
            foreach (SensorBase sb in possibleMatches) {
                if (sensorToMatch.SameUserAssignedNameAs(sb)) {
                    return true;
                }
            }
            return false;
        }

        public override void PreStartDF() {
            base.PreStartDF();
            WelrilixDataCollectComplexTaskSettings dccs = (WelrilixDataCollectComplexTaskSettings)mSettings;
            // Tags the current rep as a complex-trajectory run and commits it before the rep
            // duration is set from the run time.
            mMainTest.RepRun.Props.Add("Type", "ComplexTrajectory");
            mMainTest.RepRun.CommitModifications();
            mMainTest.TCD.RepDuration = dccs.RunTime;
            ShowOperatorText("Subject will trace trajectory.");
            ShowSubjectText("Get ready");
            // Disabled for the run and re-enabled in PostStopDF.
            buttonCustomAction.Enabled = false;
        }

        public override void FirstSampleAcquired() {
            base.FirstSampleAcquired();
            WelrilixDataCollectComplexTaskSettings dccs = (WelrilixDataCollectComplexTaskSettings)mSettings;
            // The timers run one second less than the initial delay, with a floor of zero: a 5 s
            // delay gives 4, and a 0 s delay gives 0.
            countdownLabelOperator.StartTimer(Math.Max(dccs.InitialDelaySec - 1, 0)); // normal
            countdownLabelSubject.StartTimer(Math.Max(dccs.InitialDelaySec - 1, 0));
            countdownLabelOperator.IndicatorColor = Color.Red;
            countdownLabelSubject.IndicatorColor = Color.Red;
            // Either shows the whole trajectory at zoom factor 1 or fits the axis to the first
            // SampleRate * 30 samples, which is 30000 samples at 1000 samples per second.
            if (dccs.ShowWholeTrajectory) {
                subjectPOC.TimeAxis.SetZoomFactor(1, false, SampleTime.Zero, false);
            }
            else {
                subjectPOC.TimeAxis.ZoomToFit(SampleTime.Zero, new SampleTime(DFController.Get().SampleRate * 30), true);
            }
        }

        public override void PostStopDF() {
            base.PostStopDF();
            buttonCustomAction.Enabled = true;
        }

        /// <summary>
        /// Red to lime on both labels marks the end of the delay, when the subject starts tracing.
        /// </summary>
        void countdownLabelOperator_CountdownDone(object sender, EventArgs e) {
            ShowSubjectText("Follow trajectory");
            countdownLabelOperator.IndicatorColor = Color.Lime;
            countdownLabelSubject.IndicatorColor = Color.Lime;
        }

        public override void UserChoseTaskDone() {
            base.UserChoseTaskDone(); // eliminates syn stim feedback cdps
            // Removes the synthesized sensor added in ConfigureThePipe before saving, so it does
            // not stay in the saved configuration.
            if (this.sensorTrajectory != null) {
                mMainTest.TCD.PCC.RemoveSensor(this.sensorTrajectory);
                mMainTest.DoSaveConfig();
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base class release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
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
    }
}
