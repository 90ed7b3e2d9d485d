/*
 * Runs an MVC acquisition on the sensor chosen for feedback. ConfigureThePipe builds the data-flow
 * pipeline, with optional RMS and low-pass filtering, a scrolling operator plot and a subject bar
 * graph. PreStartDF and FirstSampleAcquired start a timed sequence.
 * countdownLabelOperator_CountdownDone then drives it as a state machine through contract, rest
 * and pause phases, fed by the operator countdown, a one-shot timer and the Next MVC button. When
 * the flow stops, PostStopDF places the plot markers around the largest-magnitude sample and takes
 * a baseline offset from the opening seconds. UpdateMVCValue turns the marked range into the MVC
 * value, and it runs again whenever a marker is moved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UI = UIHelpers;
using Base;

namespace CydeTec.WelrilixTaskRun
{
    public class WelrilixAcquireMvcTR : WelrilixTaskRunner
    {
        // How long to wait before we tell the subject to contract
        const int kInitialDelay = 3;

        #region Private member variables

        /// <summary>
        /// Number of the attempt in progress or coming next, set to 1 by PreStartDF. It is 0 before
        /// then, which keeps MarkerChanged from computing an MVC. Contracting increments it as each
        /// attempt ends, so after the last of N attempts it reads N+1.
        /// </summary>
        private int m_currentContractionAttempt;
        /// <summary>
        /// Only the countdown handler advances this, apart from PreStartDF setting
        /// BeforeContraction and PostStopDF setting Done.
        /// </summary>
        private MVCState m_currentState;
        /// <summary>
        /// One-shot timer that re-enters the state handler 3 s after a contraction ends; a new one
        /// is made for each rest and stopped once it has fired.
        /// </summary>
        private Timer m_afterContraction;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Time axis of the operator's scrolling plot; its left and right markers bound the range
        /// used for the MVC value.
        /// </summary>
        private DF.TimeAxis mOperTimeAxis;
        /// <summary>
        /// First channel data path built for the feedback sensor; while ConfigureThePipe loops,
        /// null means no strips have been created yet. It is the only path read for the MVC and the
        /// offset.
        /// </summary>
        private DF.ChannelDataPath mMvcChannelDataPath;
        private DF.PipelineOutputBase mPoCurveInstance;
        /// <summary>
        /// Verb shown to the subject; the constructor replaces it with the preference value,
        /// prompts show it lower-cased and the contract cue capitalises its first letter.
        /// </summary>
        public string userAction = "Pull";
        #endregion

        /// <summary>
        /// Normal cycle is BeforeContraction, Contracting, AfterContraction, Relaxing (then
        /// WaitForNextMVC if the rest countdown ends before the button is pressed) and back to
        /// BeforeContraction. Done has no case in the handler, so events are ignored once it is
        /// set.
        /// </summary>
        private enum MVCState
        {
            BeforeContraction,
            Contracting,
            AfterContraction,
            Relaxing,
            WaitForNextMVC,
            Done
        }

        /// <summary>
        /// Creates an instance without calling InitializeComponent or wiring any handlers.
        /// </summary>
        public WelrilixAcquireMvcTR()
        { }

        public WelrilixAcquireMvcTR(CydeTecMain mainTest, WelrilixAcquireMvcTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();

            userAction = ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectDefaultAction;

            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");
            countdownLabelOperator.Visible = true;
            countdownLabelSubject.Visible = true;

            // The operator countdown and the Next MVC button share one handler, which tells them
            // apart by sender in the Relaxing state.
            countdownLabelOperator.CountdownDone += new EventHandler(countdownLabelOperator_CountdownDone);
            countdownLabelOperator.PlayBeep = true;
       
            buttonCustomAction.Text = "Next MVC";
            buttonCustomAction.Visible = true;
            // Enabled only while the flow is paused between attempts.
            buttonCustomAction.Enabled = false;
            buttonCustomAction.Click += new EventHandler(countdownLabelOperator_CountdownDone);
        }

        /// <summary>
        /// Clears both filter stacks, then makes a channel data path for every channel description
        /// of every sensor whose user-assigned name matches the feedback sensor. Only the first
        /// such path gets the operator curve and subject bar graph strips and becomes
        /// mMvcChannelDataPath. Every path is added to the controller, and the method returns true.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            base.ConfigureThePipe();

            // Where we stick common values...
            var tcd = mMainTest.TCD;
            var pcc = mMainTest.TCD.PCC;
            var settings = (WelrilixAcquireMvcTaskSettings)mSettings;


            // Configure our pipe...
            var dfscrollingPoc = new DF.ScrollingPOC();
            var dfsubjectPoc = new DF.SubjectPOC();
            DF.PipelineOutputBase dfSubjectPO = null;

            DF.DFController.Get().DFInputFilterStackBlock.ClearStack();
            DF.DFController.Get().DFOutputFilterStackBlock.ClearStack();

            //setup the subject's view
            DF.SensorBase sensorForFeedback = settings.SensorForFeedback;

            // Added to the input stack on the first RMS-filtered path and reused after that, so
            // all paths share one RMS filter instance.
            DF.DFFilterBase sharedRMSFilter = null;
           
            mMvcChannelDataPath = null;
            foreach    ( DF.SensorBase sb in pcc.Sensors)
            {
                foreach( DF.CDPDescription cdpd in sb.OwnedCDPDs )
                {
                    // Sensors whose name doesn't match contribute no path, so only the feedback
                    // sensor's channels reach the pipeline.
                    if (sb.SameUserAssignedNameAs(sensorForFeedback))
                    {
                        var cdp = cdpd.MakeCDP();
                        
                        // Only RMS settings add filters; other MVC settings leave the paths
                        // unfiltered.
                        if (settings is WelrilixAcquireMvcRmsTaskSettings)
                        {
                            // Welrilix or EMG in MVC_RMS setup something with a filter...
                            var daRmsTs = (WelrilixAcquireMvcRmsTaskSettings)settings;

                            if (sb is DF.SensorEMG)
                            {
                                // Create a filter for output only
                                EW4App.FilterSlidingRMS rms = WelrilixTaskRunner.MakeRMSFilter(daRmsTs.RMSWindowLength, daRmsTs.RMSWindowTimeUnit, tcd.SampleRate, daRmsTs.UseSlewRateLimiting);
                                // An RMS filter object is made on every pass, but only the first
                                // one is added to the stack.
                                if (sharedRMSFilter == null)
                                {
                                    sharedRMSFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(rms);
                                }
                                cdp.InputFilterStackBlock.FilterInstances.Add(sharedRMSFilter);
                            }
                            else if (sb is DF.SensorWelrilix)
                            {
                                // Create a filter for output only
                                EW4App.FilterMultiChanRMS rms = WelrilixTaskRunner.MakeMultiChanRMSFilter(
                                    daRmsTs.RMSWindowLength, daRmsTs.RMSWindowTimeUnit, tcd.SampleRate, daRmsTs.UseSlewRateLimiting);

                                if (sharedRMSFilter == null)
                                {
                                    sharedRMSFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(rms);
                                    sharedRMSFilter.InstanceName = "RMS";
                                }
                                cdp.InputFilterStackBlock.FilterInstances.Add(sharedRMSFilter);

                                // A low pass at 1 Hz
                                DF.FilterNTap1 fnt = new DF.FilterNTap1();
                                // Unlike the shared RMS filter, a separate 1001-tap low-pass is
                                // added to the stack for each path, after the RMS.
                                var fnt1 = (DF.FilterNTap1)DF.DFController.Get().DFInputFilterStackBlock.AddFilter(fnt);
                                fnt1.NumTaps = 1001;
                                fnt1.InstanceName = "LP 1 Hz";
                                fnt1.NTapFilterType = DF.FilterNTap1.ENTapFilterType.LOW_PASS;
                                fnt1.WindowType = DF.FilterNTap1.EFilterWindowType.BLACKMAN;
                                fnt1.CutoffFreq = 1.0;
                                fnt1.DumpFilterKernel = false;
                                cdp.InputFilterStackBlock.FilterInstances.Add(fnt1);

                            }
                        }

                        var outputMgr = DF.DFController.Get().DFOutputManagerBlock;

                        // Create subject 
                        var popc = new DF.POPlotCurveHWAcc();
                        var paramsPO = WelrilixTaskRunner.MakeCurvePoParams(mMainTest, sb.ColorFamily);
                        var paramsCurve = WelrilixTaskRunner.MakeCurveParams(sb.ColorFamily);
                        
                        // True only for the first path, because mMvcChannelDataPath is assigned at
                        // the end of that iteration.
                        if (mMvcChannelDataPath == null)
                        {
                            mPoCurveInstance = outputMgr.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, popc, dfscrollingPoc);
                            DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(dfscrollingPoc);
                            dfscrollingPoc.Dock = DockStyle.Fill;
                            
                            mPoCurveInstance.DrawingParameters = paramsPO;
                            cdp.OutputManagerBlock.AddStrip(0, mPoCurveInstance, mPoCurveInstance.MainPort, paramsCurve);
                        }

                        // What is our feedback channel?
                        if (sb.SameUserAssignedNameAs(sensorForFeedback) && mMvcChannelDataPath == null)
                        {
                            // Create a strip for the subject, make sure to clone it, don't share it...
                            var bg = new DF.POBarGraph();
                            dfSubjectPO = outputMgr.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, bg, dfsubjectPoc);
                            DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(dfsubjectPoc);
                            dfsubjectPoc.Dock = DockStyle.Fill;

                            dfSubjectPO.DrawingParameters = paramsPO;
                            cdp.OutputManagerBlock.AddStrip(0, dfSubjectPO, dfSubjectPO.MainPort, paramsCurve);
                        }

                        DF.DFController.Get().AddCDP(cdp);

                        // Assigned after both strip blocks, so the first path gets both strips and
                        // later paths get none.
                        if (mMvcChannelDataPath == null)
                        {
                            mMvcChannelDataPath = cdp;
                        }
                    }
                }
            }

            // Clearing first means a repeated configuration replaces the plot container rather
            // than adding a second one.
            panelOperatorPlotArea.Controls.Clear();
            panelOperatorPlotArea.Controls.Add(dfscrollingPoc);

            // Markers on this axis feed MarkerChanged, so every marker move that ends at rest
            // recomputes the MVC.
            mOperTimeAxis = dfscrollingPoc.TimeAxis;

            // listen in on the marker updates
            mOperTimeAxis.LM.MarkerChanged += new DF.XMarker.MarkerChangedEventHandler(MarkerChanged);
            mOperTimeAxis.RM.MarkerChanged += new DF.XMarker.MarkerChangedEventHandler(MarkerChanged);

            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(dfsubjectPoc);

            DF.DFController.Get().PrepForRun();

            // If this is MVC_RMS then we need to force the subject's bar graph to autoscale, it's not ruled by a filter!
            if( (dfSubjectPO != null) && (settings is WelrilixAcquireMvcRmsTaskSettings) )
            {
                dfSubjectPO.BandYAxis.SetNewSampleValues(0.0, dfSubjectPO.BandYAxis.LastSampleValue, true); // force the subject to autoscale
            }

            // Reset zooms (and autofit if plot was saved in non-autofitted state)
            WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[]{dfscrollingPoc, dfsubjectPoc});

            // Make sure the view is zoomed out proper distance
            dfscrollingPoc.TimeAxis.SetZoomFactor(1.0, false, Utilities.SampleTime.Zero, false);

            return true;
        }

        #region 

        /// <summary>
        /// Recomputes only when a marker has come to rest and PreStartDF has set the attempt
        /// counter above 0.
        /// </summary>
        private void MarkerChanged(object sender, DF.MarkerChangedEventArgs e)
        {
            if( e.mState == DF.XMarker.EXMarkerState.AtRest && m_currentContractionAttempt > 0)
            {
                UpdateMVCValue();
            }
        }

        /// <summary>
        /// Reads the range between the markers on mMvcChannelDataPath's output channel and keeps
        /// whichever of its max and min has the larger magnitude, minus AcquiredMvcOffset. Example:
        /// max 0.8, min -1.2 and offset 0.1 give -1.2 - 0.1 = -1.3; on a tie the min is used. The
        /// value is flagged as not manual, shown to three significant digits, and stored as the
        /// run's MVC property in English-culture format.
        /// </summary>
        private void UpdateMVCValue()
        {
            var settings = (WelrilixAcquireMvcTaskSettings)mSettings;
            
            // MVC value
            Utilities.SampleTime left = mOperTimeAxis.LM.Time;
            Utilities.SampleTime right = mOperTimeAxis.RM.Time;

            // get our period of the data
            var och = DF.DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mMvcChannelDataPath);
            settings.ManuallyEnteredMVC = false;

            // Find the data in this range and subtract any offset
            var sd = DF.SignalUtilities.CalculateSignalCharacteristics(left, right, och);
            
            // pick the peak with the greatest magnitude
            if(  Math.Abs(sd.mMaxSampleValue) > Math.Abs(sd.mMinSampleValue) )
            {
                // max was greater in magnitude
                settings.AcquiredMvcValue = sd.mMaxSampleValue - (float)settings.AcquiredMvcOffset;
            }
            else
            {
                // min was greater in magnitude
                settings.AcquiredMvcValue = sd.mMinSampleValue - (float)settings.AcquiredMvcOffset;
            }

            // update the result
            labelOperatorPrompt.Text = "Data collection done.  MVC in selected range = " + ((float)settings.AcquiredMvcValue).ToString("g3") + " "+ settings.SensorForFeedback.Units() +
                " (offset = " + ((float)settings.AcquiredMvcOffset).ToString("g3") + " " + settings.SensorForFeedback.Units() + ")";

            // Update-or-add keeps a single MVC entry however often the markers are moved.
            if (mMainTest.RepRun.Props.ContainsKey("MVC"))
            {
                mMainTest.RepRun.Props["MVC"] = ((float)settings.AcquiredMvcValue).ToString(WelrilixTaskRunner.EnglishCultureInfo);
            }
            else
            {
                mMainTest.RepRun.Props.Add("MVC", ((float)settings.AcquiredMvcValue).ToString(WelrilixTaskRunner.EnglishCultureInfo));
            }
            mMainTest.RepRun.CommitModifications();
        }

        /// <summary>
        /// Finds the sample with the largest absolute value between the axis's first time and the
        /// current time, and sets the markers around its index. It then averages the opening
        /// samples into the offset and stores it. UpdateMVCValue is called last so the MVC uses
        /// both the new markers and the new offset.
        /// </summary>
        private void PlaceMarkersOnStop()
        {
            // We've stopped, now we want to find the peak or trough of the acquired MVC... and put markers on it...

            var och = DF.DFController.Get().DFOutputManagerBlock.GetOChanForCDP(mMvcChannelDataPath);

            double theFirstTime = mOperTimeAxis.FirstTime;

            var dg = new DF.SynchronousDataGetter(och, theFirstTime, DF.DFController.Get().CurrentDFTime);
            float[] samples =  dg.RetrieveData();

            // Find peak data...

            float peakValue = float.MinValue;

            // Comparison is on absolute values, so a deep negative trough can win over a smaller
            // positive peak.
            int peakIndex = -1;
            for (int i = 0; i < samples.Length; i++)
            {
                if (Math.Abs(samples[i]) > peakValue)
                {
                    peakValue = Math.Abs(samples[i]);
                    peakIndex = i;
                }
            }

            // Set left and right markers
            mOperTimeAxis.RM.Time = new Utilities.SampleTime(peakIndex + DF.DFController.Get().SampleRate / 2.0);

            // Markers sit half a sample rate either side of the peak index; at 1000 samples/s and
            // a peak at 5000 they land at 4500 and 5500.
            mOperTimeAxis.LM.Time =  new Utilities.SampleTime(peakIndex - DF.DFController.Get().SampleRate / 2.0);

            var settings = (WelrilixAcquireMvcTaskSettings)mSettings;

            // Find offset from first X seconds of data
            float offset = 0;

            // Baseline spans the first 3 s, the same length as the kInitialDelay countdown before
            // the first contraction. At 1000 samples/s that is 3000 samples, or every sample if
            // fewer were retrieved.
            int countOfSamples = (int)(3.0 * DF.DFController.Get().SampleRate);

            countOfSamples = System.Math.Min(countOfSamples, samples.Length);

            for (int i = 0; i < countOfSamples; i++)
            {
                offset += samples[i];
            }
            settings.AcquiredMvcOffset = offset/countOfSamples;

            var props = mMainTest.RepRun.Props;
            // Update-or-add keeps a single Offset entry in the run's properties.
            if (props.ContainsKey("Offset"))
            {
                props["Offset"] = ((float)settings.AcquiredMvcOffset).ToString(WelrilixTaskRunner.EnglishCultureInfo);
            }
            else
            {
                props.Add("Offset", ((float)settings.AcquiredMvcOffset).ToString(WelrilixTaskRunner.EnglishCultureInfo));
            }

            mMainTest.RepRun.CommitModifications();

            UpdateMVCValue();
        }

        #endregion


        /// <summary>
        /// Tags the run as MVC, sizes its duration, and resets the counter and state before data
        /// flows. RepDuration = NumberOfAttempts × (2 × kInitialDelay + AttemptTime); for example,
        /// 3 attempts of 5 give 3 × (6 + 5) = 33.
        /// </summary>
        public override void PreStartDF()
        {
            base.PreStartDF();

            mMainTest.RepRun.Props.Add("Type", "MVC");
            mMainTest.RepRun.CommitModifications();

            var settings = (WelrilixAcquireMvcTaskSettings)mSettings;
           
            mMainTest.TCD.RepDuration = settings.NumberOfAttempts * ((WelrilixAcquireMvcTR.kInitialDelay*2) + settings.AttemptTime);

            // Setting this above 0 also enables marker-driven MVC updates.
            m_currentContractionAttempt = 1;

            m_currentState = MVCState.BeforeContraction;

            ShowOperatorText("Subject preparing to contract.");
            ShowSubjectText("Get ready to " + userAction.ToLower());
        }

        /// <summary>
        /// The first pre-contraction countdown starts only when the first sample arrives; its end
        /// moves the handler into Contracting.
        /// </summary>
        public override void FirstSampleAcquired()
        {
            base.FirstSampleAcquired();

            countdownLabelOperator.StartTimer(kInitialDelay);
            countdownLabelSubject.StartTimer(kInitialDelay);

            countdownLabelOperator.IndicatorColor = Color.Red;
            countdownLabelSubject.IndicatorColor = Color.Red;
        }

        /// <summary>
        /// Stops both countdowns and disables Next MVC before placing markers, so no new transition
        /// starts after the run ends.
        /// </summary>
        public override void PostStopDF()
        {
            base.PostStopDF();

            m_currentState = MVCState.Done;

            ShowSubjectText("Relax");
            ShowOperatorText("Subject relaxing.");

            countdownLabelOperator.StopTimer();
            countdownLabelSubject.StopTimer();

            buttonCustomAction.Enabled = false;

            PlaceMarkersOnStop();
        }

        /// <summary>
        /// "pull" becomes "Pull"; a one-character string is fully upper-cased, an empty string
        /// comes back unchanged and null stays null.
        /// </summary>
        private string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }

        /// <summary>
        /// Each call advances the state by one step; the sender matters only in Relaxing.
        /// </summary>
        private void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
        {
            // Countdown and button events are ignored once data is not flowing, for example after
            // PostStopDF has set the state to Done. A paused flow still counts as flowing.
            if (!DF.DFController.Get().DataFlowing)
                return;

            var settings = (WelrilixAcquireMvcTaskSettings) mSettings;

            switch (m_currentState)
            {
                case MVCState.BeforeContraction:
                    {
                        m_currentState = MVCState.Contracting;
                        ShowOperatorText("Subject contracting.");

                        ShowSubjectText(FirstLetterToUpper(userAction) + "!");

                        countdownLabelOperator.StartTimer(settings.AttemptTime);
                        countdownLabelSubject.StartTimer(settings.AttemptTime);

                        countdownLabelOperator.IndicatorColor = Color.Lime;
                        countdownLabelSubject.IndicatorColor = Color.Lime;
                    }
                    break;

                case MVCState.Contracting:
                    {
                        // Counted as each contraction ends. With NumberOfAttempts 2, the first end
                        // gives 2 and a rest follows; the second gives 3 and the state becomes
                        // Done. So N attempts have N-1 rests.
                        m_currentContractionAttempt++;

                        if (m_currentContractionAttempt <= settings.NumberOfAttempts)
                        {
                            m_currentState = MVCState.AfterContraction;

                            ShowOperatorText("Subject relaxing, data collection continues.");
                            ShowSubjectText("Relax");

                            // RestTimeMin is in minutes, so 1.5 becomes a rounded 90-second
                            // countdown.
                            countdownLabelOperator.StartTimer(Utilities.Utilities.RoundI(settings.RestTimeMin * 60));
                            countdownLabelSubject.StartTimer(Utilities.Utilities.RoundI(settings.RestTimeMin * 60));

                            countdownLabelOperator.IndicatorColor = Color.Red;
                            countdownLabelSubject.IndicatorColor = Color.Red;

                            // This one-shot 3000 ms timer calls the same handler while in
                            // AfterContraction. Data keeps flowing for 3 s after the contraction
                            // ends, and then the flow is paused. A new Timer is created for every
                            // attempt that still has a rest to follow; the previous one is disposed.
                            if (m_afterContraction != null) m_afterContraction.Dispose();
                            m_afterContraction = new System.Windows.Forms.Timer();
                            m_afterContraction.Tick += new EventHandler(countdownLabelOperator_CountdownDone);
                            m_afterContraction.Interval = 3000;
                            m_afterContraction.Start();
                        }
                        else
                        {
                            // After the last attempt nothing is paused or stopped here; the state
                            // only stays Done until PostStopDF runs.
                            m_currentState = MVCState.Done;

                            ShowSubjectText("Relax");
                            ShowOperatorText("Subject relaxing.");
                            countdownLabelOperator.IndicatorColor = Color.Red;
                            countdownLabelSubject.IndicatorColor = Color.Red;
                        }
                    }
                    break;

                case MVCState.AfterContraction:
                    {
                        // PauseOrResumeDF toggles the flow. The matching resume comes when
                        // Relaxing is left via the button or when WaitForNextMVC is left.
                        m_currentState = MVCState.Relaxing;

                        buttonCustomAction.Enabled = true;
                        m_afterContraction.Stop();

                        ShowOperatorText("Subject relaxing.");

                        DF.DFController.Get().PauseOrResumeDF();
                    }
                    break;

                case MVCState.Relaxing:
                    {
                        // The rest countdown ending only prompts the operator; the flow stays
                        // paused until the button is pressed.
                        if (sender == countdownLabelOperator)
                        {
                            m_currentState = MVCState.WaitForNextMVC;
                            ShowOperatorText("Initiate the next MVC.");
                        }
                        else if (sender == buttonCustomAction)
                        {
                            // Pressing the button before the rest countdown ends skips
                            // WaitForNextMVC, resumes the flow and starts the next pre-contraction
                            // countdown.
                            m_afterContraction.Stop();

                            m_currentState = MVCState.BeforeContraction;
                            buttonCustomAction.Enabled = false;

                            DF.DFController.Get().PauseOrResumeDF();

                            ShowOperatorText("Subject preparing to contract.");
                            ShowSubjectText("Get ready to " + userAction.ToLower());

                            countdownLabelOperator.StartTimer(kInitialDelay);
                            countdownLabelSubject.StartTimer(kInitialDelay);

                            countdownLabelOperator.IndicatorColor = Color.Red;
                            countdownLabelSubject.IndicatorColor = Color.Red;
                        }
                    }
                    break;

                case MVCState.WaitForNextMVC:
                    {
                        // Reached from the Next MVC button, the only source still active here; it
                        // resumes the flow paused in AfterContraction.
                        m_currentState = MVCState.BeforeContraction;
                        buttonCustomAction.Enabled = false;

                        DF.DFController.Get().PauseOrResumeDF();

                        ShowOperatorText("Subject preparing to contract.");
                        ShowSubjectText("Get ready to " + userAction.ToLower());

                        countdownLabelOperator.StartTimer(kInitialDelay);
                        countdownLabelSubject.StartTimer(kInitialDelay);

                        countdownLabelOperator.IndicatorColor = Color.Red;
                        countdownLabelSubject.IndicatorColor = Color.Red;
                    }
                    break;
            }
        }

        /// <summary>
        /// Disposes the designer container only when disposing; base disposal runs either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Suspends layout around setting Name, then performs a single layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            panelSubject.SuspendLayout();
            SuspendLayout();

            Name = "WelrilixAcquireMvcTR";

            panelSubject.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();            
        }


        #endregion
    }
}
