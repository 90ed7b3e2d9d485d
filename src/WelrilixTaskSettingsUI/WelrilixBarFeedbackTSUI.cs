using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of bar feedback: the target, the operator's sensors and columns, how each sensor
    /// is normalized for the subject, the times and the subject's axis.
    /// </summary>
    public class WelrilixBarFeedbackTSUI : WelrilixTSUI
    {
        public WelrilixBarFeedbackTSUI(CydeTecMain mainTest, WelrilixBarFeedbackTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixBarFeedbackTaskSettings s = (WelrilixBarFeedbackTaskSettings)mSettings;
            AddNumber("Target contraction (% MVC)", s.TargetContraction, 1, 100, 0, v => s.TargetContraction = (int)v);
            AddSensorList("Operator's sensors", s.SensorsForOperator, x => !(x is SensorSynthesizedWaveform));
            AddNumber("Operator plot columns", s.OperatorPlotColumns, 1, 8, 0, v => s.OperatorPlotColumns = (int)v);
            AddSubjectSensors(s.SensorSettingsForSubject);
            AddNumber("Run time (s)", s.RunTime, 1, 3600, 0, v => s.RunTime = (int)v);
            AddNumber("Initial delay (s)", s.InitialDelaySec, 0, 600, 0, v => s.InitialDelaySec = (int)v);
            AddAxis(s.SubjectAxisSettings);
        }
    }
}
