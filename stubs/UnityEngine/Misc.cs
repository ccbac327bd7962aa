// Stand-in for the Unity engine's services (time, input, saved prefs, scenes, application, rendering and
// sound components, resources, attributes), written for this project; the host sets and reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime = 0.02f;
		public static float fixedDeltaTime => Engine.FixedStep;
	}

	public enum KeyCode { Escape, Space, E, G, I, Q, R, T, U, W, Y }

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> pressing = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
		// Host side: where the pointer is and whether its button is held from the next frame on; a key pressed for one frame.
		public static void SetPointer(Vector3 position, bool pressed) { mousePosition = position; held = pressed; }
		public static void PressKey(KeyCode key) => queued.Add(key);
		internal static void Clear() { held = wasHeld = false; pressing.Clear(); down.Clear(); up.Clear(); queued.Clear(); }
		static bool buttonDown, buttonUp, button;
		internal static void BeginFrame()
		{
			buttonDown = held && !wasHeld; buttonUp = !held && wasHeld; button = held; wasHeld = held;
			up.Clear(); up.UnionWith(pressing); pressing.Clear();
			down.Clear(); down.UnionWith(queued); pressing.UnionWith(queued); queued.Clear();
		}
		public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
		public static bool GetMouseButton(int b) => b == 0 && button;
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool GetKey(KeyCode k) => pressing.Contains(k);
		public static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKey(string name) => GetKey(Key(name));
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
	}

	// One value per key, kept in memory; the host may load and save them as lines "int|float|string KEY VALUE".
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key, int def = 0) => values.TryGetValue(key, out var v) && v is int i ? i : def;
		public static string GetString(string key, string def = "") => values.TryGetValue(key, out var v) && v is string s ? s : def;
		public static void SetInt(string key, int value) => values[key] = value;
		/// <summary>
		/// There is no GetFloat here, unlike Unity, so a float stored this way can be read back
		/// only through Lines; GetInt and GetString give their default for it.
		/// </summary>
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value ?? "";
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
		public static IEnumerable<string> Lines() => values.Select(p => (p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + " " + Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
		public static void Load(IEnumerable<string> lines)
		{
			foreach (var line in lines)
			{
				var parts = line.Split(new[] { ' ' }, 3);
				if (parts.Length < 2) continue;
				string value = parts.Length > 2 ? parts[2] : "";
				if (parts[0] == "int") SetInt(parts[1], int.Parse(value));
				else if (parts[0] == "float") SetFloat(parts[1], float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
				else SetString(parts[1], value);
			}
		}
	}

	public static class Application
	{
		/// <summary>
		/// Neither OpenURL nor Quit opens or closes anything, unlike Unity: one prints the link and
		/// the other only sets quitRequested for the host to read.
		/// </summary>
		public static void OpenURL(string url) => Engine.Output("[url] " + url);
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; Engine.Output("[quit]"); }
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Host";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public class WWW
	{
		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Files under the Resources folder that the host copies beside the program.
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static T Load<T>(string path) where T : Object
		{
			// Only a file directly in Folder whose name without extension equals path is found,
			// and only as a TextAsset. Subfolder paths and other asset types give null, unlike
			// Unity.
			var file = Directory.Exists(Folder) ? Directory.GetFiles(Folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
			if (file == null || typeof(T) != typeof(TextAsset)) return null;
			return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		// Screen and world coordinates are the same here.
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		internal MaterialPropertyBlock block;
		public void SetPropertyBlock(MaterialPropertyBlock b) => block = b;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 p) => points[index] = p;
	}

	public class MaterialPropertyBlock
	{
		public readonly Dictionary<int, object> values = new Dictionary<int, object>();
		public void SetFloat(int id, float v) => values[id] = v;
		public void SetColor(int id, Color c) => values[id] = c;
	}

	public static class Shader
	{
		static readonly List<string> ids = new List<string>();
		public static int PropertyToID(string name) { if (!ids.Contains(name)) ids.Add(name); return ids.IndexOf(name); }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) => Engine.Output("[animator] " + gameObject.name + " " + name);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play() => Engine.Output("[sound] " + (clip != null ? clip.name : gameObject.name));
		/// <summary>
		/// Stop does nothing and Play only prints, unlike Unity's AudioSource, which plays and
		/// stops the clip.
		/// </summary>
		public void Stop() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// Takes effect at the end of the frame: every object goes and the host's builder makes the new scene.
		public static void LoadScene(string name) => Engine.pendingScene = name;
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}
