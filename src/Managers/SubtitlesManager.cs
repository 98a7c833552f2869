/*
 * Shows localized subtitles through whichever SubtitlesController is currently assigned to
 * Controller. Every call writes to its Text, so Controller must be set first. ShowRandom picks one
 * of the key's variants, for example index 0, 1 or 2 when there are three.
 */
using Controllers;
using UnityEngine;

namespace Managers
{
    public static class SubtitlesManager
    {
        public static SubtitlesController Controller;

        public static void ShowRandom(string key)
        {
            var texts = LanguageManager.LoadTexts(key);
            // An unknown key gives an empty list, which shows no subtitle.
            var index = Random.Range(0, texts.Count);
            Controller.Text = texts.Count > 0 ? texts[index] : string.Empty;
        }

        public static void ShowText(string key)
        {
            var text = LanguageManager.LoadText(key);
            Controller.Text = text;
        }

        public static void EraseText()
        {
            Controller.Text = string.Empty;
        }
    }
}
