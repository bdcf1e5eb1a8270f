// Stand-in for the Unity engine: the player loop (Awake/OnEnable/Start/Update/LateUpdate/OnGUI/OnDisable/OnDestroy
// called by name, the typed lines of StandIn.Type, coroutines, Invoke, end-of-frame Destroy, scene loading), Time, the yield instructions,
// and Instantiate's cloning. StandIn.Step drives one frame.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// One frame here runs Start, Update, async operations, Invoke, ordinary coroutine resumes,
	/// LateUpdate, OnRenderObject, OnGUI, end-of-frame coroutines, destroys and then a queued scene
	/// load, all on the thread that calls StandIn.Step; unlike Unity, no FixedUpdate or physics
	/// step is ever called, and frames advance only when Step is called.
	/// </summary>
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;

		internal IEnumerator m_Routine;

		internal string m_MethodName;

		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();

		internal object m_Wait;

		internal int m_WaitFrame;

		internal float m_WaitUntil;

		internal bool m_Done;

		internal Coroutine()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		internal float m_Progress;

		internal int m_StartFrame;

		public AsyncOperation()
		{
			m_StartFrame = Time.frameCount;
		}

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_IsDone ? 1f : m_Progress; }
		}

		public int priority { get; set; }

		public bool allowSceneActivation { get; set; } = true;

		// Called once per frame by the player loop until it reports done.
		internal virtual void Tick()
		{
			m_IsDone = true;
		}
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset
		{
			get { return m_Asset; }
		}
	}

	internal sealed class SceneLoadOperation : AsyncOperation
	{
		internal string m_Scene;

		internal override void Tick()
		{
			if (Time.frameCount <= m_StartFrame)
			{
				return;
			}
			m_Progress = 0.9f;
			if (allowSceneActivation)
			{
				Loop.LoadSceneNow(m_Scene);
				m_IsDone = true;
			}
		}
	}

	public sealed class Time
	{
		internal static float s_Time;

		internal static float s_DeltaTime;

		internal static float s_Realtime;

		internal static int s_FrameCount;

		private static float s_TimeScale = 1f;

		public static float time
		{
			get { return s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			// With timeScale at 0 this gives 0, because deltaTime was already scaled to 0, whereas
			// Unity's unscaledDeltaTime is the real frame time whatever the scale; a timeScale
			// changed after the frame began also skews the result here.
			get { return s_DeltaTime / (s_TimeScale == 0f ? 1f : s_TimeScale); }
		}

		// Time since the stand-in started, summed from the frame times given to StandIn.Step.
		public static float realtimeSinceStartup
		{
			get { return s_Realtime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}

		internal static void Reset()
		{
			s_Time = 0f;
			s_DeltaTime = 0f;
			s_Realtime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}

	// Calls the methods that Unity calls by name (lifecycle messages, SendMessage, Invoke).
	internal static class Messages
	{
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						if (found == null || m.GetParameters().Length < found.GetParameters().Length)
						{
							found = m;
						}
					}
				}
			}
			s_Cache[key] = found;
			return found;
		}

		internal static bool Has(object target, string name)
		{
			return Find(target.GetType(), name) != null;
		}

		// Calls target.name() or target.name(value); a thrown exception is logged as Unity does.
		internal static object Call(object target, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null)
			{
				return null;
			}
			return Call(target, m, value);
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				object arg = value;
				if (arg == null && ps[0].ParameterType.IsValueType)
				{
					arg = Activator.CreateInstance(ps[0].ParameterType);
				}
				args = new object[] { arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// SendMessage: every MonoBehaviour of the object that has the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour && !c.m_Destroyed)
				{
					MethodInfo m = Find(c.GetType(), name);
					if (m != null)
					{
						received = true;
						Call(c, m, value);
					}
				}
			}
			return received;
		}

		// The assemblies of this engine's own load context first (a program started again in a context of its own).
		internal static Type FindType(string name)
		{
			List<Assembly> assemblies = new List<Assembly>(System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Messages).Assembly).Assemblies);
			assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
			foreach (Assembly a in assemblies)
			{
				Type t = a.GetType(name, false);
				if (t != null)
				{
					return t;
				}
			}
			foreach (Assembly a in assemblies)
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == name)
					{
						return t;
					}
				}
			}
			return null;
		}
	}

	internal sealed class InvokeEntry
	{
		internal MonoBehaviour m_Target;

		internal string m_Method;

		internal float m_Due;

		internal float m_Repeat;
	}

	internal static class Loop
	{
		internal static int s_BuildingAsset;

		// While a scene builder runs, Awake/OnEnable wait until it returns (Unity fills a scene's fields first).
		private static int s_BuildingScene;

		private static readonly List<GameObject> s_GameObjects = new List<GameObject>();

		private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

		private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		private static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();

		private static readonly List<Object> s_PendingDestroy = new List<Object>();

		private static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();

		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

		private static string s_PendingScene;

		internal static string s_LoadedScene = "";

		// ---- registry ----

		internal static void Register(GameObject go)
		{
			if (!go.m_IsAsset)
			{
				s_GameObjects.Add(go);
			}
		}

		internal static List<GameObject> LiveGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_GameObjects)
			{
				if (!go.m_Destroyed)
				{
					list.Add(go);
				}
			}
			return list;
		}

		internal static GameObject FindGameObject(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool rootOnly = name.StartsWith("/");
			string path = rootOnly ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || go.name != first || (rootOnly && go.transform.m_Parent != null))
				{
					continue;
				}
				GameObject result = go;
				if (rest != null)
				{
					Transform t = go.transform.Find(rest);
					result = t == null ? null : t.gameObject;
				}
				if (result != null && result.activeInHierarchy)
				{
					return result;
				}
			}
			return null;
		}

		internal static List<Object> FindObjects(Type type, bool includeInactive)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_GameObjects)
			{
				if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy))
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					list.Add(go);
				}
				foreach (Component c in go.m_Components)
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			return list;
		}

		// ---- activation ----

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
			AddStates(list, root.transform);
			return list;
		}

		private static void AddStates(List<KeyValuePair<GameObject, bool>> list, Transform t)
		{
			list.Add(new KeyValuePair<GameObject, bool>(t.m_GameObject, t.m_GameObject.activeInHierarchy));
			foreach (Transform child in t.m_Children)
			{
				AddStates(list, child);
			}
		}

		internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (KeyValuePair<GameObject, bool> pair in before)
			{
				GameObject go = pair.Key;
				bool now = go.activeInHierarchy;
				if (go.m_Destroyed || now == pair.Value)
				{
					continue;
				}
				if (now)
				{
					if (s_BuildingScene == 0)
					{
						Activate(go);
					}
				}
				else
				{
					Deactivate(go);
				}
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				AwakeAndEnable(c);
			}
		}

		private static void AwakeAndEnable(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Behaviours.Add(mb);
				Messages.Call(mb, "Awake", null, false);
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Messages.Call(mb, "OnEnable", null, false);
			}
		}

		private static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
				{
					continue;
				}
				StopAllCoroutines(mb);
				if (mb.m_EnableCalled)
				{
					mb.m_EnableCalled = false;
					Messages.Call(mb, "OnDisable", null, false);
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.m_GameObject.activeInHierarchy && s_BuildingScene == 0)
			{
				AwakeAndEnable(c);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				return;
			}
			if (mb.m_Enabled && !mb.m_EnableCalled)
			{
				mb.m_EnableCalled = true;
				Messages.Call(mb, "OnEnable", null, false);
			}
			else if (!mb.m_Enabled && mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				Messages.Call(mb, "OnDisable", null, false);
			}
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null)
			{
				return;
			}
			if (delay > 0f)
			{
				s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.s_Time + delay));
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.m_PendingDestroy = true;
			}
			if (!s_PendingDestroy.Contains(obj))
			{
				s_PendingDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				foreach (KeyValuePair<GameObject, bool> pair in ActiveStates(go))
				{
					tree.Add(pair.Key);
				}
				foreach (GameObject g in tree)
				{
					Deactivate(g);
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						DestroyComponent(c);
					}
				}
				if (go.transform.m_Parent != null)
				{
					go.transform.m_Parent.m_Children.Remove(go.transform);
				}
				foreach (GameObject g in tree)
				{
					g.m_Destroyed = true;
					s_GameObjects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					StopAllCoroutines(mb);
					if (mb.m_EnableCalled)
					{
						mb.m_EnableCalled = false;
						Messages.Call(mb, "OnDisable", null, false);
					}
				}
				DestroyComponent(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
			{
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopAllCoroutines(mb);
				CancelInvoke(mb, null);
				if (mb.m_Awoken)
				{
					Messages.Call(mb, "OnDestroy", null, false);
				}
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
		}

		private static void ProcessDestroys()
		{
			for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
			{
				if (s_DelayedDestroy[i].Value <= Time.s_Time)
				{
					Object o = s_DelayedDestroy[i].Key;
					s_DelayedDestroy.RemoveAt(i);
					Destroy(o, 0f);
				}
			}
			while (s_PendingDestroy.Count > 0)
			{
				Object[] list = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in list)
				{
					DestroyNow(o);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		private static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.m_Done)
				{
					return;
				}
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						Finish(c);
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					c.m_Stack.Push((IEnumerator)current);
					continue;
				}
				c.m_Wait = current;
				c.m_WaitFrame = Time.s_FrameCount;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null)
				{
					c.m_WaitUntil = Time.s_Time + wait.m_Seconds;
				}
				AsyncOperation op = current as AsyncOperation;
				if (op != null && !op.m_IsDone && !s_Operations.Contains(op))
				{
					s_Operations.Add(op);
				}
				return;
			}
		}

		private static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Wait = null;
			s_Coroutines.Remove(c);
		}

		private static bool Ready(Coroutine c, bool endOfFrame)
		{
			object wait = c.m_Wait;
			if (wait is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || c.m_WaitFrame >= Time.s_FrameCount)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.s_Time >= c.m_WaitUntil;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).m_IsDone;
			}
			if (wait is WWW)
			{
				return ((WWW)wait).isDone;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).m_Done;
			}
			return true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
				{
					continue;
				}
				if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				if (Ready(c, endOfFrame))
				{
					Advance(c);
				}
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine, IEnumerator enumerator, string methodName)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == owner && (c == routine || (enumerator != null && c.m_Routine == enumerator) || (methodName != null && c.m_MethodName == methodName)))
				{
					Finish(c);
				}
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == owner)
				{
					Finish(c);
				}
			}
		}

		// ---- invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			if (Messages.Find(target.GetType(), method) == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			InvokeEntry e = new InvokeEntry();
			e.m_Target = target;
			e.m_Method = method;
			e.m_Due = Time.s_Time + Math.Max(0f, delay);
			e.m_Repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_Invokes.RemoveAll(e => e.m_Target == target && (method == null || e.m_Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_Invokes.Exists(e => e.m_Target == target && (method == null || e.m_Method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e))
				{
					continue;
				}
				if (e.m_Target.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (Time.s_Time < e.m_Due)
				{
					continue;
				}
				if (e.m_Repeat >= 0f)
				{
					e.m_Due += Math.Max(e.m_Repeat, 0.0001f);
					if (e.m_Due < Time.s_Time)
					{
						e.m_Due = Time.s_Time + Math.Max(e.m_Repeat, 0.0001f);
					}
				}
				else
				{
					s_Invokes.Remove(e);
				}
				Messages.Call(e.m_Target, e.m_Method, null, false);
			}
		}

		// ---- frame ----

		internal static void AddOperation(AsyncOperation op)
		{
			if (!s_Operations.Contains(op))
			{
				s_Operations.Add(op);
			}
		}

		private static void RunOperations()
		{
			foreach (AsyncOperation op in s_Operations.ToArray())
			{
				if (!op.m_IsDone)
				{
					op.Tick();
				}
				if (op.m_IsDone)
				{
					s_Operations.Remove(op);
				}
			}
		}

		private static bool Running(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		private static void CallEach(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (Running(mb) && mb.m_Started)
				{
					MethodInfo m = Messages.Find(mb.GetType(), message);
					if (m != null)
					{
						Messages.Call(mb, m, null);
					}
				}
			}
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Started && Running(mb))
				{
					mb.m_Started = true;
					MethodInfo m = Messages.Find(mb.GetType(), "Start");
					if (m != null)
					{
						IEnumerator routine = Messages.Call(mb, m, null) as IEnumerator;
						if (routine != null)
						{
							StartCoroutine(mb, routine);
						}
					}
				}
			}
		}

		// the lines of StandIn.Type, one a frame
		internal static readonly ConcurrentQueue<string> s_Lines = new ConcurrentQueue<string>();

		// OnGUI once for each event: the typed text's keys and its Return, then the repaint
		private static void RunGUI(string text)
		{
			if (text != null)
			{
				GUI.s_Typed = text;
				Event.current = new Event { type = EventType.KeyDown };
				CallEach("OnGUI");
				GUI.s_Typed = null;
				Event.current = Event.KeyboardEvent("return");
				CallEach("OnGUI");
			}
			Event.current = new Event { type = EventType.Repaint };
			CallEach("OnGUI");
			Event.current = null;
		}

		internal static void Step(float deltaTime)
		{
			string line;
			s_Lines.TryDequeue(out line);
			Input.s_KeyUp = line == "`" ? line : null;
			Time.s_FrameCount++;
			// The given frame time is used as it is, while Unity caps deltaTime at
			// Time.maximumDeltaTime, so one long step here makes WaitForSeconds and Invoke jump
			// further than they would in Unity.
			Time.s_DeltaTime = deltaTime * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Time.s_Realtime += deltaTime;
			RunStarts();
			CallEach("Update");
			RunOperations();
			RunInvokes();
			RunCoroutines(false);
			RunStarts();
			CallEach("LateUpdate");
			// nothing is drawn, but the frame's render callback still comes
			CallEach("OnRenderObject");
			RunGUI(line == "`" ? null : line);
			RunCoroutines(true);
			ProcessDestroys();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				LoadSceneNow(scene);
			}
		}

		// ---- scenes ----

		internal static void RequestScene(string name)
		{
			s_PendingScene = name;
		}

		internal static AsyncOperation RequestSceneAsync(string name)
		{
			SceneLoadOperation op = new SceneLoadOperation();
			op.m_Scene = name;
			AddOperation(op);
			return op;
		}

		internal static void LoadSceneNow(string name)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			s_LoadedScene = name;
			Debug.Log("Scene '" + name + "' loaded");
			Action build;
			// A name with no registered builder has still destroyed the current scene and now
			// loads empty; Unity instead reports that the scene cannot be loaded and keeps the
			// current one.
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.Log("Scene '" + name + "' has no builder registered: loaded empty");
				return;
			}
			HashSet<GameObject> before = new HashSet<GameObject>(s_GameObjects);
			s_BuildingScene++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_BuildingScene--;
			}
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!before.Contains(go) && !go.m_Destroyed && go.activeInHierarchy)
				{
					Activate(go);
				}
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null)
				{
					DestroyNow(go);
				}
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Operations.Clear();
			s_PendingDestroy.Clear();
			s_DelayedDestroy.Clear();
			s_Scenes.Clear();
			s_PendingScene = null;
			s_LoadedScene = "";
			s_Lines.Clear();
			GUI.s_Focused = null;
			s_BuildingAsset = 0;
			s_BuildingScene = 0;
			Time.Reset();
		}
	}

	// Instantiate: clones a hierarchy with its components; references inside the clone point at the clone.
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			if (srcGo == null && original is Component)
			{
				srcGo = ((Component)original).gameObject;
			}
			if (srcGo == null)
			{
				Object copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> created = new List<GameObject>();
			GameObject root = CloneTree(srcGo.transform, map, created);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			bool asset = Loop.s_BuildingAsset > 0;
			List<KeyValuePair<GameObject, bool>> before = new List<KeyValuePair<GameObject, bool>>();
			foreach (GameObject go in created)
			{
				go.m_IsAsset = asset;
				Loop.Register(go);
				before.Add(new KeyValuePair<GameObject, bool>(go, false));
			}
			if (parent != null)
			{
				root.transform.SetParent(parent, false);
			}
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			Loop.ApplyActiveChanges(before);
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		private static GameObject CloneTree(Transform src, Dictionary<object, object> map, List<GameObject> created)
		{
			Loop.s_BuildingAsset++;
			GameObject go;
			try
			{
				go = new GameObject(src.m_GameObject.name);
			}
			finally
			{
				Loop.s_BuildingAsset--;
			}
			created.Add(go);
			GameObject from = src.m_GameObject;
			go.m_ActiveSelf = from.m_ActiveSelf;
			go.tag = from.tag;
			go.layer = from.layer;
			go.transform.m_LocalPosition = src.m_LocalPosition;
			go.transform.m_LocalRotation = src.m_LocalRotation;
			go.transform.m_LocalScale = src.m_LocalScale;
			map[from] = go;
			map[src] = go.transform;
			foreach (Component c in from.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.m_Children)
			{
				if (child.m_Destroyed)
				{
					continue;
				}
				GameObject childGo = CloneTree(child, map, created);
				childGo.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(childGo.transform);
			}
			return go;
		}

		private static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).m_Enabled = ((Behaviour)from).m_Enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyDeclaredFields(t, from, to, map, 0);
			}
		}

		private static void CopyDeclaredFields(Type t, object from, object to, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Every instance field is copied, private ones too, whether or not they are marked
				// SerializeField, and a field holding a class object without [Serializable] keeps
				// pointing at the original's object; Unity's Instantiate copies only serialized
				// fields and leaves the rest at the clone's initializers.
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType) || IsUnserializedCollection(f.FieldType))
				{
					continue;
				}
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
			}
		}

		// A collection Unity does not serialize (a dictionary, a set, a queue): the clone keeps its own, as its field
		// initializer made it, instead of sharing the original's.
		private static bool IsUnserializedCollection(Type type)
		{
			return type != typeof(string) && !type.IsArray && typeof(IEnumerable).IsAssignableFrom(type) && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
		}

		private static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
			{
				return null;
			}
			object mapped;
			if (value is Object)
			{
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			// Past seven nested levels the clone shares the original's object, while Unity's
			// serializer keeps copying by value down to its own, deeper limit.
			if (depth > 7)
			{
				return value;
			}
			if (type.IsArray)
			{
				Array src = (Array)value;
				// Multidimensional arrays are cloned shallowly here, though Unity does not
				// serialize them and would leave the clone's field at its initializer.
				if (src.Rank != 1)
				{
					return src.Clone();
				}
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				}
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in src)
				{
					dst.Add(CopyValue(item, map, depth + 1));
				}
				return dst;
			}
			if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
			{
				// The copy is made without running a constructor, and its NonSerialized fields
				// take the original's values, where Unity does not copy such fields.
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				for (Type bt = type; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(copy, f.IsDefined(typeof(NonSerializedAttribute), false) ? f.GetValue(value) : CopyValue(f.GetValue(value), map, depth + 1));
					}
				}
				return copy;
			}
			return value;
		}
	}
}
