/*
 * Describes one timed prompt: subject and operator text, an optional audio file, and a
 * text-to-speech flag. WelrilixPromptInfoList is a serializable list that holds these prompts.
 */
using System;

namespace CydeTec
{
	[Serializable]
	public class WelrilixPromptInfoList : System.Collections.Generic.List<WelrilixPromptInfo>
	{
	}

	[Serializable]
	public class WelrilixPromptInfo
	{
		private float mTimeSec;

		private string mSubjectPromptText;

		private string mOperatorPromptText;

		private string mAudioFile;

		private bool mUseTTS;

		public float TimeSec
		{
			get
			{
				return mTimeSec;
			}
			set
			{
				mTimeSec = value;
			}
		}

		public string SubjectPromptText
		{
			get
			{
				return mSubjectPromptText;
			}
			set
			{
				mSubjectPromptText = value;
			}
		}

		public string OperatorPromptText
		{
			get
			{
				return mOperatorPromptText;
			}
			set
			{
				mOperatorPromptText = value;
			}
		}

		public string AudioFile
		{
			get
			{
				return mAudioFile;
			}
			set
			{
				mAudioFile = value;
			}
		}

		public bool UseTTS
		{
			get
			{
				return mUseTTS;
			}
			set
			{
				mUseTTS = value;
			}
		}

		/// <summary>
		/// New prompts start at 1 second with placeholder texts, no sound and no TTS.
		/// </summary>
		public WelrilixPromptInfo()
		{
			SubjectPromptText = "Subject Instruction";
			OperatorPromptText = "Operator Instruction";
			AudioFile = null;
			UseTTS = false;
			TimeSec = 1f;
		}

		public override string ToString()
		{
			// Example: TimeSec 1, the default operator text, UseTTS true and AudioFile null give
			// "@ 1 sec: Operator Instruction (TTS)".
			return "@ " + TimeSec.ToString() + " sec: " + mOperatorPromptText + (mUseTTS ? " (TTS)" : "") + ((mAudioFile != null) ? " (sound)" : "");
		}
	}
}
