/*
 * Streams every sensor's channels for monitoring, except sensors of type SensorWelrilix.
 * ConfigureThePipe makes one CDP per CDP description and gives each its own curve on a scrolling
 * operator container. For the sensor named by SensorForFeedback, the plot style decides the extra
 * steps: any style but Raw adds RMS to that CDP, and Overlaid adds a second, unfiltered ".raw" CDP
 * drawn into the same output in a contrasting colour. That sensor also feeds a bar graph on the
 * subject container, whose axis is pinned to start at zero after PrepForRun. PreStartDF tags the
 * run as SetupMonitoring and makes it a preview run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataflowException = DataFlowStuff.DataflowException;

using EW4App;

using Utilities;

namespace CydeTec.WelrilixTaskRun
{
	// aka "Stream Data" or just plain "Task"
	public class WelrilixSetupMonitoringTR : WelrilixTaskRunner
	{
		private System.ComponentModel.IContainer components;

		public WelrilixSetupMonitoringTR()
		{
		}

		public WelrilixSetupMonitoringTR(CydeTecMain mainTest, WelrilixSetupMonitoringTaskSettings settings)
			:	base(mainTest, settings)
		{
			InitializeComponent();
		}

		public override bool ConfigureThePipe()
		{
			base.ConfigureThePipe();	// call base class first (applies prefs, hides debug plots, etc)

			DF.TestConfigurationDescriptor		tcd		= mMainTest.TCD;		// shorthand
			DF.PipelineConfigurationCollection	pcc		= mMainTest.TCD.PCC;	// shorthand

			WelrilixSetupMonitoringTaskSettings	settings		= (WelrilixSetupMonitoringTaskSettings)mSettings;

			// POCs
			DF.ScrollingPOC						operPOC		= new DF.ScrollingPOC();
			DF.SubjectPOC						subjPOC		= new DF.SubjectPOC();
			DF.PipelineOutputBase				poSubject	= null;

			// pipe
			DF.DFController.Get().DFInputFilterStackBlock.ClearStack();
			DF.DFController.Get().DFOutputFilterStackBlock.ClearStack();

			// The feedback sensor is the only one that gets RMS, the overlaid copy and the bar
			// graph.
			DF.SensorBase	streamSensor									= settings.SensorForFeedback;

			foreach (DF.SensorBase s in pcc.Sensors)
			{
				foreach (DF.CDPDescription cdpd in s.OwnedCDPDs)
				{
					// Skipping happens before any CDP is made, so such a sensor has no curve, no
					// bar graph and no CDP.
					if (s is DF.SensorWelrilix)	// for PR, exclude loading the welrilix driver class
						continue;

					DF.ChannelDataPath				rawCDP		= cdpd.MakeCDP();

					DF.ChannelDataPath				unfilteredCDP		= null;		// only created in Overlaid mode
					// In every mode except Raw, RMS goes onto rawCDP itself, so the primary
					// curve of the feedback sensor is smoothed.
					if (settings.OperatorPlotStyle != WelrilixSetupMonitoringTaskSettings.PlotStyle.Raw && s.SameUserAssignedNameAs(streamSensor))	// setup RMS
					{
						// Each feedback CDP gets its own RMS instance in the input stack.
						EW4App.FilterSlidingRMS		rmsFilter	= WelrilixTaskRunner.MakeRMSFilter(settings.RMSWindowLength,settings.RMSWindowTimeUnit,tcd.SampleRate,settings.UseSlewRateLimiting);
					
						DF.DFFilterBase				rmsImpl	= DF.DFController.Get().DFInputFilterStackBlock.AddFilter(rmsFilter);

						rawCDP.InputFilterStackBlock.FilterInstances.Add(rmsImpl);
					}

					// in Overlaid mode, also make an unfiltered CDP
					if (settings.OperatorPlotStyle == WelrilixSetupMonitoringTaskSettings.PlotStyle.Overlaid && s.SameUserAssignedNameAs(streamSensor))
					{
						// A second CDP from the same description with no RMS carries the
						// unfiltered signal; the suffix keeps its name distinct.
						unfilteredCDP								= cdpd.MakeCDP();
						unfilteredCDP.Name							= unfilteredCDP.Name + ".raw";
					}

					
					DF.DFOutputManager				oman		= DF.DFController.Get().DFOutputManagerBlock;
					DF.POPlotCurveHWAcc				acquired	= new DF.POPlotCurveHWAcc();

					Base.DrawingParameters			dp1				= WelrilixTaskRunner.MakeCurvePoParams(this.mMainTest,s.ColorFamily);
					Base.DrawingParameters			dp2				= WelrilixTaskRunner.MakeCurveParams(s.ColorFamily);
		
					// One output per CDP on the operator container.
					DF.PipelineOutputBase			poOperator		= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,acquired,operPOC);
					DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operPOC);
					operPOC.Dock									= DockStyle.Fill;
		
					poOperator.DrawingParameters					= dp1;
					rawCDP.OutputManagerBlock.AddStrip(0,poOperator,poOperator.MainPort,dp2);

					if (unfilteredCDP != null)																	// "overlaid"
					{
						// The contrasting colour at 0.5 separates the unfiltered curve from the
						// RMS curve drawn in the same output.
						dp2											= WelrilixTaskRunner.MakeCurveParams(Utilities.Utilities.CalcContrastingColor(s.ColorFamily,0.5));
						unfilteredCDP.OutputManagerBlock.AddStrip(0,poOperator,poOperator.MainPort,dp2);		// Put the RMS and filtered on the same PO
		
						DF.DFController.Get().AddCDP(unfilteredCDP);
					}


					// The bar graph is fed from rawCDP, so it shows the RMS value in every mode
					// except Raw.
					if (s.SameUserAssignedNameAs(streamSensor))	// and do the bar graph
					{
						// add graph POC
						DF.POBarGraph				barOut		= new DF.POBarGraph();
		
						// If the feedback sensor has several CDP descriptions, poSubject ends up
						// holding the last one's output.
						poSubject								= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,barOut,subjPOC);
						DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(subjPOC);
						subjPOC.Dock							= DockStyle.Fill;
						
						poSubject.DrawingParameters				= dp1;
						rawCDP.OutputManagerBlock.AddStrip(0,poSubject,poSubject.MainPort,WelrilixTaskRunner.MakeCurveParams(s.ColorFamily));
					}

					DF.DFController.Get().AddCDP(rawCDP);
				}
			}

			this.panelOperatorPlotArea.Controls.Clear();
			this.panelOperatorPlotArea.Controls.Add(operPOC);
			this.panelSubjectPlotArea.Controls.Clear();
			this.panelSubjectPlotArea.Controls.Add(subjPOC);

			DF.DFController.Get().PrepForRun();

			// poSubject is null when no feedback CDP was made; otherwise the lower bound is set to
			// 0 and the current upper bound is kept.
			if (poSubject != null)
				poSubject.BandYAxis.SetNewSampleValues(0,poSubject.BandYAxis.LastSampleValue,true);

			WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[]{operPOC,subjPOC});

			return true;
		}

		public override void PreStartDF()
		{
			base.PreStartDF();

			mMainTest.RepRun.Props.Add("Type","SetupMonitoring");
			mMainTest.RepRun.CommitModifications();

			// Set after the "Type" property is committed and before the prompts are shown.
			mMainTest.IsPreviewRun					= true;

			this.ShowOperatorText("Inspect signals for line interference, movement artifact, and baseline noise.");
			this.ShowSubjectText("Follow test operator instructions");
		}


		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panelSubject.SuspendLayout();
			this.SuspendLayout();
			// 
			// WelrilixSetupAndVerifyAuxTaskRunner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "WelrilixSetupAndVerifyAuxTR";
			this.panelSubject.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
