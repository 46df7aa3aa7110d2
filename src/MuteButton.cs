/*
 * Toggles AudioManager volume between 0 and 1 on each press. The button's sprites follow it:
 * enableState while sound is on, disableState while muted. Start reads the current volume so the
 * icon matches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteButton : MonoBehaviour {

    public SpriteState enableState;
    public SpriteState disableState;

	private AudioManager _AudioManager;

	// Use this for initialization
	void Start () {
		_AudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();		
		if (_AudioManager.volume > 0) {
			ButtonWantsToMute(true);
		} else {
			ButtonWantsToMute(false);
		}
	}

    public void ButtonPressed()
    {
       
        // Any volume above zero counts as on, so pressing at a partial volume mutes.
        if (_AudioManager.volume > 0)
        {
			_AudioManager.volume = 0;
			ButtonWantsToMute(false);
		} 
		else 
		{
			_AudioManager.volume = 1;
			ButtonWantsToMute(true);
        }
    }

	private void ButtonWantsToMute(bool enable) {
		if (enable) {
			// The highlighted sprite doubles as the resting image.
			gameObject.GetComponent<Image> ().sprite = enableState.highlightedSprite;
			gameObject.GetComponent<Button> ().spriteState = enableState;

		} else {
			gameObject.GetComponent<Image> ().sprite = disableState.highlightedSprite;
			gameObject.GetComponent<Button> ().spriteState = disableState;
		} 
	}
}
