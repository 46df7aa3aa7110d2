using UnityEngine;

namespace Lean
{
	/// <summary>You can add this attribute to a string field and this string will be displayed as a ComboBox using all the phrase names in your project.</summary>
	public class LeanPhraseNameAttribute : PropertyAttribute
	{
	}
}
