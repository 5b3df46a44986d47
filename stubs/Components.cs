// Stand-in for the UnityEngine library (Unity 4 API): the built-in components and blank named assets.
// Nothing is rendered or heard: a sound played and an animation started are written to the output.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(string name) { this.name = name; } }
	public class Font : Object { public Font(string name) { this.name = name; } }
	public class AnimationClip : Object { public AnimationClip(string name) { this.name = name; } }

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle();
		public GUISkin(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) => Engine.Log("sound " + clip.name);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log("sound " + clip.name);
		/// <summary>
		/// Stop does nothing in this stub, whereas Unity's Stop halts the clip the source is
		/// playing.
		/// </summary>
		public void Stop() { }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		internal override void Cloned() { clips = new Dictionary<string, AnimationClip>(clips); }

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		public bool Play(string clip)
		{
			if (!clips.ContainsKey(clip))
			{
				Debug.Log("The animation state " + clip + " could not be played because it couldn't be found!");
				return false;
			}
			playing = clip;
			Engine.Log("animation " + clip);
			return true;
		}

		public void CrossFade(string clip)
		{
			if (clip != playing) Play(clip);
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override void Cloned() { material = new Material { color = material.color, mainTexture = material.mainTexture }; }
	}

	public class Light : Behaviour { }
	public class Rigidbody : Component { public bool freezeRotation; }
	public class GUILayer : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];
		internal override void Cloned() { base.Cloned(); positions = (Vector3[])positions.Clone(); }
		public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
		/// <summary>
		/// SetWidth and SetColors ignore their arguments in this stub, while Unity's set the width
		/// and colours the line is drawn with.
		/// </summary>
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public int cullingMask = -1;
		public RenderingPath renderingPath;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float aspect => (float)Screen.width / Screen.height;

		// The ray from the camera through a screen point (pixels, origin bottom-left).
		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
			var local = new Vector3((2 * p.x / Screen.width - 1) * h * aspect, (2 * p.y / Screen.height - 1) * h, 1);
			return new Ray(transform.position, transform.TransformDirection(local));
		}
	}

	public class Event
	{
		public static Event current = new Event();
		public Vector2 mousePosition => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	}

	// Immediate-mode GUI: every control drawn in a frame is recorded. A click or a held button goes to the
	// first button whose rect holds the pointer; later controls in the same pass don't see it.
	public static class GUI
	{
		public class Control
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() => kind + " \"" + text.Replace("\n", "\\n") + "\" " + rect;
		}

		static readonly GUISkin defaultSkin = new GUISkin("Default");
		static GUISkin current;
		static List<Control> drawing = new List<Control>();
		static bool used;
		public static List<Control> Controls = new List<Control>();
		public static int depth;

		public static GUISkin skin { get => current ?? defaultSkin; set => current = value; }

		internal static void Pass(IEnumerable<MonoBehaviour> behaviours)
		{
			drawing = new List<Control>();
			used = false;
			foreach (var b in behaviours)
			{
				current = null;
				// OnGUI is sent once per frame here, after LateUpdate; Unity sends it once per GUI
				// event, so at least for layout and for repaint each frame.
				Engine.Send(b, "OnGUI");
			}
			foreach (var go in Engine.Objects)
				if (go.activeInHierarchy)
					foreach (var c in go.components)
					{
						if (c is GUIText t && t.enabled) Draw("Text", new Rect(), t.text);
						if (c is GUITexture x && x.enabled) Draw("Texture", x.pixelInset, x.texture?.name ?? "");
					}
			Controls = drawing;
		}

		static void Draw(string kind, Rect r, string text) => drawing.Add(new Control { kind = kind, text = text ?? "", rect = r });

		static bool Take(Rect r, bool repeat)
		{
			if (used || !Input.GetMouseButton(0) || !r.Contains(Event.current.mousePosition)) return false;
			used = true;
			return repeat || Input.GetMouseButtonDown(0);
		}

		public static void Box(Rect r, string text) => Draw("Box", r, text);
		public static void Label(Rect r, string text) => Draw("Label", r, text);
		/// <summary>
		/// Returns the text unchanged, so typing never edits the field, unlike Unity, where the
		/// returned string carries the user's edits.
		/// </summary>
		public static string TextField(Rect r, string text) { Draw("TextField", r, text); return text; }
		public static void DrawTexture(Rect r, Texture image) => Draw("Image", r, image?.name);
		public static bool Button(Rect r, string text) { Draw("Button", r, text); return Take(r, false); }
		public static bool RepeatButton(Rect r, string text) { Draw("RepeatButton", r, text); return Take(r, true); }
	}
}
