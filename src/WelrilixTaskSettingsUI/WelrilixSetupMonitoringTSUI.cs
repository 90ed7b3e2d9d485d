/*
 * Builds the monitoring preview's settings form: each control gets the current value and a
 * callback that stores the edited value in the settings.
 */
using System;
using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of the monitoring preview: the feedback sensor, the operator's plot style and the
    /// RMS window.
    /// </summary>
    public class WelrilixSetupMonitoringTSUI : WelrilixTSUI
    {
        public WelrilixSetupMonitoringTSUI(CydeTecMain mainTest, WelrilixSetupMonitoringTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The RMS window length is chosen apart from its unit.
        /// </summary>
        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixSetupMonitoringTaskSettings s = (WelrilixSetupMonitoringTaskSettings)mSettings;
            AddSensorChoice("Feedback sensor", x => !(x is SensorSynthesizedWaveform), s.SensorForFeedback, x => s.SensorForFeedback = x);
            AddChoice<WelrilixSetupMonitoringTaskSettings.PlotStyle>("Operator plot", (WelrilixSetupMonitoringTaskSettings.PlotStyle[])Enum.GetValues(typeof(WelrilixSetupMonitoringTaskSettings.PlotStyle)), s.OperatorPlotStyle, v => s.OperatorPlotStyle = v);
            AddNumber("RMS window", (decimal)s.RMSWindowLength, 0.001m, 100000, 3, v => s.RMSWindowLength = (double)v);
            AddChoice<WelrilixTaskSettings.TimeUnit>("RMS window unit", (WelrilixTaskSettings.TimeUnit[])Enum.GetValues(typeof(WelrilixTaskSettings.TimeUnit)), s.RMSWindowTimeUnit, v => s.RMSWindowTimeUnit = v);
            AddCheck("Slew rate limiting", s.UseSlewRateLimiting, v => s.UseSlewRateLimiting = v);
        }
    }
}
