// Stand-in for the host EMG program's data-flow engine (namespace DF), run side: the controller
// and the pipeline it runs (channel data paths, filter stacks, storage and outputs). The
// acquisition device is simulated: analog channels play back the CSV file named by the
// environment variable CYDETEC_SIGNAL (one column a channel, one row a sample; see README), or
// else a fixed generated signal; synthesized channels follow their sensor's trajectory.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Base;
using Utilities;

namespace DF
{
	public class FilterStackBlock
	{
		public List<DFFilterBase> FilterInstances { get; } = new List<DFFilterBase>();
	}

	public class OutputManagerBlock
	{
		readonly ChannelDataPath mOwner;
		internal OutputManagerBlock(ChannelDataPath owner) { mOwner = owner; }
		/// <summary>Sends the path's samples to a plot output.</summary>
		public void AddStrip(int band, PipelineOutputBase po, object port, DrawingParameters dp)
		{
			po.Sources.Add(mOwner);
			po.CurveParameters.Add(dp ?? new DrawingParameters());
		}
	}

	/// <summary>The way of one channel through the pipeline: input filters, output filters, outputs.</summary>
	public class ChannelDataPath
	{
		internal ChannelDataPath(CDPDescription d) { Description = d; Name = d.Sensor.UserAssignedName + " " + d.ChannelName; OutputManagerBlock = new OutputManagerBlock(this); }
		public CDPDescription Description { get; }
		public string Name { get; set; }
		public SensorBase Sensor { get { return Description.Sensor; } }
		public FilterStackBlock InputFilterStackBlock { get; } = new FilterStackBlock();
		public FilterStackBlock OutputFilterStackBlock { get; } = new FilterStackBlock();
		public OutputManagerBlock OutputManagerBlock { get; }
		internal ChannelBase StorageChannel;
		internal ChannelBase OutputChannel;
		internal List<DFFilterBase> RunFilters = new List<DFFilterBase>();
	}

	public class ChannelDataPathList : List<ChannelDataPath> { }

	/// <summary>Samples of one channel as they arrive.</summary>
	public class ChannelBase
	{
		public List<float> Data { get; } = new List<float>();
		public List<ChannelDataPath> OwnerCDPs { get; } = new List<ChannelDataPath>();
		public InputBlockChannel OriginChannel { get; internal set; }
		public object LocalChannelDataSource { get; internal set; }
	}

	public class StorageManagerCDS
	{
		public int FileManagerIndex { get; internal set; }
	}

	public class DFHardwareInputBlock
	{
		public List<InputSubsystemBase> SubsystemList { get; } = new List<InputSubsystemBase>
		{
			new DaqMxAInSS("Dev1/ai", 16),
			new SynthesizedDataSourceSS("Synthesizer", 4),
		};
		public InputSubsystemBase SSForName(string name) { return SubsystemList.Find(s => s.Name == name); }
		internal InputBlockChannel ChannelForName(string name)
		{
			foreach (InputSubsystemBase ss in SubsystemList)
				foreach (InputBlockChannel c in ss.MyChannels())
					if (c.Name == name) return c;
			return null;
		}
	}

	public class DFFilterStack
	{
		public List<DFFilterBase> Filters { get; } = new List<DFFilterBase>();
		public void ClearStack() { Filters.Clear(); }
		/// <summary>Places the filter on the stack and gives back the instance placed (the same object).</summary>
		public DFFilterBase AddFilter(DFFilterBase f) { Filters.Add(f); return f; }
	}

	public class DFStorageManager
	{
		public List<ChannelBase> InternalChannelList { get; } = new List<ChannelBase>();
		public ChannelBase GetSTMChanForCDP(ChannelDataPath cdp) { return cdp.StorageChannel; }

		/// <summary>Writes the stored samples as CSV, one column a channel.</summary>
		internal void WriteTo(string path)
		{
			using (StreamWriter w = new StreamWriter(path))
			{
				int n = 0;
				foreach (ChannelBase c in InternalChannelList) n = Math.Max(n, c.Data.Count);
				for (int i = 0; i < n; i++)
				{
					string[] row = new string[InternalChannelList.Count];
					for (int j = 0; j < row.Length; j++)
						row[j] = i < InternalChannelList[j].Data.Count ? InternalChannelList[j].Data[i].ToString("R", CultureInfo.InvariantCulture) : "";
					w.WriteLine(string.Join(",", row));
				}
			}
		}
	}

	public class DFOutputManager
	{
		public List<PipelineOutputContainerBase> POCs { get; } = new List<PipelineOutputContainerBase>();
		public void AddUniquePOCInstance(PipelineOutputContainerBase poc) { if (!POCs.Contains(poc)) POCs.Add(poc); }

		/// <summary>Adds a copy of the prototype, of its type, to the container.</summary>
		public PipelineOutputBase CloneAndAddPipelineOutput(string name, PipelineOutputBase prototype, PipelineOutputContainerBase poc)
		{
			PipelineOutputBase po = (PipelineOutputBase)Activator.CreateInstance(prototype.GetType());
			po.Name = name;
			poc.Outputs.Add(po);
			return po;
		}

		public ChannelBase GetOChanForCDP(ChannelDataPath cdp) { return cdp.OutputChannel; }
	}

	/// <summary>The data-flow engine: builds the pipeline of a task and runs the acquisition.</summary>
	public class DFController
	{
		static readonly DFController sInstance = new DFController();
		public static DFController Get() { return sInstance; }

		readonly Timer mTimer = new Timer { Interval = 20 };
		readonly Stopwatch mClock = new Stopwatch();
		long mSamples;
		bool mPaused;
		float[][] mPlayback;

		DFController() { mTimer.Tick += delegate { Acquire(); }; }

		public TestDefinitionBase CurrentTest { get; set; }
		public string ThisRunSampleDataPath { get; set; }
		public string ThisRunAVDataPath { get; set; }
		public DFHardwareInputBlock DFHardwareInputBlock { get; } = new DFHardwareInputBlock();
		public DFFilterStack DFInputFilterStackBlock { get; } = new DFFilterStack();
		public DFFilterStack DFOutputFilterStackBlock { get; } = new DFFilterStack();
		public DFOutputManager DFOutputManagerBlock { get; private set; } = new DFOutputManager();
		public DFStorageManager DFStorageManagerBlock { get; private set; } = new DFStorageManager();
		public List<ChannelDataPath> CDPList { get; } = new List<ChannelDataPath>();
		public bool DataFlowing { get; private set; }
		/// <summary>The provider whose trigger stops a repetition: it arrives when the played-back signal file ends.</summary>
		public string StopTrigger { get; set; }
		/// <summary>Raised when the first samples of a run have arrived.</summary>
		public event EventHandler FirstSampleAcquired;

		public double SampleRate
		{
			get { return CurrentTest != null && CurrentTest.TCD != null && CurrentTest.TCD.SampleRate > 0 ? CurrentTest.TCD.SampleRate : 2000; }
		}

		public SampleTime CurrentDFTime { get { return new SampleTime(mSamples); } }
		/// <summary>The samples of a repetition: its RepDuration (0: no limit).</summary>
		internal long RepSamples
		{
			get { return CurrentTest != null && CurrentTest.TCD != null ? (long)(CurrentTest.TCD.RepDuration * SampleRate) : 0; }
		}
		public SampleTime LastAvailableTime { get { return new SampleTime(mSamples); } }

		/// <summary>Drops the paths and outputs of the previous task.</summary>
		public void ClearPipeline()
		{
			if (DataFlowing) CancelDF();
			CDPList.Clear();
			DFInputFilterStackBlock.ClearStack();
			DFOutputFilterStackBlock.ClearStack();
			DFOutputManagerBlock = new DFOutputManager();
			DFStorageManagerBlock = new DFStorageManager();
		}

		public void AddCDP(ChannelDataPath cdp) { CDPList.Add(cdp); }

		/// <summary>Builds the channels of every path and sets the plots' ranges.</summary>
		public void PrepForRun()
		{
			DFStorageManagerBlock.InternalChannelList.Clear();
			foreach (ChannelDataPath cdp in CDPList)
			{
				cdp.StorageChannel = new ChannelBase { OriginChannel = cdp.Description.IChan, LocalChannelDataSource = new StorageManagerCDS { FileManagerIndex = DFStorageManagerBlock.InternalChannelList.Count } };
				cdp.StorageChannel.OwnerCDPs.Add(cdp);
				DFStorageManagerBlock.InternalChannelList.Add(cdp.StorageChannel);
				cdp.OutputChannel = new ChannelBase { OriginChannel = cdp.StorageChannel.OriginChannel };
				cdp.OutputChannel.OwnerCDPs.Add(cdp);
			}
			foreach (PipelineOutputContainerBase poc in DFOutputManagerBlock.POCs)
				foreach (PipelineOutputBase po in poc.Outputs)
				{
					// the range that holds every source's curve
					double lo = po.Sources.Count > 0 ? double.MaxValue : -1, hi = po.Sources.Count > 0 ? double.MinValue : 1;
					foreach (ChannelDataPath cdp in po.Sources)
					{
						double l = -1, h = 1;
						if (cdp.Sensor is SensorSynthesizedWaveform) { l = 0; h = SynthSS(cdp).Vmax; }
						foreach (DFFilterBase f in cdp.InputFilterStackBlock.FilterInstances) f.AdjustRange(ref l, ref h);
						foreach (DFFilterBase f in cdp.OutputFilterStackBlock.FilterInstances) f.AdjustRange(ref l, ref h);
						lo = Math.Min(lo, l);
						hi = Math.Max(hi, h);
					}
					po.BandYAxis.SetNewSampleValues(lo, hi, true);
				}
		}

		/// <summary>The synthesizer of a path, from its channel as PrepForRun found it.</summary>
		static SynthesizedDataSourceSS SynthSS(ChannelDataPath cdp)
		{
			InputBlockChannel c = cdp.StorageChannel.OriginChannel;
			return c == null ? null : c.Subsystem as SynthesizedDataSourceSS;
		}

		/// <summary>Starts acquiring; false when there is nothing to acquire or it is already running.</summary>
		public bool StartDF()
		{
			if (DataFlowing || CDPList.Count == 0) return false;
			mPlayback = LoadPlayback();
			foreach (ChannelDataPath cdp in CDPList)
			{
				if (cdp.StorageChannel == null) return false;
				cdp.StorageChannel.Data.Clear();
				cdp.OutputChannel.Data.Clear();
				cdp.RunFilters.Clear();
				foreach (DFFilterBase f in cdp.InputFilterStackBlock.FilterInstances) cdp.RunFilters.Add(f.Fresh());
				foreach (DFFilterBase f in cdp.OutputFilterStackBlock.FilterInstances) cdp.RunFilters.Add(f.Fresh());
			}
			mSamples = 0;
			foreach (PipelineOutputContainerBase poc in DFOutputManagerBlock.POCs) poc.TimeAxis.Record = 0;
			mPaused = false;
			DataFlowing = true;
			mClock.Restart();
			mTimer.Start();
			return true;
		}

		public void StopDF() { Halt(true); }
		public void CancelDF() { Halt(false); }

		void Halt(bool store)
		{
			if (!DataFlowing) return;
			mTimer.Stop();
			mClock.Stop();
			DataFlowing = false;
			// each plot shows the whole record
			foreach (PipelineOutputContainerBase poc in DFOutputManagerBlock.POCs) { poc.TimeAxis.Record = mSamples; poc.Invalidate(); }
			if (store && !string.IsNullOrEmpty(ThisRunSampleDataPath) && CurrentTest != null && !CurrentTest.IsPreviewRun)
			{
				Directory.CreateDirectory(ThisRunSampleDataPath);
				DFStorageManagerBlock.WriteTo(Path.Combine(ThisRunSampleDataPath, "rep" + CurrentTest.RepRun.Key + ".csv"));
			}
			if (CurrentTest != null) CurrentTest.HandleStoppedDF();
		}

		/// <summary>Pauses a running acquisition, or resumes a paused one.</summary>
		public void PauseOrResumeDF()
		{
			if (!DataFlowing) return;
			mPaused = !mPaused;
			if (mPaused) mClock.Stop(); else mClock.Start();
		}

		/// <summary>The host's full-window plotting mode; the plots here are the runner's own.</summary>
		public void EnterChartPlotterMode() { }
		public void LeaveChartPlotterMode() { }

		static float[][] LoadPlayback()
		{
			string path = Environment.GetEnvironmentVariable("CYDETEC_SIGNAL");
			if (string.IsNullOrEmpty(path)) return null;
			List<float[]> rows = new List<float[]>();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split(new[] { ',', ';', '\t' });
				float[] row = new float[parts.Length];
				bool ok = true;
				for (int i = 0; i < parts.Length && ok; i++) ok = float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out row[i]);
				if (ok && parts.Length > 0) rows.Add(row);
			}
			return rows.Count == 0 ? null : rows.ToArray();
		}

		/// <summary>The device's reading of an analog channel at sample n.</summary>
		double Source(InputBlockChannel c, long n)
		{
			if (mPlayback != null)
			{
				float[] row = mPlayback[n % mPlayback.Length];
				return c.Index < row.Length ? row[c.Index] : 0;
			}
			double t = n / SampleRate;
			return 0.1 * (1 + c.Index) * Math.Sin(2 * Math.PI * 50 * t) * (0.6 + 0.4 * Math.Sin(2 * Math.PI * 0.25 * t));
		}

		/// <summary>Brings the acquisition up to the time elapsed since the start.</summary>
		internal void Acquire()
		{
			if (!DataFlowing || mPaused) return;
			bool first = mSamples == 0;
			long target = (long)(mClock.Elapsed.TotalSeconds * SampleRate);
			long total = RepSamples;
			if (total > 0) target = Math.Min(target, total);
			bool triggered = StopTrigger != null && mPlayback != null && target >= mPlayback.Length;
			if (triggered) target = mPlayback.Length;
			for (; mSamples < target; mSamples++)
				foreach (ChannelDataPath cdp in CDPList)
				{
					double v;
					SensorSynthesizedWaveform synth = cdp.Sensor as SensorSynthesizedWaveform;
					if (synth != null)
					{
						SynthesizedDataSourceSS ss = SynthSS(cdp);
						v = synth.SWD == null || total <= 0 ? 0 : synth.SWD.ValueAt((double)mSamples / total) * (ss == null ? 1 : ss.Vmax);
					}
					else
					{
						InputBlockChannel c = cdp.StorageChannel.OriginChannel;
						v = Source(c, mSamples) / c.ExternalGain + c.ExternalOffset;
					}
					cdp.StorageChannel.Data.Add((float)v);
					foreach (DFFilterBase f in cdp.RunFilters) v = f.Process(v);
					cdp.OutputChannel.Data.Add((float)v);
				}
			if (first && mSamples > 0 && FirstSampleAcquired != null) FirstSampleAcquired(this, EventArgs.Empty);
			foreach (PipelineOutputContainerBase poc in DFOutputManagerBlock.POCs) poc.Invalidate();
			if (total > 0 && mSamples >= total) StopDF();
			else if (triggered && CurrentTest != null) CurrentTest.StopDF();
		}
	}

	/// <summary>Reads stored samples of a channel between two times.</summary>
	public class SynchronousDataGetter
	{
		readonly ChannelBase mChannel;
		readonly SampleTime mStart, mEnd;
		public SynchronousDataGetter(ChannelBase channel, SampleTime start, SampleTime end) { mChannel = channel; mStart = start; mEnd = end; }

		public float[] RetrieveData()
		{
			int a = Math.Max(0, (int)mStart.Samples), b = Math.Min(mChannel.Data.Count, (int)mEnd.Samples);
			return b <= a ? new float[0] : mChannel.Data.GetRange(a, b - a).ToArray();
		}
	}

	public class SignalCharacteristics
	{
		public float mMaxSampleValue;
		public float mMinSampleValue;
	}

	public static class SignalUtilities
	{
		public static SignalCharacteristics CalculateSignalCharacteristics(SampleTime start, SampleTime end, ChannelBase channel)
		{
			float[] d = new SynchronousDataGetter(channel, start, end).RetrieveData();
			SignalCharacteristics sc = new SignalCharacteristics();
			if (d.Length == 0) return sc;
			sc.mMaxSampleValue = float.MinValue; sc.mMinSampleValue = float.MaxValue;
			foreach (float f in d) { sc.mMaxSampleValue = Math.Max(sc.mMaxSampleValue, f); sc.mMinSampleValue = Math.Min(sc.mMinSampleValue, f); }
			return sc;
		}
	}

	/// <summary>A filter on the samples of one path; each path runs its own copy.</summary>
	public abstract class DFFilterBase
	{
		public string InstanceName { get; set; }
		public abstract double Process(double x);
		/// <summary>How the filter changes the range of the values it is given.</summary>
		public virtual void AdjustRange(ref double lo, ref double hi) { }
		protected virtual void Reset() { }
		internal DFFilterBase Fresh() { DFFilterBase f = (DFFilterBase)MemberwiseClone(); f.Reset(); return f; }
	}

	/// <summary>A windowed-sinc FIR filter.</summary>
	public class FilterNTap1 : DFFilterBase
	{
		public enum ENTapFilterType { LowPass, kLowPass = LowPass, LOW_PASS = LowPass }
		public enum EFilterWindowType { Boxcar, Hamming, Hanning, Blackman, BlackmanHarris, BOXCAR = Boxcar, kHanningWindow = Hanning, BLACKMAN = Blackman, bkmannharrisNohalfcos = BlackmanHarris }
		public int NumTaps { get; set; } = 101;
		public ENTapFilterType NTapFilterType { get; set; }
		public EFilterWindowType WindowType { get; set; } = EFilterWindowType.Hamming;
		public double CutoffFreq { get; set; } = 1.0;
		public bool DumpFilterKernel { get; set; }
		double[] mKernel, mHistory;
		int mPos;

		protected override void Reset() { mKernel = null; }

		double Window(int i, int n)
		{
			double x = 2 * Math.PI * i / (n - 1);
			switch (WindowType)
			{
				case EFilterWindowType.Boxcar: return 1;
				case EFilterWindowType.Hanning: return 0.5 - 0.5 * Math.Cos(x);
				case EFilterWindowType.Blackman: return 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
				case EFilterWindowType.BlackmanHarris: return 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
				default: return 0.54 - 0.46 * Math.Cos(x);
			}
		}

		void MakeKernel()
		{
			int n = Math.Max(1, NumTaps);
			double fc = CutoffFreq / DFController.Get().SampleRate, sum = 0;
			mKernel = new double[n];
			for (int i = 0; i < n; i++)
			{
				double m = i - (n - 1) / 2.0;
				mKernel[i] = (m == 0 ? 2 * fc : Math.Sin(2 * Math.PI * fc * m) / (Math.PI * m)) * (n > 1 ? Window(i, n) : 1);
				sum += mKernel[i];
			}
			for (int i = 0; i < n; i++) mKernel[i] /= sum;
			if (DumpFilterKernel) Console.Error.WriteLine(InstanceName + " kernel: " + string.Join(" ", mKernel));
			mHistory = new double[n];
			mPos = 0;
		}

		public override double Process(double x)
		{
			if (mKernel == null) MakeKernel();
			int n = mKernel.Length;
			mHistory[mPos] = x;
			double y = 0;
			for (int i = 0, j = mPos; i < n; i++, j = j == 0 ? n - 1 : j - 1) y += mKernel[i] * mHistory[j];
			mPos = (mPos + 1) % n;
			return y;
		}
	}
}
