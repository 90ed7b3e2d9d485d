/*
 * Lets the user build a protocol, an ordered list of tasks, by dragging templates from a
 * filterable template list into a protocol list, and edit each task in a settings view. Every edit
 * goes to mMainTest.TCD.WelrilixTasks first, and PopulateUI then rebuilds the protocol list from
 * that data, so the two stay the same length and order. Drags within the protocol list carry a
 * clone in mDraggingItem from the mouse-move handler to the drop handler, while drags from the
 * template list carry only the template's display name. ValidateProtocol runs on idle while the
 * pane has focus and after each selection or rebuild, and shows each task's errors as a warning
 * emblem and tooltip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CydeTec.WelrilixUI;
using Base;
using UIHelpers;
using Utilities;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.Misc;


namespace CydeTec
{
    /// <summary>
    /// Protocol editing pane. The rule kept throughout is that protocolTasks.Items and
    /// mMainTest.TCD.WelrilixTasks stay in the same order and have the same count, so one index
    /// addresses both.
    /// </summary>
    public class ProtocolDetailsPane : UserControl
    {
        /// <summary>
        /// Owner of the task data (TCD.WelrilixTasks) and of the config tree that is refreshed
        /// whenever task names or order change.
        /// </summary>
        CydeTecMain mMainTest;

        public ProtocolDetailsPane(CydeTecMain mainTest)
        {
            mMainTest = mainTest;
            InitializeComponent();

            // Links the settings view and the protocol list to each other, in both directions.
            taskSettingsView1.AssociatedSequenceView = protocolTasks;
            protocolTasks.AssociatedSettingsView = taskSettingsView1;

            // The filter box is still empty here, so every template is listed.
            FillAvailibleTasks();

            protocolTasks.AllowDrop = true; // Of course we accept drag/drop.

            protocolTasks.BackgroundText = "Drag an available task here to begin creating a protocol.";

            // Application.Idle is a static event, so the handler keeps this pane reachable until
            // Dispose removes it.
            Application.Idle += new EventHandler(Application_Idle);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Only do on load so we can set the cue banner.
            Utilities.Utilities.SendMessageStr(textBoxTemplateFilter.Handle, Utilities.Unsafe.NativeMethods.EM_SETCUEBANNER, 0, "Filter task templates...");

            base.OnLoad(e);
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Validation runs on every idle pass, but only while focus is inside this pane.
            if (ContainsFocus)
            {
                ValidateProtocol();
            }
        }

        private void FillAvailibleTasks()
        {
            // Both sides are lower-cased, so matching ignores case: "mvc" matches any template
            // whose text contains "MVC".
            string lowerCaseFilter = textBoxTemplateFilter.Text.ToLower();

            availibleTasks.Items.Clear();
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(WelrilixProtocolTask));
            // The enum's numeric value is used directly as the image index, so imageListTaskIcons
            // must list the icons in the same order as the enum values.
            foreach (int rawEnum in Enum.GetValues(typeof(WelrilixProtocolTask)))
            {
                WelrilixProtocolTask taskType = (WelrilixProtocolTask)rawEnum;
                string text = converter.ConvertToString(taskType);
                // The converter supplies each template's colour as a KnownColor, the same colour a
                // new task of that type gets in protocolTasks_DragDrop.
                Color backgroundColor = Color.FromKnownColor((KnownColor)converter.ConvertTo(taskType, typeof(KnownColor)));
                string toolTipText = EnumDescriptionOrColor.GetEnumDetails(taskType);

                // Filter based on the name of the template.
                if (!text.ToLower().Contains(lowerCaseFilter))
                    continue;

                ProtocolSequenceItem tempItem;
                tempItem = new ProtocolSequenceItem(imageListTaskIcons.Images[rawEnum], text, backgroundColor);
                tempItem.ToolTipText = toolTipText;
                tempItem.DisplayToolTip = true;
                availibleTasks.Items.Add(tempItem);
            }
            availibleTasks.Invalidate();
        }

        public void PopulateUI()
        {
            // Items are rebuilt from the data in its order, which keeps the rule that index i
            // means the same task in both lists.
            protocolTasks.Items.Clear();

            foreach (var task in mMainTest.TCD.WelrilixTasks)
            {
                ProtocolSequenceItem tempItem = new ProtocolSequenceItem(task.Icon, task.Name, Color.FromKnownColor(task.Color));
                tempItem.ShowGeneralArea = true;
                protocolTasks.Items.Add(tempItem);
            }
            // Selection is cleared because the old index may no longer refer to the same task.
            protocolTasks.SelectedIndex = -1;
            // The hint text is drawn only while the protocol has no tasks.
            protocolTasks.DrawBackText = (protocolTasks.Items.Count == 0);
            protocolTasks.Invalidate();

            ValidateProtocol();
            // Backlinks are rebuilt only after the items and their validation state exist.
            ProtocolSequenceView.RebuildBacklinks(mMainTest.TCD.WelrilixTasks, protocolTasks);

            // Make sure the tree reflects proper names, etc.
            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();
        }

        private void protocolTasks_SelectedIndexChanged(object sender, CancelEventArgs e)
        {
            // The index has already changed in the view, and the hosted control still belongs to
            // the previous task.
            int selectedIndex = protocolTasks.SelectedIndex;

            // Allow anybody with an interest in this index change to cancel... but only if we're switching away from a current protocol.
            if ((taskSettingsView1.HostedControl != null) && 
                !Utilities.Utilities.AreControlsValid(taskSettingsView1.HostedControl))
            {
                // The hosted control's data did not validate, so the change is reported as
                // cancelled and no new settings UI is built.
                e.Cancel = true;
                return;
            }


            if (selectedIndex == -1)
            {
                // Nothing selected, hide the settings control.
                taskSettingsView1.HostedControl = null;
                return;
            }

            // A busy cursor and suspended layout cover the time spent building the new settings
            // UI.
            Sysout.MF.Cursor = Cursors.AppStarting;
            this.SuspendLayout();

            // This indexing relies on the rule that list index and data index match.
            WelrilixTaskSettings selectedTask = mMainTest.TCD.WelrilixTasks[selectedIndex];

            // First clear the host control so switch between multiple ones resets everything.
            taskSettingsView1.HostedControl = null;

            // Each selection gets a new container, with the task's own settings UI as the first
            // tab.
            TabbedSettingsContainer settingsContainer = new TabbedSettingsContainer();
            settingsContainer.SetFirstTab(selectedTask.GetSettingsUI(mMainTest), selectedTask);

            taskSettingsView1.HostedControl = settingsContainer;
            this.ResumeLayout();

            ValidateProtocol();
            ProtocolSequenceView.RebuildBacklinks(mMainTest.TCD.WelrilixTasks, protocolTasks);
            Sysout.MF.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Makes the names unique for all defined tasks
        /// </summary>
        public void UpdateNames()
        {
            // The loop relies on Items and WelrilixTasks having the same count and order. The task
            // itself is passed to MakeUniqueName, so a task is not counted as clashing with its
            // own name.
            for (int i = 0; i < protocolTasks.Items.Count; i++)
            {
                mMainTest.TCD.WelrilixTasks[i].Name = mMainTest.TCD.WelrilixTasks.MakeUniqueName(mMainTest.TCD.WelrilixTasks[i].Name, mMainTest.TCD.WelrilixTasks[i]);
                protocolTasks.Items[i].Name = mMainTest.TCD.WelrilixTasks[i].Name;
            }

            protocolTasks.Invalidate();

            // Make sure the tree reflects proper names, etc.
            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();
        }

        /// <summary>
        /// Finds all errors in the protocol task list.  Does this through calling 
        /// the "Validate" function for each WelrilixTaskSetting.
        /// </summary>
        /// <returns>true if no errors and false otherwise.</returns>
        public bool ValidateProtocol()
        {
            // The result becomes false at the first failing task, but the loop goes on so that
            // every item's emblem and tooltip is refreshed.
            bool retVal = true;

            for (int i = 0; i < mMainTest.TCD.WelrilixTasks.Count; i++)
            {
                WelrilixTaskSettings task = mMainTest.TCD.WelrilixTasks[i];
                List<string> errors = task.Validate(mMainTest);
                if (errors.Count > 0)
                {
                    retVal = false;

                    // Items[i] is assumed to show WelrilixTasks[i].
                    protocolTasks.Items[i].Emblem = ProtocolSequenceItem.EmblemStyle.Warning;

                    // Each error goes on its own line, and TrimEnd drops the trailing newline, so
                    // errors "A" and "B" give the tooltip "A", newline, "B".
                    StringBuilder sb = new StringBuilder();
                    foreach (var item in errors)
                    {
                        sb.AppendLine(item);
                    }

                    protocolTasks.Items[i].ToolTipText = sb.ToString().TrimEnd();
                    protocolTasks.Items[i].DisplayToolTip = true;
                }
                else
                {
                    // Items that now pass lose any warning left over from an earlier pass.
                    protocolTasks.Items[i].Emblem = ProtocolSequenceItem.EmblemStyle.None;
                    protocolTasks.Items[i].ToolTipText = "";
                    protocolTasks.Items[i].DisplayToolTip = false;
                }

                // Also update the display information for this item.
                protocolTasks.Items[i].NumReps = task.NumReps;
                // The four general icons show, in order: start acquisition immediately, continue
                // automatically, has a start trigger, and has a stop trigger.
                protocolTasks.Items[i].GeneralIconDisplay[0] = task.StartAcqImmediately;
                protocolTasks.Items[i].GeneralIconDisplay[1] = task.ContinueToNextTaskAuto;
                protocolTasks.Items[i].GeneralIconDisplay[2] = task.StartTriggerProvider != null;
                protocolTasks.Items[i].GeneralIconDisplay[3] = task.StopTriggerProvider != null;
            }

            protocolTasks.Invalidate();

            return retVal;
        }

        /// <summary>
        /// Starts a copy drag from the template list and offers only the template's display name as
        /// data.
        /// </summary>
        private void availibleTasks_MouseDown(object sender, MouseEventArgs e)
        {
            // First select the item being dragged.
            int selectedIndex = availibleTasks.SelectedIndex;
            if (selectedIndex == -1)
                return;

            // Get a cursor image from the item.
            Bitmap itemImage = availibleTasks.Items[selectedIndex].DrawToBitmap();
            // The cursor hotspot is the image centre, for example (45, 35) for a 90 by 70 image.
            mGiveFeedbackCursor = Utilities.Utilities.CreateCursorNoResize(itemImage, itemImage.Width / 2, itemImage.Height / 2);
            itemImage.Dispose();

            // Do this before calling DoDragDrop so that in the event of the drag drop to itself the item is re-inserted in the proper position.
            mDraggingItem = null;

            // protocolTasks_DragDrop turns this name back into the enum with the same
            // TypeConverter.
            availibleTasks.DoDragDrop(availibleTasks.Items[selectedIndex].Name, DragDropEffects.Copy);
        }

        /// <summary>
        /// Clone of the protocol task being moved or copied. It is null for drags that start from
        /// the template list.
        /// </summary>
        WelrilixTaskSettings mDraggingItem = null;
        /// <summary>
        /// Set while a drag from the protocol list has been accepted but its DragDrop has not yet
        /// taken mDraggingItem.
        /// </summary>
        bool mDropPending = false;
        /// <summary>
        /// Where the left button was when the drag clone was taken, used for the dead zone.
        /// </summary>
        Point mStartDrag = new Point();
        /// <summary>
        /// Picture of the dragged item, used as the cursor by allTasks_GiveFeedback for both lists.
        /// </summary>
        Cursor mGiveFeedbackCursor = null;
        /// <summary>
        /// Handles MouseMove on the protocol list. The first move with the left button held takes
        /// the clone, and later moves past the dead zone start the drag.
        /// </summary>
        private void protocolTasks_mouseDrag(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (mDraggingItem == null)
                {
                    mStartDrag = e.Location;

                    // First clone the data existing now so that we can possibly do a swap between a copied and original item.
                    int selectedIndex = protocolTasks.SelectedIndex;
                    if (selectedIndex != -1)
                    {
                        // A clone is needed because a move removes the original from the data
                        // before the drop, and a copy must not share state with the original.
                        mDraggingItem = Utilities.Utilities.Clone<WelrilixTaskSettings>(mMainTest.TCD.WelrilixTasks[selectedIndex]);
                    }
                }
                else
                {
                    // Don't effectively act on every pixel movement, give it a dead zone first:
                    double distance = Math.Sqrt(Math.Pow(e.Location.X - mStartDrag.X, 2) + Math.Pow(e.Location.Y - mStartDrag.Y, 2));
                    // Only movement of more than 10 pixels starts a drag: from (0,0) to (6,8) is
                    // exactly 10 and does nothing, while (6,9), about 10.8, starts it.
                    if (distance > 10)
                    {
                        // Remove the item from the list and the data, creating a copy if control is pressed.
                        int selectedIndex = protocolTasks.SelectedIndex;
                        if (selectedIndex != -1)
                        {
                            // Create a copy if control is being pressed.
                            if (ModifierKeys != Keys.Control)
                            {
                                mMainTest.TCD.WelrilixTasks.RemoveAt(selectedIndex);
                            }
                            else
                            {
                                // In a copy the original stays in the list, so the clone needs a
                                // name that differs from it.
                                mDraggingItem.Name = mMainTest.TCD.WelrilixTasks.MakeUniqueName(mDraggingItem.Name);
                            }

                            Bitmap itemImage = protocolTasks.Items[selectedIndex].DrawToBitmap();
                            mGiveFeedbackCursor = Utilities.Utilities.CreateCursorNoResize(itemImage, itemImage.Width / 2, itemImage.Height / 2);
                            itemImage.Dispose();

                            // Remove the item from the UI if we're not copying it.
                            if (ModifierKeys != Keys.Control)
                            {
                                // The item is removed at the same index as the data, which keeps
                                // the two lists aligned.
                                protocolTasks.Items.RemoveAt(selectedIndex);
                            }

                            protocolTasks.SelectedIndex = -1;
                            protocolTasks.DrawBackText = (protocolTasks.Items.Count == 0);
                            protocolTasks.Invalidate();

                            // Make sure the tree reflects proper names, etc.
                            mMainTest.ConfigPane.ConfigEditor.PopulateTreeTasks();

                            // DoDragDrop blocks until the drop ends. The empty string payload is
                            // only a marker; the drop handler takes the task from mDraggingItem.
                            // Under Mono the drop arrives after the mouse moves that follow the
                            // release, even after DoDragDrop returns, so the clone is kept for it.
                            mDropPending = true;
                            // DragDrop clears mDraggingItem when it runs, so the flag stays true
                            // only if the drop was accepted but not yet delivered.
                            mDropPending = protocolTasks.DoDragDrop("", DragDropEffects.Move) != DragDropEffects.None && mDraggingItem != null;
                        }
                    }
                }
            }
            else if (!mDropPending)
            {
                // Don't need to remove previous data unless the user chose to drag and then unclick this way.
                mDraggingItem = null;
            }
        }

        private void protocolTasks_DragEnter(object sender, DragEventArgs e)
        {
            // The source decides the effect: Copy for templates, Move for tasks dragged within the
            // protocol list.
            e.Effect = e.AllowedEffect;
        }

        private void allTasks_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Default cursors are turned off so the item picture shows. If no picture was made,
            // the current cursor stays as it is.
            e.UseDefaultCursors = false;
            if (mGiveFeedbackCursor != null)
            {
                Cursor.Current = mGiveFeedbackCursor;
            }
        }

        /// <summary>
        /// Inserts either the dragged clone or a new task built from a template, then rebuilds the
        /// list and selects the new task.
        /// </summary>
        private void protocolTasks_DragDrop(object sender, DragEventArgs e)
        {
            // The view updates InsertIndex through MoveDragToMarker during DragOver. A value of -1
            // means no insertion point, and then nothing is inserted.
            int newItemIndex = protocolTasks.InsertIndex;

            // For drags within the protocol list the payload is the empty marker and is not used,
            // because mDraggingItem is set.
            string taskName = (string)e.Data.GetData(typeof(string));

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(WelrilixProtocolTask));

            WelrilixTaskSettings newTask = null;

            // Either use a mDraggingItem or start with defaults.
            if (mDraggingItem != null)
            {
                newTask = mDraggingItem;
            }

            // Both fields are cleared before any early return, so a leftover clone cannot be
            // dropped again by a later template drag.
            mDraggingItem = null;
            mDropPending = false;

            if (newTask == null)
            {
                // Data that names no task template, such as text dropped from another program,
                // goes to the unknown type message below.
                WelrilixProtocolTask taskType = (WelrilixProtocolTask)(-1);
                try
                {
                    taskType = (WelrilixProtocolTask)converter.ConvertFromString(taskName);
                }
                catch (Exception)
                {
                }
                switch (taskType)
                {
                    case WelrilixProtocolTask.SetupMonitoringTask:
                        newTask = new WelrilixSetupMonitoringTaskSettings();
                        break;
                    case WelrilixProtocolTask.AcquireMvcForce:
                        newTask = new WelrilixAcquireMvcForceTaskSettings();
                        break;
                    case WelrilixProtocolTask.AcquireMvcRms:
                        newTask = new WelrilixAcquireMvcRmsTaskSettings();
                        break;
                    case WelrilixProtocolTask.FixedMVC:
                        newTask = new WelrilixFixedMVCTaskSettings();
                        break;
                    case WelrilixProtocolTask.SetupArrayTask:
                        newTask = new WelrilixSetupArrayTaskSettings();
                        break;
                    case WelrilixProtocolTask.OffsetCompensation:
                        newTask = new WelrilixOffsetCompensateTaskSettings();
                        break;
                    case WelrilixProtocolTask.DICheck:
                        newTask = new WelrilixDICheckTaskSettings();
                        break;
                    case WelrilixProtocolTask.DataCollectTrajectory:
                        newTask = new WelrilixDataCollectTrajectoryTaskSettings();
                        break;
                    case WelrilixProtocolTask.BarFeedback:
                        newTask = new WelrilixBarFeedbackTaskSettings();
                        break;
                    case WelrilixProtocolTask.DataCollectComplex:
                        newTask = new WelrilixDataCollectComplexTaskSettings();
                        break;
                    case WelrilixProtocolTask.TestExport:
                        newTask = new CydeTecExportTaskSettings();
                        break;
                    default:
                        MessageBox.Show("Unknown or unimplemented task type.");
                        return;
                }
                // A template's display name is the starting name, made unique against the tasks
                // already in the protocol.
                newTask.Name = mMainTest.TCD.WelrilixTasks.MakeUniqueName(taskName);
                newTask.Color = (KnownColor)converter.ConvertTo(taskType, typeof(KnownColor));
            }

            if (newItemIndex != -1)
            {
                mMainTest.TCD.WelrilixTasks.Insert(newItemIndex, newTask);
            }

            protocolTasks.ClearDragToMarker();
            // The list is rebuilt from data rather than edited in place, so items and data stay in
            // the same order.
            PopulateUI();

            if (newItemIndex != -1)
            {
                // Selecting the new task shows its settings, as with a selection made by the user.
                protocolTasks.SelectedIndex = newItemIndex;
            }
        }

        private void protocolTasks_DragOver(object sender, DragEventArgs e)
        {
            // Draw a mark of where the item will be placed if dropped, given the mouse position.
            Point mousePos = protocolTasks.PointToClient(new Point(e.X, e.Y));
            protocolTasks.MoveDragToMarker(mousePos);
        }

        private void linkLabelSuggest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FeedbackDialog dialog = new FeedbackDialog("Describe the task template which you would like to see in a future version of EMGworks.  Any details on how this will be used in your experiment will help Evrelix design a better set of templates.", "Task Template Suggestion");
            // The dialog is shown modally with the main form as owner. ShowDialog does not dispose
            // the form, so the next line does.
            dialog.ShowDialog(Sysout.MF);
            dialog.Dispose();
        }

        private void ultraExpandableGroupBox1_ExpandedStateChanged(object sender, EventArgs e)
        {
            if (ultraExpandableGroupBox1.Expanded)
            {
                // Expanded, the upper area gets 250 pixels and the template row shares it by
                // percentage. Collapsed, the upper area gets 175 pixels and the template row is
                // fixed at 29, about the height of the group header.
                tableLayoutPanel1.RowStyles[0].Height = 250;
                tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Percent;
                tableLayoutPanel2.RowStyles[1].Height = 50;
            }
            else
            {
                tableLayoutPanel1.RowStyles[0].Height = 175;
                tableLayoutPanel2.RowStyles[1].SizeType = SizeType.Absolute;
                tableLayoutPanel2.RowStyles[1].Height = 29;
            }
        }

        private void textBoxTemplateFilter_TextChanged(object sender, EventArgs e)
        {
            FillAvailibleTasks();
        }

        private void buttonRemoveFilter_Click(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged, which refills the template list.
            textBoxTemplateFilter.Text = "";
        }

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label2;
        private ProtocolSequenceView protocolTasks;
        private ProtocolSequenceView availibleTasks;
        private ImageList imageListTaskIcons;
        private TableLayoutPanel tableLayoutPanel2;
        private InformationFlyout informationFlyout1;
        private InformationFlyout informationFlyout2;
        private TaskSettingsView taskSettingsView1;
        private LinkLabel linkLabelSuggest;
        private UltraExpandableGroupBox ultraExpandableGroupBox1;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Label label1;
        private TextBox textBoxTemplateFilter;
        private Button buttonRemoveFilter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The Idle handler is removed here, since the static event would otherwise keep this
            // pane alive.
            Application.Idle -= new EventHandler(Application_Idle);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events: the protocol list's MouseMove goes to
        /// protocolTasks_mouseDrag, and both lists' GiveFeedback go to allTasks_GiveFeedback. It
        /// also names task icons 0 to 10, whose positions FillAvailibleTasks takes as enum values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolDetailsPane));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.taskSettingsView1 = new CydeTec.WelrilixUI.TaskSettingsView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.protocolTasks = new CydeTec.WelrilixUI.ProtocolSequenceView();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelSuggest = new System.Windows.Forms.LinkLabel();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.availibleTasks = new CydeTec.WelrilixUI.ProtocolSequenceView();
            this.informationFlyout1 = new UIHelpers.InformationFlyout();
            this.informationFlyout2 = new UIHelpers.InformationFlyout();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTemplateFilter = new System.Windows.Forms.TextBox();
            this.buttonRemoveFilter = new System.Windows.Forms.Button();
            this.imageListTaskIcons = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.taskSettingsView1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(797, 517);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // taskSettingsView1
            // 
            this.taskSettingsView1.AssociatedSequenceView = null;
            this.taskSettingsView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskSettingsView1.HostedControl = null;
            this.taskSettingsView1.Location = new System.Drawing.Point(0, 250);
            this.taskSettingsView1.Margin = new System.Windows.Forms.Padding(0);
            this.taskSettingsView1.Name = "taskSettingsView1";
            this.taskSettingsView1.Size = new System.Drawing.Size(797, 267);
            this.taskSettingsView1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.protocolTasks, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.linkLabelSuggest, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.ultraExpandableGroupBox1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.informationFlyout1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.informationFlyout2, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.textBoxTemplateFilter, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonRemoveFilter, 5, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(797, 250);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.label3, 2);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(170, 27);
            this.label3.TabIndex = 5;
            this.label3.Text = "Available Task Templates:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // protocolTasks
            // 
            this.protocolTasks.AssociatedSettingsView = null;
            this.protocolTasks.AutoFitWidth = false;
            this.protocolTasks.AutoScroll = true;
            this.protocolTasks.AutoScrollMinSize = new System.Drawing.Size(16, 28);
            this.protocolTasks.BackgroundText = "";
            this.protocolTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel2.SetColumnSpan(this.protocolTasks, 6);
            this.protocolTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protocolTasks.DrawBackText = false;
            this.protocolTasks.DrawConnections = true;
            this.protocolTasks.DrawLinkIcons = true;
            this.protocolTasks.ItemSize = new System.Drawing.Size(100, 70);
            this.protocolTasks.ItemSpacing = 16;
            this.protocolTasks.Location = new System.Drawing.Point(20, 149);
            this.protocolTasks.Margin = new System.Windows.Forms.Padding(0);
            this.protocolTasks.Name = "protocolTasks";
            this.protocolTasks.SelectedIndex = -1;
            this.protocolTasks.Size = new System.Drawing.Size(777, 101);
            this.protocolTasks.TabIndex = 1;
            this.protocolTasks.DragOver += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragOver);
            this.protocolTasks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.protocolTasks_mouseDrag);
            this.protocolTasks.DragDrop += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragDrop);
            this.protocolTasks.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.allTasks_GiveFeedback);
            this.protocolTasks.DragEnter += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragEnter);
            this.protocolTasks.SelectedIndexChanged += new System.ComponentModel.CancelEventHandler(this.protocolTasks_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.label2, 2);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(170, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "Protocol Tasks:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelSuggest
            // 
            this.linkLabelSuggest.AutoSize = true;
            this.linkLabelSuggest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelSuggest.Location = new System.Drawing.Point(537, 0);
            this.linkLabelSuggest.Name = "linkLabelSuggest";
            this.linkLabelSuggest.Size = new System.Drawing.Size(257, 27);
            this.linkLabelSuggest.TabIndex = 8;
            this.linkLabelSuggest.TabStop = true;
            this.linkLabelSuggest.Text = "Don't see what you need? Suggest a new template...";
            this.linkLabelSuggest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabelSuggest.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabelSuggest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSuggest_LinkClicked);
            // 
            // ultraExpandableGroupBox1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.ultraExpandableGroupBox1, 7);
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(791, 94);
            this.ultraExpandableGroupBox1.HeaderPosition = (Infragistics.Win.Misc.GroupBoxHeaderPosition)10;
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(3, 30);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(791, 94);
            this.ultraExpandableGroupBox1.TabIndex = 9;
            this.ultraExpandableGroupBox1.Text = "Show/Hide";
            this.ultraExpandableGroupBox1.ViewStyle = (Infragistics.Win.Misc.GroupBoxViewStyle)4;
            this.ultraExpandableGroupBox1.ExpandedStateChanged += new System.EventHandler(this.ultraExpandableGroupBox1_ExpandedStateChanged);
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.availibleTasks);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(19, 2);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(770, 90);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // availibleTasks
            // 
            this.availibleTasks.AssociatedSettingsView = null;
            this.availibleTasks.AutoFitWidth = false;
            this.availibleTasks.AutoScroll = true;
            this.availibleTasks.AutoScrollMinSize = new System.Drawing.Size(16, 16);
            this.availibleTasks.BackColor = System.Drawing.Color.White;
            this.availibleTasks.BackgroundText = "";
            this.availibleTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.availibleTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availibleTasks.DrawBackText = false;
            this.availibleTasks.DrawConnections = false;
            this.availibleTasks.DrawLinkIcons = false;
            this.availibleTasks.ItemSize = new System.Drawing.Size(90, 70);
            this.availibleTasks.ItemSpacing = 16;
            this.availibleTasks.Location = new System.Drawing.Point(0, 0);
            this.availibleTasks.Name = "availibleTasks";
            this.availibleTasks.SelectedIndex = -1;
            this.availibleTasks.Size = new System.Drawing.Size(770, 90);
            this.availibleTasks.TabIndex = 2;
            this.availibleTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.availibleTasks_MouseDown);
            this.availibleTasks.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.allTasks_GiveFeedback);
            // 
            // informationFlyout1
            // 
            this.informationFlyout1.FlyoutText = "These tasks make up your library of possible tasks.  Drag them into the lower area to design an experimental protocol.";
            this.informationFlyout1.Location = new System.Drawing.Point(179, 3);
            this.informationFlyout1.Name = "informationFlyout1";
            this.informationFlyout1.Size = new System.Drawing.Size(16, 16);
            this.informationFlyout1.TabIndex = 6;
            // 
            // informationFlyout2
            // 
            this.informationFlyout2.FlyoutText = "These are the tasks in your experiment.  The order shows how your experiment will proceed.  Click on a task to change it's settings.";
            this.informationFlyout2.Location = new System.Drawing.Point(179, 130);
            this.informationFlyout2.Name = "informationFlyout2";
            this.informationFlyout2.Size = new System.Drawing.Size(16, 16);
            this.informationFlyout2.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Image = CydeTec.Properties.Resources.search_small;
            this.label1.Location = new System.Drawing.Point(218, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 27);
            this.label1.TabIndex = 10;
            // 
            // textBoxTemplateFilter
            // 
            this.textBoxTemplateFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxTemplateFilter.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTemplateFilter.Location = new System.Drawing.Point(241, 1);
            this.textBoxTemplateFilter.Margin = new System.Windows.Forms.Padding(0, 1, 3, 0);
            this.textBoxTemplateFilter.Name = "textBoxTemplateFilter";
            this.textBoxTemplateFilter.Size = new System.Drawing.Size(173, 24);
            this.textBoxTemplateFilter.TabIndex = 11;
            this.textBoxTemplateFilter.TextChanged += new System.EventHandler(this.textBoxTemplateFilter_TextChanged);
            // 
            // buttonRemoveFilter
            // 
            this.buttonRemoveFilter.AutoSize = true;
            this.buttonRemoveFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRemoveFilter.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveFilter.Location = new System.Drawing.Point(417, 0);
            this.buttonRemoveFilter.Margin = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.buttonRemoveFilter.Name = "buttonRemoveFilter";
            this.buttonRemoveFilter.Size = new System.Drawing.Size(97, 27);
            this.buttonRemoveFilter.TabIndex = 12;
            this.buttonRemoveFilter.Text = "Remove Filter";
            this.buttonRemoveFilter.UseVisualStyleBackColor = true;
            this.buttonRemoveFilter.Click += new System.EventHandler(this.buttonRemoveFilter_Click);
            // 
            // imageListTaskIcons
            // 
            this.imageListTaskIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTaskIcons.ImageStream")));
            this.imageListTaskIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTaskIcons.Images.SetKeyName(0, "setupandverifyaux.png");
            this.imageListTaskIcons.Images.SetKeyName(1, "setupdecomp.png");
            this.imageListTaskIcons.Images.SetKeyName(2, "offset_compensate.png");
            this.imageListTaskIcons.Images.SetKeyName(3, "mvc_force.png");
            this.imageListTaskIcons.Images.SetKeyName(4, "mvc_rms.png");
            this.imageListTaskIcons.Images.SetKeyName(5, "mvc_fixed.png");
            this.imageListTaskIcons.Images.SetKeyName(6, "stoplight.png");
            this.imageListTaskIcons.Images.SetKeyName(7, "trajectory.png");
            this.imageListTaskIcons.Images.SetKeyName(8, "trajectory_complex.png");
            this.imageListTaskIcons.Images.SetKeyName(9, "bar_feedback.png");
            this.imageListTaskIcons.Images.SetKeyName(10, "test_export.png");
            // 
            // ProtocolDetailsPane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProtocolDetailsPane";
            this.Size = new System.Drawing.Size(797, 517);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
