/*
 * Edits one sensor's settings by choosing between normalizing with an MVC task and using an RMS
 * window. The two-argument constructor copies the settings into the controls, listing only MVC
 * tasks whose feedback sensor has the same user-assigned name. Each handler then writes its
 * control's value straight back into that same settings object, so edits take effect at once with
 * no separate commit step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Base;
using DF;
using UIHelpers;

namespace CydeTec.WelrilixUI
{
    public partial class ChooseMVCorRMS : UserControl
    {
        // Data members
        SubjectSensorSettings mSettings;


        public ChooseMVCorRMS()
        {
            InitializeComponent();
        }


        public ChooseMVCorRMS( SubjectSensorSettings inSettings, WelrilixTaskSettingsList possibleMVCTasks)
        {
            InitializeComponent();

            // Assigned before any control is set, because setting the checked states, selected
            // item and index below can raise the handlers, which write into mSettings.
            mSettings = inSettings;

            // Force sensors hide only the width and unit inputs; the group box itself stays
            // visible and checkable.
            if (inSettings.Sensor is SensorForce) {
                this.labelWindow.Text = "No RMS for Force";
                this.textBoxRMSwidth.Visible = false;
                this.comboBoxWindowUnit.Visible = false;
                this.labelWindowUnit.Visible = false;
            }

            this.checkableGroupBoxUseNormalization.Checked =  inSettings.UseNormalization;
            this.checkableGroupBoxNoNormalization.Checked = !inSettings.UseNormalization;

            // enable MVC settings for any MVC Task that uses the same sensor for feedback
            comboBoxMVCFrom.Items.Clear();
            foreach (WelrilixTaskSettings settings in possibleMVCTasks) {
                WelrilixAcquireMvcTaskSettings d = settings as WelrilixAcquireMvcTaskSettings;
                if ( (d != null) &&
                     (d.SensorForFeedback != null) &&
                     (d.SensorForFeedback.SameUserAssignedNameAs( inSettings.Sensor ))) {
                    comboBoxMVCFrom.Items.Add(d);
                }
            }

            // Left unset when null, so the combo starts with no selection and the stored value is
            // not touched.
            if (inSettings.MVCSettings != null) comboBoxMVCFrom.SelectedItem = inSettings.MVCSettings;

            this.textBoxRMSwidth.Text = inSettings.RMSWindowLength.ToString();
            // The enum value is used as a list index, so its order must match the items "seconds"
            // (0) and "points" (1).
            this.comboBoxWindowUnit.SelectedIndex = (int) inSettings.RMSWindowTimeUnit;
        }


        private void comboBoxMVCFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSettings.MVCSettings = (WelrilixAcquireMvcTaskSettings) comboBoxMVCFrom.SelectedItem;
        }

        private void textBoxRMSwidth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try {
                double RMSwidth = Convert.ToDouble( textBoxRMSwidth.Text );

                // Written as !(x > 0) so that NaN is rejected as well as zero and negatives; for
                // example, "0" flashes the box and cancels, keeping focus there.
                if (!(RMSwidth > 0)) {
                    throw new Exception();
                }

                mSettings.RMSWindowLength =  RMSwidth;
            }
            catch (Exception) {
                Sysout.FlashControl( this.textBoxRMSwidth );
                e.Cancel = true;
            }
        }




        private void comboBoxWindowUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            mSettings.RMSWindowTimeUnit = (WelrilixTaskSettings.TimeUnit) comboBoxWindowUnit.SelectedIndex;
        }






        /// <summary>
        /// Both group boxes share this handler, and it reads only the Use Normalization box, so the
        /// result is the same whichever box raised it.
        /// </summary>
        private void checkableGroupBoxUseNormalization_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.UseNormalization = checkableGroupBoxUseNormalization.Checked;
        }
    }
}
