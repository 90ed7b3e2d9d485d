/*
 * Abstract base for one task's settings. It holds the fields every task shares: name, colour,
 * trigger providers, start and repetition options, prompts and post-stop countdown. Subclasses
 * supply the defaults, settings UI, validation, description and icon. Because binary
 * deserialization does not run constructors or field initializers, the OnDeserializing hook sets
 * the defaults; any field missing from the stream keeps that value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CydeTec
{
	[Serializable]
	public abstract class WelrilixTaskSettings
	{
		public enum TimeUnit
		{
			Seconds,
			Points
		}

		private string mName;

		private bool mCompleted;

		private System.Drawing.KnownColor mColor;

		private string mStartTriggerProvider;

		private string mStopTriggerProvider;

		private bool mStartAcqImmediately;

		private bool mContinueToNextTaskAuto;

		private float mStartDelaySec;

		/// <summary>
		/// This initializer applies only on normal construction; deserialization gets the same
		/// value from the hook.
		/// </summary>
		private int mNumReps = 1;

		private bool mUseDefaultPrompts = true;

		/// <summary>
		/// Has no initializer, so it is null after construction unless something assigns it.
		/// </summary>
		private WelrilixPromptInfoList mPromptList;

		private bool mCountdownAfterStop;

		private TimeSpan mCountdownAfterStopTime;

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		public bool Completed
		{
			get
			{
				return mCompleted;
			}
			set
			{
				mCompleted = value;
			}
		}

		public KnownColor Color
		{
			get
			{
				return mColor;
			}
			set
			{
				mColor = value;
			}
		}

		public string StartTriggerProvider
		{
			get
			{
				return mStartTriggerProvider;
			}
			set
			{
				mStartTriggerProvider = value;
			}
		}

		public string StopTriggerProvider
		{
			get
			{
				return mStopTriggerProvider;
			}
			set
			{
				mStopTriggerProvider = value;
			}
		}

		public bool StartAcqImmediately
		{
			get
			{
				return mStartAcqImmediately;
			}
			set
			{
				mStartAcqImmediately = value;
			}
		}

		public bool ContinueToNextTaskAuto
		{
			get
			{
				return mContinueToNextTaskAuto;
			}
			set
			{
				mContinueToNextTaskAuto = value;
			}
		}

		public float StartDelaySec
		{
			get
			{
				return mStartDelaySec;
			}
			set
			{
				mStartDelaySec = value;
			}
		}

		public int NumReps
		{
			get
			{
				return mNumReps;
			}
			set
			{
				mNumReps = value;
			}
		}

		public bool UseDefaultPrompts
		{
			get
			{
				return mUseDefaultPrompts;
			}
			set
			{
				mUseDefaultPrompts = value;
			}
		}

		public WelrilixPromptInfoList PromptList
		{
			get
			{
				return mPromptList;
			}
			set
			{
				mPromptList = value;
			}
		}

		public bool CountdownAfterStop
		{
			get
			{
				return mCountdownAfterStop;
			}
			set
			{
				mCountdownAfterStop = value;
			}
		}

		public TimeSpan CountdownAfterStopTime
		{
			get
			{
				return mCountdownAfterStopTime;
			}
			set
			{
				mCountdownAfterStopTime = value;
			}
		}

		/// <summary>
		/// Also called from the deserialization hook, on an object whose constructor has not run.
		/// </summary>
		public abstract void RestoreDefault();

		public abstract System.Windows.Forms.Control GetSettingsUI(CydeTecMain mainTest);

		public abstract List<string> Validate(CydeTecMain mainTest);

        /// <summary>
        /// Defaults to doing nothing; subclasses override it when they have per-run state to clear.
        /// </summary>
        public virtual void ResetNewRun() { }

		public abstract string GetDescription();

		public abstract System.Drawing.Bitmap Icon { get; }

		/// <summary>
		/// Lists and combo boxes show the task's Name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		[OnDeserializing]
		private void SetDeserializationDefaults(StreamingContext context)
		{
			// RestoreDefault runs first. The assignments after it override any values it set for
			// these shared fields.
			RestoreDefault();
			StartTriggerProvider = null;
			StopTriggerProvider = null;
			StartAcqImmediately = false;
			ContinueToNextTaskAuto = false;
			StartDelaySec = 0f;
			NumReps = 1;
			UseDefaultPrompts = true;
			PromptList = new WelrilixPromptInfoList();
			CountdownAfterStop = false;
			CountdownAfterStopTime = default(TimeSpan);
		}
	}
}
