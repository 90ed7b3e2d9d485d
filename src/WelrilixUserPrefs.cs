using System;
using System.Drawing;

namespace CydeTec
{
	/// <summary>
	/// The Decomposition Test's own preferences, held in the host's TestSpecificPrefs and stored
	/// in the test description's Props by CydeTecMain.
	/// </summary>
	[Serializable]
	public class WelrilixUserPrefs
	{
		public Color PlotBackgroundColor = Color.White;
		public int OperatorTextSize = 14;
		public int SubjectTextSize = 36;
		public int SubjectPlotThickness = 3;
		public bool AlwaysShowSignalQualityDetails = false;
		public bool ShowStartupAcceptanceScreen = true;
		/// <summary>
		/// The verb the subject is told to do, e.g. "Pull".
		/// </summary>
		public string SubjectDefaultAction = "Pull";
	}
}
