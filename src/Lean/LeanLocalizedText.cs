using UnityEngine;
using UnityEngine.UI;

namespace Lean
{
	/// <summary>This component allows you to set the Text.text so it's automatically localized.
	/// NOTE: This requires Lean.LeanPhraseName for the translation phrase to be chosen.</summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(Text))]
	[AddComponentMenu("Lean/Localized Text")]
	public class LeanLocalizedText : LeanLocalizedBehaviour
	{
		public bool   AllowFallback;
		public string FallbackText;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var text = GetComponent<Text>();
			
			// A missing translation leaves the current text untouched unless AllowFallback is set.
			if (translation != null)
			{
				text.text = translation.Text;
			}
			else if (AllowFallback == true)
			{
				text.text = FallbackText;
			}
		}
	}
}
