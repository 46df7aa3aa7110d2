/*
 * Keeps the game's sound effects as named AudioSource components on this object and applies one
 * saved volume to all of them. Start maps names to the first five AudioSources in component order,
 * so the object needs at least five. The volume setter writes every track and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{	
	public Dictionary<string, AudioSource> track = new Dictionary<string, AudioSource>();

	void Start() 
	{
		AudioSource[] temp = gameObject.GetComponents<AudioSource>();

		track.Add("Button", temp[0]);
		track.Add("Switch", temp[1]);
		track.Add("Handle", temp[2]);
		track.Add("Lock", temp[3]);
		track.Add("Chicken", temp[4]);

		// Re-applies the saved level, default 1, now that the sources are registered.
		volume = PlayerPrefs.GetFloat("VolumeLevel", 1f);
	}

	public float volume 
	{
		get {
			 return PlayerPrefs.GetFloat("VolumeLevel", 1f);
		}

		set {
			foreach (var a in track) {
				a.Value.volume = value;
			}
			PlayerPrefs.SetFloat("VolumeLevel", value);
		}
	}

	public void PlaySound(string soundName) 
	{
		try {
			// A random pitch from 0.85 to 1.15 varies repeated sounds. An unknown name throws, and
			// the catch turns that into a logged error.
			track[soundName].pitch = UnityEngine.Random.Range(0.85f, 1.15f);
			track[soundName].Play();
		} catch {
			Debug.LogError("AudioManager: Unable to play sound: " + soundName + ".");
		}
	}

	public void StopSound(string soundName) 
	{
		try {
			track[soundName].Stop();
		} catch {
			Debug.LogError("AudioManager: Unable to stop sound: " + soundName + ".");
		}
	}
}
