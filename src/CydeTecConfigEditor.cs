/*
 * Edits a test configuration through a tree on the left, with people, hardware, sensors and
 * protocol roots, and a right-hand panel that shows the pane for the selected node. Data moves
 * both ways through mMainTest.TCD: PopulateUI pushes it into the panes and rebuilds the sensor and
 * task nodes, and PopulateTCD pulls the pane values back and saves. Each tree selection calls
 * PopulateTCD before it swaps the right-side pane. Next validates the protocol, asks for a run
 * name, creates or updates the test run record, moves to the next pane and disposes the right-side
 * panes, so PopulateUI() must rebuild them before the editor is used again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using UIH = UIHelpers;
using SB = Base;
using Utilities;

using Infragistics.Win.Misc;

namespace CydeTec
{
  public partial class CydeTecConfigEditor : UserControl
  {
    /// <summary>
    /// Built lazily by ConstructRightSidePanes and reused across selections; DestroyRightSidePanes
    /// disposes and nulls all four together.
    /// </summary>
    private SensorAddPane sensorAddPane;
    private ADCardPane adCardPane;
    private SubjectOperatorPane subjectOperatorPane;
    private ProtocolDetailsPane protocolDetailsPane;

    /// <summary>
    /// Created by BuildTree; only the sensors and protocol roots get children, and those are
    /// rebuilt on each PopulateUI.
    /// </summary>
    TCERootNode hardware;
    TCERootNode sensors;
    TCERootNode protocol;
    TCERootNode people;

    /// <summary>
    /// Holds the configuration (TCD) this editor reads and writes, and the pane navigation used by
    /// Next and Back.
    /// </summary>
    CydeTecMain mMainTest;
    /// <summary>
    /// Backing field for IsQuickRun; it is passed to the run-name dialog and cleared after DoNext.
    /// </summary>
    bool mIsQuickRun;

    public void PopulateUI()
    {
      // Only protocolDetailsPane is tested, which is enough because DestroyRightSidePanes nulls
      // all four panes at once; it must be read before ConstructRightSidePanes fills them again.
      bool panesRebuilt = protocolDetailsPane == null;
      ConstructRightSidePanes();

      // The null cast picks the overload and asks for no new sensor to be selected, so the earlier
      // selection is restored.
      PopulateUI((DF.SensorBase)null);

      // Re-selecting the same node raises no AfterSelect, so the rebuilt pane of the selected
      // node is put on the right side here.
      if (panesRebuilt && treeView1.SelectedNode != null)
        treeView1_AfterSelect(treeView1, new TreeViewEventArgs(treeView1.SelectedNode));
    }

    #region CydeTecConfigEditor

    /// <summary>
    /// Only builds the designer controls; mMainTest, the root nodes and the panes stay null, and
    /// the PopulateUI overloads dereference all of them.
    /// </summary>
    public CydeTecConfigEditor()
    {
      InitializeComponent();
    }

    #endregion

    #region CydeTecConfigEditor(CydeTecMain mainTest)

    public CydeTecConfigEditor(CydeTecMain mainTest)
    {
      // Set before the panes are constructed, since each pane except the add pane is given
      // mMainTest.
      mMainTest = mainTest;
      InitializeComponent();

      // Lets treeView1_DrawNode draw each label itself, so a sensor node can show its sensor name
      // after its text.
      treeView1.DrawMode = TreeViewDrawMode.OwnerDrawText;
      treeView1.DrawNode += new DrawTreeNodeEventHandler(treeView1_DrawNode);

      // Each drawn row reaches the tree's right edge, so a width change needs a full redraw.
      treeView1.Resize += new EventHandler(treeView1_Resize);

      BuildTree();
      ConstructRightSidePanes();
    }

    #endregion

    #region ConstructRightSidePanes

    /// <summary>
    /// Creates only the panes that are null, so repeated calls keep existing panes and their state;
    /// the add pane gets AddSensor as its callback.
    /// </summary>
    private void ConstructRightSidePanes()
    {
      if (subjectOperatorPane == null)
      {
        subjectOperatorPane = new SubjectOperatorPane(mMainTest);
      }

      if (adCardPane == null)
      {
        adCardPane = new ADCardPane(mMainTest);
      }

      if (protocolDetailsPane == null)
      {
        protocolDetailsPane = new ProtocolDetailsPane(mMainTest);
      }

      if (sensorAddPane == null)
      {
        sensorAddPane = new SensorAddPane(AddSensor);
      }

    }

    #endregion

    #region DestroyRightSidePanes

    /// <summary>
    /// Needs all four panes non-null. Nulling them is what makes the next ConstructRightSidePanes
    /// build fresh ones.
    /// </summary>
    private void DestroyRightSidePanes()
    {
      subjectOperatorPane.Dispose();
      adCardPane.Dispose();
      protocolDetailsPane.Dispose();
      sensorAddPane.Dispose();

      subjectOperatorPane = null;
      adCardPane = null;
      protocolDetailsPane = null;
      sensorAddPane = null;
      GC.Collect();
    }

    #endregion

    #region treeView1_Resize

    private void treeView1_Resize(object sender, EventArgs e)
    {
      treeView1.Invalidate();
    }

    #endregion

    #region treeView1_DrawNode

    /// <summary>
    /// Splits the row into a label box sized to the measured text plus 2 pixels and a box for the
    /// rest. Example: tree width 160 and node left 40 give a row 120 wide; text measuring 90 gives
    /// a label box 92 wide, leaving 28 pixels at x 132 for the sensor name, trimmed with an
    /// ellipsis.
    /// </summary>
    private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
      Graphics g = e.Graphics;
      bool isSelected = (e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected;
      bool isHot = (e.State & TreeNodeStates.Hot) == TreeNodeStates.Hot;

      Font f = treeView1.Font;
      // Each style change creates a new Font; the one left in f is disposed at the end unless it
      // is still the tree's own font.
      if (isSelected) f = new Font(f, f.Style | FontStyle.Bold);
      if (isHot) f = new Font(f, f.Style | FontStyle.Underline);

      // Regular style, one point smaller than the tree font.
      Font subtextFont = new Font(
          treeView1.Font.Name,
          treeView1.Font.Size - 1);

      // Get the node bounds to be drawn
      Rectangle rect = e.Bounds;
      // Stretches the row to the tree's right edge so the background fill also covers the area
      // past the label.
      rect.Width = treeView1.Width - rect.Left;

      // Define rectangles for the two text boxes
      Rectangle textRect1 = new Rectangle(rect.Location, new Size((int)g.MeasureString(e.Node.Text, f).Width + 2, rect.Height));
      textRect1.Width = Math.Min(textRect1.Width, rect.Width);
      Rectangle textRect2 = new Rectangle(textRect1.Right, textRect1.Top, rect.Width - textRect1.Width, rect.Height - 2);

      // Set up StringFormat for vertical centering, left align, and trailing ellipses
      StringFormat fmt = new StringFormat();
      fmt.LineAlignment = StringAlignment.Center;
      fmt.Alignment = StringAlignment.Near;
      fmt.Trimming = StringTrimming.EllipsisCharacter;

      // Fill the background
      g.FillRectangle(SystemBrushes.Control, rect);

      // The placeholder sensor node has no Sensor and draws only its text, like the root and task
      // nodes.
      if (e.Node is TCESensorNode)
      {
        DF.SensorBase sensor = ((TCESensorNode)e.Node).Sensor;

        if (isHot)
          g.DrawString(e.Node.Text, f, SystemBrushes.HotTrack, textRect1, fmt);
        else
          g.DrawString(e.Node.Text, f, SystemBrushes.ControlText, textRect1, fmt);

        // Draw the sub-text
        if (sensor != null)
          g.DrawString("(" + sensor.Name + ")", subtextFont, SystemBrushes.ControlText, textRect2, fmt);
      }
      else
      {
        if (isHot)
          g.DrawString(e.Node.Text, f, SystemBrushes.HotTrack, textRect1, fmt);
        else
          g.DrawString(e.Node.Text, f, SystemBrushes.ControlText, textRect1, fmt);
      }
      fmt.Dispose();
      subtextFont.Dispose();
      if (f != treeView1.Font) f.Dispose();
    }

    #endregion

    /// <summary>
    /// Populates the UI from the CydeTecData field
    /// </summary>
    public void PopulateUI(DF.SensorBase returnToAddedSensor)
    {
      // Resets the breadcrumb to level 1, fills the panes from TCD, drops sensors named "Feedback
      // Trace", rebuilds the sensor and task nodes and restores a selection. An added sensor's
      // node wins; otherwise a previously selected sensor node is matched by its Sensor reference,
      // falling back to the placeholder, and any other node is reselected as it was.
      mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(1); //config is crumb level 1
      mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new UIHelpers.Breadcrumb("Configuration: " + mMainTest.TCD.Name, true));
      mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();

      subjectOperatorPane.SubjectSelector.SelectedUser = mMainTest.TCD.Subject;
      subjectOperatorPane.OperatorSelector.SelectedUser = mMainTest.TCD.Operator;

      adCardPane.PopulateUI();

      mMainTest.TCD.PCC.RefreshSensorRefs();

      // Read before the sensor nodes are cleared; the old node objects are discarded, so only
      // their Sensor reference is used to find the replacement.
      TreeNode currNode = treeView1.SelectedNode;

      // Matches are collected first so that RemoveSensor does not change the list being looped
      // over.
      List<DF.SensorBase> ftSensorList = mMainTest.TCD.PCC.Sensors.FindAll(x => x.UserAssignedName == "Feedback Trace");

      foreach (DF.SensorBase s in ftSensorList)
      {
        mMainTest.TCD.PCC.RemoveSensor(s);
      }

      // Clearing a selected sensor node would select the next node and show its pane for a
      // moment; the selection is restored below.
      if (currNode is TCESensorNode) treeView1.SelectedNode = null;
      sensors.Nodes.Clear();
      // The placeholder with no sensor always sits at index 0; selecting it shows the add pane,
      // and the fallback below relies on its position.
      sensors.Nodes.Add(new TCESensorNode());
      foreach (DF.SensorBase sensor in mMainTest.TCD.PCC.Sensors)
      {
        sensors.Nodes.Add(new TCESensorNode(sensor));
      }

      // Runs after the nodes are rebuilt, because it assigns an icon to each current node.
      RefreshSensorColors();

      PopulateTreeTasks();

      if (returnToAddedSensor != null)
      {
        // The casts hold because every child of the sensors root is a TCESensorNode. If no node
        // holds the sensor, the selection is not changed here.
        foreach (TreeNode node in sensors.Nodes)
        {
          if (((TCESensorNode)node).Sensor == returnToAddedSensor)
          {
            treeView1.SelectedNode = node;
            break;
          }
        }
      }
      else if (currNode is TCESensorNode)
      {
        bool sensFound = false;
        foreach (TreeNode node in sensors.Nodes)
        {
          if (((TCESensorNode)node).Sensor == ((TCESensorNode)currNode).Sensor)
          {
            sensFound = true;
            treeView1.SelectedNode = node;
            break;
          }
        }

        if (!sensFound)
        {
          treeView1.SelectedNode = sensors.Nodes[0];  //default to the one default sensor node
        }
      }
      else
      {
        treeView1.SelectedNode = currNode;
      }

      protocolDetailsPane.PopulateUI();

      mMainTest.ReadyToGo = false;
    }

    /// <summary>
    /// Perform the next method...
    /// </summary>
    public void DoNext()
    {
      // Runs Next as if clicked; the quick-run flag is cleared whether the run started, was
      // cancelled or failed validation.
      buttonNext_Click(this, new EventArgs());

      IsQuickRun = false;
    }

    /// <summary>
    /// Refreshes the tree view icons to match sensor colors
    /// </summary>
    public void RefreshSensorColors()
    {
      // The first six images are the designer's (indexes 0 to 5); everything above is a per-sensor
      // color block, dropped and regenerated. Example: with three sensors the blocks are 6, 7 and
      // 8; after one is removed only 6 and 7 are rebuilt.
      while (imageList1.Images.Count > 6)
      {
        imageList1.Images.RemoveAt(imageList1.Images.Count - 1);
      }

      foreach (object o in sensors.Nodes)
      {
        TCESensorNode node = o as TCESensorNode;

        // The placeholder node keeps the designer's image index 0.
        if (node != null && node.Sensor != null)
        {
          imageList1.Images.Add(Utilities.Utilities.MakeFilledBlock(16, node.Sensor.ColorFamily));
          node.ImageIndex = imageList1.Images.Count - 1;
          node.SelectedImageIndex = imageList1.Images.Count - 1;
        }
      }
    }

    /// <summary>
    /// Repopulates the tasks in the protocol subtree
    /// </summary>
    public void PopulateTreeTasks()
    {
      // Task nodes are rebuilt in the order of TCD.WelrilixTasks; the old node objects are
      // discarded.
      protocol.Nodes.Clear();

      foreach (WelrilixTaskSettings t in mMainTest.TCD.WelrilixTasks)
      {
        protocol.Nodes.Add(new TCETaskNode(t));
      }

      protocol.ExpandAll();
    }

    /// <summary>
    /// Populates the CydeTecData field from the UI
    /// </summary>
    public void PopulateTCD()
    {
      // The reverse of PopulateUI. It saves the configuration on every call, so each tree
      // selection change also saves.
      mMainTest.TCD.Subject = subjectOperatorPane.SubjectSelector.SelectedUser;
      mMainTest.TCD.Operator = subjectOperatorPane.OperatorSelector.SelectedUser;

      adCardPane.PopulateTCD();
      mMainTest.DoSaveConfig();
    }

    /// <summary>
    /// The details pane for a selected task in the task tree
    /// </summary>
    public ProtocolDetailsPane ProtocolDetailsPane
    {
      get { return protocolDetailsPane; }
    }

    /// <summary>
    /// Builds the configuration tree.
    /// </summary>
    public void BuildTree()
    {
      // The order of Nodes.Add sets the display order. Only the placeholder sensor node is added
      // here; PopulateUI fills in the rest.
      treeView1.Nodes.Clear();

      hardware = new TCERootNode(TCERootNodeType.Hardware);
      sensors = new TCERootNode(TCERootNodeType.Sensors);
      protocol = new TCERootNode(TCERootNodeType.Protocol);
      people = new TCERootNode(TCERootNodeType.People);

      treeView1.Nodes.Add(people);
      treeView1.Nodes.Add(hardware);
      treeView1.Nodes.Add(sensors);
      treeView1.Nodes.Add(protocol);

      sensors.Nodes.Add(new TCESensorNode());

      treeView1.ExpandAll();
      treeView1.SelectedNode = people;
    }

    /// <summary>
    /// Gets a reference to the TreeView control on the this pane.
    /// </summary>
    public TreeView ConfigTree
    {
      get { return treeView1; }
    }

    private void treeView1_MouseClick(object sender, MouseEventArgs e)
    {
      // Opens the menu only for sensor nodes holding a sensor. Selecting the node first raises
      // AfterSelect, which puts a SensorDetailsPane at RightSidePane[0] for the menu handlers; the
      // disabled header item shows the node text.
      if (e.Button == MouseButtons.Right)
      {
        TreeNode tn = treeView1.GetNodeAt(e.Location);

        if (tn == null || !(tn is TCESensorNode))
          return;

        if (((TCESensorNode)tn).Sensor == null)
          return;

        treeView1.SelectedNode = tn;
        sensorToolStripMenuItem.Text = treeView1.SelectedNode.Text;
        contextMenuStrip1.Show(treeView1, e.Location);
      }
    }

    #region treeView1_AfterSelect

    /// <summary>
    /// Fires after the user selects an item in the tree view.
    /// </summary>
    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
    {
      TreeNode tn = e.Node;

      SB.Sysout.MF.Cursor = Cursors.WaitCursor;

      // Saves the pane being left before another pane replaces it.
      PopulateTCD();

      if (tn is TCERootNode && ((TCERootNode)tn).Type == TCERootNodeType.Hardware)
      {
        adCardPane.PopulateUI();
        adCardPane.Dock = DockStyle.Fill;
        RightSidePane.Clear();
        RightSidePane.Add(adCardPane);
      }
      else if (tn is TCERootNode && ((TCERootNode)tn).Type == TCERootNodeType.Sensors)
      {
        // Redirects to the placeholder sensor node. Setting SelectedNode raises AfterSelect again
        // for the target inside this call, and this outer call then resets the cursor.
        treeView1.SelectedNode = tn.Nodes[0];
      }
      else if (tn is TCESensorNode)
      {
        if (((TCESensorNode)tn).Sensor == null)
        {
          sensorAddPane.Dock = DockStyle.Fill;
          RightSidePane.Clear();
          RightSidePane.Add(sensorAddPane);
        }
        else
        {
          // A new details pane is built for each selection and bound to the node, unlike the
          // cached panes.
          SensorDetailsPane detailsPane = new SensorDetailsPane(mMainTest, (TCESensorNode)tn);
          detailsPane.Dock = DockStyle.Fill;
          RightSidePane.Clear();
          RightSidePane.Add(detailsPane);
        }
      }
      else if (tn is TCERootNode && ((TCERootNode)tn).Type == TCERootNodeType.Protocol)
      {
        protocolDetailsPane.Dock = DockStyle.Fill;
        RightSidePane.Clear();
        RightSidePane.Add(protocolDetailsPane);
      }
      else if (tn is TCERootNode && ((TCERootNode)tn).Type == TCERootNodeType.People)
      {
        subjectOperatorPane.Dock = DockStyle.Fill;
        RightSidePane.Clear();
        RightSidePane.Add(subjectOperatorPane);
      }
      else if (tn is TCETaskNode)
      {
        // Task nodes redirect to the protocol root the same way, so the protocol pane is shown.
        treeView1.SelectedNode = protocol;
      }
      else
      {
        // Fallback for any other node type.
        Label lbl = new Label();

        lbl.Text = "There are no settings availible for this item.";
        lbl.Dock = DockStyle.Fill;
        lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        RightSidePane.Clear();
        RightSidePane.Add(lbl);
      }

      SB.Sysout.MF.Cursor = Cursors.Arrow;
    }

    #endregion

    #region AddSensor

    private void AddSensor(DF.SensorBase sensor)
    {
      // Called back by the add pane. The UI is saved to TCD first; after success or a failure
      // shown in a message box, PopulateUI(sensor) rebuilds the tree and selects the new sensor's
      // node if it was added.
      PopulateTCD();

      try
      {
        if (sensor is DF.SensorWelrilix)
        {
          mMainTest.TCD.PCC.AddSensor(sensor, mMainTest.TCD.PrimaryInputSSName, sensor.NumChannels);
        }
        else if (sensor is DF.SensorEMG || sensor is DF.SensorForce)
        {
          // EMG and force sensors pass an extra fixed argument that forces a sample source, which
          // welrilix sensors do not get.
          mMainTest.TCD.PCC.AddSensor(sensor, mMainTest.TCD.PrimaryInputSSName, sensor.NumChannels, 9); //auto force a samplesource for EMG and GRFs
        }
        else
        {
          SB.Sysout.Get().DisplayUserMessage(SB.EMessageSeverity.Warning, "Unknown sensor type");
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("There was a problem adding the sensor \"" + sensor.UserAssignedName + "\": " + ex.Message,
            "Error adding sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      PopulateUI(sensor);
    }

    #endregion

    /// <summary>
    /// Each branch of AfterSelect clears this before adding, so index 0 holds the pane on show.
    /// </summary>
    private ControlCollection RightSidePane
    {
      get
      {
        return panel1.Controls;
      }
    }

    #region next/back

    public bool IsQuickRun
    {
      get
      {
        return mIsQuickRun;
      }
      set
      {
        mIsQuickRun = value;
      }
    }

    /// <summary>
    /// On a failed validation only the PopulateTCD save happens. Otherwise each task's ResetNewRun
    /// runs before the dialog, so a cancelled dialog still leaves those resets in place.
    /// </summary>
    private void buttonNext_Click(object sender, EventArgs e)
    {
      PopulateTCD();
      if (protocolDetailsPane.ValidateProtocol())
      {
        foreach (WelrilixTaskSettings s in mMainTest.TCD.WelrilixTasks)
        {
          s.ResetNewRun();
        }

        // Uses the first configuration owned under this name, so at least one must exist or the
        // index throws.
        SB.DBProjectItem project = new SB.DBProjectItem(mMainTest.TestDescription.GetConfigsOwned(mMainTest.TCD.Name)[0].ProjectLink);
        // The suggested name counts from the stored run number. Example: TestRunNum 4 suggests
        // "Run number 5".
        UIH.DialogGetTestRunName f = new UIH.DialogGetTestRunName(
          "Run number " + (mMainTest.TestRunNum + 1),
          mMainTest.TCD.Name,
          project.Name,
          mMainTest.TCD.Subject,
          mMainTest.TCD.Operator,
          IsQuickRun
          );

        if (f.ShowDialog(Base.Sysout.MF) == DialogResult.OK)
        {
          if (IsQuickRun)
          {
            mMainTest.TCD.Subject = f.SelectedSubject;
            mMainTest.TCD.Operator = f.SelectedOperator;
          }

          DF.DFController.Get().ThisRunSampleDataPath = f.SelectedSampleDataPath;
          DF.DFController.Get().ThisRunAVDataPath = f.SelectedAVDataPath;

          // The counter goes up on OK even when an existing run is reused, and is kept in the test
          // description's MasterRunNum.
          mMainTest.TestRunNum = mMainTest.TestRunNum + 1;
          mMainTest.TestDescription.Props["MasterRunNum"] = mMainTest.TestRunNum.ToString();
          mMainTest.TestDescription.CommitModifications();

          // A run whose name already exists is reused and its links overwritten; otherwise a new
          // run record is added.
          if (SB.DB.Get().TestRunCollection.FindItemByName(f.TestRunName) != null)
          {
            mMainTest.TestRun = SB.DB.Get().TestRunCollection.FindItemByName(f.TestRunName);

            mMainTest.TestRun.Name = f.TestRunName;
            mMainTest.TestRun.TestConfigName = mMainTest.TCD.Name;
            mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
            mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
            mMainTest.TestRun.RunOnSystem = SB.DBSystemItem.ThisSystem().Key;
            mMainTest.TestRun.ProjectReference = project.Key;

            SB.DB.Get().TestRunCollection.CommitModifications(mMainTest.TestRun);

          }
          else
          {
            mMainTest.TestRun = new SB.DBTestRun();

            mMainTest.TestRun.Name = f.TestRunName;
            mMainTest.TestRun.TestConfigName = mMainTest.TCD.Name;
            mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
            mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
            mMainTest.TestRun.RunOnSystem = SB.DBSystemItem.ThisSystem().Key;
            mMainTest.TestRun.ProjectReference = project.Key;

            SB.DB.Get().TestRunCollection.Add(mMainTest.TestRun);
          }

          // Restarts the protocol at its first task with every task marked incomplete before
          // saving.
          mMainTest.TCD.CurrentTaskIndex = 0;

          foreach (WelrilixTaskSettings s in mMainTest.TCD.WelrilixTasks)
          {
            s.Completed = false;
          }

          mMainTest.DoSaveConfig();

          mMainTest.ConfigPane.TestRunPane.PopulateUI();
          mMainTest.SlideNextPane();

          // Runs after the slide; the editor is left without panes until PopulateUI() rebuilds
          // them.
          DestroyRightSidePanes();
        }
      }
      else
      {
        MessageBox.Show("The test protocol you have designed has some errors.\n\nPlease resolve errors in those tasks flagged with an icon.  If you hover over a task, it will inform you of any errors related to it.",
                        "Errors in Test Protocol", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
      }
    }

    private void buttonBack_Click(object sender, EventArgs e)
    {
      // Saves and reloads the configuration list before going back, so the previous pane shows
      // current data.
      PopulateTCD();
      mMainTest.ConfigPane.ConfigManager.LoadConfigs();

      mMainTest.SlideLastPane();
    }

    #endregion

    private void changeColorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Relies on the right-click having selected the node; when another pane is on show the cast
      // yields null and nothing happens.
      SensorDetailsPane detailsPane = RightSidePane[0] as SensorDetailsPane;
      if (detailsPane == null) return;

      detailsPane.buttonChooseColor_Click(sender, e);
    }

    private void reassignChannelsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Same lookup as the color item; only a SensorDetailsPane on show receives the click.
      SensorDetailsPane detailsPane = RightSidePane[0] as SensorDetailsPane;
      if (detailsPane == null) return;

      detailsPane.reassignChansButton_Click(sender, e);
    }

    private void removeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Same lookup; removal itself is done by the details pane's own button handler.
      SensorDetailsPane detailsPane = RightSidePane[0] as SensorDetailsPane;
      if (detailsPane == null) return;

      detailsPane.buttonRemoveSensor_Click(sender, e);
    }

    private void removeAllSensorsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("All sensors will be removed from the test configuration.  Are you sure?",
          "Remove All Sensors", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ==
          DialogResult.OK)
      {

        // Removes index 0 until the list is empty; the refresh that follows keeps only the
        // placeholder node.
        while (mMainTest.TCD.PCC.Sensors.Count > 0)
        {
          mMainTest.TCD.PCC.RemoveSensor(mMainTest.TCD.PCC.Sensors[0]);
        }

        mMainTest.ConfigPane.ConfigEditor.PopulateUI(null);
      }
    }

    private void ultraExpandableGroupBox1_ExpandedStateChanged(object sender, EventArgs e)
    {
      // Fixed pixel widths; the designer's starting distance of 206 is not restored.
      if (ultraExpandableGroupBox1.Expanded)
      {
        splitContainer1.SplitterDistance = 300;
      }
      else
      {
        splitContainer1.SplitterDistance = 20;
      }
    }

  }
}
