// Stand-in for the Unity engine, not the engine itself: time, screen, saves, log, application, resources, input, network, audio and plain assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Host.frameCount * Host.FixedStep; } }
		/// <summary>
		/// The delta is always the fixed step, while Unity's deltaTime in Update follows the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return Host.FixedStep; } }
	}

	/// <summary>One fixed portrait size.</summary>
	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	/// <summary>
	/// Kept in the plain file the host names, a line a key (name, type, value), as a phone keeps
	/// them between launches: read at the start, written on each change. Without a file, in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string[] f in File.ReadAllLines(path).Select(line => line.Split('\t')))
				values[f[0]] = f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)int.Parse(f[2], CultureInfo.InvariantCulture);
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is float ? "float" : "int") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This is always reachable via local network, whatever the machine's connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Load(path); }
		/// <summary>
		/// The type argument is ignored, so any object under the name is returned. Unity returns
		/// only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return Host.Load(path); }
		public static T Load<T>(string path) where T : Object { return Host.Load(path) as T; }
	}

	public struct LayerMask
	{
		static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Interactive" };

		public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
	}

	/// <summary>Sends nothing to any address; it is done at once.</summary>
	public class Ping
	{
		public Ping(string address) { }
		public bool isDone { get { return true; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public abstract class PropertyAttribute : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;
		public bool blocksRaycasts { get; set; } = true;
		public bool interactable { get; set; } = true;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite { get; set; }
	}

	/// <summary>Plays nothing; records volume, pitch and whether it plays.</summary>
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, because nothing ever finishes playing. In Unity it
		/// turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
