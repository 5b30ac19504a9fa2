// Stand-in for the rest of the Unity engine that the game's scripts call: maths, time, logging,
// resources, the application and its scenes, GUI, components, WWW, PlayerPrefs, UnityEngine.Events
// and UnityEngine.UI. What a person would see or hear is printed as one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
		N.Quaternion n => new N.Quaternion(x, y, z, w);
		static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		/// <summary>Degrees; z, then x, then y, as the engine turns.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			From(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180f, x * MathF.PI / 180f, z * MathF.PI / 180f));

		public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.n));
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.n * b.n);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.n);
			return new Vector3(r.X, r.Y, r.Z);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			float m = forward.magnitude;
			return m == 0f ? identity : Euler(-MathF.Asin(forward.y / m) * 180f / MathF.PI, MathF.Atan2(forward.x, forward.z) * 180f / MathF.PI, 0f);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Time
	{
		public static float time, deltaTime, smoothDeltaTime, realtimeSinceStartup, timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		/// <summary>A path with no asset loads a blank placeholder named after its last part.</summary>
		public static Object Load(string path) => Host.assets.TryGetValue(path, out Object o) ? o : Host.Prefab(path);
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum EventType { Repaint = 7, Layout = 8 }

	/// <summary>The GUI event that OnGUI is being called for.</summary>
	public class Event
	{
		public EventType type;
		public static Event current { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static RuntimePlatform platform => Host.Platform;
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() => Debug.Log("Application.Quit");
		/// <summary>Loads at the end of the frame: all that DontDestroyOnLoad did not keep goes.</summary>
		public static void LoadLevel(int index) => Host.levelToLoad = index;
		public static void LoadLevel(string name) => Host.levelToLoad = name;
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum TextAnchor { LowerRight = 8 }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	/// <summary>Nothing is drawn and no button is ever pressed.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static void Label(Rect position, string text, GUIStyle style = null) { }
		public static bool Button(Rect position, string text) => false;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) => this.text = text;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip?.name);
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>A real HTTP GET; error is null on success.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<string> download;
		public WWW(string url) => download = Task.Run(() => http.GetStringAsync(url));
		public bool isDone => download.IsCompleted;
		public string text => download.IsCompletedSuccessfully ? download.Result : string.Empty;
		public string error => isDone && !download.IsCompletedSuccessfully ? download.Exception?.GetBaseException().Message ?? "cancelled" : null;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() => listeners.ForEach(l => l());
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class ContentSizeFitter : MonoBehaviour { }
}
