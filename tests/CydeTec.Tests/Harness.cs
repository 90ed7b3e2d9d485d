using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Base;
using CydeTec;
using EW4App;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CydeTec.Tests
{
	/// <summary>Starts the snap-in as the example does, on a database file of the test's own.</summary>
	public static class Harness
	{
		public static string DbPath;

		/// <summary>A fresh database; the acceptance screen already accepted unless asked for.</summary>
		public static CydeTecMain Start(bool showAcceptance = false)
		{
			Close();
			DbPath = Path.Combine(Path.GetTempPath(), "cydetec-test-" + Guid.NewGuid().ToString("N") + ".db");
			DB.Open(DbPath);
			if (!showAcceptance)
			{
				DBTestDescription d = new DBTestDescription("Test.Decomposition Test");
				d.Props["ShowStartupAcceptanceScreen"] = "False";
				DB.Get().TestDescriptionCollection.Add(d);
			}
			return Launch();
		}

		/// <summary>Closes the main window (the test saves on exit) and starts again on the same database file.</summary>
		public static CydeTecMain Restart()
		{
			Close();
			return Launch();
		}

		static void Close()
		{
			MainForm old = MainForm.Get();
			if (old.Visible) old.Close();
			old.Dispose();
		}

		static CydeTecMain Launch()
		{
			DB.Open(DbPath);
			MainForm form = MainForm.Get();
			CydeTecMain test = CydeTecExample.Program.Load(form);
			form.Show();
			test.DisplayFirstWindow();
			Pump(0.2);
			return test;
		}

		/// <summary>The message the main window's status bar shows.</summary>
		public static string StatusText()
		{
			return MainForm.Get().Controls.OfType<StatusStrip>().First().Items[0].Text;
		}

		public static void Pump(double seconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (sw.Elapsed.TotalSeconds < seconds) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
		}

		/// <summary>Pumps messages until the condition holds; false when it times out.</summary>
		public static bool PumpUntil(Func<bool> condition, double seconds)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!condition())
			{
				if (sw.Elapsed.TotalSeconds > seconds) return false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			return true;
		}

		/// <summary>When a dialog of type T opens, hands it to answer (which closes it).</summary>
		public static void Answer<T>(Action<T> answer) where T : Form
		{
			Answer<T>(answer, f => true);
		}

		/// <summary>Closes the next message box with the result.</summary>
		public static void AnswerMessageBox(DialogResult result, Action<string> text = null)
		{
			Answer<Form>(f => { if (text != null) text(MessageText(f)); f.DialogResult = result; }, f => f.GetType().Name == "MessageBoxForm");
		}

		static string MessageText(Form f)
		{
			FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return fi == null ? f.Text : (string)fi.GetValue(f);
		}

		public static void Answer<T>(Action<T> answer, Func<T, bool> match) where T : Form
		{
			Timer t = new Timer { Interval = 50 };
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f is T && f.Visible && !(f is MainForm) && match((T)f))
					{
						t.Stop();
						t.Dispose();
						answer((T)f);
						return;
					}
			};
			t.Start();
		}

		/// <summary>Types the path into the next file dialog and presses its Open or Save button.</summary>
		public static void AnswerFileDialog(string path)
		{
			Answer<Form>(f =>
			{
				foreach (Control c in All(f))
					if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = path;
				foreach (Control c in All(f))
					if (c is Button && IsOk(c)) ((Button)c).PerformClick();
			}, f => All(f).Any(IsOk));
		}

		static bool IsOk(Control c)
		{
			return c is Button && (c.Text.Replace("&", "") == "Open" || c.Text.Replace("&", "") == "Save");
		}

		static IEnumerable<Control> All(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control d in All(child)) yield return d;
			}
		}

		/// <summary>A private field of an object, for reaching the controls a screen is built from.</summary>
		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>Calls a private method (an event handler) of an object.</summary>
		public static object Call(object o, string name, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null) return m.Invoke(o, args);
			}
			throw new MissingMethodException(o.GetType().Name, name);
		}
	}
}
