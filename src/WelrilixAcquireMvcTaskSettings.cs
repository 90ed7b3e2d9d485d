/*
 * Holds the settings and the acquired results for MVC acquisition tasks. The abstract base keeps
 * the attempt count, attempt time, rest time, feedback sensor and the MVC value and offset filled
 * in during a run. Three subclasses pass a different sensor type (fixed, EMG, force) to the shared
 * settings control, and each has its own icon and small description changes. ResetNewRun clears
 * only the acquired values. Each subclass's Validate drops a feedback sensor that is no longer in
 * the PCC before reporting a missing one, and constructors call RestoreDefault so defaults are in
 * place once an instance exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DF;
using CydeTec.WelrilixTaskSettingsUI;

namespace CydeTec
{

    [Serializable]
    public abstract class WelrilixAcquireMvcTaskSettings : WelrilixTaskSettings
    {
        public int NumberOfAttempts;
        public int AttemptTime;
        public double RestTimeMin;
        public DF.SensorBase SensorForFeedback;
        public float? AcquiredMvcValue; // MVC to be acquired by this task
        public float? AcquiredMvcOffset; // Mvc offset to be acquired by this task
        /// <summary>
        /// Set when the MVC was typed in rather than acquired; cleared by ResetNewRun and reported
        /// by GetDescription.
        /// </summary>
        public bool ManuallyEnteredMVC;

        /// <summary>
        /// Defaults shared by the subclasses: three attempts of three seconds each, with one minute
        /// of rest between them, matching the sec and min labels used in GetDescription.
        /// </summary>
        public override void RestoreDefault()
        {
            NumberOfAttempts = 3;
            AttemptTime = 3;
            RestTimeMin = 1;
        }




        /// <summary>
        /// Clears only the run results: value, offset and the manual flag. Configured counts, times
        /// and the sensor are kept, so a protocol can be rerun without reconfiguring.
        /// </summary>
        public override void ResetNewRun()
        {
            AcquiredMvcValue = null;
            AcquiredMvcOffset = null;
            ManuallyEnteredMVC = false;
        }




        /// <summary>
        /// Builds one line per item; SensorForFeedback must be set, since its name and units are
        /// read without a check.
        /// </summary>
        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();


            sb.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);

            if (AcquiredMvcValue.HasValue)
            {
                // The "g3" format keeps three significant digits, so 123.456 prints as "123" and
                // 1234.5 prints as "1.23E+03".
                sb.AppendLine("MVC Value = " + AcquiredMvcValue.Value.ToString("g3") + " " + SensorForFeedback.Units());
            }
            else
            {
                sb.AppendLine("No MVC value stored.");
            }

            if (AcquiredMvcOffset.HasValue)
            {
                sb.AppendLine("MVC Offset = " + AcquiredMvcOffset.Value.ToString("g3") + " " + SensorForFeedback.Units());
            }
            else
            {
                sb.AppendLine("Mo MVC offset stored.");
            }

            if (ManuallyEnteredMVC)
            {
                sb.AppendLine("MVC was manually entered.");
            }

            sb.AppendLine("Number of attempts = " + NumberOfAttempts);
            sb.AppendLine("Attempt time (sec) = " + AttemptTime);
            sb.AppendLine("Rest time (min) = " + RestTimeMin);

            return sb.ToString();
        }
    }

    [Serializable]
    public class WelrilixFixedMVCTaskSettings : WelrilixAcquireMvcTaskSettings
    {
        public WelrilixFixedMVCTaskSettings()
            : base()
        {
            // This class has no RestoreDefault override, so this call runs the base version and
            // gives the 3 attempts, 3 s and 1 min defaults.
            RestoreDefault();
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            // Every subclass reuses the same settings control; only the sensor type argument
            // changes what it offers.
            return new WelrilixTaskSettingsUI.WelrilixAcquireMvcTSUI(mainTest, this, WelrilixAcquireMvcTSUI.MvcSensorType.Fixed);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();



            // Validate changes state: a sensor that has been removed from the PCC is cleared here,
            // so the null check below reports it. After Validate, SensorForFeedback is either a
            // PCC sensor or null.
            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
            {
                SensorForFeedback = null;
            }

            if (SensorForFeedback == null)
            {
                errors.Add(Name + " does not specify a sensor for feedback");
            }

            return errors;
        }



        /// <summary>
        /// Replaces the base summary and leaves out the attempts, attempt time and rest time lines.
        /// </summary>
        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);


            if (AcquiredMvcValue.HasValue)
            {
                sb.AppendLine("MVC Value = " + AcquiredMvcValue.Value.ToString("g3") + " " + SensorForFeedback.Units());
            }
            else
            {
                sb.AppendLine("No MVC value stored.");
            }

            if (AcquiredMvcOffset.HasValue)
            {
                sb.AppendLine("MVC Offset = " + AcquiredMvcOffset.Value.ToString("g3") + " " + SensorForFeedback.Units());
            }
            else
            {
                sb.AppendLine("Mo MVC offset stored.");
            }

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.mvc_fixed; }
        }
    }

    [Serializable]
    public class WelrilixAcquireMvcRmsTaskSettings : WelrilixAcquireMvcTaskSettings
    {
        /// <summary>
        /// Length of the RMS window, read in the unit given by RMSWindowTimeUnit.
        /// </summary>
        public double RMSWindowLength;
        public TimeUnit RMSWindowTimeUnit; // Whether RMS window is specified in points or units of time
        public bool UseSlewRateLimiting;


        public WelrilixAcquireMvcRmsTaskSettings()
            : base()
        {
            RestoreDefault();
        }


        /// <summary>
        /// Calls the base first so the attempt defaults are kept, then sets the window to the
        /// application's default width, measured in seconds.
        /// </summary>
        public override void RestoreDefault()
        {
            base.RestoreDefault();
            RMSWindowTimeUnit = TimeUnit.Seconds;
            RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
        }

        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixAcquireMvcTSUI(mainTest, this, WelrilixAcquireMvcTSUI.MvcSensorType.EMG);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();


            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
            {
                SensorForFeedback = null;
            }

            if (SensorForFeedback == null)
            {
                errors.Add(Name + " does not specify a sensor for feedback");
            }

            return errors;
        }


        public override string GetDescription()
        {
            // Starts from the full base summary and appends the RMS window. Any TimeUnit other
            // than Points is labelled "sec".
            StringBuilder sb = new StringBuilder(base.GetDescription());

            sb.AppendLine("RMS window = " + RMSWindowLength.ToString() + " " + (RMSWindowTimeUnit == TimeUnit.Points ? "points" : "sec"));

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.mvc_rms; }
        }
    }

    [Serializable]
    public class WelrilixAcquireMvcForceTaskSettings : WelrilixAcquireMvcTaskSettings
    {
        public WelrilixAcquireMvcForceTaskSettings()
            : base()
        {
            // No RestoreDefault override exists here, so only the base attempt defaults apply.
            RestoreDefault();
        }

        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixAcquireMvcTSUI(mainTest, this, WelrilixAcquireMvcTSUI.MvcSensorType.Force);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();


            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForFeedback))
            {
                SensorForFeedback = null;
            }

            if (SensorForFeedback == null)
            {
                errors.Add(Name + " does not specify a sensor for feedback");
            }

            return errors;
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.mvc_force; }
        }
    }
}
