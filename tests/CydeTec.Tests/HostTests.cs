/*
 * Each test starts the host on a fresh database file through Harness.Start. Tests that check
 * persistence then call Restart, which closes the main window and launches again on the same file,
 * so any assertion made after it reads what was stored rather than what was in memory. Dialogs are
 * answered by Answer handlers that poll open forms on a timer. Each handler is registered before
 * the call that opens its dialog, because the dialog blocks that call until a handler closes it.
 */
using System.Linq;
using System.Windows.Forms;
using Base;
using CommandManagement;
using EW4App;
using Xunit;
using static CydeTec.Tests.Harness;

namespace CydeTec.Tests
{
	/// <summary>What the host calls: start, preferences, return from a called test, exit (H1-H7).</summary>
	public class HostTests
	{
		[Fact]
		public void AcceptanceScreenShowsOnANewDatabaseUntilAccepted()
		{
			// Counts every appearance of the acceptance dialog across both launches, so a second
			// appearance after Restart would raise it to 2.
			int shown = 0;
			Answer<WelrilixTipsDialog>(d => { shown++; d.AcceptButton.PerformClick(); });
			// Passing showAcceptance: true skips writing ShowStartupAcceptanceScreen = False, so
			// the new database shows the screen once during launch.
			CydeTecMain test = Start(showAcceptance: true);
			Assert.Equal(1, shown);
			Assert.Contains(test, CommandManager.Get().Handlers);
			// commands go to the test while a control of its pane has the focus
			ManagerTests.List(test).Focus();
			Assert.True(test.WantCommands());

			// A handler is armed again so that, if the screen reappeared after acceptance, it
			// would be counted and closed rather than block the restart.
			Answer<WelrilixTipsDialog>(d => { shown++; d.AcceptButton.PerformClick(); });
			test = Restart();
			// The handler's timer ticks every 50 ms, so pumping for 0.3 s gives a late dialog time
			// to be seen and counted.
			Pump(0.3);
			Assert.Equal(1, shown);
			Assert.False(((WelrilixUserPrefs)test.TestSpecificPrefs).ShowStartupAcceptanceScreen);
			// Closes any dialog still open so it cannot carry over into the next test.
			Application.OpenForms.OfType<WelrilixTipsDialog>().ToList().ForEach(f => f.Close());
		}

		[Fact]
		public void PreferencesAreReadFromTheTestDescriptionAndWrittenBack()
		{
			CydeTecMain test = Start();
			WelrilixUserPrefs prefs = (WelrilixUserPrefs)test.TestSpecificPrefs;
			// On a fresh database the default action starts as "Pull".
			Assert.Equal("Pull", prefs.SubjectDefaultAction);
			prefs.SubjectDefaultAction = "Push";
			prefs.SubjectPlotThickness = 5;
			prefs.PlotBackgroundColor = System.Drawing.Color.Black;
			// UserPrefsChanged writes the preferences into the Props of the test description found
			// by QualifiedTestName, which the next assertion reads directly.
			test.UserPrefsChanged();
			Assert.Equal("Push", DB.Get().TestDescriptionCollection.FindItemByName(test.QualifiedTestName).Props["SubjectDefaultAction"]);

			test = Restart();
			prefs = (WelrilixUserPrefs)test.TestSpecificPrefs;
			Assert.Equal("Push", prefs.SubjectDefaultAction);
			Assert.Equal(5, prefs.SubjectPlotThickness);
			// The colours are compared by ToArgb because Color equality also compares name state,
			// and a colour read back from storage need not be the named Black.
			Assert.Equal(System.Drawing.Color.Black.ToArgb(), prefs.PlotBackgroundColor.ToArgb());
			Assert.Equal("Get ready to push", GetReady(test));
		}

		static string GetReady(CydeTecMain test)
		{
			// Lower-cases the runner's userAction, so a SubjectDefaultAction of "Push" gives "Get
			// ready to push".
			return "Get ready to " + new WelrilixTaskRun.WelrilixAcquireMvcTR(test, new WelrilixAcquireMvcForceTaskSettings()).userAction.ToLower();
		}

		[Fact]
		public void ExitSavesTheConfigurationBeingEdited()
		{
			CydeTecMain test = EditorTests.OpenEditor();
			EditorTests.AddSensor(test, "EMG Sensor", "Biceps");
			test.TCD.MetaTags.Add("unsaved");
			// Nothing saves the added tag before this point, so its presence after Restart comes
			// from the save that closing the main window performs.
			test = Restart();
			DF.TestConfigurationDescriptor stored = (DF.TestConfigurationDescriptor)test.TestDescription.GetConfigsOwned("New Test Configuration 1")[0].ConfigObject;
			Assert.Contains("unsaved", stored.MetaTags);
			Assert.Equal("1", test.TestDescription.Props["MasterRunNum"]);
		}

		[Fact]
		public void ACalledTestThatAsksToReEnterLoadsItsConfiguration()
		{
			CydeTecMain test = EditorTests.OpenEditor("Cal");
			long key = test.TestDescription.GetConfigsOwned("Cal")[0].Key;
			// Clicking New first means the later assertion that TCD is "Cal" depends on the return
			// handling reloading the configuration by its key.
			ManagerTests.Click(test, "toolStripNewButton");
			// ReEnter status with the configuration's database key in TestResultDetails is what
			// ReInitTestOnReturn uses to choose the configuration to load.
			TestDefinitionBase calibration = new TestDefinitionBase { TestReturnStatus = TestDefinitionBase.ETestReturnStatus.ReEnter, TestResultDetails = key };
			test.ReInitTestOnReturn(calibration, "done");
			Assert.Equal("Cal", test.TCD.Name);
			Assert.Equal("The Sensor calibration test returned status: done", StatusText());
		}

		[Fact]
		public void SavingAnotherTestsConfigurationIsRefused()
		{
			CydeTecMain test = Start();
			// A null descriptor is not an error: the call returns null.
			Assert.Null(test.SaveConfigToDB(null));
			Assert.Equal("No configuration data. (Does this configuration belong to this test?)",
				Assert.Throws<System.Exception>(() => test.SaveConfigToDB(new DF.TestConfigurationDescriptor())).Message);
		}
	}
}
