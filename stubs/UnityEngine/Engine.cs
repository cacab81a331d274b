// Stand-in for the Unity engine (not Unity itself): the frame loop, scenes, Time, Instantiate/Destroy, Invoke and
// coroutines. `Engine` is the host-facing part: the example program and the tests register scenes, load one and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t, real, fixedAccum;
		/// <summary>
		/// Holds the frame's time even while FixedUpdate runs, whereas Unity reports the fixed-step
		/// time there.
		/// </summary>
		public static float time { get { return (float)t; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		/// <summary>
		/// Advances exactly 1/60 s per frame instead of reading a real clock as Unity does.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get; internal set; }
	}

	public static class Engine
	{
		class Invocation { public MonoBehaviour owner; public string method; public double time; }

		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLoad = -1;
		internal static SceneManagement.Scene activeScene;
		/// <summary>Exceptions that scripts threw (Unity logs them and goes on; so does the stand-in).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>Loads now: the current scene's objects go, the registered builder makes the new ones.</summary>
		public static void Load(int buildIndex)
		{
			if (!scenes.ContainsKey(buildIndex)) { Debug.LogError("Scene with build index " + buildIndex + " is not in the build"); return; }
			Unload();
			activeScene = new SceneManagement.Scene(scenes[buildIndex].Key, buildIndex);
			Console.WriteLine("scene: " + activeScene.name + " (" + buildIndex + ")");
			scenes[buildIndex].Value();
		}

		internal static void RequestLoad(int buildIndex) { pendingLoad = buildIndex; }

		public static void Reset()
		{
			Unload();
			activeScene = default(SceneManagement.Scene);
			Time.t = Time.real = Time.fixedAccum = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			pendingLoad = -1;
			Input.Reset();
			AudioListener.volume = 1;
			Advertisements.Advertisement.Reset();
			Errors.Clear();
		}

		static void Unload()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.tf.parent == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			Physics.Clear();
		}

		public static GameObject FindAny(string name) { return objects.FirstOrDefault(g => !g.destroyed && !g.prefab && g.name == name); }
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.prefab && g.activeInHierarchy); }

		/// <summary>Takes go and its children out of the scene as an asset: not found, not updated, only cloned.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.prefab = true;
			return go;
		}

		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		/// <summary>One frame of 1/60 s, in Unity's order.</summary>
		public static void Frame()
		{
			const float frame = 1f / 60f;
			Time.frameCount++;
			Time.real += frame;
			Time.deltaTime = frame * Time.timeScale;
			Time.t += Time.deltaTime;
			Input.BeginFrame();
			StartPending();
			Time.fixedAccum += Time.deltaTime;
			float dt = Time.deltaTime;
			while (Time.fixedAccum >= Time.fixedDeltaTime - 1e-6)
			{
				Time.fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (var b in Running()) Call(b, b.fixedUpdate);
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			foreach (var agent in components.OfType<NavMeshAgent>().ToArray())
				if (!agent.destroyed && !agent.go.prefab && agent.isActiveAndEnabled) agent.Move(dt);
			foreach (var b in Running()) Call(b, b.update);
			RunInvokes();
			RunCoroutines();
			Input.EndFrame();
			foreach (var d in destroys.ToArray())
				if (d.Value <= Time.t + 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
			if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; Load(i); }
		}

		static MonoBehaviour[] Running()
		{
			return components.OfType<MonoBehaviour>().Where(b => b.started && !b.destroyed && !b.go.prefab && b.isActiveAndEnabled).ToArray();
		}

		static void StartPending()
		{
			while (true)
			{
				var pending = components.OfType<MonoBehaviour>().Where(b => !b.destroyed && !b.go.prefab && b.isActiveAndEnabled && (!b.live || !b.started)).ToArray();
				if (pending.Length == 0) return;
				foreach (var b in pending)
					if (!b.live && !b.destroyed && b.isActiveAndEnabled) Enable(b);
				foreach (var b in pending)
					if (!b.started && !b.destroyed && b.isActiveAndEnabled)
					{
						b.started = true;
						b.update = Delegate(b, "Update");
						b.fixedUpdate = Delegate(b, "FixedUpdate");
						Send(b, "Start", null);
					}
			}
		}

		static Action Delegate(MonoBehaviour b, string name)
		{
			var m = Method(b.GetType(), name, false);
			return m == null || m.GetParameters().Length > 0 ? null : (Action)m.CreateDelegate(typeof(Action), b);
		}

		static void Call(MonoBehaviour b, Action a)
		{
			if (a == null || b.destroyed || !b.isActiveAndEnabled) return;
			try { a(); } catch (Exception e) { Report(e); }
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		static MethodInfo Method(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name + withArg;
			if (methods.TryGetValue(key, out var found)) return found;
			MethodInfo best = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
						&& (best == null || (m.GetParameters().Length == 1) == withArg && (best.GetParameters().Length == 1) != withArg))
						best = m;
			return methods[key] = best;
		}

		/// <summary>Calls a message (a public or private method found by name) on one behaviour.</summary>
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			var m = Method(b.GetType(), name, arg != null);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				var p = ps[0].ParameterType;
				args = new[] { arg != null && !p.IsInstanceOfType(arg) && arg is IConvertible ? Convert.ChangeType(arg, p) : arg };
			}
			try { m.Invoke(b, args); }
			catch (Exception e) { Report(e); }
			return true;
		}

		internal static void SendToAll(GameObject go, string name, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (var b in go.GetComponents<MonoBehaviour>()) Send(b, name, arg);
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Add(Component c) { components.Add(c); }

		/// <summary>As Unity's serializer does: null public List, array and string fields get empty values.</summary>
		internal static void Serialize(Component c)
		{
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				var t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		// Activation, deactivation and enabling: OnEnable/OnDisable as in Unity.
		internal static void Enabled(GameObject go)
		{
			foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (b.started && !b.live && b.isActiveAndEnabled) Enable(b);
		}

		internal static void Disabled(GameObject go)
		{
			foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (b.live && !b.go.activeInHierarchy) Disable(b);
		}

		static void Enable(MonoBehaviour b)
		{
			b.live = true;
			Send(b, "OnEnable", null);
		}

		static void Disable(MonoBehaviour b)
		{
			b.live = false;
			routines.RemoveAll(r => r.owner == b);
			Send(b, "OnDisable", null);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (b.started && !b.live && b.isActiveAndEnabled) Enable(b);
			else if (!b.enabled && b.live) { b.live = false; Send(b, "OnDisable", null); }
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, double>(obj, Time.t + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true))
					if (b.live) Disable(b);
				foreach (var t in go.GetComponentsInChildren<Transform>(true))
				{
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
				}
				if (go.tf.parent != null) go.tf.parent.children.Remove(go.tf);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.live) Disable(b);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
			invokes.RemoveAll(i => i.owner.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		// Instantiate: a deep copy of the hierarchy with its components, references inside it pointing at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var root = CloneTree(src, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform))
					for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
								f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			root.name = src.name + "(Clone)";
			if (parent != null) root.tf.SetParent(parent, false);
			if (position.HasValue) root.tf.position = position.Value;
			if (rotation.HasValue) root.tf.rotation = rotation.Value;
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, src.tf is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag;
			go.active = src.active;
			go.tf.localPosition = src.tf.localPosition;
			go.tf.localRotation = src.tf.localRotation;
			map[src] = go;
			map[src.tf] = go.tf;
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var copy = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(copy);
					Add(copy);
					map[c] = copy;
				}
			foreach (var child in src.tf.children)
				CloneTree(child.gameObject, map).tf.SetParent(go.tf, false);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}

		// Invoke
		internal static void AddInvoke(MonoBehaviour b, string method, float time)
		{
			invokes.Add(new Invocation { owner = b, method = method, time = Time.t + time });
		}
		internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.owner == b && i.method == method); }

		static void RunInvokes()
		{
			foreach (var i in invokes.OrderBy(i => i.time).ToArray())
			{
				if (i.time > Time.t + 1e-6 || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) Send(i.owner, i.method, null);
			}
		}

		// Coroutines: yield return null, WaitForSeconds (scaled time) and a nested Coroutine.
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = b };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; routines.Remove(c); return; }
			}
			catch (Exception e) { Report(e); c.done = true; routines.Remove(c); return; }
			c.wait = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			if (c.wait is WaitForSeconds w) c.resumeTime = Time.t + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (var c in routines.ToArray())
			{
				if (!routines.Contains(c)) continue;
				// Any yielded object other than WaitForSeconds or a Coroutine waits one frame
				// here, whereas Unity gives WaitForEndOfFrame and WaitForFixedUpdate their own
				// resume points.
				bool ready = c.wait is WaitForSeconds ? Time.t >= c.resumeTime - 1e-6
					: c.wait is Coroutine n ? n.done
					: Time.frameCount >= c.resumeFrame;
				if (ready) Step(c);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
		public string name { get; }
		public int buildIndex { get; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return Engine.activeScene; }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
		/// <summary>
		/// Returns nothing and loads at the end of the current frame just like LoadScene, whereas
		/// Unity returns an AsyncOperation and loads over later frames.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
	}
}
