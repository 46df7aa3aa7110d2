using UnityEngine;

namespace Lean
{
	/// <summary>This component allows you to set the AudioSource.clip so it's automatically localized.
	/// NOTE: This requires Lean.LeanPhraseName for the translation phrase to be chosen.</summary>
	[ExecuteInEditMode]
	[RequireComponent(typeof(AudioSource))]
	[AddComponentMenu("Lean/Localized Audio Source")]
	public class LeanLocalizedAudioSource : LeanLocalizedBehaviour
	{
		public bool      AllowFallback;
		public AudioClip FallbackAudioClip;
		
		public override void UpdateTranslation(LeanTranslation translation)
		{
			var audioSource = GetComponent<AudioSource>();
			
			// A missing translation keeps the current clip unless fallback is allowed; an object
			// that is not an AudioClip sets the clip to null.
			if (translation != null)
			{
				audioSource.clip = translation.Object as AudioClip;
			}
			else if (AllowFallback == true)
			{
				audioSource.clip = FallbackAudioClip;
			}
		}
	}
}
