// Replaces NGUI's UIWrapContent: keeps its children itemSize apart along the scroll view's movement and moves
// those that leave the clip region to the other end, so a few children show a long list.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	private List<Transform> mChildren = new List<Transform>();

	private bool horizontal
	{
		get
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			return sv != null && sv.movement == UIScrollView.Movement.Horizontal;
		}
	}

	// Orders the children as they stand along the movement and puts them itemSize apart from the first.
	public void SortBasedOnScrollMovement()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			mChildren.Add(transform.GetChild(i));
		}
		bool h = horizontal;
		if (h)
		{
			mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		}
		else
		{
			mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		}
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = h ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	public void WrapContent()
	{
		UIPanel panel = UIPanel.Find(transform);
		if (panel == null || mChildren.Count == 0)
		{
			return;
		}
		bool h = horizontal;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector4 r = panel.clipRect;
		Vector3 center = new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f, 0f);
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 pos = panel.cachedTransform.InverseTransformPoint(t.position);
			float distance = h ? pos.x - center.x : pos.y - center.y;
			Vector3 local = t.localPosition;
			if (distance < -extents)
			{
				if (h)
				{
					local.x += extents * 2f;
				}
				else
				{
					local.y += extents * 2f;
				}
			}
			else if (distance > extents)
			{
				if (h)
				{
					local.x -= extents * 2f;
				}
				else
				{
					local.y -= extents * 2f;
				}
			}
			t.localPosition = local;
		}
	}
}
