/*
 * Settings for a monitoring setup task that shows one feedback sensor to the operator as the raw
 * signal, as RMS, or as both overlaid. RestoreDefault takes the RMS window from application
 * preferences in seconds, selects the overlaid style and starts acquisition immediately. Validate
 * clears a feedback sensor that is missing from the PCC and then reports it as unset.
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
    public class WelrilixSetupMonitoringTaskSettings : WelrilixTaskSettings
    {
        /// <summary>
        /// Used only when OperatorPlotStyle is RMS or Overlaid; GetDescription leaves it out for
        /// Raw.
        /// </summary>
        public double RMSWindowLength;
        public bool UseSlewRateLimiting;
        public TimeUnit RMSWindowTimeUnit; // Whether RMS window is specified in points or units of time
        public PlotStyle OperatorPlotStyle;
        public SensorBase SensorForFeedback;


        public WelrilixSetupMonitoringTaskSettings()
            : base()
        {
            RestoreDefault();
        }


        /// <summary>
        /// SensorForFeedback and UseSlewRateLimiting are not touched, so both keep their values
        /// across a restore.
        /// </summary>
        public override void RestoreDefault()
        {
            RMSWindowTimeUnit = TimeUnit.Seconds;
            RMSWindowLength = Base.AppPrefs.Get().Prefs.DefaultRmsWindowWidth;
            OperatorPlotStyle = PlotStyle.Overlaid;            
            StartAcqImmediately = true;
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixSetupMonitoringTSUI(mainTest, this);
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();


            // Clearing the sensor here lets the null check below report a sensor that has left the
            // PCC.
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
            get { return Properties.Resources.setupandverifyaux; }
        }

        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Feedback sensor = " + SensorForFeedback.UserAssignedName);
            // Each of the three styles writes its own line; a value outside these cases writes no
            // style line.
            switch (OperatorPlotStyle)
            {
                case PlotStyle.Overlaid:
                    sb.AppendLine("Plot style = overlaid");
                    break;
                case PlotStyle.Raw:
                    sb.AppendLine("Plot style = raw");
                    break;
                case PlotStyle.RMS:
                    sb.AppendLine("Plot style = RMS");
                    break;
            }
            // Both RMS and Overlaid involve the RMS trace, so both print the window. Any TimeUnit
            // other than Points is labelled "sec".
            if (OperatorPlotStyle != PlotStyle.Raw)
            {
                sb.AppendLine("RMS window = " + RMSWindowLength.ToString() + " " + (RMSWindowTimeUnit == TimeUnit.Points ? "points" : "sec"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// How to plot feedback sensor
        /// </summary>
        public enum PlotStyle
        {
            Raw,     // Plot signal unrefined
            RMS,     // Plot RMS
            Overlaid // Overlay both
        }
    }
}
