// Stand-in for the host EMG program's application (namespace EW4App): its main window with a
// status bar and a command stack, the database export command, and the RMS,
// absolute-value and normalizing filters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Base;
using DF;

namespace EW4App
{
	/// <summary>The host's main window; the test snap-in is docked in it.</summary>
	public class MainForm : Form
	{
		static MainForm sInstance;
		readonly ToolStripStatusLabel mStatus = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

		public static MainForm Get()
		{
			if (sInstance == null || sInstance.IsDisposed) sInstance = new MainForm();
			return sInstance;
		}

		MainForm()
		{
			Text = "EMG Acquisition";
			Size = new System.Drawing.Size(1100, 750);
			StatusStrip ss = new StatusStrip();
			ss.Items.Add(mStatus);
			Controls.Add(ss);
		}

		public CommandStack CommandStack { get; } = new CommandStack();

		internal void ShowStatus(EMessageSeverity severity, string message)
		{
			mStatus.Text = message;
			mStatus.ForeColor = severity >= EMessageSeverity.Error ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
		}
	}

	public abstract class AppCommand
	{
		public abstract void Do();
	}

	/// <summary>Runs commands. The snap-in opens an export's file right after pushing it, so a push returns when its command is done.</summary>
	public class CommandStack
	{
		public void BackgroundPushAndDo(AppCommand cmd)
		{
			try { cmd.Do(); }
			catch (Exception ex) { Console.Error.WriteLine("Command failed: " + ex.Message); }
		}
	}

	/// <summary>Writes test runs, their repetitions and the repetitions' samples to a text file in a folder.</summary>
	public class DBExportCmd : AppCommand
	{
		public DBExportCmd(string name, string folder) { TargetFilePath = Path.Combine(folder, name + ".txt"); }
		public Dictionary<string, DBTestRun> TestRuns { get; } = new Dictionary<string, DBTestRun>();
		public string TargetFilePath { get; }

		public override void Do()
		{
			using (StreamWriter w = new StreamWriter(TargetFilePath))
				foreach (DBTestRun run in TestRuns.Values)
				{
					Write(w, "Test run", run);
					foreach (DBTestRun rep in DB.Get().TestRunCollection)
						if (rep.ParentRun == run.Key)
						{
							Write(w, "Repetition", rep);
							string data = DFController.Get().ThisRunSampleDataPath == null ? null : Path.Combine(DFController.Get().ThisRunSampleDataPath, "rep" + rep.Key + ".csv");
							if (data != null && File.Exists(data)) w.Write(File.ReadAllText(data));
						}
				}
		}

		static void Write(StreamWriter w, string kind, DBTestRun r)
		{
			w.WriteLine(kind + ": " + r.Name + " (" + r.DateCreated + ")");
			foreach (KeyValuePair<string, string> p in r.Props)
				if (!p.Key.StartsWith("image")) w.WriteLine("  " + p.Key + " = " + p.Value);
		}
	}

	/// <summary>Root mean square over a sliding window of WindowPoints samples.</summary>
	public class FilterSlidingRMS : DFFilterBase
	{
		public int WindowPoints { get; set; } = 100;
		/// <summary>Limits how fast the output may fall: at most a tenth of its value a window.</summary>
		public bool SlewRateLimiting { get; set; }
		double[] mWindow;
		double mSum, mLast;
		int mPos, mCount;

		protected override void Reset() { mWindow = null; }

		public override double Process(double x)
		{
			if (mWindow == null) { mWindow = new double[Math.Max(1, WindowPoints)]; mSum = 0; mPos = 0; mCount = 0; mLast = 0; }
			mSum += x * x - mWindow[mPos];
			mWindow[mPos] = x * x;
			mPos = (mPos + 1) % mWindow.Length;
			mCount = Math.Min(mCount + 1, mWindow.Length);
			double y = Math.Sqrt(Math.Max(0, mSum) / mCount);
			if (SlewRateLimiting && y < mLast) y = Math.Max(y, mLast * (1 - 0.1 / mWindow.Length));
			return mLast = y;
		}

		public override void AdjustRange(ref double lo, ref double hi) { hi = Math.Max(Math.Abs(lo), Math.Abs(hi)); lo = 0; }
	}

	/// <summary>The sliding RMS filter for each channel of a multi-channel sensor.</summary>
	public class FilterMultiChanRMS : FilterSlidingRMS { }

	public class FilterAbsoluteValue : DFFilterBase
	{
		public override double Process(double x) { return Math.Abs(x); }
		public override void AdjustRange(ref double lo, ref double hi) { hi = Math.Max(Math.Abs(lo), Math.Abs(hi)); lo = 0; }
	}

	/// <summary>Percent of MaxVal after removing Offset.</summary>
	public class FilterSimpleNormalize : DFFilterBase
	{
		public double MaxVal { get; set; } = 1;
		public double Offset { get; set; }
		public override double Process(double x) { return MaxVal == 0 ? 0 : (x - Offset) / MaxVal * 100.0; }
		public override void AdjustRange(ref double lo, ref double hi) { lo = 0; hi = 100; }
	}
}
