// Stand-in for the host EMG program's test framework: the base class of every test snap-in
// (configuration persistence, run bookkeeping, data-flow calls) and its command manager.
using System;
using System.Windows.Forms;
using CommandManagement;
using DF;

namespace CommandManagement
{
	public class Command
	{
		public string Name { get; set; }
	}

	public interface ICommandHandler
	{
		bool WantCommands();
	}

	/// <summary>Keeps the objects that want the host's menu and toolbar commands.</summary>
	public class CommandManager
	{
		static readonly CommandManager sInstance = new CommandManager();
		public static CommandManager Get() { return sInstance; }
		public System.Collections.Generic.List<ICommandHandler> Handlers { get; } = new System.Collections.Generic.List<ICommandHandler>();
		public void AddCommandHandler(ICommandHandler h) { if (!Handlers.Contains(h)) Handlers.Add(h); }
		public void RemoveCommandHandler(ICommandHandler h) { Handlers.Remove(h); }
	}
}

namespace Base
{
	public class TestDefinitionBase : UserControl, ICommandHandler
	{
		public enum ETestReturnStatus { OK, Cancel, ReEnter }

		protected string mQualifiedTestName;
		protected DBTestDescription mTestDescription;
		DBTestRun mRepRun;

		public string QualifiedTestName { get { return mQualifiedTestName; } }
		public DBTestDescription TestDescription { get { return mTestDescription; } }
		public TestDefinitionBase CallingTest { get; set; }
		public object CallingParam { get; set; }
		public int TestRunNum { get; set; }
		public object TestSpecificPrefs { get; set; }
		public bool ReadyToGo { get; set; }
		public ETestReturnStatus TestReturnStatus { get; set; }
		public object TestResultDetails { get; set; }
		public DBTestRun TestRun { get; set; }
		public bool IsPreviewRun { get; set; }
		public TestConfigurationDescriptor TCD { get; set; }

		/// <summary>The record of the current repetition of TestRun; StartRepRun begins a new one.</summary>
		public DBTestRun RepRun
		{
			get
			{
				if (mRepRun == null)
				{
					mRepRun = new DBTestRun { Name = (TestRun == null ? "" : TestRun.Name) + " rep", ParentRun = TestRun == null ? -1 : TestRun.Key };
					DB.Get().TestRunCollection.Add(mRepRun);
				}
				return mRepRun;
			}
		}

		/// <summary>The host's start command: a new repetition record, then the test's StartDF.</summary>
		public void StartRepRun()
		{
			mRepRun = null;
			IsPreviewRun = false;
			StartDF();
		}

		public virtual bool InitTestOnCall(TestDefinitionBase callingTest, object param) { return true; }
		public virtual void ReInitTestOnReturn(TestDefinitionBase returningTest, object result) { }
		public virtual bool DisplayFirstWindow() { return true; }
		public virtual void InitUICommands() { }
		public virtual void ConnectCommands() { }
		public virtual void DisconnectCommands() { }
		public virtual bool WantCommands() { return false; }
		protected virtual void HandleCommandExecute(object sender, Command cmd) { }
		protected virtual void HandleCommandUpdate(object sender, Command cmd) { }
		public virtual void GatherPlugins() { }
		public virtual void SetupUIAddInsOnLoad() { }
		public virtual void TakeDownUIAddInsOnUnload() { }
		public virtual void UserPrefsChanged() { }
		public virtual void DoingExit() { }

		public virtual void PrepForConfig() { ReadyToGo = false; }
		public void DoNewConfig() { TCD = null; }
		public void DoLoadConfig() { ReadyToGo = false; }
		public void ClearTCD() { TCD = null; }
		protected virtual bool SaveUIToConfig() { return true; }
		protected virtual void DoSaveConfigAs() { }
		public virtual void FinishRestore(TestConfigurationDescriptor tcd) { }

		/// <summary>Saves the current configuration under its name.</summary>
		public void DoSaveConfig() { SaveConfigToDB(TCD); }

		public virtual DBTestDescriptionConfig SaveConfigToDB(TestConfigurationDescriptor tcd)
		{
			DBTestDescriptionConfig rec = mTestDescription.GetConfigsOwned(tcd.Name).Find(c => true);
			if (rec == null) rec = new DBTestDescriptionConfig { Name = tcd.Name, TestDescriptionKey = mTestDescription.Key };
			rec.ConfigObject = tcd;
			rec.CommitModifications();
			return rec;
		}

		public TestConfigurationDescriptor RestoreConfigFromDB(string name)
		{
			DBTestDescriptionConfig rec = mTestDescription.GetConfigsOwned(name).Find(c => true);
			if (rec == null) throw new Exception("No configuration named \"" + name + "\"");
			return Restore(rec);
		}

		public TestConfigurationDescriptor RestoreConfigFromDB(long id)
		{
			DBTestDescriptionConfig rec = mTestDescription.GetConfigsOwned().Find(c => c.Key == id);
			if (rec == null) throw new Exception("No configuration with key " + id);
			return Restore(rec);
		}

		TestConfigurationDescriptor Restore(DBTestDescriptionConfig rec)
		{
			TestConfigurationDescriptor tcd = (TestConfigurationDescriptor)rec.ConfigObject;
			FinishRestore(tcd);
			return tcd;
		}

		public virtual void StartDF() { }
		public virtual void StopDF() { }
		public virtual void CancelDF() { }

		/// <summary>Called by the data-flow controller once acquisition has stopped.</summary>
		public virtual void HandleStoppedDF()
		{
			if (mRepRun != null) mRepRun.CommitModifications();
		}
	}
}
