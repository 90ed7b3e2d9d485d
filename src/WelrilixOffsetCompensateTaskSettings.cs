/*
 * Settings for an offset compensation task with nothing to configure. Validate always returns an
 * empty list, the settings UI is only a label, and the single default turns StartAcqImmediately
 * on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DF;

namespace CydeTec
{
    [Serializable]
    public class WelrilixOffsetCompensateTaskSettings : WelrilixTaskSettings
    {
        public WelrilixOffsetCompensateTaskSettings()
            : base()
        {
            RestoreDefault();
        }

        public override void RestoreDefault()
        {
            // Set on every RestoreDefault call, including the one in the constructor.
            StartAcqImmediately = true;
        }


        public override Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new Label() { Text = "This task has no user-configurable settings", AutoSize = true };
        }


        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();

            return errors;
        }

        public override string GetDescription()
        {
            return "Offset Compensation";
        }

        public override Bitmap Icon
        {
            get { return Properties.Resources.offset_compensate; }
        }
    }
}
