using System;
using System.Windows.Forms;
using CommandManagement;
using UIHelpers;
using Base;
using DF;
namespace CydeTec {
	/// <summary>
	/// This Snap-In provides the decomposition data collection test.
	/// </summary>
	[CompanyInfo(Name = "Evrelix, Inc.", Url = "www.Evrelix.example")]
	public class CydeTecMain : TestDefinitionBase, IEMGSnapIn {
		public CydeTecMain() {
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// The snap-in icon is a blank 64 by 64 bitmap.
			mDescription.Icon = new System.Drawing.Bitmap(64, 64);
		}
		/// <summary>
		/// Animates the transition to the next pane.
		/// </summary>
		public void SlideNextPane() {
			this.ConfigPane.SlideNextPane();
		}
		/// <summary>
		/// Animates the transition to the last pane.
		/// </summary>
		public void SlideLastPane() {
			this.ConfigPane.SlideLastPane();
		}

		public WelrilixTCD TCD {
			// Gives null when the base TCD is not a WelrilixTCD.
			get { return base.TCD as WelrilixTCD; }
			set { base.TCD = value; }
		}

		#region IEMGSnapIn Members

		private SnapInDescription mDescription = new SnapInDescription("Decomposition Test", "A test allowing the collection of sEMG signals for decomposition.");
		SnapInDescription IEMGSnapIn.Description {
			get { return mDescription; }
		}

		public CydeTecPane ConfigPane {
			get { return this.cydeTecPane1; }
		}

		private WelrilixTipsDialog mTipsDialog = new WelrilixTipsDialog();
		#endregion
		#region ICommandHandler Members

		/// <summary>
		/// This function is called on program load to establish any commands
		/// needed for UI control
		/// </summary>
		public override void InitUICommands() {
			base.InitUICommands();
			//Register this object as a command handler
			CommandManager.Get().AddCommandHandler(this);
		}

		/// <summary>
		/// This function should connect this commands to local functions
		/// when the Snapin is being displayed/focused
		/// </summary>
		public override void ConnectCommands() {
			base.ConnectCommands();
		}

		/// <summary>
		/// This function should disconnect this commands from this Snapin
		/// </summary>
		public override void DisconnectCommands() {
			base.DisconnectCommands();
		}

		/// <summary>
		/// If WantCommands() is true, the default command manager will not receive the commands.
		/// </summary>
		/// <returns></returns>
		public override bool WantCommands() {
			// Commands go to this test only while its configuration pane, or a control in it, has
			// focus; otherwise the default command manager gets them.
			return this.ConfigPane.ContainsFocus;
		}

		protected override void HandleCommandExecute(object sender, CommandManagement.Command cmd) {
			base.HandleCommandExecute(sender, cmd);
		}

		protected override void HandleCommandUpdate(object sender, CommandManagement.Command cmd) {
			base.HandleCommandUpdate(sender, cmd);
		}

		#endregion

		public override bool InitTestOnCall(TestDefinitionBase inCallingTest, object inParam) {
			// Save our test refs
			this.CallingTest = inCallingTest;
			this.CallingParam = inParam;
			// We are to be the current test
			DFController.Get().CurrentTest = this;
			// Just to be sure we collect up any added on plugins
			GatherPlugins();
			// The run number lives in the test description's "MasterRunNum" property as a string.
			// On first use it starts at 1 and is added to Props, but it is not committed here; the
			// next CommitModifications in UserPrefsChanged writes it. A stored value that is not
			// an integer makes int.Parse throw.
			int runNumber = 0;
			// Setup our test definition
			this.mQualifiedTestName = DBTestDescription.MakeTestQualifiedName((this as IEMGSnapIn).Description);
			// The lookup key is the qualified name built from the snap-in description, so renaming
			// "Decomposition Test" points this test at a different database record.
			this.mTestDescription = DB.Get().TestDescriptionCollection.FindItemByName(this.QualifiedTestName);
			if (mTestDescription.Props.ContainsKey("MasterRunNum")) {
				runNumber = int.Parse(mTestDescription.Props["MasterRunNum"]);
			} else {
				runNumber = 1;
				mTestDescription.Props.Add("MasterRunNum", runNumber.ToString());
			}
			this.TestRunNum = runNumber;
			return true;
		}

		/// <summary>
		/// This function is called on program load to gather the plugins that
		/// will be used post configuration to process data via the data-flow system
		/// </summary>
		public override void GatherPlugins() {
			base.GatherPlugins();
		}

		public override void SetupUIAddInsOnLoad() {
			base.SetupUIAddInsOnLoad();
			// Define our test-specific prefs
			this.TestSpecificPrefs = new WelrilixUserPrefs();
			WelrilixUserPrefs theTestPrefs = (WelrilixUserPrefs)this.TestSpecificPrefs;
			// Each preference is read only if its key exists, so a new database keeps the
			// WelrilixUserPrefs defaults. Values are parsed without checks: a malformed color,
			// number or boolean throws and stops the load.
			if (mTestDescription.Props.ContainsKey("PlotBGColor")) {
				// First, try to set the instrument's preferences according to a config
				theTestPrefs.PlotBackgroundColor = System.Drawing.ColorTranslator.FromHtml(mTestDescription.Props["PlotBGColor"]);
			}
			if (mTestDescription.Props.ContainsKey("OperatorFontSize")) {
				theTestPrefs.OperatorTextSize = Int32.Parse(mTestDescription.Props["OperatorFontSize"]);
			}
			if (mTestDescription.Props.ContainsKey("SubjectFontSize")) {
				theTestPrefs.SubjectTextSize = Int32.Parse(mTestDescription.Props["SubjectFontSize"]);
			}
			if (mTestDescription.Props.ContainsKey("SubjectPlotThickness")) {
				theTestPrefs.SubjectPlotThickness = Int32.Parse(mTestDescription.Props["SubjectPlotThickness"]);
			}
			if (mTestDescription.Props.ContainsKey("AlwaysShowSignalQualityDetails")) {
				theTestPrefs.AlwaysShowSignalQualityDetails = Boolean.Parse(mTestDescription.Props["AlwaysShowSignalQualityDetails"]);
			}
			if (mTestDescription.Props.ContainsKey("ShowStartupAcceptanceScreen")) {
				theTestPrefs.ShowStartupAcceptanceScreen = Boolean.Parse(mTestDescription.Props["ShowStartupAcceptanceScreen"]);
			}
			if (mTestDescription.Props.ContainsKey("SubjectDefaultAction")) {
				theTestPrefs.SubjectDefaultAction = mTestDescription.Props["SubjectDefaultAction"].ToString();
			}
		}

		public override void TakeDownUIAddInsOnUnload() {
			base.TakeDownUIAddInsOnUnload();
			//Deregister the command to status manager
			CommandManager.Get().RemoveCommandHandler(this);
		}

		/// <summary>
		/// Mirrors SetupUIAddInsOnLoad: every key read there is written here as a string, added
		/// when absent and overwritten otherwise. A key added to one method needs the same key in
		/// the other. All changes go to the database in a single commit at the end.
		/// </summary>
		public override void UserPrefsChanged() {
			base.UserPrefsChanged();

			// UPdate or add each property as needed
			WelrilixUserPrefs thePrefs = (WelrilixUserPrefs)this.TestSpecificPrefs;
			if (mTestDescription.Props.ContainsKey("PlotBGColor")) {
				// The color is stored as an HTML string so ColorTranslator.FromHtml can read it
				// back on load.
				mTestDescription.Props["PlotBGColor"] = System.Drawing.ColorTranslator.ToHtml(thePrefs.PlotBackgroundColor);
			} else {
				mTestDescription.Props.Add("PlotBGColor", System.Drawing.ColorTranslator.ToHtml(thePrefs.PlotBackgroundColor));
			}

			if (mTestDescription.Props.ContainsKey("OperatorFontSize")) {
				mTestDescription.Props["OperatorFontSize"] = thePrefs.OperatorTextSize.ToString();
			} else {
				mTestDescription.Props.Add("OperatorFontSize", thePrefs.OperatorTextSize.ToString());
			}

			if (mTestDescription.Props.ContainsKey("SubjectFontSize")) {
				mTestDescription.Props["SubjectFontSize"] = thePrefs.SubjectTextSize.ToString();
			} else {
				mTestDescription.Props.Add("SubjectFontSize", thePrefs.SubjectTextSize.ToString());
			}

			if (mTestDescription.Props.ContainsKey("SubjectPlotThickness")) {
				mTestDescription.Props["SubjectPlotThickness"] = thePrefs.SubjectPlotThickness.ToString();
			} else {
				mTestDescription.Props.Add("SubjectPlotThickness", thePrefs.SubjectPlotThickness.ToString());
			}

			if (mTestDescription.Props.ContainsKey("AlwaysShowSignalQualityDetails")) {
				mTestDescription.Props["AlwaysShowSignalQualityDetails"] = thePrefs.AlwaysShowSignalQualityDetails.ToString();
			} else {
				mTestDescription.Props.Add("AlwaysShowSignalQualityDetails", thePrefs.AlwaysShowSignalQualityDetails.ToString());
			}

			if (mTestDescription.Props.ContainsKey("ShowStartupAcceptanceScreen")) {
				mTestDescription.Props["ShowStartupAcceptanceScreen"] = thePrefs.ShowStartupAcceptanceScreen.ToString();
			} else {
				mTestDescription.Props.Add("ShowStartupAcceptanceScreen", thePrefs.ShowStartupAcceptanceScreen.ToString());
			}

			if (mTestDescription.Props.ContainsKey("SubjectDefaultAction")) {
				mTestDescription.Props["SubjectDefaultAction"] = thePrefs.SubjectDefaultAction.ToString();
			} else {
				mTestDescription.Props.Add("SubjectDefaultAction", thePrefs.SubjectDefaultAction.ToString());
			}

			mTestDescription.CommitModifications();
		}

		/// <summary>
		/// This function is called at program initialization-time to
		/// display the appropriate startup window for this test.
		/// </summary>
		public override bool DisplayFirstWindow() {
			base.DisplayFirstWindow();
			// Display the appropriate, pre-configuration user page
			this.ReadyToGo = false;
			// Preferences are read from mTestDescription, which InitTestOnCall sets, so
			// InitTestOnCall must run before this method or the Props lookups fail on a null
			// description.
			SetupUIAddInsOnLoad();
			// A failure while preparing configuration is reported as critical and then rethrown,
			// so the caller still sees the test fail to start.
			try {
				PrepForConfig();
			} catch (Exception ex) {
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Critical, "Unable to prep the test for configuration; test run terminated. " + ex.Message);
				throw;
			}
			ConfigPane.ConfigManager.LoadConfigs();

			// The acceptance screen is skipped if it was already accepted this session or the
			// stored preference turns it off. Declining exits the whole process with code 0, so
			// nothing after this line runs. Accepting clears the preference in memory only; it
			// reaches the database when UserPrefsChanged runs, which DoingExit calls on the way
			// out.
			if (!mTipsDialog.Accepted && ((WelrilixUserPrefs)TestSpecificPrefs).ShowStartupAcceptanceScreen) {
				mTipsDialog.ShowDialog();
				if (!mTipsDialog.Accepted) {
					System.Environment.Exit(0);
				} else {
					((WelrilixUserPrefs)TestSpecificPrefs).ShowStartupAcceptanceScreen = false;
				}
			}

			return true;
		}

		public override void ReInitTestOnReturn(TestDefinitionBase inReturningTest, object inResult) {
			base.ReInitTestOnReturn(inReturningTest, inResult);

			// The configuration is swapped only when the returning test asks to re-enter; its
			// TestResultDetails must then hold a boxed long configuration ID, or the cast throws.
			// The editor is repopulated for any non-null result.
			if (inResult != null) {
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Standard, "The Sensor calibration test returned status: " + inResult.ToString());
				if (inReturningTest.TestReturnStatus == TestDefinitionBase.ETestReturnStatus.ReEnter) {
					// The returning test is requesting execution again
					// Grab the stored config information
					long newConfigID = (long)inReturningTest.TestResultDetails;
					WelrilixTCD newTCD = (WelrilixTCD)RestoreConfigFromDB(newConfigID);
					TCD = newTCD;
				}
				ConfigPane.ConfigEditor.PopulateUI();
			}

		}

		/// <summary>
		/// This function is called before the program closes, but after the close request
		/// has been officially accepted.
		/// </summary>
		public override void DoingExit() {
			// Order matters: the UI is saved to the configuration before the save dialog writes it
			// to the database, and preferences go last so the acceptance flag is stored. Any
			// failure is only shown as a warning so the exit can go on.
			try {
				SaveUIToConfig();
				// We are leaving, pop the save config dialog
				DoSaveConfigAs();
				UserPrefsChanged();
			} catch (Exception ex) {
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Warning, "Error on application exit: " + ex.Message);
			}
		}

		public event EventHandler DataFlowStopped = null;

		public override void CancelDF() {
			base.CancelDF();
			DFController.Get().CancelDF();
			DFController.Get().LeaveChartPlotterMode();
		}

		public override void StartDF() {
			// Nothing starts without a loaded task runner. The runner's PreStartDF runs before the
			// base start, and the chart plotter is entered only if the controller reports that the
			// data flow started.
			if (this.ConfigPane.LoadedTaskRunner != null) {
				this.ConfigPane.LoadedTaskRunner.PreStartDF();
				base.StartDF();
				if (DFController.Get().StartDF()) {
					DFController.Get().EnterChartPlotterMode();
				}
			}
		}

		public override void StopDF() {
			// Stop does nothing without a loaded task runner, matching StartDF.
			if (this.ConfigPane.LoadedTaskRunner != null) {
				base.StopDF();
				DFController.Get().StopDF();
				DFController.Get().LeaveChartPlotterMode();
			}
		}

		public override void HandleStoppedDF() {
			base.HandleStoppedDF();
			// The handler is raised only after the base class has handled the stop.
			if (this.DataFlowStopped != null) {
				this.DataFlowStopped(this, new EventArgs());
			}
		}

		protected override bool SaveUIToConfig() {
			// Now store our variables
			if (base.SaveUIToConfig() == false) return false;

			return true;
		}

		protected override void DoSaveConfigAs() {
			base.DoSaveConfigAs();
			SaveConfigToDB(this.TCD);
		}

		public void CompleteOurConfigurationForDB(PipelineConfigurationCollection inPCC) {
			// Output mappings are cleared on this test's own TCD, not on the collection passed in,
			// before each save to the database.
			TCD.PCC.ClearAllOutputMappings();
		}

		public override void FinishRestore(TestConfigurationDescriptor newTCD) {
			base.FinishRestore(newTCD);
		}

		/// <summary>
		/// Save the current configuration to a DBTestConfigDescription and DBPipelineConfigDescriptions, commiting it to the DB.
		/// This function does not copy configuration data into the appropriate member of this object (e.g. CurrentEMGTestConfigDesc).
		/// Call SaveUIToConfig() BEFORE calling this function to ensure that all configuration data is current.
		/// </summary>
		/// <returns>DBTestConfigDescription containing the test and all pipeline config descriptions.</returns>
		public override DBTestDescriptionConfig SaveConfigToDB(TestConfigurationDescriptor inTCD) {
			// A null argument returns null without saving, but a missing TCD on this test is an
			// error, because the mappings are cleared on this test's TCD and not the argument's.
			if (inTCD == null) return null;
			if (TCD == null) throw new Exception("No configuration data. (Does this configuration belong to this test?)");
			
			CompleteOurConfigurationForDB(this.TCD.PCC);

			return base.SaveConfigToDB(inTCD);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private CydeTecPane cydeTecPane1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.cydeTecPane1 = new CydeTecPane(this);
			this.SuspendLayout();
			// 
			// cydeTecPane1
			// 
			this.cydeTecPane1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cydeTecPane1.Location = new System.Drawing.Point(0, 0);
			this.cydeTecPane1.Name = "cydeTecPane1";
			this.cydeTecPane1.Size = new System.Drawing.Size(817, 437);
			this.cydeTecPane1.TabIndex = 0;
			// 
			// CydeTecMain
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.cydeTecPane1);
			this.Size = new System.Drawing.Size(817, 437);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
