// Replaces NGUI's UIGrid: lays out its active children in cells of cellWidth x cellHeight, maxPerLine to a line
// (0: all on one line), when Reposition is called or, flagged by repositionNow or by being enabled, in its next
// LateUpdate.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement;

	public int maxPerLine;

	public float cellWidth = 200f;

	public float cellHeight = 200f;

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

	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = NGUITools.GetActiveChildren(transform);
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			if (arrangement == Arrangement.Horizontal)
			{
				pos = new Vector3(cellWidth * x, -cellHeight * y, pos.z);
			}
			else
			{
				pos = new Vector3(cellWidth * y, -cellHeight * x, pos.z);
			}
			t.localPosition = pos;
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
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
