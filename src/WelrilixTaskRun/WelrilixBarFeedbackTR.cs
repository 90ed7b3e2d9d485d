namespace CydeTec.WelrilixTaskRun
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// The bar feedback task. The subject sees one bar graph of the processed sensor level, with a
    /// drag bar at the target contraction. The operator sees scrolling curves of the chosen sensors
    /// in one or more columns.
    /// </summary>
    public class WelrilixBarFeedbackTR : WelrilixTaskRunner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a default constructor -- needed for visual designer.
        /// </summary>
        public WelrilixBarFeedbackTR()
            : base()
        {
        }

        /// <summary>
        /// Constructor requires parent CydeTecMain.
        /// </summary>
        public WelrilixBarFeedbackTR(CydeTecMain mainTest, WelrilixBarFeedbackTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();

            labelOperatorPrompt.Text = "Press Start.";
            ShowSubjectText("");
            this.countdownLabelOperator.Visible = true;
            this.countdownLabelSubject.Visible = true;
            // When the operator countdown ends, both indicators turn green and the subject is told
            // to hold the target. The subject countdown has no handler of its own.
            this.countdownLabelOperator.CountdownDone += new EventHandler(countdownLabelOperator_CountdownDone);
        }

        /// <summary>
        /// Builds the run's pipeline. If the user cancels an MVC prompt, it returns false and marks
        /// the settings not completed before anything below is built.
        /// </summary>
        public override bool ConfigureThePipe()
        {
            base.ConfigureThePipe();

            DF.TestConfigurationDescriptor tcd = mMainTest.TCD;
            DF.PipelineConfigurationCollection pcc = mMainTest.TCD.PCC;
            WelrilixBarFeedbackTaskSettings specificSettings = (WelrilixBarFeedbackTaskSettings)mSettings;

            foreach (SubjectSensorSettings sst in specificSettings.SensorSettingsForSubject)
            {
                if (sst.UseNormalization)
                {
                    // A normalized sensor needs an MVC value. The user is asked for one when none
                    // was acquired or when the value is entered by hand.
                    if (!sst.MVCSettings.AcquiredMvcValue.HasValue || sst.MVCSettings.ManuallyEnteredMVC)
                    {
                        if (PromptUserForMVC(sst.MVCSettings) == DialogResult.Cancel)
                        {
                            specificSettings.Completed = false;
                            return false;
                        }
                    }
                }

            }

            // Figure out which/how many channels the the operator wants to display
            int numRawChansToDisplayForOperator = 0;
            // Counts the raw channels of the operator's sensors so they can be spread over the
            // columns.
            int positionCounter = 0;
            foreach (DF.SensorBase ssb in pcc.Sensors)
            {
                if (FindMatchIn(ssb, specificSettings.SensorsForOperator))
                {
                    numRawChansToDisplayForOperator += ssb.NumChannels;
                }
            }
            // Cells per column, rounded up. Example: 5 channels over 2 columns gives 3, so
            // positions 0-2 go to column 0 and positions 3-4 to column 1.
            int maxCellsPerColumn = (int)Math.Ceiling((double)numRawChansToDisplayForOperator / specificSettings.OperatorPlotColumns);

            DF.ScrollingPOC[] operatorPocs = new DF.ScrollingPOC[specificSettings.OperatorPlotColumns];
            for (int i = 0; i < operatorPocs.Length; i++)
            {
                operatorPocs[i] = new DF.ScrollingPOC();
                if (specificSettings.OperatorPlotColumns > 1)
                {
                    operatorPocs[i].MultiColumn = true;
                }
            }

            DF.SubjectPOC subjectPoc = new DF.SubjectPOC();
            bool isAtLeastOneStripNormalizable = true;

            DF.POBarGraph poBarGraph = new DF.POBarGraph();
            DF.PipelineOutputBase poBarBase = null;
            DF.DFFilterBase rmsFilter = null;

            DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjectPoc);
            subjectPoc.Dock = DockStyle.Fill;

            #region Subject Display Set-up

            // Both filter stacks are emptied before the filters for this run are added.
            DF.DFController.Get().DFInputFilterStackBlock.ClearStack();
            DF.DFController.Get().DFOutputFilterStackBlock.ClearStack();

            foreach (DF.SensorBase ssb in pcc.Sensors)
            {
                rmsFilter = null; // the channels of one sensor share its own RMS filter
                foreach (DF.CDPDescription cdpd in ssb.OwnedCDPDs)
                {
                    DF.DFOutputManager dfom = DF.DFController.Get().DFOutputManagerBlock;
                    Base.DrawingParameters curveParameters, poParameters;

                    SubjectSensorSettings sensorSettings = specificSettings.SensorSettingsForSubject.FindSettingsForSensor(ssb);

                    if (sensorSettings != null)
                    {
                        DF.ChannelDataPath subjectCdp = cdpd.MakeCDP();
                        subjectCdp.Name += ".feedback";

                        if (sensorSettings.UseNormalization)
                        {
                            if (sensorSettings.MVCSettings is WelrilixAcquireMvcRmsTaskSettings)
                            {
                                WelrilixAcquireMvcRmsTaskSettings mvcSettingsRMS = (WelrilixAcquireMvcRmsTaskSettings)(sensorSettings.MVCSettings);

                                if (ssb is DF.SensorEMG) // sensors of the same physical type have the same set of channels retrieve the input filters
                                {
                                    EW4App.FilterSlidingRMS filterRMS = MakeRMSFilter(mvcSettingsRMS.RMSWindowLength, mvcSettingsRMS.RMSWindowTimeUnit, tcd.SampleRate, mvcSettingsRMS.UseSlewRateLimiting);

                                    // Only the sensor's first channel adds the filter to the
                                    // stack; later channels reuse that same instance.
                                    if (rmsFilter == null)
                                    {
                                        rmsFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterRMS);
                                    }
                                    subjectCdp.InputFilterStackBlock.FilterInstances.Add(rmsFilter); // add filter cfg to the CDP (a different CDP for each channel)
                                }
                                else
                                {
                                    EW4App.FilterMultiChanRMS filterRMS = MakeMultiChanRMSFilter(mvcSettingsRMS.RMSWindowLength, mvcSettingsRMS.RMSWindowTimeUnit, tcd.SampleRate, mvcSettingsRMS.UseSlewRateLimiting);

                                    if (rmsFilter == null)
                                    {
                                        rmsFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterRMS);
                                        rmsFilter.InstanceName = "RMS";
                                    }
                                    subjectCdp.InputFilterStackBlock.FilterInstances.Add(rmsFilter);                 //<---- different CDP


                                    // Each channel of a non-EMG sensor gets its own 1001-tap, 1 Hz
                                    // low-pass filter after the shared RMS filter.
                                    DF.FilterNTap1 filterLP = new DF.FilterNTap1();
                                    DF.FilterNTap1 filterLPDF = (DF.FilterNTap1)DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterLP);
                                    filterLPDF.NumTaps = 1001;
                                    filterLPDF.InstanceName = "LP 1 Hz";
                                    filterLPDF.NTapFilterType = DF.FilterNTap1.ENTapFilterType.LowPass;
                                    filterLPDF.WindowType = DF.FilterNTap1.EFilterWindowType.bkmannharrisNohalfcos;
                                    filterLPDF.CutoffFreq = 1.0;
                                    filterLPDF.DumpFilterKernel = false;
                                    subjectCdp.InputFilterStackBlock.FilterInstances.Add(filterLPDF);
                                }
                            }

                            // Normalization sits on the output stack, using the MVC value as the
                            // maximum together with its offset. It applies whether or not the MVC
                            // settings are RMS settings.
                            EW4App.FilterSimpleNormalize filterNorm = new EW4App.FilterSimpleNormalize();
                            EW4App.FilterSimpleNormalize filterNormDF = (EW4App.FilterSimpleNormalize)DF.DFController.Get().DFOutputFilterStackBlock.AddFilter(filterNorm);
                            filterNormDF.MaxVal = sensorSettings.MVCSettings.AcquiredMvcValue.Value;
                            filterNormDF.Offset = sensorSettings.MVCSettings.AcquiredMvcOffset.Value;
                            subjectCdp.OutputFilterStackBlock.FilterInstances.Add(filterNormDF);
                        }
                        else
                        {
                            // Any channel without normalization sets this to false, so it stays
                            // true only when every subject channel is normalized.
                            isAtLeastOneStripNormalizable = false;

                            // Without normalization, only EMG and Welrilix sensors get RMS
                            // filtering; other sensor types get no input filter here.
                            if (ssb is DF.SensorEMG)
                            {
                                EW4App.FilterSlidingRMS filterRMS = MakeRMSFilter(sensorSettings.RMSWindowLength, sensorSettings.RMSWindowTimeUnit, tcd.SampleRate, false);

                                if (rmsFilter == null)
                                {
                                    rmsFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterRMS);
                                }
                                subjectCdp.InputFilterStackBlock.FilterInstances.Add(rmsFilter); // add filter cfg to the CDP (a different CDP for each channel)
                            }
                            else if (ssb is DF.SensorWelrilix)
                            {
                                EW4App.FilterMultiChanRMS filterRMS = MakeMultiChanRMSFilter(sensorSettings.RMSWindowLength, sensorSettings.RMSWindowTimeUnit, tcd.SampleRate, false);

                                if (rmsFilter == null)
                                {
                                    rmsFilter = DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterRMS);
                                    rmsFilter.InstanceName = "RMS";
                                }
                                subjectCdp.InputFilterStackBlock.FilterInstances.Add(rmsFilter);                 //<---- different CDP


                                DF.FilterNTap1 filterLP = new DF.FilterNTap1();
                                DF.FilterNTap1 filterLPDF = (DF.FilterNTap1)DF.DFController.Get().DFInputFilterStackBlock.AddFilter(filterLP);
                                filterLPDF.NumTaps = 1001;
                                filterLPDF.InstanceName = "LP 1 Hz";
                                filterLPDF.NTapFilterType = DF.FilterNTap1.ENTapFilterType.LowPass;
                                filterLPDF.WindowType = DF.FilterNTap1.EFilterWindowType.bkmannharrisNohalfcos;
                                filterLPDF.CutoffFreq = 1.0;
                                filterLPDF.DumpFilterKernel = false;
                                subjectCdp.InputFilterStackBlock.FilterInstances.Add(filterLPDF);
                            }
                        }

                        // Every subject channel feeds the single bar graph made from the first
                        // channel. Its drawing parameters are reset for each channel, so the last
                        // channel's colour is the one that applies.
                        if (poBarBase == null)
                        {
                            poBarBase = dfom.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poBarGraph, subjectPoc);
                        }

                        poParameters = WelrilixTaskRunner.MakeCurvePoParams(mMainTest, ssb.ColorFamily);
                        curveParameters = WelrilixTaskRunner.MakeCurveParams(ssb.ColorFamily, ((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).SubjectPlotThickness);

                        poBarBase.DrawingParameters = poParameters;

                        // A Welrilix sensor adds a strip only for its first channel, but all of
                        // its channels are still added as CDPs.
                        if (ssb is DF.SensorWelrilix)
                        {
                            if (ssb.OwnedCDPDs.IndexOf(cdpd) == 0)
                            {
                                subjectCdp.OutputManagerBlock.AddStrip(0, poBarBase, poBarBase.MainPort, curveParameters);
                            }
                        }
                        else
                        {
                            subjectCdp.OutputManagerBlock.AddStrip(0, poBarBase, poBarBase.MainPort, curveParameters);
                        }

                        DF.DFController.Get().AddCDP(subjectCdp);
                    }

                #endregion // Subject Display Set-up

                    #region Operator Display Set-up

                    if (FindMatchIn(ssb, specificSettings.SensorsForOperator))
                    {
                        DF.ChannelDataPath operatorCdp = cdpd.MakeCDP();
                        DF.POPlotCurveHWAcc poCurve = new DF.POPlotCurveHWAcc();

                        curveParameters = WelrilixTaskRunner.MakeCurveParams(ssb.ColorFamily);
                        poParameters = WelrilixTaskRunner.MakeCurvePoParams(mMainTest, ssb.ColorFamily);

                        // positionCounter / maxCellsPerColumn is this channel's column index.
                        DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operatorPocs[positionCounter / maxCellsPerColumn]);
                        operatorPocs[positionCounter / maxCellsPerColumn].Dock = DockStyle.Fill;

                        DF.PipelineOutputBase po = dfom.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName, poCurve, operatorPocs[positionCounter / maxCellsPerColumn]);
                        po.DrawingParameters = poParameters;

                        operatorCdp.OutputManagerBlock.AddStrip(0, po, po.MainPort, curveParameters);

                        DF.DFController.Get().AddCDP(operatorCdp);

                        positionCounter++;
                    }

                    #endregion // Operator Display Set-up

                }
            }

            #region Layout
            // Prepare a list of all of the display boxes
            List<Control> displayBoxList = new List<Control>();

            // everyone gets "their" box in a list   
            foreach (DF.ScrollingPOC poc in operatorPocs)
            {
                displayBoxList.Add(poc);
            }

            Utilities.Utilities.BuildNestedSplitter(panelOperatorPlotArea.Controls, displayBoxList, System.Windows.Forms.Orientation.Vertical);

            if (panelOperatorPlotArea.Controls[0] is SplitContainer)
            {
                panelOperatorPlotArea.Controls[0].SizeChanged += new System.EventHandler(Utilities.Utilities.SizeChanged_Splitter);
            }

            // With several columns, all of them share one time zoom/pan bar, so they scroll
            // together.
            if (specificSettings.OperatorPlotColumns > 1)
            {
                DF.TimeZoomPanControls tzpc = new DF.TimeZoomPanControls();
                tzpc.Dock = DockStyle.Bottom;
                panelOperatorPlotArea.Controls.Add(tzpc);
                foreach (DF.ScrollingPOC poc in operatorPocs)
                {
                    poc.TimeZoomPanControls = tzpc;
                }
            }

            subjectPoc.Dock = DockStyle.Fill;

            panelSubjectPlotArea.Controls.Clear();
            panelSubjectPlotArea.Controls.Add(subjectPoc);

            #endregion Layout

            // The Y-axis settings below are applied after PrepForRun and read the axis's current
            // top value.
            DF.DFController.Get().PrepForRun();

            #region Apply Y-Axis Settings

            // This is skipped when no sensor has subject settings. The drag bar sits at
            // TargetContraction percent of the axis top. Example: 30 on an axis up to 2.0 gives
            // 0.6.
            if (poBarBase != null)
            {
                // Autoscale only pins the bottom of the axis at 0, and only when every channel is
                // normalized.
                if (specificSettings.SubjectAxisSettings.Autoscale)
                {
                    if (isAtLeastOneStripNormalizable)
                    {
                        poBarBase.BandYAxis.SetNewSampleValues(0, poBarBase.BandYAxis.LastSampleValue, false);
                    }
                }
                else
                {
                    poBarBase.BandYAxis.SetNewSampleValues(specificSettings.SubjectAxisSettings.YMin, specificSettings.SubjectAxisSettings.YMax, false);
                }

                ((DF.POBarGraph)poBarBase).ShowDragBar = true;
                ((DF.POBarGraph)poBarBase).DragBarValue = (float)((specificSettings.TargetContraction / 100.0d) * poBarBase.BandYAxis.LastSampleValue);
            }
            #endregion

            // Each operator column is synchronised and fitted on its own, then set to zoom factor
            // 1.
            foreach (DF.PipelineOutputContainerBase poc in operatorPocs)
            {
                WelrilixTaskRunner.SynchTimeAxisPositionZoomAndCTI(new DF.PipelineOutputContainerBase[] { poc });
                WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[] { poc });
                poc.TimeAxis.SetZoomFactor(1.0, false, Utilities.SampleTime.Zero, false);
            }

            WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[] { subjectPoc });

            return true;
        }

        /// <summary>
        /// Matches by user-assigned name, so a different sensor object with the same name still
        /// counts as a match.
        /// </summary>
        private bool FindMatchIn(DF.SensorBase sensorToMatch, DF.SensorList possibleMatches)
        {
            foreach (DF.SensorBase possibleMatch in possibleMatches)
            {
                if (sensorToMatch.SameUserAssignedNameAs(possibleMatch))
                {
                    return true;
                }
            }

            return false;
        }

        public override void PreStartDF()
        {
            base.PreStartDF();

            WelrilixBarFeedbackTaskSettings settings = (WelrilixBarFeedbackTaskSettings)mSettings;

            // The run is tagged as bar feedback and committed, and its length is taken from the
            // settings, before the data flow starts.
            mMainTest.RepRun.Props.Add("Type", "BarFeedback");
            mMainTest.RepRun.CommitModifications();
            mMainTest.TCD.RepDuration = settings.RunTime;

            ShowOperatorText("Subject will maintain level.");
            ShowSubjectText("Get ready");

            // The custom action stays disabled until PostStopDF enables it again.
            buttonCustomAction.Enabled = false;
        }

        public override void FirstSampleAcquired()
        {
            base.FirstSampleAcquired();

            WelrilixBarFeedbackTaskSettings settings = (WelrilixBarFeedbackTaskSettings)mSettings;

            // The countdown is one second shorter than the initial delay and never below 0.
            // Example: 5 gives 4, and 0 stays 0.
            countdownLabelOperator.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));
            countdownLabelSubject.StartTimer(Math.Max(settings.InitialDelaySec - 1, 0));

            countdownLabelOperator.IndicatorColor = System.Drawing.Color.Red;
            countdownLabelSubject.IndicatorColor = System.Drawing.Color.Red;
        }

        public override void PostStopDF()
        {
            base.PostStopDF();

            buttonCustomAction.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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

        private void countdownLabelOperator_CountdownDone(object sender, EventArgs e)
        {
            ShowSubjectText("Maintain target");
            countdownLabelOperator.IndicatorColor = System.Drawing.Color.Lime;
            countdownLabelSubject.IndicatorColor = System.Drawing.Color.Lime;
        }
    }
}
