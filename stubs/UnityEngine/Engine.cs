// Stand-in for the Unity engine's camera, input, time, output, resources, settings store and scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along its forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Unlike Unity, whose main camera must also be enabled, this stub returns the first camera
		/// tagged MainCamera on any active object, whether it is enabled or not.
		/// </summary>
		public static Camera main => Host.live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		Vector3 halfExtents => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1);

		public Ray ScreenPointToRay(Vector3 p)
		{
			Quaternion r = transform.rotation;
			Vector3 e = halfExtents;
			Vector3 origin = transform.position + r * new Vector3((p.x / Screen.width * 2 - 1) * e.x, (p.y / Screen.height * 2 - 1) * e.y, 0);
			return new Ray(origin, r * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position), e = halfExtents;
			return new Vector3((d.x / e.x + 1) / 2 * Screen.width, (d.y / e.y + 1) / 2 * Screen.height, d.z);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public enum KeyCode { Space, C, R, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static Vector3 acceleration => Host.acceleration;
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key) && !Host.lastKeys.Contains(key); }

		/// <summary>
		/// This stub gives a raw -1, 0 or 1 from the arrow keys only, and 0 for an unknown axis.
		/// Unity smooths these axes, also reads other keys for them, and throws for an axis that is
		/// not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			return 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 160;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log.Add(message + ""); Console.Error.WriteLine(message); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { Host.labels.Add(text); }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.prefabs.TryGetValue(path, out GameObject p) ? p : null; }
	}

	/// <summary>An in-memory store, empty at each start.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material shown;
		public Material material { get => shown ?? (shown = new Material()); set => shown = value; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + clip?.name); }
	}

	public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame through the host's builder for that name.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Host.pendingScene = sceneName;
			return new AsyncOperation();
		}
	}
}
