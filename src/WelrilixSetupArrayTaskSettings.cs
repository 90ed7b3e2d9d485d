/*
 * Settings for an array setup task that records from one decomposition sensor, with optional audio
 * output. Validate clears a sensor that has left the PCC and then reports it as missing. The
 * defaults turn audio off and start acquisition immediately.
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
    public class WelrilixSetupArrayTaskSettings : WelrilixTaskSettings
    {
        public SensorWelrilix SensorForAcquire; // Decomposition sensor this task uses for recordings
        public bool UseAudioOut;


        public WelrilixSetupArrayTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        /// <summary>
        /// SensorForAcquire is not touched, so restoring defaults keeps the chosen sensor.
        /// </summary>
        public override void RestoreDefault()
        {
            UseAudioOut = false;
            StartAcqImmediately = true;
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new WelrilixTaskSettingsUI.WelrilixSetupArrayTSUI(mainTest, this);
        }

        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();

            // The sensor is cleared here if it has left the PCC, so the null check below reports
            // it.
            if (!mainTest.TCD.PCC.Sensors.Contains(SensorForAcquire))
            {
                SensorForAcquire = null;
            }

            if (SensorForAcquire == null)
            {
                errors.Add(Name + " does not specify a sensor");
            }

            return errors;
        }

        public override string GetDescription()
        {
            StringBuilder sb = new StringBuilder();

            // SensorForAcquire must be set, as Validate requires.
            sb.AppendLine("Array sensor = " + SensorForAcquire.UserAssignedName);
            if (UseAudioOut)
            {
                sb.AppendLine("Using audio output");
            }
            else
            {
                sb.AppendLine("Not using audio output");
            }

            return sb.ToString();
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.setupdecomp; }
        }
    }
}
