// Replaces NGUI's UIScrollView (with the project's own additions): moves its panel over the content (the widgets
// under it) and tells onPositionChange which way it moved. There is no input: it moves when told to.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom
	}

	public enum EPositionDir
	{
		None,
		Left,
		Right,
		Top,
		Bottom
	}

	public delegate void OnPositionChange(EPositionDir dir);

	public OnPositionChange onPositionChange;

	public Movement movement = Movement.Horizontal;

	private UIPanel mPanel;

	private bool mResetLate;

	internal UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	public bool canMoveVertically
	{
		get
		{
			return movement == Movement.Vertical || movement == Movement.Unrestricted || movement == Movement.Custom;
		}
	}

	// Whether the content is taller than the panel's clip region.
	public bool shouldMoveVertically
	{
		get
		{
			Vector3 min;
			Vector3 max;
			if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, transform, out min, out max))
			{
				return false;
			}
			return max.y - min.y > panel.baseClipRegion.w;
		}
	}

	// Puts the content back at its start: its top-left corner on the clip region's.
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// Resets the position after this frame's layout (UITable.RepositionLate, UIGrid) is done.
	public void RepositionLate()
	{
		mResetLate = true;
	}

	public void ResetClipping()
	{
		// Clipping only decides what is drawn, and nothing is drawn: the content stays where it is.
	}

	// 0 shows the left (top) end of the content, 1 the right (bottom) end. An axis on which the content fits in the
	// clip region stays as it is.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Vector3 min;
		Vector3 max;
		if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, transform, out min, out max))
		{
			return;
		}
		Vector4 clip = panel.clipRect;
		Vector3 delta = Vector3.zero;
		float contentW = max.x - min.x;
		float clipW = clip.z - clip.x;
		if (contentW > clipW)
		{
			delta.x = clip.x - x * (contentW - clipW) - min.x;
		}
		float contentH = max.y - min.y;
		float clipH = clip.w - clip.y;
		if (contentH > clipH)
		{
			delta.y = clip.w + y * (contentH - clipH) - max.y;
		}
		MoveRelative(delta);
	}

	// Moves the content back inside the clip region (or the clip region inside the content, where the content is
	// larger). Whether it had to move.
	public bool RestrictWithinBounds(bool instant)
	{
		Vector3 min;
		Vector3 max;
		if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, transform, out min, out max))
		{
			return false;
		}
		Vector4 clip = panel.clipRect;
		Vector2 offset = NGUIMath.ConstrainRect(new Vector2(min.x, min.y), new Vector2(max.x, max.y), new Vector2(clip.x, clip.y), new Vector2(clip.z, clip.w));
		if (offset.sqrMagnitude < 0.0001f)
		{
			return false;
		}
		MoveRelative(new Vector3(offset.x, offset.y, 0f));
		return true;
	}

	// Moves the content by delta (in the panel's space): the panel moves and its clip region moves back.
	internal void MoveRelative(Vector3 delta)
	{
		if (delta.x == 0f && delta.y == 0f)
		{
			return;
		}
		Transform t = panel.cachedTransform;
		t.localPosition = t.localPosition + delta;
		panel.clipOffset = new Vector2(panel.clipOffset.x - delta.x, panel.clipOffset.y - delta.y);
		if (onPositionChange != null)
		{
			EPositionDir dir;
			if (Mathf.Abs(delta.y) >= Mathf.Abs(delta.x))
			{
				dir = (delta.y > 0f) ? EPositionDir.Top : EPositionDir.Bottom;
			}
			else
			{
				dir = (delta.x > 0f) ? EPositionDir.Right : EPositionDir.Left;
			}
			onPositionChange(dir);
		}
	}

	private void LateUpdate()
	{
		if (mResetLate)
		{
			mResetLate = false;
			// The grids and tables under it lay out first, so the position is reset on the content's new bounds.
			UIGrid[] grids = GetComponentsInChildren<UIGrid>();
			for (int i = 0; i < grids.Length; i++)
			{
				if (grids[i].repositionPending)
				{
					grids[i].Reposition();
				}
			}
			UITable[] tables = GetComponentsInChildren<UITable>();
			for (int i = 0; i < tables.Length; i++)
			{
				if (tables[i].repositionPending)
				{
					tables[i].Reposition();
				}
			}
			ResetPosition();
		}
	}
}
