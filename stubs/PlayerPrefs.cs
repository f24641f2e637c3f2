// Working replacement for PreviewLabs.PlayerPrefs: keys live in memory, are read from one file in
// Application.persistentDataPath on first use (again when that folder changes), and Flush writes them.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs {

	public static class PlayerPrefs {
		static Dictionary<string, object> keys;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		/// <summary>
		/// One key a line: its type (s or i), the key and the value, tab-separated and escaped.
		/// </summary>
		static Dictionary<string, object> Keys {
			get {
				if(keys == null || loadedFrom != FilePath) {
					keys = new Dictionary<string, object>();
					loadedFrom = FilePath;
					if(File.Exists(loadedFrom)) {
						foreach(string line in File.ReadAllLines(loadedFrom)) {
							string[] part = line.Split('\t');
							if(part.Length == 3)
								keys[Unescape(part[1])] = (part[0] == "i") ? (object)int.Parse(part[2]) : Unescape(part[2]);
						}
					}
				}
				return keys;
			}
		}

		public static bool HasKey(string key) { return Keys.ContainsKey(key); }

		public static string GetString(string key, string defaultValue) {
			object value;
			return (Keys.TryGetValue(key, out value) && value is string) ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) { Keys[key] = value ?? string.Empty; }

		public static int GetInt(string key, int defaultValue) {
			object value;
			return (Keys.TryGetValue(key, out value) && value is int) ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Keys[key] = value; }

		public static void DeleteKey(string key) { Keys.Remove(key); }

		public static void DeleteAll() { Keys.Clear(); }

		public static void Flush() {
			StringBuilder text = new StringBuilder();
			foreach(KeyValuePair<string, object> pair in Keys)
				text.Append((pair.Value is int) ? "i\t" : "s\t").Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
			File.WriteAllText(FilePath, text.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s) {
			StringBuilder result = new StringBuilder();
			for(int i = 0; i < s.Length; i++) {
				if(s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					result.Append((c == 't') ? '\t' : (c == 'n') ? '\n' : (c == 'r') ? '\r' : c);
				} else {
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}
	}
}
