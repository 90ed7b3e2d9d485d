using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DF;
using Utilities;

namespace CydeTec.WelrilixTaskRun
{
	/// <summary>
	/// The signal quality of the array's channels and how closely the subject followed the
	/// target, over the analysed part of a run. The measures:
	/// - Amplitude: RMS of the channel over the window.
	/// - Noise: RMS of the second differences divided by sqrt(6), which is the standard deviation
	///   of white noise added to a signal that changes slowly from sample to sample.
	/// - SNR: 20 log10(amplitude / noise), in dB.
	/// - Quality: 100 x (1 - noise / amplitude), from 0 to 100; a noisier channel scores lower.
	/// - Tracking error: RMS of (feedback - target), in % MVC.
	/// - Correlation: Pearson's r between the feedback and the target.
	/// </summary>
	public class DIDisplayForm : Form
	{
		private CydeTecMain mMainTest;
		private ListView listViewQuality;
		private Label labelSummary;
		private Button buttonDetails;

		public DIDisplayForm(CydeTecMain mainTest)
		{
			mMainTest = mainTest;
			InitializeComponent();
		}

		public double[] Quality { get; private set; }
		public double TrackingError { get; private set; }
		public double Correlation { get; private set; }

		/// <summary>
		/// Computes the measures from start + offset to end; false when there is no data there.
		/// </summary>
		public bool ComputeDIFor(SampleTime start, SampleTime end, ChannelBase[] channels, ChannelBase feedback, ChannelBase trajectory, SampleTime offset)
		{
			SampleTime from = new SampleTime(start.Samples + offset.Samples);
			Quality = new double[channels.Length];
			listViewQuality.Items.Clear();
			for (int i = 0; i < channels.Length; i++)
			{
				float[] d = channels[i] == null ? new float[0] : new SynchronousDataGetter(channels[i], from, end).RetrieveData();
				if (d.Length < 3) return false;
				double sum = 0, sumD2 = 0;
				for (int j = 0; j < d.Length; j++)
				{
					sum += d[j] * (double)d[j];
					if (j >= 2)
					{
						double d2 = d[j] - 2.0 * d[j - 1] + d[j - 2];
						sumD2 += d2 * d2;
					}
				}
				double amplitude = Math.Sqrt(sum / d.Length);
				double noise = Math.Sqrt(sumD2 / (d.Length - 2) / 6.0);
				Quality[i] = amplitude > 0 ? Math.Max(0, Math.Min(100, 100 * (1 - noise / amplitude))) : 0;
				ListViewItem item = new ListViewItem(channels[i].OriginChannel == null ? "Channel " + (i + 1) : channels[i].OriginChannel.FullDisplayName);
				item.SubItems.Add(Quality[i].ToString("0", CultureInfo.CurrentCulture));
				item.SubItems.Add(amplitude.ToString("G4", CultureInfo.CurrentCulture));
				item.SubItems.Add(noise.ToString("G4", CultureInfo.CurrentCulture));
				item.SubItems.Add(noise > 0 ? (20 * Math.Log10(amplitude / noise)).ToString("0.0", CultureInfo.CurrentCulture) : "-");
				listViewQuality.Items.Add(item);
			}

			float[] fb = feedback == null ? new float[0] : new SynchronousDataGetter(feedback, from, end).RetrieveData();
			float[] tg = trajectory == null ? new float[0] : new SynchronousDataGetter(trajectory, from, end).RetrieveData();
			int n = Math.Min(fb.Length, tg.Length);
			double se = 0, mf = 0, mt = 0;
			for (int j = 0; j < n; j++) { se += (fb[j] - tg[j]) * (double)(fb[j] - tg[j]); mf += fb[j]; mt += tg[j]; }
			TrackingError = n > 0 ? Math.Sqrt(se / n) : double.NaN;
			double cov = 0, vf = 0, vt = 0;
			if (n > 0) { mf /= n; mt /= n; }
			for (int j = 0; j < n; j++) { cov += (fb[j] - mf) * (tg[j] - mt); vf += (fb[j] - mf) * (fb[j] - mf); vt += (tg[j] - mt) * (tg[j] - mt); }
			Correlation = vf > 0 && vt > 0 ? cov / Math.Sqrt(vf * vt) : double.NaN;

			double mean = 0;
			foreach (double q in Quality) mean += q;
			mean /= Quality.Length;
			labelSummary.Text = "Signal quality " + mean.ToString("0") + " of 100" +
				(n > 0 ? "; tracking error " + TrackingError.ToString("0.0") + " % MVC, correlation " + Correlation.ToString("0.00") : "");
			ShowDetails(((WelrilixUserPrefs)mMainTest.TestSpecificPrefs).AlwaysShowSignalQualityDetails);
			return true;
		}

		private void ShowDetails(bool show)
		{
			listViewQuality.Visible = show;
			buttonDetails.Visible = !show;
			ClientSize = new Size(520, show ? 300 : 110);
		}

		private void InitializeComponent()
		{
			Text = "Signal Quality";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			labelSummary = new Label();
			labelSummary.Dock = DockStyle.Top;
			labelSummary.Height = 40;
			labelSummary.TextAlign = ContentAlignment.MiddleLeft;
			listViewQuality = new ListView();
			listViewQuality.Dock = DockStyle.Fill;
			listViewQuality.View = View.Details;
			listViewQuality.Columns.Add("Channel", 160);
			listViewQuality.Columns.Add("Quality", 70);
			listViewQuality.Columns.Add("Amplitude", 90);
			listViewQuality.Columns.Add("Noise", 90);
			listViewQuality.Columns.Add("SNR (dB)", 80);
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			buttonDetails = new Button();
			buttonDetails.Text = "Details";
			buttonDetails.Click += delegate { ShowDetails(true); };
			buttons.Controls.Add(ok);
			buttons.Controls.Add(buttonDetails);
			Controls.Add(listViewQuality);
			Controls.Add(labelSummary);
			Controls.Add(buttons);
			AcceptButton = ok;
		}
	}
}
