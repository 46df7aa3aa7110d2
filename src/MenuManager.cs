/*
 * Drives the main menu scene. Start shows the main menu at once, labels the first button Continue
 * when progress exists, seeds PlayerPrefs on first run and lays out the level buttons. Both play
 * paths store CurrentLevel in PlayerPrefs, wait for the OutTransition animation to finish, then
 * load the Puzzle scene. Progress lives only in PlayerPrefs keys: LevelsCompleted, CurrentLevel,
 * TimeInGame and one LevelResult key per level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MenuManager : MonoBehaviour {
	public const int LEVELS_IN_ROW = 3;
	public const int LEVELS_IN_COLUMN = 4;

	public enum LevelPack {}
	public enum GamePlayType {}

	void Start () {
		VideoController.SetHighFps ();
		if (PlayerPrefs.GetInt ("LevelsCompleted", 0) > 0) {
			GameObject.Find("New/Continue").GetComponentInChildren<Lean.LeanLocalizedText>().SetPhraseName("Continue");
		}

		CanvasGroup lmenu = GameObject.Find ("LevelMenu").GetComponent<CanvasGroup> ();
		lmenu.alpha = 0;
		lmenu.blocksRaycasts = false;

		GameObject mmenu = GameObject.Find ("MainMenu");
		mmenu.GetComponent<CanvasGroup>().alpha = 1;
		Button[] mbuttons = mmenu.GetComponentsInChildren<Button>();
		foreach (Button b in mbuttons) {
			Animator an = b.GetComponent<Animator>();
			an.SetBool("isShowing", true);
			// Starting at normalized time 1 jumps to the end of the show animation, so the buttons
			// appear without animating.
			an.Play("Button_Show", -1, 1.0f);
		}
		// A missing LevelResult_0 marks a first run; seeding it to 0 gives level 1 its unlocked
		// button prefab, while unseen levels default to -1.
		if (!PlayerPrefs.HasKey("LevelResult_0")) {
			PlayerPrefs.SetInt("LevelResult_0", 0);
			PlayerPrefs.SetInt("LevelsCompleted", 0);
		}
		this.StartCoroutine("DrawLevelMenuCoroutine");
	}

	public void Play() {
		this.StartCoroutine ("PlayCoroutine");
	}

	IEnumerator PlayCoroutine() {
		int level = PlayerPrefs.GetInt ("LevelsCompleted");
		// Clamps to the last level index: with 12 levels, LevelsCompleted 12 becomes 11.
		level = Mathf.Clamp (level, 0, Singleton<LevelManager>.instance.GetComponentsInChildren<Level>().Length - 1);
		PlayerPrefs.SetInt ("CurrentLevel", level);

		Animator trans = GameObject.Find("OutTransition").GetComponent<Animator>();
		trans.SetTrigger("isShowing");
		while (true) {
			// The clip-info array can be empty during a transition, so its length is checked
			// before reading the clip name.
			if (trans.GetCurrentAnimatorClipInfo(0).Length > 0)
			if (trans.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("MainMenu_Out"))
				break;
			yield return null;
		}
		// After MainMenu_Out becomes current, this waits until it has played through once.
		while (trans.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
			yield return null;
		}
		
		Application.LoadLevel("Puzzle");
		
		yield return null;
	}

	public void Quit() {
		int gameTime = PlayerPrefs.GetInt ("TimeInGame", 0);
		// Adds this session's seconds since startup, truncated, to the stored total.
		gameTime += (int)Time.time;
		PlayerPrefs.SetInt ("TimeInGame", gameTime);
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add ("Time_In_Game", gameTime);
		data.Add ("Progress", "Puzzle_" + PlayerPrefs.GetInt ("LevelsCompleted", 0));
		Analytics.CustomEvent ("Quit", data);

		Application.Quit ();
	}

	public void ResetProgress() {
		// Wipes every PlayerPrefs key, then reseeds the same values as a first run.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("LevelResult_0", 0);
		PlayerPrefs.SetInt ("LevelsCompleted", 0);
	}

	public void ShowLevelMenu() {
		GameObject.Find ("Back").GetComponentInChildren<Animator> ().SetBool ("isShowing", false);
		GameObject.Find ("Back").GetComponentInChildren<Animator> ().Play("Button_Invisible");
		CanvasGroup mmenu = GameObject.Find ("MainMenu").GetComponent<CanvasGroup> ();
		mmenu.alpha = 0;
		mmenu.blocksRaycasts = false;

		CanvasGroup lmenu = GameObject.Find ("LevelMenu").GetComponent<CanvasGroup> ();
		lmenu.alpha = 1;
		lmenu.blocksRaycasts = true;
		lmenu.transform.FindChild("Back").GetComponentInChildren<Animator> ().SetBool ("isShowing", true);
	}

	protected IEnumerator DrawLevelMenuCoroutine() {
		GameObject levelHolder = GameObject.Find("LevelHolder");
		// Each row is a quarter of the holder's height. size is that height in pixels, and dx
		// turns it into a fraction of the width so cells are square. For an 800x600 holder, size
		// is 150 and dx is 0.1875.
		float dy = 1.0f / LEVELS_IN_COLUMN;
		float size = dy * levelHolder.GetComponent<RectTransform> ().rect.height;
		float dx = size / levelHolder.GetComponent<RectTransform>().rect.width;

		// One page width expressed in holder-width units, used to place later pages off to the
		// right.
		float screenWidthInPercent = Screen.width / levelHolder.GetComponent<RectTransform>().rect.width;

		int levelsCount = Singleton<LevelManager>.instance.transform.childCount;
		for (int i = 0; i < levelsCount; i++) {
			// The prefab is chosen by the stored result, so a level with no entry loads
			// "LevelButton -1".
			GameObject button = (GameObject)Instantiate(Resources.Load("LevelButton " + PlayerPrefs.GetInt("LevelResult_" + i, -1)));
			Text text = button.GetComponentInChildren<Text>();
			string level = string.Empty + (i + 1);
			button.gameObject.name = level;
			text.text = level;

			// Columns sit at -dx, 0 and +dx around the prefab's anchors.
			float x = ((i % LEVELS_IN_ROW) - 1) * dx;
			// i / LEVELS_IN_ROW is integer division. The row r = (i / 3) % 4 gives y = (1.5 - r) *
			// dy, so rows run from 0.375 down to -0.375. For example, i = 7 lands in column 0 and
			// row 2, with y = -0.125.
			float y = (1 - Mathf.Floor(i / LEVELS_IN_ROW) % LEVELS_IN_COLUMN + .5f) * dy;
			// Twelve buttons per page: i from 0 to 11 is page 0, and 12 starts page 1.
			int page = (int)Mathf.Floor(i / (LEVELS_IN_ROW * LEVELS_IN_COLUMN));

			x += screenWidthInPercent * page;

			button.transform.SetParent(GameObject.Find("LevelHolder").transform, false);
			button.GetComponent<RectTransform>().anchorMax += new Vector2(x,  y);
			button.GetComponent<RectTransform> ().anchorMin += new Vector2 (x, y);
		}
		// This stores the index of the last page: 12 levels give 0 and 13 give 1.
		levelHolder.GetComponent<SlidingPanel> ().pages = (int)Mathf.Floor ((levelsCount - 1) / (LEVELS_IN_ROW * LEVELS_IN_COLUMN));
		yield return null;
	}

	public void ShowMainMenu() {
		CanvasGroup lmenu = GameObject.Find ("LevelMenu").GetComponent<CanvasGroup> ();
		lmenu.alpha = 0;
		lmenu.blocksRaycasts = false;

		CanvasGroup mmenu = GameObject.Find ("MainMenu").GetComponent<CanvasGroup> ();
		Button[] mbuttons = mmenu.GetComponentsInChildren<Button>();
		foreach (Button b in mbuttons) {
			// Snapping the buttons invisible before setting isShowing again makes their show
			// animation replay each time the menu returns.
			b.GetComponent<Animator>().SetBool("isShowing", false);
			b.GetComponent<Animator>().Play("Button_Invisible");
		}
		mmenu.alpha = 1;	
		mmenu.blocksRaycasts = true;
		foreach (Button b in mbuttons) {
			b.GetComponent<Animator>().SetBool("isShowing", true);
		}
	}

	public void PlayLevel(int l) {
		this.StartCoroutine ("PlayLevelCoroutine", l);
	}

	IEnumerator PlayLevelCoroutine(int l) {
		// Out-of-range requests fall back to the first or last level.
		l = Mathf.Clamp (l, 0, Singleton<LevelManager>.instance.GetComponentsInChildren<Level>().Length - 1);
		Debug.Log ("Loading level " + l);
		PlayerPrefs.SetInt ("CurrentLevel", l);
		
		Animator trans = GameObject.Find("OutTransition").GetComponent<Animator>();
		trans.SetTrigger("isShowing");
		while (true) {
			if (trans.GetCurrentAnimatorClipInfo(0).Length > 0)
					if (trans.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("MainMenu_Out"))
						break;
			yield return null;
		}
		while (trans.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
			yield return null;
		}
	
		Application.LoadLevel("Puzzle");
		
		yield return null;
	}


}
