// Stands in for NGUI's Localization: texts by key from a "Localization" CSV TextAsset in Resources (none is shipped);
// the language set is remembered for the next start in a small file under persistentDataPath.
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The file's first row is "KEY,English,German,..."; each further row is a key and its text in
/// those languages. Without the file, or for an unknown key or language, Get returns the key.
/// </summary>
public static class Localization {
	static string[] mLanguages;
	static Dictionary<string, string[]> mDictionary;
	static string mLanguage;

	/// <summary>
	/// The language set last, also on an earlier start; else the file's first language.
	/// </summary>
	public static string language {
		get {
			if (mLanguage == null && File.Exists(LanguageFile)) mLanguage = File.ReadAllText(LanguageFile);
			if (mLanguage == null && Load()) mLanguage = mLanguages[0];
			return mLanguage;
		}
		set {
			mLanguage = value;
			File.WriteAllText(LanguageFile, value);
		}
	}

	static string LanguageFile {
		get { return Path.Combine(Application.persistentDataPath, "Language.txt"); }
	}

	public static string Get(string key) {
		string[] vals;
		if (key != null && Load() && mDictionary.TryGetValue(key, out vals)) {
			int index = System.Array.IndexOf(mLanguages, language);
			if (index >= 0 && index < vals.Length) return vals[index];
		}
		return key;
	}

	static bool Load() {
		if (mDictionary != null) return true;
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null) return false;
		Dictionary<string, string[]> dict = new Dictionary<string, string[]>();
		string[] lines = asset.text.Replace("\r\n", "\n").Split('\n');
		List<string> header = ReadCSV(lines[0]);
		if (header.Count < 2) return false;
		for (int i = 1; i < lines.Length; ++i) {
			List<string> row = ReadCSV(lines[i]);
			if (row.Count < 2 || row[0].Length == 0) continue;
			string[] vals = new string[row.Count - 1];
			for (int j = 1; j < row.Count; ++j) vals[j - 1] = row[j].Replace("\\n", "\n");
			dict[row[0]] = vals;
		}
		mLanguages = header.GetRange(1, header.Count - 1).ToArray();
		mDictionary = dict;
		return true;
	}

	/// <summary>
	/// Splits one CSV line; fields in double quotes may hold commas and doubled quotes.
	/// </summary>
	static List<string> ReadCSV(string line) {
		List<string> fields = new List<string>();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; ++i) {
			char c = line[i];
			if (quoted) {
				if (c != '"') sb.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') sb.Append(line[++i]);
				else quoted = false;
			} else if (c == '"') quoted = true;
			else if (c == ',') {
				fields.Add(sb.ToString());
				sb.Length = 0;
			} else sb.Append(c);
		}
		fields.Add(sb.ToString());
		return fields;
	}
}
