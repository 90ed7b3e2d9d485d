namespace CydeTec
{
    partial class SubjectOperatorPane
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

        private UIHelpers.UserSelectorControl subjectSelector;
        private UIHelpers.UserSelectorControl operatorSelector;
        private UIHelpers.EditOneUserCtrl editOneSubjectCtrl;
        private UIHelpers.EditOneUserCtrl editOneOperatorCtrl;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonUpdateOperator;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button buttonUpdateSubject;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonUpdateSubject = new System.Windows.Forms.Button();
            this.editOneSubjectCtrl = new UIHelpers.EditOneUserCtrl();
            this.subjectSelector = new UIHelpers.UserSelectorControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.editOneOperatorCtrl = new UIHelpers.EditOneUserCtrl();
            this.operatorSelector = new UIHelpers.UserSelectorControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonUpdateOperator = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(579, 462);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.flowLayoutPanel2);
            this.tabPage1.Controls.Add(this.editOneSubjectCtrl);
            this.tabPage1.Controls.Add(this.subjectSelector);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(571, 433);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Test Subject";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.buttonUpdateSubject);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(3, 387);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Padding = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel2.Size = new System.Drawing.Size(565, 43);
            this.flowLayoutPanel2.TabIndex = 9;
            // 
            // buttonUpdateSubject
            // 
            this.buttonUpdateSubject.Location = new System.Drawing.Point(477, 8);
            this.buttonUpdateSubject.Name = "buttonUpdateSubject";
            this.buttonUpdateSubject.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdateSubject.TabIndex = 0;
            this.buttonUpdateSubject.Text = "Update";
            this.buttonUpdateSubject.UseVisualStyleBackColor = true;
            this.buttonUpdateSubject.Click += new System.EventHandler(this.buttonUpdateSubject_Click);
            // 
            // editOneSubjectCtrl
            // 
            this.editOneSubjectCtrl.DirtyFlag = false;
            this.editOneSubjectCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editOneSubjectCtrl.Location = new System.Drawing.Point(3, 51);
            this.editOneSubjectCtrl.Margin = new System.Windows.Forms.Padding(2);
            this.editOneSubjectCtrl.Name = "editOneSubjectCtrl";
            this.editOneSubjectCtrl.ReadOnly = false;
            this.editOneSubjectCtrl.Size = new System.Drawing.Size(565, 379);
            this.editOneSubjectCtrl.TabIndex = 6;
            this.editOneSubjectCtrl.UserItem = null;
            this.editOneSubjectCtrl.EditOneUserControlChanged += new UIHelpers.EditOneUserCtrl.EditOneUserControlEventHandler(this.editOneSubjectCtrl_EditOneUserControlChanged);
            // 
            // subjectSelector
            // 
            this.subjectSelector.DisplayedUsersFilter = UIHelpers.UserSelectorControl.UserFilter.FILTER_NONE;
            this.subjectSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.subjectSelector.Location = new System.Drawing.Point(3, 3);
            this.subjectSelector.Name = "subjectSelector";
            this.subjectSelector.Size = new System.Drawing.Size(565, 48);
            this.subjectSelector.TabIndex = 4;
            this.subjectSelector.TheLabel = "Test Subject";
            this.subjectSelector.SelectedIndexChanged += new System.EventHandler(this.subjectSelector_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.editOneOperatorCtrl);
            this.tabPage2.Controls.Add(this.operatorSelector);
            this.tabPage2.Controls.Add(this.flowLayoutPanel1);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(523, 418);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Test Operator";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // editOneOperatorCtrl
            // 
            this.editOneOperatorCtrl.DirtyFlag = false;
            this.editOneOperatorCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editOneOperatorCtrl.Location = new System.Drawing.Point(3, 51);
            this.editOneOperatorCtrl.Margin = new System.Windows.Forms.Padding(2);
            this.editOneOperatorCtrl.Name = "editOneOperatorCtrl";
            this.editOneOperatorCtrl.ReadOnly = false;
            this.editOneOperatorCtrl.Size = new System.Drawing.Size(517, 321);
            this.editOneOperatorCtrl.TabIndex = 7;
            this.editOneOperatorCtrl.UserItem = null;
            this.editOneOperatorCtrl.EditOneUserControlChanged += new UIHelpers.EditOneUserCtrl.EditOneUserControlEventHandler(this.editOneOperatorCtrl_EditOneUserControlChanged);
            // 
            // operatorSelector
            // 
            this.operatorSelector.DisplayedUsersFilter = UIHelpers.UserSelectorControl.UserFilter.FILTER_NONE;
            this.operatorSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.operatorSelector.Location = new System.Drawing.Point(3, 3);
            this.operatorSelector.Name = "operatorSelector";
            this.operatorSelector.Size = new System.Drawing.Size(517, 48);
            this.operatorSelector.TabIndex = 5;
            this.operatorSelector.TheLabel = "Test Operator";
            this.operatorSelector.SelectedIndexChanged += new System.EventHandler(this.operatorSelector_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonUpdateOperator);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 372);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(517, 43);
            this.flowLayoutPanel1.TabIndex = 8;
            // 
            // buttonUpdateOperator
            // 
            this.buttonUpdateOperator.Location = new System.Drawing.Point(429, 8);
            this.buttonUpdateOperator.Name = "buttonUpdateOperator";
            this.buttonUpdateOperator.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdateOperator.TabIndex = 0;
            this.buttonUpdateOperator.Text = "Update";
            this.buttonUpdateOperator.UseVisualStyleBackColor = true;
            this.buttonUpdateOperator.Click += new System.EventHandler(this.buttonUpdateOperator_Click);
            // 
            // SubjectOperatorPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabControl1);
            this.Name = "SubjectOperatorPane";
            this.Size = new System.Drawing.Size(682, 542);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
