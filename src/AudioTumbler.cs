/*
 * Forwards sound requests to the AudioManager component on the scene object named AudioManager,
 * which is looked up once in Start.
 */
using UnityEngine;

public class AudioTumbler : MonoBehaviour 
{
	AudioManager _AudioManager;

	void Start() 
	{
		_AudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
	}

	public void PlaySound(string sound)
	{
		_AudioManager.PlaySound(sound);
	}
}
