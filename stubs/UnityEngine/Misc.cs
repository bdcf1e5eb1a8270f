// Stand-in for the Unity engine: Debug (to the console), Application (paths in the working directory,
// scene loading), PlayerPrefs (kept in a file), Screen, SystemInfo, Input (no mouse or touch; the keys
// of StandIn.Type), the immediate GUI (draws nothing; its text field takes typed text), GL, the Android bridge (absent), SceneManagement and the Grayscale image effect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans,
		Arabic,
		Basque,
		Belarusian,
		Bulgarian,
		Catalan,
		Chinese,
		Czech,
		Danish,
		Dutch,
		English,
		Estonian,
		Faroese,
		Finnish,
		French,
		German,
		Greek,
		Hebrew,
		Hugarian,
		Icelandic,
		Indonesian,
		Italian,
		Japanese,
		Korean,
		Latvian,
		Lithuanian,
		Norwegian,
		Polish,
		Portuguese,
		Romanian,
		Russian,
		SerboCroatian,
		Slovak,
		Slovenian,
		Spanish,
		Swedish,
		Thai,
		Turkish,
		Ukrainian,
		Vietnamese,
		ChineseSimplified,
		ChineseTraditional,
		Unknown
	}

	/// <summary>
	/// Reports English on every machine, unlike Unity, which reports the language of the operating
	/// system.
	/// </summary>
	public sealed class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				{
					return RuntimePlatform.WindowsPlayer;
				}
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
				{
					return RuntimePlatform.OSXPlayer;
				}
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Always returns this fixed string, unlike Unity, which returns the identifier set for the
		/// built project.
		/// </summary>
		public static string bundleIdentifier
		{
			get { return "com.standin.game"; }
		}

		/// <summary>
		/// Puts persistentDataPath and temporaryCachePath in folders under the working directory
		/// and creates the folder on each read, unlike Unity, which uses per-user folders chosen by
		/// the platform.
		/// </summary>
		private static string Folder(string name)
		{
			string path = Path.Combine(Directory.GetCurrentDirectory(), name);
			Directory.CreateDirectory(path);
			return path.Replace('\\', '/');
		}

		// The Assets folder that holds StandIn.ResourcesPath, or "Assets" in the working directory.
		public static string dataPath
		{
			get
			{
				string resources = StandIn.ResourcesPath;
				if (!string.IsNullOrEmpty(resources))
				{
					return Path.GetDirectoryName(Path.GetFullPath(resources).TrimEnd('/', '\\')).Replace('\\', '/');
				}
				return Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
			}
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		public static string persistentDataPath
		{
			get { return Folder("PersistentData"); }
		}

		public static string temporaryCachePath
		{
			get { return Folder("TemporaryCache"); }
		}

		public static string loadedLevelName
		{
			get { return Loop.s_LoadedScene; }
		}

		public static void LoadLevel(string name)
		{
			Loop.RequestScene(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Loop.RequestSceneAsync(name);
		}

		/// <summary>
		/// Only sets StandIn.QuitRequested, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit()
		{
			StandIn.QuitRequested = true;
		}

		/// <summary>
		/// Only logs the address, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}
	}

	// Kept in PlayerPrefs.txt under Application.persistentDataPath, written on every change.
	public sealed class PlayerPrefs
	{
		private static Dictionary<string, string> s_Values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
							{
								s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
							}
						}
					}
				}
				return s_Values;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values)
			{
				sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
			{
				Save();
			}
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		}
	}

	public struct Resolution
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	public sealed class Screen
	{
		/// <summary>
		/// The screen starts at 1280 by 720 whatever the display is, unlike Unity, which reports
		/// the real window size.
		/// </summary>
		private static int s_Width = 1280;

		private static int s_Height = 720;

		public static int width
		{
			get { return s_Width; }
		}

		public static int height
		{
			get { return s_Height; }
		}

		public static int sleepTimeout { get; set; }

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = s_Width;
				r.height = s_Height;
				return r;
			}
		}

		/// <summary>
		/// Stores the size for width, height and currentResolution but ignores fullscreen and
		/// changes no window, unlike Unity, which resizes the player.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public sealed class SystemInfo
	{
		private static string s_DeviceId;

		// A stable id for this machine, kept beside PlayerPrefs.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceId == null)
				{
					string file = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
					if (File.Exists(file))
					{
						s_DeviceId = File.ReadAllText(file).Trim();
					}
					if (string.IsNullOrEmpty(s_DeviceId))
					{
						s_DeviceId = Guid.NewGuid().ToString("N");
						File.WriteAllText(file, s_DeviceId);
					}
				}
				return s_DeviceId;
			}
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position { get; set; }

		public Vector2 deltaPosition { get; set; }

		public float deltaTime { get; set; }

		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		End = 279,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	// No mouse or touch: nothing is touched; the keyboard is StandIn.Type's, whose backquote is released for one frame.
	public sealed class Input
	{
		internal static string s_KeyUp;

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static bool GetKey(KeyCode key)
		{
			return false;
		}

		public static bool GetKey(string name)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyDown(string name)
		{
			return false;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyUp(string name)
		{
			return name == s_KeyUp;
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		Used = 12
	}

	public sealed class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }

		public string commandName { get; set; }

		/// <summary>
		/// Stores the whole key string as commandName instead of parsing it into a key code,
		/// modifiers and character as Unity does, so two such events are equal only when their type
		/// and that string match.
		/// </summary>
		public static Event KeyboardEvent(string key)
		{
			Event e = new Event();
			e.type = EventType.KeyDown;
			e.commandName = key;
			return e;
		}

		public override bool Equals(object obj)
		{
			Event other = obj as Event;
			return other != null && other.type == type && other.commandName == commandName;
		}

		public override int GetHashCode()
		{
			return (int)type;
		}
	}

	public sealed class GUIContent
	{
		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public string text { get; set; }
	}

	public class GUIStyle
	{
		/// <summary>
		/// Always gives 20 whatever the content and width, unlike Unity, which measures the wrapped
		/// text in the style's font.
		/// </summary>
		public float CalcHeight(GUIContent content, float width)
		{
			return 20f;
		}

		public int fontSize { get; set; }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle();

		public GUIStyle label { get; set; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
	}

	// The immediate GUI draws nothing and reports no click. A line of StandIn.Type goes into the focused text field;
	// with none focused, into the first one drawn, which takes the focus (selecting its text, as Unity's one-line
	// field does on taking it, so the line replaces that text).
	public class GUI
	{
		private static GUISkin s_Skin;

		// the typed text no text field has taken yet, the focused field's name (null: none), the next control's name
		internal static string s_Typed;

		internal static string s_Focused;

		internal static string s_NextName;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
				{
					s_Skin = new GUISkin();
				}
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static void SetNextControlName(string name)
		{
			s_NextName = name;
		}

		public static string GetNameOfFocusedControl()
		{
			return s_Focused ?? "";
		}
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static void Label(GUIContent content, params GUILayoutOption[] options)
		{
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			string name = GUI.s_NextName ?? "";
			GUI.s_NextName = null;
			if (GUI.s_Typed != null && GUI.s_Focused == null)
			{
				GUI.s_Focused = name;
				text = "";
			}
			if (GUI.s_Typed != null && GUI.s_Focused == name)
			{
				text += GUI.s_Typed;
				GUI.s_Typed = null;
			}
			return text;
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
		}

		public static void EndArea()
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}

	public sealed class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}
	}

	// No Java runtime: every call does nothing and returns the default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return default(FieldType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return default(FieldType);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;

		public string name
		{
			get { return m_Name; }
		}
	}

	public class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.m_Name = Loop.s_LoadedScene;
			return s;
		}

		public static void LoadScene(string sceneName)
		{
			Loop.RequestScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Loop.RequestSceneAsync(sceneName);
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	using UnityEngine;

	// Image effects draw nothing here.
	public class ImageEffectBase : MonoBehaviour
	{
	}

	public class Grayscale : ImageEffectBase
	{
	}
}
