using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of the signal quality check: the array sensor, the MVC task, the target level and
    /// the run time.
    /// </summary>
    public class WelrilixDICheckTSUI : WelrilixTSUI
    {
        public WelrilixDICheckTSUI(CydeTecMain mainTest, WelrilixDICheckTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixDICheckTaskSettings s = (WelrilixDICheckTaskSettings)mSettings;
            AddSensorChoice("Array sensor", x => x is SensorWelrilix, s.SensorForAcquire, x => s.SensorForAcquire = (SensorWelrilix)x);
            AddMvcTaskChoice(s.MVCTask, x => s.MVCTask = x);
            AddNumber("Target contraction (% MVC)", s.TargetContraction, 1, 100, 0, v => s.TargetContraction = (int)v);
            AddNumber("Run time (s)", s.RunTime, 1, 3600, 0, v => s.RunTime = (int)v);
        }
    }
}
