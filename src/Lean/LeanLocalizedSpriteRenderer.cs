using UnityEngine;

namespace Lean
{
	/// <summary>This component allows you to set the SpriteRenderer.sprite so it's automatically localized.
	/// NOTE: This requires Lean.LeanPhraseName for the translation phrase to be chosen.</summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(SpriteRenderer))]
	[AddComponentMenu("Lean/Localized Sprite Renderer")]
	public class LeanLocalizedSpriteRenderer : LeanLocalizedBehaviour
	{
		public bool   AllowFallback;
		public Sprite FallbackSprite;

		public override void UpdateTranslation(LeanTranslation translation)
		{
			var spriteRenderer = GetComponent<SpriteRenderer>();
			
			// Without a translation the sprite only changes when fallback is allowed; a
			// translation object that is not a Sprite clears the sprite.
			if (translation != null)
			{
				spriteRenderer.sprite = translation.Object as Sprite;
			}
			else if (AllowFallback == true)
			{
				spriteRenderer.sprite = FallbackSprite;
			}
		}
	}
}
