/*
 * Survives the switch to the Menu scene. When scene index 1 loads, it starts the intro animation,
 * hides the main menu and destroys itself.
 */
using UnityEngine;

public class Intro : MonoBehaviour 
{
	void Awake() 
	{
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel("Menu");
	}

	void OnLevelWasLoaded(int level) 
	{					
		// If the Intro or MainMenu object is missing, the exception is swallowed and this object
		// is not destroyed.
		try {
			if (level == 1) {
				GameObject.Find("Intro").GetComponent<Animator>().SetTrigger("playIntro");
				GameObject.Find("MainMenu").GetComponent<CanvasGroup>().alpha = 0f;
				Destroy(this.gameObject);
			}	
		} catch {}	
	}
}
