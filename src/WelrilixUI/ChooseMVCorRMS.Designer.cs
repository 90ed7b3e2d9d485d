namespace CydeTec.WelrilixUI
{
    partial class ChooseMVCorRMS
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkableGroupBoxUseNormalization = new UIHelpers.CheckableGroupBox();
            this.comboBoxMVCFrom = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkableGroupBoxNoNormalization = new UIHelpers.CheckableGroupBox();
            this.textBoxRMSwidth = new System.Windows.Forms.TextBox();
            this.labelWindow = new System.Windows.Forms.Label();
            this.comboBoxWindowUnit = new System.Windows.Forms.ComboBox();
            this.labelWindowUnit = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.checkableGroupBoxUseNormalization.SuspendLayout();
            this.checkableGroupBoxNoNormalization.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.checkableGroupBoxUseNormalization, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkableGroupBoxNoNormalization, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(423, 86);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // checkableGroupBoxUseNormalization
            // 
            this.checkableGroupBoxUseNormalization.CheckableType = UIHelpers.CheckableType.RadioButton;
            this.checkableGroupBoxUseNormalization.Controls.Add(this.comboBoxMVCFrom);
            this.checkableGroupBoxUseNormalization.Controls.Add(this.label1);
            this.checkableGroupBoxUseNormalization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkableGroupBoxUseNormalization.Location = new System.Drawing.Point(3, 3);
            this.checkableGroupBoxUseNormalization.Name = "checkableGroupBoxUseNormalization";
            this.checkableGroupBoxUseNormalization.Size = new System.Drawing.Size(205, 80);
            this.checkableGroupBoxUseNormalization.TabIndex = 0;
            this.checkableGroupBoxUseNormalization.TabStop = false;
            this.checkableGroupBoxUseNormalization.Text = "Use Normalization";
            this.checkableGroupBoxUseNormalization.CheckedChanged += new System.EventHandler(this.checkableGroupBoxUseNormalization_CheckedChanged);
            // 
            // comboBoxMVCFrom
            // 
            this.comboBoxMVCFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMVCFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMVCFrom.FormattingEnabled = true;
            this.comboBoxMVCFrom.Location = new System.Drawing.Point(71, 19);
            this.comboBoxMVCFrom.Name = "comboBoxMVCFrom";
            this.comboBoxMVCFrom.Size = new System.Drawing.Size(128, 21);
            this.comboBoxMVCFrom.TabIndex = 2;
            this.comboBoxMVCFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxMVCFrom_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "MVC From";
            // 
            // checkableGroupBoxNoNormalization
            // 
            this.checkableGroupBoxNoNormalization.CheckableType = UIHelpers.CheckableType.RadioButton;
            this.checkableGroupBoxNoNormalization.Controls.Add(this.textBoxRMSwidth);
            this.checkableGroupBoxNoNormalization.Controls.Add(this.labelWindow);
            this.checkableGroupBoxNoNormalization.Controls.Add(this.comboBoxWindowUnit);
            this.checkableGroupBoxNoNormalization.Controls.Add(this.labelWindowUnit);
            this.checkableGroupBoxNoNormalization.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkableGroupBoxNoNormalization.Location = new System.Drawing.Point(214, 3);
            this.checkableGroupBoxNoNormalization.Name = "checkableGroupBoxNoNormalization";
            this.checkableGroupBoxNoNormalization.Size = new System.Drawing.Size(206, 80);
            this.checkableGroupBoxNoNormalization.TabIndex = 1;
            this.checkableGroupBoxNoNormalization.TabStop = false;
            this.checkableGroupBoxNoNormalization.Text = "No Normalization";
            this.checkableGroupBoxNoNormalization.CheckedChanged += new System.EventHandler(this.checkableGroupBoxUseNormalization_CheckedChanged);
            // 
            // textBoxRMSwidth
            // 
            this.textBoxRMSwidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRMSwidth.Location = new System.Drawing.Point(86, 20);
            this.textBoxRMSwidth.Name = "textBoxRMSwidth";
            this.textBoxRMSwidth.Size = new System.Drawing.Size(114, 20);
            this.textBoxRMSwidth.TabIndex = 4;
            this.textBoxRMSwidth.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRMSwidth_Validating);
            // 
            // labelWindow
            // 
            this.labelWindow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWindow.AutoSize = true;
            this.labelWindow.Location = new System.Drawing.Point(7, 23);
            this.labelWindow.Name = "labelWindow";
            this.labelWindow.Size = new System.Drawing.Size(73, 13);
            this.labelWindow.TabIndex = 2;
            this.labelWindow.Text = "RMS Window";
            // 
            // comboBoxWindowUnit
            // 
            this.comboBoxWindowUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxWindowUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWindowUnit.FormattingEnabled = true;
            this.comboBoxWindowUnit.Items.AddRange(new object[] {
            "seconds",
            "points"});
            this.comboBoxWindowUnit.Location = new System.Drawing.Point(108, 46);
            this.comboBoxWindowUnit.Name = "comboBoxWindowUnit";
            this.comboBoxWindowUnit.Size = new System.Drawing.Size(92, 21);
            this.comboBoxWindowUnit.TabIndex = 5;
            this.comboBoxWindowUnit.SelectedIndexChanged += new System.EventHandler(this.comboBoxWindowUnit_SelectedIndexChanged);
            // 
            // labelWindowUnit
            // 
            this.labelWindowUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWindowUnit.AutoSize = true;
            this.labelWindowUnit.Location = new System.Drawing.Point(7, 49);
            this.labelWindowUnit.Name = "labelWindowUnit";
            this.labelWindowUnit.Size = new System.Drawing.Size(95, 13);
            this.labelWindowUnit.TabIndex = 3;
            this.labelWindowUnit.Text = "RMS Window Unit";
            // 
            // ChooseMVCorRMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ChooseMVCorRMS";
            this.Size = new System.Drawing.Size(423, 86);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.checkableGroupBoxUseNormalization.ResumeLayout(false);
            this.checkableGroupBoxUseNormalization.PerformLayout();
            this.checkableGroupBoxNoNormalization.ResumeLayout(false);
            this.checkableGroupBoxNoNormalization.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UIHelpers.CheckableGroupBox checkableGroupBoxUseNormalization;
        private System.Windows.Forms.ComboBox comboBoxMVCFrom;
        private System.Windows.Forms.Label label1;
        private UIHelpers.CheckableGroupBox checkableGroupBoxNoNormalization;
        private System.Windows.Forms.Label labelWindow;
        private System.Windows.Forms.TextBox textBoxRMSwidth;
        private System.Windows.Forms.ComboBox comboBoxWindowUnit;
        private System.Windows.Forms.Label labelWindowUnit;
    }
}
