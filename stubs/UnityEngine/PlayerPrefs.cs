// Stand-in for Unity's PlayerPrefs (UnityEngine): string settings by key, in memory. The host names a file
// with the stand-in-only PlayerPrefs.UseFile(path); the settings are then loaded from it and every change is
// written to it (one "key<TAB>value" a line, backslash, tab, newline and return written as \\, \t, \n, \r),
// so they survive a restart. Without UseFile (tests) they live in memory only.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {

	public sealed class PlayerPrefs {

		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		/// Stand-in only: keeps the settings in this file, loading it when it exists; null means memory only.
		public static void UseFile(string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				int tab = line.IndexOf('\t');
				if (tab > 0) {
					values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			}
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		/// "" when the key is absent.
		public static string GetString(string key) {
			string value;
			return values.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value) {
			values[key] = value ?? "";
			Write();
		}

		public static void DeleteKey(string key) {
			if (values.Remove(key)) {
				Write();
			}
		}

		private static void Write() {
			if (file == null) {
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values) {
				text.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			}
			string temporary = file + ".tmp";
			File.WriteAllText(temporary, text.ToString());
			File.Move(temporary, file, true);
		}

		private static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s) {
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				} else {
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}
	}
}
