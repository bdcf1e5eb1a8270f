// Stand-in for the Unity engine: the stand-in's own hooks (not Unity API). The start and the tests use them
// to do what the Unity editor and player do for the game:
// - RegisterScene(name, build): Application.LoadLevel(Async) / SceneManager.LoadScene(Async) of that name
//   destroys every root object not kept by DontDestroyOnLoad, then calls build (an unknown name only logs).
//   As Unity fills a scene's fields before waking it, the objects that build creates get Awake/OnEnable
//   (in creation order) when build returns, so build can set their fields first; Start comes before their
//   first Update.
// - RegisterPrefab(path, build): Resources.Load(path) gives the GameObject that build returns, built once and
//   kept outside the scene (its components get no Awake/Update until it is instantiated).
// - PrefabForm(path): called by Resources.Load for a prefab with no builder and no file, before it makes a blank
//   placeholder; what it returns (if not null) is the prefab.
// - ResourcesPath: the folder Resources.Load reads (default: the first Assets/Resources found walking up from
//   the working directory, then from AppContext.BaseDirectory).
// - Step(deltaTime): runs one frame: advances Time, runs pending Starts, Update, async operations, Invokes,
//   coroutines, LateUpdate, OnGUI, end-of-frame coroutines, Destroys, then a requested scene load.
// - Type(line): a line typed on the keyboard, from any thread; each frame takes one: "`" is the backquote key,
//   released in that frame (Input.GetKeyUp), other text goes into the focused text field of OnGUI, then Return.
// - QuitRequested: set by Application.Quit.
// - Reset(): destroys every object and clears scenes, prefab registrations, loaded resources, typed lines and time.
using System;
using System.IO;

namespace UnityEngine
{
	public static class StandIn
	{
		private static string s_ResourcesPath;

		private static bool s_ResourcesPathSearched;

		public static bool QuitRequested { get; set; }

		public static Func<string, GameObject> PrefabForm { get; set; }

		public static string ResourcesPath
		{
			get
			{
				if (s_ResourcesPath == null && !s_ResourcesPathSearched)
				{
					s_ResourcesPathSearched = true;
					s_ResourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory);
				}
				return s_ResourcesPath;
			}
			set
			{
				s_ResourcesPath = value;
				Resources.s_Loaded.Clear();
			}
		}

		private static string FindResources(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string path = Path.Combine(dir.FullName, "Assets", "Resources");
				if (Directory.Exists(path))
				{
					return path;
				}
			}
			return null;
		}

		public static void RegisterScene(string name, Action build)
		{
			Loop.s_Scenes[name] = build;
		}

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			Resources.s_PrefabBuilders[path] = build;
			Resources.s_Loaded.Remove(path);
		}

		public static void Type(string line)
		{
			Loop.s_Lines.Enqueue(line);
		}

		public static void Step(float deltaTime)
		{
			Loop.Step(deltaTime);
		}

		public static void Reset()
		{
			Loop.Reset();
			foreach (Object o in Resources.s_Loaded.Values)
			{
				if (o is GameObject)
				{
					Loop.DestroyNow(o);
				}
			}
			Resources.s_Loaded.Clear();
			Resources.s_PrefabBuilders.Clear();
			PrefabForm = null;
			QuitRequested = false;
		}
	}
}
