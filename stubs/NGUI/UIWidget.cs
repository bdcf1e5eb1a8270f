// Replaces NGUI's UIWidget: a rectangle kept for real (colour, alpha, depth, size, pivot) under a UIPanel; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	public UIPanel panel;

	public UIDrawCall drawCall;

	private Color mColor = Color.white;

	private Pivot mPivot = Pivot.Center;

	private int mWidth = 100;

	private int mHeight = 100;

	private int mDepth;

	public Color color
	{
		get
		{
			return mColor;
		}
		set
		{
			mColor = value;
		}
	}

	public float alpha
	{
		get
		{
			return mColor.a;
		}
		set
		{
			mColor.a = value;
		}
	}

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

	public int width
	{
		get
		{
			return mWidth;
		}
		set
		{
			mWidth = value;
		}
	}

	public int height
	{
		get
		{
			return mHeight;
		}
		set
		{
			mHeight = value;
		}
	}

	public Pivot pivot
	{
		get
		{
			return mPivot;
		}
		set
		{
			mPivot = value;
		}
	}

	public Vector2 localSize
	{
		get
		{
			return new Vector2(mWidth, mHeight);
		}
	}

	// x0, y0, x1, y1 of the rectangle in the widget's own space, placed by the pivot.
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
		}
	}

	public Vector3 worldCenter
	{
		get
		{
			Vector4 d = drawingDimensions;
			return cachedTransform.TransformPoint(new Vector3((d.x + d.z) * 0.5f, (d.y + d.w) * 0.5f, 0f));
		}
	}

	internal Vector2 pivotOffset
	{
		get
		{
			float x = 0.5f;
			float y = 0.5f;
			if (mPivot == Pivot.TopLeft || mPivot == Pivot.Left || mPivot == Pivot.BottomLeft)
			{
				x = 0f;
			}
			else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight)
			{
				x = 1f;
			}
			if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight)
			{
				y = 0f;
			}
			else if (mPivot == Pivot.TopLeft || mPivot == Pivot.Top || mPivot == Pivot.TopRight)
			{
				y = 1f;
			}
			return new Vector2(x, y);
		}
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	public virtual void MakePixelPerfect()
	{
		// Only x and y are rounded here; NGUI's UIWidget also rounds z and sets the local scale to
		// plus or minus one.
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		cachedTransform.localPosition = pos;
	}

	// Looks for the panel again, after the widget has moved to another parent.
	internal void ParentHasChanged()
	{
		panel = UIPanel.Find(cachedTransform);
	}

	protected override void OnEnable()
	{
		panel = UIPanel.Find(cachedTransform);
		base.OnEnable();
	}

	protected override void Update()
	{
		if (panel == null)
		{
			panel = UIPanel.Find(cachedTransform);
		}
		base.Update();
	}

	internal override void GetWorldRect(out Vector3 min, out Vector3 max)
	{
		Vector4 d = drawingDimensions;
		min = cachedTransform.TransformPoint(new Vector3(d.x, d.y, 0f));
		max = cachedTransform.TransformPoint(new Vector3(d.z, d.w, 0f));
	}

	internal override Vector4 GetParentRect()
	{
		Vector4 d = drawingDimensions;
		Vector3 pos = cachedTransform.localPosition;
		return new Vector4(pos.x + d.x, pos.y + d.y, pos.x + d.z, pos.y + d.w);
	}

	internal override void SetParentRect(Vector4 rect)
	{
		int w = Mathf.RoundToInt(rect.z - rect.x);
		int h = Mathf.RoundToInt(rect.w - rect.y);
		mWidth = w;
		mHeight = h;
		Vector2 offset = pivotOffset;
		Vector3 pos = cachedTransform.localPosition;
		pos.x = rect.x + offset.x * w;
		pos.y = rect.y + offset.y * h;
		cachedTransform.localPosition = pos;
	}
}
