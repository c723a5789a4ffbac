using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's words by key ("ConfirmView.Ok"), read on first use from the language file
/// Resources/Language/language.txt: one "key=value" a line, "#" starts a comment line, "\n" in a
/// value is a line break. A key with no word gives the key itself.
/// </summary>
public class LanguageManager
{
    public const string LanguageFile = "Language/language";

    private static Dictionary<string, string> words;

    public static string GetWord(string key)
    {
        string word;
        if (key != null && Words.TryGetValue(key, out word))
        {
            return word;
        }
        return key;
    }

    public static bool ContainsKey(string key)
    {
        return key != null && Words.ContainsKey(key);
    }

    private static Dictionary<string, string> Words
    {
        get
        {
            if (words == null)
            {
                words = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>(LanguageFile);
                if (asset != null)
                {
                    Parse(asset.text);
                }
            }
            return words;
        }
    }

    private static void Parse(string text)
    {
        foreach (string rawLine in text.Split('\n'))
        {
            string line = rawLine.TrimEnd('\r');
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            int eq = line.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            words[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
        }
    }
}
