// Stand-in for the host EMG program's plotting outputs (namespace DF): containers that draw the
// samples their outputs receive, with a time axis and two draggable markers. A plain drawing,
// not the host's renderer; the audio output plays nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base;
using Utilities;

namespace DF
{
	public class MarkerChangedEventArgs : EventArgs
	{
		public XMarker.EXMarkerState mState;
	}

	public class XMarker
	{
		public enum EXMarkerState { Moving, AtRest }
		public delegate void MarkerChangedEventHandler(object sender, MarkerChangedEventArgs e);
		public event MarkerChangedEventHandler MarkerChanged;
		public SampleTime Time { get; set; }
		internal void RaiseChanged(EXMarkerState state)
		{
			if (MarkerChanged != null) MarkerChanged(this, new MarkerChangedEventArgs { mState = state });
		}
	}

	/// <summary>The visible time window of a container, in samples.</summary>
	public class TimeAxis
	{
		public XMarker LM { get; } = new XMarker();
		public XMarker RM { get; } = new XMarker();
		/// <summary>The time of the first sample on the axis.</summary>
		public double FirstTime { get { return 0; } }
		/// <summary>The first time shown.</summary>
		double mViewStart, mSpan = 5.0 * DFController.Get().SampleRate, mZoom;
		/// <summary>The samples of the record that a stopped flow shows whole, until the next start (0: none).</summary>
		internal double Record;
		internal double ViewStart { get { return Record > 0 ? 0 : mViewStart; } set { mViewStart = value; } }
		/// <summary>The samples shown: a set window, or after SetZoomFactor that share of the whole repetition.</summary>
		public double Span
		{
			get
			{
				if (Record > 0) return Record;
				if (mZoom <= 0) return mSpan;
				DFController df = DFController.Get();
				return Math.Max(1, (df.RepSamples > 0 ? df.RepSamples : df.CurrentDFTime.Samples) / mZoom);
			}
			internal set { mSpan = value; mZoom = 0; Record = 0; }
		}
		internal bool Fitted;

		/// <summary>A factor of 1 shows the whole repetition: its RepDuration when set, else what has been acquired.</summary>
		public void SetZoomFactor(double factor, bool keepPosition, SampleTime at, bool raiseEvents)
		{
			mZoom = Math.Max(factor, 1e-6);
			Fitted = false;
			if (!keepPosition) ViewStart = at.Samples;
		}

		public void ZoomToFit(SampleTime start, SampleTime end, bool raiseEvents)
		{
			ViewStart = start.Samples;
			Span = Math.Max(1, end.Samples - start.Samples);
			Fitted = true;
		}
	}

	public class YAxis
	{
		public double FirstSampleValue { get; private set; } = -1;
		public double LastSampleValue { get; private set; } = 1;
		public double WholeSampleValueRange { get { return LastSampleValue - FirstSampleValue; } }
		public bool Autoscale { get; private set; }
		public void SetNewSampleValues(double first, double last, bool autoscale)
		{
			FirstSampleValue = first; LastSampleValue = last; Autoscale = autoscale;
		}
	}

	public class PipelineOutputBase
	{
		public string Name { get; set; }
		public object MainPort { get { return this; } }
		public DrawingParameters DrawingParameters { get; set; } = new DrawingParameters();
		/// <summary>How each source is drawn, in the order of Sources.</summary>
		internal List<DrawingParameters> CurveParameters = new List<DrawingParameters>();
		public YAxis BandYAxis { get; } = new YAxis();
		internal List<ChannelDataPath> Sources { get; } = new List<ChannelDataPath>();

		internal List<float> Data
		{
			get { return Sources.Count == 0 || Sources[0].OutputChannel == null ? null : Sources[0].OutputChannel.Data; }
		}

		internal float Y(float v, Rectangle r)
		{
			double lo = BandYAxis.FirstSampleValue, hi = BandYAxis.LastSampleValue;
			if (hi <= lo) hi = lo + 1;
			return (float)(r.Bottom - (v - lo) / (hi - lo) * r.Height);
		}

		/// <summary>Draws the samples of each source in the visible time window as a curve.</summary>
		internal virtual void Draw(Graphics g, Rectangle r, TimeAxis ta)
		{
			for (int s = 0; s < Sources.Count; s++)
			{
				List<float> d = Sources[s].OutputChannel == null ? null : Sources[s].OutputChannel.Data;
				if (d == null || d.Count < 2) continue;
				if (BandYAxis.Autoscale)
				{
					float max = 0;
					for (int i = Math.Max(0, d.Count - 2000); i < d.Count; i++) max = Math.Max(max, Math.Abs(d[i]));
					if (max > BandYAxis.LastSampleValue) BandYAxis.SetNewSampleValues(BandYAxis.FirstSampleValue < 0 ? -max : BandYAxis.FirstSampleValue, max, true);
				}
				int a = Math.Max(0, (int)ta.ViewStart), b = Math.Min(d.Count, (int)(ta.ViewStart + ta.Span));
				if (b - a < 2) continue;
				int step = Math.Max(1, (b - a) / Math.Max(1, r.Width));
				List<PointF> pts = new List<PointF>();
				for (int i = a; i < b; i += step) pts.Add(new PointF(r.Left + (float)((i - ta.ViewStart) / ta.Span * r.Width), Y(d[i], r)));
				if (pts.Count < 2) continue;
				using (Pen p = new Pen(CurveParameters[s].LineColor, CurveParameters[s].Thickness)) g.DrawLines(p, pts.ToArray());
			}
		}
	}

	public class POPlotCurve : PipelineOutputBase { }
	public class POPlotCurveHWAcc : PipelineOutputBase { }
	/// <summary>Plays the signal on the speakers in the host; silent here.</summary>
	public class POAudioOutput : PipelineOutputBase { }

	/// <summary>A bar as high as the latest sample, with an optional target bar.</summary>
	public class POBarGraph : PipelineOutputBase
	{
		public bool ShowDragBar { get; set; }
		public float DragBarValue { get; set; }

		internal override void Draw(Graphics g, Rectangle r, TimeAxis ta)
		{
			List<float> d = Data;
			float y0 = Y((float)Math.Max(0, BandYAxis.FirstSampleValue), r);
			if (d != null && d.Count > 0)
			{
				float v = d[d.Count - 1];
				if (BandYAxis.Autoscale && v > BandYAxis.LastSampleValue) BandYAxis.SetNewSampleValues(BandYAxis.FirstSampleValue, v, true);
				float y = Y(v, r);
				using (SolidBrush b = new SolidBrush(CurveParameters[0].LineColor))
					g.FillRectangle(b, r.Left + r.Width / 4, Math.Min(y, y0), r.Width / 2, Math.Abs(y0 - y));
			}
			if (ShowDragBar)
				using (Pen p = new Pen(Color.Red, 3))
					g.DrawLine(p, r.Left, Y(DragBarValue, r), r.Right, Y(DragBarValue, r));
		}
	}

	/// <summary>A plot area: its outputs each get a band; it follows the data flow's time.</summary>
	public class PipelineOutputContainerBase : UserControl
	{
		XMarker mDragging;
		public PipelineOutputContainerBase()
		{
			DoubleBuffered = true;
			BackColor = Color.White;
		}
		public TimeAxis TimeAxis { get; } = new TimeAxis();
		internal List<PipelineOutputBase> Outputs { get; } = new List<PipelineOutputBase>();

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DFController df = DFController.Get();
			if (df.DataFlowing && !TimeAxis.Fitted) TimeAxis.ViewStart = Math.Max(0, df.CurrentDFTime.Samples - TimeAxis.Span);
			// the audio output draws nothing, so it takes no band
			List<PipelineOutputBase> drawn = Outputs.FindAll(o => !(o is POAudioOutput));
			int bands = Math.Max(1, drawn.Count);
			for (int i = 0; i < drawn.Count; i++)
			{
				Rectangle r = new Rectangle(0, i * Height / bands, Width, Height / bands);
				if (drawn[i].DrawingParameters != null && drawn[i].DrawingParameters.BackColor != Color.Empty)
					using (SolidBrush b = new SolidBrush(drawn[i].DrawingParameters.BackColor)) e.Graphics.FillRectangle(b, r);
				drawn[i].Draw(e.Graphics, r, TimeAxis);
			}
			foreach (XMarker m in new[] { TimeAxis.LM, TimeAxis.RM })
				if (m.Time.Samples > 0) e.Graphics.DrawLine(Pens.DarkGreen, X(m.Time.Samples), 0, X(m.Time.Samples), Height);
		}

		float X(double t) { return (float)((t - TimeAxis.ViewStart) / TimeAxis.Span * Width); }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			foreach (XMarker m in new[] { TimeAxis.LM, TimeAxis.RM })
				if (Math.Abs(X(m.Time.Samples) - e.X) < 5) mDragging = m;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (mDragging == null) return;
			mDragging.Time = new SampleTime(TimeAxis.ViewStart + (double)e.X / Math.Max(1, Width) * TimeAxis.Span);
			mDragging.RaiseChanged(XMarker.EXMarkerState.Moving);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (mDragging == null) return;
			XMarker m = mDragging;
			mDragging = null;
			m.RaiseChanged(XMarker.EXMarkerState.AtRest);
		}
	}

	public class ScrollingPOC : PipelineOutputContainerBase
	{
		TimeZoomPanControls mZoom;
		public bool MultiColumn { get; set; }
		/// <summary>Zoom controls shared with other containers, so their time axes move together.</summary>
		public TimeZoomPanControls TimeZoomPanControls
		{
			get { return mZoom; }
			set { mZoom = value; if (value != null) value.Containers.Add(this); }
		}
	}

	public class SubjectPOC : PipelineOutputContainerBase { }
	public class SubjectCurvePOC : PipelineOutputContainerBase { }

	/// <summary>Zoom buttons for the time axes of several containers.</summary>
	public class TimeZoomPanControls : FlowLayoutPanel
	{
		internal List<PipelineOutputContainerBase> Containers { get; } = new List<PipelineOutputContainerBase>();
		public TimeZoomPanControls()
		{
			Height = 30;
			foreach (string s in new[] { "-", "+" })
			{
				Button b = new Button { Text = s, Width = 30 };
				double factor = s == "+" ? 0.5 : 2.0;
				b.Click += delegate
				{
					foreach (PipelineOutputContainerBase c in Containers) { c.TimeAxis.Span *= factor; c.Invalidate(); }
				};
				Controls.Add(b);
			}
		}
	}
}
