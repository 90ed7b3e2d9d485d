// Stand-in for the host EMG program's data-flow library (namespace DF), configuration side:
// the saved test configuration, its sensors and their channel data path descriptions, the
// acquisition device's subsystems and channels, and synthesized trajectories.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Base;

namespace DF
{
	[Serializable]
	public class TestConfigurationDescriptor
	{
		/// <summary>A new configuration is for the database's first subject and operator.</summary>
		public TestConfigurationDescriptor()
		{
			foreach (DBUserItem u in DB.Get().UserCollection)
			{
				if (Subject == null && u.IsSubject) Subject = u;
				if (Operator == null && u.IsOperator) Operator = u;
			}
		}

		public string Name { get; set; }
		public PipelineConfigurationCollection PCC { get; set; } = new PipelineConfigurationCollection();
		public long PCCKey { get; set; } = -1;
		public List<string> MetaTags { get; set; } = new List<string>();
		public Image Emblem { get; set; }
		public DBUserItem Operator { get; set; }
		public DBUserItem Subject { get; set; }
		public string PrimaryInputSSName { get; set; }
		public int SampleRate { get; set; } = 2000;
		/// <summary>Seconds; the controller stops a repetition after it (0: no limit).</summary>
		public int RepDuration { get; set; }

		/// <summary>Writes a stored configuration to a file the user picks.</summary>
		public static void ExportConfiguration(DBTestDescriptionConfig tdc, TestConfigurationDescriptor tcd)
		{
			using (SaveFileDialog d = new SaveFileDialog { FileName = tdc.Name + ".cfg", Filter = "Test configurations (*.cfg)|*.cfg|All files|*.*" })
			{
				if (d.ShowDialog(Sysout.MF) != DialogResult.OK) return;
				using (FileStream fs = File.Create(d.FileName))
					new BinaryFormatter().Serialize(fs, tcd);
			}
		}

		/// <summary>Reads a configuration file the user picks into the database, under a name no other configuration of the test has.</summary>
		public static void ImportConfiguration(TestDefinitionBase test)
		{
			using (OpenFileDialog d = new OpenFileDialog { Filter = "Test configurations (*.cfg)|*.cfg|All files|*.*" })
			{
				if (d.ShowDialog(Sysout.MF) != DialogResult.OK) return;
				TestConfigurationDescriptor tcd;
				try
				{
					using (FileStream fs = File.OpenRead(d.FileName))
						tcd = (TestConfigurationDescriptor)new BinaryFormatter().Deserialize(fs);
				}
				catch (Exception ex) when (ex is SerializationException || ex is InvalidCastException)
				{
					MessageBox.Show(Sysout.MF, d.FileName + " is not an exported test configuration.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				string name = tcd.Name;
				for (int i = 2; test.TestDescription.GetConfigsOwned(tcd.Name).Count > 0; i++)
					tcd.Name = name + " (" + i + ")";
				new DBTestDescriptionConfig { Name = tcd.Name, TestDescriptionKey = test.TestDescription.Key, ConfigObject = tcd }.CommitModifications();
			}
		}
	}

	[Serializable]
	public class SensorList : List<SensorBase> { }

	[Serializable]
	public class PipelineConfigurationCollection
	{
		public string Name { get; set; }
		public long DBKey { get; set; } = -1;
		public SensorList Sensors { get; } = new SensorList();

		public void AddSensor(SensorBase sensor, string subsystemName, int numChannels) { AddSensor(sensor, subsystemName, numChannels, -1); }

		/// <summary>Allocates numChannels free channels of the subsystem to the sensor; throws when there are not enough.</summary>
		public void AddSensor(SensorBase sensor, string subsystemName, int numChannels, int forcedSampleSource)
		{
			InputSubsystemBase ss = DFController.Get().DFHardwareInputBlock.SSForName(subsystemName);
			if (ss == null) throw new DataFlowStuff.DataflowException("No input device \"" + subsystemName + "\" is selected.");
			List<InputBlockChannel> free = new List<InputBlockChannel>();
			foreach (InputBlockChannel c in ss.MyChannels())
				if (free.Count < numChannels && SensorOn(c.Name) == null) free.Add(c);
			if (free.Count < numChannels) throw new DataFlowStuff.DataflowException("The device has no free channels left for " + numChannels + " more.");
			sensor.OwnedCDPDs.Clear();
			foreach (InputBlockChannel c in free) sensor.OwnedCDPDs.Add(new CDPDescription(sensor, c.Name));
			Sensors.Add(sensor);
		}

		public void RemoveSensor(SensorBase sensor) { Sensors.Remove(sensor); }

		/// <summary>Points each channel data path description back at the sensor that owns it.</summary>
		public void RefreshSensorRefs()
		{
			foreach (SensorBase s in Sensors)
				foreach (CDPDescription d in s.OwnedCDPDs) d.Sensor = s;
		}

		public SensorBase SensorOn(string channelName)
		{
			foreach (SensorBase s in Sensors)
				foreach (CDPDescription d in s.OwnedCDPDs)
					if (d.ChannelName == channelName) return s;
			return null;
		}

		/// <summary>One row per channel: name, sensor icon, sensor name, colour, gain, AC couple, line noise reject, motion artifact.</summary>
		public IEnumerable<object[]> SensorsOnChannel(InputSubsystemBase ss)
		{
			foreach (InputBlockChannel c in ss.MyChannels())
			{
				SensorBase s = SensorOn(c.Name);
				yield return new object[] { c.DisplayName, s == null ? null : ((IEMGSnapIn)s).Description.Icon, s == null ? "" : s.UserAssignedName,
					s == null ? Color.Empty : s.ColorFamily, c.ExternalGain.ToString(CultureInfo.InvariantCulture), c.AcCoupleValue, c.LineNoiseReject, c.MotionArtifactSupress };
			}
		}

		public void ClearAllOutputMappings() { }
	}

	[Serializable]
	public class SensorBase : IEMGSnapIn
	{
		readonly SnapInDescription mDescription;
		public SensorBase(string typeName, int numChannels, string units)
		{
			Name = typeName;
			NumChannels = numChannels;
			mUnits = units;
			mDescription = new SnapInDescription(typeName, typeName) { Icon = new Bitmap(16, 16) };
			UserAssignedName = typeName;
		}
		readonly string mUnits;
		public SnapInDescription Description { get { return mDescription; } }
		public string UserAssignedName { get; set; }
		public string Name { get; }
		public Color ColorFamily { get; set; } = Color.Blue;
		public int NumChannels { get; }
		public List<CDPDescription> OwnedCDPDs { get; } = new List<CDPDescription>();
		public long CalibrationRecordKey { get; set; } = -1;
		public bool SameUserAssignedNameAs(SensorBase other) { return other != null && other.UserAssignedName == UserAssignedName; }
		public string Units() { return mUnits; }
		public string UnitsShort(ChannelBase chan) { return mUnits; }
		public override string ToString() { return UserAssignedName; }
	}

	[Serializable] public class SensorEMG : SensorBase { public SensorEMG() : base("EMG Sensor", 1, "V") { } }
	[Serializable] public class SensorForce : SensorBase { public SensorForce() : base("Force Sensor", 1, "N") { } }
	/// <summary>A four-channel surface EMG array.</summary>
	[Serializable] public class SensorWelrilix : SensorBase { public SensorWelrilix() : base("Array Sensor", 4, "V") { } }

	/// <summary>A channel generated from a trajectory rather than acquired.</summary>
	[Serializable]
	public class SensorSynthesizedWaveform : SensorBase
	{
		public SensorSynthesizedWaveform() : base("Synthesized Waveform", 1, "%") { }
		public SyntheticWaveformDescriptor SWD { get; set; }
	}

	/// <summary>Describes one channel of a sensor: the hardware channel it is acquired on.</summary>
	[Serializable]
	public class CDPDescription
	{
		public CDPDescription(SensorBase sensor, string channelName) { Sensor = sensor; ChannelName = channelName; }
		public SensorBase Sensor { get; set; }
		public string ChannelName { get; }
		public InputBlockChannel IChan { get { return DFController.Get().DFHardwareInputBlock.ChannelForName(ChannelName); } }
		/// <summary>A new path for this channel each call.</summary>
		public ChannelDataPath MakeCDP() { return new ChannelDataPath(this); }
	}

	public enum EDFChannelDataType { Analog, Digital, Synthesized }

	public interface IStartTriggerProvider { string StartTriggerProviderName(); }
	public interface IStopTriggerProvider { string StopTriggerProviderName(); }

	/// <summary>One channel of the acquisition device, with its front-end settings.</summary>
	public class InputBlockChannel
	{
		internal InputBlockChannel(InputSubsystemBase ss, int index) { Subsystem = ss; Index = index; Name = ss.Name + "/" + index; }
		public InputSubsystemBase Subsystem { get; }
		public int Index { get; }
		public string Name { get; }
		public string DisplayName { get { return "Ch " + (Index + 1); } }
		public string FullDisplayName { get { return Subsystem.DeviceName + " " + DisplayName; } }
		/// <summary>True when a sensor of the current test's configuration uses this channel.</summary>
		public bool Allocated
		{
			get
			{
				TestConfigurationDescriptor tcd = DFController.Get().CurrentTest == null ? null : DFController.Get().CurrentTest.TCD;
				return tcd != null && tcd.PCC.SensorOn(Name) != null;
			}
		}
		internal bool AcCoupleValue;
		public bool AcCouple
		{
			get { return AcCoupleValue; }
			set { if (!Subsystem.SupportsAcCoupling) throw new NotSupportedException("AC coupling is not supported by " + Subsystem.DeviceName); AcCoupleValue = value; }
		}
		public bool LineNoiseReject { get; set; }
		public bool MotionArtifactSupress { get; set; }
		public double ExternalGain { get; set; } = 1.0;
		public float ExternalOffset { get; set; }
	}

	public class InputSubsystemBase
	{
		readonly List<InputBlockChannel> mChannels = new List<InputBlockChannel>();
		protected InputSubsystemBase(string name, string deviceName, EDFChannelDataType type, int channels)
		{
			Name = name; DeviceName = deviceName; ChannelType = type;
			for (int i = 0; i < channels; i++) mChannels.Add(new InputBlockChannel(this, i));
		}
		public string Name { get; }
		public string DeviceName { get; }
		public EDFChannelDataType ChannelType { get; }
		internal virtual bool SupportsAcCoupling { get { return false; } }
		public IEnumerable<InputBlockChannel> MyChannels() { return mChannels; }
	}

	/// <summary>The analog input subsystem of the acquisition device.</summary>
	public class DaqMxAInSS : InputSubsystemBase, IStartTriggerProvider, IStopTriggerProvider
	{
		public DaqMxAInSS(string name, int channels) : base(name, "Analog Input Device", EDFChannelDataType.Analog, channels) { }
		internal override bool SupportsAcCoupling { get { return true; } }
		public string StartTriggerProviderName() { return Name + " start trigger"; }
		public string StopTriggerProviderName() { return Name + " stop trigger"; }
	}

	/// <summary>Generates the channels of synthesized sensors from their trajectories.</summary>
	public class SynthesizedDataSourceSS : InputSubsystemBase
	{
		public SynthesizedDataSourceSS(string name, int channels) : base(name, "Synthesizer", EDFChannelDataType.Synthesized, channels) { }
		public bool StreamData { get; set; }
		public InputSubsystemBase MasterTimeSubsystem { get; set; }
		public float Vmax { get; set; } = 1.0f;
	}

	public enum ESynthesizedWaveformType { Linear }

	/// <summary>A piece of a trajectory; times are fractions (0..1) of the run, values fractions of the MVC.</summary>
	[Serializable]
	public class WaveformSegment
	{
		public ESynthesizedWaveformType WaveformType { get; set; }
		public float V1 { get; set; }
		public float V2 { get; set; }
		public double T1 { get; set; }
		public double T2 { get; set; }
	}

	/// <summary>
	/// A trajectory. Its file holds one point a line, "time value": the time a fraction (0..1) of
	/// the run, the value a fraction of the MVC; lines starting with # are comments. Consecutive
	/// points are joined by straight segments.
	/// </summary>
	[Serializable]
	public class SyntheticWaveformDescriptor
	{
		public List<WaveformSegment> Segments { get; } = new List<WaveformSegment>();

		public static SyntheticWaveformDescriptor ReadFromFile(string path)
		{
			SyntheticWaveformDescriptor swd = new SyntheticWaveformDescriptor();
			double lastT = double.NaN; float lastV = 0;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2) throw new FormatException("A trajectory line needs a time and a value: " + line);
				double t = double.Parse(parts[0], CultureInfo.InvariantCulture);
				float v = float.Parse(parts[1], CultureInfo.InvariantCulture);
				if (t < 0 || t > 1 || (!double.IsNaN(lastT) && t < lastT)) throw new FormatException("Trajectory times must rise from 0 to 1: " + line);
				if (!double.IsNaN(lastT)) swd.Segments.Add(new WaveformSegment { V1 = lastV, V2 = v, T1 = lastT, T2 = t });
				lastT = t; lastV = v;
			}
			if (swd.Segments.Count == 0) throw new FormatException("A trajectory needs at least two points.");
			return swd;
		}

		/// <summary>The value at fraction f of the run.</summary>
		public float ValueAt(double f)
		{
			foreach (WaveformSegment s in Segments)
				if (f >= s.T1 && f <= s.T2)
					return s.T2 > s.T1 ? (float)(s.V1 + (s.V2 - s.V1) * (f - s.T1) / (s.T2 - s.T1)) : s.V2;
			return Segments.Count == 0 ? 0 : (f < Segments[0].T1 ? Segments[0].V1 : Segments[Segments.Count - 1].V2);
		}

		/// <summary>The fraction of the run that AddInitialDelay made flat.</summary>
		double mLeadIn;

		/// <summary>Moves the segments from index first on.</summary>
		void Rescale(double scale, double shift, int first)
		{
			foreach (WaveformSegment s in Segments.GetRange(first, Segments.Count - first)) { s.T1 = s.T1 * scale + shift; s.T2 = s.T2 * scale + shift; }
		}

		/// <summary>Makes the first delaySec of a run of runTime seconds flat, the trajectory following in the rest.</summary>
		public void AddInitialDelay(int delaySec, int runTime)
		{
			if (delaySec <= 0 || runTime <= delaySec) return;
			double d = (double)delaySec / runTime;
			Rescale(1 - d, d, 0);
			float v = Segments.Count == 0 ? 0 : Segments[0].V1;
			Segments.Insert(0, new WaveformSegment { V1 = v, V2 = v, T1 = 0, T2 = d });
			mLeadIn = d;
		}

		/// <summary>Makes the last delaySec of a run of runTime seconds flat, the trajectory coming before; a lead-in keeps its length.</summary>
		public void AddEndingDelay(int delaySec, int runTime)
		{
			if (delaySec <= 0 || runTime <= delaySec) return;
			double d = (double)delaySec / runTime, scale = (1 - d - mLeadIn) / (1 - mLeadIn);
			Rescale(scale, mLeadIn * (1 - scale), mLeadIn > 0 ? 1 : 0);
			float v = Segments.Count == 0 ? 0 : Segments[Segments.Count - 1].V2;
			Segments.Add(new WaveformSegment { V1 = v, V2 = v, T1 = 1 - d, T2 = 1 });
		}

		/// <summary>Seconds, in a run of runTime seconds, before the trajectory first changes.</summary>
		public double FindInitialQuiescentRegion(float runTime)
		{
			foreach (WaveformSegment s in Segments)
				if (s.V1 != s.V2 || (Segments.Count > 0 && s.V1 != Segments[0].V1)) return s.T1 * runTime;
			return runTime;
		}
	}
}
