/*
 * Defines a protocol task with no options whose only rule is its position in the protocol.
 * Validate reports an error unless this task is the last entry in the task list, and the settings
 * UI is just a label saying there is nothing to configure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CydeTec.WelrilixTaskSettingsUI;

namespace CydeTec
{
    [Serializable]
    public class CydeTecExportTaskSettings : WelrilixTaskSettings
    {
        public CydeTecExportTaskSettings()
            : base()
        {
            RestoreDefault();
        }
        public override void RestoreDefault() { }
        public override System.Windows.Forms.Control GetSettingsUI(CydeTecMain mainTest)
        {
            return new Label() { Text = "This task has no user-configurable settings", AutoSize = true };
        }
        public override List<string> Validate(CydeTecMain mainTest)
        {
            List<string> errors = new List<string>();

            // With four tasks and this one at index 2, the index 2 differs from Count - 1 = 3, so
            // the error is added. If this task is absent, IndexOf gives -1, which matches Count -
            // 1 only when the list is empty.
            if (mainTest.TCD.WelrilixTasks.IndexOf(this) != mainTest.TCD.WelrilixTasks.Count - 1)
            {
                errors.Add(Name + " must be the last task in the protocol.");
            }

            return errors;
        }
        public override string GetDescription()
        {
            return "Export Task";
        }

        public override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.test_export; }
        }
    }
}
