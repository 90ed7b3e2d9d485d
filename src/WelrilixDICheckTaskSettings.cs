/*
 * Settings for a short check task that records from one decomposition sensor at a target
 * contraction, using the MVC from a chosen MVC task. Validate clears the sensor if it has left the
 * PCC. It then requires both a sensor and an MVC task that is in the protocol and comes no later
 * than this task.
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
    public class WelrilixDICheckTaskSettings : WelrilixTaskSettings
    {
        public int RunTime;
        public int TargetContraction;
        public SensorWelrilix SensorForAcquire; // Decomposition sensor this task uses for recordings
        public WelrilixAcquireMvcTaskSettings MVCTask; // Which MVC task to get the specified MVC from


        public WelrilixDICheckTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        /// <summary>
        /// Defaults cover only a five-second run at a 20% target; the sensor and MVC task keep
        /// whatever values they had.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 5;
            TargetContraction = 20;
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixDICheckTSUI(mainTest, this);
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
                errors.Add(Name + " does not specify a sensor for feedback");
            }

            // Check if the specified MVC exists before this task
            int MVCTaskIndex = mainTest.TCD.WelrilixTasks.IndexOf(MVCTask);
            // Only the exact MVCTask reference counts here. There is no IndexOfEquivalent fallback
            // like the one used for subject sensor settings, so a task missing from the list gives
            // -1.
            if (MVCTaskIndex == -1)
            {
                errors.Add(Name + " does not specify where to obtain the MVC from.");
            }
            else if (MVCTaskIndex > mainTest.TCD.WelrilixTasks.IndexOf(this))
            {
                errors.Add("The MVC must be obtained before " + Name + " is run.");
            }

            return errors;
        }

        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            // SensorForAcquire must be set, as Validate requires.
            sb.AppendLine("Sensor = " + SensorForAcquire.UserAssignedName);
            sb.AppendLine("Run time = " + RunTime);
            sb.AppendLine("Target contraction = " + TargetContraction + "%");

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.stoplight; }
        }
    }
}
