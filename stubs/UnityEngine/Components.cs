// Stand-in for the Unity engine (not Unity itself): the engine's other components and services — Animator (a parameter
// store: no clips play), audio that prints what it plays, Camera, NavMeshAgent, particles, curves, materials, Input fed
// by the host, PlayerPrefs kept in a file, Application, Debug, Gizmos and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public IReadOnlyDictionary<string, object> Parameters { get { return parameters; } }
		T Get<T>(string n) { return parameters.TryGetValue(n, out var v) && v is T t ? t : default(T); }
		/// <summary>
		/// Any name is stored and read back here, whereas Unity keeps only the parameters its
		/// controller defines and warns about others.
		/// </summary>
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return Get<bool>(n); }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { return Get<float>(n); }
		public void SetTrigger(string n) { parameters[n] = "trigger"; }
		/// <summary>Host side: whether the trigger is set (no clip consumes it here).</summary>
		public bool GetTrigger(string n) { return Get<string>(n) == "trigger"; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) : base(name) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Prints the clip name to standard output instead of playing sound.
		/// </summary>
		public void Play() { if (clip != null) Console.WriteLine("sound: " + clip.name); }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Console.WriteLine("sound: " + oneShot.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public static Camera main { get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }

		Vector3 Local(Vector3 screen, float depth)
		{
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			return new Vector3((screen.x / Screen.width * 2 - 1) * h * aspect * depth, (screen.y / Screen.height * 2 - 1) * h * depth, depth);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.TransformPoint(Local(position, position.z)); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.TransformDirection(Local(position, 1)));
		}
	}

	public static class RectTransformUtility
	{
		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			return cam != null ? cam.ScreenPointToRay(screenPos) : new Ray(new Vector3(screenPos.x, screenPos.y, -100), Vector3.forward);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 unless the host assigns other values, whereas Unity reports the
		/// real window size.
		/// </summary>
		public static int width = 1280, height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	/// <summary>Moves its object straight toward the destination at its speed until within the stopping distance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		Vector3 target;
		bool hasPath;
		/// <summary>
		/// Always returns true and keeps the point as given, whereas Unity plans a path over the
		/// navmesh and can fail.
		/// </summary>
		public bool SetDestination(Vector3 target) { this.target = target; hasPath = true; return true; }

		internal void Move(float dt)
		{
			if (!hasPath) return;
			var d = target - transform.position;
			float dist = d.magnitude;
			if (dist <= stoppingDistance) return;
			transform.position += d / dist * Mathf.Min(speed * dt, dist - stoppingDistance);
			if (updateRotation && (d.x != 0 || d.z != 0)) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
		}
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		/// <summary>Linear between the keys, held at the ends.</summary>
		public float Evaluate(float t)
		{
			// Unity interpolates using each key's tangents, so its values between keys can differ
			// from this straight line.
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class Texture : Object
	{
		public Texture(string name) : base(name) { }
	}

	public class Sprite : Object
	{
		public Sprite(string name) : base(name) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, H = 104, I = 105, L = 108 }

	/// <summary>Fed by the host: a pressed key is down for one frame, a touch stays until it ends.</summary>
	public static class Input
	{
		static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly SortedDictionary<int, Touch> touchMap = new SortedDictionary<int, Touch>();

		public static void PressKey(KeyCode key) { queued.Add(key); }
		public static void SetTouch(int id, TouchPhase phase, Vector2 position) { touchMap[id] = new Touch { fingerId = id, phase = phase, position = position }; }

		internal static void BeginFrame() { down = queued; queued = new HashSet<KeyCode>(); }
		internal static void EndFrame()
		{
			foreach (var t in touchMap.Values.ToArray())
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touchMap.Remove(t.fingerId);
				else if (t.phase == TouchPhase.Began) SetTouch(t.fingerId, TouchPhase.Stationary, t.position);
		}
		internal static void Reset() { queued.Clear(); down.Clear(); touchMap.Clear(); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static int touchCount { get { return touchMap.Count; } }
		public static Touch[] touches { get { return touchMap.Values.ToArray(); } }
	}

	/// <summary>Kept in a file, as a device keeps them between launches. UNITY_PLAYERPREFS names the file.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, int> data;

		public static string FilePath
		{
			get
			{
				if (path == null)
					FilePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-standin", "playerprefs.txt");
				return path;
			}
			set
			{
				path = value;
				data = new Dictionary<string, int>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						int i = line.LastIndexOf('=');
						if (i > 0) data[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
					}
			}
		}
		static Dictionary<string, int> Data { get { if (data == null) _ = FilePath; return data; } }

		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
		/// <summary>
		/// Rewrites the file on every set, whereas Unity defers writing until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; Save(); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllLines(FilePath, Data.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string companyName = "", bundleIdentifier = "";
		/// <summary>
		/// Only prints, whereas Unity closes the player.
		/// </summary>
		public static void Quit() { Console.WriteLine("quit"); }
		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
	}

	/// <summary>The device's log: standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { Console.Error.WriteLine("line: " + start + " -> " + end); }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { Console.WriteLine("gizmo: cube at " + center + " size " + size + " " + color); }
	}
}
