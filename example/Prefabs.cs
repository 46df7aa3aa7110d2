using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The prefabs under Resources, each built fresh on Resources.Load.</summary>
public static class Prefabs
{
	public static void Register()
	{
		for (int result = -1; result <= 3; result++)
		{
			string look = result < 0 ? "locked" : result + " chickens";
			Host.AddResource("LevelButton " + result, () => LevelButton(look));
		}
		Host.AddResource("Wall", () => Tile("Wall", "Untagged").gameObject);
		Host.AddResource("Switch ON", () => Switch(true));
		Host.AddResource("Switch OFF", () => Switch(false));
		Host.AddResource("GameButton", GameButton);
		Host.AddResource("Pointer", () => Tile("Pointer", "Untagged", false).gameObject);
		Host.AddResource("Line", () => Make("Line").With<Line>().gameObject.With<Image>().gameObject);
		Host.AddResource("DialogMenu", DialogMenu);
	}

	static GameObject LevelButton(string look)
	{
		var g = Make("LevelButton", null, 0.45f, 0.45f, 0.55f, 0.55f);
		g.With<Image>(i => i.sprite = Sprite(look));
		var click = g.With<LevelButton>();
		g.With<Button>().onClick.AddListener(click.OnClick);
		Make("Text", g.transform).With<Text>();
		return g;
	}

	/// <summary>A board tile a fifth of the board wide, centred, with a collider unless it is the pointer.</summary>
	static Image Tile(string name, string tag, bool solid = true)
	{
		var g = Make(name, null, 0.4f, 0.4f, 0.6f, 0.6f);
		g.tag = tag;
		if (solid) g.With<UIBoxCollider>();
		return g.With<Image>();
	}

	static GameObject Switch(bool on)
	{
		var g = Make(on ? "Switch ON" : "Switch OFF", null, 0.4f, 0.4f, 0.6f, 0.6f);
		g.tag = "Switch";
		g.With<UIBoxCollider>();
		var image = Make("Image", g.transform);
		image.With<Image>();
		image.With<Animator>()
			.AddState("Off", 0.2f, a => !a.GetBool("isOn"), new PlaySoundBehaviour { soundName = "Switch" }, new VideoConrolBehaviour())
			.AddState("On", 0.2f, a => a.GetBool("isOn"), new PlaySoundBehaviour { soundName = "Switch" }, new VideoConrolBehaviour());
		var sw = g.With<Switch>(s => s.isOn = on);
		g.With<Button>().onClick.AddListener(sw.SwitchPressed);
		return g;
	}

	static GameObject GameButton()
	{
		var g = Tile("GameButton", "Button").gameObject;
		var wrench = g.With<GameButton>();
		g.With<Button>().onClick.AddListener(wrench.ButtonPressed);
		return g;
	}

	/// <summary>MessagePanel with Image, Message, and Accept and Back, each a LayoutElement over a button.</summary>
	static GameObject DialogMenu()
	{
		var g = Make("DialogMenu");
		g.With<Image>();
		var panel = Make("MessagePanel", g.transform, 0.1f, 0.3f, 0.9f, 0.7f);
		panel.With<VerticalLayoutGroup>();
		var image = Make("Image", panel.transform);
		image.With<Image>();
		image.With<LayoutElement>();
		Label(panel.transform, null, "Message");
		foreach (string name in new[] { "Accept", "Back" })
		{
			var row = Make(name, panel.transform);
			row.With<LayoutElement>();
			var button = Make("Button", row.transform);
			button.With<Button>();
			button.With<Image>();
			ButtonAnimator(button);
			Label(button.transform, null);
		}
		return g;
	}
}
