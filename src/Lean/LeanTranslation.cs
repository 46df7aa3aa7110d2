using UnityEngine;
using System;

namespace Lean
{
	/// <summary>This class stores a single translation for a phrase, with different properties.</summary>
	[Serializable]
	public class LeanTranslation
	{
		/// <summary>The language this translation is for.</summary>
		public string Language;

		/// <summary>If you need to store or swap text then this string field can be used.
		/// NOTE: This is used by the Lean.LeanLocalizedText component.</summary>
		public string Text;
		
		/// <summary>If you need to store or swap a specific Unity Object then this object field can be used.
		/// NOTE: This is used by the Lean.LeanLocalizedImage, Lean.LeanLocalizedSpriteRenderer, and Lean.LeanLocalizedAudioSource component.</summary>
		public UnityEngine.Object Object;
	}
}
