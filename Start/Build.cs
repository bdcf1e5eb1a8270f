// What a scene or prefab file holds: objects by name under their parent, in the parent's layer, with their
// components; the serialized fields Unity never leaves null; the UI layer and its camera.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameStart
{
	public static class Build
	{
		// The layer the UI is drawn in (LayerMask.NameToLayer("MyUI") in the code).
		public static int UILayer
		{
			get { return LayerMask.NameToLayer("MyUI"); }
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
				go.layer = parent.layer;
			}
			return go;
		}

		public static T Child<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		// A child that the file saves inactive.
		public static GameObject Hidden(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			go.SetActive(false);
			return go;
		}

		// "UI Root" with the camera that draws the MyUI layer (the UICamera that NGUITools.FindCameraForLayer finds).
		public static GameObject UIRoot()
		{
			GameObject root = new GameObject("UI Root");
			root.layer = UILayer;
			root.AddComponent<UIRoot>();
			GameObject camera = Child(root, "UICamera");
			Camera cam = camera.AddComponent<Camera>();
			cam.orthographic = true;
			cam.cullingMask = 1 << UILayer;
			camera.AddComponent<UICamera>();
			return camera;
		}

		// The new object under parent holding a clone of the prefab at path, named as the prefab (a prefab placed in a scene).
		public static GameObject Place(GameObject parent, string path)
		{
			GameObject prefab = (GameObject)Resources.Load(path);
			GameObject go = UnityEngine.Object.Instantiate(prefab);
			go.name = prefab.name;
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
			}
			return go;
		}

		// A button as its prefab holds it: a collider that takes the tap and a UIButtonMessage that sends the tap to
		// function on target.
		public static GameObject Pressed(GameObject go, GameObject target, string function)
		{
			if (go.GetComponent<Collider>() == null)
			{
				go.AddComponent<BoxCollider>();
			}
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return go;
		}

		// The plainest working form of a prefab with no builder of its own: an object named like the prefab, in the
		// UI layer, holding the game's MonoBehaviour of the prefab's name, with a child named like each object field
		// that it leaves null (a project component made so gets its own fields the same way), then Serialized.
		// A prefab whose name is no class of the game stays blank (null).
		public static GameObject Form(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Type type = typeof(Global).Assembly.GetType(name);
			if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			GameObject root = new GameObject(name);
			root.layer = UILayer;
			// a screen (ComponentBase) is drawn in its own panel, which its PanelUI reads
			if (typeof(ComponentBase).IsAssignableFrom(type))
			{
				root.AddComponent<UIPanel>();
			}
			Fields(root.AddComponent(type), 2);
			return Serialized(root);
		}

		// A child named like each serialized GameObject, Transform or component field that mb leaves null, holding
		// that component; levels: how deep a project component made so is filled in turn.
		private static void Fields(Component mb, int levels)
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(mb) != null
						|| !typeof(Object).IsAssignableFrom(type) || (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))))
					{
						continue;
					}
					GameObject child = Child(mb.gameObject, f.Name);
					if (type == typeof(GameObject))
					{
						f.SetValue(mb, child);
					}
					else if (type == typeof(Transform))
					{
						f.SetValue(mb, child.transform);
					}
					else
					{
						Component c = child.AddComponent(type);
						f.SetValue(mb, c);
						if (levels > 1 && type.Assembly == typeof(Global).Assembly)
						{
							Fields(c, levels - 1);
						}
					}
				}
			}
		}

		// Unity deserializes a scene or prefab with no null serialized string, array or list: each project
		// component under root gets "" and empty ones where its file holds none.
		public static GameObject Serialized(GameObject root)
		{
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (mb.GetType().Assembly != typeof(Global).Assembly)
				{
					continue;
				}
				for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(mb) != null)
						{
							continue;
						}
						if (f.FieldType == typeof(string))
						{
							f.SetValue(mb, string.Empty);
						}
						else if (f.FieldType.IsArray)
						{
							f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
						}
						else if (f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsInterface)
						{
							f.SetValue(mb, Activator.CreateInstance(f.FieldType));
						}
					}
				}
			}
			return root;
		}
	}
}
