using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The host's command loop: click, drag, wait and show, each run through the stand-in's frames.</summary>
public static class Game
{
	static bool registered;

	/// <summary>The file in the folder the example is started from that keeps the saves between runs.</summary>
	public const string SavesFile = "PlayerPrefs.txt";

	/// <summary>A fresh run with Intro loaded: the saves kept in that file, or none in memory.</summary>
	public static void Start(string savesFile = null)
	{
		if (!registered) Scenes.Register();
		registered = true;
		Host.Reset(savesFile);
		Host.LoadScene("Intro");
	}

	public static void Main()
	{
		Start(SavesFile);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string output = Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}

	/// <summary>Runs one command line; returns what it has to say.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string rest = string.Join(" ", words.Skip(1));
		float number;
		switch (words[0])
		{
			case "click" when words.Length > 1: return Click(rest);
			case "drag" when words.Length > 2 && float.TryParse(words[words.Length - 1], out number):
				// drag PATH DX, or drag PATH DX SECONDS
				if (words.Length > 3 && float.TryParse(words[words.Length - 2], out float dx))
					return Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)), dx, number);
				return Drag(string.Join(" ", words.Skip(1).Take(words.Length - 2)), number, 0.1f);
			case "wait" when words.Length == 2 && float.TryParse(words[1], out number): Host.Run(number); return "";
			case "show": return Show();
			default: return "commands: click PATH | drag PATH DX [SECONDS] | wait SECONDS | show";
		}
	}

	/// <summary>Enabled, interactable, and reached by a tap at its centre.</summary>
	static bool Answers(Button b)
	{
		return b.enabled && Groups(b.gameObject).All(c => c.blocksRaycasts && c.interactable) && Reached(Centre(b.transform)) == b;
	}

	static System.Collections.Generic.IEnumerable<CanvasGroup> Groups(GameObject g)
	{
		return Ancestors(g).SelectMany(a => a.GetComponents<CanvasGroup>());
	}

	/// <summary>
	/// Where Unity's UI sends a tap: the topmost graphic there that takes raycasts (drawn later is
	/// on top; a CanvasGroup above it with blocksRaycasts off lets it through), then the nearest
	/// Button at or above it.
	/// </summary>
	static Button Reached(Vector2 point)
	{
		if (point.x < 0 || point.y < 0 || point.x > Screen.width || point.y > Screen.height) return null;
		var top = Host.objects.Where(g => g.transform.parent == null).SelectMany(g => g.GetComponentsInChildren<Transform>())
			.LastOrDefault(t => TakesRaycasts(t.gameObject) && Contains(t, point));
		return top == null ? null : Ancestors(top.gameObject).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
	}

	static bool TakesRaycasts(GameObject g)
	{
		return (g.GetComponents<Image>().Any(i => i.enabled && i.raycastTarget) || g.GetComponents<Text>().Any(t => t.enabled))
			&& Groups(g).All(c => c.blocksRaycasts);
	}

	static Vector2 Centre(Transform t)
	{
		var r = (RectTransform)t;
		return (Vector2)r.position + new Vector2(r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2);
	}

	static bool Contains(Transform t, Vector2 point)
	{
		var r = (RectTransform)t;
		Vector2 d = point - (Vector2)r.position;
		return d.x >= r.rect.x && d.x <= r.rect.x + r.rect.width && d.y >= r.rect.y && d.y <= r.rect.y + r.rect.height;
	}

	static System.Collections.Generic.IEnumerable<GameObject> Ancestors(GameObject g)
	{
		for (Transform t = g.transform; t != null; t = t.parent) yield return t.gameObject;
	}

	static bool Visible(GameObject g)
	{
		return Groups(g).All(c => c.alpha > 0);
	}

	static GameObject[] Matching(string path)
	{
		return Host.objects.Where(g => Host.PathEndsWith(g, path)).ToArray();
	}

	/// <summary>
	/// Taps the centre of the Button on (or below) the object whose path ends with PATH; the tap
	/// runs the onClick of the button it reaches, if that answers; then a frame.
	/// </summary>
	public static string Click(string path)
	{
		var buttons = Matching(path).Select(g => g.GetComponentInChildren<Button>()).Where(b => b != null).ToArray();
		if (buttons.Length == 0) return "no button " + path;
		var button = buttons.FirstOrDefault(Answers);
		string said = button == null ? path + " does not answer" : "";
		var reached = button ?? Reached(Centre(buttons[0].transform));
		Host.Frame(reached != null && Answers(reached) ? reached.onClick.Invoke : (Action)null);
		return said;
	}

	/// <summary>Drags the object's drag handlers by dx pixels over the given seconds.</summary>
	public static string Drag(string path, float dx, float seconds)
	{
		var target = Matching(path).FirstOrDefault();
		if (target == null) return "no " + path;
		var data = new PointerEventData();
		Vector2 start = target.transform.position;
		Input.mousePosition = start;
		Host.Frame(() => Array.ForEach(target.GetComponents<IBeginDragHandler>(), h => h.OnBeginDrag(data)));
		int frames = Math.Max(1, (int)Math.Round(seconds / Host.FixedStep));
		for (int i = 1; i <= frames; i++)
		{
			Input.mousePosition = start + new Vector2(dx * i / frames, 0);
			Host.Frame(() => Array.ForEach(target.GetComponents<IDragHandler>(), h => h.OnDrag(data)));
		}
		Host.Frame(() => Array.ForEach(target.GetComponents<IEndDragHandler>(), h => h.OnEndDrag(data)));
		return "";
	}

	static string Label(GameObject g)
	{
		var text = g.GetComponentInChildren<Text>();
		return text != null && text.text != g.name ? g.name + ": " + text.text : g.name;
	}

	static string Buttons(GameObject g)
	{
		return string.Join(" ", g.GetComponentsInChildren<Button>().Where(b => Visible(b.gameObject))
			.Select(b => "[" + Label(b.gameObject) + (Answers(b) ? "" : " (off)") + "]"));
	}

	/// <summary>What a player would see.</summary>
	public static string Show()
	{
		var s = new StringBuilder();
		var main = GameObject.Find("MainMenu");
		if (main != null) s.AppendLine("MainMenu " + (Visible(main) ? Buttons(main) : "hidden"));
		var holder = GameObject.Find("LevelHolder");
		if (holder != null)
		{
			var levels = holder.transform.Cast<Transform>().Select(t => t.name + "(" + t.GetComponent<Image>().sprite.name + ")");
			int page = (int)Math.Round(-((RectTransform)holder.transform).anchoredPosition.x / Screen.width);
			s.AppendLine("LevelMenu " + (Visible(holder) ? "page " + (page + 1) + ": " : "hidden: ") + string.Join(" ", levels));
		}
		if (GameObject.Find("GameBoard") != null) ShowPuzzle(s);
		foreach (var dialog in Host.objects.Where(g => g.name == "Dialog"))
		{
			var rows = dialog.GetComponentsInChildren<LayoutElement>().Where(e => e.preferredHeight > 0 && e.GetComponentInChildren<Button>() != null);
			s.AppendLine("Dialog: " + GameObject.Find("Dialog/MessagePanel/Message").GetComponent<Text>().text + " "
				+ string.Join(" ", rows.Select(r => "[" + r.name + ": " + r.GetComponentInChildren<Text>().text + "]")));
		}
		foreach (var game in Host.objects.Where(g => g.name == "BirdMessage" || g.name == "BallMessage"))
		{
			var player = game.GetComponentInChildren<Rigidbody2D>();
			s.AppendLine(game.name + ": " + player.name.ToLower() + " at height " + (int)((RectTransform)player.transform).anchoredPosition.y
				+ ", obstacles " + game.GetComponentsInChildren<Transform>().Count(t => t.name == "Obstacle") + " " + Buttons(game));
		}
		return s.ToString().TrimEnd();
	}

	static void ShowPuzzle(StringBuilder s)
	{
		var score = GameObject.Find("Score").GetComponent<Text>();
		string colour = score.color.g > 0.95f ? "yellow" : score.color.g > 0.8f ? "grey" : "bronze";
		s.AppendLine("Level " + GameObject.Find("LevelNumberText").GetComponent<Text>().text + "  moves " + score.text + " (" + colour + ")  diode "
			+ GameObject.Find("Diode").GetComponent<Image>().sprite?.name + "  handle " + (Answers(GameObject.Find("Handle").GetComponent<Button>()) ? "on" : "off"));
		var pm = PuzzleManager.instance;
		var tiles = GameObject.Find("GameBoard").transform.Cast<Transform>().Where(t => t.name != "Pointer" && t.name != "Line").ToArray();
		int cols = pm.l[pm.levelNum].map[0].Length;
		for (int row = 0; row * cols < tiles.Length; row++)
			s.AppendLine("  " + string.Join(" ", tiles.Skip(row * cols).Take(cols).Select(Tile)));
		int lines = GameObject.Find("GameBoard").GetComponentsInChildren<Line>().Length;
		if (lines > 0) s.AppendLine("guide lines " + lines);
		var pointer = GameObject.Find("GameBoard/Pointer");
		if (pointer != null)
		{
			var at = tiles.FirstOrDefault(t => ((RectTransform)t).anchorMin == ((RectTransform)pointer.transform).anchorMin);
			s.AppendLine("pointer at " + (at != null ? at.name : "Handle"));
		}
		foreach (string menu in new[] { "EndMenu", "GameOverMenu", "PauseMenu" })
		{
			var g = GameObject.Find(menu);
			if (!Visible(g)) continue;
			string chickens = menu == "EndMenu" ? " chickens " + GameObject.Find("ChickenBoard").GetComponent<Animator>().GetInteger("Chicken") : "";
			s.AppendLine(menu + chickens + " " + Buttons(g));
		}
	}

	/// <summary>1 or 0 for a switch, x for a wall, b for a wrench; a control that does not answer in brackets.</summary>
	static string Tile(Transform t)
	{
		var sw = t.GetComponent<Switch>();
		string c = sw != null ? (sw.isOn ? "1" : "0") : t.GetComponent<GameButton>() != null ? "b" : "x";
		var b = t.GetComponent<Button>();
		return b != null && !Answers(b) ? "(" + c + ")" : c;
	}
}
