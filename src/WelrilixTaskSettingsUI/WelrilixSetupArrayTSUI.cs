using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of the array signal preview: the array sensor and whether it is heard.
    /// </summary>
    public class WelrilixSetupArrayTSUI : WelrilixTSUI
    {
        public WelrilixSetupArrayTSUI(CydeTecMain mainTest, WelrilixSetupArrayTaskSettings settings)
            : base(mainTest, settings)
        {
            InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixSetupArrayTaskSettings s = (WelrilixSetupArrayTaskSettings)mSettings;
            AddSensorChoice("Array sensor", x => x is SensorWelrilix, s.SensorForAcquire, x => s.SensorForAcquire = (SensorWelrilix)x);
            AddCheck("Listen on speakers", s.UseAudioOut, v => s.UseAudioOut = v);
        }
    }
}
