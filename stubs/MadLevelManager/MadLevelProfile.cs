// Stand-in for the Mad Level Manager package: the player's level results, kept in PlayerPrefs by Save.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevelProfile
	{
		const string PrefsKey = "MadLevelProfile";

		// level + "\t" + property -> value; properties are "int:<name>", "bool:<name>" and "completed".
		static Dictionary<string, string> values;

		// Read from PlayerPrefs at the first use.
		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					foreach (string line in PlayerPrefs.GetString(PrefsKey).Split('\n')) {
						string[] parts = line.Split('\t');
						if (parts.Length == 3) {
							values[parts[0] + "\t" + parts[1]] = parts[2];
						}
					}
				}
				return values;
			}
		}

		static void Set(string levelName, string property, string value)
		{
			Values[levelName + "\t" + property] = value;
		}

		public static int GetLevelInteger(string levelName, string property)
		{
			string value;
			if (Values.TryGetValue(levelName + "\tint:" + property, out value)) {
				return int.Parse(value, CultureInfo.InvariantCulture);
			}
			return 0;
		}

		public static void SetLevelInteger(string levelName, string property, int value)
		{
			Set(levelName, "int:" + property, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			Set(levelName, "bool:" + property, value ? "1" : "0");
		}

		public static void SetCompleted(string levelName, bool completed)
		{
			Set(levelName, "completed", completed ? "1" : "0");
		}

		// Clears the profile in memory only; Save writes the cleared profile.
		public static void Reset()
		{
			Values.Clear();
		}

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> entry in Values) {
				text.Append(entry.Key).Append('\t').Append(entry.Value).Append('\n');
			}
			PlayerPrefs.SetString(PrefsKey, text.ToString());
			PlayerPrefs.Save();
		}
	}
}
