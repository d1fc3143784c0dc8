using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// The localisation table: Resources/Localization.csv, a header row "key,English,French,..." then
// one row a key (fields may be quoted, "" inside quotes is a quote). SelectLanguage picks the
// column by its header name; an empty cell or an unknown language gives the English text.
public static class TextLocalization
{
	private static Dictionary<string, string[]> table;
	private static List<string> languages = new List<string>();
	private static int column;

	// Told when the language changes, so that the enabled TextLocalize texts update.
	internal static event Action languageChanged;

	public static void Init()
	{
		TextLocalization.table = new Dictionary<string, string[]>();
		TextLocalization.languages = new List<string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null)
		{
			Debug.LogWarning("TextLocalization: no Resources/Localization table");
			return;
		}
		List<string[]> rows = TextLocalization.readRows(asset.text);
		if (rows.Count == 0)
		{
			return;
		}
		for (int i = 1; i < rows[0].Length; i++)
		{
			TextLocalization.languages.Add(rows[0][i].Trim());
		}
		for (int r = 1; r < rows.Count; r++)
		{
			string key = rows[r][0].Trim();
			if (key != string.Empty)
			{
				string[] texts = new string[TextLocalization.languages.Count];
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i] = i + 1 < rows[r].Length ? rows[r][i + 1] : string.Empty;
				}
				TextLocalization.table[key] = texts;
			}
		}
	}

	public static void SelectLanguage(string language)
	{
		if (TextLocalization.table == null)
		{
			TextLocalization.Init();
		}
		int index = TextLocalization.languages.FindIndex(l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
		if (index < 0)
		{
			Debug.Log("TextLocalization: no " + language + " column, English is shown");
			index = 0;
		}
		TextLocalization.column = index;
		if (TextLocalization.languageChanged != null)
		{
			TextLocalization.languageChanged();
		}
	}

	// The text of key in the selected language, or null for an unknown key.
	internal static string Get(string key)
	{
		if (TextLocalization.table == null)
		{
			TextLocalization.Init();
		}
		string[] texts;
		if (string.IsNullOrEmpty(key) || !TextLocalization.table.TryGetValue(key, out texts) || texts.Length == 0)
		{
			return null;
		}
		string text = TextLocalization.column < texts.Length ? texts[TextLocalization.column] : string.Empty;
		return text != string.Empty ? text : texts[0];
	}

	private static List<string[]> readRows(string csv)
	{
		List<string[]> rows = new List<string[]>();
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < csv.Length; i++)
		{
			char c = csv[i];
			if (quoted)
			{
				if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (c == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				fields.Add(field.ToString());
				field.Clear();
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n')
				{
					i++;
				}
				fields.Add(field.ToString());
				field.Clear();
				rows.Add(fields.ToArray());
				fields.Clear();
			}
			else
			{
				field.Append(c);
			}
		}
		if (field.Length > 0 || fields.Count > 0)
		{
			fields.Add(field.ToString());
			rows.Add(fields.ToArray());
		}
		return rows;
	}
}
