/*
 * Edits a WelrilixTaskSettings object in place through three tabs: a task-specific control
 * supplied by the host, a prompt editor and general acquisition settings. SetFirstTab must run
 * before the user touches any control, because it stores the settings object that every change
 * handler writes into, then copies the settings into the controls. Each handler writes its change
 * straight into the settings or into the selected prompt; nothing is buffered. The prompt editor
 * keeps listBoxPrompts item i matched to mSettings.PromptList[i] and uses the list box's selected
 * index to choose which prompt the detail controls edit. While a prompt is loaded into those
 * controls, their change handlers are detached so the load does not write back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DF;
using Base;
using UIHelpers;
using Utilities;

namespace CydeTec.WelrilixUI
{
    /// <summary>
    /// This is a UI container to hold the various tabs and settings for a
    /// welrilix task, as well as the task-specific controls.
    /// </summary>
    public partial class TabbedSettingsContainer : UserControl
    {
        /// <summary>
        /// Null until SetFirstTab; every handler dereferences it, so the control must not be used
        /// before that call.
        /// </summary>
        private WelrilixTaskSettings mSettings = null;

        public TabbedSettingsContainer()
        {
            InitializeComponent();
            // EM_SETCUEBANNER sets the grey hint text that a Win32 edit control shows while it is
            // empty; reading Handle creates the window first so the message has a target.
            Utilities.Utilities.SendMessageStr(textBoxPromptSound.Handle, Utilities.Unsafe.NativeMethods.EM_SETCUEBANNER, 0, "Double-click to select an audio file");
        }

        /// <summary>
        /// Add new settings to the container
        /// </summary>
        /// <param name="inTaskSettingsCtrl">The task settings control.  It will be added to Tab1 </param>
        /// <param name="inSettings">Task settings to be controlled</param>
        public void SetFirstTab(Control inTaskSettingsCtrl, WelrilixTaskSettings inSettings)
        {
            // The settings are stored before the controls are filled, because setting control
            // values raises their change handlers, which write into mSettings.
            mSettings = inSettings;
            UpdateUIFromSettings();

            Size oldSize = ultraTabControl1.Size;
            ultraTabPageControl1.Controls.Add(inTaskSettingsCtrl);
            Utilities.Utilities.AttachCenteringEvents(inTaskSettingsCtrl);
            // The tab control and this control are sized the same way and only ever grow. For a
            // 500x300 task control the result is max(486, 610) x max(229, 310) = 610x310. For a
            // 300x200 control, 410x210 is smaller than the current 486x229, so the size stays the
            // same.
            ultraTabControl1.Size = new Size(Math.Max(oldSize.Width, inTaskSettingsCtrl.Width + 100 + 10), Math.Max(oldSize.Height, inTaskSettingsCtrl.Height + 10));
            this.Size = new Size(Math.Max(oldSize.Width, inTaskSettingsCtrl.Width + 100 + 10), Math.Max(oldSize.Height, inTaskSettingsCtrl.Height + 10));
        }

        /// <summary>
        /// This populates the UI controls with the settings from the task.
        /// </summary>
        private void UpdateUIFromSettings()
        {
           // NumericUpDown throws if Value falls outside Minimum..Maximum, so NumReps must be 1 to
           // 1000 and the start delay 0 to 1000. The delay's fractional part is dropped by the int
           // cast.
           numericUpDownReps.Value = mSettings.NumReps;
           checkBoxStartAcq.Checked = mSettings.StartAcqImmediately;
           checkBoxContinue.Checked = mSettings.ContinueToNextTaskAuto;
           numericUpDownStartDelay.Value = (int)mSettings.StartDelaySec;

           comboBoxStartTrig.Items.Clear();
           comboBoxStopTrig.Items.Clear();
           // Each input subsystem can offer a start trigger, a stop trigger or both, and its
           // provider name is added to the matching combo. The settings later store these names as
           // plain strings.
           foreach (InputSubsystemBase subsystem in DFController.Get().DFHardwareInputBlock.SubsystemList)
           {
            IStartTriggerProvider startProvider = subsystem as IStartTriggerProvider;
            IStopTriggerProvider stopProvider = subsystem as IStopTriggerProvider;
            if (startProvider != null)
            {
                comboBoxStartTrig.Items.Add(startProvider.StartTriggerProviderName());
            }
            if (stopProvider != null)
            {
                comboBoxStopTrig.Items.Add(stopProvider.StopTriggerProviderName());
            }
           }
           // SelectedItem matches by string equality. A null or unknown provider name leaves the
           // index at -1, and the next lines then fall back to the first entry.
           comboBoxStartTrig.SelectedItem = mSettings.StartTriggerProvider;
           comboBoxStopTrig.SelectedItem = mSettings.StopTriggerProvider;

           if (comboBoxStartTrig.SelectedIndex == -1 && comboBoxStartTrig.Items.Count > 0)
              comboBoxStartTrig.SelectedIndex = 0;
           if (comboBoxStopTrig.SelectedIndex == -1 && comboBoxStopTrig.Items.Count > 0)
              comboBoxStopTrig.SelectedIndex = 0;
           // The checkboxes are set after the combos are filled. If a box changes from unchecked
           // to checked, its handler copies the combo's current selection into the settings. That
           // selection may be the fallback first entry rather than the stored name.
           checkBoxStartTrig.Checked = (mSettings.StartTriggerProvider != null);
           checkBoxStopTrig.Checked = (mSettings.StopTriggerProvider != null);

           checkBoxCountdown.Checked = mSettings.CountdownAfterStop;
           textBoxCountdown.Enabled = mSettings.CountdownAfterStop;
           // TimeSpan.ToString gives the HH:MM:SS form, e.g. 90 seconds shows as 00:01:30.
           textBoxCountdown.Text = mSettings.CountdownAfterStopTime.ToString();

           checkBoxUseDefaultPrompt.Checked = mSettings.UseDefaultPrompts;
           PopulatePromptListBox();
        }

        /// <summary>
        /// The decimal value is cast to int. This works because the control holds whole numbers
        /// within the range set in the designer.
        /// </summary>
        private void numericUpDownReps_ValueChanged(object sender, EventArgs e)
        {
            mSettings.NumReps = (int)numericUpDownReps.Value;
        }

        private void checkBoxStartAcq_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.StartAcqImmediately = checkBoxStartAcq.Checked;
        }

        private void checkBoxContinue_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.ContinueToNextTaskAuto = checkBoxContinue.Checked;
        }

        private void numericUpDownStartDelay_ValueChanged(object sender, EventArgs e)
        {
            mSettings.StartDelaySec = (int)numericUpDownStartDelay.Value;
        }

        /// <summary>
        /// A null provider is what UpdateUIFromSettings reads back as "no trigger". Unchecking
        /// therefore clears the trigger, and checking takes whatever the combo currently shows.
        /// </summary>
        private void checkBoxStartTrig_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStartTrig.Checked)
            {
                comboBoxStartTrig.Enabled = true;
                mSettings.StartTriggerProvider = (String)comboBoxStartTrig.SelectedItem;
            }
            else
            {
                comboBoxStartTrig.Enabled = false;
                mSettings.StartTriggerProvider = null;
            }
        }

        private void checkBoxStopTrig_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStopTrig.Checked)
            {
                comboBoxStopTrig.Enabled = true;
                mSettings.StopTriggerProvider = (String)comboBoxStopTrig.SelectedItem;
            }
            else
            {
                comboBoxStopTrig.Enabled = false;
                mSettings.StopTriggerProvider = null;
            }
        }

        /// <summary>
        /// The selection is stored only while the trigger is enabled. Otherwise choosing an entry
        /// in a disabled-trigger state would turn a null provider back into a name.
        /// </summary>
        private void comboBoxStartTrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkBoxStartTrig.Checked)
                mSettings.StartTriggerProvider = (String)comboBoxStartTrig.SelectedItem;
        }

        private void comboBoxStopTrig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkBoxStopTrig.Checked)
                mSettings.StopTriggerProvider = (String)comboBoxStopTrig.SelectedItem;
        }

        private void checkBoxCountdown_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.CountdownAfterStop = checkBoxCountdown.Checked;
            textBoxCountdown.Enabled = mSettings.CountdownAfterStop;
        }

        /// <summary>
        /// A whole number is read as seconds, so "90" becomes 00:01:30. Other text goes to
        /// TimeSpan.Parse, so "1:30:00" becomes 1 h 30 min. Either way the box is rewritten in
        /// canonical form. If parsing throws, the settings keep their old value, the box flashes
        /// and e.Cancel keeps the focus in the box.
        /// </summary>
        private void textBoxCountdown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int seconds;
                if (!Int32.TryParse(textBoxCountdown.Text, out seconds))
                {
                    TimeSpan duration = TimeSpan.Parse(textBoxCountdown.Text);
                    mSettings.CountdownAfterStopTime = duration;
                }
                else
                {
                    mSettings.CountdownAfterStopTime = new TimeSpan(0, 0, seconds);
                }

                textBoxCountdown.Text = mSettings.CountdownAfterStopTime.ToString();
            }
            catch (Exception)
            {
                Sysout.FlashControl(textBoxCountdown);
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Prompting-related functions
        /// </summary>
        private void PopulatePromptListBox()
        {
            // Clearing the items resets the selection to -1. A null PromptList is replaced with an
            // empty list so the Add, RemoveAt and indexing in the other handlers have a list to
            // work on.
            listBoxPrompts.Items.Clear();
            if (mSettings.PromptList == null)
                mSettings.PromptList = new WelrilixPromptInfoList();
            // Items are added in PromptList order, which is what lets the selected index address
            // PromptList directly.
            foreach (WelrilixPromptInfo info in mSettings.PromptList)
            {
                listBoxPrompts.Items.Add(info.ToString());
            }
            // Default prompts leave the list without a selection, as checking the box does.
            if (listBoxPrompts.Items.Count > 0 && !mSettings.UseDefaultPrompts)
                listBoxPrompts.SelectedIndex = 0;
            else
                listBoxPrompts.SelectedIndex = -1;

            //Force a data update to happen
            listBoxPrompts_SelectedIndexChanged(this, new EventArgs());
        }

        /// <summary>
        /// Rewrites each item's text in place so edits show in the list at once. The selection
        /// handler is detached so the rewrite cannot rerun it, which would reload the detail
        /// controls from the prompt in the middle of an edit. This assumes the list box already
        /// holds one item per prompt.
        /// </summary>
        private void RefreshListBoxPrompt()
        {
            listBoxPrompts.SelectedIndexChanged -= new System.EventHandler(listBoxPrompts_SelectedIndexChanged);
            for (int i = 0; i < mSettings.PromptList.Count; i++)
            {
                listBoxPrompts.Items[i] = mSettings.PromptList[i].ToString();
            }
            listBoxPrompts.SelectedIndexChanged += new System.EventHandler(listBoxPrompts_SelectedIndexChanged);
        }
        /// <summary>
        /// The selection is cleared under default prompts or when the list is empty. The final call
        /// then disables the text boxes, the time box and the sound group according to that
        /// selection, so their Enabled state follows the selection rather than only the checkbox.
        /// </summary>
        private void checkBoxUseDefaultPrompt_CheckedChanged(object sender, EventArgs e)
        {
            mSettings.UseDefaultPrompts = checkBoxUseDefaultPrompt.Checked;
            if (mSettings.UseDefaultPrompts || mSettings.PromptList.Count == 0)
                listBoxPrompts.SelectedIndex = -1;
            else
                listBoxPrompts.SelectedIndex = 0;
            listBoxPrompts.Enabled = !mSettings.UseDefaultPrompts;
            buttonAddPrompt.Enabled = !mSettings.UseDefaultPrompts;
            buttonDelPrompt.Enabled = !mSettings.UseDefaultPrompts;
            numericUpDownPromptTime.Enabled = !mSettings.UseDefaultPrompts;
            checkableGroupBoxSound.Enabled = !mSettings.UseDefaultPrompts;
            listBoxPrompts_SelectedIndexChanged(this, new EventArgs());

        }

        /// <summary>
        /// A new prompt is timed one second after the latest existing one: times 2 and 5 give 6,
        /// and an empty list gives 1. After the rebuild the first prompt is selected, not the new
        /// one.
        /// </summary>
        private void buttonAddPrompt_Click(object sender, EventArgs e)
        {
            WelrilixPromptInfo newPrompt = new WelrilixPromptInfo();
            float maxTime = 0;
            foreach (WelrilixPromptInfo info in mSettings.PromptList)
            {
                maxTime = Math.Max(maxTime, info.TimeSec);
            }
            newPrompt.TimeSec = maxTime + 1;
            mSettings.PromptList.Add(newPrompt);
            PopulatePromptListBox();
        }

        /// <summary>
        /// Does nothing with no selection. Otherwise it removes the matching PromptList entry,
        /// since the indices line up, and rebuilds the list.
        /// </summary>
        private void buttonDelPrompt_Click(object sender, EventArgs e)
        {
            if (listBoxPrompts.SelectedIndex == -1)
                return;
            mSettings.PromptList.RemoveAt(listBoxPrompts.SelectedIndex);
            PopulatePromptListBox();
        }

        /// <summary>
        /// The detail controls are enabled only while a prompt is selected. The early return keeps
        /// index -1 from ever being used to index PromptList.
        /// </summary>
        private void listBoxPrompts_SelectedIndexChanged(object sender, EventArgs e)
        {

            bool selectedIndexValid = listBoxPrompts.SelectedIndex != -1;

            textBoxOpPrompt.Enabled = selectedIndexValid;
            textBoxSubPrompt.Enabled = selectedIndexValid;
            numericUpDownPromptTime.Enabled = selectedIndexValid;
            checkableGroupBoxSound.Enabled = selectedIndexValid;

            if (!selectedIndexValid)
            {
                return;
            }

            // These handlers are detached because the assignments below would otherwise rewrite
            // the prompt. For example, checking radioButtonTTS would set AudioFile to null.
            checkableGroupBoxSound.CheckedChanged -= new System.EventHandler(checkableGroupBoxSound_CheckedChanged);
            textBoxOpPrompt.TextChanged -= new System.EventHandler(textBoxOpPrompt_TextChanged);
            textBoxSubPrompt.TextChanged -= new System.EventHandler(textBoxSubPrompt_TextChanged);
            radioButtonPlayFile.CheckedChanged -= new System.EventHandler(radioButtonPlayFile_CheckedChanged);
            radioButtonTTS.CheckedChanged -= new System.EventHandler(radioButtonTTS_CheckedChanged);
            numericUpDownPromptTime.ValueChanged -= new System.EventHandler(numericUpDownPromptTime_ValueChanged);

            // The controls start from "no sound, TTS radio" and are then overridden. Radio buttons
            // in the same group box uncheck each other, so checking Play File clears TTS. For
            // AudioFile "a.wav" with UseTTS false, the group is checked, Play File is chosen and
            // the path is shown. With AudioFile null and UseTTS false, the group stays unchecked
            // and the path box is empty.
            checkableGroupBoxSound.Checked = false;
            radioButtonTTS.Checked = true;

            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            textBoxOpPrompt.Text = info.OperatorPromptText;
            textBoxSubPrompt.Text = info.SubjectPromptText;

            //Audio is special
            if (info.AudioFile == null)
            {
                radioButtonPlayFile.Checked = false;
                textBoxPromptSound.Enabled = false;
                textBoxPromptSound.Text = "";

            }
            else
            {
                checkableGroupBoxSound.Checked = true;
                radioButtonPlayFile.Checked = true;
                textBoxPromptSound.Enabled = true;
                textBoxPromptSound.Text = info.AudioFile;
            }
            // UseTTS is applied after the file branch, so a prompt with both set shows as TTS.
            if (info.UseTTS)
            {
                checkableGroupBoxSound.Checked = true;
                radioButtonTTS.Checked = true;
            }

            // The time is shown in whole seconds; any fraction in TimeSec is dropped.
            numericUpDownPromptTime.Value = (int)info.TimeSec;

            checkableGroupBoxSound.CheckedChanged += new System.EventHandler(checkableGroupBoxSound_CheckedChanged);
            textBoxOpPrompt.TextChanged += new System.EventHandler(textBoxOpPrompt_TextChanged);
            textBoxSubPrompt.TextChanged += new System.EventHandler(textBoxSubPrompt_TextChanged);
            radioButtonPlayFile.CheckedChanged += new System.EventHandler(radioButtonPlayFile_CheckedChanged);
            radioButtonTTS.CheckedChanged += new System.EventHandler(radioButtonTTS_CheckedChanged);
            numericUpDownPromptTime.ValueChanged += new System.EventHandler(numericUpDownPromptTime_ValueChanged);
         }

        /// <summary>
        /// Turning sound on for a prompt with neither a file nor TTS defaults it to TTS. Turning it
        /// off clears both settings. Checking radioButtonTTS can itself run
        /// radioButtonTTS_CheckedChanged and set UseTTS true, so UseTTS is set to false only after
        /// that line.
        /// </summary>
        private void checkableGroupBoxSound_CheckedChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];

            if (checkableGroupBoxSound.Checked)
            {
                if (info.AudioFile == null && info.UseTTS == false)
                {
                    radioButtonTTS.Checked = true;
                    info.AudioFile = null;
                    info.UseTTS = true;
                    textBoxPromptSound.Enabled = false;
                }
            }
            else
            {
                radioButtonTTS.Checked = true;
                info.AudioFile = null;
                info.UseTTS = false;
            }
            RefreshListBoxPrompt();
        }

        /// <summary>
        /// Like the other per-prompt handlers, this relies on its control being disabled while
        /// nothing is selected, because index -1 would throw.
        /// </summary>
        private void textBoxOpPrompt_TextChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            info.OperatorPromptText = textBoxOpPrompt.Text;
            RefreshListBoxPrompt();
        }

        private void textBoxSubPrompt_TextChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            info.SubjectPromptText = textBoxSubPrompt.Text;
            RefreshListBoxPrompt();
        }

        private void numericUpDownPromptTime_ValueChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            // Stores whole seconds only, because of the int cast.
            info.TimeSec = (int)numericUpDownPromptTime.Value;
            RefreshListBoxPrompt();
        }

        /// <summary>
        /// A non-null AudioFile is what the selection handler reads as file mode. Choosing Play
        /// File therefore sets it to "" until a file is picked, and leaving file mode sets it back
        /// to null.
        /// </summary>
        private void radioButtonPlayFile_CheckedChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (radioButtonPlayFile.Checked)
            {
                info.AudioFile = "";
                info.UseTTS = false;
                textBoxPromptSound.Enabled = true;
            }
            else
            {
                info.AudioFile = null;
                textBoxPromptSound.Enabled = false;
            }

            RefreshListBoxPrompt();
        }

        /// <summary>
        /// Choosing TTS drops any file path. Leaving TTS only clears the flag, because the Play
        /// File handler sets AudioFile itself.
        /// </summary>
        private void radioButtonTTS_CheckedChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (radioButtonTTS.Checked)
            {
                info.AudioFile = null;
                info.UseTTS = true;
                textBoxPromptSound.Enabled = false;
            }
            else
                info.UseTTS = false;

            RefreshListBoxPrompt();
        }

        /// <summary>
        /// The path is stored in the prompt first. It is then written to the box with TextChanged
        /// detached, because that handler would otherwise rewrite the text from the prompt.
        /// </summary>
        private void textBoxPromptSound_DoubleClick(object sender, EventArgs e)
        {
            if (!textBoxPromptSound.Enabled)
                return;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
                info.AudioFile = openFileDialog1.FileName;
                textBoxPromptSound.TextChanged -= new System.EventHandler(textBoxPromptSound_TextChanged);
                textBoxPromptSound.Text = openFileDialog1.FileName;
                textBoxPromptSound.TextChanged += new System.EventHandler(textBoxPromptSound_TextChanged);
            }
        }

        /// <summary>
        /// Forces the box to show the stored path, so typing cannot change it and only the file
        /// dialog can. The nested TextChanged that this assignment raises sets the same text again,
        /// which ends the recursion.
        /// </summary>
        private void textBoxPromptSound_TextChanged(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (info.AudioFile == null)
            {
                textBoxPromptSound.Text = "";
                return;
            }
            textBoxPromptSound.Text = info.AudioFile;
        }

        /// <summary>
        /// TTS speaks the subject prompt text. A file is played in the background with the Visual
        /// Basic audio player. A failure to play, such as a missing or empty path, is reported as
        /// an error message instead of being thrown.
        /// </summary>
        private void buttonPlaySound_Click(object sender, EventArgs e)
        {
            WelrilixPromptInfo info = mSettings.PromptList[listBoxPrompts.SelectedIndex];
            if (info.UseTTS)
            {
                UIHelpers.TextToSpeech.Get().SpeakText(info.SubjectPromptText);
            }
            if (info.AudioFile != null)
            {
                try
                {
                    Microsoft.VisualBasic.Devices.Audio player = new Microsoft.VisualBasic.Devices.Audio();
                    player.Play(info.AudioFile, Microsoft.VisualBasic.AudioPlayMode.Background);
                }
                catch (Exception ex)
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "Can't play sound: " + ex.Message);

                }
            }
        }
    }
}
