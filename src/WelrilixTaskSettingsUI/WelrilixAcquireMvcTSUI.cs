using System;
using DF;

namespace CydeTec.WelrilixTaskSettingsUI
{
    /// <summary>
    /// Settings of the MVC tasks: the feedback sensor, and for an acquired MVC the attempts, their
    /// length and the rest between them, and for the RMS variant the RMS window.
    /// </summary>
    public class WelrilixAcquireMvcTSUI : WelrilixTSUI
    {
        public enum MvcSensorType
        {
            Fixed,
            EMG,
            Force
        }

        private MvcSensorType mSensorType;

        public WelrilixAcquireMvcTSUI(CydeTecMain mainTest, WelrilixAcquireMvcTaskSettings settings, MvcSensorType sensorType)
            : base(mainTest, settings)
        {
            mSensorType = sensorType;
            InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            if (mSettings == null) return;
            WelrilixAcquireMvcTaskSettings s = (WelrilixAcquireMvcTaskSettings)mSettings;
            // Force MVCs take force sensors; EMG MVCs take EMG and array sensors; a fixed MVC any.
            Predicate<SensorBase> filter = x => mSensorType == MvcSensorType.Fixed ||
                (mSensorType == MvcSensorType.Force ? x is SensorForce : (x is SensorEMG || x is SensorWelrilix));
            AddSensorChoice("Feedback sensor", filter, s.SensorForFeedback, x => s.SensorForFeedback = x);
            if (mSensorType == MvcSensorType.Fixed) return;
            AddNumber("Number of attempts", s.NumberOfAttempts, 1, 20, 0, v => s.NumberOfAttempts = (int)v);
            AddNumber("Attempt time (s)", s.AttemptTime, 1, 600, 0, v => s.AttemptTime = (int)v);
            AddNumber("Rest between attempts (min)", (decimal)s.RestTimeMin, 0, 60, 1, v => s.RestTimeMin = (double)v);
            WelrilixAcquireMvcRmsTaskSettings rms = s as WelrilixAcquireMvcRmsTaskSettings;
            if (rms == null) return;
            AddNumber("RMS window", (decimal)rms.RMSWindowLength, 0.001m, 100000, 3, v => rms.RMSWindowLength = (double)v);
            AddChoice<WelrilixTaskSettings.TimeUnit>("RMS window unit", (WelrilixTaskSettings.TimeUnit[])Enum.GetValues(typeof(WelrilixTaskSettings.TimeUnit)), rms.RMSWindowTimeUnit, v => rms.RMSWindowTimeUnit = v);
            AddCheck("Slew rate limiting", rms.UseSlewRateLimiting, v => rms.UseSlewRateLimiting = v);
        }
    }
}
