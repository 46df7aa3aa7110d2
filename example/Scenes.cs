/*
 * Builds the three scenes as plain object trees and wires each button's onClick to the manager
 * methods a scene would call. Register gives Host one builder per scene name and then registers
 * the prefabs. Menu and Puzzle first call Common for the localization and audio objects and end by
 * building the level list. The later parts of the canvas are drawn on top, so build order decides
 * which object a tap reaches.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The host's scenes Intro, Menu and Puzzle (build indexes 0, 1, 2) as plain objects carrying the
/// project's components, with the button wiring a scene would hold.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This must run before Host.LoadScene. Game.Start calls it only once, guarded by a flag.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Intro", Intro);
		Host.AddScene("Menu", Menu);
		Host.AddScene("Puzzle", Puzzle);
		Prefabs.Register();
	}

	static void Intro()
	{
		Make("Loader").With<Intro>();
	}

	static void Menu()
	{
		Common();
		var canvas = Make("Canvas").transform;
		// The animator starts in Idle because it was added first. It moves to Intro once playIntro
		// is set. Idle has no condition, so the animator never goes back to it.
		Make("Intro", canvas).With<Animator>()
			.AddState("Idle", 1, null)
			.AddState("Intro", 1, a => a.GetBool("playIntro"), new ShowMenuBehaviour(), new VideoConrolBehaviour());

		var manager = Make("MenuManager").With<MenuManager>();
		var main = Make("MainMenu", canvas);
		main.With<CanvasGroup>();
		// The button and its phrase are both New, but its label child is named Continue.
		MenuButton("New", main.transform, manager.Play, 0.6f, "New", "Continue");
		MenuButton("Levels", main.transform, manager.ShowLevelMenu, 0.5f);
		MenuButton("Reset", main.transform, manager.ResetProgress, 0.4f);
		MenuButton("Quit", main.transform, manager.Quit, 0.3f);

		var levels = Make("LevelMenu", canvas);
		levels.With<CanvasGroup>();
		// The holder covers 0.25 to 0.85 of the height. Game.Show reads its anchoredPosition.x to
		// work out the page, so -2 screen widths means page 3.
		Make("LevelHolder", levels.transform, 0, 0.25f, 1, 0.85f).With<SlidingPanel>();
		MenuButton("Back", levels.transform, manager.ShowMainMenu, 0.1f);

		Make("OutTransition", canvas).With<Animator>()
			.AddState("Idle", 1, null)
			.AddState("MainMenu_Out", 0.5f, a => a.GetBool("isShowing"), new VideoConrolBehaviour());
		Mute(canvas);
		Levels(Make("LevelManager"));
	}

	static void Puzzle()
	{
		Common();
		var canvas = Make("Canvas").transform;
		var manager = Make("PuzzleManager").With<PuzzleManager>(p =>
		{
			// These sprites have names only, and the diode's sprite name is what Show prints.
			p.diodeRed = Sprite("DiodeRed");
			p.diodeGreen = Sprite("DiodeGreen");
		});
		// Square in pixels, so the board's rows and columns are equally far apart.
		Make("GameBoard", canvas, 0.05f, 0.25f, 0.95f, 0.25f + 648f / 1280);
		Make("Score", canvas, 0.7f, 0.85f, 0.9f, 0.92f).With<Text>();
		Make("Diode", canvas, 0.5f, 0.85f, 0.6f, 0.92f).With<Image>();
		var handle = Make("Handle", canvas, 0.05f, 0.1f, 0.25f, 0.2f);
		var pull = handle.With<Button>();
		handle.With<Image>();
		handle.With<HandleSwitch>();
		var sound = handle.With<AudioTumbler>();
		// Listeners run in the order they were added, so the sound plays before HandlePulled.
		pull.onClick.AddListener(() => sound.PlaySound("Handle"));
		pull.onClick.AddListener(handle.GetComponent<HandleSwitch>().HandlePulled);
		var pauseButton = Make("Pause", canvas, 0.05f, 0.85f, 0.2f, 0.92f);
		pauseButton.With<Image>();
		pauseButton.With<Button>().onClick.AddListener(manager.ShowPauseMenu);
		Mute(canvas);

		var window = Make("LevelWindow", canvas, 0.3f, 0.75f, 0.7f, 0.82f);
		// The window returns to Hidden once the current state's normalizedTime reaches 1. For
		// example, ShowSolid lasts 1.5 s, so after 1.5 s at speed 1 the time divided by the length
		// gives 1.
		window.With<Animator>()
			.AddState("Hidden", 1, a => a.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			.AddState("ShowSolid", 1.5f, a => a.GetBool("ShowSolid"), new VideoConrolBehaviour())
			.AddState("ShowTransparent", 1.5f, a => a.GetBool("ShowTransparent"), new VideoConrolBehaviour());
		var number = Make("LevelNumberText", window.transform);
		number.With<Text>();
		number.With<Outline>();
		number.With<ScaleOutline>();

		var end = Overlay("EndMenu", canvas);
		var chickens = Make("ChickenBoard", end.transform, 0.2f, 0.55f, 0.8f, 0.75f).With<Animator>();
		chickens.AddState("Chicken0", 0.5f, a => a.GetInteger("Chicken") == 0);
		for (int n = 1; n <= 3; n++)
		{
			// Copying n gives each condition its own count. If the lambdas captured n itself, they
			// would all see 4 after the loop ends.
			int count = n;
			// A Chicken state can only be entered from Chicken0, and each one plays the Chicken
			// sound.
			chickens.AddState("Chicken" + n, 0.5f, a => a.GetInteger("Chicken") == count && a.GetCurrentAnimatorStateInfo(0).IsName("Chicken0"),
				new PlaySoundBehaviour { soundName = "Chicken" }, new VideoConrolBehaviour());
		}
		// Once a nonzero count's clip has finished (0.5 s), the board moves to the small plate.
		chickens.AddState("ChickenPlateSmall", 0.5f, a => a.GetInteger("Chicken") > 0 && a.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1);
		MenuButton("Next", end.transform, manager.Next, 0.4f);
		MenuButton("Restart", end.transform, manager.Restart, 0.3f);

		var over = Overlay("GameOverMenu", canvas);
		MenuButton("Restart", over.transform, manager.Restart, 0.4f);
		MenuButton("Menu", over.transform, manager.Menu, 0.3f);

		var pause = Overlay("PauseMenu", canvas);
		MenuButton("Resume", pause.transform, manager.Resume, 0.5f);
		// Help lies under Menu, which moves down when Help is offered; Menu is anchored at a point
		// across, as ShowPauseMenu anchors it, and has a width of its own.
		MenuButton("Help", pause.transform, manager.AskForHelp, 0.338f).gameObject.With<CanvasGroup>(g =>
		{
			// Help stays invisible and does not answer. Menu is built after it at the same height,
			// so it is drawn on top and Game.Reached finds Menu there.
			g.alpha = 0;
			g.interactable = false;
		});
		var rect = (RectTransform)MenuButton("Menu", pause.transform, manager.Menu, 0.338f).transform;
		// The anchors share x = 0.5, so the button's width comes only from sizeDelta, which is 288
		// pixels centred on that point.
		rect.anchorMin = new Vector2(0.5f, 0.338f);
		rect.anchorMax = new Vector2(0.5f, 0.438f);
		rect.sizeDelta = new Vector2(288, 0);

		// Blocker comes after the menus, so when it is shown it covers all of them. While it is
		// hidden, taps pass through.
		Overlay("Blocker", canvas);
		Levels(Make("LevelManager"));
		Make("AdManager").With<AdManager>();
	}

	/// <summary>A full-screen image in a group that starts hidden and lets taps through; shown, it covers what lies beneath.</summary>
	static GameObject Overlay(string name, Transform canvas)
	{
		var g = Make(name, canvas);
		g.With<Image>();
		g.With<CanvasGroup>(c =>
		{
			c.alpha = 0;
			// With blocksRaycasts off, Game.TakesRaycasts skips this object and everything under
			// it until the group is changed.
			c.blocksRaycasts = false;
		});
		return g;
	}

	static void Mute(Transform canvas)
	{
		var mute = Make("Mute", canvas, 0.8f, 0.93f, 0.95f, 0.98f);
		var button = mute.With<Button>();
		mute.With<Image>();
		mute.With<MuteButton>(m =>
		{
			// Each state sets only its highlighted sprite, SoundOn or SoundOff.
			m.enableState = new SpriteState { highlightedSprite = Sprite("SoundOn") };
			m.disableState = new SpriteState { highlightedSprite = Sprite("SoundOff") };
		});
		button.onClick.AddListener(mute.GetComponent<MuteButton>().ButtonPressed);
	}
}
