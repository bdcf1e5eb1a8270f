// Replaces NGUI's UIRect: the base of widgets and panels, with the four anchors (target, relative, absolute).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;

		public float relative;

		public int absolute;

		public AnchorPoint()
		{
		}

		public AnchorPoint(float relative)
		{
			this.relative = relative;
		}
	}

	public enum AnchorUpdate
	{
		OnEnable,
		OnUpdate,
		OnStart
	}

	public AnchorPoint leftAnchor = new AnchorPoint();

	public AnchorPoint rightAnchor = new AnchorPoint(1f);

	public AnchorPoint bottomAnchor = new AnchorPoint();

	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public Transform cachedTransform
	{
		get
		{
			return transform;
		}
	}

	internal bool isAnchored
	{
		get
		{
			return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null;
		}
	}

	public void ResetAnchors()
	{
		// Anchor targets are read afresh by every UpdateAnchors: nothing is cached to reset.
	}

	public void UpdateAnchors()
	{
		if (isAnchored)
		{
			OnAnchor();
		}
	}

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		bottomAnchor.target = t;
		topAnchor.target = t;
		leftAnchor.relative = 0f;
		rightAnchor.relative = 1f;
		bottomAnchor.relative = 0f;
		topAnchor.relative = 1f;
		leftAnchor.absolute = 0;
		rightAnchor.absolute = 0;
		bottomAnchor.absolute = 0;
		topAnchor.absolute = 0;
		ResetAnchors();
		UpdateAnchors();
	}

	// The rectangle's corners in world space: bottom-left and top-right.
	internal abstract void GetWorldRect(out Vector3 min, out Vector3 max);

	// The rectangle in the parent's space: left, bottom, right, top.
	internal abstract Vector4 GetParentRect();

	internal abstract void SetParentRect(Vector4 rect);

	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable)
		{
			UpdateAnchors();
		}
	}

	protected virtual void Start()
	{
		if (updateAnchors == AnchorUpdate.OnStart)
		{
			UpdateAnchors();
		}
	}

	protected virtual void Update()
	{
		if (updateAnchors == AnchorUpdate.OnUpdate)
		{
			UpdateAnchors();
		}
	}

	private void OnAnchor()
	{
		Vector4 rect = GetParentRect();
		Transform parent = cachedTransform.parent;
		float left = AnchorSide(leftAnchor, parent, true, rect.x);
		float right = AnchorSide(rightAnchor, parent, true, rect.z);
		float bottom = AnchorSide(bottomAnchor, parent, false, rect.y);
		float top = AnchorSide(topAnchor, parent, false, rect.w);
		SetParentRect(new Vector4(left, bottom, right, top));
	}

	// Where an anchored side lies in the parent's space; a side without a target keeps its value.
	private static float AnchorSide(AnchorPoint anchor, Transform parent, bool horizontal, float current)
	{
		if (anchor.target == null)
		{
			return current;
		}
		Vector3 min;
		Vector3 max;
		UIRect rect = anchor.target.GetComponent<UIRect>();
		if (rect != null)
		{
			rect.GetWorldRect(out min, out max);
		}
		else
		{
			min = anchor.target.position;
			max = min;
		}
		if (parent != null)
		{
			min = parent.InverseTransformPoint(min);
			max = parent.InverseTransformPoint(max);
		}
		float from = horizontal ? min.x : min.y;
		float to = horizontal ? max.x : max.y;
		return Mathf.Lerp(from, to, anchor.relative) + anchor.absolute;
	}
}
