// Replaces NGUI's UIPanel: the container of widgets, with its depth, alpha and clip region kept; nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
	public bool alwaysOnScreen;

	public bool cullWhileDragging = true;

	private int mDepth;

	private float mAlpha = 1f;

	private int mSortingOrder;

	private Vector4 mClipRange = Vector4.zero;

	// Moved by UIScrollView against the panel's own move, so the clip region stays in place.
	internal Vector2 clipOffset = Vector2.zero;

	public int depth
	{
		get
		{
			return mDepth;
		}
		set
		{
			mDepth = value;
		}
	}

	public float alpha
	{
		get
		{
			return mAlpha;
		}
		set
		{
			mAlpha = Mathf.Clamp01(value);
		}
	}

	public int sortingOrder
	{
		get
		{
			return mSortingOrder;
		}
		set
		{
			mSortingOrder = value;
		}
	}

	// Centre x, y and size z (width), w (height) of the clip region in the panel's space.
	public Vector4 baseClipRegion
	{
		get
		{
			return mClipRange;
		}
		set
		{
			mClipRange = value;
		}
	}

	public void SetRect(float x, float y, float width, float height)
	{
		mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}

	// The panel of a transform: the nearest UIPanel on it or above it.
	public static UIPanel Find(Transform trans)
	{
		while (trans != null)
		{
			UIPanel p = trans.GetComponent<UIPanel>();
			if (p != null)
			{
				return p;
			}
			trans = trans.parent;
		}
		return null;
	}

	// Whether t lies above the top of the clip region.
	public bool NoContainTop(Transform t)
	{
		Vector3 pos = cachedTransform.InverseTransformPoint(t.position);
		return pos.y > mClipRange.y + clipOffset.y + mClipRange.w * 0.5f;
	}

	// Whether t lies below the bottom of the clip region.
	public bool NoContainBottom(Transform t)
	{
		Vector3 pos = cachedTransform.InverseTransformPoint(t.position);
		return pos.y < mClipRange.y + clipOffset.y - mClipRange.w * 0.5f;
	}

	// The clip region in the panel's space: left, bottom, right, top.
	internal Vector4 clipRect
	{
		get
		{
			float cx = mClipRange.x + clipOffset.x;
			float cy = mClipRange.y + clipOffset.y;
			return new Vector4(cx - mClipRange.z * 0.5f, cy - mClipRange.w * 0.5f, cx + mClipRange.z * 0.5f, cy + mClipRange.w * 0.5f);
		}
	}

	internal override void GetWorldRect(out Vector3 min, out Vector3 max)
	{
		Vector4 r = clipRect;
		min = cachedTransform.TransformPoint(new Vector3(r.x, r.y, 0f));
		max = cachedTransform.TransformPoint(new Vector3(r.z, r.w, 0f));
	}

	internal override Vector4 GetParentRect()
	{
		Vector4 r = clipRect;
		Vector3 pos = cachedTransform.localPosition;
		return new Vector4(pos.x + r.x, pos.y + r.y, pos.x + r.z, pos.y + r.w);
	}

	internal override void SetParentRect(Vector4 rect)
	{
		Vector3 pos = cachedTransform.localPosition;
		float w = rect.z - rect.x;
		float h = rect.w - rect.y;
		mClipRange = new Vector4(rect.x + w * 0.5f - pos.x - clipOffset.x, rect.y + h * 0.5f - pos.y - clipOffset.y, w, h);
	}
}
