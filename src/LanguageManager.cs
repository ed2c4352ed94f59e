using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The texts shown to the player, by key, in the chosen language. Each language is a text asset
/// "languages/&lt;SystemLanguage name&gt;" under Resources (src/Resources/languages/English.txt), one
/// "key=value" a line; lines starting with '#' are comments. A language without a file, or a key it
/// lacks, falls back to English.
/// </summary>
public static class LanguageManager {
	private const SystemLanguage DefaultLanguage = SystemLanguage.English;

	private static Dictionary<string, string> englishTexts;
	private static Dictionary<string, string> texts;
	private static List<Action> listeners = new List<Action>();

	/// <summary>
	/// Switches to a language and tells every listener, even when the language did not change.
	/// </summary>
	public static void Load(SystemLanguage language) {
		texts = ReadTexts(language);
		foreach (Action listener in listeners) {
			listener();
		}
	}

	/// <summary>
	/// The text for a key; English before any Load, and the key itself when no text has it.
	/// </summary>
	public static string GetSnippet(string key) {
		string text;
		if (texts != null && texts.TryGetValue(key, out text)) {
			return text;
		}
		if (GetEnglishTexts().TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}

	/// <summary>
	/// The listener is called after each Load, e.g. to refresh its labels.
	/// </summary>
	public static void AddListener(Action listener) {
		listeners.Add(listener);
	}

	public static void RemoveListener(Action listener) {
		listeners.Remove(listener);
	}

	private static Dictionary<string, string> GetEnglishTexts() {
		if (englishTexts == null) {
			englishTexts = ReadTexts(DefaultLanguage);
		}
		return englishTexts;
	}

	/// <summary>
	/// Null when the language has no texts.
	/// </summary>
	private static Dictionary<string, string> ReadTexts(SystemLanguage language) {
		TextAsset asset = Resources.Load("languages/" + language.ToString()) as TextAsset;
		if (asset == null) return null;

		Dictionary<string, string> result = new Dictionary<string, string>();
		foreach (string rawLine in asset.text.Split('\n')) {
			string line = rawLine.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// Split at the first '=' only, so texts may contain '='.
			int separator = line.IndexOf('=');
			result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
		}
		return result;
	}
}
