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
			bool unlocked = result >= 0;
			Host.AddResource("LevelButton " + result, () => LevelButton(look, unlocked));
		}
		Host.AddResource("Wall", () => Tile("Wall", "Untagged").gameObject);
		Host.AddResource("Switch ON", () => Switch(true));
		Host.AddResource("Switch OFF", () => Switch(false));
		Host.AddResource("GameButton", GameButton);
		// The pointer and the guide lines are drawn over the tiles but let taps through.
		Host.AddResource("Pointer", () =>
		{
			var pointer = Tile("Pointer", "Untagged", false);
			pointer.raycastTarget = false;
			return pointer.gameObject;
		});
		Host.AddResource("Line", () => Make("Line").With<Line>().gameObject.With<Image>(i => i.raycastTarget = false).gameObject);
		Host.AddResource("DialogMenu", DialogMenu);
		Host.AddResource("BirdMessage", BirdMessage);
		Host.AddResource("BallMessage", BallMessage);
		Host.AddResource("Obstacle", Obstacle);
		// The project's collision matrix: the board's tiles stay out of the mini-games.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Interactive"), 0);
	}

	/// <summary>A locked button has no LevelButton click: it takes no taps.</summary>
	static GameObject LevelButton(string look, bool unlocked)
	{
		var g = Make("LevelButton", null, 0.45f, 0.45f, 0.55f, 0.55f);
		g.With<Image>(i => i.sprite = Sprite(look));
		var button = g.With<Button>();
		if (unlocked) button.onClick.AddListener(g.With<LevelButton>().OnClick);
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

	/// <summary>MessagePanel with Image, Message, and Accept and Back, each a LayoutElement over a button; rows stacked top down.</summary>
	static GameObject DialogMenu()
	{
		var g = Make("DialogMenu");
		g.With<Image>();
		var panel = Make("MessagePanel", g.transform, 0.1f, 0.3f, 0.9f, 0.7f);
		panel.With<VerticalLayoutGroup>();
		var image = Make("Image", panel.transform, 0, 0.75f);
		image.With<Image>();
		image.With<LayoutElement>();
		Label(panel.transform, null, "Message");
		var message = (RectTransform)panel.transform.FindChild("Message");
		message.anchorMin = new Vector2(0, 0.5f);
		message.anchorMax = new Vector2(1, 0.75f);
		foreach (string name in new[] { "Accept", "Back" })
		{
			float y = name == "Accept" ? 0.27f : 0.03f;
			var row = Make(name, panel.transform, 0, y, 1, y + 0.2f);
			row.With<LayoutElement>();
			var button = Make("Button", row.transform);
			button.With<Button>();
			button.With<Image>();
			ButtonAnimator(button);
			Label(button.transform, null);
		}
		return g;
	}

	/// <summary>The mini-game window over the puzzle: its scrolling back, the player and a Jump button.</summary>
	static GameObject MiniGame(string name, float y0, float y1, out GameObject window, out GameObject player)
	{
		var g = Make(name);
		g.With<Image>();
		window = Make(name.Replace("Message", "GameWindow"), g.transform, 0.05f, y0, 0.95f, y1);
		Make(name.Replace("Message", "GameBack"), window.transform).With<Animator>().AddState("Scroll", 1, null);
		player = Make(name.Replace("Message", ""), window.transform, 0.5f, 0.5f, 0.5f, 0.5f);
		((RectTransform)player.transform).sizeDelta = new Vector2(60, 60);
		player.With<Image>();
		player.With<Rigidbody2D>();
		player.With<UICircleCollider>();
		var jump = Make("Jump", g.transform, 0.3f, 0.1f, 0.7f, 0.18f);
		jump.With<Button>();
		ButtonAnimator(jump);
		Label(jump.transform, "Jump");
		return g;
	}

	static GameObject BirdMessage()
	{
		var g = MiniGame("BirdMessage", 0.25f, 0.75f, out var window, out var bird);
		Make("Ceiling", window.transform, 0, 1, 1, 1.05f).With<UIBoxCollider>();
		Make("Ground", window.transform, 0, -0.05f, 1, 0).With<UIBoxCollider>();
		bird.With<Animator>()
			.AddState("Fly", 0.5f, a => a.GetBool("Fly"), new Hover())
			.AddState("Fall", 0.5f, a => !a.GetBool("Fly"));
		g.transform.FindChild("Jump").GetComponent<Button>().onClick.AddListener(bird.With<BirdControl>().Jump);
		return g;
	}

	static GameObject BallMessage()
	{
		var g = MiniGame("BallMessage", 0.3f, 0.65f, out var window, out var ball);
		Make("Floor", window.transform, 0, 0, 1, 0.1f).With<UIBoxCollider>();
		var rect = (RectTransform)ball.transform;
		rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 0.1f);
		g.transform.FindChild("Jump").GetComponent<Button>().onClick.AddListener(ball.With<BallControll>().Jump);
		return g;
	}

	/// <summary>A column with a gap between Top and Bottom, entering at the window's right edge.</summary>
	static GameObject Obstacle()
	{
		var g = Make("Obstacle", null, 0.85f, 0, 1, 1);
		Make("Top", g.transform, 0, 0.7f, 1, 1).With<UIBoxCollider>();
		Make("Bottom", g.transform, 0, 0, 1, 0.3f).With<UIBoxCollider>();
		return g;
	}

	/// <summary>The Fly clip: the bird hovers where it is put, whatever gravity does.</summary>
	class Hover : StateMachineBehaviour
	{
		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			((RectTransform)animator.transform).anchoredPosition = Vector2.zero;
		}
	}
}
