using UnityEngine;
using System;
using System.Collections.Generic;

namespace Lean
{
	/// <summary>This class stores a named phrase, and a list of its translations.</summary>
	[Serializable]
	public class LeanPhrase
	{
		/// <summary>The name given to this phrase.</summary>
		public string Name;
		
		/// <summary>The list of translations for this phrase.</summary>
		public List<LeanTranslation> Translations = new List<LeanTranslation>();

		/// <summary>Find a translation by language.
		/// If the translation hasn't been added then it will return null.</summary>
		public LeanTranslation FindTranslation(string language)
		{
			// Matches by exact, case-sensitive string equality; the first match wins, so a later
			// entry with the same language is never returned.
			return Translations.Find(t => t.Language == language);
		}

		/// <summary>This adds a translation for this phrase using the specified language.
		/// If the translation has already been added then it will return that instead.</summary>
		public LeanTranslation AddTranslation(string language)
		{
			// Reusing an existing entry keeps one translation per language when added through this
			// method.
			var translation = FindTranslation(language);

			if (translation == null)
			{
				translation          = new LeanTranslation();
				translation.Language = language;
				
				Translations.Add(translation);
			}

			return translation;
		}
	}
}
