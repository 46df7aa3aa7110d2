/*
 * Builds modal dialogs from the DialogMenu prefab under the scene's Canvas. CreateDialog and
 * CreateMessage first instantiate a window, which is kept in the static menu field. They then fill
 * in its picture, localized message and buttons. Back destroys whatever window menu currently
 * holds and clears isShowing, so dialogs are meant to be opened one at a time and closed with
 * Back.
 */
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using Lean;

public class Dialog : MonoBehaviour 
{
	public static bool isShowing = false;

	public delegate void OnButtonClickAction();

	private static GameObject menu;
	private static UnityAction ae;
	private static UnityAction af;

	public static void CreateDialog(string msg, string btn, OnButtonClickAction AcceptButtonAct, OnButtonClickAction BackButtonAct = null, string picName = "")
	{
		CreateNewWindow();

		DrawPicture(picName);
		DrawMessage(msg);
		DrawAcceptButton(btn, AcceptButtonAct, BackButtonAct);
		DrawBackButton("Back", BackButtonAct);
	}

	public static void CreateMessage(string msg, string btn, OnButtonClickAction act = null, string picName = "")
	{
		CreateNewWindow();

		DrawPicture(picName);
		DrawMessage(msg);
		DrawBackButton(btn, act);
	}

	static void CreateNewWindow() 
	{
		isShowing = true;

		menu = Instantiate(Resources.Load("DialogMenu")) as GameObject;

		menu.transform.SetParent(GameObject.Find("Canvas").transform, false);
		menu.transform.SetAsLastSibling();
		menu.name = "Dialog";

		// Sizes come from the screen height using integer division; for example, an 800-pixel
		// screen gives spacing 20. All preferred heights start at 0 so unused parts stay collapsed
		// until a Draw method sizes them.
		menu.GetComponentInChildren<VerticalLayoutGroup>().spacing = Screen.height / 40;

		foreach (var i in menu.GetComponentsInChildren<LayoutElement>()) {
			i.preferredHeight = 0f;
		}
	}

	static void DrawPicture(string picName)
	{
		GameObject image = null;

		// Scans the direct children of MessagePanel for one named Image; if several match, the
		// last one wins. The prefab must contain it.
		foreach (Transform child in menu.transform.FindChild("MessagePanel")) {
			if (child.name.Equals("Image")) {
				image = child.gameObject;
			}
		}

		// A non-empty picName loads a sprite from Resources and shows it at a quarter of the
		// screen height. The empty default collapses the image slot.
		if (!picName.Equals(string.Empty)) {
			image.GetComponent<LayoutElement>().preferredHeight = Screen.height / 4;

			Object testSprite = Resources.Load(picName);
			Debug.Log(testSprite);
			image.GetComponent<Image>().sprite = Resources.Load<Sprite>(picName);
		} else {
			image.GetComponent<LayoutElement>().preferredHeight = 0;
		}
	}

	static void DrawMessage(string msg)
	{	
		Transform message = null;
		foreach (Transform child in menu.transform.FindChild("MessagePanel")) {
			if (child.name.Equals("Message")) {
				message = child;
			}
		}

		// msg is a phrase name handed to the localization component, not display text. The font
		// size is the screen height divided by 30.
		message.GetComponent<LeanLocalizedText>().SetPhraseName(msg);
		message.GetComponent<Text>().fontSize = Screen.height / 30;
	}

	static void DrawBackButton(string btn, OnButtonClickAction BackButtonAct = null)
	{
		Transform backButton = null;

		// Buttons are found through their parent's name, so the Back and Accept containers each
		// wrap a Button.
		foreach (var b in menu.transform.FindChild("MessagePanel").GetComponentsInChildren<Button>()) {
			if (b.transform.parent.name.Equals("Back")) {
				backButton = b.transform.parent;
			}
		}

		backButton.GetComponent<LayoutElement>().preferredHeight = Screen.height / 10;
		backButton.GetComponentInChildren<Animator>().SetBool("isShowing", true);
		// Back always closes the window first. The optional callback runs after it, because
		// UnityEvent listeners run in the order they were added.
		backButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => { Back(); });

		if (BackButtonAct != null) {
			backButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => { BackButtonAct.Invoke(); });
		}

		backButton.GetComponentInChildren<LeanLocalizedText>().SetPhraseName(btn);
	}

	static void DrawAcceptButton(string btn, OnButtonClickAction AcceptButtonAct, OnButtonClickAction BackButtonAct = null)
	{
		Transform acceptButton = null;

		foreach (var b in menu.transform.FindChild("MessagePanel").GetComponentsInChildren<Button>()) {
			if (b.transform.parent.name.Equals("Accept")) {
				acceptButton = b.transform.parent;
			}
		}

		acceptButton.GetComponent<LayoutElement>().preferredHeight = Screen.height / 10;

		acceptButton.GetComponentInChildren<Animator>().SetBool("isShowing", true);

		// Accept closes the window, then runs BackButtonAct if one is given, then AcceptButtonAct,
		// which therefore must not be null.
		acceptButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => { Back(); });

		if (BackButtonAct != null) {
			acceptButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => { BackButtonAct.Invoke(); });
		}

		acceptButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => { AcceptButtonAct.Invoke(); });
		acceptButton.GetComponentInChildren<LeanLocalizedText>().SetPhraseName(btn);
	}

	/// <summary>
	/// Disables both buttons for two seconds and then re-enables them. It must be started as a
	/// coroutine and expects both Accept and Back to exist.
	/// </summary>
	static IEnumerator BlockButtons()
	{
		Transform acceptButton = null;
		Transform backButton = null;

		foreach (var b in menu.transform.FindChild("MessagePanel").GetComponentsInChildren<Button>()) {
			if (b.transform.parent.name.Equals("Accept")) {
				acceptButton = b.transform.parent;
			} else if (b.transform.parent.name.Equals("Back")) {
				backButton = b.transform.parent;
			}
		}

		acceptButton.GetComponentInChildren<UnityEngine.UI.Button>().enabled = false;
		backButton.GetComponentInChildren<UnityEngine.UI.Button>().enabled = false;

		yield return new WaitForSeconds(2);

		acceptButton.GetComponentInChildren<UnityEngine.UI.Button>().enabled = true;
		backButton.GetComponentInChildren<UnityEngine.UI.Button>().enabled = true;
	}

	/// <summary>
	/// Affects only the window stored by the latest CreateNewWindow call.
	/// </summary>
	public static void Back()
	{
		isShowing = false;
		Destroy(menu);
		Debug.Log("Object destroyed itself");
	}
}
