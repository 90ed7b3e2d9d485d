/*
 * Holds per-sensor subject plot options and the settings for a data collection task that follows a
 * trajectory read from a file. SubjectSensorSettings pairs a sensor with its RMS window and
 * optional normalization against an MVC task, and SubjectSensorSettingsList finds an entry by
 * sensor name. The task settings keep the operator and subject sensors, run timing and the
 * trajectory path. Validate prunes sensors missing from the PCC, checks MVC references and their
 * order, and confirms that the trajectory file can be read. As in the bar feedback task, Validate
 * may rebind an MVC reference to an equivalent task in the protocol.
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
    public class SubjectSensorSettings
    {
        /// <summary>
        /// Read from application preferences each time an entry is created, so a later change to
        /// the default does not alter existing entries.
        /// </summary>
        public double RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
        public SensorBase Sensor;
        public bool UseNormalization;
        public WelrilixAcquireMvcTaskSettings MVCSettings; // Which MVC task to get the specified MVC from
        public WelrilixTaskSettings.TimeUnit RMSWindowTimeUnit; // Whether RMS window is specified in points or units of time



        /// <summary>
        /// Gives one of three results: not normalized, normalized against a named task, or
        /// normalized with no task chosen, which covers a null MVCSettings.
        /// </summary>
        public string GetDescription()
        {
            if (UseNormalization)
            {
                if (MVCSettings != null)
                {
                    return "Normalized against " + MVCSettings.Name;
                }
                else
                {
                    return "Normalized against unspecified task";
                }
            }
            else
            {
                return "Not normalized";
            }
        }
    }

    [Serializable]    
    public class SubjectSensorSettingsList : List<SubjectSensorSettings>
    {
        /// <summary>
        /// Matches by user-assigned name rather than by object identity, so a different SensorBase
        /// instance with the same name finds the entry. Returns the first match, or null when
        /// nothing matches or the list is empty.
        /// </summary>
        public SubjectSensorSettings FindSettingsForSensor(SensorBase inSensorBase)
        {
            
            foreach (SubjectSensorSettings s in this)
            {
                if (s.Sensor.SameUserAssignedNameAs(inSensorBase))
                {
                    return s;
                }
            }
            return null;
        }
    }




    [Serializable]
    public class WelrilixDataCollectComplexTaskSettings : WelrilixTaskSettings
    {
        /// <summary>
        /// Path of the trajectory file; Validate requires it to be non-empty and readable.
        /// </summary>
        public string TrajectoryFile;

        public SensorList SensorsForOperator;
        public int OperatorPlotColumns;

        public SubjectSensorSettingsList SensorSettingsForSubject;

        public int RunTime;
        public int InitialDelaySec; // Time before trajectory, allow subject to prepare
        public Utilities.YAxisSettings SubjectAxisSettings; // How to configure the Y-axis on the data collect plot

        /// <summary>
        /// Not touched by RestoreDefault, so it keeps its value across a restore.
        /// </summary>
        public bool ShowWholeTrajectory;


        public WelrilixDataCollectComplexTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        /// <summary>
        /// Defaults are a 30 s run with no initial delay and one operator plot column. Both sensor
        /// lists and the axis settings are replaced with new empty instances, and TrajectoryFile is
        /// left unchanged.
        /// </summary>
        public override void RestoreDefault()
        {
            RunTime = 30;
            InitialDelaySec = 0;
            SensorsForOperator = new SensorList();
            SensorSettingsForSubject = new SubjectSensorSettingsList();
            OperatorPlotColumns = 1;
            SubjectAxisSettings = new Utilities.YAxisSettings();
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixDataCollectComplexTSUI(mainTest, this);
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
                    // Stepping back makes the next pass check the item that shifted into index i.
                    i--;
                }
            }

            // Verify that sensors specified in subject plots still exist
            for (int i = 0; i < SensorSettingsForSubject.Count; i++)
            {
                SubjectSensorSettings s = SensorSettingsForSubject[i];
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
                        // Falls back to an equivalent task in the protocol and, on a match, stores
                        // that instance in place of the old reference.
                        MVCTaskIndex = mainTest.TCD.WelrilixTasks.IndexOfEquivalent(setting.MVCSettings);
                        if (MVCTaskIndex != -1)
                        {
                            setting.MVCSettings = mainTest.TCD.WelrilixTasks[MVCTaskIndex] as WelrilixAcquireMvcTaskSettings;
                        }
                    }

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


            // A null path and an empty path are both reported as no trajectory.
            if (string.IsNullOrEmpty(TrajectoryFile))
            {
                errors.Add(Name + " does not specify a trajectory.");
            }
            else
            {
                try
                {
                    // The descriptor is read only to prove that the file parses, and the result is
                    // discarded. Any exception, whether from a missing file or a bad format,
                    // becomes the single error below.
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

            sb.AppendLine("Run time = " + RunTime);
            sb.AppendLine("Initial delay = " + InitialDelaySec);

            sb.AppendLine("Trajectory file = " + TrajectoryFile);

            // Fewer than 10 operator sensors are listed by name; from 10 upward, only the count is
            // written.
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
            get { return Properties.Resources.trajectory_complex; }
        }
    }
}
