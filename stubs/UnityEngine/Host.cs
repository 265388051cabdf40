// Part of the stand-in for the Unity engine: the frame loop and the host API.
//
// Host is what Unity's player does around the game's scripts. The player program and the tests
// drive the engine through it:
//   void Reset()                          destroy everything (OnDisable/OnDestroy sent), clear the scene
//                                         list, time 0, timeScale 1, input released, static engine state
//                                         back to defaults; PlayerPrefs re-read from the file on next use
//   void SetScenes(params SceneEntry[])   the build list in build order (index = position); a SceneEntry
//                                         is new SceneEntry(name, jsonPath) or new SceneEntry(name, Action)
//   void AddScene(string name, Action build)       appends a scene built by C# code
//   void AddSceneFile(string name, string path)    appends a scene file ({"objects": [...]}, Prefabs.cs)
//   IList<SceneEntry> Scenes              the build list
//   void LoadFirstScene(int index), LoadFirstScene(string name)
//                                         builds that scene now (Awake/OnEnable), as at startup
//   void Step()                           one frame, see below
//   void RunFrames(int frames)            frames until done or QuitRequested
//   void Run(float seconds)               as many frames as fill the seconds at FrameStep, each after
//                                         the WWW requests under way had up to a frame's real time
//   bool QuitRequested                    true once Application.Quit was called
//   string ResourcesRoot {get}            folder read by Resources.Load (Assets/Resources found
//                                         walking up from the current directory, then from the
//                                         application's base directory)
//   string PlayerPrefsPath {get; set}     PlayerPrefs JSON file (default $HOME/.unity-standin-playerprefs.json)
//   string Language {get; set}            the machine's language, which Application.systemLanguage follows
//                                         (default: LC_ALL, LC_MESSAGES or LANG, read once, e.g. ru_RU.UTF-8)
//   GameObject[] LoadSceneObjects(string jsonPath)  builds a scene file's objects into the current
//                                         scene (Awake/OnEnable), returns its root objects
//   GameObject[] RootObjects()            live root objects of the loaded scenes (creation order)
//   void SetScreenSize(int width, int height)       Screen.width / height (default 1920 x 1080)
//   void WaitForRequests(int timeoutMilliseconds = 10000)  blocks until the WWW requests under way end
//   List<Exception> Exceptions, bool RethrowExceptions     exceptions thrown by game code in messages
//                                         and coroutines are printed and kept (Unity logs them and goes
//                                         on); with RethrowExceptions they propagate out of Step
//   const float FrameStep = 1/60 s        the time of one frame at Time.timeScale 1
// Elsewhere, for the host: Input.SetKey / SetMouse / SetTouch / EndTouch (Input.cs);
// Application.platform, Application.OpenedURLs;
// Handheld.vibrateCount; AudioSource.played.
//
// One frame (Step): apply a pending scene load (destroy the roots not kept by DontDestroyOnLoad,
// build the scene, OnLevelWasLoaded(index) to every behaviour on an active object), input edge
// flags, Start (once, before the first Update), FixedUpdate (once per FrameStep of scaled time:
// once a frame at timeScale 1, never while it is 0), Update, animation events, OnTriggerEnter, coroutines,
// the frame's Destroy calls, then Time.time advances by FrameStep * Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameStep = 1f / 60f;

		/// <summary>A scene of the build list: a scene file, or C# code that builds the scene.</summary>
		public class SceneEntry
		{
			public string name;
			public string path;
			public Action build;

			public SceneEntry(string name, string path)
			{
				this.name = name;
				this.path = path;
			}

			public SceneEntry(string name, Action build)
			{
				this.name = name;
				this.build = build;
			}
		}

		public static bool RethrowExceptions;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		static string resourcesRoot;
		static string playerPrefsPath;
		static readonly string machineLanguage = ReadMachineLanguage();

		public static string Language { get; set; } = machineLanguage;

		public static string ResourcesRoot
		{
			get
			{
				if (resourcesRoot == null)
				{
					resourcesRoot = FindResourcesRoot(Directory.GetCurrentDirectory())
						?? FindResourcesRoot(AppContext.BaseDirectory)
						?? Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
				}
				return resourcesRoot;
			}
		}

		public static string PlayerPrefsPath
		{
			get
			{
				if (playerPrefsPath == null)
				{
					string home = Environment.GetEnvironmentVariable("HOME");
					if (string.IsNullOrEmpty(home))
					{
						home = Directory.GetCurrentDirectory();
					}
					playerPrefsPath = Path.Combine(home, ".unity-standin-playerprefs.json");
				}
				return playerPrefsPath;
			}
			set
			{
				playerPrefsPath = value;
				PlayerPrefs.Unload();
			}
		}

		public static bool QuitRequested
		{
			get { return Application.quitRequested; }
		}

		static string ReadMachineLanguage()
		{
			foreach (string name in new[] { "LC_ALL", "LC_MESSAGES", "LANG" })
			{
				string value = Environment.GetEnvironmentVariable(name);
				if (!string.IsNullOrEmpty(value))
				{
					return value;
				}
			}
			return "";
		}

		static string FindResourcesRoot(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "Assets", "Resources");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

		// ---- scene list ----

		internal static readonly List<SceneEntry> scenes = new List<SceneEntry>();
		internal static int activeSceneIndex = -1;
		internal static string activeSceneName = "";
		static int pendingSceneIndex = -1;
		static AsyncOperation pendingAsync;

		public static void SetScenes(params SceneEntry[] entries)
		{
			scenes.Clear();
			scenes.AddRange(entries);
		}

		public static void AddScene(string name, Action build)
		{
			scenes.Add(new SceneEntry(name, build));
		}

		public static void AddSceneFile(string name, string path)
		{
			scenes.Add(new SceneEntry(name, path));
		}

		public static IList<SceneEntry> Scenes
		{
			get { return scenes; }
		}

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++)
			{
				if (scenes[i].name == name)
				{
					return i;
				}
			}
			return -1;
		}

		public static void LoadFirstScene(int index)
		{
			LoadSceneNow(index, false);
		}

		public static void LoadFirstScene(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
			{
				throw new ArgumentException("Scene '" + name + "' is not in the scene list");
			}
			LoadSceneNow(index, false);
		}

		/// <summary>Asks for a scene load at the start of the next frame.</summary>
		internal static void RequestLoad(int index)
		{
			pendingSceneIndex = index;
			pendingAsync = null;
		}

		internal static AsyncOperation RequestLoadAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			op.sceneIndex = index;
			pendingAsync = op;
			pendingSceneIndex = -1;
			return op;
		}

		static void ApplyPendingLoad()
		{
			if (pendingSceneIndex >= 0)
			{
				int index = pendingSceneIndex;
				pendingSceneIndex = -1;
				LoadSceneNow(index, true);
			}
			else if (pendingAsync != null)
			{
				AsyncOperation op = pendingAsync;
				if (op.progress < 0.9f)
				{
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
				}
				else
				{
					pendingAsync = null;
					LoadSceneNow(op.sceneIndex, true);
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		static void LoadSceneNow(int index, bool sendLevelWasLoaded)
		{
			if (index < 0 || index >= scenes.Count)
			{
				throw new ArgumentException("Scene index " + index + " is not in the scene list");
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			activeSceneIndex = index;
			activeSceneName = scenes[index].name;
			SceneEntry entry = scenes[index];
			if (entry.build != null)
			{
				entry.build();
			}
			else
			{
				LoadSceneObjects(entry.path);
			}
			if (sendLevelWasLoaded)
			{
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.destroyed && !mb.destroying && mb.gameObject.activeInHierarchy)
					{
						Send(mb, "OnLevelWasLoaded", index);
					}
				}
			}
		}

		/// <summary>Builds the objects of a scene file into the current scene; returns its root objects.</summary>
		public static GameObject[] LoadSceneObjects(string jsonPath)
		{
			List<GameObject> roots = PrefabLoader.LoadSceneFile(jsonPath);
			foreach (GameObject root in roots)
			{
				Register(root.transform);
			}
			foreach (GameObject root in roots)
			{
				if (!root.destroyed && root.activeInHierarchy)
				{
					Activate(root);
				}
			}
			return roots.ToArray();
		}

		// ---- live objects ----

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();

		internal struct PendingDestroy
		{
			public Object target;
			public float time;
		}

		public static GameObject[] RootObjects()
		{
			return objects.FindAll(go => !go.destroyed && go.transform.parent == null).ToArray();
		}

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Puts a tree built outside the scenes into the scene, then activates it (Awake, OnEnable).</summary>
		internal static void AddToScene(GameObject root)
		{
			Register(root.transform);
			if (root.activeInHierarchy)
			{
				Activate(root);
			}
		}

		static void Register(Transform t)
		{
			GameObject go = t.gameObject;
			go.isAsset = false;
			objects.Add(go);
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					behaviours.Add(mb);
				}
			}
			foreach (Transform child in t.children)
			{
				Register(child);
			}
		}

		/// <summary>A component added to an object of the scene: Awake and OnEnable when the object is active.</summary>
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				behaviours.Add(mb);
			}
			if (!c.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mb != null)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !b.destroyed && c.gameObject.activeInHierarchy)
			{
				EnableBehaviour(b);
			}
		}

		/// <summary>The object became active in the hierarchy: Awake (first time) and OnEnable, parents first.</summary>
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				if (c.destroyed)
				{
					continue;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				Behaviour b = c as Behaviour;
				if (b != null && b.enabledFlag && !b.destroyed && go.activeInHierarchy)
				{
					EnableBehaviour(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfFlag && go.activeInHierarchy)
				{
					Activate(child.gameObject);
				}
			}
		}

		/// <summary>The object stopped being active in the hierarchy: OnDisable, coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.destroyed && b.enabledFlag)
				{
					DisableBehaviour(b);
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfFlag)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void EnableBehaviour(Behaviour b)
		{
			if (b.destroying)
			{
				return;
			}
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null)
			{
				if (!mb.onEnableSent)
				{
					mb.onEnableSent = true;
					Send(mb, "OnEnable");
				}
			}
			else
			{
				b.EngineOnEnable();
			}
		}

		internal static void DisableBehaviour(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null)
			{
				if (mb.onEnableSent)
				{
					mb.onEnableSent = false;
					Send(mb, "OnDisable");
				}
			}
			else
			{
				b.EngineOnDisable();
			}
		}

		/// <summary>Makes the object's transform a RectTransform, keeping its place in the hierarchy.</summary>
		internal static RectTransform MakeRectTransform(GameObject go)
		{
			RectTransform existing = go.transform as RectTransform;
			if (existing != null)
			{
				return existing;
			}
			Transform old = go.transform;
			suppressParentHook = true;
			RectTransform rt = new RectTransform();
			rt.gameObject = go;
			Transform parent = old.parent;
			int index = parent != null ? parent.children.IndexOf(old) : -1;
			Vector3 lp = old.localPosition;
			Quaternion lr = old.localRotation;
			Vector3 ls = old.localScale;
			foreach (Transform child in old.children.ToArray())
			{
				child.SetParent(rt, false);
			}
			if (parent != null)
			{
				old.SetParent(null, false);
				rt.SetParent(parent, false);
				parent.children.Remove(rt);
				parent.children.Insert(index, rt);
			}
			rt.localPosition = lp;
			rt.localRotation = lr;
			rt.localScale = ls;
			go.components[go.components.IndexOf(old)] = rt;
			go.transform = rt;
			old.destroyed = true;
			suppressParentHook = false;
			return rt;
		}

		internal static bool suppressParentHook;

		// ---- destroying ----

		/// <summary>Destroy was called on the behaviour: OnDisable now, no further messages until it goes at the end of the frame.</summary>
		internal static void DisableDestroyed(Behaviour b)
		{
			bool wasEnabled = b.enabledFlag && !b.destroying && b.gameObject.activeInHierarchy;
			b.destroying = true;
			if (wasEnabled)
			{
				DisableBehaviour(b);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					Deactivate(go);
				}
				SendOnDestroy(go.transform);
				MarkDestroyed(go.transform);
				if (go.transform.parent != null)
				{
					go.transform.SetParent(null, false);
				}
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				Behaviour b = c as Behaviour;
				if (b != null && b.enabledFlag && c.gameObject.activeInHierarchy)
				{
					DisableBehaviour(b);
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
					if (mb.awoken)
					{
						Send(mb, "OnDestroy");
					}
					behaviours.Remove(mb);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			obj.destroyed = true;
		}

		static void SendOnDestroy(Transform t)
		{
			foreach (Component c in t.gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.awoken)
				{
					Send(mb, "OnDestroy");
				}
			}
			foreach (Transform child in t.children.ToArray())
			{
				SendOnDestroy(child);
			}
		}

		static void MarkDestroyed(Transform t)
		{
			GameObject go = t.gameObject;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
					behaviours.Remove(mb);
				}
			}
			foreach (Transform child in t.children)
			{
				MarkDestroyed(child);
			}
		}

		static void ProcessDestroys()
		{
			bool any = true;
			while (any)
			{
				any = false;
				float now = Time.time;
				PendingDestroy[] due = pendingDestroys.FindAll(p => p.time <= now).ToArray();
				pendingDestroys.RemoveAll(p => p.time <= now);
				foreach (PendingDestroy p in due)
				{
					any = true;
					DestroyNow(p.target);
				}
			}
		}

		// ---- messages ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache =
			new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>A method by name on the type or its bases up to MonoBehaviour, any access, as Unity finds messages.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!methodCache.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				methodCache[type] = methods;
			}
			MethodInfo found;
			if (methods.TryGetValue(name, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
					| BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[name] = found;
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string message)
		{
			return FindMethod(mb.GetType(), message) != null;
		}

		/// <summary>Calls the message if the behaviour defines it; a message returning IEnumerator runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null)
			{
				return;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] callArgs = null;
			if (ps.Length > 0)
			{
				callArgs = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
				{
					callArgs[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
				}
			}
			try
			{
				object result = m.Invoke(mb, callArgs);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					StartCoroutine(mb, routine, null);
				}
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
		}

		/// <summary>Sends the message to the running behaviours of the object.</summary>
		internal static void SendToObject(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Runs(mb))
				{
					Send(mb, message, args);
				}
			}
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
			if (RethrowExceptions)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
			}
		}

		/// <summary>Serialized fields of a new component as Unity's serializer leaves them: strings, lists, arrays and UnityEvents not null.</summary>
		internal static void InitSerializedFields(Component c)
		{
			if (!(c is MonoBehaviour))
			{
				return;
			}
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
					| BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						|| f.GetValue(c) != null)
					{
						continue;
					}
					Type ft = f.FieldType;
					if (ft == typeof(string))
					{
						f.SetValue(c, "");
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					}
					else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						|| typeof(Events.UnityEventBase).IsAssignableFrom(ft))
					{
						f.SetValue(c, Activator.CreateInstance(ft));
					}
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == (object)owner)
				{
					c.done = true;
				}
			}
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
				return;
			}
			if (c.done)
			{
				return;
			}
			if (!more)
			{
				c.done = true;
				Coroutine waiter = c.waiter;
				c.waiter = null;
				if (waiter != null && !waiter.done && waiter.waitFor == (object)c && !waiter.owner.destroyed
					&& waiter.owner.gameObject.activeInHierarchy)
				{
					Advance(waiter);
				}
				return;
			}
			object y = c.routine.Current;
			c.yieldFrame = inFrame ? Time.frameCount : Time.frameCount - 1;
			c.waitFor = y;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null)
			{
				c.resumeTime = Time.time + w.seconds;
			}
			IEnumerator nested = y as IEnumerator;
			if (nested != null)
			{
				c.waitFor = StartCoroutine(c.owner, nested, null);
			}
			Coroutine inner = c.waitFor as Coroutine;
			if (inner != null && !inner.done)
			{
				inner.waiter = c;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				object w = c.waitFor;
				if (Time.frameCount <= c.yieldFrame)
				{
					continue;
				}
				bool ready = true;
				if (w is WaitForSeconds)
				{
					ready = Time.time >= c.resumeTime;
				}
				else if (w is Coroutine)
				{
					ready = ((Coroutine)w).done;
				}
				else if (w is WWW)
				{
					ready = ((WWW)w).isDone;
				}
				else if (w is AsyncOperation)
				{
					ready = ((AsyncOperation)w).isDone;
				}
				if (ready)
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- the frame ----

		static bool inFrame;
		static double fixedTime;

		public static void Step()
		{
			inFrame = true;
			try
			{
				Frame();
			}
			finally
			{
				inFrame = false;
			}
		}

		static void Frame()
		{
			Time.BeginFrame();
			ApplyPendingLoad();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Runs(mb))
				{
					EnsureStarted(mb);
				}
			}
			// Fixed steps of FrameStep in scaled time: one a frame at timeScale 1, none while it is 0.
			fixedTime += Time.deltaTime;
			while (fixedTime >= FrameStep * 0.999)
			{
				fixedTime -= FrameStep;
				CallAll("FixedUpdate");
			}
			CallAll("Update");
			Animator.Step();
			Physics.Step();
			RunCoroutines();
			ProcessDestroys();
			Time.EndFrame();
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && !mb.destroying && mb.enabledFlag && mb.gameObject.activeInHierarchy;
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (!mb.started)
			{
				mb.started = true;
				Send(mb, "Start");
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Runs(mb) && Has(mb, message))
				{
					EnsureStarted(mb);
					if (Runs(mb))
					{
						Send(mb, message);
					}
				}
			}
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step();
			}
		}

		/// <summary>
		/// Runs as many frames as fill the seconds of real (unscaled) time; before each, the WWW requests
		/// under way get up to a frame's real time to finish, as they would in Unity's frames.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / FrameStep - 1e-4); i > 0 && !QuitRequested; i--)
			{
				WaitForRequests((int)Math.Ceiling(FrameStep * 1000));
				Step();
			}
		}

		/// <summary>Blocks (up to the timeout) until the WWW requests under way have finished.</summary>
		public static void WaitForRequests(int timeoutMilliseconds = 10000)
		{
			WWW.WaitAll(timeoutMilliseconds);
		}

		// ---- reset ----

		public static void Reset()
		{
			RethrowExceptions = false;
			suppressParentHook = false;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null)
				{
					try
					{
						DestroyNow(go);
					}
					catch (Exception e)
					{
						Console.WriteLine("Host.Reset: " + e.Message);
					}
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			activeSceneIndex = -1;
			activeSceneName = "";
			pendingSceneIndex = -1;
			pendingAsync = null;
			Exceptions.Clear();
			fixedTime = 0;
			Language = machineLanguage;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Screen.Reset();
			Handheld.vibrateCount = 0;
			AudioListener.volume = 1f;
			Physics.Reset();
			RenderSettings.skybox = null;
			EventSystems.EventSystem.ResetAll();
			Resources.ClearCache();
			PlayerPrefs.Unload();
		}
	}
}
