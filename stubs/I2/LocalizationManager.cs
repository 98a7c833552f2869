// Stand-in for I2 Localization's LocalizationManager: terms from the Resources TextAsset "I2/Terms", objects through Resources.Load.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		private static Dictionary<string, Dictionary<string, string>> _terms;

		/// <summary>
		/// "Russian" on a Russian system, otherwise "English".
		/// </summary>
		public static string CurrentLanguage
		{
			get { return Application.systemLanguage == SystemLanguage.Russian ? "Russian" : "English"; }
		}

		/// <summary>
		/// Term → language → translation; empty when the table is missing.
		/// </summary>
		private static Dictionary<string, Dictionary<string, string>> Terms
		{
			get
			{
				if (_terms == null)
				{
					TextAsset asset = Resources.Load<TextAsset>("I2/Terms");
					_terms = asset != null
						? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(asset.text)
						: new Dictionary<string, Dictionary<string, string>>();
				}
				return _terms;
			}
		}

		public static bool TryGetTranslation(string term, out string translation, string overrideLanguage = null)
		{
			translation = null;
			return Terms.TryGetValue(term, out Dictionary<string, string> languages)
				&& languages.TryGetValue(overrideLanguage ?? CurrentLanguage, out translation);
		}

		public static T GetTranslatedObject<T>(string name) where T : Object
		{
			return Resources.Load<T>(name);
		}
	}
}
