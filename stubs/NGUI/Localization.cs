// Stand-in for NGUI's Localization (outside code, not served by any registry).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

// Reads Localization.txt, NGUI's CSV ("KEY,English,Japanese,..." header row, then one key per row),
// from the Resources TextAsset "Localization" or <app folder>/Resources/Localization.txt.
public static class Localization {
    static Dictionary<string, string[]> mDictionary;
    static string[] mLanguages;
    static int mLanguageIndex = -1;

    // A world reset forgets the loaded file and the chosen language.
    static Localization() {
        Host.onReset += () => { mDictionary = null; mLanguageIndex = -1; };
    }

    // Empty until a language of the file is chosen, and again when set to one the file lacks; Get
    // answers from the chosen language's column, or from the first language's while empty.
    public static string language {
        get { return mLanguageIndex < 0 ? "" : mLanguages[mLanguageIndex]; }
        set {
            Load();
            mLanguageIndex = Array.IndexOf(mLanguages, value);
        }
    }

    // Answers the key itself when the file lacks it; an empty cell falls back to the first language.
    public static string Get(string key) {
        Load();
        string[] vals;
        if (key == null || !mDictionary.TryGetValue(key, out vals)) return key;
        int i = Mathf.Max(mLanguageIndex, 0);
        string s = i < vals.Length ? vals[i] : null;
        return string.IsNullOrEmpty(s) && vals.Length > 0 ? vals[0] : s;
    }

    static void Load() {
        if (mDictionary != null) return;
        var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
        string text = asset != null ? asset.text : File.Exists(path) ? File.ReadAllText(path) : "KEY";
        LoadCSV(text);
    }

    static void LoadCSV(string text) {
        mDictionary = new Dictionary<string, string[]>();
        var rows = ParseCSV(text);
        mLanguages = new string[rows.Count > 0 ? rows[0].Count - 1 : 0];
        for (int i = 0; i < mLanguages.Length; i++) mLanguages[i] = rows[0][i + 1];
        for (int r = 1; r < rows.Count; r++) {
            var row = rows[r];
            if (row.Count < 2 || string.IsNullOrEmpty(row[0])) continue;
            var vals = new string[mLanguages.Length];
            for (int i = 0; i < vals.Length && i + 1 < row.Count; i++) vals[i] = row[i + 1].Replace("\\n", "\n");
            mDictionary[row[0]] = vals;
        }
        if (mLanguageIndex >= mLanguages.Length) mLanguageIndex = -1;
    }

    // Fields are comma-separated; a quoted field may hold commas, line breaks and doubled quotes.
    static List<List<string>> ParseCSV(string text) {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (quoted) {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            } else if (c == '"') {
                quoted = true;
            } else if (c == ',') {
                row.Add(field.ToString());
                field.Length = 0;
            } else if (c == '\n' || c == '\r') {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                row.Add(field.ToString());
                field.Length = 0;
                if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
                row = new List<string>();
            } else {
                field.Append(c);
            }
        }
        row.Add(field.ToString());
        if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
        return rows;
    }
}
