// A small working replacement for the localization plug-in (namespace I2.Loc): terms come from one
// CSV shipped with the game (Resources/I2Languages.csv), one column a language; the chosen language is
// remembered in Application.persistentDataPath. The README names it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc;

public static class LocalizationManager
{
    private static string[] s_languages;
    private static Dictionary<string, string[]> s_terms;

    private static string SavedLanguageFile => Path.Combine(Application.persistentDataPath, "language.txt");

    public static bool HasLanguageSaved => File.Exists(SavedLanguageFile);

    public static string CurrentLanguage
    {
        get => HasLanguageSaved ? File.ReadAllText(SavedLanguageFile) : Languages[0];
        set => File.WriteAllText(SavedLanguageFile, value);
    }

    private static string[] Languages
    {
        get
        {
            if (s_languages == null)
            {
                string[][] rows = Resources.Load<TextAsset>("I2Languages").text.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.TrimEnd('\r').Split(',')).ToArray();
                s_terms = rows.Skip(1).ToDictionary(row => row[0], row => row.Skip(1).ToArray());
                s_languages = rows[0].Skip(1).ToArray();
            }
            return s_languages;
        }
    }

    public static bool HasLanguage(string language) => Languages.Contains(language);

    /// <summary>The term's text in the current language; null for an unknown term.</summary>
    public static string GetTranslation(string term)
    {
        int column = Array.IndexOf(Languages, CurrentLanguage);
        return s_terms.TryGetValue(term, out string[] texts) ? texts[Math.Max(column, 0)] : null;
    }
}

public class LocalizedString
{
    public string mTerm;
}

public static class ScriptLocalization
{
    public static class ReviewApp
    {
        public static string PATH => LocalizationManager.GetTranslation("ReviewApp/PATH");
        public static string BASED_ON_LAST_N_REVIEWS => LocalizationManager.GetTranslation("ReviewApp/BASED_ON_LAST_N_REVIEWS");
    }

    public static class WorkingOnPC
    {
        public static string Connect => LocalizationManager.GetTranslation("WorkingOnPC/Connect");
    }
}
