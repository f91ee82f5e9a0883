// Stand-in for the Unity engine's player loop. Not a Unity API: the host (example/) and the tests
// drive it. It builds levels, runs frames (Start, FixedUpdate, Update, Invokes, coroutines,
// animations, audio, LateUpdate, end-of-frame destruction and level loads) and passes input in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>While true, new GameObjects are prefabs (assets): outside the scene, never awake.</summary>
		public static bool BuildingAssets;
		/// <summary>Script exceptions caught by the loop (logged, as Unity does), for the tests to check.</summary>
		public static int ExceptionCount;
		public static Exception LastException;
		/// <summary>Where Debug.Log writes.</summary>
		public static TextWriter Log = Console.Error;
		public static bool QuitRequested;

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		internal static List<Collider> s_Colliders = new List<Collider>();
		internal static List<Animation> s_Animations = new List<Animation>();
		internal static List<AudioSource> s_AudioSources = new List<AudioSource>();
		static List<MonoBehaviour> s_PendingAwake = new List<MonoBehaviour>();
		static List<Object> s_ToDestroy = new List<Object>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> s_Invokes =
			new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		static Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
		static string s_PendingLevel;
		static bool s_Loading;
		static float s_FixedAccumulator;
		static Queue<Touch[]> s_TouchFrames = new Queue<Touch[]>();
		static HashSet<KeyCode> s_KeysNextFrame = new HashSet<KeyCode>();

		/// <summary>A fresh, empty world (used by the tests between scenes).</summary>
		public static void Reset()
		{
			foreach (GameObject g in s_Objects) MarkDestroyed(g);
			s_Objects.Clear(); s_Scripts.Clear(); s_Colliders.Clear(); s_Animations.Clear(); s_AudioSources.Clear();
			s_PendingAwake.Clear(); s_ToDestroy.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Levels.Clear();
			s_PendingLevel = null; s_Loading = false; s_FixedAccumulator = 0; s_TouchFrames.Clear(); s_KeysNextFrame.Clear();
			ExceptionCount = 0; LastException = null; QuitRequested = false; BuildingAssets = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Resources.Reset(); Application.Reset();
			AudioListener.pause = false;
			Random.seed = new System.Random().Next(); // a new seed on each launch, as on the device
		}

		// ---------------------------------------------------------------- host API
		public static void RegisterLevel(string name, Action build) { s_Levels[name] = build; }

		public static void LoadLevel(string name)
		{
			Action build;
			if (!s_Levels.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject g in s_Objects.ToArray())
				if (!g.m_Destroyed && g.transform.parent == null && !g.m_DontDestroy) DestroyNow(g);
			s_Loading = true;
			try { build(); }
			finally { s_Loading = false; }
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			List<MonoBehaviour> pending = new List<MonoBehaviour>(s_PendingAwake);
			s_PendingAwake.Clear();
			foreach (MonoBehaviour mb in pending)
				if (!mb.m_Destroyed && !mb.m_Awoken && mb.gameObject.activeInHierarchy) Activate(mb);
		}

		internal static void RequestLoad(string name) { s_PendingLevel = name; }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			Time.frameCount++;
			Input.BeginFrame(s_TouchFrames.Count > 0 ? s_TouchFrames.Dequeue() : new Touch[0], s_KeysNextFrame);
			s_KeysNextFrame = new HashSet<KeyCode>();

			foreach (MonoBehaviour mb in s_Scripts.ToArray())
			{
				if (!mb.m_Started && Runnable(mb))
				{
					mb.m_Started = true;
					object r = Call(mb, "Start", null);
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			}

			s_FixedAccumulator += dt;
			// There is no cap like Unity's Time.maximumDeltaTime, so a long frame runs every fixed
			// step it covers. For example, dt 0.1 with fixedDeltaTime 0.02 runs FixedUpdate five
			// times, and the small tolerance keeps float drift from dropping the last step.
			while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunMessage("FixedUpdate");
			}
			Time.deltaTime = dt;

			RunMessage("Update");
			RunInvokes();
			RunCoroutines();
			foreach (Animation a in s_Animations.ToArray())
				if (!a.m_Destroyed && a.enabled && a.gameObject.activeInHierarchy) a.Advance(dt);
			if (!AudioListener.pause)
				foreach (AudioSource s in s_AudioSources.ToArray()) s.Advance(dt);
			RunMessage("LateUpdate");

			foreach (Object o in s_ToDestroy.ToArray())
				if (!o.m_Destroyed) DestroyNow(o);
			s_ToDestroy.Clear();
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Scripts.RemoveAll(m => m.m_Destroyed);
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>Touches for the coming frames, one array per frame (a swipe or a tap).</summary>
		public static void QueueTouches(params Touch[][] frames) { foreach (Touch[] f in frames) s_TouchFrames.Enqueue(f); }
		/// <summary>A key pressed during the next frame (GetKeyDown and GetKey).</summary>
		public static void PressKey(KeyCode key) { s_KeysNextFrame.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, Input.acceleration.y, Input.acceleration.z); }
		public static void SendApplicationFocus(bool focus) { RunMessage("OnApplicationFocus", focus); }
		public static IList<GameObject> SceneObjects { get { return s_Objects.FindAll(g => !g.m_Destroyed); } }

		// ---------------------------------------------------------------- life cycle
		static bool Runnable(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static void RunMessage(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
				if (mb.m_Started && FindMethod(mb.GetType(), message) != null && Runnable(mb)) Call(mb, message, arg);
		}

		internal static void OnComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (go.m_IsAsset) return;
			Register(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (s_Loading) s_PendingAwake.Add(mb);
			else if (go.activeInHierarchy) Activate(mb);
		}

		static void Register(Component c)
		{
			if (c is MonoBehaviour) s_Scripts.Add((MonoBehaviour)c);
			if (c is Collider) s_Colliders.Add((Collider)c);
			if (c is Animation) s_Animations.Add((Animation)c);
			if (c is AudioSource) s_AudioSources.Add((AudioSource)c);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.m_Destroyed) Call(mb, "OnEnable", null);
		}

		internal static void ChangeActive(GameObject go, Action apply)
		{
			if (go.m_IsAsset || s_Loading)
			{
				apply();
				return;
			}
			List<KeyValuePair<GameObject, bool>> before = new List<KeyValuePair<GameObject, bool>>();
			foreach (GameObject g in go.transform.Subtree()) before.Add(new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy));
			apply();
			foreach (KeyValuePair<GameObject, bool> p in before)
			{
				bool now = p.Key.activeInHierarchy;
				if (now == p.Value || p.Key.m_Destroyed) continue;
				foreach (Component c in p.Key.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (now) Activate(mb);
					else if (mb.m_Awoken) Deactivate(mb);
				}
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.enabled) Call(mb, "OnDisable", null);
			StopCoroutines(mb);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || !mb.gameObject.activeInHierarchy || mb.gameObject.m_IsAsset) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void DestroyLater(Object o)
		{
			if (!ReferenceEquals(o, null) && !s_ToDestroy.Contains(o)) s_ToDestroy.Add(o);
		}

		/// <summary>
		/// Only OnDisable reaches the destroyed scripts, and only awake ones on active objects; no
		/// OnDestroy is ever sent, whereas Unity calls OnDestroy on the scripts of a destroyed
		/// object that had been active.
		/// </summary>
		static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
					foreach (GameObject g in go.transform.Subtree())
						foreach (Component c in g.m_Components.ToArray())
							if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken) Deactivate((MonoBehaviour)c);
				Transform p = go.transform.parent;
				if (p != null) p.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				MarkDestroyed(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_Awoken && mb.gameObject.activeInHierarchy) Deactivate(mb);
				comp.gameObject.m_Components.Remove(comp);
			}
			o.m_Destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in go.transform.Subtree())
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
		}

		// ---------------------------------------------------------------- messages
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods)) s_Methods[type] = methods = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (methods.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				if (found != null) break;
			}
			methods[name] = found;
			return found;
		}

		internal static object CallByName(MonoBehaviour mb, string name, object arg, out bool found)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			found = m != null;
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1)
			{
				object v = arg;
				Type pt = ps[0].ParameterType;
				if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible && !pt.IsEnum) v = Convert.ChangeType(v, pt);
				args = new object[] { v };
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			return null;
		}

		static object Call(MonoBehaviour mb, string name, object arg)
		{
			bool found;
			return CallByName(mb, name, arg, out found);
		}

		internal static void Report(Exception e)
		{
			ExceptionCount++;
			LastException = e;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>SendMessage: every script on the object with that method, disabled ones included.</summary>
		internal static bool Deliver(GameObject go, string name, object arg)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				bool found;
				CallByName(mb, name, arg, out found);
				any |= found;
			}
			return any;
		}

		// ---------------------------------------------------------------- Invoke
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			s_Invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(mb,
				new KeyValuePair<string, float>(method, Time.time + delay)));
		}

		static void RunInvokes()
		{
			List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> due = s_Invokes.FindAll(p => p.Value.Value <= Time.time + 1e-4f);
			due.Sort((a, b) => a.Value.Value.CompareTo(b.Value.Value));
			foreach (var p in due)
			{
				s_Invokes.Remove(p);
				if (p.Key.m_Destroyed) continue;
				bool found;
				CallByName(p.Key, p.Value.Key, null, out found);
				if (!found) Debug.LogError("Trying to Invoke method: " + p.Key.GetType().Name + "." + p.Value.Key + " couldn't be called.");
			}
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			s_Coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		/// <summary>Real milliseconds a frame may wait for a pending WWW (a frame lasts that long on a device).</summary>
		public static int WwwWaitPerFrame = 33;

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (!co.m_Done && co.m_WaitWww != null) co.m_WaitWww.Wait(WwwWaitPerFrame);
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (co.m_WaitWww != null && !co.m_WaitWww.isDone) continue;
				if (co.m_WaitCoroutine != null && !co.m_WaitCoroutine.m_Done) continue;
				if (Time.frameCount < co.m_ResumeFrame || Time.time < co.m_ResumeTime) continue;
				Resume(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void Resume(Coroutine co)
		{
			co.m_WaitWww = null;
			co.m_WaitCoroutine = null;
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.m_Done = true; return; }
			object y = co.m_Routine.Current;
			// Any yielded value other than WaitForSeconds, WWW, Coroutine or IEnumerator, null
			// included, just waits for the coroutine pass after the next frame's Update. Unity
			// instead resumes an end-of-frame wait in the same frame and a fixed-update wait after
			// the next FixedUpdate.
			co.m_ResumeFrame = Time.frameCount + 1;
			co.m_ResumeTime = 0;
			if (y is WaitForSeconds) co.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
			else if (y is WWW) co.m_WaitWww = (WWW)y;
			else if (y is Coroutine) co.m_WaitCoroutine = (Coroutine)y;
			else if (y is IEnumerator) co.m_WaitCoroutine = StartCoroutine(co.m_Owner, (IEnumerator)y);
		}

		// ---------------------------------------------------------------- Instantiate
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = s_Loading;
			bool wasAssets = BuildingAssets;
			BuildingAssets = false;
			s_Loading = true;
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			GameObject root;
			try
			{
				root = CloneTree(src, null, map);
				foreach (KeyValuePair<Object, Object> p in map)
					if (p.Key is Component) CopyFields((Component)p.Key, (Component)p.Value, map);
				root.name = src.name + "(Clone)";
				Transform t = root.transform;
				t.m_LocalPosition = position ?? src.transform.position;
				t.m_LocalRotation = rotation ?? src.transform.rotation;
				t.m_LocalScale = src.transform.lossyScale;
				foreach (GameObject g in root.transform.Subtree())
					foreach (Component c in g.m_Components)
					{
						Register(c);
						if (c is MonoBehaviour) created.Add((MonoBehaviour)c);
					}
			}
			finally
			{
				s_Loading = wasLoading;
				BuildingAssets = wasAssets;
			}
			foreach (MonoBehaviour mb in created)
			{
				if (s_Loading) s_PendingAwake.Add(mb);
				else if (!mb.m_Destroyed && !mb.m_Awoken && mb.gameObject.activeInHierarchy) Activate(mb);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			map[src.transform] = g.transform;
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_ActiveSelf = src.m_ActiveSelf;
			Transform t = g.transform;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.AttachComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.m_Children)
				CloneTree(child.gameObject, t, map);
			return g;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					// [NonSerialized] is not checked, so a public field that Unity would skip is
					// still copied to the clone.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Namespace == "UnityEngine";
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Plain classes and structs outside UnityEngine are not copied, even when marked
			// [System.Serializable], so the clone keeps what its constructor set; Unity copies
			// serializable classes and structs.
			return false;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(CopyValue(e, map));
				return copy;
			}
			return v;
		}
	}
}
