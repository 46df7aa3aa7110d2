// Stand-in for the rest of the Lean localization package, not the package: the phrase store and the localized component's base.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
	/// <summary>Holds the current language and the phrases; the last one to wake is used.</summary>
	public class LeanLocalization : MonoBehaviour
	{
		public static LeanLocalization Instance;

		[LeanLanguageName]
		public string CurrentLanguage;

		public List<LeanPhrase> Phrases = new List<LeanPhrase>();

		protected virtual void Awake()
		{
			Instance = this;
		}

		/// <summary>The named phrase's translation for the current language, or null.</summary>
		public static LeanTranslation GetTranslation(string phraseName)
		{
			if (Instance == null) return null;
			var phrase = Instance.Phrases.Find(p => p.Name == phraseName);
			return phrase != null ? phrase.FindTranslation(Instance.CurrentLanguage) : null;
		}
	}

	/// <summary>Base of the localized components: takes its phrase's translation when it goes live and on SetPhraseName.</summary>
	public abstract class LeanLocalizedBehaviour : MonoBehaviour
	{
		[LeanPhraseName]
		public string PhraseName;

		protected virtual void Start()
		{
			UpdateLocalization();
		}

		public void SetPhraseName(string newPhraseName)
		{
			PhraseName = newPhraseName;
			UpdateLocalization();
		}

		public void UpdateLocalization()
		{
			UpdateTranslation(LeanLocalization.GetTranslation(PhraseName));
		}

		public abstract void UpdateTranslation(LeanTranslation translation);
	}
}
