// Stand-in for the host EMG program's Base library: user messages, snap-in description,
// the enum converter with its Description/Details/Color attributes, application preferences.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Base
{
	public enum EMessageSeverity { Standard, Warning, Error, Critical, eWarning = Warning, eError = Error }

	/// <summary>User messages: written to standard error and shown in the main window's status bar.</summary>
	public class Sysout
	{
		static readonly Sysout sInstance = new Sysout();
		public static Sysout Get() { return sInstance; }
		public static Form MF { get { return EW4App.MainForm.Get(); } }

		public void DisplayUserMessage(EMessageSeverity severity, string message)
		{
			Console.Error.WriteLine(severity + ": " + message);
			EW4App.MainForm.Get().ShowStatus(severity, message);
		}

		/// <summary>Flashes a control whose input was refused.</summary>
		public static void FlashControl(Control c)
		{
			c.BackColor = Color.MistyRose;
			Timer t = new Timer { Interval = 600 };
			t.Tick += delegate { t.Dispose(); c.ResetBackColor(); };
			t.Start();
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CompanyInfoAttribute : Attribute
	{
		public string Name { get; set; }
		public string Url { get; set; }
	}

	public interface IEMGSnapIn
	{
		SnapInDescription Description { get; }
	}

	[Serializable]
	public class SnapInDescription
	{
		public SnapInDescription(string name, string description) { Name = name; Description = description; }
		public string Name { get; }
		public string Description { get; }
		public Image Icon { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ColorAttribute : Attribute
	{
		public ColorAttribute(KnownColor color) { Color = color; }
		public KnownColor Color { get; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class DetailsAttribute : Attribute
	{
		public DetailsAttribute(string details) { Details = details; }
		public string Details { get; }
	}

	/// <summary>Converts an enum value to its [Description] text and [Color], and a description back to the value.</summary>
	public class EnumDescriptionOrColor : EnumConverter
	{
		public EnumDescriptionOrColor(Type type) : base(type) { }

		static T Attr<T>(Enum value) where T : Attribute
		{
			FieldInfo f = value.GetType().GetField(value.ToString());
			return f == null ? null : (T)Attribute.GetCustomAttribute(f, typeof(T));
		}

		public static string GetEnumDetails(Enum value)
		{
			DetailsAttribute d = Attr<DetailsAttribute>(value);
			return d == null ? "" : d.Details;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(KnownColor) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is Enum e)
			{
				if (destinationType == typeof(string))
				{
					DescriptionAttribute d = Attr<DescriptionAttribute>(e);
					return d == null ? e.ToString() : d.Description;
				}
				if (destinationType == typeof(KnownColor))
				{
					ColorAttribute c = Attr<ColorAttribute>(e);
					return c == null ? KnownColor.Control : c.Color;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string s)
			{
				foreach (FieldInfo f in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
					if (d != null && d.Description == s) return f.GetValue(null);
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>The host's application-wide preferences.</summary>
	public class AppPrefs
	{
		static readonly AppPrefs sInstance = new AppPrefs();
		public static AppPrefs Get() { return sInstance; }
		public AppPrefsData Prefs { get; } = new AppPrefsData();
	}

	public class AppPrefsData
	{
		/// <summary>Seconds.</summary>
		public double DefaultRmsWindowWidth { get; set; } = 0.1;
	}

	/// <summary>How a plot output draws: colours and line thickness.</summary>
	[Serializable]
	public class DrawingParameters
	{
		public Color LineColor { get; set; } = Color.Black;
		public Color BackColor { get; set; } = Color.White;
		public int Thickness { get; set; } = 1;
	}
}

namespace DataFlowStuff { public class DataflowException : Exception { public DataflowException(string message) : base(message) { } } }
