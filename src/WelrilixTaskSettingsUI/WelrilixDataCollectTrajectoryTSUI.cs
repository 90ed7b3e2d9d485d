/*
 * Builds the profile tracking settings form: each control gets the current value and a callback
 * that stores the edited value in the settings.
 */
using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of profile tracking: the trajectory, the array sensor, the MVC task and the times.
    /// </summary>
    public class WelrilixDataCollectTrajectoryTSUI : WelrilixTSUI
    {
        public WelrilixDataCollectTrajectoryTSUI(CydeTecMain mainTest, WelrilixDataCollectTrajectoryTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds no controls when the base holds no settings.
        /// </summary>
        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixDataCollectTrajectoryTaskSettings s = (WelrilixDataCollectTrajectoryTaskSettings)mSettings;
            AddTrajectoryFile(s.TrajectoryFile, v => s.TrajectoryFile = v);
            AddSensorChoice("Array sensor", x => x is SensorWelrilix, s.SensorForAcquire, x => s.SensorForAcquire = (SensorWelrilix)x);
            AddMvcTaskChoice(s.MVCTask, x => s.MVCTask = x);
            AddNumber("Run time (s)", s.RunTime, 1, 3600, 0, v => s.RunTime = (int)v);
            AddNumber("Initial delay (s)", s.InitialDelaySec, 0, 600, 0, v => s.InitialDelaySec = (int)v);
            AddCheck("Show whole trajectory", s.ShowWholeTrajectory, v => s.ShowWholeTrajectory = v);
        }
    }
}
