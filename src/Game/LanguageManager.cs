using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the game by key, from the language file "Languages/&lt;Language&gt;" in Resources: one
/// "key=text" a line ("\n" in a text is a new line). A key the file lacks is taken from English; an unknown key
/// comes back as itself.
/// </summary>
public static class LanguageManager
{
    private const string LANGUAGE_FOLDER = "Languages/";

    private static Language currentLanguage = Language.English;
    private static Dictionary<string, string> texts = new Dictionary<string, string>();
    private static Dictionary<string, string> englishTexts;

    public static Language CurrentLanguage
    {
        get { return currentLanguage; }
    }

    public static void LoadLanguageFile(Language language)
    {
        currentLanguage = language;
        texts = ReadFile(language);
    }

    public static string GetText(string key)
    {
        string text;
        if (key != null && texts.TryGetValue(key, out text))
        {
            return text;
        }
        if (englishTexts == null)
        {
            englishTexts = ReadFile(Language.English);
        }
        if (key != null && englishTexts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    private static Dictionary<string, string> ReadFile(Language language)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        TextAsset file = Resources.Load<TextAsset>(LANGUAGE_FOLDER + language);
        if (file == null)
        {
            return result;
        }
        foreach (string line in file.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator <= 0 || line.StartsWith("#"))
            {
                continue;
            }
            result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
        }
        return result;
    }
}
