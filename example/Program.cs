// The start: a short host program doing the host's part of loading the Decomposition Test.
using System;
using System.Windows.Forms;
using Base;
using CydeTec;
using EW4App;

namespace CydeTecExample
{
	public static class Program
	{
		/// <summary>Puts the test in the main window and starts it as the host does.</summary>
		public static CydeTecMain Load(MainForm form)
		{
			CydeTecMain test = new CydeTecMain { Dock = DockStyle.Fill };
			form.Controls.Add(test);
			test.BringToFront();
			string name = DBTestDescription.MakeTestQualifiedName(((IEMGSnapIn)test).Description);
			if (DB.Get().TestDescriptionCollection.FindItemByName(name) == null)
				DB.Get().TestDescriptionCollection.Add(new DBTestDescription(name));
			test.InitUICommands();
			test.InitTestOnCall(null, null);
			form.FormClosing += delegate { test.DoingExit(); };
			return test;
		}

		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			MainForm form = MainForm.Get();
			CydeTecMain test = Load(form);
			form.Shown += delegate { test.DisplayFirstWindow(); };
			Application.Run(form);
		}
	}
}
