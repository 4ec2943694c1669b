// Stand-in for NGUI's Localization: texts by key from Resources/Localization.csv
// (first row KEY,<language>,...; then a key and one text per language) for the current language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string[]> s_Texts;
    static string[] s_Languages;
    static string s_Language;
    static int s_Index = -1;

    /// <summary>The language whose column Get reads (NGUI's default: English); one not in the file leaves Get returning keys.</summary>
    public static string language
    {
        get
        {
            if (s_Language == null) language = "English";
            return s_Language;
        }
        set
        {
            Load();
            s_Language = value;
            s_Index = Array.IndexOf(s_Languages, value);
        }
    }

    /// <summary>The key's text in the current language, or the key itself when it has none.</summary>
    public static string Get(string key)
    {
        string current = language; // loads the file and picks the column on first use
        string[] texts;
        if (key != null && s_Index >= 0 && s_Texts.TryGetValue(key, out texts) && s_Index < texts.Length && texts[s_Index].Length > 0)
            return texts[s_Index];
        return key;
    }

    static void Load()
    {
        if (s_Texts != null) return;
        s_Texts = new Dictionary<string, string[]>();
        s_Languages = new string[0];
        string file = Path.Combine(Engine.RootDir, "Resources", "Localization.csv");
        if (!File.Exists(file))
        {
            Debug.LogError("Localization: no " + file);
            return;
        }
        List<string[]> rows = ReadCsv(File.ReadAllText(file));
        for (int r = 0; r < rows.Count; r++)
        {
            string[] row = rows[r];
            var rest = new string[row.Length - 1];
            Array.Copy(row, 1, rest, 0, rest.Length);
            if (r == 0) s_Languages = rest;
            else if (row[0].Length > 0) s_Texts[row[0]] = rest;
        }
    }

    /// <summary>Rows of cells: commas part cells, a double-quoted cell may hold commas, newlines and doubled quotes; \n in a cell is a newline.</summary>
    static List<string[]> ReadCsv(string text)
    {
        var rows = new List<string[]>();
        var row = new List<string>();
        var cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i <= text.Length; i++)
        {
            char c = i < text.Length ? text[i] : '\n';
            if (quoted && i < text.Length)
            {
                if (c != '"') cell.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',' || c == '\n' || c == '\r')
            {
                row.Add(cell.ToString().Replace("\\n", "\n"));
                cell.Clear();
                if (c == ',') continue;
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
                row.Clear();
            }
            else cell.Append(c);
        }
        return rows;
    }
}
