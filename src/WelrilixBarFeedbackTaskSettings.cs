/*
 * Settings for a bar feedback task: a target contraction level, run time and start delay, the
 * sensors shown to the operator, and per-sensor subject settings that may normalize against an
 * earlier MVC task. Validate first prunes sensors that are no longer in the PCC from both lists.
 * It then reports an empty operator plot, and any normalized sensor whose MVC task is missing or
 * placed after this task. When an MVC reference is not found directly, an equivalent task in the
 * protocol is looked up and the reference is rebound to it, so Validate can change the stored
 * settings.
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
    public class WelrilixBarFeedbackTaskSettings : WelrilixTaskSettings
    {
        /// <summary>
        /// Target level, printed as a percentage; defaults to 50.
        /// </summary>
        public int TargetContraction;

        public SensorList SensorsForOperator;
        public int OperatorPlotColumns;

        public SubjectSensorSettingsList SensorSettingsForSubject;

        public int RunTime;
        public int InitialDelaySec; // Time before trajectory, allow subject to prepare

        public Utilities.YAxisSettings SubjectAxisSettings; // How to configure the Y-axis on the data collect plot

        public WelrilixBarFeedbackTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        /// <summary>
        /// Replaces both sensor lists and the axis settings with new empty instances, discarding
        /// any selections. The other defaults are a 20 s run, a 5 s delay and one operator plot
        /// column.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 20;
            InitialDelaySec = 5;
            SensorsForOperator = new SensorList();
            SensorSettingsForSubject = new SubjectSensorSettingsList();
            OperatorPlotColumns = 1;
            TargetContraction = 50;
            SubjectAxisSettings = new Utilities.YAxisSettings();
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixBarFeedbackTSUI(mainTest, this);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();


            // Verify that sensors specified in operator plots still exist in the PCC
            for (int i = 0; i < SensorsForOperator.Count; i++)
            {
                SensorBase s = SensorsForOperator[i];
                if (!mainTest.TCD.PCC.Sensors.Contains(s))
                {
                    SensorsForOperator.Remove(s);
                    // Stepping i back after Remove makes the next pass check the item that shifted
                    // into slot i. With [A, B, C] and B missing, B is removed at i = 1, C moves to
                    // index 1, and i returns to 1 after the loop increment.
                    i--;
                }
            }

            // Verify that sensors specified in subject plots still exist
            for (int i = 0; i < SensorSettingsForSubject.Count; i++)
            {
                SubjectSensorSettings s = SensorSettingsForSubject[i];
                // Subject entries are kept or dropped by whether their Sensor is still in the PCC.
                if (!mainTest.TCD.PCC.Sensors.Contains(s.Sensor))
                {
                    SensorSettingsForSubject.Remove(s);
                    i--;
                }
            }

            if (SensorsForOperator.Count == 0)
            {
                errors.Add(Name + " should specify at least one sensor on the operator plot.");
            }

            foreach (SubjectSensorSettings setting in SensorSettingsForSubject)
            {
                if (setting.UseNormalization)
                {
                    // Check if the specified MVC exists before this task
                    int MVCTaskIndex = mainTest.TCD.WelrilixTasks.IndexOf(setting.MVCSettings);
                    if (MVCTaskIndex == -1)
                    {
                        // Fallback for when the stored reference is not in the list. A match
                        // replaces the reference with the protocol's own instance, so a later
                        // IndexOf finds it directly.
                        MVCTaskIndex = mainTest.TCD.WelrilixTasks.IndexOfEquivalent(setting.MVCSettings);
                        if (MVCTaskIndex != -1)
                        {
                            // The as cast yields null if the matched task is not an MVC task, even
                            // though the index is kept.
                            setting.MVCSettings = mainTest.TCD.WelrilixTasks[MVCTaskIndex] as WelrilixAcquireMvcTaskSettings;
                        }
                    }

                    // If this task is not itself in the list, IndexOf(this) is -1, so any MVC task
                    // that was found counts as coming later.
                    if (MVCTaskIndex == -1)
                    {
                        errors.Add(Name + " does not specify where to obtain the MVC from for " + setting.Sensor.UserAssignedName + ".");
                    }
                    else if (MVCTaskIndex > mainTest.TCD.WelrilixTasks.IndexOf(this))
                    {
                        errors.Add("The MVC for " + setting.Sensor.UserAssignedName + " must be obtained before " + Name + " is run.");
                    }
                }
            }

           
            return errors;
        }

        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Run time = " + RunTime);
            sb.AppendLine("Initial delay = " + InitialDelaySec);
            sb.AppendLine("Target contraction = " + TargetContraction + "%");

            // Fewer than 10 operator sensors are listed by name; with 12 sensors, only "12 sensors
            // on operator plot" is written.
            if (SensorsForOperator.Count < 10)
            {
                sb.AppendLine("On operator plot:");
                foreach (SensorBase s in SensorsForOperator)
                {
                    sb.AppendLine("\t" + s.UserAssignedName);
                }
            }
            else
            {
                sb.AppendLine(SensorsForOperator.Count.ToString() + " sensors on operator plot");
            }
            sb.AppendLine("\tPlotted on " + OperatorPlotColumns + " columns");

            if (SensorSettingsForSubject.Count > 0)
            {
                sb.AppendLine("On subject plot (" + SubjectAxisSettings.ToString() + "):");
                foreach (SubjectSensorSettings setting in SensorSettingsForSubject)
                {
                    sb.Append("\t" + setting.Sensor.UserAssignedName + " ");
                    if (setting.UseNormalization)
                    {
                        // Reads MVCSettings.Name directly, so MVCSettings is expected to be set
                        // whenever UseNormalization is true.
                        sb.AppendLine("normalized against " + setting.MVCSettings.Name);
                    }
                    else
                    {
                        sb.AppendLine("not normalized");
                    }
                }
            }

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.bar_feedback; }
        }
    }
}
