using UnityEngine;
using UnityEngine.UI;

namespace Lean
{
	/// <summary>This component allows you to set the Image.sprite so it's automatically localized.
	/// NOTE: This requires Lean.LeanPhraseName for the translation phrase to be chosen.</summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(Image))]
	[AddComponentMenu("Lean/Localized Image")]
	public class LeanLocalizedImage : LeanLocalizedBehaviour
	{
		public bool   AllowFallback;
		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var graphic = GetComponent<Image>();

			// A missing translation keeps the current sprite unless fallback is allowed; an object
			// that is not a Sprite sets the sprite to null.
			if (translation != null)
			{
				graphic.sprite = translation.Object as Sprite;
			}
			else if (AllowFallback == true)
			{
				graphic.sprite = FallbackSprite;
			}
		}
	}
}
