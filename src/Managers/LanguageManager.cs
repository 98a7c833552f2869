/*
 * Loads a localization table once, on first use of the class, from a Resources text asset chosen
 * by the device language, and serves lookups from it. Each key maps to a list of strings;
 * LoadTexts returns the whole list and LoadText returns its first entry.
 */
using System.Collections.Generic;
using Misc;
using Newtonsoft.Json;
using UnityEngine;

namespace Managers
{
    public class LanguageManager
    {
        private const SystemLanguage DefaultLanguage = SystemLanguage.English;

        private const string _i18nFilePath = "Localization/i18n";

        private static string _systemLanguageCode;
        private static Dictionary<string, List<string>> _dictionary;

        static LanguageManager()
        {
            Initialize();
        }


        public static List<string> LoadTexts(string key)
        {
            // An unknown key gives the shared empty list instead of throwing.
            if (!_dictionary.ContainsKey(key))
            {
                return ProjectUtils.EmptyList;
            }

            return _dictionary[key];
        }

        public static string LoadText(string key)
        {
            if (!_dictionary.ContainsKey(key))
            {
                return string.Empty;
            }

            return _dictionary[key][0];
        }

        private static void Initialize()
        {
            // Languages missing from Culture.Codes fall back to English, so a German device loads
            // "Localization/i18n_en".
            _systemLanguageCode = Culture.Codes.TryGetValue(Application.systemLanguage, out var code)
                ? code
                : Culture.Codes[DefaultLanguage];

            var path = _i18nFilePath + "_" + _systemLanguageCode;
            var i18nFile = Resources.Load<TextAsset>(path);

            // if language file don't support, then DEFAULT one loading
            if (i18nFile == null && _systemLanguageCode != Culture.Codes[DefaultLanguage])
            {
                // A supported language without a file also falls back: Russian tries
                // "Localization/i18n_ru" and, if that asset is absent, the English file.
                path = _i18nFilePath + "_" + Culture.Codes[DefaultLanguage];
                i18nFile = Resources.Load<TextAsset>(path);
            }

            _dictionary = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(i18nFile.text);
        }
    }
}
