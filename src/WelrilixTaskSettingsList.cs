/*
 * A serializable list of task settings with lookup by name, generation of unique names, and a
 * search for a task by name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CydeTec
{
	[Serializable]
	public class WelrilixTaskSettingsList : List<WelrilixTaskSettings>
	{
		/// <summary>
		/// Appends or raises a parenthesised number until the name is free. Example: with "Task"
		/// and "Task (1)" taken, "Task" becomes "Task (2)"; with "Run (3)" taken, "Run (3)" becomes
		/// "Run (4)". A name held by settingsToIgnore counts as free, so an item being renamed
		/// keeps its own name.
		/// </summary>
		public string MakeUniqueName(string inSuggestedName, WelrilixTaskSettings settingsToIgnore = null)
		{
			if (base.Count == 0)
			{
				return inSuggestedName;
			}
			string generatedName = inSuggestedName;
			int appendNumber = 1;
			Regex numPattern = new Regex("\\(([0-9]+?)\\)");
			Match numMatch = numPattern.Match(inSuggestedName);
			while (settingsToIgnore == null && this[generatedName] != null || settingsToIgnore != null && this[generatedName] != null && this[generatedName] != settingsToIgnore)
			{
				if (numMatch.Success)
				{
					int number = int.Parse(numMatch.Groups[1].Value) + appendNumber;
					generatedName = numPattern.Replace(inSuggestedName, "(" + number + ")");
				}
				else
				{
					generatedName = inSuggestedName + " (" + appendNumber + ")";
				}
				appendNumber++;
			}
			return generatedName;
		}

		/// <summary>
		/// Returns the first task whose Name equals the given name, or null if none does.
		/// </summary>
		public WelrilixTaskSettings this[string name]
		{
			get
			{
				foreach (WelrilixTaskSettings task in this)
				{
					if (task.Name.Equals(name))
					{
						return task;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Matches by Name, not by reference. Returns -1 for a null argument or when no task
		/// matches.
		/// </summary>
		public int IndexOfEquivalent(WelrilixTaskSettings settings)
		{
			if (settings == null)
			{
				return -1;
			}
			for (int i = 0; i < base.Count; i++)
			{
				if (this[i].Name == settings.Name)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
