// Replaces NGUI's UICenterOnChild: moves the scroll view above it so that a child stands at the clip region's
// centre, then calls onCenter and onFinished.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public SpringPanel.OnFinished onFinished;

	private GameObject mCenteredObject;

	public GameObject centeredObject
	{
		get
		{
			return mCenteredObject;
		}
	}

	private void Start()
	{
		Recenter();
	}

	// Centres on the active child nearest to the centre.
	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || sv.panel == null)
		{
			return;
		}
		Vector3 center = ClipCenter(sv.panel);
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy)
			{
				continue;
			}
			float dist = (sv.panel.cachedTransform.InverseTransformPoint(t.position) - center).sqrMagnitude;
			if (dist < min)
			{
				min = dist;
				closest = t;
			}
		}
		if (closest != null)
		{
			CenterOn(closest);
		}
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || sv.panel == null || target == null)
		{
			return;
		}
		Vector3 pos = sv.panel.cachedTransform.InverseTransformPoint(target.position);
		Vector3 delta = ClipCenter(sv.panel) - pos;
		delta.z = 0f;
		// Only along the way the scroll view moves.
		if (sv.movement == UIScrollView.Movement.Horizontal)
		{
			delta.y = 0f;
		}
		else if (sv.movement == UIScrollView.Movement.Vertical)
		{
			delta.x = 0f;
		}
		sv.MoveRelative(delta);
		mCenteredObject = target.gameObject;
		if (onCenter != null)
		{
			onCenter(mCenteredObject);
		}
		if (onFinished != null)
		{
			onFinished();
		}
	}

	private static Vector3 ClipCenter(UIPanel panel)
	{
		Vector4 r = panel.clipRect;
		return new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f, 0f);
	}
}
