// Stand-in for the Unity engine and its UI: only the members the game calls. As the renderer's
// stand-in it prints each visible change; PlayerPrefs, WWW and coroutines do their real work.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class GameObject : Object
	{
		public GameObject (string name) {
			this.name = name;
		}

		/// <summary>
		/// Unlike Unity, this keeps no active state; it only prints.
		/// </summary>
		public void SetActive (bool value) {
			Console.WriteLine (name + (value ? " shown" : " hidden"));
		}

		/// <summary>
		/// Unlike Unity, adding a component runs none of its Awake; Scene sends Awake and Start
		/// itself.
		/// </summary>
		public Component AddComponent (Type type) {
			Component component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			component.name = name;
			return component;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class MonoBehaviour : Component
	{
		static List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)> ();
		static float clock;

		public static void print (object message) {
			Console.WriteLine (message);
		}

		public void StartCoroutine (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine ((IEnumerator) method.Invoke (this, method.GetParameters ().Length == 0 ? null : new [] { value }));
		}

		// A routine runs at once up to its first WaitForSeconds; a WWW or null goes on at once.
		public void StartCoroutine (IEnumerator routine) {
			Run (routine);
		}

		static void Run (IEnumerator routine) {
			while (routine.MoveNext ()) {
				if (routine.Current is WaitForSeconds wait) {
					waiting.Add ((clock + wait.seconds, routine));
					return;
				}
			}
		}

		// The host's frame loop: resumes the waiting routines in time order, moving the clock on.
		public static void RunCoroutines () {
			while (waiting.Count > 0) {
				var next = waiting.MinBy (w => w.at);
				waiting.Remove (next);
				if (next.at > clock) {
					Console.WriteLine ("[" + (clock = next.at) + " s]");
				}
				Run (next.routine);
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class TouchScreenKeyboard
	{
		public static bool hideInput;
	}

	public static class Application
	{
		/// <summary>
		/// These are fixed values, unlike Unity: never a mobile platform, and one set identifier
		/// rather than the build's.
		/// </summary>
		public static bool isMobilePlatform;
		public static string dataPath = AppContext.BaseDirectory;
		public static string streamingAssetsPath = Path.Combine (dataPath, "StreamingAssets");
		public static string identifier = "com.logoquiz";

		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// Kept in memory, loaded from playerprefs.txt in the working folder and written there on Save.
	public static class PlayerPrefs
	{
		const string PrefsFile = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists (PrefsFile) ? File.ReadAllLines (PrefsFile).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();

		public static string GetString (string key) {
			return Prefs.TryGetValue (key, out string value) ? value : "";
		}

		public static int GetInt (string key) {
			return int.TryParse (GetString (key), out int value) ? value : 0;
		}

		public static void SetString (string key, string value) {
			Prefs [key] = value;
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static void Save () {
			File.WriteAllLines (PrefsFile, Prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			prefs = new Dictionary<string, string> ();
		}
	}

	// Reads the file that a file:// URL names.
	public class WWW
	{
		string path;
		byte [] bytes;

		/// <summary>
		/// The whole file is read at once and a missing one throws, where Unity's WWW loads in the
		/// background and reports failure in its error property.
		/// </summary>
		public WWW (string url) {
			path = url.Substring ("file://".Length);
			bytes = File.ReadAllBytes (path);
		}

		public string text => System.Text.Encoding.UTF8.GetString (bytes);

		// The texture takes the PNG's own size from its header.
		public void LoadImageIntoTexture (Texture2D texture) {
			// Only the width and height at bytes 16 and 20 of the PNG header are taken; unlike
			// Unity, no pixels are decoded.
			texture.width = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (16));
			texture.height = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (20));
			texture.name = Path.GetRelativePath (Application.streamingAssetsPath, path);
		}
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Rect
	{
		public float width, height;

		/// <summary>
		/// Unlike Unity, x and y are dropped, and Vector2 and Color32 keep none of their arguments
		/// either.
		/// </summary>
		public Rect (float x, float y, float width, float height) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2
	{
		public Vector2 (float x, float y) {
		}
	}

	public struct Color32
	{
		public Color32 (byte r, byte g, byte b, byte a) {
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class AudioSource : Component
	{
		public void Play () {
			Console.WriteLine ("sound " + name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string shown = "";

		public string text {
			get => shown;
			set {
				shown = value;
				Console.WriteLine (name + ": " + value);
			}
		}
	}

	public class InputField : Text
	{
		public bool isFocused;
	}

	public class Image : Component
	{
		Sprite shown;

		public Sprite sprite {
			get => shown;
			set {
				shown = value;
				Console.WriteLine (name + ": " + value.name + " " + value.rect.width + "x" + value.rect.height);
			}
		}
	}

	public class Button : Component
	{
		Image shownImage;

		public Image image => shownImage ??= (Image) gameObject.AddComponent (typeof (Image));
	}
}
