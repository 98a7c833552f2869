/*
 * Maps the two supported device languages to the codes that name localization files;
 * LanguageManager treats every other language as English.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Misc
{
    public struct Culture
    {
        public static readonly Dictionary<SystemLanguage, string> Codes = new Dictionary<SystemLanguage, string>()
        {
            {SystemLanguage.English, "en"},
            {SystemLanguage.Russian, "ru"},
        };
    }
}
