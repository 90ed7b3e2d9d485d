using System.Windows.Forms;

namespace CydeTec.WelrilixTaskSettingsUI
{
/// <summary>
/// Base panel for a task's settings; derived panels override InitializeComponent to build their
/// controls.
/// </summary>
public class WelrilixTSUI : UserControl
{
    protected WelrilixTaskSettings   mSettings;
    protected CydeTecMain       mMainTest;

    public WelrilixTSUI()
    {
        InitializeComponent();
    }

    /// <summary>
    /// This constructor stores the settings and main test but never calls InitializeComponent.
    /// </summary>
    public WelrilixTSUI(CydeTecMain mainTest, WelrilixTaskSettings settings)
    {
        mSettings   = settings;
        mMainTest   = mainTest;
    }
    protected virtual void InitializeComponent()
    {
    }
}
}
