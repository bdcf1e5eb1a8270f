// Replaces NGUI's NGUITools (with the project's own additions): children added under a parent, cleared and
// destroyed, layers, active state, the camera of a layer, and the panel of widgets after a move.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// Instantiates prefab under parent, at the parent's origin and in the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new object under parent, in the parent's layer, with a T on it.
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go.AddComponent<T>();
	}

	public static void ClearChildren(Transform t)
	{
		ClearChildren(t, false);
	}

	// Destroys every child of t: at once when immediate, otherwise taken off t now and destroyed at the end of the frame.
	public static void ClearChildren(Transform t, bool immediate)
	{
		if (t == null)
		{
			return;
		}
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			if (immediate)
			{
				Object.DestroyImmediate(child);
			}
			else
			{
				Destroy(child);
			}
		}
	}

	public static void DestroyChildren(Transform t)
	{
		ClearChildren(t, false);
	}

	// Takes the object off its parent now, so that a grid repositioned in the same frame no longer counts it, and
	// destroys it at the end of the frame.
	public static void Destroy(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	// The camera that draws the layer: a UICamera's first, then any camera.
	public static Camera FindCameraForLayer(int layer)
	{
		UICamera uiCam = UICamera.FindCameraForLayer(layer);
		if (uiCam != null)
		{
			return uiCam.GetComponent<Camera>();
		}
		int mask = 1 << layer;
		Camera[] cameras = Object.FindObjectsOfType<Camera>();
		for (int i = 0; i < cameras.Length; i++)
		{
			Camera cam = cameras[i];
			if (cam != null && cam.enabled && (cam.cullingMask & mask) != 0)
			{
				return cam;
			}
		}
		return null;
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	// The first T on go or on one of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		Transform t = go.transform;
		while (t != null)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
			t = t.parent;
		}
		return null;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			SetLayer(t.GetChild(i).gameObject, layer);
		}
	}

	// The widgets under go look for their panel again, after go has moved to another parent.
	public static void MarkParentAsChanged(GameObject go)
	{
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; i++)
		{
			widgets[i].ParentHasChanged();
		}
	}

	// The widgets under go move to the panel they now stand under.
	public static void ChangedPanel(GameObject go)
	{
		MarkParentAsChanged(go);
	}

	// The box collider under go (or on it) whose widget lies on top (the greatest depth); null when there is none.
	public static BoxCollider GetMaxDepthBox(GameObject go)
	{
		BoxCollider[] boxes = go.GetComponentsInChildren<BoxCollider>();
		BoxCollider best = null;
		int bestDepth = int.MinValue;
		for (int i = 0; i < boxes.Length; i++)
		{
			UIWidget w = boxes[i].GetComponent<UIWidget>();
			int depth = (w != null) ? w.depth : int.MinValue;
			if (best == null || depth > bestDepth)
			{
				best = boxes[i];
				bestDepth = depth;
			}
		}
		return best;
	}

	// The children of t that are active, in their order.
	internal static List<Transform> GetActiveChildren(Transform t)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		return list;
	}
}
