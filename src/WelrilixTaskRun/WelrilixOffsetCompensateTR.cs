/*
 * Measures each channel's resting offset in a short recording and lets the operator subtract the
 * selected offsets from those channels. ConfigureThePipe empties the filter stacks, adds a data
 * path for each description a sensor owns, installs the offset control with its Reset and Save
 * handlers and prepares the run. PreStartDF marks the run and sets the recording length, and
 * PostStopDF averages each channel's samples inside a time window. Save reads the means PostStopDF
 * stored, so it has to follow a finished recording.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DF;
using UIHelpers;
using Utilities;

namespace CydeTec.WelrilixTaskRun
{
    public class WelrilixOffsetCompensateTR : WelrilixTaskRunner
    {
        /// <summary>
        /// Per-channel means from the last recording, in CDPList order; Save uses the same index to
        /// pick the offset to subtract.
        /// </summary>
        private List<float> m_chanOffset;

        private OffsetCompensateCtrl m_mainCtrl;
        /// <summary>
        /// The averaging window starts this many seconds into the recording, so the early samples
        /// are left out of the mean.
        /// </summary>
        private const int            QUIET_TIME_SEC = 1;
        private const int            REC_TIME_SEC = 3;

        public WelrilixOffsetCompensateTR()
        {
        }

        public WelrilixOffsetCompensateTR(CydeTecMain mainTest, WelrilixOffsetCompensateTaskSettings settings)
            : base (mainTest, settings)
        {
            InitializeComponent();
        }

        public override bool ConfigureThePipe ()
        {
            base.ConfigureThePipe();
            WelrilixTCD cfg = mMainTest.TCD;
            PipelineConfigurationCollection pipeSettings = cfg.PCC;
            WelrilixOffsetCompensateTaskSettings settings = (WelrilixOffsetCompensateTaskSettings)mSettings;

            ///////////////////////////////////////////////////////////////////////////////////////
            //              B. THE PIPELINE FILTERS... 
            ///////////////////////////////////////////////////////////////////////////////////////
            
            DFController.Get().DFInputFilterStackBlock.ClearStack();
            // Both stacks are emptied so that no filter left on them alters the samples being
            // averaged.
            DFController.Get ().DFOutputFilterStackBlock.ClearStack();
            // CDP are source - to data - destination input triplet
            //
            foreach (SensorBase sensor in pipeSettings.Sensors)
            {
                foreach (CDPDescription pipeElement in sensor.OwnedCDPDs)
                {
                    ChannelDataPath cdp = pipeElement.MakeCDP();
                    DFController.Get().AddCDP(cdp);
                }
            }

            //create UI - special

            panelOperatorPlotArea.Controls.Clear();
            m_mainCtrl = new OffsetCompensateCtrl();
            // The control is new on each configuration, so its handlers are attached once per
            // control.
            m_mainCtrl.ButtonReset.Click += new EventHandler(ResetButtonClicked);
            m_mainCtrl.ButtonSave.Click += new EventHandler(SaveButtonClicked);
            panelOperatorPlotArea.Controls.Add(m_mainCtrl);

            Utilities.Utilities.AttachCenteringEvents(m_mainCtrl);

            m_mainCtrl.SetStatus ("Preparing to collect offset data", true);

            panelSubjectPlotArea.Controls.Clear();

            DFController.Get().PrepForRun();

            return true;
        }

        public override void PreStartDF ()
        {
            base.PreStartDF ();
            mMainTest.RepRun.Props.Add ("Type", "OffsetCompensate");
            mMainTest.RepRun.CommitModifications ();
            // The recording length equals REC_TIME_SEC, which is also where PostStopDF's averaging
            // window ends.
            mMainTest.TCD.RepDuration = REC_TIME_SEC;

            m_mainCtrl.SetStatus ("Acquiring offset data...", true);

            ShowOperatorText ("Place all sensors in a zero-offset position.");
            ShowSubjectText ("Relax");

        }

        public override void PostStopDF ()
        {
            base.PostStopDF ();


            List<string> ids = new List<string>();
            List<string> units = new List<string>();
            m_chanOffset = new List<float>();
            List<float> stdev = new List<float>();

            // Start of the window in samples, for example 1 s × 1000 Hz gives 1000.
            SampleTime quiet = new SampleTime(QUIET_TIME_SEC * DFController.Get().SampleRate);
            // The window ends at REC_TIME_SEC, e.g. sample 3000 at 1000 Hz, the end of the recording
            // that RepDuration set in PreStartDF.
            SampleTime record = new SampleTime(REC_TIME_SEC * DFController.Get().SampleRate);

            foreach (ChannelDataPath cdp in DFController.Get().CDPList)
            {
                ChannelBase chan = DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP (cdp);
                // The units come from the sensor of the channel's first owning path.
                SensorBase sensor = chan.OwnerCDPs[0].Sensor;

                ids.Add (chan.OriginChannel.Name);
                units.Add (sensor.UnitsShort (chan));

                SynchronousDataGetter sdg = new SynchronousDataGetter (chan, quiet, record);
                float[] data = sdg.RetrieveData ();
                float sum = 0;
                float sumSqr = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    sum += data[i];
                    sumSqr += data[i]*data[i];
                }
                // The mean is sum / count, for example samples 2, 4 and 6 give 12 / 3 = 4.
                m_chanOffset.Add (sum/data.Length);
                // The variance is the mean of squares minus the squared mean: 56/3 − 16 ≈ 2.67, so
                // the deviation is about 1.63. Math.Max turns a small negative value from float
                // rounding into 0 before the square root.
                stdev.Add ((float)Math.Sqrt(Math.Max(0, sumSqr/data.Length - Math.Pow(sum/data.Length, 2))));
            }

            m_mainCtrl.SetStatus ("Select channels to update the offset and click Save", false);
            // The four lists are parallel to CDPList, so row i of the control maps to path i.
            m_mainCtrl.FillList (ids, units, m_chanOffset, stdev);

        }

        private void SaveButtonClicked (object sender, EventArgs e)
        {
            List<bool> checks = m_mainCtrl.Checkmarks;
            for(int i=0; i<checks.Count; i++)
            {
                if (checks[i])
                {
                    // The offset is subtracted from the current ExternalOffset, so saving the same
                    // checked rows twice subtracts the offset twice.
                    DFController.Get().DFStorageManagerBlock.GetSTMChanForCDP (DFController.Get().CDPList[i]).OriginChannel.ExternalOffset -= m_chanOffset[i];
                }
            }
        }

        private void ResetButtonClicked (object sender, EventArgs e)
        {
            // Every channel's ExternalOffset goes back to 0, which drops all earlier compensations
            // and not only the last Save.
            for (int i = 0; i < DFController.Get().CDPList.Count; i++)
                DFController.Get ().DFStorageManagerBlock.GetSTMChanForCDP (DFController.Get().CDPList[i]).OriginChannel.ExternalOffset = 0;
        }


        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
        }
        #endregion
    }
}
