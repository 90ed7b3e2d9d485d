using CydeTec.WelrilixUI;

namespace CydeTec.WelrilixUI
{
    partial class TabbedSettingsContainer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.checkableGroupBoxSound = new UIHelpers.CheckableGroupBox();
            this.textBoxPromptSound = new System.Windows.Forms.TextBox();
            this.buttonPlaySound = new System.Windows.Forms.Button();
            this.numericUpDownPromptTime = new CydeTec.WelrilixUI.NumberUpDown();
            this.buttonDelPrompt = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonAddPrompt = new System.Windows.Forms.Button();
            this.textBoxSubPrompt = new System.Windows.Forms.TextBox();
            this.listBoxPrompts = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxOpPrompt = new System.Windows.Forms.TextBox();
            this.checkBoxUseDefaultPrompt = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.textBoxCountdown = new System.Windows.Forms.TextBox();
            this.checkBoxCountdown = new System.Windows.Forms.CheckBox();
            this.checkBoxContinue = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownStartDelay = new CydeTec.WelrilixUI.NumberUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxStartAcq = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownReps = new CydeTec.WelrilixUI.NumberUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxStopTrig = new System.Windows.Forms.ComboBox();
            this.comboBoxStartTrig = new System.Windows.Forms.ComboBox();
            this.checkBoxStopTrig = new System.Windows.Forms.CheckBox();
            this.checkBoxStartTrig = new System.Windows.Forms.CheckBox();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.radioButtonTTS = new System.Windows.Forms.RadioButton();
            this.radioButtonPlayFile = new System.Windows.Forms.RadioButton();
            this.ultraTabPageControl3.SuspendLayout();
            this.checkableGroupBoxSound.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPromptTime)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReps)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(400, 225);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.checkableGroupBoxSound);
            this.ultraTabPageControl3.Controls.Add(this.numericUpDownPromptTime);
            this.ultraTabPageControl3.Controls.Add(this.buttonDelPrompt);
            this.ultraTabPageControl3.Controls.Add(this.label7);
            this.ultraTabPageControl3.Controls.Add(this.buttonAddPrompt);
            this.ultraTabPageControl3.Controls.Add(this.textBoxSubPrompt);
            this.ultraTabPageControl3.Controls.Add(this.listBoxPrompts);
            this.ultraTabPageControl3.Controls.Add(this.label6);
            this.ultraTabPageControl3.Controls.Add(this.textBoxOpPrompt);
            this.ultraTabPageControl3.Controls.Add(this.checkBoxUseDefaultPrompt);
            this.ultraTabPageControl3.Controls.Add(this.label5);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(84, 2);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(400, 225);
            // 
            // checkableGroupBoxSound
            // 
            this.checkableGroupBoxSound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkableGroupBoxSound.Controls.Add(this.textBoxPromptSound);
            this.checkableGroupBoxSound.Controls.Add(this.radioButtonPlayFile);
            this.checkableGroupBoxSound.Controls.Add(this.radioButtonTTS);
            this.checkableGroupBoxSound.Controls.Add(this.buttonPlaySound);
            this.checkableGroupBoxSound.Location = new System.Drawing.Point(3, 152);
            this.checkableGroupBoxSound.Name = "checkableGroupBoxSound";
            this.checkableGroupBoxSound.Size = new System.Drawing.Size(394, 70);
            this.checkableGroupBoxSound.TabIndex = 10;
            this.checkableGroupBoxSound.TabStop = false;
            this.checkableGroupBoxSound.Text = "Use Sound";
            // 
            // textBoxPromptSound
            // 
            this.textBoxPromptSound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPromptSound.Location = new System.Drawing.Point(76, 19);
            this.textBoxPromptSound.Name = "textBoxPromptSound";
            this.textBoxPromptSound.Size = new System.Drawing.Size(312, 20);
            this.textBoxPromptSound.TabIndex = 4;
            this.toolTip1.SetToolTip(this.textBoxPromptSound, "Double-click to select an audio file");
            this.textBoxPromptSound.DoubleClick += new System.EventHandler(this.textBoxPromptSound_DoubleClick);
            this.textBoxPromptSound.TextChanged += new System.EventHandler(this.textBoxPromptSound_TextChanged);
            // 
            // buttonPlaySound
            // 
            this.buttonPlaySound.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPlaySound.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPlaySound.Image = global::CydeTec.Properties.Resources.media_playback_start;
            this.buttonPlaySound.Location = new System.Drawing.Point(368, 45);
            this.buttonPlaySound.Name = "buttonPlaySound";
            this.buttonPlaySound.Size = new System.Drawing.Size(20, 20);
            this.buttonPlaySound.TabIndex = 9;
            this.buttonPlaySound.UseVisualStyleBackColor = true;
            this.buttonPlaySound.Click += new System.EventHandler(this.buttonPlaySound_Click);
            // 
            // numericUpDownPromptTime
            // 
            this.numericUpDownPromptTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownPromptTime.Location = new System.Drawing.Point(347, 126);
            this.numericUpDownPromptTime.Name = "numericUpDownPromptTime";
            this.numericUpDownPromptTime.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownPromptTime.TabIndex = 8;
            this.toolTip1.SetToolTip(this.numericUpDownPromptTime, "Time from acquisition start to display the prompt");
            this.numericUpDownPromptTime.ValueChanged += new System.EventHandler(this.numericUpDownPromptTime_ValueChanged);
            // 
            // buttonDelPrompt
            // 
            this.buttonDelPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelPrompt.Location = new System.Drawing.Point(342, 56);
            this.buttonDelPrompt.Name = "buttonDelPrompt";
            this.buttonDelPrompt.Size = new System.Drawing.Size(55, 23);
            this.buttonDelPrompt.TabIndex = 3;
            this.buttonDelPrompt.Text = "Del";
            this.toolTip1.SetToolTip(this.buttonDelPrompt, "Delete selected prompt");
            this.buttonDelPrompt.UseVisualStyleBackColor = true;
            this.buttonDelPrompt.Click += new System.EventHandler(this.buttonDelPrompt_Click);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(297, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Time (s)";
            // 
            // buttonAddPrompt
            // 
            this.buttonAddPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddPrompt.Location = new System.Drawing.Point(341, 26);
            this.buttonAddPrompt.Name = "buttonAddPrompt";
            this.buttonAddPrompt.Size = new System.Drawing.Size(56, 23);
            this.buttonAddPrompt.TabIndex = 2;
            this.buttonAddPrompt.Text = "Add";
            this.toolTip1.SetToolTip(this.buttonAddPrompt, "Add a prompt");
            this.buttonAddPrompt.UseVisualStyleBackColor = true;
            this.buttonAddPrompt.Click += new System.EventHandler(this.buttonAddPrompt_Click);
            // 
            // textBoxSubPrompt
            // 
            this.textBoxSubPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSubPrompt.Location = new System.Drawing.Point(71, 125);
            this.textBoxSubPrompt.Name = "textBoxSubPrompt";
            this.textBoxSubPrompt.Size = new System.Drawing.Size(213, 20);
            this.textBoxSubPrompt.TabIndex = 6;
            this.toolTip1.SetToolTip(this.textBoxSubPrompt, "Prompt to be displayed on the subject screen");
            this.textBoxSubPrompt.TextChanged += new System.EventHandler(this.textBoxSubPrompt_TextChanged);
            // 
            // listBoxPrompts
            // 
            this.listBoxPrompts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPrompts.FormattingEnabled = true;
            this.listBoxPrompts.Location = new System.Drawing.Point(3, 26);
            this.listBoxPrompts.Name = "listBoxPrompts";
            this.listBoxPrompts.Size = new System.Drawing.Size(332, 56);
            this.listBoxPrompts.TabIndex = 1;
            this.listBoxPrompts.SelectedIndexChanged += new System.EventHandler(this.listBoxPrompts_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 130);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Subject";
            // 
            // textBoxOpPrompt
            // 
            this.textBoxOpPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOpPrompt.Location = new System.Drawing.Point(72, 99);
            this.textBoxOpPrompt.Name = "textBoxOpPrompt";
            this.textBoxOpPrompt.Size = new System.Drawing.Size(325, 20);
            this.textBoxOpPrompt.TabIndex = 5;
            this.toolTip1.SetToolTip(this.textBoxOpPrompt, "Prompt to be displayed on the operator screen");
            this.textBoxOpPrompt.TextChanged += new System.EventHandler(this.textBoxOpPrompt_TextChanged);
            // 
            // checkBoxUseDefaultPrompt
            // 
            this.checkBoxUseDefaultPrompt.AutoSize = true;
            this.checkBoxUseDefaultPrompt.Location = new System.Drawing.Point(3, 3);
            this.checkBoxUseDefaultPrompt.Name = "checkBoxUseDefaultPrompt";
            this.checkBoxUseDefaultPrompt.Size = new System.Drawing.Size(152, 17);
            this.checkBoxUseDefaultPrompt.TabIndex = 0;
            this.checkBoxUseDefaultPrompt.Text = "Use task default prompting";
            this.toolTip1.SetToolTip(this.checkBoxUseDefaultPrompt, "Uncheck to define your own prompts.  Otherwise the software default prompts will " +
        "be used.");
            this.checkBoxUseDefaultPrompt.UseVisualStyleBackColor = true;
            this.checkBoxUseDefaultPrompt.CheckedChanged += new System.EventHandler(this.checkBoxUseDefaultPrompt_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Operator";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.textBoxCountdown);
            this.ultraTabPageControl2.Controls.Add(this.checkBoxCountdown);
            this.ultraTabPageControl2.Controls.Add(this.checkBoxContinue);
            this.ultraTabPageControl2.Controls.Add(this.label4);
            this.ultraTabPageControl2.Controls.Add(this.numericUpDownStartDelay);
            this.ultraTabPageControl2.Controls.Add(this.label3);
            this.ultraTabPageControl2.Controls.Add(this.checkBoxStartAcq);
            this.ultraTabPageControl2.Controls.Add(this.label2);
            this.ultraTabPageControl2.Controls.Add(this.label1);
            this.ultraTabPageControl2.Controls.Add(this.numericUpDownReps);
            this.ultraTabPageControl2.Controls.Add(this.groupBox1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(400, 225);
            // 
            // textBoxCountdown
            // 
            this.textBoxCountdown.Location = new System.Drawing.Point(266, 104);
            this.textBoxCountdown.Name = "textBoxCountdown";
            this.textBoxCountdown.Size = new System.Drawing.Size(100, 20);
            this.textBoxCountdown.TabIndex = 11;
            this.textBoxCountdown.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxCountdown_Validating);
            // 
            // checkBoxCountdown
            // 
            this.checkBoxCountdown.AutoSize = true;
            this.checkBoxCountdown.Location = new System.Drawing.Point(9, 106);
            this.checkBoxCountdown.Name = "checkBoxCountdown";
            this.checkBoxCountdown.Size = new System.Drawing.Size(251, 17);
            this.checkBoxCountdown.TabIndex = 10;
            this.checkBoxCountdown.Text = "Countdown when done.  Duration (HH:MM:SS):";
            this.toolTip1.SetToolTip(this.checkBoxCountdown, "When data collection stops, the countdown timers will begin this countdown.  Spec" +
        "ify the time as HH:MM:SS or in seconds.");
            this.checkBoxCountdown.UseVisualStyleBackColor = true;
            this.checkBoxCountdown.CheckedChanged += new System.EventHandler(this.checkBoxCountdown_CheckedChanged);
            // 
            // checkBoxContinue
            // 
            this.checkBoxContinue.AutoSize = true;
            this.checkBoxContinue.Location = new System.Drawing.Point(9, 57);
            this.checkBoxContinue.Name = "checkBoxContinue";
            this.checkBoxContinue.Size = new System.Drawing.Size(183, 17);
            this.checkBoxContinue.TabIndex = 9;
            this.checkBoxContinue.Text = "Continue to next task immediately";
            this.toolTip1.SetToolTip(this.checkBoxContinue, "When checked, the program will move to the next task without allowing review of co" +
        "llected data.");
            this.checkBoxContinue.UseVisualStyleBackColor = true;
            this.checkBoxContinue.CheckedChanged += new System.EventHandler(this.checkBoxContinue_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(163, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "sec after pressing Start";
            // 
            // numericUpDownStartDelay
            // 
            this.numericUpDownStartDelay.Location = new System.Drawing.Point(115, 80);
            this.numericUpDownStartDelay.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownStartDelay.Name = "numericUpDownStartDelay";
            this.numericUpDownStartDelay.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownStartDelay.TabIndex = 7;
            this.toolTip1.SetToolTip(this.numericUpDownStartDelay, "Rest interval between repetitions.");
            this.numericUpDownStartDelay.ValueChanged += new System.EventHandler(this.numericUpDownStartDelay_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(107, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Begin acquiring data ";
            // 
            // checkBoxStartAcq
            // 
            this.checkBoxStartAcq.AutoSize = true;
            this.checkBoxStartAcq.Location = new System.Drawing.Point(9, 34);
            this.checkBoxStartAcq.Name = "checkBoxStartAcq";
            this.checkBoxStartAcq.Size = new System.Drawing.Size(158, 17);
            this.checkBoxStartAcq.TabIndex = 5;
            this.checkBoxStartAcq.Text = "Start acquisition immediately";
            this.toolTip1.SetToolTip(this.checkBoxStartAcq, "When checked, the program will start acquiring as soon as the task is started.");
            this.checkBoxStartAcq.UseVisualStyleBackColor = true;
            this.checkBoxStartAcq.CheckedChanged += new System.EventHandler(this.checkBoxStartAcq_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(103, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "repetition(s)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Acquire";
            // 
            // numericUpDownReps
            // 
            this.numericUpDownReps.Location = new System.Drawing.Point(55, 8);
            this.numericUpDownReps.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownReps.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownReps.Name = "numericUpDownReps";
            this.numericUpDownReps.Size = new System.Drawing.Size(42, 20);
            this.numericUpDownReps.TabIndex = 2;
            this.toolTip1.SetToolTip(this.numericUpDownReps, "Collect this number of identical repetitions.\r\nIf start immediately is selected, " +
        "repetitions will continue automatically.");
            this.numericUpDownReps.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownReps.ValueChanged += new System.EventHandler(this.numericUpDownReps_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.comboBoxStopTrig);
            this.groupBox1.Controls.Add(this.comboBoxStartTrig);
            this.groupBox1.Controls.Add(this.checkBoxStopTrig);
            this.groupBox1.Controls.Add(this.checkBoxStartTrig);
            this.groupBox1.Location = new System.Drawing.Point(9, 141);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(388, 76);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Trigger Inputs";
            // 
            // comboBoxStopTrig
            // 
            this.comboBoxStopTrig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxStopTrig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStopTrig.FormattingEnabled = true;
            this.comboBoxStopTrig.Location = new System.Drawing.Point(154, 44);
            this.comboBoxStopTrig.Name = "comboBoxStopTrig";
            this.comboBoxStopTrig.Size = new System.Drawing.Size(228, 21);
            this.comboBoxStopTrig.TabIndex = 2;
            this.comboBoxStopTrig.SelectedIndexChanged += new System.EventHandler(this.comboBoxStopTrig_SelectedIndexChanged);
            // 
            // comboBoxStartTrig
            // 
            this.comboBoxStartTrig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxStartTrig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStartTrig.FormattingEnabled = true;
            this.comboBoxStartTrig.Location = new System.Drawing.Point(154, 17);
            this.comboBoxStartTrig.Name = "comboBoxStartTrig";
            this.comboBoxStartTrig.Size = new System.Drawing.Size(228, 21);
            this.comboBoxStartTrig.TabIndex = 2;
            this.comboBoxStartTrig.SelectedIndexChanged += new System.EventHandler(this.comboBoxStartTrig_SelectedIndexChanged);
            // 
            // checkBoxStopTrig
            // 
            this.checkBoxStopTrig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxStopTrig.AutoSize = true;
            this.checkBoxStopTrig.Location = new System.Drawing.Point(6, 46);
            this.checkBoxStopTrig.Name = "checkBoxStopTrig";
            this.checkBoxStopTrig.Size = new System.Drawing.Size(118, 17);
            this.checkBoxStopTrig.TabIndex = 1;
            this.checkBoxStopTrig.Text = "Stop on trigger from";
            this.checkBoxStopTrig.UseVisualStyleBackColor = true;
            this.checkBoxStopTrig.CheckedChanged += new System.EventHandler(this.checkBoxStopTrig_CheckedChanged);
            // 
            // checkBoxStartTrig
            // 
            this.checkBoxStartTrig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxStartTrig.AutoSize = true;
            this.checkBoxStartTrig.Location = new System.Drawing.Point(6, 19);
            this.checkBoxStartTrig.Name = "checkBoxStartTrig";
            this.checkBoxStartTrig.Size = new System.Drawing.Size(142, 17);
            this.checkBoxStartTrig.TabIndex = 0;
            this.checkBoxStartTrig.Text = "Wait for a start trigger on";
            this.checkBoxStartTrig.UseVisualStyleBackColor = true;
            this.checkBoxStartTrig.CheckedChanged += new System.EventHandler(this.checkBoxStartTrig_CheckedChanged);
            // 
            // ultraTabControl1
            // 
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.FontData.BoldAsString = "True";
            appearance9.ForeColor = System.Drawing.Color.Blue;
            this.ultraTabControl1.ActiveTabAppearance = appearance9;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            appearance6.BorderColor = System.Drawing.Color.Blue;
            this.ultraTabControl1.SelectedTabAppearance = appearance6;
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(486, 229);
            this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.PropertyPage;
            this.ultraTabControl1.TabIndex = 0;
            this.ultraTabControl1.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowJustified;
            this.ultraTabControl1.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Task Specific";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Prompting";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "General";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.ultraTabControl1.TextOrientation = Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(400, 225);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "*.wav";
            this.openFileDialog1.Filter = "WAV Sounds|*.wav";
            this.openFileDialog1.Title = "Open sound file...";
            // 
            // radioButtonTTS
            // 
            this.radioButtonTTS.AutoSize = true;
            this.radioButtonTTS.Location = new System.Drawing.Point(6, 47);
            this.radioButtonTTS.Name = "radioButtonTTS";
            this.radioButtonTTS.Size = new System.Drawing.Size(98, 17);
            this.radioButtonTTS.TabIndex = 10;
            this.radioButtonTTS.TabStop = true;
            this.radioButtonTTS.Text = "Text-to-Speech";
            this.radioButtonTTS.UseVisualStyleBackColor = true;
            // 
            // radioButtonPlayFile
            // 
            this.radioButtonPlayFile.AutoSize = true;
            this.radioButtonPlayFile.Location = new System.Drawing.Point(6, 20);
            this.radioButtonPlayFile.Name = "radioButtonPlayFile";
            this.radioButtonPlayFile.Size = new System.Drawing.Size(64, 17);
            this.radioButtonPlayFile.TabIndex = 11;
            this.radioButtonPlayFile.TabStop = true;
            this.radioButtonPlayFile.Text = "Play File";
            this.radioButtonPlayFile.UseVisualStyleBackColor = true;
            // 
            // TabbedSettingsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "TabbedSettingsContainer";
            this.Size = new System.Drawing.Size(489, 232);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.checkableGroupBoxSound.ResumeLayout(false);
            this.checkableGroupBoxSound.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPromptTime)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReps)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxStartTrig;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDownStartDelay;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxStartAcq;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownReps;
        private System.Windows.Forms.ComboBox comboBoxStopTrig;
        private System.Windows.Forms.ComboBox comboBoxStartTrig;
        private System.Windows.Forms.CheckBox checkBoxStopTrig;
        private System.Windows.Forms.CheckBox checkBoxContinue;
        private System.Windows.Forms.CheckBox checkBoxUseDefaultPrompt;
        private System.Windows.Forms.TextBox textBoxSubPrompt;
        private System.Windows.Forms.TextBox textBoxOpPrompt;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonDelPrompt;
        private System.Windows.Forms.Button buttonAddPrompt;
        private System.Windows.Forms.ListBox listBoxPrompts;
        private System.Windows.Forms.NumericUpDown numericUpDownPromptTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox textBoxCountdown;
        private System.Windows.Forms.CheckBox checkBoxCountdown;
        private UIHelpers.CheckableGroupBox checkableGroupBoxSound;
        private System.Windows.Forms.TextBox textBoxPromptSound;
        private System.Windows.Forms.Button buttonPlaySound;
        private System.Windows.Forms.RadioButton radioButtonPlayFile;
        private System.Windows.Forms.RadioButton radioButtonTTS;
    }
}
