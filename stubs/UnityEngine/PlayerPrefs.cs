// Stands in for Unity's PlayerPrefs here: kept in a file that is read at start-up and written by
// Save; with no file (as in the tests) they live in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		// One line a key: its kind (i, f or s), the key and the value, split by tabs.
		public static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (path == null || !File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				switch (parts[0]) {
				case "i":
					prefs[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
					break;
				case "f":
					prefs[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					break;
				default:
					prefs[parts[1]] = parts[2];
					break;
				}
			}
		}

		public static void Save()
		{
			if (file == null) {
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs) {
				string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				lines.Add(kind + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}
}
