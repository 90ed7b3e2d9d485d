/*
 * Settings for a trajectory-following task that records from one decomposition sensor, with the
 * MVC taken from a chosen MVC task. Validate clears a sensor that is no longer in the PCC. It then
 * reports a missing sensor, an MVC task that is absent or later in the protocol, and a trajectory
 * file that is empty or fails to read. GetDescription reads the sensor name directly, so it
 * expects Validate to have passed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DF;

namespace CydeTec
{
    [Serializable]
    public class WelrilixDataCollectTrajectoryTaskSettings : WelrilixTaskSettings
    {             
        public string TrajectoryFile;
        public SensorWelrilix SensorForAcquire;
        public WelrilixAcquireMvcTaskSettings MVCTask;
        public int RunTime;
        public int InitialDelaySec;
        public bool ShowWholeTrajectory;


        public WelrilixDataCollectTrajectoryTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        /// <summary>
        /// Defaults cover only timing, a 30 s run with no delay; the file, sensor, MVC task and
        /// ShowWholeTrajectory keep their values.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 30;
            InitialDelaySec = 0;
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixDataCollectTrajectoryTSUI(mainTest, this);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();

            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForAcquire))
            {
                SensorForAcquire = null;
            }

            if (SensorForAcquire == null)
            {
                errors.Add(Name + " does not specify a decomposition sensor.");
            }

            // Check if the specified MVC exists before this task
            int MVCTaskIndex = mainTest.TCD.WelrilixTasks.IndexOf(MVCTask);
            // Only the exact MVCTask reference is looked up, with no equivalence fallback.
            if (MVCTaskIndex == -1)
            {
                errors.Add(Name + " does not specify where to obtain the MVC from.");
            }
            else if (MVCTaskIndex > mainTest.TCD.WelrilixTasks.IndexOf(this))
            {
                errors.Add("The MVC must be obtained before " + Name + " is run.");
            }

            if (string.IsNullOrEmpty(TrajectoryFile))
            {
                errors.Add(Name + " does not specify a trajectory.");
            }
            else
            {
                try
                {
                    // Parsed only as a check. Any exception becomes the one error message, and the
                    // parsed result is not kept.
                    SyntheticWaveformDescriptor.ReadFromFile(TrajectoryFile);
                }
                catch
                {
                    errors.Add("Specified trajectory file does not exist or is of the wrong format.");
                }
            }

            return errors;
        }

        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Sensor = " + SensorForAcquire.UserAssignedName);
            sb.AppendLine("Run time = " + RunTime);
            sb.AppendLine("Initial delay = " + InitialDelaySec);
            sb.AppendLine("Trajectory file = " + TrajectoryFile);

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.trajectory; }
        }
    }
}
