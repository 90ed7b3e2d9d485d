namespace CydeTec
{
  partial class CydeTecConfigEditor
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CydeTecConfigEditor));
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.buttonBack = new System.Windows.Forms.Button();
      this.buttonNext = new System.Windows.Forms.Button();
      this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
      this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
      this.treeView1 = new System.Windows.Forms.TreeView();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.panel1 = new System.Windows.Forms.Panel();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.sensorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.changeColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.reassignChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeAllSensorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
      this.ultraExpandableGroupBox1.SuspendLayout();
      this.ultraExpandableGroupBoxPanel1.SuspendLayout();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.White;
      this.imageList1.Images.SetKeyName(0, "add16.png");
      this.imageList1.Images.SetKeyName(1, "avanti16.png");
      this.imageList1.Images.SetKeyName(2, "user16.png");
      this.imageList1.Images.SetKeyName(3, "hwconfig16.png");
      this.imageList1.Images.SetKeyName(4, "protocol16.png");
      this.imageList1.Images.SetKeyName(5, "generic_treenode.png");
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.2F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.6F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0.2F));
      this.tableLayoutPanel1.Controls.Add(this.buttonBack, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.buttonNext, 2, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 360);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(805, 75);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // buttonBack
      // 
      this.buttonBack.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonBack.Location = new System.Drawing.Point(13, 13);
      this.buttonBack.Name = "buttonBack";
      this.buttonBack.Size = new System.Drawing.Size(151, 49);
      this.buttonBack.TabIndex = 0;
      this.buttonBack.Text = "< Back";
      this.buttonBack.UseVisualStyleBackColor = true;
      this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
      // 
      // buttonNext
      // 
      this.buttonNext.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonNext.Image = global::CydeTec.Properties.Resources.run_test_sm;
      this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonNext.Location = new System.Drawing.Point(641, 13);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Size = new System.Drawing.Size(151, 49);
      this.buttonNext.TabIndex = 1;
      this.buttonNext.Text = "Start Test >";
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // ultraExpandableGroupBox1
      // 
      appearance1.BackColor = System.Drawing.SystemColors.Control;
      this.ultraExpandableGroupBox1.ContentAreaAppearance = appearance1;
      this.ultraExpandableGroupBox1.ContentPadding.Bottom = 10;
      this.ultraExpandableGroupBox1.ContentPadding.Left = 10;
      this.ultraExpandableGroupBox1.ContentPadding.Right = 10;
      this.ultraExpandableGroupBox1.ContentPadding.Top = 10;
      this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
      this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(206, 350);
      this.ultraExpandableGroupBox1.ExpansionIndicatorCollapsed = global::CydeTec.Properties.Resources.chevron_right;
      this.ultraExpandableGroupBox1.ExpansionIndicatorExpanded = global::CydeTec.Properties.Resources.chevron_left;
      appearance2.FontData.BoldAsString = "True";
      appearance2.FontData.SizeInPoints = 10F;
      this.ultraExpandableGroupBox1.HeaderAppearance = appearance2;
      this.ultraExpandableGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.LeftInsideBorder;
      this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
      this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(206, 350);
      this.ultraExpandableGroupBox1.TabIndex = 2;
      this.ultraExpandableGroupBox1.Text = "Configuration Tree";
      this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
      this.ultraExpandableGroupBox1.ExpandedStateChanged += new System.EventHandler(this.ultraExpandableGroupBox1_ExpandedStateChanged);
      // 
      // ultraExpandableGroupBoxPanel1
      // 
      this.ultraExpandableGroupBoxPanel1.Controls.Add(this.treeView1);
      this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(34, 12);
      this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
      this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(160, 326);
      this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
      // 
      // treeView1
      // 
      this.treeView1.BackColor = System.Drawing.SystemColors.Control;
      this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeView1.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.Name, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.treeView1.HideSelection = false;
      this.treeView1.HotTracking = true;
      this.treeView1.ImageIndex = 0;
      this.treeView1.ImageList = this.imageList1;
      this.treeView1.Location = new System.Drawing.Point(0, 0);
      this.treeView1.Name = "treeView1";
      this.treeView1.SelectedImageIndex = 0;
      this.treeView1.Size = new System.Drawing.Size(160, 326);
      this.treeView1.TabIndex = 0;
      this.treeView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseClick);
      this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(10, 10);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.ultraExpandableGroupBox1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.panel1);
      this.splitContainer1.Size = new System.Drawing.Size(805, 350);
      this.splitContainer1.SplitterDistance = 206;
      this.splitContainer1.TabIndex = 3;
      // 
      // panel1
      // 
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(595, 350);
      this.panel1.TabIndex = 0;
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sensorToolStripMenuItem,
            this.changeColorToolStripMenuItem,
            this.reassignChannelsToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.removeAllSensorsToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(182, 136);
      // 
      // sensorToolStripMenuItem
      // 
      this.sensorToolStripMenuItem.Enabled = false;
      this.sensorToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.sensorToolStripMenuItem.Name = "sensorToolStripMenuItem";
      this.sensorToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
      this.sensorToolStripMenuItem.Text = "Sensor:";
      // 
      // changeColorToolStripMenuItem
      // 
      this.changeColorToolStripMenuItem.Image = global::CydeTec.Properties.Resources.change_color;
      this.changeColorToolStripMenuItem.Name = "changeColorToolStripMenuItem";
      this.changeColorToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
      this.changeColorToolStripMenuItem.Text = "Change Color...";
      this.changeColorToolStripMenuItem.Click += new System.EventHandler(this.changeColorToolStripMenuItem_Click);
      // 
      // reassignChannelsToolStripMenuItem
      // 
      this.reassignChannelsToolStripMenuItem.Name = "reassignChannelsToolStripMenuItem";
      this.reassignChannelsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
      this.reassignChannelsToolStripMenuItem.Text = "Reassign Channels...";
      this.reassignChannelsToolStripMenuItem.Click += new System.EventHandler(this.reassignChannelsToolStripMenuItem_Click);
      // 
      // removeToolStripMenuItem
      // 
      this.removeToolStripMenuItem.Image = global::CydeTec.Properties.Resources.delete_test_config;
      this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
      this.removeToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
      this.removeToolStripMenuItem.Text = "Remove Sensor";
      this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
      // 
      // removeAllSensorsToolStripMenuItem
      // 
      this.removeAllSensorsToolStripMenuItem.Name = "removeAllSensorsToolStripMenuItem";
      this.removeAllSensorsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
      this.removeAllSensorsToolStripMenuItem.Text = "Remove All Sensors";
      this.removeAllSensorsToolStripMenuItem.Click += new System.EventHandler(this.removeAllSensorsToolStripMenuItem_Click);
      // 
      // CydeTecConfigEditor
      // 
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "CydeTecConfigEditor";
      this.Padding = new System.Windows.Forms.Padding(10);
      this.Size = new System.Drawing.Size(825, 445);
      this.tableLayoutPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
      this.ultraExpandableGroupBox1.ResumeLayout(false);
      this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Button buttonBack;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.ImageList imageList1;
    private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
    private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
    private System.Windows.Forms.TreeView treeView1;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem changeColorToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem reassignChannelsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sensorToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem removeAllSensorsToolStripMenuItem;
  }
}
