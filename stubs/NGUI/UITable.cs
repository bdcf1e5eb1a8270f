// Replaces NGUI's UITable: lays out its active children by the size of their widgets, one after another downwards
// (columns to a row, 0: all in one row) with padding, when Reposition is called or, flagged by repositionNow,
// RepositionLate or by being enabled, in its next LateUpdate.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom
	}

	public int columns;

	public Vector2 padding = Vector2.zero;

	public Sorting sorting;

	private bool mReposition;

	// Whether a reposition waits for the next LateUpdate.
	internal bool repositionPending
	{
		get
		{
			return mReposition && enabled;
		}
	}

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	public void RepositionLate()
	{
		repositionNow = true;
	}

	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = NGUITools.GetActiveChildren(transform);
		if (sorting == Sorting.Alphabetic)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		else if (sorting == Sorting.Horizontal)
		{
			list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		}
		else if (sorting == Sorting.Vertical)
		{
			list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		}
		int cols = columns > 0 ? columns : list.Count;
		if (cols == 0)
		{
			return;
		}
		int rows = (list.Count + cols - 1) / cols;
		Vector4[] bounds = new Vector4[list.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			Vector3 min;
			Vector3 max;
			if (!NGUIMath.CalculateRelativeWidgetBounds(transform, t, out min, out max))
			{
				min = t.localPosition;
				max = min;
			}
			// The child's bounds about its own position.
			Vector3 pos = t.localPosition;
			bounds[i] = new Vector4(min.x - pos.x, min.y - pos.y, max.x - pos.x, max.y - pos.y);
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].z - bounds[i].x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].w - bounds[i].y);
		}
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols; c++)
			{
				int i = r * cols + c;
				if (i >= list.Count)
				{
					break;
				}
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x = x + padding.x - bounds[i].x;
				pos.y = -(y + padding.y) - bounds[i].w;
				t.localPosition = pos;
				x += colWidth[c] + padding.x * 2f;
			}
			y += rowHeight[r] + padding.y * 2f;
		}
	}

	private void OnEnable()
	{
		mReposition = true;
	}

	private void LateUpdate()
	{
		if (mReposition)
		{
			Reposition();
		}
		enabled = false;
	}
}
