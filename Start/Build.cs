// What a scene or prefab file holds: objects by name under their parent, in the parent's layer, with their
// components; the serialized fields Unity never leaves null; the UI layer and its camera.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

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
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			go.name = prefab.name;
			if (parent != null)
			{
				go.transform.SetParent(parent.transform, false);
			}
			return go;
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
