namespace CydeTec
{
    partial class CydeTecPane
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.slidingPanel1 = new UIHelpers.SlidingPanel();
            this.cydeTecConfigManager1 = new CydeTec.CydeTecConfigManager(mMainTest);
            this.cydeTecConfigEditor1 = new CydeTec.CydeTecConfigEditor(mMainTest);
            this.cydeTecRun1 = new CydeTec.CydeTecRun(mMainTest);
            this.breadcrumbNavigationPanel1 = new UIHelpers.BreadcrumbNavigationPanel();
            this.slidingPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // slidingPanel1
            // 
            this.slidingPanel1.Controls.Add(this.cydeTecConfigManager1);
            this.slidingPanel1.Controls.Add(this.cydeTecConfigEditor1);
            this.slidingPanel1.Controls.Add(this.cydeTecRun1);
            this.slidingPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slidingPanel1.DrawControls = true;
            this.slidingPanel1.Location = new System.Drawing.Point(0, 27);
            this.slidingPanel1.Name = "slidingPanel1";
            this.slidingPanel1.Size = new System.Drawing.Size(800, 337);
            this.slidingPanel1.TabIndex = 2;
            // 
            // cydeTecConfigManager1
            // 
            this.cydeTecConfigManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cydeTecConfigManager1.Location = new System.Drawing.Point(0, 0);
            this.cydeTecConfigManager1.Name = "cydeTecConfigManager1";
            this.cydeTecConfigManager1.Padding = new System.Windows.Forms.Padding(10);
            this.cydeTecConfigManager1.Size = new System.Drawing.Size(800, 337);
            this.cydeTecConfigManager1.TabIndex = 1;
            // 
            // cydeTecConfigEditor1
            // 
            this.cydeTecConfigEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cydeTecConfigEditor1.IsQuickRun = false;
            this.cydeTecConfigEditor1.Location = new System.Drawing.Point(722, 226);
            this.cydeTecConfigEditor1.Name = "cydeTecConfigEditor1";
            this.cydeTecConfigEditor1.Padding = new System.Windows.Forms.Padding(10);
            this.cydeTecConfigEditor1.Size = new System.Drawing.Size(512, 370);
            this.cydeTecConfigEditor1.TabIndex = 2;
            // 
            // cydeTecRun1
            // 
            this.cydeTecRun1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cydeTecRun1.Location = new System.Drawing.Point(517, 168);
            this.cydeTecRun1.Name = "cydeTecRun1";
            this.cydeTecRun1.Padding = new System.Windows.Forms.Padding(10);
            this.cydeTecRun1.Size = new System.Drawing.Size(782, 381);
            this.cydeTecRun1.TabIndex = 3;
            // 
            // breadcrumbNavigationPanel1
            // 
            this.breadcrumbNavigationPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.breadcrumbNavigationPanel1.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.Name, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.breadcrumbNavigationPanel1.Location = new System.Drawing.Point(0, 0);
            this.breadcrumbNavigationPanel1.Name = "breadcrumbNavigationPanel1";
            this.breadcrumbNavigationPanel1.Size = new System.Drawing.Size(800, 27);
            this.breadcrumbNavigationPanel1.TabIndex = 3;
            // 
            // CydeTecPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.slidingPanel1);
            this.Controls.Add(this.breadcrumbNavigationPanel1);
            this.Name = "CydeTecPane";
            this.Size = new System.Drawing.Size(800, 364);
            this.slidingPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private CydeTecConfigManager cydeTecConfigManager1;
        private UIHelpers.SlidingPanel slidingPanel1;
        private CydeTecConfigEditor cydeTecConfigEditor1;
        private CydeTecRun cydeTecRun1;
        private UIHelpers.BreadcrumbNavigationPanel breadcrumbNavigationPanel1;
    }
}
