/*
 * Drives the configuration manager the way a user would, by reaching its private controls and
 * event handlers by field and method name through Harness.Field and Harness.Call. Toolbar commands
 * run through PerformClick. Gestures such as drag-and-drop, double-click, column click and label
 * edit are simulated by invoking the handler directly with a constructed event argument. Each test
 * starts on its own empty database, so names such as "New Test Configuration 1" are predictable.
 * Results are checked through the list's item texts, the side panel labels, the status bar and the
 * database collections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using EW4App;
using UIHelpers;
using Xunit;
using static CydeTec.Tests.Harness;

namespace CydeTec.Tests
{
	/// <summary>The configuration manager's jobs (M1-M17).</summary>
	public class ManagerTests
	{
		/// <summary>
		/// The manager's private list view. The other helpers read it and select items in it.
		/// </summary>
		internal static ListView List(CydeTecMain test) { return Field<ListView>(test.ConfigPane.ConfigManager, "listViewConfigs"); }

		/// <summary>
		/// Returns item texts in display order. Tests whose order is not under test sort them with
		/// OrderBy first.
		/// </summary>
		internal static List<string> Listed(CydeTecMain test)
		{
			return List(test).Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
		}

		internal static void Click(CydeTecMain test, string button)
		{
			// The button argument is the manager's private field name of the toolbar or menu item,
			// not its caption.
			Field<ToolStripItem>(test.ConfigPane.ConfigManager, button).PerformClick();
		}

		internal static void Select(CydeTecMain test, string name)
		{
			// Setting Selected on every item, false on all but the named one, leaves only that
			// name selected whatever was selected before.
			foreach (ListViewItem i in List(test).Items) i.Selected = i.Text == name;
			// Processes pending messages so that updates queued by the selection change finish
			// before the test reads the UI.
			Application.DoEvents();
		}

		static List<string> SidePanel(CydeTecMain test)
		{
			List<string> l = new List<string>();
			// The summary labels sit three levels down: the explorer bar's groups, a container in
			// each, then the labels. Each label's text is collected in that order.
			foreach (Control c in Field<Control>(test.ConfigPane.ConfigManager, "ultraExplorerBar1").Controls)
				foreach (Control flow in c.Controls)
					foreach (Control label in flow.Controls) l.Add(label.Text);
			return l;
		}

		[Fact]
		public void StartListsTheConfigurationsStoredInTheDatabase()
		{
			CydeTecMain test = Start();
			// A new database holds no configurations, so the list starts empty.
			Assert.Empty(Listed(test));
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewButton");
			test = Restart();
			// Two New clicks number the configurations 1 and 2, and both are read back from the
			// database after Restart.
			Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 2" }, Listed(test));
			Assert.Same(test.ConfigPane.ConfigManager, test.ConfigPane.CurrentPane);
		}

		[Fact]
		public void ProjectFoldersHoldTheirConfigurationsAndUpReturnsToTheRoot()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewProjectButton");
			Click(test, "toolStripNewProjectButton");
			Assert.Equal(new[] { "New Project 1", "New Project 2", "New Test Configuration 1" }, Listed(test).OrderBy(s => s));

			// drop the configuration on the first folder
			Select(test, "New Test Configuration 1");
			// The configuration's database key is what the drag data carries, as a DataObject
			// built from the key.
			long key = test.TestDescription.GetConfigsOwned("New Test Configuration 1")[0].Key;
			ListViewItem folder = List(test).Items.Cast<ListViewItem>().First(i => i.Text == "New Project 1");
			// DragEventArgs takes screen coordinates, so a point 2 pixels inside the folder item's
			// bounds is converted from list to screen coordinates to land the drop on that folder.
			Point p = List(test).PointToScreen(new Point(folder.Bounds.X + 2, folder.Bounds.Y + 2));
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_DragDrop", List(test), new DragEventArgs(new DataObject(key), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
			Assert.DoesNotContain("New Test Configuration 1", Listed(test));

			Select(test, "New Project 1");
			// Double-click on the selected folder opens it, and the list then shows its contents.
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_DoubleClick", List(test), EventArgs.Empty);
			// Inside a folder the list gains a ".." entry for going up.
			Assert.Equal(new[] { "..", "New Test Configuration 1" }, Listed(test).OrderBy(s => s));
			Assert.True(Field<ToolStripItem>(test.ConfigPane.ConfigManager, "toolStripUpButton").Enabled);
			// New Project is disabled inside a folder, so folders hold only configurations.
			Assert.False(Field<ToolStripItem>(test.ConfigPane.ConfigManager, "toolStripNewProjectButton").Enabled);

			Click(test, "toolStripUpButton");
			// Back at the root the moved configuration is no longer listed, only the two folders.
			Assert.Equal(new[] { "New Project 1", "New Project 2" }, Listed(test).OrderBy(s => s));
		}

		[Fact]
		public void SelectingAConfigurationShowsItsSummary()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			List<string> side = SidePanel(test);
			Assert.Contains("Name: New Test Configuration 1", side);
			Assert.Contains("Project: ..", side);
			Assert.Contains("Subject: Default Subject", side);
			// 20000 is the sampling rate a new configuration's summary shows.
			Assert.Contains("Sampling Rate: 20000", side);
			Assert.True(Field<ToolStripItem>(test.ConfigPane.ConfigManager, "printConfigurationToolStripMenuItem").Enabled);
		}

		[Fact]
		public void TagsAreSearchedAndTheFilterCleared()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 2");
			// The tag is entered with surrounding spaces and a capital letter. The lower-case
			// filter "hand" below still finds it, so this match does not depend on case.
			Answer<DialogGetOneLine>(d => { d.OneLineText = " Handgrip "; d.DialogResult = DialogResult.OK; });
			Click(test, "addMetadataToolStripMenuItem");
			ToolStripTextBox filter = Field<ToolStripTextBox>(test.ConfigPane.ConfigManager, "toolStripFilterText");
			filter.Focus();
			filter.Text = "hand";
			Assert.Equal(new[] { "New Test Configuration 2" }, Listed(test));
			// The filter box keeps the focus after the list is filtered, so typing can go on.
			Assert.True(filter.Focused);
			Click(test, "toolStripRemoveFiltButton");
			// Removing the filter brings back both configurations.
			Assert.Equal(2, Listed(test).Count);
		}

		[Fact]
		public void ColumnClicksSortAndToggleTheOrder()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewButton");
			// Details view is switched on before the column-click handler is invoked.
			Click(test, "detailsToolStripMenuItem");
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_ColumnClick", List(test), new ColumnClickEventArgs(0));
			Assert.Equal("New Test Configuration 1", Listed(test)[0]);
			// A second click on the same column reverses the order, so configuration 2 comes
			// first.
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_ColumnClick", List(test), new ColumnClickEventArgs(0));
			Assert.Equal("New Test Configuration 2", Listed(test)[0]);
		}

		[Fact]
		public void DuplicatesGetTheNextFreeCopyNumber()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			Click(test, "toolStripDuplicateButton");
			Select(test, "New Test Configuration 1");
			// Duplicating the original a second time skips the taken "(copy 1)" and uses "(copy
			// 2)".
			Click(test, "toolStripDuplicateButton");
			Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (copy 1)", "New Test Configuration 1 (copy 2)" }, Listed(test).OrderBy(s => s));
		}

		[Fact]
		public void RenameReplacesTheConfigurationAndRefusesATakenName()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			int index = List(test).SelectedIndices[0];
			// Invoking the after-label-edit handler with the list's selected index and the new
			// text renames the configuration to "Cal".
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_AfterLabelEdit", List(test), new LabelEditEventArgs(index, "Cal"));
			Assert.Equal(new[] { "Cal", "New Test Configuration 2" }, Listed(test).OrderBy(s => s));

			Select(test, "Cal");
			index = List(test).SelectedIndices[0];
			// Renaming to a name already taken is refused with a status-bar message, and the list
			// is unchanged.
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_AfterLabelEdit", List(test), new LabelEditEventArgs(index, "New Test Configuration 2"));
			Assert.Equal("Please choose a unique name for your configuration", StatusText());
			Assert.Equal(new[] { "Cal", "New Test Configuration 2" }, Listed(test).OrderBy(s => s));
		}

		/// <summary>The label edit box that the Rename command opens on the list, if it is open.</summary>
		static TextBox EditBox(CydeTecMain test)
		{
			// item_control is a private field of the ListView. Only a visible TextBox counts, null
			// is returned when none is open, and SingleOrDefault throws if more than one is
			// visible.
			return Field<Control>(List(test), "item_control").Controls.OfType<TextBox>().SingleOrDefault(b => b.Visible);
		}

		/// <summary>Renames the selected item as a user does: Rename, the new name, Enter.</summary>
		static void Rename(CydeTecMain test, string name)
		{
			Click(test, "toolStripRenameButton");
			EditBox(test).Text = name;
			// Call searches each base type's declared methods, so it reaches the protected
			// OnKeyDown that the edit box inherits. Return commits the edit.
			Call(EditBox(test), "OnKeyDown", new KeyEventArgs(Keys.Return));
		}

		[Fact]
		public void RenameRenamesAProjectFolderButNotToATakenNameNorTheUpEntry()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewProjectButton");
			Click(test, "toolStripNewProjectButton");
			Select(test, "New Project 1");
			Rename(test, "Grip");
			// Restart confirms the folder rename was stored in the database, not only shown.
			test = Restart();
			Assert.Equal(new[] { "Grip", "New Project 2" }, Listed(test).OrderBy(s => s));

			Select(test, "New Project 2");
			Rename(test, "Grip");
			Assert.Equal("Please choose a unique name for your project", StatusText());
			Assert.Equal(new[] { "Grip", "New Project 2" }, Listed(test).OrderBy(s => s));

			Select(test, "Grip");
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_DoubleClick", List(test), EventArgs.Empty);
			Select(test, "..");
			// Rename on the ".." entry opens no edit box, so EditBox returns null.
			Click(test, "toolStripRenameButton");
			Assert.Null(EditBox(test));
		}

		[Fact]
		public void DeleteRemovesAConfigurationButNotTheDefaultProjectOrOneWithData()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			// The confirmation box is answered Yes before the click that opens it.
			AnswerMessageBox(DialogResult.Yes);
			Click(test, "toolStripDeleteButton");
			Assert.Empty(Listed(test));

			Click(test, "toolStripNewProjectButton");
			DBProjectItem project = DB.Get().ProjectCollection.FindItemByName("New Project 1");
			// A test run referencing the project's key is what gives the project collected data,
			// and that blocks its deletion.
			DB.Get().TestRunCollection.Add(new DBTestRun { Name = "run", ProjectReference = project.Key });
			Select(test, "New Project 1");
			string said = null;
			// MessageText reads the message box's private text field when present, else the form
			// title; the text is captured so its wording can be asserted.
			AnswerMessageBox(DialogResult.OK, t => said = t);
			Click(test, "toolStripDeleteButton");
			Assert.Equal("This project contains collected data.  It cannot be removed.", said);

			// New Project 1 is still selected, so this double-click opens it.
			Call(test.ConfigPane.ConfigManager, "listViewConfigs_DoubleClick", List(test), EventArgs.Empty);
			Select(test, "..");
			AnswerMessageBox(DialogResult.OK, t => said = t);
			// With ".." selected, Delete targets the default project and is refused.
			Click(test, "toolStripDeleteButton");
			Assert.Equal("You cannot delete the default project.", said);
		}

		[Fact]
		public void LoadAndEditOpensTheEditor()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			// doneButton is the manager's load-and-edit action. It switches the current pane to
			// the editor and loads the selected configuration into TCD.
			Field<Button>(test.ConfigPane.ConfigManager, "doneButton").PerformClick();
			Assert.Same(test.ConfigPane.ConfigEditor, test.ConfigPane.CurrentPane);
			Assert.Equal("New Test Configuration 1", test.TCD.Name);
			Assert.EndsWith("Configuration: New Test Configuration 1", test.ConfigPane.BreadcrumbNavigator.Text);
		}

		[Fact]
		public void QuickRunLetsThePeopleBeChosenAndStartsTheRun()
		{
			CydeTecMain test = Start();
			DB.Get().UserCollection.Add(new DBUserItem { FirstName = "Second", LastName = "Subject", IsSubject = true });
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			// The handler checks that the subject selector is enabled and picks the added user, so
			// the run's subject comes from this dialog.
			Answer<DialogGetTestRunName>(d =>
			{
				UserSelectorControl subject = Field<UserSelectorControl>(d, "mSubject");
				Assert.True(subject.Enabled);
				subject.SelectedUser = DB.Get().UserCollection.First(u => u.FirstName == "Second");
				d.DialogResult = DialogResult.OK;
			});
			Click(test, "toolStripQuickRunButton");
			Assert.Same(test.ConfigPane.TestRunPane, test.ConfigPane.CurrentPane);
			Assert.Equal("Second Subject", test.TCD.Subject.ToString());
			// After the quick run has started, the editor is no longer in quick-run mode.
			Assert.False(test.ConfigPane.ConfigEditor.IsQuickRun);
		}

		[Fact]
		public void EmblemIsKeptWithTheConfiguration()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			Click(test, "starToolStripMenuItem");
			// The chosen emblem is stored on the configuration object in the database, not only in
			// the list's image.
			Assert.NotNull(((DF.TestConfigurationDescriptor)test.TestDescription.GetConfigsOwned("New Test Configuration 1")[0].ConfigObject).Emblem);
			Assert.Equal(2, Field<ImageList>(test.ConfigPane.ConfigManager, "imageList1").Images.Count - 1);
			Select(test, "New Test Configuration 1");
			Click(test, "noneToolStripMenuItem");
			// Choosing None sets the stored emblem back to null.
			Assert.Null(((DF.TestConfigurationDescriptor)test.TestDescription.GetConfigsOwned("New Test Configuration 1")[0].ConfigObject).Emblem);
		}

		[Fact]
		public void PrintShowsTheReportInAPreviewWithEachItemBelowTheLast()
		{
			CydeTecMain test = EditorTests.OpenEditor();
			EditorTests.AddSensor(test, "EMG Sensor", "Biceps");
			// buttonBack leaves the editor so the configuration can be selected in the manager.
			Field<Button>(test.ConfigPane.ConfigEditor, "buttonBack").PerformClick();
			Select(test, "New Test Configuration 1");
			List<Label> lines = null;
			Answer<Form>(f =>
			{
				// The report labels are read from the first control's first child of the preview
				// form, and the form is closed so the print command returns.
				lines = f.Controls[0].Controls[0].Controls.OfType<Label>().ToList();
				f.Close();
			}, f => f.Text == "Print Preview");
			Click(test, "printConfigurationToolStripMenuItem");
			Assert.Equal("Test Configuration Report", lines[0].Text);
			Assert.Contains("Name: New Test Configuration 1", lines.Select(l => l.Text));
			Assert.Contains("Subject: Default Subject", lines.Select(l => l.Text));
			int sensor = lines.FindIndex(l => l.Text.StartsWith("Biceps: Type: "));
			// A sensor entry is one label whose text holds three lines, and the next label is the
			// "Workflow" heading.
			Assert.Equal(3, lines[sensor].Text.Split('\n').Length);
			Assert.Equal("Workflow", lines[sensor + 1].Text);
			// Each label's top must be at or below the previous label's bottom, so no report line
			// overlaps the one before it.
			for (int i = 1; i < lines.Count; i++) Assert.True(lines[i].Top >= lines[i - 1].Bottom, lines[i].Text);
		}

		[Fact]
		public void ExportedConfigurationImportsUnderAFreeName()
		{
			CydeTecMain test = Start();
			Click(test, "toolStripNewButton");
			Select(test, "New Test Configuration 1");
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cfg");
			// One file-dialog handler is armed for each dialog: this one for the export's save
			// dialog, the next for the import's open dialog, both using the same path.
			AnswerFileDialog(file);
			Click(test, "exportConfigurationToolStripMenuItem");
			Assert.True(File.Exists(file));
			AnswerFileDialog(file);
			Click(test, "toolStripImportButton");
			// The imported configuration's name is taken, so it is listed with " (2)" added.
			Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (2)" }, Listed(test).OrderBy(s => s));
		}

		[Fact]
		public void ImportOfAFileThatIsNoConfigurationIsRefused()
		{
			CydeTecMain test = Start();
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, "not a configuration");
			string said = null;
			AnswerFileDialog(file);
			// Both handlers are armed at once. The file-dialog one matches only forms with an Open
			// or Save button, and the message-box one only MessageBoxForm, so each closes its own
			// dialog.
			AnswerMessageBox(DialogResult.OK, t => said = t);
			Click(test, "toolStripImportButton");
			Assert.EndsWith("is not an exported test configuration.", said);
			// A refused import adds nothing to the list.
			Assert.Empty(Listed(test));
		}
	}
}
