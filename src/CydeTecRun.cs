/*
 * Runs the tasks of a test protocol one at a time for the current test run, shows which tasks are
 * done, and keeps pictures and notes for that run. PopulateUI rebuilds the sequence view from
 * mMainTest.TCD.WelrilixTasks and restores the selection from CurrentTaskIndex. The Run button, a
 * left double-click, the Enter key and the context menu all lead to RunTaskAt. RunTaskAt marks the
 * task completed and advances CurrentTaskIndex first, then picks a runner by the task's settings
 * type. It then either slides the runner pane in or rolls the state back and repopulates. Pictures
 * and notes live in TestRun.Props under keys starting with "image" and under "notes", and each
 * edit is committed with CommitModifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Utilities;
using Base;
using EW4App;
using UIHelpers;

using CydeTec.WelrilixUI;
using CydeTec.WelrilixTaskRun;

using Infragistics.Win.UltraWinExplorerBar;
using System.Drawing.Drawing2D;

namespace CydeTec
{
    public class CydeTecRun : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The owning main test, which supplies the task list (TCD), the test run and its Props,
        /// and the pane navigation (ConfigPane). Only the constructor taking a CydeTecMain sets it,
        /// and every handler reads it.
        /// </summary>
        private CydeTecMain mMainTest;
        private System.ComponentModel.IContainer components;
        private UIHelpers.DescriptiveButton descriptiveButtonRunStep;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UIHelpers.DescriptiveButton descriptiveButtonReturnToConfigEditor;
        private CydeTec.WelrilixUI.ProtocolSequenceView protocolSequenceView;
        private UIHelpers.DescriptiveButton descriptiveButtonAddPicture;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private UIHelpers.CoverFlowGallery coverFlowGallery1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem runTaskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMVCToolStripMenuItem;
        private UIHelpers.DescriptiveButton descriptiveButtonNextSubject;

        /// <summary>
        /// Leaves mMainTest null and does not hook KeyPress, so PopulateUI and the handlers cannot
        /// work on an instance built this way.
        /// </summary>
        public CydeTecRun()
        {
            //this constructor is only here for the visual studio designer.
            //our constructor below, doesn't actually call this.
            InitializeComponent();
        }

       
        public CydeTecRun(CydeTecMain mainTest)
        {
            mMainTest = mainTest;
            InitializeComponent();

            // KeyPress is hooked here instead of in InitializeComponent, so only this constructor
            // makes Enter in the sequence view run the selected task.
            this.protocolSequenceView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.protocolSequenceView_KeyPress);

            // PopulateUI turns DrawBackText on only when every task is Completed.
            this.protocolSequenceView.BackgroundText = "All protocol tasks have been completed."; //some default message.
        }

        /// <summary>
        /// Rebuilds the whole view from the current state, so it can be called again after any
        /// change. clearMVCToolStripMenuItem_Click calls it directly.
        /// </summary>
        public void PopulateUI()
        {
            this.mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(2);
            this.mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("Run: " + mMainTest.TestRun.Name, true));
            this.mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate(); //repaint here; we've got a situation

            this.protocolSequenceView.Items.Clear();

            // Starts true, and any task that is not Completed clears it. With an empty task list
            // it stays true, so the background text is drawn.
            bool allTasksCompleted = true;
            foreach (WelrilixTaskSettings decomptask in this.mMainTest.TCD.WelrilixTasks)
            {
                // One item is added per task in list order, so item i stands for WelrilixTasks[i].
                // The click, key and menu handlers rely on this when they index tasks with
                // SelectedIndex.
                ProtocolSequenceItem item = new ProtocolSequenceItem(
                    decomptask.Icon,
                    decomptask.Name,
                    Color.FromKnownColor(decomptask.Color));

                if (decomptask.Completed) item.Emblem = ProtocolSequenceItem.EmblemStyle.Check;
                else
                {
                    item.Emblem = ProtocolSequenceItem.EmblemStyle.None;
                    allTasksCompleted = false;
                }
                item.ToolTipText = decomptask.GetDescription().TrimEnd();
                item.DisplayToolTip = true;

                item.ShowGeneralArea = true;
                item.NumReps = decomptask.NumReps;
                // The four general icon slots are, in order: start acquisition immediately,
                // continue automatically, a start trigger is present, a stop trigger is present.
                item.GeneralIconDisplay[0] = decomptask.StartAcqImmediately;
                item.GeneralIconDisplay[1] = decomptask.ContinueToNextTaskAuto;
                item.GeneralIconDisplay[2] = decomptask.StartTriggerProvider != null;
                item.GeneralIconDisplay[3] = decomptask.StopTriggerProvider != null;

                this.protocolSequenceView.Items.Add(item);
            }
            this.protocolSequenceView.DrawBackText = allTasksCompleted;


            // Called after the loop so that every item is already in the view when links are
            // rebuilt from the task list.
            ProtocolSequenceView.RebuildBacklinks(this.mMainTest.TCD.WelrilixTasks, this.protocolSequenceView);



            // A CurrentTaskIndex outside [0, Count) selects nothing and disables Run. For example,
            // with 5 tasks, running task 4 sets the index to 5, which lands in the else branch.
            if (this.mMainTest.TCD.CurrentTaskIndex >= 0 && this.mMainTest.TCD.CurrentTaskIndex < this.protocolSequenceView.Items.Count)
            {
                this.protocolSequenceView.SelectedIndex = this.mMainTest.TCD.CurrentTaskIndex;
                this.descriptiveButtonRunStep.Enabled = true;
            }
            else
            {
                this.protocolSequenceView.SelectedIndex = -1; //development setting; 
                                                              //in real life, we'd be at the end of the protocol.
                                                              //for now, we're at the end or doing setup steps, 
                                                              //this just allows for a return to those steps for testing purposes.
                this.descriptiveButtonRunStep.Enabled = false;

            }
            this.protocolSequenceView.Invalidate();

            PopulateImages();

            // The "notes" key may be absent for a run that never had notes typed.
            if (this.mMainTest.TestRun.Props.ContainsKey("notes"))
            {
                textBoxNotes.Text = this.mMainTest.TestRun.Props["notes"];
            }
            else
            {
                // A run without notes shows none, not those of the run shown before.
                textBoxNotes.Text = "";
            }

            mMainTest.ReadyToGo = false; //one way or the other; we're not ready to go right now.
            // Focus is needed so the Enter key reaches protocolSequenceView_KeyPress.
            this.protocolSequenceView.Focus();
        }

        /// <summary>
        /// Clears the gallery and decodes every Props value whose key starts with "image", in the
        /// order Props enumerates them. Any key with that prefix is treated as an image string.
        /// </summary>
        void PopulateImages()
        {
            coverFlowGallery1.ImageList.Clear();
            foreach (KeyValuePair<string, string> kvp in mMainTest.TestRun.Props)
            {
                if (kvp.Key.StartsWith("image"))
                {
                    coverFlowGallery1.ImageList.Add(Utilities.Utilities.MakeImageFromString(kvp.Value));
                }
            }
            this.coverFlowGallery1.Invalidate();
        }

        /// <summary>
        /// idx must index WelrilixTasks; every caller checks SelectedIndex != -1 first. The type
        /// checks run top to bottom and the first match wins, so a settings type matching two tests
        /// gets the earlier runner.
        /// </summary>
        void RunTaskAt(int idx)
        {
            WelrilixTaskSettings task = this.mMainTest.TCD.WelrilixTasks[idx];
            // Both changes are made up front on the assumption that the task will finish. The
            // branches that cancel or fail set CurrentTaskIndex back to idx. Completed goes back
            // to false there too: here on a cancelled fixed MVC, and in the runner whose pipeline
            // cannot be configured.
            task.Completed = true;  //presume the task is going to run to completion...
            // For example, running idx 2 of 5 sets CurrentTaskIndex to 3, so the next PopulateUI
            // selects the task after it.
            this.mMainTest.TCD.CurrentTaskIndex = idx + 1; //presume the next step in this test.

            // Stays null for a settings type none of the branches know, which leads to the message
            // box at the end.
            WelrilixTaskRunner runner = null;
            if (task is WelrilixSetupMonitoringTaskSettings)
            {
                runner = new WelrilixTaskRun.WelrilixSetupMonitoringTR(this.mMainTest, (WelrilixSetupMonitoringTaskSettings)task);
            }

            else if (task is WelrilixAcquireMvcForceTaskSettings || task is WelrilixAcquireMvcRmsTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixAcquireMvcTR(this.mMainTest, (WelrilixAcquireMvcTaskSettings)task);
            }

            else if (task is WelrilixFixedMVCTaskSettings)
            {
                //this runner is a bit complicted... we don't have a tasking runner, but allow for manual entry

                WelrilixFixedMVCTaskSettings fixedMvcTask = (WelrilixFixedMVCTaskSettings)task;
                // A stored value or offset is shown as text in the dialog; a field with nothing
                // stored starts empty.
                string mvcvalue_str = "";
                if (fixedMvcTask.AcquiredMvcValue != null) mvcvalue_str = fixedMvcTask.AcquiredMvcValue.Value.ToString();
                string mvcoffset_str = "";
                if (fixedMvcTask.AcquiredMvcOffset != null) mvcoffset_str = fixedMvcTask.AcquiredMvcOffset.Value.ToString();
                DialogGetMVC getMVCDialog = new DialogGetMVC(task.Name, mvcvalue_str, mvcoffset_str, false, fixedMvcTask.SensorForFeedback);
                DialogResult r;
                float mvcValue = 0;
                float mvcOffset = 0;
                // The dialog reopens while OK is pressed and either field fails to parse; any
                // other result leaves at once. For example, "12.5" and "abc" reopens it, while
                // "12.5" and "0" closes it with mvcValue 12.5.
                do
                {
                    r = getMVCDialog.ShowDialog(Sysout.MF);
                } while (r == DialogResult.OK && (!float.TryParse(getMVCDialog.MvcValueText, out mvcValue) || !float.TryParse(getMVCDialog.MvcOffsetText, out mvcOffset)));
                // The values are parsed again after the dialog closes, so the stored numbers match
                // the final text. The dialog comes back until both fields parse, so OK never
                // stores an unreadable field.
                float.TryParse(getMVCDialog.MvcValueText, out mvcValue);
                float.TryParse(getMVCDialog.MvcOffsetText, out mvcOffset);

                // OK keeps Completed true and CurrentTaskIndex at idx + 1, as set at the top.
                if (r == DialogResult.OK)
                {
                    fixedMvcTask.ManuallyEnteredMVC = false; //prior UI/database is out of date
                    fixedMvcTask.AcquiredMvcValue = mvcValue;
                    fixedMvcTask.AcquiredMvcOffset = mvcOffset;
                    this.mMainTest.ConfigPane.TestRunPane.PopulateUI();
                }
                else
                {
                    // Leaving the dialog any way other than OK also erases a value and offset
                    // stored by an earlier run of this task.
                    fixedMvcTask.ManuallyEnteredMVC = false;
                    fixedMvcTask.AcquiredMvcValue = null;
                    fixedMvcTask.AcquiredMvcOffset = null;

                    task.Completed = false;
                    this.mMainTest.TCD.CurrentTaskIndex = idx;
                    this.mMainTest.ConfigPane.TestRunPane.PopulateUI();
                }

                if (this.mMainTest.ConfigPane.CurrentPane is WelrilixTaskRunner) //get rid of the last pane before returning
                    this.mMainTest.ConfigPane.SlideLastPane();
                return; //bail out here
            }

            else if (task is WelrilixSetupArrayTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixSetupArrayTR(this.mMainTest, (WelrilixSetupArrayTaskSettings)task);
            }

            else if (task is WelrilixOffsetCompensateTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixOffsetCompensateTR(this.mMainTest, (WelrilixOffsetCompensateTaskSettings)task);
            }

            else if (task is WelrilixDICheckTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixDICheckTR(this.mMainTest, (WelrilixDICheckTaskSettings)task);
            }

            else if (task is WelrilixDataCollectTrajectoryTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixDataCollectTrajectoryTR(this.mMainTest, (WelrilixDataCollectTrajectoryTaskSettings)task);
            }

            else if (task is WelrilixDataCollectComplexTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixDataCollectComplexTR(this.mMainTest, (WelrilixDataCollectComplexTaskSettings)task);
            }

            else if (task is WelrilixBarFeedbackTaskSettings)
            {
                //now you're talking ; this has a custom runner.
                runner = new WelrilixTaskRun.WelrilixBarFeedbackTR(this.mMainTest, (WelrilixBarFeedbackTaskSettings)task);
            }
            else if (task is CydeTecExportTaskSettings)
            {
                // If the folder dialog is cancelled, nothing is exported, but Completed and
                // CurrentTaskIndex keep the values set at the top.
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();
                folderDlg.Description = "Choose folder to export to...";
                if (folderDlg.ShowDialog(Sysout.MF) == System.Windows.Forms.DialogResult.OK)
                {
                    // The export holds only the current run, keyed by its name.
                    DBExportCmd export = new DBExportCmd(this.mMainTest.TestRun.Name, folderDlg.SelectedPath);
                    export.TestRuns.Add(this.mMainTest.TestRun.Name, this.mMainTest.TestRun);
                    MainForm.Get().CommandStack.BackgroundPushAndDo(export);
                    Utilities.Utilities.InvokeOpenFileVerb(export.TargetFilePath);

                }
                if (this.mMainTest.ConfigPane.CurrentPane is WelrilixTaskRunner) //get rid of the last pane before returning
                    this.mMainTest.ConfigPane.SlideLastPane();

                this.mMainTest.ConfigPane.TestRunPane.PopulateUI(); //update our state.
                return;
            }

            // The runner is placed as the last pane before ConfigureThePipe is called. So on
            // failure the code below may find it as CurrentPane and slide it away.
            if (runner != null)
            {
                this.mMainTest.ConfigPane.SetLastControl(runner);
                if (runner.ConfigureThePipe())
                {
                    // Subscribed before SlideNextPane so the end of this slide is not missed. The
                    // handler unsubscribes itself, so each run gets one RunnerDisplayed call.
                    this.mMainTest.ConfigPane.SlidingPanel.MoveComplete += new EventHandler(this.SlidingPanel_MoveComplete);
                    this.mMainTest.ConfigPane.SlideNextPane();
                }
                else
                {
                    this.mMainTest.TCD.CurrentTaskIndex = idx; //roll back this state change; we didn't run the task.
                    this.mMainTest.ConfigPane.TestRunPane.PopulateUI();
                    if (this.mMainTest.ConfigPane.CurrentPane is WelrilixTaskRunner) //get rid of the last pane before returning
                        this.mMainTest.ConfigPane.SlideLastPane();
                }
            }
            else
            {
                // In this branch Completed stays true and CurrentTaskIndex stays at idx + 1, as
                // set at the top.
                MessageBox.Show("Task runner not implemented or task unkown."); //shouldn't happen, but whtever.
            }
        }



        /// <summary>
        /// Expects CurrentPane to be the runner that RunTaskAt slid in; the as-cast gives null
        /// otherwise.
        /// </summary>
        void SlidingPanel_MoveComplete(object sender, EventArgs e)
        {
            //called after the sliding with give us the chance to move right into running mode.
            WelrilixTaskRunner runner = this.mMainTest.ConfigPane.CurrentPane as WelrilixTaskRunner;
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match.
            this.mMainTest.ConfigPane.SlidingPanel.MoveComplete -= new EventHandler(this.SlidingPanel_MoveComplete);
            runner.RunnerDisplayed();
        }

        /// <summary>
        /// Public, and also reached from the context menu through PerformClick.
        /// </summary>
        public void descriptiveButtonRunStep_Click(object sender, EventArgs e)
        {
            // -1 means no selection. The other entry points check it the same way before indexing
            // into WelrilixTasks.
            if (this.protocolSequenceView.SelectedIndex != -1)
                RunTaskAt(this.protocolSequenceView.SelectedIndex);
        }

        /// <summary>
        /// The config editor is repopulated before the slide, so it shows the current protocol when
        /// it appears.
        /// </summary>
        private void descriptiveButtonReturnToConfigEditor_Click(object sender, EventArgs e)
        {
            //this is a slightly more dangerous version of the move back to the Config Editor. 

            this.mMainTest.ConfigPane.ConfigEditor.PopulateUI();
            this.mMainTest.SlideLastPane();

        }

        private void descriptiveButtonAddPicture_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog(Sysout.MF) == System.Windows.Forms.DialogResult.OK)
            {
                foreach( string filename in openFileDialog1.FileNames)
                {
                    Image image = Image.FromFile(filename);                    
                    int bigside = Math.Max(image.Width, image.Height);
                    // Scales each picture so its longer side becomes 400 px, up or down. For
                    // example, 1600x1200 gives a factor of 0.25 and 400x300, while 200x100 gives a
                    // factor of 2 and 400x200.
                    double resize = 400.0 / bigside;
                    Image newimage = Utilities.Utilities.ResizeImage(image, (int)(image.Width * resize), (int)(image.Height * resize), SmoothingMode.HighQuality);

                    //go find an empty entry to paste this to.

                    int i = 0;
                    while (this.mMainTest.TestRun.Props.ContainsKey(String.Format("image{0}",i))) i++;

                    // Images are stored as strings in Props under keys that begin with "image".
                    // PopulateImages rebuilds the gallery from every such key.
                    this.mMainTest.TestRun.Props[String.Format("image{0}", i)] = Utilities.Utilities.MakeStringFromImage(newimage);
                    // The key chosen above is the lowest free imageN. With image0 and image2
                    // present, the next picture goes to image1.
                    image.Dispose();
                    newimage.Dispose();
                }
                // All chosen files are written to Props first, then committed once and the gallery
                // rebuilt.
                this.mMainTest.TestRun.CommitModifications();
                PopulateImages();

            }

        }

        private void protocolSequenceView_SelectedIndexChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Keeps the Run button in step with the selection. PopulateUI also sets the button
            // directly after it sets SelectedIndex.
            this.descriptiveButtonRunStep.Enabled = this.protocolSequenceView.SelectedIndex != -1;
        }

        /// <summary>
        /// Every text change writes Props["notes"] and commits. PopulateUI assigning
        /// textBoxNotes.Text also raises this event when the text differs, so loading a run writes
        /// its notes back.
        /// </summary>
        private void textBoxNotes_TextChanged(object sender, EventArgs e)
        {
            if (!this.mMainTest.TestRun.Props.ContainsKey("notes")) this.mMainTest.TestRun.Props.Add("notes", "");
            this.mMainTest.TestRun.Props["notes"] = textBoxNotes.Text;
            this.mMainTest.TestRun.CommitModifications();
        }

        private void protocolSequenceView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Converts the click from control coordinates to scrolled content coordinates;
            // AutoScrollPosition is negative when scrolled. For example, scrolled 120 px right, X
            // is -120, so a click at 30 becomes 150.
            Point p = new Point(e.X - this.protocolSequenceView.AutoScrollPosition.X, e.Y - this.protocolSequenceView.AutoScrollPosition.Y);

            int itemIndex = this.protocolSequenceView.SelectedIndex;
            // Only the already selected item is hit-tested, and only a left double-click on it
            // runs the task.
            if (itemIndex != -1 && this.protocolSequenceView.Items[itemIndex].HitTest(p) && e.Button == MouseButtons.Left)
            {
                RunTaskAt(this.protocolSequenceView.SelectedIndex);
            }
        }
        private void protocolSequenceView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') //enter key
            {
                // Marking the key handled keeps the control from processing the Enter character
                // further.
                e.Handled = true;
                if (this.protocolSequenceView.SelectedIndex != -1)
                    RunTaskAt(this.protocolSequenceView.SelectedIndex);
            }
        }

        private void protocolSequenceView_MouseClick(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X - this.protocolSequenceView.AutoScrollPosition.X, e.Y - this.protocolSequenceView.AutoScrollPosition.Y);
            int itemIndex = this.protocolSequenceView.SelectedIndex;
            // Opens the menu only for a right-click on the selected item, so itemIndex is valid
            // for the menu actions.
            if (itemIndex != -1 && this.protocolSequenceView.Items[itemIndex].HitTest(p) && e.Button == MouseButtons.Right)
            {

                // Clear MVC is enabled only for tasks that are WelrilixAcquireMvcTaskSettings.
                this.clearMVCToolStripMenuItem.Enabled = this.mMainTest.TCD.WelrilixTasks[itemIndex] is WelrilixAcquireMvcTaskSettings;
                this.contextMenuStrip1.Show(this.protocolSequenceView, e.X, e.Y);
            }
        }

        private void runTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.descriptiveButtonRunStep.PerformClick();
        }

        private void clearMVCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int itemIndex = this.protocolSequenceView.SelectedIndex;
            // Relies on the menu item being enabled only for WelrilixAcquireMvcTaskSettings tasks,
            // as set when the menu opened.
            WelrilixAcquireMvcTaskSettings mvctask = this.mMainTest.TCD.WelrilixTasks[itemIndex] as WelrilixAcquireMvcTaskSettings;
            mvctask.AcquiredMvcValue = null;
            mvctask.AcquiredMvcOffset = null;
            mvctask.ManuallyEnteredMVC = false;
            // Only the task's own state is reset; CurrentTaskIndex is left where it was.
            mvctask.Completed = false;
            this.PopulateUI();
        }

        private void descriptiveButtonNextSubject_Click(object sender, EventArgs e)
        {
            // The same completion test PopulateUI uses for DrawBackText. An empty task list counts
            // as all completed, so no question is asked.
            bool allTasksCompleted = true;
            foreach (WelrilixTaskSettings decomptask in this.mMainTest.TCD.WelrilixTasks)
            {
                if (!decomptask.Completed) allTasksCompleted = false;
            }

            DialogResult res = DialogResult.Yes;
            if (!allTasksCompleted)
            {
                res = MessageBox.Show("All tasks have not been run on the current subject.\nComplete this test run and move to the next subject anyway?",
                "Confirm Next Subject",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            }
            // With every task complete, res stays Yes and the run moves on without asking.
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                this.mMainTest.SlideLastPane(); //condif editor is still in the bottom 3 panes here; jump to it first
                // IsQuickRun is set before PopulateUI and DoNext so both see it.
                this.mMainTest.ConfigPane.ConfigEditor.IsQuickRun = true;
                this.mMainTest.ConfigPane.ConfigEditor.PopulateUI();
                this.mMainTest.ConfigPane.ConfigEditor.DoNext();
            }

        }

        /// <summary>
        /// components owns contextMenuStrip1, which was created with this container, so disposing
        /// it disposes the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The split container holds the sequence view on top and the Pictures and
        /// Notes explorer bar below. The bottom table places the four buttons in columns 0, 2, 4
        /// and 6, with 10 px spacer columns between them. Every event except KeyPress is hooked
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.coverFlowGallery1 = new UIHelpers.CoverFlowGallery();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.textBoxNotes = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.descriptiveButtonRunStep = new UIHelpers.DescriptiveButton();
            this.descriptiveButtonReturnToConfigEditor = new UIHelpers.DescriptiveButton();
            this.descriptiveButtonAddPicture = new UIHelpers.DescriptiveButton();
            this.descriptiveButtonNextSubject = new UIHelpers.DescriptiveButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.protocolSequenceView = new CydeTec.WelrilixUI.ProtocolSequenceView();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.runTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMVCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraExplorerBarContainerControl1.SuspendLayout();
            this.ultraExplorerBarContainerControl2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Controls.Add(this.coverFlowGallery1);
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(6, 32);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(900, 62);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // coverFlowGallery1
            // 
            this.coverFlowGallery1.BackColor = System.Drawing.Color.White;
            this.coverFlowGallery1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.coverFlowGallery1.Location = new System.Drawing.Point(0, 0);
            this.coverFlowGallery1.Name = "coverFlowGallery1";
            this.coverFlowGallery1.SelectedIndex = 0;
            this.coverFlowGallery1.Size = new System.Drawing.Size(900, 62);
            this.coverFlowGallery1.TabIndex = 6;
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Controls.Add(this.textBoxNotes);
            this.ultraExplorerBarContainerControl2.Controls.Add(this.label1);
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Padding = new System.Windows.Forms.Padding(2);
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(900, 53);
            this.ultraExplorerBarContainerControl2.TabIndex = 1;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // textBoxNotes
            // 
            this.textBoxNotes.AcceptsReturn = true;
            this.textBoxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxNotes.Location = new System.Drawing.Point(2, 15);
            this.textBoxNotes.Multiline = true;
            this.textBoxNotes.Name = "textBoxNotes";
            this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxNotes.Size = new System.Drawing.Size(896, 36);
            this.textBoxNotes.TabIndex = 1;
            this.textBoxNotes.TextChanged += new System.EventHandler(this.textBoxNotes_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(2, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter any notes from the experiment.";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonRunStep, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonReturnToConfigEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonAddPicture, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.descriptiveButtonNextSubject, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 324);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(912, 88);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // descriptiveButtonRunStep
            // 
            this.descriptiveButtonRunStep.DetailText = "Proceed to the selected step in the test protocol.";
            this.descriptiveButtonRunStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonRunStep.LargeText = "Run Task";
            this.descriptiveButtonRunStep.LeftImage = CydeTec.Properties.Resources.run_test_select;
            this.descriptiveButtonRunStep.Location = new System.Drawing.Point(688, 13);
            this.descriptiveButtonRunStep.Name = "descriptiveButtonRunStep";
            this.descriptiveButtonRunStep.Size = new System.Drawing.Size(211, 62);
            this.descriptiveButtonRunStep.TabIndex = 0;
            this.descriptiveButtonRunStep.UseVisualStyleBackColor = true;
            this.descriptiveButtonRunStep.Click += new System.EventHandler(this.descriptiveButtonRunStep_Click);
            // 
            // descriptiveButtonReturnToConfigEditor
            // 
            this.descriptiveButtonReturnToConfigEditor.DetailText = "Modify the protocol.";
            this.descriptiveButtonReturnToConfigEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonReturnToConfigEditor.LargeText = "Return to Test Configuration";
            this.descriptiveButtonReturnToConfigEditor.LeftImage = CydeTec.Properties.Resources.return_to_protocol;
            this.descriptiveButtonReturnToConfigEditor.Location = new System.Drawing.Point(13, 13);
            this.descriptiveButtonReturnToConfigEditor.Name = "descriptiveButtonReturnToConfigEditor";
            this.descriptiveButtonReturnToConfigEditor.Size = new System.Drawing.Size(209, 62);
            this.descriptiveButtonReturnToConfigEditor.TabIndex = 4;
            this.descriptiveButtonReturnToConfigEditor.UseVisualStyleBackColor = true;
            this.descriptiveButtonReturnToConfigEditor.Click += new System.EventHandler(this.descriptiveButtonReturnToConfigEditor_Click);
            // 
            // descriptiveButtonAddPicture
            // 
            this.descriptiveButtonAddPicture.DetailText = "Store a picture for this test run in the database.";
            this.descriptiveButtonAddPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonAddPicture.LargeText = "Add Picture";
            this.descriptiveButtonAddPicture.LeftImage = CydeTec.Properties.Resources.camera_photo;
            this.descriptiveButtonAddPicture.Location = new System.Drawing.Point(463, 13);
            this.descriptiveButtonAddPicture.Name = "descriptiveButtonAddPicture";
            this.descriptiveButtonAddPicture.Size = new System.Drawing.Size(209, 62);
            this.descriptiveButtonAddPicture.TabIndex = 5;
            this.descriptiveButtonAddPicture.UseVisualStyleBackColor = true;
            this.descriptiveButtonAddPicture.Click += new System.EventHandler(this.descriptiveButtonAddPicture_Click);
            // 
            // descriptiveButtonNextSubject
            // 
            this.descriptiveButtonNextSubject.DetailText = "Run another subject on this protocol.";
            this.descriptiveButtonNextSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptiveButtonNextSubject.LargeText = "Next Subject";
            this.descriptiveButtonNextSubject.LeftImage = CydeTec.Properties.Resources.largeusers;
            this.descriptiveButtonNextSubject.Location = new System.Drawing.Point(238, 13);
            this.descriptiveButtonNextSubject.Name = "descriptiveButtonNextSubject";
            this.descriptiveButtonNextSubject.Size = new System.Drawing.Size(209, 62);
            this.descriptiveButtonNextSubject.TabIndex = 6;
            this.descriptiveButtonNextSubject.UseVisualStyleBackColor = true;
            this.descriptiveButtonNextSubject.Click += new System.EventHandler(this.descriptiveButtonNextSubject_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Image Files|*.jpg;*.jpeg;*.gif;*.bmp;*.png";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Open a picture...";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(10, 10);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.protocolSequenceView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ultraExplorerBar1);
            this.splitContainer1.Size = new System.Drawing.Size(912, 314);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 7;
            // 
            // protocolSequenceView
            // 
            this.protocolSequenceView.AssociatedSettingsView = null;
            this.protocolSequenceView.AutoFitWidth = true;
            this.protocolSequenceView.AutoScroll = true;
            this.protocolSequenceView.AutoScrollMinSize = new System.Drawing.Size(50, 350);
            this.protocolSequenceView.BackColor = System.Drawing.SystemColors.Control;
            this.protocolSequenceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protocolSequenceView.DrawConnections = true;
            this.protocolSequenceView.DrawLinkIcons = true;
            this.protocolSequenceView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.protocolSequenceView.ItemSize = new System.Drawing.Size(200, 100);
            this.protocolSequenceView.ItemSpacing = 50;
            this.protocolSequenceView.Location = new System.Drawing.Point(0, 0);
            this.protocolSequenceView.Name = "protocolSequenceView";
            this.protocolSequenceView.SelectedIndex = -1;
            this.protocolSequenceView.Size = new System.Drawing.Size(912, 180);
            this.protocolSequenceView.TabIndex = 5;
            this.protocolSequenceView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.protocolSequenceView_MouseDoubleClick);
            this.protocolSequenceView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.protocolSequenceView_MouseClick);
            this.protocolSequenceView.SelectedIndexChanged += new System.ComponentModel.CancelEventHandler(this.protocolSequenceView_SelectedIndexChanged);
            // 
            // ultraExplorerBar1
            // 
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl1);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup1.Text = "Pictures";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup2.Text = "Notes";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2});
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar1.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.Size = new System.Drawing.Size(912, 126);
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
            this.ultraExplorerBar1.TabIndex = 7;
            this.ultraExplorerBar1.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.VisualStudio2005;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runTaskToolStripMenuItem,
            this.clearMVCToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(135, 48);
            // 
            // runTaskToolStripMenuItem
            // 
            this.runTaskToolStripMenuItem.Image = CydeTec.Properties.Resources.run_test_sm;
            this.runTaskToolStripMenuItem.Name = "runTaskToolStripMenuItem";
            this.runTaskToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.runTaskToolStripMenuItem.Text = "Run Task";
            this.runTaskToolStripMenuItem.Click += new System.EventHandler(this.runTaskToolStripMenuItem_Click);
            // 
            // clearMVCToolStripMenuItem
            // 
            this.clearMVCToolStripMenuItem.Image = CydeTec.Properties.Resources.delete_test_config;
            this.clearMVCToolStripMenuItem.Name = "clearMVCToolStripMenuItem";
            this.clearMVCToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.clearMVCToolStripMenuItem.Text = "Clear MVC";
            this.clearMVCToolStripMenuItem.Click += new System.EventHandler(this.clearMVCToolStripMenuItem_Click);
            // 
            // CydeTecRun
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CydeTecRun";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(932, 422);
            this.ultraExplorerBarContainerControl1.ResumeLayout(false);
            this.ultraExplorerBarContainerControl2.ResumeLayout(false);
            this.ultraExplorerBarContainerControl2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
