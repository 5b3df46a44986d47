// Stand-in for the UnityEngine library (Unity 4 API): the host's frame loop, scene loading, time, input,
// screen, settings and logging. Engine holds the few host-side calls that the start and the tests use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Output = Console.Out;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string Scene;
		public static bool Quit;
		internal static bool Loading, quitAsked;
		internal static string levelAsked;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<Object, float> destroyAt = new Dictionary<Object, float>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Log(string line) => Output.WriteLine(line);

		// A template that never runs and that Instantiate copies, as a prefab is.
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name) { isTemplate = true };
			Objects.Remove(go);
			return go;
		}

		public static GameObject Find(string name) => Objects.Find(g => g.name == name);

		// Unloads every scene object and runs the builder registered for the name, then wakes the new scene.
		public static void Open(string name)
		{
			if (!Scenes.TryGetValue(name, out var build)) { Log("log Level '" + name + "' couldn't be loaded"); return; }
			foreach (var go in Objects.ToArray()) go.Remove();
			destroyAt.Clear();
			Physics.touching.Clear();
			Loading = true;
			try { build(); } finally { Loading = false; }
			Scene = name;
			Log("scene " + name);
			foreach (var go in Objects.ToArray()) if (go.transform.parent == null) AwakeAll(go);
		}

		internal static void AwakeAll(GameObject root)
		{
			foreach (var b in Behaviours(root)) Awake(b);
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject root)
		{
			var list = root.components.OfType<MonoBehaviour>().ToList();
			foreach (var child in root.transform.children.ToArray()) list.AddRange(Behaviours(child.gameObject));
			return list;
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send(b, "Awake");
		}

		static bool Live(MonoBehaviour b) => !b.IsGone && b.enabled && b.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Running() => Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static void SendAll(string message)
		{
			foreach (var b in Running()) if (Live(b)) Send(b, message);
		}

		internal static void SendTo(GameObject go, string message, object arg)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) if (Live(b)) Send(b, message, arg);
		}

		// Calls a message by name whatever its access; an exception is logged and the frame goes on, as in Unity.
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Log("exception " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + message); }
		}

		internal static void DestroyLater(Object obj, float t)
		{
			float due = Time.time + t;
			if (obj != null && (!destroyAt.TryGetValue(obj, out var at) || due < at)) destroyAt[obj] = due;
		}

		public static void Frame()
		{
			// Every frame lasts exactly 0.02 seconds scaled by timeScale, whereas Unity measures
			// the real time each frame took.
			Time.deltaTime = Time.FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Running())
				if (Live(b))
				{
					Awake(b);
					if (!b.started) { b.started = true; Send(b, "Start"); }
				}
			// No FixedUpdate is ever sent in this stub, unlike Unity, which calls it on a fixed
			// timestep.
			Physics.UpdateTriggers();
			SendAll("Update");
			SendAll("LateUpdate");
			GUI.Pass(Running().Where(Live));
			foreach (var due in destroyAt.Where(d => d.Value <= Time.time).ToList())
			{
				destroyAt.Remove(due.Key);
				Object.Destroy(due.Key);
			}
			Input.EndFrame();
			if (levelAsked != null)
			{
				string level = levelAsked;
				levelAsked = null;
				Open(level);
			}
			if (quitAsked)
			{
				quitAsked = false;
				SendAll("OnApplicationQuit");
				Quit = true;
				Log("quit");
			}
		}
	}

	public static class Time
	{
		public const float FrameTime = 0.02f;
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Application
	{
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
		public static void LoadLevel(string name) => Engine.levelAsked = name;
		public static void Quit() => Engine.quitAsked = true;
		/// <summary>
		/// Only writes the address to the output, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.Log("url " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("log " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl,
		Mouse0, Mouse1, Mouse2,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> moved = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		// Unity's key names ("escape", "left ctrl", "mouse 0", "up") or KeyCode names.
		public static KeyCode Key(string name)
		{
			string n = name.Replace(" ", "").ToLowerInvariant().Replace("ctrl", "control");
			if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
			if (n != "none" && Enum.TryParse(n, true, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// Host side: a key goes down or up before the next frame; axes from the mouse last one frame.
		public static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
		public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
		public static void Move(string axis, float value) => moved[axis] = value;

		internal static void EndFrame() { down.Clear(); up.Clear(); moved.Clear(); }

		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);

		public static bool GetButtonDown(string name)
		{
			// Only Jump exists here, bound to Space, and any other name throws; Unity reads its
			// buttons from the project's input settings.
			if (name == "Jump") return GetKeyDown(KeyCode.Space);
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}

		static float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
			(GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);

		public static float GetAxis(string name)
		{
			switch (name)
			{
			// Keyboard axes jump straight to -1, 0 or 1 here, whereas Unity's default keyboard
			// axes ramp towards those values over several frames.
			case "Horizontal": return Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
			case "Vertical": return Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
			case "Mouse X": case "Mouse Y": case "Mouse ScrollWheel": return moved.TryGetValue(name, out var v) ? v : 0;
			default: throw new ArgumentException("Input Axis " + name + " is not setup.");
			}
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		static bool cursorShown = true, cursorLocked;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
			Engine.Log("resolution " + w + "x" + h + (full ? " fullscreen" : " window"));
		}

		public static bool showCursor
		{
			get => cursorShown;
			set { if (value != cursorShown) Engine.Log(value ? "cursor shown" : "cursor hidden"); cursorShown = value; }
		}

		public static bool lockCursor
		{
			get => cursorLocked;
			set { if (value != cursorLocked) Engine.Log(value ? "cursor locked" : "cursor unlocked"); cursorLocked = value; }
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static QualityLevel level = QualityLevel.Good;
		public static QualityLevel currentLevel { get => level; set { level = value; Engine.Log("quality " + value); } }
	}

	public static class RenderSettings
	{
		public static float fogDensity;
		public static Color fogColor;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	// Settings typed as Unity keeps them, written to one plain file on each change.
	public static class PlayerPrefs
	{
		public static string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, object> data;

		public static void Load(string path) { FilePath = path; data = null; }

		static Dictionary<string, object> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length == 3) data[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
					}
				return data;
			}
		}

		static void Set(string key, object value)
		{
			Data[key] = value;
			File.WriteAllLines(FilePath, data.Select(d => d.Key + "\t" + (d.Value is int ? "int" : d.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(d.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}
}
