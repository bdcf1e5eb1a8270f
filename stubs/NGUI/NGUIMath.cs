// Replaces NGUI's NGUIMath: keeping a rectangle within an area, and the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	// The offset that moves the rectangle (minRect, maxRect) inside the area (minArea, maxArea); where the rectangle
	// is larger than the area, the offset that keeps the area inside the rectangle.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
	}

	private static float Constrain(float min, float max, float minArea, float maxArea)
	{
		if (max - min <= maxArea - minArea)
		{
			if (min < minArea)
			{
				return minArea - min;
			}
			if (max > maxArea)
			{
				return maxArea - max;
			}
		}
		else
		{
			if (min > minArea)
			{
				return minArea - min;
			}
			if (max < maxArea)
			{
				return maxArea - max;
			}
		}
		return 0f;
	}

	// The bounds of the active widgets under content (and on it), in the space of relativeTo; false when there are none.
	internal static bool CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, out Vector3 min, out Vector3 max)
	{
		min = Vector3.zero;
		max = Vector3.zero;
		bool found = false;
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; i++)
		{
			UIWidget w = widgets[i];
			if (!w.enabled)
			{
				continue;
			}
			Vector3 a;
			Vector3 b;
			w.GetWorldRect(out a, out b);
			a = relativeTo.InverseTransformPoint(a);
			b = relativeTo.InverseTransformPoint(b);
			Vector3 lo = Vector3.Min(a, b);
			Vector3 hi = Vector3.Max(a, b);
			if (!found)
			{
				min = lo;
				max = hi;
				found = true;
			}
			else
			{
				min = Vector3.Min(min, lo);
				max = Vector3.Max(max, hi);
			}
		}
		return found;
	}
}
