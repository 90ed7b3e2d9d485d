/*
 * Adds to the test configuration an ordered task list and a current-task index. A new instance
 * starts with an empty list, index 0 and SampleRate 20000.
 */
using System;
using DF;

namespace CydeTec
{
	[Serializable]
	public class WelrilixTCD : TestConfigurationDescriptor
	{
		private WelrilixTaskSettingsList mWelrilixTasks;

		public int CurrentTaskIndex;

		public WelrilixTaskSettingsList WelrilixTasks
		{
			get
			{
				return mWelrilixTasks;
			}
			set
			{
				mWelrilixTasks = value;
			}
		}

		public WelrilixTCD()
		{
			WelrilixTasks = new WelrilixTaskSettingsList();
			CurrentTaskIndex = 0;
			base.SampleRate = 20000;
		}
	}
}
