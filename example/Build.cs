using System;
using Lean;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers the scene and prefab builders share: objects with anchors, buttons, texts and the
/// button animator every menu button carries.
/// </summary>
public static class Build
{
	public static GameObject Make(string name, Transform parent = null, float x0 = 0, float y0 = 0, float x1 = 1, float y1 = 1)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent, false);
		var rect = (RectTransform)g.transform;
		rect.anchorMin = new Vector2(x0, y0);
		rect.anchorMax = new Vector2(x1, y1);
		return g;
	}

	public static T With<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>A text child localized by a phrase.</summary>
	public static GameObject Label(Transform parent, string phrase, string name = "Text")
	{
		var g = Make(name, parent);
		g.With<Text>();
		g.With<LeanLocalizedText>(t => t.PhraseName = phrase);
		return g;
	}

	/// <summary>States Button_Invisible and Button_Show, moved by the bool isShowing.</summary>
	public static Animator ButtonAnimator(GameObject g)
	{
		return g.With<Animator>()
			.AddState("Button_Invisible", 0.2f, a => !a.GetBool("isShowing"))
			.AddState("Button_Show", 0.2f, a => a.GetBool("isShowing"), new VideoConrolBehaviour());
	}

	/// <summary>A button with its animator, a sound on press and a localized label.</summary>
	public static Button MenuButton(string name, Transform parent, UnityAction onClick, float y, string phrase = null, string labelName = "Text")
	{
		var g = Make(name, parent, 0.3f, y, 0.7f, y + 0.08f);
		var button = g.With<Button>();
		g.With<Image>();
		ButtonAnimator(g);
		var sound = g.With<AudioTumbler>();
		button.onClick.AddListener(() => sound.PlaySound("Button"));
		button.onClick.AddListener(onClick);
		Label(g.transform, phrase ?? name, labelName);
		return button;
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>The objects every scene holds: localization and the five sound tracks.</summary>
	public static void Common()
	{
		Make("LeanLocalization").With<LeanLocalization>(l => Phrases.Fill(l));
		var audio = Make("AudioManager");
		audio.With<AudioManager>();
		foreach (string track in new[] { "Button", "Switch", "Handle", "Lock", "Chicken" })
			audio.With<AudioSource>(s => s.clip = new AudioClip { name = track });
	}

	public static void Levels(GameObject manager)
	{
		manager.With<LevelManager>();
		for (int i = 0; i < LevelData.All.Length; i++)
		{
			string[] f = LevelData.All[i].Split(' ');
			int moves = int.Parse(f[3]);
			Make("Level_" + i, manager.transform).With<Level>(l =>
			{
				l.map = f[0].Split('/');
				l.solution = f[1].Split('/');
				l.handleTurn = int.Parse(f[2]);
				l.movesGold = moves;
				l.movesSilver = moves + 1;
				l.movesBronze = moves + 3;
			});
		}
	}
}
