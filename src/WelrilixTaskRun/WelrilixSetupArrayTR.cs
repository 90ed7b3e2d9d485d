/*
 * Sets up a signal check that shows only the acquire sensor's raw channels. ConfigureThePipe
 * clears both filter stacks and turns each CDP description of SensorForAcquire into an unfiltered
 * CDP drawn on a scrolling operator container. When UseAudioOut is set, it also routes each of
 * those CDPs into one shared audio output. The subject panel gets a subject container to which no
 * outputs are added here. PreStartDF tags the run as SetupArray and makes it a preview run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DataflowException = DataFlowStuff.DataflowException;

using EW4App;


namespace CydeTec.WelrilixTaskRun
{
	// aka "Signal Check"
	public class WelrilixSetupArrayTR : WelrilixTaskRunner
	{
		private System.ComponentModel.IContainer components;

		public WelrilixSetupArrayTR()
		{
		}

		public WelrilixSetupArrayTR(CydeTecMain mainTest, WelrilixSetupArrayTaskSettings settings)
			:	base(mainTest, settings)
		{
			InitializeComponent();
		}

		public override bool ConfigureThePipe()
		{
			base.ConfigureThePipe();		// call base class first (applies prefs, hides debug plots, etc)

			DF.TestConfigurationDescriptor		tcd		= mMainTest.TCD;		// shorthand
			DF.PipelineConfigurationCollection	pcc		= mMainTest.TCD.PCC;	// shorthand

			WelrilixSetupArrayTaskSettings	settings	= (WelrilixSetupArrayTaskSettings)mSettings;

			// POCs
			DF.ScrollingPOC						operPOC					= new DF.ScrollingPOC();
			DF.SubjectPOC						subjectPOC				= new DF.SubjectPOC();

			// pipe
			DF.DFController.Get().DFInputFilterStackBlock.ClearStack();
			DF.DFController.Get().DFOutputFilterStackBlock.ClearStack();

			DF.SensorBase	streamSensor									= settings.SensorForAcquire;
			DF.POAudioOutput					audioOut				= new DF.POAudioOutput();
			DF.PipelineOutputBase				poAudioOperator			= null;
			foreach (DF.SensorBase s in pcc.Sensors)
			{
				foreach (DF.CDPDescription cdpd in s.OwnedCDPDs)
				{
					// CDP descriptions of other sensors are skipped entirely, so no CDP is made
					// for them.
					if (s.SameUserAssignedNameAs(streamSensor))			// just the one sensor
					{
						DF.ChannelDataPath				rawCDP			= cdpd.MakeCDP();

						DF.DFOutputManager				oman			= DF.DFController.Get().DFOutputManagerBlock;
						DF.POPlotCurveHWAcc				unrectified		= new DF.POPlotCurveHWAcc();

						Base.DrawingParameters			dp1				= WelrilixTaskRunner.MakeCurvePoParams(this.mMainTest,s.ColorFamily);
						Base.DrawingParameters			dp2				= WelrilixTaskRunner.MakeCurveParams(s.ColorFamily);
		
						DF.DFController.Get().DFOutputManagerBlock.AddUniquePOCInstance(operPOC);
						operPOC.Dock									= DockStyle.Fill;
		
						if (settings.UseAudioOut)
						{
							// The audio output is created for the first CDP only; later CDPs add
							// strips to that same output.
							if (poAudioOperator == null)
								poAudioOperator							= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,audioOut,operPOC);
							rawCDP.OutputManagerBlock.AddStrip(0,poAudioOperator,poAudioOperator.MainPort,dp2);
						}

						// Each CDP gets its own visual output, unlike the shared audio output.
						DF.PipelineOutputBase			poVisualOperator	= oman.CloneAndAddPipelineOutput(cdpd.IChan.DisplayName,unrectified,operPOC);
						poVisualOperator.DrawingParameters					= dp1;
						rawCDP.OutputManagerBlock.AddStrip(0,poVisualOperator,poVisualOperator.MainPort,dp2);
		
						DF.DFController.Get().AddCDP(rawCDP);
					}
				}
			}

			this.panelOperatorPlotArea.Controls.Clear();
			this.panelOperatorPlotArea.Controls.Add(operPOC);
			this.panelSubjectPlotArea.Controls.Clear();
			this.panelSubjectPlotArea.Controls.Add(subjectPOC);

			DF.DFController.Get().PrepForRun();

			// Fitting happens after PrepForRun, on both containers at once.
			WelrilixTaskRunner.AutoFitPlots(new DF.PipelineOutputContainerBase[]{operPOC,subjectPOC});

			return true;
		}

		public override void PreStartDF()
		{
			base.PreStartDF();

			// The "Type" property is committed to the rep run before the run starts.
			mMainTest.RepRun.Props.Add("Type","SetupArray");
			mMainTest.RepRun.CommitModifications();

			// force a preview run
			this.mMainTest.IsPreviewRun					= true;

			// Both prompts are set only after the run is flagged as a preview.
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
		}
		#endregion
	}
}
