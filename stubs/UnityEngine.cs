/*
 * A plain stand-in for the Unity engine (no rendering), written for this project so the game's scripts build and run
 * on .NET. It has the engine members the scripts use: GameObjects with a Transform hierarchy, components and script
 * lifecycle, coroutines, input, box physics, PlayerPrefs in a file, Resources, WWW, and a small host-facing part
 * (EngineHost) that registers scenes and prefabs, feeds input, runs frames and sets the network (while offline the
 * game's HTTP requests fail).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// ---------------------------------------------------------------- host-facing part

	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;
		const double Eps = 1e-5;

		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<Component> pending = new List<Component>();
		static int deferDepth, assetDepth;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> invokes = new List<Timer>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly List<Action> answers = new List<Action>();
		internal static HashSet<long> overlaps = new HashSet<long>();
		static string pendingLevel;
		internal static int frame, nextId;
		internal static double time, realtime;
		internal static float timeScale = 1f;
		// input
		static bool mouseHeldSet, downSet, upSet;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static Vector3 mousePosition;
		static HashSet<KeyCode> keysSet = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static string guiSet;
		internal static string guiLabel;
		internal static bool inGui;
		internal static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		static IWebProxy networkProxy;
		internal static bool locationStarted, locationSet, locationFailed;
		internal static LocationInfo location;
		internal static TouchScreenKeyboard keyboard;
		internal static string persistentDataPath = "", loadedLevelName = "";

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
			{
				sceneNames.Add(name);
			}
			scenes[name] = build;
		}

		public static void RegisterAsset(string resourcePath, Object asset)
		{
			assets[resourcePath] = asset;
		}

		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			assetDepth++;
			try
			{
				GameObject root = new GameObject(name);
				build(root);
				return root;
			}
			finally
			{
				assetDepth--;
			}
		}

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				throw new ArgumentException("scene not registered: " + name);
			}
			foreach (GameObject go in live.ToArray())
			{
				if (go.transform.parent is null && !go.kept)
				{
					DestroyNow(go);
				}
			}
			loadedLevelName = name;
			Console.WriteLine("[scene] " + name);
			deferDepth++;
			try
			{
				build();
			}
			finally
			{
				deferDepth--;
			}
			if (deferDepth == 0)
			{
				Flush();
			}
		}

		public static void Tick()
		{
			mouseHeld = mouseHeldSet;
			mouseDown = downSet;
			mouseUp = upSet;
			downSet = upSet = false;
			keysDown = keysSet;
			keysSet = new HashSet<KeyCode>();
			guiLabel = guiSet;
			guiSet = null;
			frame++;
			time += FrameTime * timeScale;
			realtime += FrameTime;
			// The SDK stand-ins' answers to calls of the last frame
			Action[] due = answers.ToArray();
			answers.Clear();
			foreach (Action answer in due)
			{
				answer();
			}

			// Start, until the behaviours that Start made have started too
			while (true)
			{
				List<MonoBehaviour> toStart = Behaviours().Where(b => b.onEnabled && !b.started).ToList();
				if (toStart.Count == 0)
				{
					break;
				}
				foreach (MonoBehaviour b in toStart)
				{
					if (b.onEnabled && !b.started)
					{
						b.started = true;
						Call(b, "Start");
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.onEnabled && b.started)
				{
					Call(b, "Update");
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.dead)
				{
					continue;
				}
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
				{
					r.dead = true;
				}
				else if (frame >= r.notBefore && time + Eps >= r.until && (r.www == null || r.www.isDone))
				{
					Step(r);
				}
			}
			routines.RemoveAll(r => r.dead);
			foreach (Timer t in invokes.ToArray())
			{
				if (frame >= t.notBefore && time + Eps >= t.due)
				{
					invokes.Remove(t);
					if (!t.owner.destroyed)
					{
						Call(t.owner, t.method);
					}
				}
			}
			// Physics, with its trigger and collision messages, runs here after Update, coroutines
			// and Invoke in the same frame. Unity steps physics and sends those messages before
			// Update.
			Physics.Step();
			inGui = true;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.onEnabled && b.started)
				{
					Call(b, "OnGUI");
				}
			}
			inGui = false;
			guiLabel = null;
			foreach ((Object obj, double due) d in destroys.ToArray())
			{
				if (time + Eps >= d.due)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames; i++)
			{
				Tick();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in live.ToArray())
			{
				if (go.transform.parent is null)
				{
					DestroyNow(go);
				}
			}
			live.Clear();
			pending.Clear();
			deferDepth = 0;
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			answers.Clear();
			overlaps.Clear();
			pendingLevel = null;
			frame = 0;
			time = realtime = 0;
			timeScale = 1f;
			mouseHeldSet = downSet = upSet = mouseHeld = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
			keysSet.Clear();
			keysDown.Clear();
			guiSet = guiLabel = null;
			SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
			keyboard = null;
			locationStarted = locationSet = locationFailed = false;
			location = new LocationInfo();
			loadedLevelName = "";
		}

		public static void SetPersistentDataPath(string dir)
		{
			Directory.CreateDirectory(dir);
			persistentDataPath = dir;
			PlayerPrefs.Load();
		}

		public static void SetMouse(Vector2 screenPos, bool held)
		{
			mousePosition = new Vector3(screenPos.x, screenPos.y, 0);
			if (held && !mouseHeldSet)
			{
				downSet = true;
			}
			if (!held && mouseHeldSet)
			{
				upSet = true;
			}
			mouseHeldSet = held;
		}

		public static void PressKey(KeyCode key)
		{
			keysSet.Add(key);
		}

		public static void ClickGui(string label)
		{
			guiSet = label;
		}

		public static void SetReachability(NetworkReachability r)
		{
			// With no network the game's own requests (HttpClient, WebClient) fail: their proxy's host does not exist.
			if (r == NetworkReachability.NotReachable && reachability != NetworkReachability.NotReachable)
			{
				networkProxy = HttpClient.DefaultProxy;
				WebRequest.DefaultWebProxy = HttpClient.DefaultProxy = new WebProxy("http://offline.invalid");
			}
			else if (r != NetworkReachability.NotReachable && reachability == NetworkReachability.NotReachable)
			{
				WebRequest.DefaultWebProxy = HttpClient.DefaultProxy = networkProxy;
			}
			reachability = r;
		}

		public static void SetLocation(float lat, float lon)
		{
			location = new LocationInfo(lat, lon);
			locationSet = true;
			locationFailed = false;
		}

		public static void FailLocation()
		{
			locationFailed = true;
		}

		public static void SetApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.awoken)
				{
					Send(b, "OnApplicationPause", paused);
				}
			}
		}

		public static TouchScreenKeyboard Keyboard => keyboard;

		public static void KeyboardDone()
		{
			if (keyboard != null)
			{
				keyboard.done = true;
				keyboard.active = false;
			}
		}

		public static IList<GameObject> Objects => live.ToArray();

		// ------------------------------------------------------------ engine internals

		internal static bool AssetMode => assetDepth > 0;

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		internal static void LoadLevel(int index)
		{
			pendingLevel = sceneNames[index];
		}

		// A stand-in's answer, delivered at the start of the next frame as a device's SDK answers.
		internal static void Answer(Action answer)
		{
			answers.Add(answer);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in live.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour b && !b.destroyed)
					{
						yield return b;
					}
				}
			}
		}

		internal static void Added(Component c)
		{
			if (c.gameObject.asset)
			{
				return;
			}
			if (deferDepth > 0)
			{
				c.pendingInit = true;
				pending.Add(c);
			}
			else if (c is MonoBehaviour b)
			{
				Sync(b);
			}
		}

		static void Flush()
		{
			while (pending.Count > 0)
			{
				Component[] batch = pending.ToArray();
				pending.Clear();
				foreach (Component c in batch)
				{
					c.pendingInit = false;
				}
				foreach (Component c in batch)
				{
					if (c is MonoBehaviour b)
					{
						Sync(b);
					}
				}
			}
		}

		// Runs Awake once the behaviour is on an active object, then OnEnable/OnDisable as its state says.
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed || b.pendingInit || b.gameObject.asset)
			{
				return;
			}
			if (!b.awoken && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool on = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
			if (on && !b.onEnabled)
			{
				b.onEnabled = true;
				Call(b, "OnEnable");
			}
			else if (!on && b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b)
				{
					Sync(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				SyncTree(child.gameObject);
			}
		}

		internal static void Destroy(Object obj, double delay)
		{
			if (obj is null)
			{
				return;
			}
			destroys.Add((obj, delay > 0 ? time + delay : double.MinValue));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				List<MonoBehaviour> scripts = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour b in scripts)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Call(b, "OnDisable");
					}
				}
				foreach (MonoBehaviour b in scripts)
				{
					if (b.awoken)
					{
						Call(b, "OnDestroy");
					}
				}
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components)
					{
						c.destroyed = true;
					}
					live.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour b)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Call(b, "OnDisable");
					}
					if (b.awoken)
					{
						Call(b, "OnDestroy");
					}
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, into);
			}
		}

		// -------- Instantiate: copy the hierarchy, then the fields with references into the copy remapped

		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root;
			deferDepth++;
			try
			{
				root = CopyTree(source, null, map, pairs);
				root.transform.localPos = place ? position : source.transform.position;
				root.transform.rotation = place ? rotation : source.transform.rotation;
				foreach (Component from in pairs)
				{
					CopyFields(from, (Component)map[from], map);
				}
			}
			finally
			{
				deferDepth--;
			}
			if (deferDepth == 0)
			{
				Flush();
			}
			return root;
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject to = new GameObject(from.name);
			to.tag = from.tag;
			to.layer = from.layer;
			to.activeSelf = from.activeSelf;
			Transform t = to.transform;
			t.localPos = from.transform.localPos;
			t.rot = from.transform.rot;
			t.euler = from.transform.euler;
			t.localScale = from.transform.localScale;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			map[from] = to;
			map[from.transform] = t;
			foreach (Component c in from.components)
			{
				if (!(c is Transform))
				{
					map[c] = to.AddComponent(c.GetType());
					pairs.Add(c);
				}
			}
			foreach (Transform child in from.transform.children)
			{
				CopyTree(child.gameObject, t, map, pairs);
			}
			return to;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				bool standIn = type.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// This copies every writable public or [SerializeField] field, so a class
					// object, dictionary or other reference that is not remapped is shared by the
					// original and the copy. Unity copies only what its serializer handles: it
					// skips [NonSerialized] fields, gives nested serializable objects their own
					// copies, and leaves unserialized fields at the clone's own initial values.
					if (!f.IsInitOnly && (standIn || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array && array.Rank == 1)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++)
				{
					result.SetValue(Remap(array.GetValue(i), map), i);
				}
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					result.Add(Remap(item, map));
				}
				return result;
			}
			return value;
		}

		// -------- calling scripts by name

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1
							&& !list.Any(k => k.GetParameters().Length == m.GetParameters().Length))
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				methodCache[(type, name)] = found;
			}
			return found;
		}

		// Calls the method with no parameter, or with one parameter given the value; an IEnumerator result is started as a coroutine.
		internal static void Send(MonoBehaviour b, string name, object value)
		{
			MethodInfo[] methods = Methods(b.GetType(), name);
			MethodInfo one = methods.FirstOrDefault(m => m.GetParameters().Length == 1
				&& (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			MethodInfo none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			MethodInfo method = value != null ? one ?? none : none ?? one;
			if (method != null)
			{
				Invoke(b, method, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo method = Methods(b.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method != null)
			{
				Invoke(b, method, null);
			}
		}

		static void Invoke(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				object result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator routine)
				{
					StartCoroutine(b, routine, method.Name);
				}
			}
			catch (Exception e)
			{
				Report(e, b.GetType().Name + "." + method.Name);
			}
		}

		internal static void Report(Exception e, string where)
		{
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " (" + where + ")");
		}

		// -------- coroutines and Invoke

		sealed class Routine
		{
			public MonoBehaviour owner;
			public string label;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public int notBefore;
			public double until;
			public WWW www;
			public bool dead;
		}

		sealed class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public int notBefore;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				return;
			}
			if (name == null)
			{
				// compiler-made iterator types are named "<Method>d__N"
				string type = routine.GetType().Name;
				name = type.StartsWith("<") && type.IndexOf('>') > 0 ? type.Substring(1, type.IndexOf('>') - 1) : type;
			}
			Routine r = new Routine { owner = owner, label = owner.GetType().Name + "." + name };
			r.stack.Push(routine);
			Step(r);
			if (!r.dead)
			{
				routines.Add(r);
			}
		}

		static void Step(Routine r)
		{
			while (true)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e, r.label);
					r.dead = true;
					return;
				}
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0)
					{
						r.dead = true;
						return;
					}
					continue;
				}
				object current = top.Current;
				r.notBefore = frame + 1;
				r.until = 0;
				r.www = null;
				if (current is IEnumerator nested)
				{
					r.stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
				{
					r.until = time + wait.seconds;
				}
				r.www = current as WWW;
				return;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Timer { owner = owner, method = method, due = time + delay, notBefore = frame + 1 });
		}

		internal static void Message(GameObject go, string name, object value)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.destroyed)
				{
					Send(b, name, value);
				}
			}
		}
	}

	// ---------------------------------------------------------------- object model

	public class Object
	{
		internal int id = ++EngineHost.nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original)
		{
			return EngineHost.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineHost.Clone(original, true, position, rotation);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.live)
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		public static void Destroy(Object obj)
		{
			EngineHost.Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineHost.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go is null)
			{
				return;
			}
			while (go.transform.parent is object)
			{
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}

		static bool Alive(Object o)
		{
			return o is object && !o.destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return Alive(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			if (!Alive(x) || !Alive(y))
			{
				return !Alive(x) && !Alive(y);
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return (other is null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return id;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool asset;
		internal bool kept;
		internal bool activeSelfField = true;
		readonly Transform transformComponent;

		public GameObject(string name)
		{
			this.name = name;
			asset = EngineHost.AssetMode;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			if (!asset)
			{
				EngineHost.live.Add(this);
			}
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public Transform transform => transformComponent;

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf
		{
			get { return activeSelfField; }
			internal set { activeSelfField = value; }
		}

		public bool activeInHierarchy => activeSelfField && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public Renderer renderer => GetComponent<Renderer>();

		public Camera camera => GetComponent<Camera>();

		public void SetActive(bool value)
		{
			if (activeSelfField != value)
			{
				activeSelfField = value;
				EngineHost.SyncTree(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			SetTree(this, state);
			EngineHost.SyncTree(this);
		}

		static void SetTree(GameObject go, bool state)
		{
			go.activeSelfField = state;
			foreach (Transform child in go.transform.children)
			{
				SetTree(child.gameObject, state);
			}
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			EngineHost.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Gather(this, found);
			return found.ToArray();
		}

		static void Gather<T>(GameObject go, List<T> found)
		{
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children)
			{
				if (child.gameObject.activeSelf)
				{
					Gather(child.gameObject, found);
				}
			}
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in EngineHost.live)
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1])
				{
					continue;
				}
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parent;
					if (t is null || t.gameObject.name != path[i])
					{
						break;
					}
				}
				if (i < 0)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return EngineHost.live.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool pendingInit, awoken, started, onEnabled;

		public GameObject gameObject => owner;

		public Transform transform => owner.transform;

		/// <summary>
		/// Only the getter is overridden, so setting a component's name stores it on the component
		/// and leaves the GameObject's name unchanged. In Unity a component's name reads and writes
		/// its GameObject's name.
		/// </summary>
		public override string name => owner.name;

		public string tag => owner.tag;

		public Renderer renderer => owner.GetComponent<Renderer>();

		public Camera camera => owner.GetComponent<Camera>();

		public AudioSource audio => owner.GetComponent<AudioSource>();

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so nothing is reported when no script has the
			// method, even with RequireReceiver. Unity logs an error in that case.
			if (!destroyed && owner.activeInHierarchy)
			{
				EngineHost.Message(owner, methodName, value);
			}
		}
	}

	public class Behaviour : Component
	{
		bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField != value)
				{
					enabledField = value;
					if (this is MonoBehaviour b)
					{
						EngineHost.Sync(b);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			EngineHost.Invoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartCoroutine(this, routine, null);
		}

		public static void print(string message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPos;
		internal Quaternion rot = Quaternion.identity;
		internal Vector3 euler;
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 position
		{
			// The world position is only the sum of the local positions up the parent chain;
			// parents' rotation and scale are not applied. In Unity a child's offset is rotated
			// and scaled by its parents.
			get { return parentTransform is null ? localPos : parentTransform.position + localPos; }
			set { localPos = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Quaternion rotation
		{
			// The rotation kept here is the object's own, with no parent rotation combined in, so
			// it acts as both local and world rotation. Unity's rotation is the world rotation.
			get { return rot; }
			set
			{
				rot = value;
				euler = Quaternion.ToEuler(value);
			}
		}

		public Vector3 eulerAngles
		{
			get { return euler; }
			set
			{
				euler = value;
				rot = Quaternion.FromEuler(value);
			}
		}

		// keeps the world position, as the engine does
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
				EngineHost.SyncTree(gameObject);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Renderer : Component
	{
		Material materialField;

		public Material material
		{
			get { return materialField ?? (materialField = new Material()); }
			set { materialField = value; }
		}

		public bool enabled { get; set; } = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
	}

	public class Collider : Component
	{
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
		public bool isTrigger { get; set; }
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.live)
				{
					Camera cam = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && go.activeInHierarchy && cam is object && cam.enabled)
					{
						return cam;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Screen and world coordinates are the same in this stub: the ray starts at the given
		/// point, and WorldToScreenPoint returns its argument unchanged. Unity projects both
		/// through the camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(position);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	// Plays nothing: a sound started on an enabled, unmuted source prints "[audio] OBJECT plays CLIP".
	public sealed class AudioSource : Behaviour
	{
		AudioClip clipField;

		public AudioClip clip
		{
			get { return clipField; }
			set
			{
				clipField = value;
				isPlaying = false;
			}
		}

		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;

		public void Play()
		{
			isPlaying = true;
			if (enabled && !mute && clip != null)
			{
				Console.WriteLine("[audio] " + gameObject.name + " plays " + clip.name);
			}
		}
	}

	// ---------------------------------------------------------------- assets

	public sealed class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		// callers set only "_Color"
		public void SetColor(string propertyName, Color value)
		{
			// Any property name sets the main color here. Unity sets only the named shader
			// property.
			color = value;
		}
	}

	public sealed class Font : Object
	{
		public Material material { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}

	// ---------------------------------------------------------------- values

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static float Angle(Vector2 from, Vector2 to)
		{
			double lengths = Math.Sqrt((from.x * from.x + from.y * from.y) * (double)(to.x * to.x + to.y * to.y));
			if (lengths < 1e-15)
			{
				return 0;
			}
			double cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1);
			return (float)(Math.Acos(cos) * 180 / Math.PI);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			float length = Distance(vector, zero);
			if (length <= maxLength)
			{
				return vector;
			}
			float f = maxLength / length;
			return new Vector3(vector.x * f, vector.y * f, vector.z * f);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// a component lerp along the shorter way, normalised
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
				a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			return Normalized(q);
		}

		static Quaternion Normalized(Quaternion q)
		{
			float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return length < 1e-6f ? identity : new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		static Quaternion Multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// the engine's order: z, then x, then y (degrees)
		internal static Quaternion FromEuler(Vector3 e)
		{
			double r = Math.PI / 360;
			Quaternion qx = new Quaternion((float)Math.Sin(e.x * r), 0, 0, (float)Math.Cos(e.x * r));
			Quaternion qy = new Quaternion(0, (float)Math.Sin(e.y * r), 0, (float)Math.Cos(e.y * r));
			Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(e.z * r), (float)Math.Cos(e.z * r));
			return Multiply(Multiply(qy, qx), qz);
		}

		internal static Vector3 ToEuler(Quaternion q)
		{
			q = Normalized(q);
			double ex = Math.Asin(Math.Clamp(2.0 * (q.w * q.x - q.y * q.z), -1, 1));
			double ey = Math.Atan2(2.0 * (q.w * q.y + q.x * q.z), 1 - 2.0 * (q.x * q.x + q.y * q.y));
			double ez = Math.Atan2(2.0 * (q.w * q.z + q.x * q.y), 1 - 2.0 * (q.x * q.x + q.z * q.z));
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}

		static float Degrees(double radians)
		{
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green => new Color(0, 1, 0, 1);

		public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);

		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			// The center argument is dropped and only the size is kept. Unity's Bounds keep both.
			this.size = size;
		}

		public Vector3 size { get; set; }
	}

	// only the screen point: rays look along +z and Raycast tests x, y
	public struct Ray
	{
		internal Vector3 origin;

		internal Ray(Vector3 origin)
		{
			this.origin = origin;
		}
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;

		public Collider collider => hitCollider;
	}

	public class Collision
	{
		internal Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public struct LocationInfo
	{
		internal LocationInfo(float latitude, float longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public float latitude { get; }
		public float longitude { get; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// ---------------------------------------------------------------- enums

	public enum KeyCode
	{
		Escape = 27
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaWiFiNetwork
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum LocationServiceStatus
	{
		Stopped,
		Initializing,
		Running,
		Failed
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionZ = 8,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum TextAlignment
	{
		Left,
		Center
	}

	public enum TextAnchor
	{
		MiddleLeft = 3,
		MiddleCenter = 4
	}

	public enum TouchScreenKeyboardType
	{
		ASCIICapable = 1,
		EmailAddress = 7
	}

	// ---------------------------------------------------------------- static services

	public static class Application
	{
		public static NetworkReachability internetReachability => EngineHost.reachability;

		/// <summary>
		/// A fixed value: always LinuxPlayer, whatever machine runs the game, so code that checks
		/// for Android always takes its other branch.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName => EngineHost.loadedLevelName;

		public static string persistentDataPath => EngineHost.persistentDataPath;

		public static void CaptureScreenshot(string filename)
		{
			// Writes no image and only prints the file name. Unity saves a PNG.
			Console.WriteLine("[app] screenshot " + filename);
		}

		public static void LoadLevel(int index)
		{
			// The index is the scene's place in the order of EngineHost.RegisterScene calls, in
			// place of Unity's build settings list; an index past the end throws here.
			EngineHost.LoadLevel(index);
		}

		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			// Opens nothing and only prints the URL. Unity hands the URL to the system browser.
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			// Only prints; the process keeps running. A Unity player would quit.
			Console.WriteLine("[app] quit");
		}
	}

	public static class iPhoneSettings
	{
		// the caller only asks whether it is on WiFi
		public static iPhoneNetworkReachability internetReachability =>
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
				? iPhoneNetworkReachability.ReachableViaWiFiNetwork : iPhoneNetworkReachability.NotReachable;
	}

	public static class Debug
	{
		public static void Log(string message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed 1/30 s per frame times timeScale, so it never varies with load. Unity's
		/// deltaTime follows the measured frame length.
		/// </summary>
		public static float deltaTime => EngineHost.FrameTime * EngineHost.timeScale;

		public static float time => (float)EngineHost.time;

		/// <summary>
		/// Advances by the same fixed 1/30 s on each Tick, ignoring timeScale, whatever wall-clock
		/// time passes. Unity measures real time here.
		/// </summary>
		public static float realtimeSinceStartup => (float)EngineHost.realtime;

		public static float timeScale
		{
			get { return EngineHost.timeScale; }
			set { EngineHost.timeScale = value; }
		}
	}

	public static class Input
	{
		public static LocationService location { get; } = new LocationService();

		public static Vector3 mousePosition => EngineHost.mousePosition;

		public static bool GetKeyDown(KeyCode key)
		{
			return EngineHost.keysDown.Contains(key);
		}

		// only button 0 exists
		public static bool GetMouseButton(int button)
		{
			return EngineHost.mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return EngineHost.mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return EngineHost.mouseUp;
		}
	}

	public class LocationService
	{
		internal LocationService()
		{
		}

		public LocationServiceStatus status
		{
			get
			{
				if (!EngineHost.locationStarted)
				{
					return LocationServiceStatus.Stopped;
				}
				if (EngineHost.locationFailed)
				{
					return LocationServiceStatus.Failed;
				}
				return EngineHost.locationSet ? LocationServiceStatus.Running : LocationServiceStatus.Initializing;
			}
		}

		public LocationInfo lastData => EngineHost.location;

		public void Start()
		{
			EngineHost.locationStarted = true;
		}

		public void Stop()
		{
			EngineHost.locationStarted = false;
		}
	}

	public class TouchScreenKeyboard
	{
		TouchScreenKeyboard(string text)
		{
			this.text = text;
			active = true;
		}

		public static bool hideInput { get; set; }

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			EngineHost.keyboard = new TouchScreenKeyboard(text);
			return EngineHost.keyboard;
		}
	}

	public static class GUI
	{
		// true once, in the OnGUI pass after the host clicked that label
		public static bool Button(Rect position, string text)
		{
			if (EngineHost.inGui && EngineHost.guiLabel == text)
			{
				EngineHost.guiLabel = null;
				return true;
			}
			return false;
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0, 1);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		// the enabled collider under the ray's x,y with the smallest z; the distance is not used
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float bestZ = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				Vector3 p = c.transform.position;
				if (Math.Abs(ray.origin.x - p.x) <= c.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y / 2 && p.z < bestZ)
				{
					bestZ = p.z;
					hitInfo.hitCollider = c;
				}
			}
			return hitInfo.hitCollider is object;
		}

		static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in EngineHost.live)
			{
				if (go.activeInHierarchy)
				{
					found.AddRange(go.components.OfType<Collider>().Where(c => c.enabled));
				}
			}
			return found;
		}

		static Rigidbody Body(Collider c)
		{
			for (Transform t = c.transform; t is object; t = t.parent)
			{
				Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
				if (body is object)
				{
					return body;
				}
			}
			return null;
		}

		// one frame: bodies fall and move, then new overlaps send OnTriggerEnter or OnCollisionEnter to both sides
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in EngineHost.live.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body is null || body.isKinematic || !go.activeInHierarchy)
				{
					continue;
				}
				Vector3 v = body.velocity;
				if (body.useGravity)
				{
					v.y -= 9.81f * dt;
				}
				int frozen = (int)body.constraints;
				v = new Vector3((frozen & 2) != 0 ? 0 : v.x, (frozen & 4) != 0 ? 0 : v.y, (frozen & 8) != 0 ? 0 : v.z);
				body.velocity = v;
				// Bodies move by velocity and gravity only, with no drag, rotation or contact
				// response. Colliding bodies therefore pass through each other and only get the
				// enter message. Unity pushes them apart.
				go.transform.position += new Vector3(v.x * dt, v.y * dt, v.z * dt);
			}

			List<Collider> colliders = Colliders();
			HashSet<long> now = new HashSet<long>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = Body(a), rb = Body(b);
					if (a.gameObject == b.gameObject || (ra is object && ra == rb))
					{
						continue;
					}
					bool moving = (ra is object && !ra.isKinematic) || (rb is object && !rb.isKinematic);
					// A trigger fires here even when neither collider has a Rigidbody. Unity sends
					// trigger messages only when at least one side has a Rigidbody, kinematic or
					// not.
					if (!(a.isTrigger || b.isTrigger || moving) || !Overlap(a, b))
					{
						continue;
					}
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (!EngineHost.overlaps.Contains(key))
					{
						entered.Add((a, b));
					}
				}
			}
			EngineHost.overlaps = now;
			// Only enter messages are sent; a pair that stays overlapping or separates sends
			// nothing. Unity also sends OnTriggerStay, OnTriggerExit, OnCollisionStay and
			// OnCollisionExit.
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Notify(a, "OnTriggerEnter", b);
					Notify(b, "OnTriggerEnter", a);
				}
				else
				{
					Notify(a, "OnCollisionEnter", new Collision(b.gameObject));
					Notify(b, "OnCollisionEnter", new Collision(a.gameObject));
				}
			}
		}

		static void Notify(Collider self, string message, object value)
		{
			if (self.destroyed)
			{
				return;
			}
			EngineHost.Message(self.gameObject, message, value);
			Rigidbody body = Body(self);
			if (body is object && body.gameObject != self.gameObject)
			{
				EngineHost.Message(body.gameObject, message, value);
			}
		}

		// Boxes meet in the screen's plane (x, y), whatever their depth.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2
				&& Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
		}
	}

	// Kept in <persistentDataPath>/PlayerPrefs.xml, written on every Set; in memory only until the host sets the folder.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return EngineHost.persistentDataPath == "" ? null : Path.Combine(EngineHost.persistentDataPath, "PlayerPrefs.xml"); }
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			values[key] = value ?? "";
			Save();
		}

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(FilePath))
			{
				foreach (XElement e in XDocument.Load(FilePath, LoadOptions.PreserveWhitespace).Root.Elements("pref"))
				{
					string key = (string)e.Attribute("name");
					values[key] = (string)e.Attribute("type") == "int" ? int.Parse(e.Value) : (object)e.Value;
				}
			}
		}

		static void Save()
		{
			if (FilePath == null)
			{
				return;
			}
			XElement root = new XElement("PlayerPrefs", values.Select(kv => new XElement("pref",
				new XAttribute("name", kv.Key), new XAttribute("type", kv.Value is int ? "int" : "string"), kv.Value.ToString())));
			XmlWriterSettings settings = new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize };
			using (XmlWriter writer = XmlWriter.Create(FilePath, settings))
			{
				root.Save(writer);
			}
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// a registered asset, else an .xml text file under the output's Resources folder, else null
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (EngineHost.assets.TryGetValue(path, out Object asset))
			{
				return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
				if (File.Exists(file))
				{
					return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}

	// A real HTTP GET in the background, through the proxy in HTTP_PROXY for every URL (https by CONNECT), any certificate
	// accepted; while the device is offline it fails at once.
	public sealed class WWW
	{
		// made at the first request, after the host or the tests set HTTP_PROXY
		static HttpClient shared;
		volatile bool finished;
		string body = "", failure;

		public WWW(string url)
		{
			if (EngineHost.reachability == NetworkReachability.NotReachable)
			{
				failure = "no network";
				finished = true;
				return;
			}
			HttpClient client = Client();
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await client.GetAsync(url))
					{
						body = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode)
						{
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				catch (Exception e)
				{
					failure = e.Message;
				}
				finally
				{
					finished = true;
				}
			});
		}

		static HttpClient Client()
		{
			if (shared == null)
			{
				string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? "";
				HttpClientHandler handler = new HttpClientHandler
				{
					ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true,
					UseProxy = proxy != "",
					Proxy = proxy != "" ? new WebProxy(proxy) { BypassProxyOnLocal = false } : null
				};
				shared = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
			}
			return shared;
		}

		public bool isDone => finished;

		public string text => finished ? body : "";

		public string error => finished ? failure : null;

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	// A platform whose local user is not signed in.
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				callback?.Invoke(false);
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
