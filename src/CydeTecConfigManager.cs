/*
 * Lists the stored test configurations and project folders and lets the user create, duplicate,
 * rename, delete, tag, mark with an emblem, move, print, export and import them, then hands a
 * chosen configuration to the main test object for editing or a quick run. LoadConfigs rebuilds
 * the list from the database for the folder in mViewingProjectKey, and nearly every action commits
 * its change and then calls LoadConfigs again. Items are matched back to database records by their
 * displayed text through SelectedTDC and SelectedProject, so configuration names are kept unique.
 * Selecting a configuration restores it into mMainTest.TCD and fills the four side-bar groups with
 * labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Base;
using UIHelpers;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using DF;
using CydeTec.Properties;
using Infragistics.Win.UltraWinExplorerBar;
using Utilities;

namespace CydeTec
{
    public partial class CydeTecConfigManager : UserControl
    {
        /// <summary>
        /// Owns the test description, the current TCD, the config pane and the load/save calls used
        /// throughout; it is only set by the constructor that takes it, and LoadConfigs and the
        /// handlers dereference it.
        /// </summary>
        CydeTecMain mMainTest;
        /// <summary>
        /// Key of the project folder being shown; 0 is the root view. Double-clicking a project
        /// sets it and the Up button resets it, and new, renamed and duplicated configurations are
        /// linked to it.
        /// </summary>
        long mViewingProjectKey = 0;

        /// <summary>
        /// Shared with the list view as its item sorter; ColumnClick changes its column and order,
        /// and LoadConfigs sorts after each rebuild so the chosen order survives reloads.
        /// </summary>
        ListViewColumnSorter mSorter = new ListViewColumnSorter();


        /// <summary>
        /// Builds the designer controls only, with no main test object, sorter or cue banner.
        /// </summary>
        public CydeTecConfigManager()
        {
            InitializeComponent();
        }

        public CydeTecConfigManager(CydeTecMain mainTest)
        {
            mMainTest = mainTest;
            InitializeComponent();

            // Starts with no columns, the same state tilesToolStripMenuItem_Click leaves; only the
            // Details view adds the three headers back.
            listViewConfigs.Columns.Clear();

            listViewConfigs.ListViewItemSorter = mSorter;

            // The cue banner is sent through the text box's window handle, so it waits for
            // HandleCreated, which also covers a handle that is created again later.
            toolStripFilterText.Control.HandleCreated += Control_HandleCreated;
            // Mono lays the hosted text box out 0 px wide unless it is held at its designed width.
            toolStripFilterText.Control.MinimumSize = new System.Drawing.Size(175, 0);
        }

        private void Control_HandleCreated(object sender, EventArgs e)
        {
            //use Windows message EM_SETCUEBANNER to display a cue banner
            Utilities.Utilities.SendMessageStr(toolStripFilterText.Control.Handle, Utilities.Unsafe.NativeMethods.EM_SETCUEBANNER, 0,
                            "Search configurations...");
        }

        /// <summary>
        /// Resets the breadcrumb, clears the list and side bar, then lists projects (root) or an
        /// entry leading back to the root (inside a project), followed by the filtered
        /// configurations linked to the current folder, sorts, and selects the first item.
        /// </summary>
        public void LoadConfigs()
        {
            // DBNav: add DBBC_TestConfigurationManager breadcrumb
            mMainTest.ConfigPane.BreadcrumbNavigator.SetSize( 1 );
            // SetSize(1) comes before the Add so the breadcrumb trail ends up holding just this
            // one entry.
            mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add( new Breadcrumb( "Test Configuration Manager", true ) );
            mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();

            // Both are cleared before the early return, so with no test description the list and
            // side bar are left empty.
            listViewConfigs.Items.Clear();
            ClearUltraExplorerBar();

            if (mMainTest.TestDescription == null) return;

            //this image list has:  test config icon, project folder icon, optional emblems
            imageList1.Images.Clear();
            // Index 0 is the configuration icon and index 1 the project folder; emblem overlays
            // are appended after them, one per configuration that has an emblem, and clearing the
            // list on each reload keeps it from growing.
            imageList1.Images.Add(Resources.test_config);
            imageList1.Images.Add(Resources.project_folder);

            if (mViewingProjectKey == 0)
            {
                //at root, project list
                toolStripUpButton.Enabled = false;
                toolStripNewProjectButton.Enabled = true;

                // Each project shows with icon 1; dates are the short date followed by the long
                // time, the same format used for configurations.
                foreach (DBProjectItem n in DB.Get().ProjectCollection)
                {
                    //skip the "default" project
                    if (n.Key == 0) continue;

                    ListViewItem i = new ListViewItem(new string[] { n.Name,
                    n.DateCreated.ToShortDateString() + " " + n.DateCreated.ToLongTimeString(),
                    n.DateModified.ToShortDateString() + " " + n.DateModified.ToLongTimeString()}, 1);
                    listViewConfigs.Items.Add(i);
                }
            }
            else
            {
                //in an "open" project folder, config list
                toolStripUpButton.Enabled = true;
                toolStripNewProjectButton.Enabled = false;

                // Project 0 is loaded by key and shown under its own name with the folder icon and
                // empty dates; SelectedProject resolves it by that name, so double-clicking it
                // sets mViewingProjectKey back to 0.
                DBProjectItem up = new DBProjectItem(0);
                ListViewItem upItem = new ListViewItem(new string[] { up.Name,
                    "",
                    ""}, 1);
                listViewConfigs.Items.Add(upItem);
            }

            // Any exception while building one item, such as a ConfigObject that is not a
            // TestConfigurationDescriptor, skips that item and the loop continues.
            foreach (DBTestDescriptionConfig tdc in mMainTest.TestDescription.GetConfigsOwned())
            {
                try
                {
                    //filter based on display name and tags
                    TestConfigurationDescriptor other =
                        (TestConfigurationDescriptor)tdc.ConfigObject;
                    // The filter is a case-insensitive substring test against the name and each
                    // meta tag; for example "emg" keeps "Knee EMG" and also a configuration tagged
                    // "EMG-pilot". It applies only to configurations, never to the project
                    // entries.
                    string filterText = toolStripFilterText.Text.Trim().ToLower();
                    if (!string.IsNullOrEmpty(filterText) &&
                            other.MetaTags.Find(delegate(string s)
                    {
                        return (s.ToLower().Contains(filterText));
                    }) == null &&
                            !other.Name.ToLower().Contains(filterText))
                    {
                        continue;
                    }

                    //show only configs in this "folder"
                    if (tdc.ProjectLink != mViewingProjectKey) continue;

                    ListViewItem i =
                        new ListViewItem(new string[] {tdc.Name,
                                                       tdc.DateCreated.ToShortDateString() + " " + tdc.DateCreated.ToLongTimeString(),
                                                       tdc.DateModified.ToShortDateString() + " " + tdc.DateModified.ToLongTimeString()},
                                         0);
                    // The emblem is drawn over the base icon into a new image appended to the
                    // list, and the item takes the last index, which is that new image.
                    if (((TestConfigurationDescriptor)tdc.ConfigObject).Emblem != null)
                    {
                        imageList1.Images.Add(Utilities.Utilities.OverlayImages(Resources.test_config,
                            ((TestConfigurationDescriptor)tdc.ConfigObject).Emblem));
                        i.ImageIndex = imageList1.Images.Count - 1;
                    }
                    listViewConfigs.Items.Add(i);
                }
                catch
                {
                }
            }

            listViewConfigs.Sort();

            // Selecting the first item raises SelectedIndexChanged, which restores it and fills
            // the side bar when it is a configuration; Select also moves focus to the list.
            if (listViewConfigs.Items.Count > 0)
            {
                listViewConfigs.Items[0].Selected = true;
                listViewConfigs.Select();
            }
        }

        /// <summary>
        /// Looks up the single selected item's text among the owned configurations; returns null
        /// with no or several selected items, or when the name matches no configuration or more
        /// than one, as it does for a project entry.
        /// </summary>
        DBTestDescriptionConfig SelectedTDC
        {
            get
            {
                DBTestDescriptionConfig retval = null;
                if (listViewConfigs.SelectedItems.Count == 1)
                {
                    List<DBTestDescriptionConfig> cfgs =
                        mMainTest.TestDescription.GetConfigsOwned(listViewConfigs.SelectedItems[0].Text);
                    if (cfgs.Count == 1)
                        retval = cfgs[0];
                }
                return retval;
            }
        }

        /// <summary>
        /// Returns the first project whose name exactly equals the selected item's text, including
        /// project 0 for the entry that leads back to the root; null when no single item is
        /// selected or no name matches.
        /// </summary>
        DBProjectItem SelectedProject
        {
            get
            {
                DBProjectItem retval = null;
                if (listViewConfigs.SelectedItems.Count == 1)
                {
                    //find the correct project UID
                    foreach (DBProjectItem n in DB.Get().ProjectCollection)
                    {
                        if (n.Name.Equals(listViewConfigs.SelectedItems[0].Text))
                        {
                            retval = n;
                            break;
                        }
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against every owned configuration, whatever project it
        /// is linked to, so names stay unique across all folders.
        /// </summary>
        bool IsConfigNameUnique(string name)
        {
            bool unique = true;
            foreach (DBTestDescriptionConfig tdc in mMainTest.TestDescription.GetConfigsOwned())
            {
                if (tdc.Name.Equals(name))
                {
                    unique = false;
                    break;
                }
            }
            return unique;
        }

        //make name unique using simplistic name manipulation
        string MakeUniqueName(string inSuggestedName)
        {            
            // The first candidate is the suggested name itself. With no "(copy n)" part, "Run"
            // becomes "Run (copy 1)", then "Run (copy 2)", until free. With one, the number is
            // raised: "Run (copy 2)" tries "Run (copy 3)", then "Run (copy 4)".
            string test = inSuggestedName;
            int duplicateCounter = 1;
            // The lazy quantifier still takes every digit, because the closing parenthesis has to
            // follow them.
            Regex copyFinder = new Regex(@"\(copy ([0-9]+?)\)");
            Match copyMatch = copyFinder.Match (inSuggestedName);

            while (!IsConfigNameUnique(test))
            {
                if (copyMatch.Success)
                {
                    int num = int.Parse(copyMatch.Groups[1].Value) + duplicateCounter;
                    test = copyFinder.Replace(inSuggestedName, "(copy " + num + ")");
                }
                else
                {
                    test = inSuggestedName + " (copy " + duplicateCounter + ")";
                }
                duplicateCounter++;
            }
            return test;
        }

        /// <summary>
        /// Compared exactly against every project, including project 0.
        /// </summary>
        bool IsProjectNameUnique(string name)
        {
            //project names must be unique
            bool unique = true;
            foreach (DBProjectItem n in DB.Get().ProjectCollection)
            {
                if (n.Name.Equals(name))
                {
                    unique = false;
                    break;
                }
            }
            return unique;
        }

        //this is the 'load and edit' button
        private void doneButton_Click(object sender, EventArgs e)
        {
            // Shared by the Load and Edit button, the matching context-menu item and a
            // double-click on a configuration. DoLoadConfig runs before the restore, TCD is
            // assigned before PopulateUI reads it, and the pane slides last. Any exception shows a
            // message box and keeps this pane in place, though TCD may already have been replaced.
            DBTestDescriptionConfig tdc = SelectedTDC;
            //no configuration selected?
            if (tdc == null)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Please select a configuration");
                return;
            }

            //try loading.  If something goes amiss, then exception out, and tell the user
            //about it.
            try
            {
                mMainTest.DoLoadConfig();
                WelrilixTCD tcd =
                    (WelrilixTCD)mMainTest.RestoreConfigFromDB(tdc.Name);
                mMainTest.TCD = tcd;

                //populate editor fields
                mMainTest.ConfigPane.ConfigEditor.PopulateUI();

                //last step in a string of configuration pages, slide
                mMainTest.SlideNextPane();
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem loading the configuration: " + ex.Message,
                    "Error Loading Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripQuickRunButton_Click(object sender, EventArgs e)
        {
            // Same load sequence as doneButton_Click, then sets quick-run mode and calls DoNext on
            // the editor; an exception from DoNext is reported in the same message box.
            DBTestDescriptionConfig tdc = SelectedTDC;

            //no configuration selected?
            if (tdc == null)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning, "Please select a configuration");
                return;
            }

            //try loading.  If something goes amiss, then exception out, and tell the user
            //about it.
            try
            {
                mMainTest.DoLoadConfig();
                WelrilixTCD tcd =
                    (WelrilixTCD)mMainTest.RestoreConfigFromDB(tdc.Name);
                mMainTest.TCD = tcd;

                //populate editor fields
                mMainTest.ConfigPane.ConfigEditor.PopulateUI();

                //last step in a string of configuration pages, slide
                mMainTest.SlideNextPane();

                //do the same as the upcoming Next click event does, for Quick Run only
                mMainTest.ConfigPane.ConfigEditor.IsQuickRun = true;
                mMainTest.ConfigPane.ConfigEditor.DoNext();
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem loading the configuration: " + ex.Message,
                    "Error Loading Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //////////////////////////////////////////////////////////////////////
        #region Giant menu pile

        private void tilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tiles and Details rebuild the columns, while Icons only changes the view. Each
            // handler sets all three check marks itself, so exactly one stays checked even though
            // Tiles lacks CheckOnClick.
            listViewConfigs.Columns.Clear();
            listViewConfigs.View = View.Tile;
            tilesToolStripMenuItem.Checked = true;
            iconsToolStripMenuItem.Checked = false;
            detailsToolStripMenuItem.Checked = false;
        }

        private void iconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewConfigs.View = View.LargeIcon;
            tilesToolStripMenuItem.Checked = false;
            iconsToolStripMenuItem.Checked = true;
            detailsToolStripMenuItem.Checked = false;
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listViewConfigs.Columns.Clear();
            // The columns are cleared first so each designer header appears only once, however
            // many times Details is chosen.
            listViewConfigs.Columns.AddRange(new ColumnHeader[] {columnHeader1, columnHeader2, columnHeader3});
            listViewConfigs.View = View.Details;
            tilesToolStripMenuItem.Checked = false;
            iconsToolStripMenuItem.Checked = false;
            detailsToolStripMenuItem.Checked = true;
        }

        #endregion
        //////////////////////////////////////////////////////////////////////

        private void listViewConfigs_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The configuration is restored only as a check. If it cannot be read, the rename is
            // refused before the user starts typing. A project folder is not checked, except the
            // ".." entry (project 0), which matches no configuration and so is refused.
            e.CancelEdit = false;
            if (SelectedProject != null && SelectedProject.Key != 0) return;
            try
            {
                _ = (WelrilixTCD)mMainTest.RestoreConfigFromDB(listViewConfigs.Items[e.Item].Text);
            }
            catch (System.Exception ex)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "There was a problem loading the configuration: " + ex.Message);
                e.CancelEdit = true;
                // Label editing was switched on by the rename command, so it is switched off again
                // when the edit is refused.
                listViewConfigs.LabelEdit = false;
            }
        }

        /// <summary>
        /// For a project only the name changes. A configuration is renamed by restoring it under
        /// the old name, saving it under the new one, copying the folder link onto the new record
        /// and deleting the old record.
        /// </summary>
        private void listViewConfigs_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Switched off first so a later click cannot start another edit.
            listViewConfigs.LabelEdit = false;
            // Read before anything changes, because the old name is needed to restore and then
            // delete the old record.
            string original = listViewConfigs.Items[e.Item].Text;
            string newName = e.Label;

            if (SelectedProject != null)
            {
                //a project name
                DBProjectItem project = SelectedProject;
                // Label is null when the user cancels the edit; that case is refused here too.
                if (!IsProjectNameUnique(newName) ||
                    e.Label == null)
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning,
                        "Please choose a unique name for your project");
                    e.CancelEdit = true;
                    return;
                }
                else
                {
                    // Configurations link to the project by key, so renaming the project leaves
                    // them in place.
                    project.Name = newName;
                    project.CommitModifications();
                }
            }
            else
            {
                //config name
                if (!IsConfigNameUnique(newName) ||
                    e.Label == null)
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eWarning,
                        "Please choose a unique name for your configuration");
                    e.CancelEdit = true;
                    return;
                }

                //get an object to work with
                mMainTest.DoLoadConfig();
                WelrilixTCD tcd;
                try
                {
                    tcd = (WelrilixTCD)mMainTest.RestoreConfigFromDB(original);
                }
                catch (Exception ex)
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "There was a problem loading the configuration: " + ex.Message);
                    return;
                }

                //so SaveTCD creates important new objects with the new name
                mMainTest.TCD = tcd;
                // The pipeline configuration's name follows the "ConfigFor:" + name pattern so it
                // matches the new configuration name.
                mMainTest.TCD.Name = newName;
                mMainTest.TCD.PCC.Name = "ConfigFor:" + newName;

                //write a configuration, with the new name
                mMainTest.DoSaveConfig();

                //Sigh - we need the project link from the original still, so keep
                //track of what our new TDC's project is, and delete the old one
                List<DBTestDescriptionConfig> renamedTdc = mMainTest.TestDescription.GetConfigsOwned(newName);
                // Index 0 is taken as the one match because the new name passed the uniqueness
                // check above; the link is set to the folder being viewed, which is where the
                // edited item was listed.
                renamedTdc[0].ProjectLink = mViewingProjectKey;
                renamedTdc[0].CommitModifications();
                List<DBTestDescriptionConfig> l = mMainTest.TestDescription.GetConfigsOwned(original);
                DB.Get().TestDescriptionConfigCollection.Delete(l[0]);
            }

            LoadConfigs();
            // Set after the rebuild so the list view does not write the typed label onto whichever
            // item now sits at index e.Item.
            e.CancelEdit = true;

        }

        private void toolStripNewButton_Click(object sender, EventArgs e)
        {
            //get a unique configuration name
            int id = 0;
            // Prefix increment makes the first candidate "New Test Configuration 1"; the loop
            // stops at the first free number, so with 1 and 2 taken the result is 3.
            string name = "New Test Configuration " + ++id;
            while (!IsConfigNameUnique(name))
            {
                name = "New Test Configuration " + ++id;
            }

            // The new TCD is created, named and saved in this order, so the saved record carries
            // the unique name found above.
            mMainTest.DoNewConfig();

            mMainTest.ClearTCD();
            mMainTest.TCD = new WelrilixTCD ();
            mMainTest.TCD.Name = name;

            mMainTest.DoSaveConfig();
            // origin project of this new config sits in the current view
            List<DBTestDescriptionConfig> newTdc = mMainTest.TestDescription.GetConfigsOwned(name);
            // The saved record is found again by its unique name and linked to the folder being
            // viewed.
            newTdc[0].ProjectLink = mViewingProjectKey;
            newTdc[0].CommitModifications();

            LoadConfigs();
        }

        /// <summary>
        /// A configuration is checked first; otherwise the selection may be a project. The context
        /// menu only opens for configurations, so project deletion comes only from the toolbar.
        /// </summary>
        private void toolStripDeleteButton_Click(object sender, EventArgs e)
        {
            if (SelectedTDC != null)
            {
                if (MessageBox.Show("Are you sure you want to delete this configuration?  This action is not reversible!",
                                    "Confirm Deletion",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1)
                    == DialogResult.Yes)
                {
                    DB.Get().TestDescriptionConfigCollection.Delete(SelectedTDC);
                    LoadConfigs();
                }
            }
            else if (SelectedProject != null)
            {
                // The entry that leads back to the root resolves to project 0, so choosing Delete
                // on it ends here.
                if (SelectedProject.Key == 0)
                {
                    //oops!
                    MessageBox.Show("You cannot delete the default project.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //check for any run test data
                bool oops = false;
                // A single test run linked to the project is enough to block deletion, so the loop
                // stops at the first one.
                foreach (DBTestRun run in DB.Get().TestRunCollection.FindForProject(SelectedProject))
                {
                    oops = true;
                    break;
                }

                if (oops)
                {
                    MessageBox.Show("This project contains collected data.  It cannot be removed.",
                       "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //lastly, gather the configurations contained in this project
                List<DBTestDescriptionConfig> configs = mMainTest.TestDescription.GetConfigsOwned();
                // Configurations are gathered before asking, so the confirmation text can show how
                // many will go; they are deleted before the project itself.
                List<DBTestDescriptionConfig> configsInProject = new List<DBTestDescriptionConfig>();
                foreach (DBTestDescriptionConfig t in configs)
                {
                    if (t.ProjectLink == SelectedProject.Key)
                    {
                        configsInProject.Add(t);
                    }
                }

                if (MessageBox.Show("Are you sure you want to delete this project and the " + configsInProject.Count + " configuration(s) contained?  This action is not reversible!",
                                    "Confirm Deletion",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1)
                    == DialogResult.Yes)
                {
                    foreach (DBTestDescriptionConfig tdc in configsInProject)
                    {
                        DB.Get().TestDescriptionConfigCollection.Delete(tdc);
                    }

                    DB.Get().ProjectCollection.Delete(SelectedProject);
                    LoadConfigs();
                }
            }

        }

        private void toolStripRenameButton_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected item, so a configuration or a project can be renamed.
            if (listViewConfigs.SelectedItems.Count != 1) return;
            // Label editing is on only for the rename that this command starts, so a click on an
            // item never starts an edit of its own.
            listViewConfigs.LabelEdit = true;
            listViewConfigs.SelectedItems[0].BeginEdit();
        }

        private void toolStripDuplicateButton_Click(object sender, EventArgs e)
        {
            if (SelectedTDC == null) return;

            // Duplicating "Gait" gives "Gait (copy 1)", or "Gait (copy 2)" when that is taken;
            // duplicating "Gait (copy 1)" gives "Gait (copy 1) (copy 1)".
            string original = listViewConfigs.SelectedItems[0].Text;

            //get a unique configuration name
            int id = 0;
            string dupName = original + " (copy " + ++id + ")";
            while (!IsConfigNameUnique(dupName))
            {
                dupName = original +  " (copy " + ++id + ")";
            }

            //////////////////////////////////////////////////////////////////////
            //to make the copy, we re{de}serialize into a new TCD object
            //and make a copy of the pipeline configuration,
            //point the TCD at the key for the new configuration, then save the TCD

            //////////////////////////////////////////////////////////////////////
            //copy of LabelEdit stuff above
            mMainTest.DoLoadConfig();
            WelrilixTCD tcd;
            try
            {
                tcd = (WelrilixTCD)mMainTest.RestoreConfigFromDB(original);
            }
            catch (Exception ex)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "There was a problem loading the configuration: " + ex.Message);
                return;
            }

            //so SaveTCD creates important new objects with the new name
            mMainTest.TCD = tcd;
            mMainTest.TCD.Name = dupName;

            //make an actual copy of the referenced configuration
            DBPipelineConfiguration pcc = new DBPipelineConfiguration(mMainTest.TCD.PCCKey);
            pcc.Key = -1;
            DB.Get().PipelineConfigurationCollection.Add(pcc);
            mMainTest.TCD.PCCKey = pcc.Key;
            mMainTest.TCD.PCC.DBKey = pcc.Key;

            //write a configuration, with the new name
            mMainTest.DoSaveConfig();

            //keep track of which project this new copy sits in (sheesh!)
            List<DBTestDescriptionConfig> oDup = mMainTest.TestDescription.GetConfigsOwned(dupName);
            // Found by its unique name and linked to the folder being viewed, so the copy lands
            // beside the original.
            oDup[0].ProjectLink = mViewingProjectKey;
            oDup[0].CommitModifications();

            LoadConfigs();
        }

        private void listViewConfigs_MouseClick(object sender, MouseEventArgs e)
        {
            // The context menu opens only for a configuration; a right-click on a project shows
            // nothing.
            if (e.Button == MouseButtons.Right)
            {
                if (SelectedTDC != null)
                {
                    contextMenuStrip1.Show(listViewConfigs, e.Location);
                }
            }
        }

        /// <summary>
        /// Print and export stay disabled until a configuration is restored. No selection or
        /// several clears the side bar; a project entry or a failed restore simply returns with the
        /// normal cursor back.
        /// </summary>
        private void listViewConfigs_SelectedIndexChanged(object sender, EventArgs e)
        {
            Sysout.MF.Cursor = Cursors.AppStarting;
            printConfigurationToolStripMenuItem.Enabled = false;
            exportConfigurationToolStripMenuItem.Enabled = false;

            if (listViewConfigs.SelectedItems.Count != 1)
            {
                ClearUltraExplorerBar();
                Sysout.MF.Cursor = Cursors.Arrow;
                return;
            }

            DBTestDescriptionConfig tdc = SelectedTDC;
            if (tdc == null)
            {
                Sysout.MF.Cursor = Cursors.Arrow;
                return;
            }

            // Same DoLoadConfig-then-restore order as the load handlers; a failed restore is
            // ignored without a message.
            mMainTest.DoLoadConfig();
            WelrilixTCD tcd;
            try
            {
                tcd =
                    (WelrilixTCD)mMainTest.RestoreConfigFromDB(listViewConfigs.SelectedItems[0].Text);
            }
            catch
            {
                Sysout.MF.Cursor = Cursors.Arrow;
                return;
            }
            // Selecting a configuration replaces the main test's TCD; the print handler reads
            // sensors from mMainTest.TCD and depends on this.
            mMainTest.TCD = tcd;

            printConfigurationToolStripMenuItem.Enabled = true;
            exportConfigurationToolStripMenuItem.Enabled = true;

            // Layout is held until all four groups are filled, then ResumeLayout runs once.
            this.SuspendLayout();

            // Groups 0 to 3 are General, Users, Hardware and Protocol, in the designer's order.
            FlowLayoutPanel gen = MakeFlowLayoutPanel();
            gen.Controls.Add(MakeLabel("Name: " + mMainTest.TCD.Name, true));
            gen.Controls.Add(MakeLabel(
                "Project: " + new DBProjectItem(tdc.ProjectLink).Name, false));
            gen.Controls.Add(MakeLabel(
                "Date created: " + tdc.DateCreated.ToShortDateString() + " " + tdc.DateCreated.ToLongTimeString(), false));
            gen.Controls.Add(MakeLabel(
                "Date modified: " + tdc.DateModified.ToShortDateString() + " " + tdc.DateModified.ToLongTimeString(), false));
            // Each tag is followed by ", " and the last two characters are dropped: tags "a" and
            // "b" give "a, b, " (length 6) and ToString(0, 4) gives "a, b". With no tags, Math.Max
            // keeps the length at 0 and the text is empty.
            StringBuilder sb = new StringBuilder();
            foreach (string s in mMainTest.TCD.MetaTags)
            {
                sb.AppendFormat("{0}, ", s);
            }
            gen.Controls.Add(MakeLabel(
                "Metadata: " + sb.ToString(0, Math.Max(0, sb.Length - 2)), false));


            ultraExplorerBar1.Groups[0].Container.Controls.Add(gen);
            // The group's container height is set to the panel's preferred height so all its
            // labels show; ClearUltraExplorerBar sets it back to 0.
            ultraExplorerBar1.Groups[0].Settings.ContainerHeight =
                gen.GetPreferredSize(new Size()).Height;

            FlowLayoutPanel users = MakeFlowLayoutPanel();
            users.Controls.Add(
                MakeLabel("Operator: " + mMainTest.TCD.Operator, true));
            users.Controls.Add(
                MakeLabel("Subject: " + mMainTest.TCD.Subject, false));
            ultraExplorerBar1.Groups[1].Container.Controls.Add(users);
            ultraExplorerBar1.Groups[1].Settings.ContainerHeight =
                users.GetPreferredSize(new Size()).Height;

            FlowLayoutPanel hw = MakeFlowLayoutPanel();
            hw.Controls.Add(
                MakeLabel("A/D Device: " + mMainTest.TCD.PrimaryInputSSName, true));
            hw.Controls.Add(
                MakeLabel("Sampling Rate: " + mMainTest.TCD.SampleRate, false));
            hw.Controls.Add(
                MakeLabel("Sensors:", true));
            // Each sensor shows as "UserAssignedName (Name)" beneath the bold Sensors heading.
            foreach (SensorBase sen in mMainTest.TCD.PCC.Sensors)
            {
                hw.Controls.Add(
                    MakeLabel(sen.UserAssignedName + " (" + sen.Name + ")", false));
            }

            ultraExplorerBar1.Groups[2].Container.Controls.Add(hw);
            ultraExplorerBar1.Groups[2].Settings.ContainerHeight =
                hw.GetPreferredSize(new Size()).Height;

            FlowLayoutPanel work = MakeFlowLayoutPanel();
            // The Protocol group lists one label per task name, so a configuration without tasks
            // leaves an empty panel.
            foreach (WelrilixTaskSettings t in mMainTest.TCD.WelrilixTasks)
            {
                work.Controls.Add(
                    MakeLabel(t.Name, false));
            }

            ultraExplorerBar1.Groups[3].Container.Controls.Add(work);
            ultraExplorerBar1.Groups[3].Settings.ContainerHeight =
                work.GetPreferredSize(new Size()).Height;

            this.ResumeLayout();
            Sysout.MF.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// The bold font is built from the label's default font, keeping its family and size.
        /// </summary>
        static Label MakeLabel(string text, bool bold)
        {
            Label l = new Label();
            l.Text = text;
            l.AutoSize = true;
            if (bold)
            {
                l.Font = new System.Drawing.Font(l.Font, System.Drawing.FontStyle.Bold);
            }
            return (l);
        }

        /// <summary>
        /// Top-down with no wrapping and grow-and-shrink auto sizing, so GetPreferredSize returns
        /// the height of all labels stacked.
        /// </summary>
        static FlowLayoutPanel MakeFlowLayoutPanel()
        {
            FlowLayoutPanel flp = new FlowLayoutPanel();
            flp.FlowDirection = FlowDirection.TopDown;
            flp.WrapContents = false;
            flp.Dock = DockStyle.Fill;
            flp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flp.AutoSize = true;
            return flp;
        }

        /// <summary>
        /// The four groups match the designer. Disposing a control removes it from its parent, so
        /// the loop always disposes index 0 until the container is empty.
        /// </summary>
        void ClearUltraExplorerBar()
        {
            for (int i = 0; i < 4; i++)
            {
                while (ultraExplorerBar1.Groups[i].Container.Controls.Count > 0)
                {
                    ultraExplorerBar1.Groups[i].Container.Controls[0].Dispose();
                }
                ultraExplorerBar1.Groups[i].Settings.ContainerHeight = 0;
            }
        }

        private void addMetadataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reached from the context menu, which only opens when a configuration is selected.
            DBTestDescriptionConfig tdc = SelectedTDC;
            TestConfigurationDescriptor tcd =
                (TestConfigurationDescriptor)tdc.ConfigObject;

            DialogGetOneLine d = new DialogGetOneLine(
                "Enter metadata...",
                "Please enter a short string to tag this item with.",
                "");
            // Text is trimmed, and blank input or Cancel adds nothing; a tag that is already
            // present is added again. The list is not reloaded, so the filter sees the tag at the
            // next reload.
            if (d.ShowDialog(Sysout.MF) == DialogResult.OK
                && !string.IsNullOrEmpty(d.OneLineText.Trim()))
            {
                tcd.MetaTags.Add(d.OneLineText.Trim());
                tdc.ConfigObject = tcd;
                tdc.CommitModifications();
            }

        }

        private void toolStripFilterText_TextChanged(object sender, EventArgs e)
        {
            // Every change to the text reloads the list, including clearing it with the Remove
            // button. The reload gives the list the focus, so typing in the box gets it back.
            bool typing = toolStripFilterText.Focused;
            LoadConfigs();
            if (typing) toolStripFilterText.Focus();
        }

        private void toolStripRemoveFiltButton_Click(object sender, EventArgs e)
        {
            toolStripFilterText.Text = "";
        }

        private void SetEmblem(Image inEmblem)
        {
            // ConfigObject is reassigned before commit so the change is stored; LoadConfigs then
            // redraws the icon with the new overlay.
            DBTestDescriptionConfig tdc = SelectedTDC;
            TestConfigurationDescriptor tcd =
                (TestConfigurationDescriptor)tdc.ConfigObject;

            tcd.Emblem = inEmblem;
            tdc.ConfigObject = tcd;
            tdc.CommitModifications();
            LoadConfigs();
        }

        private void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null emblem is what LoadConfigs treats as no overlay, so the plain icon returns.
            SetEmblem(null);
        }

        private void starToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_star);
        }

        private void redToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_red);
        }

        private void orangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_orange);
        }

        private void greenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_green);
        }

        private void purpleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_purple);
        }

        private void blueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetEmblem(Resources.emblem_blue);
        }

        private void listViewConfigs_DoubleClick(object sender, EventArgs e)
        {
            // A project, including the entry for project 0, opens as a folder; anything else goes
            // to the load handler, which warns when no configuration is selected.
            if (SelectedTDC == null && SelectedProject != null)
            {
                mViewingProjectKey = SelectedProject.Key;
                LoadConfigs();
            }
            else
            {
                doneButton_Click(sender, e);
            }
        }

        private void printConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Name, project and dates come from the selected record's stored object, while sensors
            // come from mMainTest.TCD, which SelectedIndexChanged restored for this same selection
            // before enabling this item.
            DBTestDescriptionConfig tdc = SelectedTDC;
            WelrilixTCD tcd =
                (WelrilixTCD)tdc.ConfigObject;

            PrintUtility pu = new PrintUtility();
            pu.Header = new PrintableHeader("Test Configuration Report");

            PrintableSection p = new PrintableSection("General", CydeTec.Properties.Resources.hwconfig16);
            p.SectionItems.Add(new PrintableSectionItem("Name", tcd.Name));
            p.SectionItems.Add(new PrintableSectionItem("Project",
                new DBProjectItem(tdc.ProjectLink).Name));
            p.SectionItems.Add(new PrintableSectionItem("Date Created",
                tdc.DateCreated.ToShortDateString() + " " + tdc.DateCreated.ToLongTimeString()));
            p.SectionItems.Add(new PrintableSectionItem("Date Modified",
                tdc.DateModified.ToShortDateString() + " " + tdc.DateModified.ToLongTimeString()));

            pu.Sections.Add(p);

            PrintableSection user = new PrintableSection("Users", CydeTec.Properties.Resources.user16);
            user.SectionItems.Add(new PrintableSectionItem("Operator", tcd.Operator.ToString()));
            user.SectionItems.Add(new PrintableSectionItem("Subject", tcd.Subject.ToString()));

            pu.Sections.Add(user);

            PrintableSection h = new PrintableSection("Hardware", CydeTec.Properties.Resources.sensor16);
            h.SectionItems.Add(new PrintableSectionItem("A/D Device", tcd.PrimaryInputSSName));
            h.SectionItems.Add(new PrintableSectionItem("Nominal Sampling Rate", tcd.SampleRate + " Hz"));

            foreach (SensorBase sen in mMainTest.TCD.PCC.Sensors)
            {
                // Channel names are joined with ", " and the last two characters removed, so "Ch1,
                // Ch2, " becomes "Ch1, Ch2".
                string channels = "Type: " + sen.Name + "\nChannel(s)s: ";
                foreach (CDPDescription cdpd in sen.OwnedCDPDs)
                {
                    channels += cdpd.IChan.FullDisplayName + ", ";
                }
                channels = channels.Substring(0, channels.Length - 2) + "\n";

                channels += "Calibration: ";
                // A key of -1 prints "none"; any other key loads the calibration record and
                // appends its string form.
                if (sen.CalibrationRecordKey != -1)
                {
                    DBCalibrationItem cali = new DBCalibrationItem(sen.CalibrationRecordKey);
                    channels += cali;
                }
                else
                {
                    channels += "none";
                }
                // A 32 px block in the sensor's colour with its icon scaled to 28 x 28 drawn on
                // top; both source images are disposed and only the combined one goes to the
                // report.
                Image block = Utilities.Utilities.MakeFilledBlock(32, sen.ColorFamily);                   
                Image icon = Utilities.Utilities.ResizeImage(
                    ((IEMGSnapIn)sen).Description.Icon, 28, 28, SmoothingMode.HighQuality);
                Image combo = Utilities.Utilities.OverlayImages(block, icon);
                block.Dispose();
                icon.Dispose();
                h.SectionItems.Add(new PrintableSectionItem(
                    sen.UserAssignedName, channels, combo));
            }

            pu.Sections.Add(h);

            PrintableSection w = new PrintableSection("Workflow", CydeTec.Properties.Resources.protocol16);

            foreach (WelrilixTaskSettings task in tcd.WelrilixTasks)
            {
                string description = "";
                // When GetDescription throws, the task's validation problems are printed instead,
                // one per line, and the trailing newline is trimmed.
                try
                {
                    description = task.GetDescription();
                }
                catch (Exception)
                {
                    foreach (string problem in task.Validate(mMainTest))
                    {
                        description += problem + "\n";
                    }
                }
                description = description.Trim();
                w.SectionItems.Add(new PrintableSectionItem(
                    task.Name, description, task.Icon));
            }

            pu.Sections.Add(w);

            pu.Print();
        }

        private void exportConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restored by the selected item's text; the item is only enabled after
            // SelectedIndexChanged restored the same configuration.
            TestConfigurationDescriptor tcd = mMainTest.RestoreConfigFromDB(listViewConfigs.SelectedItems[0].Text);
            TestConfigurationDescriptor.ExportConfiguration(SelectedTDC, tcd);
        }

        private void toolStripImportButton_Click(object sender, EventArgs e)
        {
            // The import runs through the main test object; the list is reloaded afterwards so a
            // new configuration appears if it belongs to the folder being viewed.
            TestConfigurationDescriptor.ImportConfiguration(mMainTest);
            LoadConfigs();
        }

        private void toolStripNewProjectButton_Click(object sender, EventArgs e)
        {
            int id = 0;
            // Same first-free-number search as for configurations, checked against project names:
            // "New Project 1", then 2, and so on. The button is disabled inside a project, so this
            // runs from the root view.
            string name = "New Project " + ++id;
            while (!IsProjectNameUnique(name))
            {
                name = "New Project " + ++id;
            }

            DBProjectItem project = new DBProjectItem(name, "", 0);
            project.CommitModifications();

            LoadConfigs();
        }

        private void toolStripUpButton_Click(object sender, EventArgs e)
        {
            // Returning to the root shows the projects again and disables this button.
            mViewingProjectKey = 0;
            LoadConfigs();
        }

        private void listViewConfigs_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == mSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (mSorter.Order == SortOrder.Ascending)
                {
                    mSorter.Order = SortOrder.Descending;
                }
                else
                {
                    mSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                mSorter.SortColumn = e.Column;
                mSorter.Order = SortOrder.Ascending;
            }

            // Re-sorts at once with the updated sorter; LoadConfigs sorts the same way after each
            // reload.
            listViewConfigs.Sort();
        }

        private void listViewConfigs_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only configurations can be dragged; the data is the record's key as a long.
            if (SelectedTDC != null)
            {
                listViewConfigs.DoDragDrop(SelectedTDC.Key,
                    DragDropEffects.Move);
            }
        }

        private void listViewConfigs_DragOver(object sender, DragEventArgs e)
        {
            // Dropping is allowed only over an item whose text matches a project name, including
            // the entry for project 0, which moves the configuration to the root.
            Point pt = listViewConfigs.PointToClient(new Point(e.X, e.Y));

            ListViewItem destItem = listViewConfigs.GetItemAt(pt.X, pt.Y);

            DBProjectItem destProject = null;
            foreach (DBProjectItem n in DB.Get().ProjectCollection)
            {
                if (destItem != null && n.Name.Equals(destItem.Text))
                {
                    destProject = n;
                    break;
                }
            }
            if (destProject != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

        }

        private void listViewConfigs_DragDrop(object sender, DragEventArgs e)
        {
            // Unboxed as the long key that ItemDrag passed to DoDragDrop.
            long sourceKey = (long)e.Data.GetData(typeof(long));

            Point pt = listViewConfigs.PointToClient(new Point(e.X, e.Y));

            ListViewItem destItem = listViewConfigs.GetItemAt(pt.X, pt.Y);

            DBProjectItem destProject = null;
            foreach (DBProjectItem n in DB.Get().ProjectCollection)
            {
                if (destItem != null && n.Name.Equals(destItem.Text))
                {
                    destProject = n;
                    break;
                }
            }

            if (destProject != null)
            {
                // The configuration is loaded by key, linked to the target project and committed;
                // after the reload it is gone from the current folder.
                DBTestDescriptionConfig tdc = new DBTestDescriptionConfig(sourceKey);
                tdc.ProjectLink = destProject.Key;
                tdc.CommitModifications();
                LoadConfigs();
            }
        }
    }
}
