namespace CydeTec
{
    partial class CydeTecConfigManager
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CydeTecConfigManager));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.doneButton = new System.Windows.Forms.Button();
            this.listViewConfigs = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripNewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDuplicateButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripRenameButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripImportButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripNewProjectButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripUpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripQuickRunButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripFilterText = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripRemoveFiltButton = new System.Windows.Forms.ToolStripButton();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadAndEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickRunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.addMetadataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setEmblemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.starToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purpleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(28, 47);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(266, 10);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(28, 114);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(266, 10);
            this.ultraExplorerBarContainerControl2.TabIndex = 1;
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(28, 181);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(266, 10);
            this.ultraExplorerBarContainerControl3.TabIndex = 2;
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(28, 248);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(266, 10);
            this.ultraExplorerBarContainerControl4.TabIndex = 3;
            // 
            // doneButton
            // 
            this.doneButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.doneButton.Location = new System.Drawing.Point(689, 13);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(220, 49);
            this.doneButton.TabIndex = 6;
            this.doneButton.Text = "Load and Edit >";
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // listViewConfigs
            // 
            this.listViewConfigs.AllowDrop = true;
            this.listViewConfigs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewConfigs.LabelEdit = false;
            this.listViewConfigs.LargeImageList = this.imageList1;
            this.listViewConfigs.Location = new System.Drawing.Point(315, 25);
            this.listViewConfigs.MultiSelect = false;
            this.listViewConfigs.Name = "listViewConfigs";
            this.listViewConfigs.Size = new System.Drawing.Size(607, 388);
            this.listViewConfigs.SmallImageList = this.imageList1;
            this.listViewConfigs.TabIndex = 13;
            this.listViewConfigs.UseCompatibleStateImageBehavior = false;
            this.listViewConfigs.View = System.Windows.Forms.View.Tile;
            this.listViewConfigs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewConfigs_MouseClick);
            this.listViewConfigs.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewConfigs_AfterLabelEdit);
            this.listViewConfigs.SelectedIndexChanged += new System.EventHandler(this.listViewConfigs_SelectedIndexChanged);
            this.listViewConfigs.DoubleClick += new System.EventHandler(this.listViewConfigs_DoubleClick);
            this.listViewConfigs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewConfigs_DragDrop);
            this.listViewConfigs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewConfigs_ColumnClick);
            this.listViewConfigs.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewConfigs_BeforeLabelEdit);
            this.listViewConfigs.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewConfigs_ItemDrag);
            this.listViewConfigs.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewConfigs_DragOver);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Date Created";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Date Modified";
            this.columnHeader3.Width = 200;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "test_config.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNewButton,
            this.toolStripDuplicateButton,
            this.toolStripRenameButton,
            this.toolStripDeleteButton,
            this.toolStripImportButton,
            this.toolStripSeparator3,
            this.toolStripNewProjectButton,
            this.toolStripUpButton,
            this.toolStripSeparator2,
            this.toolStripQuickRunButton,
            this.toolStripSplitButton1,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripFilterText,
            this.toolStripRemoveFiltButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(922, 25);
            this.toolStrip1.TabIndex = 16;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripNewButton
            // 
            this.toolStripNewButton.Image = global::CydeTec.Properties.Resources.new_test_config;
            this.toolStripNewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewButton.Name = "toolStripNewButton";
            this.toolStripNewButton.Size = new System.Drawing.Size(51, 22);
            this.toolStripNewButton.Text = "New";
            this.toolStripNewButton.Click += new System.EventHandler(this.toolStripNewButton_Click);
            // 
            // toolStripDuplicateButton
            // 
            this.toolStripDuplicateButton.Image = global::CydeTec.Properties.Resources.copy_test_config;
            this.toolStripDuplicateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDuplicateButton.Name = "toolStripDuplicateButton";
            this.toolStripDuplicateButton.Size = new System.Drawing.Size(77, 22);
            this.toolStripDuplicateButton.Text = "Duplicate";
            this.toolStripDuplicateButton.Click += new System.EventHandler(this.toolStripDuplicateButton_Click);
            // 
            // toolStripRenameButton
            // 
            this.toolStripRenameButton.Image = global::CydeTec.Properties.Resources.rename_test_config;
            this.toolStripRenameButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRenameButton.Name = "toolStripRenameButton";
            this.toolStripRenameButton.Size = new System.Drawing.Size(70, 22);
            this.toolStripRenameButton.Text = "Rename";
            this.toolStripRenameButton.Click += new System.EventHandler(this.toolStripRenameButton_Click);
            // 
            // toolStripDeleteButton
            // 
            this.toolStripDeleteButton.Image = global::CydeTec.Properties.Resources.delete_test_config;
            this.toolStripDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDeleteButton.Name = "toolStripDeleteButton";
            this.toolStripDeleteButton.Size = new System.Drawing.Size(60, 22);
            this.toolStripDeleteButton.Text = "Delete";
            this.toolStripDeleteButton.Click += new System.EventHandler(this.toolStripDeleteButton_Click);
            // 
            // toolStripImportButton
            // 
            this.toolStripImportButton.Image = global::CydeTec.Properties.Resources.import_config;
            this.toolStripImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripImportButton.Name = "toolStripImportButton";
            this.toolStripImportButton.Size = new System.Drawing.Size(63, 22);
            this.toolStripImportButton.Text = "Import";
            this.toolStripImportButton.Click += new System.EventHandler(this.toolStripImportButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripNewProjectButton
            // 
            this.toolStripNewProjectButton.Image = global::CydeTec.Properties.Resources.new_project;
            this.toolStripNewProjectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewProjectButton.Name = "toolStripNewProjectButton";
            this.toolStripNewProjectButton.Size = new System.Drawing.Size(91, 22);
            this.toolStripNewProjectButton.Text = "New Project";
            this.toolStripNewProjectButton.Click += new System.EventHandler(this.toolStripNewProjectButton_Click);
            // 
            // toolStripUpButton
            // 
            this.toolStripUpButton.Enabled = false;
            this.toolStripUpButton.Image = global::CydeTec.Properties.Resources.goto_parent;
            this.toolStripUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripUpButton.Name = "toolStripUpButton";
            this.toolStripUpButton.Size = new System.Drawing.Size(42, 22);
            this.toolStripUpButton.Text = "Up";
            this.toolStripUpButton.Click += new System.EventHandler(this.toolStripUpButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripQuickRunButton
            // 
            this.toolStripQuickRunButton.Image = global::CydeTec.Properties.Resources.run_test_sm;
            this.toolStripQuickRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripQuickRunButton.Name = "toolStripQuickRunButton";
            this.toolStripQuickRunButton.Size = new System.Drawing.Size(82, 22);
            this.toolStripQuickRunButton.Text = "Quick Run";
            this.toolStripQuickRunButton.Click += new System.EventHandler(this.toolStripQuickRunButton_Click);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tilesToolStripMenuItem,
            this.iconsToolStripMenuItem,
            this.detailsToolStripMenuItem});
            this.toolStripSplitButton1.Image = global::CydeTec.Properties.Resources.view_test_config;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(61, 22);
            this.toolStripSplitButton1.Text = "View";
            // 
            // tilesToolStripMenuItem
            // 
            this.tilesToolStripMenuItem.Checked = true;
            this.tilesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tilesToolStripMenuItem.Name = "tilesToolStripMenuItem";
            this.tilesToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.tilesToolStripMenuItem.Text = "Tiles";
            this.tilesToolStripMenuItem.Click += new System.EventHandler(this.tilesToolStripMenuItem_Click);
            // 
            // iconsToolStripMenuItem
            // 
            this.iconsToolStripMenuItem.CheckOnClick = true;
            this.iconsToolStripMenuItem.Name = "iconsToolStripMenuItem";
            this.iconsToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.iconsToolStripMenuItem.Text = "Icons";
            this.iconsToolStripMenuItem.Click += new System.EventHandler(this.iconsToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.CheckOnClick = true;
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Image = global::CydeTec.Properties.Resources.search_small;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(16, 22);
            // 
            // toolStripFilterText
            // 
            this.toolStripFilterText.Name = "toolStripFilterText";
            this.toolStripFilterText.Size = new System.Drawing.Size(175, 25);
            this.toolStripFilterText.TextChanged += new System.EventHandler(this.toolStripFilterText_TextChanged);
            // 
            // toolStripRemoveFiltButton
            // 
            this.toolStripRemoveFiltButton.Image = global::CydeTec.Properties.Resources.back_sm;
            this.toolStripRemoveFiltButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRemoveFiltButton.Name = "toolStripRemoveFiltButton";
            this.toolStripRemoveFiltButton.Size = new System.Drawing.Size(70, 22);
            this.toolStripRemoveFiltButton.Text = "Remove";
            this.toolStripRemoveFiltButton.Click += new System.EventHandler(this.toolStripRemoveFiltButton_Click);
            // 
            // ultraExplorerBar1
            // 
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Settings.ContainerHeight = 10;
            ultraExplorerBarGroup1.Text = "General";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup2.Settings.ContainerHeight = 10;
            ultraExplorerBarGroup2.Text = "Users";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup3.Settings.ContainerHeight = 10;
            ultraExplorerBarGroup3.Text = "Hardware";
            ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup4.Settings.ContainerHeight = 10;
            ultraExplorerBarGroup4.Text = "Protocol";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4});
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar1.Location = new System.Drawing.Point(0, 25);
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.Size = new System.Drawing.Size(315, 388);
            this.ultraExplorerBar1.TabIndex = 17;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadAndEditToolStripMenuItem,
            this.quickRunToolStripMenuItem,
            this.toolStripMenuItemDuplicate,
            this.toolStripMenuItemRename,
            this.toolStripMenuItemDelete,
            this.addMetadataToolStripMenuItem,
            this.setEmblemToolStripMenuItem,
            this.printConfigurationToolStripMenuItem,
            this.exportConfigurationToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(211, 224);
            // 
            // loadAndEditToolStripMenuItem
            // 
            this.loadAndEditToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadAndEditToolStripMenuItem.Name = "loadAndEditToolStripMenuItem";
            this.loadAndEditToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.loadAndEditToolStripMenuItem.Text = "Load and Edit...";
            this.loadAndEditToolStripMenuItem.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // quickRunToolStripMenuItem
            // 
            this.quickRunToolStripMenuItem.Image = global::CydeTec.Properties.Resources.run_test_sm;
            this.quickRunToolStripMenuItem.Name = "quickRunToolStripMenuItem";
            this.quickRunToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.quickRunToolStripMenuItem.Text = "Quick Run...";
            this.quickRunToolStripMenuItem.Click += new System.EventHandler(this.toolStripQuickRunButton_Click);
            // 
            // toolStripMenuItemDuplicate
            // 
            this.toolStripMenuItemDuplicate.Image = global::CydeTec.Properties.Resources.copy_test_config;
            this.toolStripMenuItemDuplicate.Name = "toolStripMenuItemDuplicate";
            this.toolStripMenuItemDuplicate.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemDuplicate.Text = "Duplicate";
            this.toolStripMenuItemDuplicate.Click += new System.EventHandler(this.toolStripDuplicateButton_Click);
            // 
            // toolStripMenuItemRename
            // 
            this.toolStripMenuItemRename.Image = global::CydeTec.Properties.Resources.rename_test_config;
            this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
            this.toolStripMenuItemRename.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemRename.Text = "Rename";
            this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripRenameButton_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Image = global::CydeTec.Properties.Resources.delete_test_config;
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Size = new System.Drawing.Size(210, 22);
            this.toolStripMenuItemDelete.Text = "Delete";
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripDeleteButton_Click);
            // 
            // addMetadataToolStripMenuItem
            // 
            this.addMetadataToolStripMenuItem.Name = "addMetadataToolStripMenuItem";
            this.addMetadataToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.addMetadataToolStripMenuItem.Text = "Add Metadata...";
            this.addMetadataToolStripMenuItem.Click += new System.EventHandler(this.addMetadataToolStripMenuItem_Click);
            // 
            // setEmblemToolStripMenuItem
            // 
            this.setEmblemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem,
            this.starToolStripMenuItem,
            this.redToolStripMenuItem,
            this.orangeToolStripMenuItem,
            this.greenToolStripMenuItem,
            this.purpleToolStripMenuItem,
            this.blueToolStripMenuItem});
            this.setEmblemToolStripMenuItem.Name = "setEmblemToolStripMenuItem";
            this.setEmblemToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.setEmblemToolStripMenuItem.Text = "Set Emblem...";
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            this.noneToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.noneToolStripMenuItem.Text = "None";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
            // 
            // starToolStripMenuItem
            // 
            this.starToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_star;
            this.starToolStripMenuItem.Name = "starToolStripMenuItem";
            this.starToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.starToolStripMenuItem.Text = "Star";
            this.starToolStripMenuItem.Click += new System.EventHandler(this.starToolStripMenuItem_Click);
            // 
            // redToolStripMenuItem
            // 
            this.redToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_red;
            this.redToolStripMenuItem.Name = "redToolStripMenuItem";
            this.redToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.redToolStripMenuItem.Text = "Red";
            this.redToolStripMenuItem.Click += new System.EventHandler(this.redToolStripMenuItem_Click);
            // 
            // orangeToolStripMenuItem
            // 
            this.orangeToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_orange;
            this.orangeToolStripMenuItem.Name = "orangeToolStripMenuItem";
            this.orangeToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.orangeToolStripMenuItem.Text = "Orange";
            this.orangeToolStripMenuItem.Click += new System.EventHandler(this.orangeToolStripMenuItem_Click);
            // 
            // greenToolStripMenuItem
            // 
            this.greenToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_green;
            this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
            this.greenToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.greenToolStripMenuItem.Text = "Green";
            this.greenToolStripMenuItem.Click += new System.EventHandler(this.greenToolStripMenuItem_Click);
            // 
            // purpleToolStripMenuItem
            // 
            this.purpleToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_purple;
            this.purpleToolStripMenuItem.Name = "purpleToolStripMenuItem";
            this.purpleToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.purpleToolStripMenuItem.Text = "Purple";
            this.purpleToolStripMenuItem.Click += new System.EventHandler(this.purpleToolStripMenuItem_Click);
            // 
            // blueToolStripMenuItem
            // 
            this.blueToolStripMenuItem.Image = global::CydeTec.Properties.Resources.emblem_blue;
            this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
            this.blueToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.blueToolStripMenuItem.Text = "Blue";
            this.blueToolStripMenuItem.Click += new System.EventHandler(this.blueToolStripMenuItem_Click);
            // 
            // printConfigurationToolStripMenuItem
            // 
            this.printConfigurationToolStripMenuItem.Image = global::CydeTec.Properties.Resources.PrintHS;
            this.printConfigurationToolStripMenuItem.Name = "printConfigurationToolStripMenuItem";
            this.printConfigurationToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.printConfigurationToolStripMenuItem.Text = "Print Test Configuration...";
            this.printConfigurationToolStripMenuItem.Click += new System.EventHandler(this.printConfigurationToolStripMenuItem_Click);
            // 
            // exportConfigurationToolStripMenuItem
            // 
            this.exportConfigurationToolStripMenuItem.Name = "exportConfigurationToolStripMenuItem";
            this.exportConfigurationToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
            this.exportConfigurationToolStripMenuItem.Text = "Export Configuration...";
            this.exportConfigurationToolStripMenuItem.Click += new System.EventHandler(this.exportConfigurationToolStripMenuItem_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.doneButton, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 413);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(922, 75);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // CydeTecConfigManager
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.listViewConfigs);
            this.Controls.Add(this.ultraExplorerBar1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CydeTecConfigManager";
            this.Size = new System.Drawing.Size(922, 488);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.ListView listViewConfigs;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripNewButton;
        private System.Windows.Forms.ToolStripButton toolStripDuplicateButton;
        private System.Windows.Forms.ToolStripDropDownButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem iconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ToolStripButton toolStripDeleteButton;
        private System.Windows.Forms.ToolStripButton toolStripRenameButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDuplicate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRename;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem tilesToolStripMenuItem;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox toolStripFilterText;
        private System.Windows.Forms.ToolStripButton toolStripRemoveFiltButton;
        private System.Windows.Forms.ToolStripMenuItem addMetadataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setEmblemToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem starToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orangeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purpleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        private System.Windows.Forms.ToolStripMenuItem printConfigurationToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripButton toolStripQuickRunButton;
        private System.Windows.Forms.ToolStripMenuItem quickRunToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadAndEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripNewProjectButton;
        private System.Windows.Forms.ToolStripButton toolStripUpButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripImportButton;
        private System.Windows.Forms.ToolStripMenuItem exportConfigurationToolStripMenuItem;
    }
}
