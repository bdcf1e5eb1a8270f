// Replaces NGUI's UICamera: the camera that would turn touches into NGUI events. There is no input here: no touch is
// ever current and Raycast hits nothing; the static fields exist and a UICamera can be found by layer.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta
	}

	public class MouseOrTouch
	{
		public Vector2 pos;

		public Vector2 totalDelta;

		public ClickNotification clickNotification = ClickNotification.Always;
	}

	private static List<UICamera> list = new List<UICamera>();

	private static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	public static MouseOrTouch currentTouch;

	public static int currentTouchID = -100;

	public static Camera currentCamera;

	public static RaycastHit lastHit;

	private static Vector2 mLastTouchPosition = Vector2.zero;

	public static Vector2 lastTouchPosition
	{
		get
		{
			return mLastTouchPosition;
		}
		set
		{
			mLastTouchPosition = value;
		}
	}

	public static MouseOrTouch GetTouch(int id, bool createIfMissing = false)
	{
		MouseOrTouch touch;
		if (!mTouches.TryGetValue(id, out touch) && createIfMissing)
		{
			touch = new MouseOrTouch();
			mTouches[id] = touch;
		}
		return touch;
	}

	// Nothing is under the pointer: there is no scene to hit.
	public static bool Raycast(Vector3 inPos)
	{
		return false;
	}

	// The UICamera whose camera draws the layer.
	public static UICamera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		for (int i = 0; i < list.Count; i++)
		{
			UICamera cam = list[i];
			Camera c = cam.GetComponent<Camera>();
			if (c != null && (c.cullingMask & mask) != 0)
			{
				return cam;
			}
		}
		return null;
	}

	private void Awake()
	{
		list.Add(this);
	}

	private void OnDestroy()
	{
		list.Remove(this);
	}
}
