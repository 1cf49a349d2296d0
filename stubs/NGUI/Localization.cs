// Stand-in for the NGUI UI kit: localization (the current language and the text of a key). Not NGUI's code.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// Texts come from Resources "Localization" (a .txt/.csv TextAsset) laid out as CSV: a header
// "KEY,English,Italian,..." then one "key,text,text,..." row per key. Languages match without case
// ("italian" finds the "Italian" column). A key with no text in the language takes the first
// language's text, and a key with no text at all answers the key itself.
public static class Localization
{
    // False makes the next use read the texts again.
    public static bool localizationHasBeenSet;

    private static string mLanguage;
    private static string[] mLanguages = new string[0];
    private static readonly Dictionary<string, string[]> mTexts = new Dictionary<string, string[]>();

    public static string language
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage))
            {
                EnsureLoaded();
                mLanguage = PlayerPrefs.GetString("Language", mLanguages.Length > 0 ? mLanguages[0] : "English");
            }
            return mLanguage;
        }
        set
        {
            mLanguage = value;
            PlayerPrefs.SetString("Language", value ?? string.Empty);
        }
    }

    public static string Get(string key)
    {
        if (string.IsNullOrEmpty(key)) return key;
        EnsureLoaded();
        if (!mTexts.TryGetValue(key, out string[] row)) return key;
        int col = Array.FindIndex(mLanguages, l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
        if (col >= 0 && col < row.Length && !string.IsNullOrEmpty(row[col])) return row[col];
        return row.Length > 0 && !string.IsNullOrEmpty(row[0]) ? row[0] : key;
    }

    private static void EnsureLoaded()
    {
        if (localizationHasBeenSet) return;
        localizationHasBeenSet = true;
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        string text = asset ? asset.text : null;
        LoadCSV(string.IsNullOrEmpty(text) ? string.Empty : text);
    }

    // Replaces every text with those of the CSV given.
    private static void LoadCSV(string csv)
    {
        localizationHasBeenSet = true;
        mTexts.Clear();
        mLanguages = new string[0];
        List<List<string>> rows = ParseCSV(csv ?? string.Empty);
        if (rows.Count == 0) return;
        mLanguages = rows[0].GetRange(1, Math.Max(0, rows[0].Count - 1)).ToArray();
        for (int i = 1; i < rows.Count; i++)
        {
            List<string> r = rows[i];
            if (r.Count < 2 || string.IsNullOrEmpty(r[0])) continue;
            mTexts[r[0]] = r.GetRange(1, r.Count - 1).ConvertAll(t => t.Replace("\\n", "\n")).ToArray();
        }
    }

    // Fields split on commas; a quoted field may hold commas, line breaks and "" for a quote.
    private static List<List<string>> ParseCSV(string csv)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false, any = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < csv.Length && csv[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') { quoted = true; any = true; }
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); any = true; }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
                row = new List<string>(); field.Clear(); any = false;
            }
            else { field.Append(c); any = true; }
        }
        if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
        return rows;
    }
}
