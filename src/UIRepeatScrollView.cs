/*
 * Runs a looping carousel in which the child items sit on a ring of fixed slots taken from their
 * starting positions, and dragging slides each item along the line toward a neighbouring slot,
 * wrapping from the last slot to the first. Press must be called before Drag, because it records
 * the plane and start point that Drag raycasts the touch against; Drag then turns the motion into
 * a direction and a step. MoveRelative advances each item through ToMove until all of them reach a
 * neighbouring slot. After release, LateUpdate asks EndScrollPoint whether the item nearest the
 * selected slot is off it, and then springs every item by a fixed step each frame until they land.
 * Scale and depth blend between slots as the items move.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRepeatScrollView : MonoBehaviour
{
    /// <summary>
    /// Holds the enabled instances: OnEnable adds this component and OnDisable removes it.
    /// </summary>
    public static BetterList<UIRepeatScrollView> list = new BetterList<UIRepeatScrollView>();

    /// <summary>
    /// Whether the drag operation will be started smoothly -- with the content first snapping to the pointer, and only then following it,
    /// or if it will be immediately snapped to the pointer.
    /// </summary>
    public bool smoothDragStart = true;

    /// <summary>
    /// Whether the content should follow the touch 1:1 even after the panel has been dragged off-bounds. Generally used with the
    /// 'RestrictContentWithinPanel' flag, as the 1:1 movement off-bounds can fight against the restriction.
    /// </summary>
    public bool iOSDragEmulation = true;

    /// <summary>
    /// Effect to apply when dragging.
    /// </summary>
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;

    /// <summary>
    /// Scroll wheel speed.
    /// </summary>
    public float scrollWheelFactor = 0.25f;

    /// <summary>
    /// Momentum added from the mouse wheel.
    /// </summary>
    public float momentumAmount = 35f;

    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;

    /// <summary>
    /// Only Horizontal and Vertical set a drag direction. With the other modes currDir stays None,
    /// which ToMove treats like Right or Top, and the spring step in LateUpdate stays zero.
    /// </summary>
    public Movement movement = Movement.Horizontal;

    /// <summary>
    /// Movement strength.
    /// </summary>
    public Vector2 customMovement = new Vector2(1f, 0f);

    /// <summary>
    /// If 'true', scroll view will be prevented from moving if there is nothing to scroll (content fits within the panel's bounds).
    /// </summary>
    public bool disableDragIfFits = false;

    /// <summary>
    /// Whether movement within the panel is restricted (when set to 'false', you can drag the panel beyond its bounds).
    /// </summary>
    public bool restrictWithinPanel = true;

    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;


    /// <summary>
    /// Pivot point for the content when something gets dragged.
    /// </summary>
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    /// <summary>
    /// Draggable panel's scale multiplied by the momentum is applied to the bounds.
    /// </summary>
    [HideInInspector][SerializeField] Vector3 scale = new Vector3(1f, 0f, 0f);

    [HideInInspector][SerializeField] Vector2 relativePositionOnReset = Vector2.zero;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Plane mPlane;
    protected Vector3 mLastPos;
    protected bool mPressed = false;
    protected Vector3 mMomentum = Vector3.zero;
    protected float mScroll = 0f;
    protected Bounds mBounds;
    protected bool mCalculatedBounds = false;
    protected bool mShouldMove = false;
    protected bool mIgnoreCallbacks = false;
    /// <summary>
    /// A value of -10 means no touch owns the drag. Drag claims the current touch ID, and Press
    /// clears it when that same touch is released.
    /// </summary>
    protected int mDragID = -10;
    protected Vector2 mDragStartOffset = Vector2.zero;
    protected bool mDragStarted = false;

    /// <summary>
    /// One slot per item, linked in a ring where next is i+1 and top is i-1, wrapping at both ends.
    /// With three items, slot 2's next is 0 and slot 0's top is 2.
    /// </summary>
    protected ScrollViewPoint[] _ChildPoints;
    public UIRepeatScrollViewItem[] _ChildTrans;
    /// <summary>
    /// Step applied on every LateUpdate while springing, in world units, and converted to local by
    /// MoveAbsolute; it is not scaled by frame time.
    /// </summary>
    public float SpringScroll = 0.01f;
    /// <summary>
    /// Set by Drag from the sign of the movement and reversed by EndScrollPoint. Left and Bottom
    /// move items toward their next slot; any other value moves them toward their top slot.
    /// </summary>
    protected EPositionDir currDir = EPositionDir.None;
    /// <summary>
    /// Slot that the release settles toward; Awake sets it to the first slot.
    /// </summary>
    protected ScrollViewPoint _SelectPoint;
    protected UIRepeatScrollViewItem _SelectItem;
    /// <summary>
    /// True while LateUpdate keeps stepping the items after release; MoveRelative clears it once
    /// every item reaches a neighbouring slot.
    /// </summary>
    protected bool _Spring = false;
    private bool reposition = false;
    private bool repositionFlag = false;

    private float _BoxOffest = 2f;

    /// <summary>
    /// Returns the panel around which the scroll view is wrapped.
    /// </summary>
    public UIPanel panel { get { return mPanel; } }

    /// <summary>
    /// Returns whether the scroll view is currently being dragged
    /// </summary>
    public bool isDragging { get { return mPressed && mDragStarted; } }

    /// <summary>
    /// Builds the slot ring from the items' positions as placed, so the items must be laid out
    /// before Awake runs. Each item's starting position, scale and depth become the values of its
    /// slot.
    /// </summary>
    void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();

        // Items are only added automatically when the array is null or empty; a filled array is
        // used as it is.
        if (_ChildTrans == null || _ChildTrans.Length == 0)
        {
            InitChild();
        }
        _ChildPoints = new ScrollViewPoint[_ChildTrans.Length];
        ScrollViewPoint point = null;
        for (int i = 0; i < _ChildTrans.Length; ++i)
        {
            point = new ScrollViewPoint();
            if (i == _ChildTrans.Length - 1)
            {
                point.next = 0;
            }
            else
            {
                point.next = i + 1;
            }

            if (i == 0)
            {
                point.top = _ChildTrans.Length - 1;
            }
            else
            {
                point.top = i - 1;
            }
            point.point = _ChildTrans[i].transform.localPosition;
           
            // The item's depth becomes the slot's depth. _Depth is then reset to 0, so the first
            // Depth assignment in SetItemAttribute shifts the widgets by the full slot depth.
            point.depth = _ChildTrans[i].Depth;
             _ChildTrans[i]._Depth = 0;
            _ChildPoints[i] = point;

            point.Scale = _ChildTrans[i].transform.localScale;
            // Each item starts out owning the slot it was placed on.
            _ChildTrans[i].CurrPoint = point;

        }

        // Runs only after every point is filled in, because each angle looks at the neighbouring
        // slots.
        InitScrollPointAngle();
        _SelectPoint = _ChildPoints[0];
        // Applies the starting scale and depth; an item that sits on its own slot takes that
        // slot's values.
        SetItemAttribute();
    }

    /// <summary>
    /// Adds a new item component to every direct child in sibling order, and that order also fixes
    /// the ring order.
    /// </summary>
    private void InitChild()
    {
        _ChildTrans = new UIRepeatScrollViewItem[mTrans.childCount];
        for (int i = 0; i < mTrans.childCount; ++i)
        {
            UIRepeatScrollViewItem item = mTrans.GetChild(i).gameObject.AddComponent<UIRepeatScrollViewItem>();
            _ChildTrans[i] = item;
		}
	}

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    private void InitScrollPointAngle()
    {
        ScrollViewPoint point = null;
        for (int i = 0; i < _ChildPoints.Length; ++i)
        {
            point = _ChildPoints[i];
            // ToMove treats these angles as degrees. nextAngle points from this slot toward its
            // next slot, and topAngle toward its top slot.
            point.nextAngle = FMath.GetAngleXY(point.point, _ChildPoints[point.next].point);
            point.topAngle = FMath.GetAngleXY(point.point, _ChildPoints[point.top].point);
        }
    }

    public delegate void OnDragFinished();
    public OnDragFinished onDragFinished;

    public delegate void OnPositionChange(EPositionDir dir);
    public OnPositionChange onPositionChange;

    /// <summary>
    /// Press callback to disable SpringType effects when soft-dragging begins
    /// </summary>
    public void Press(bool pressed)
    {

        // This attribute drives dragStarted behavior.
        // We reset dragStarted when (smoothDragStart && pressed) == true
        if (smoothDragStart)
        {
            if (pressed)
            {
                // Record the starting point for drag operations
                mDragStarted = false;
                mDragStartOffset = Vector2.zero;
            }
        }

        if (enabled && NGUITools.GetActive(gameObject))
        {
            // Releasing the touch that owns the drag frees the ID for the next drag.
            if (!pressed && mDragID == UICamera.currentTouchID) mDragID = -10;
            mPressed = pressed;
            if (pressed)
            {
                // Jump to the targeted point
                mShouldMove = true;
                mMomentum = Vector3.zero;
                mScroll = 0f;

                // Automatically determine the angle of the drag
                mLastPos = UICamera.lastHit.point;
                // The plane faces along the view's back axis and passes through the hit point, so
                // later touches are projected onto it and only in-plane motion counts.
                mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
            }
        }
    }

    /// <summary>
    /// Drag the object along the plane.
    /// </summary>
    public void Drag()
    {
        // Runs only after a press has set mShouldMove; LateUpdate clears that flag on the first
        // frame without a press.
        if (enabled && NGUITools.GetActive(gameObject) && mShouldMove)
        {
            if (mDragID == -10) mDragID = UICamera.currentTouchID;
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            // Prevents the drag "jump".
            if (smoothDragStart && !mDragStarted)
            {
                mDragStarted = true;
                // Stores the motion already made before the drag started, and the ray below
                // subtracts it, so the content does not jump by that amount.
                mDragStartOffset = UICamera.currentTouch.totalDelta;
            }
            Ray ray = !smoothDragStart ? UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos) : UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos - mDragStartOffset);
            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                // World-space delta since the previous Drag; mLastPos is advanced so each call
                // adds only the new motion.
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (offset.x != 0f || offset.y != 0f || offset.z != 0f)
                {
                    // The offset is constrained in local space so the axis rules follow the view's
                    // rotation.
                    offset = mTrans.InverseTransformDirection(offset);
                    currDir = EPositionDir.None;
                    if (movement == Movement.Horizontal)
                    {
                        offset.y = 0f;
                        offset.z = 0f;

                        // A positive x delta counts as Left and a negative one as Right. An x of
                        // exactly zero also counts as Left.
                        if (offset.x >= 0)
                        {
                            currDir = EPositionDir.Left;
                        }
                        else
                        {
                            currDir = EPositionDir.Right;
                        }
                    }
                    else if (movement == Movement.Vertical)
                    {
                        offset.x = 0f;
                        offset.z = 0f;

                        // A positive y delta counts as Bottom and a negative one as Top; a y of
                        // exactly zero counts as Bottom.
                        if (offset.y >= 0)
                        {
                            currDir = EPositionDir.Bottom;
                        }
                        else
                        {
                            currDir = EPositionDir.Top;
                        }
                    }
                    else if (movement == Movement.Unrestricted)
                    {
                        offset.z = 0f;
                    }
                    else
                    {
                        offset.Scale(customMovement);
                    }
                    offset = mTrans.TransformDirection(offset);
                    if (onPositionChange != null)
                    {
                        // Called once for each non-zero drag delta with the new direction, which
                        // is None in Unrestricted and Custom modes.
                        onPositionChange(currDir);
                    }
                }

                // Move the scroll view
                MoveAbsolute(offset * 0.5f);
            }
        }
    }

    /// <summary>
    /// Snaps each item that has reached a neighbouring slot onto that slot and makes it the item's
    /// slot. MoveRelative calls this only after every item has arrived.
    /// </summary>
    private void SetTranPoint()
    {
        UIRepeatScrollViewItem item = null;
        for (int i = 0; i < _ChildTrans.Length; ++i)
        {
            SetPointByItem(_ChildTrans[i]);
        }
    }


    /// <summary>
    /// Uses the same reach test as JudgeRunToNextPoint, but on success it places the item exactly
    /// on the reached slot and updates CurrPoint. Items that have not arrived stay where they are.
    /// </summary>
    private void SetPointByItem(UIRepeatScrollViewItem item)
    {
        ScrollViewPoint point = null;
        if (item.CurrPoint != null)
        {
            float disX = 0f;
            float disY = 0f;

            if (currDir == EPositionDir.Left || currDir == EPositionDir.Bottom)
            {
                point = _ChildPoints[item.CurrPoint.next];
                disX = point.point.x - item.CurrPoint.point.x;
                disY = point.point.y - item.CurrPoint.point.y;

                // An axis counts as reached when the item is at or beyond the target coordinate in
                // the direction of travel (strictly beyond when heading toward smaller values), or
                // when both slots share that coordinate. Example: slot at x 0, next slot at x 100
                // and item at x 100 give disX 0.
                if ((disX > 0f && item.transform.localPosition.x >= point.point.x) || (disX < 0f && item.transform.localPosition.x < point.point.x))
                {
                    disX = 0f;
                }
                if ((disY > 0f && item.transform.localPosition.y >= point.point.y) || (disY < 0f && item.transform.localPosition.y < point.point.y))
                {
                    disY = 0f;
                }
                if (disX == 0 && disY == 0)
                {
                    item.transform.localPosition = point.point;
                    item.CurrPoint = point;
                    return;
                }
            }
            // This check runs for every direction. Left and Bottom fall through to it when the
            // next slot is not reached, so an item can also settle on its top slot.
            point = _ChildPoints[item.CurrPoint.top];
            disX = point.point.x - item.CurrPoint.point.x;
            disY = point.point.y - item.CurrPoint.point.y;

            if ((disX > 0 && item.transform.localPosition.x >= point.point.x) || (disX < 0 && item.transform.localPosition.x < point.point.x))
            {
                disX = 0f;
            }
            if ((disY > 0 && item.transform.localPosition.y >= point.point.y) || (disY < 0 && item.transform.localPosition.y < point.point.y))
            {
                disY = 0f;
            }
            if (disX == 0 && disY == 0)
            {
                item.transform.localPosition = point.point;
                item.CurrPoint = point;
                return;
            }
        }
    }

    /// <summary>
    /// Returns true when the item has reached its next slot (checked first, for Left and Bottom
    /// only) or its top slot on both axes. An item with no slot returns false.
    /// </summary>
    private bool JudgeRunToNextPoint(UIRepeatScrollViewItem item)
    {
        ScrollViewPoint point = null;
        if (item.CurrPoint != null)
        {
            float disX = 0f;
            float disY = 0f;

            if (currDir == EPositionDir.Left || currDir == EPositionDir.Bottom)
            {
                point = _ChildPoints[item.CurrPoint.next];
                disX = point.point.x - item.CurrPoint.point.x;
                disY = point.point.y - item.CurrPoint.point.y;

                if ((disX > 0 && item.transform.localPosition.x >= point.point.x) || (disX < 0 && item.transform.localPosition.x < point.point.x))
                {
                    disX = 0;
                }
                if ((disY > 0 && item.transform.localPosition.y >= point.point.y) || (disY < 0 && item.transform.localPosition.y < point.point.y))
                {
                    disY = 0;
                }
                if (disX == 0 && disY == 0)
                {
                    return true;
                }
            }
            point = _ChildPoints[item.CurrPoint.top];
            disX = point.point.x - item.CurrPoint.point.x;
            disY = point.point.y - item.CurrPoint.point.y;

            if ((disX > 0 && item.transform.localPosition.x >= point.point.x) || (disX < 0 && item.transform.localPosition.x < point.point.x))
            {
                disX = 0;
            }
            if ((disY > 0 && item.transform.localPosition.y >= point.point.y) || (disY < 0 && item.transform.localPosition.y < point.point.y))
            {
                disY = 0;
            }
            if (disX == 0 && disY == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The step length is the 2D length of relative.
    /// Direction comes from currDir, not from the sign of relative. A zero step returns before
    /// scale and depth are updated.
    /// </summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        float moveDis = FMath.GetDis2DXY(relative, Vector3.zero);
        if (moveDis <= 0)
        {
            return;
        }
        // Items that have reached a neighbour stop while the others keep moving, so allReach stays
        // true only when every item has arrived.
        bool allReach = true;
        for (int i = 0; i < _ChildTrans.Length; ++i)
        {
            if (!JudgeRunToNextPoint(_ChildTrans[i]))
            {
                ToMove(_ChildTrans[i], moveDis);
                allReach = false;
            }
        }
        if (allReach)
        {
            // Snapping happens only once every item has arrived; it ends the spring and reports
            // the finished drag.
            SetTranPoint();
            _Spring = false;
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
        // Runs even while items are still moving, so scale and depth follow every step.
        SetItemAttribute();
    }

	/// <summary>
	/// Blends each item's scale and depth from its current slot toward the slot it is nearest to.
	/// Example: current slot at x 0 with scale 1 and depth 10, nearest slot at x 100 with scale 0.5
	/// and depth 4, item at x 75. cD is 1 − 25/100 = 0.75, which gives scale 0.625 and depth 5.5,
	/// truncated to 5.
	/// </summary>
	private void SetItemAttribute() {
		UIRepeatScrollViewItem item = null;
		ScrollViewPoint point = null;
		for (int i = 0; i < _ChildTrans.Length; ++i) {
			item = _ChildTrans[i];
			point = GetMinDisPointByItem (item);
			if (point == null) {
				continue;
			}
			float maxDis = FMath.GetDis2DXY (point.point, item.CurrPoint.point);
			float cD = 1f;
			// When the nearest slot is the item's own slot, maxDis is 0 and cD stays 1, so the
			// item takes that slot's values.
			if (maxDis > 0f) {
				cD -= FMath.GetDis2DXY (point.point, item.transform.localPosition) / maxDis;
			}
			// The lower clamp applies when the item is farther from the nearest slot than the two
			// slots are from each other.
			if (cD < 0) {
				cD = 0f;
			} else if (cD > 1) {
				cD = 1f;
			}
			item.transform.localScale = Vector3.Lerp (item.CurrPoint.Scale, point.Scale, cD);
			item.Depth = (int)Mathf.Lerp ((float)item.CurrPoint.depth, (float)point.depth, cD);
		}
	}

    /// <summary>
    /// Returns the slot closest to the item in the XY plane. Ties keep the earlier slot, and slots
    /// 999 or more units away are ignored, which gives null when no slot is closer.
    /// </summary>
    private ScrollViewPoint GetMinDisPointByItem(UIRepeatScrollViewItem item)
    {
        ScrollViewPoint point = null;
        float minDis = 999f;
        for (int i = 0; i < _ChildPoints.Length; ++i)
        {
            float cd = FMath.GetDis2DXY(item.transform.localPosition, _ChildPoints[i].point);
            if (cd < minDis)
            {
                minDis = cd;
                point = _ChildPoints[i];
            }
        }
        return point;
    }

    /// <summary>
    /// Moves one item by moveDis along the line from its slot toward the neighbour chosen by
    /// currDir. Scale is first reset to the slot's scale, and SetItemAttribute blends it again
    /// afterwards.
    /// </summary>
    private void ToMove(UIRepeatScrollViewItem item, float moveDis)
    {
        if (item == null)
        {
            return;
        }
        Vector3 point = item.transform.localPosition;

		item.transform.localScale = item.CurrPoint.Scale;

        if (currDir == EPositionDir.Left || currDir == EPositionDir.Bottom)
        {
            float disX = _ChildPoints[item.CurrPoint.top].point.x - item.CurrPoint.point.x;
            float disY = _ChildPoints[item.CurrPoint.top].point.y - item.CurrPoint.point.y;

            // An item on the top side of its slot on both axes takes the top slot as its own, so
            // the nextAngle step carries it back toward the former slot. An axis with no offset
            // counts as passed.
            if ((disX >= 0f && point.x > item.CurrPoint.point.x) || (disX < 0f && point.x < item.CurrPoint.point.x))
            {
                disX = 0f;
            }
            if ((disY >= 0f && point.y > item.CurrPoint.point.y) || (disY < 0f && point.y < item.CurrPoint.point.y))
            {
                disY = 0f;
            }
            if (disX == 0 && disY == 0)
            {
                item.CurrPoint = _ChildPoints[item.CurrPoint.top];
            }
            // Example: with nextAngle 0 and moveDis 5, x grows by 5; with an angle of 90, y grows
            // by 5.
            point.x += (moveDis * Mathf.Cos(item.CurrPoint.nextAngle * Mathf.Deg2Rad));
            point.y += (moveDis * Mathf.Sin(item.CurrPoint.nextAngle * Mathf.Deg2Rad));
        }
        else
        {
            // Mirror of the branch above for Right, Top and None: an item already on the next side
            // of its slot switches to that next slot, then moves along topAngle.
            float disX = _ChildPoints[item.CurrPoint.next].point.x - item.CurrPoint.point.x;
            float disY = _ChildPoints[item.CurrPoint.next].point.y - item.CurrPoint.point.y;

            if ((disX >= 0 && point.x > item.CurrPoint.point.x) || (disX < 0 && point.x < item.CurrPoint.point.x))
            {
                disX = 0;
            }
            if ((disY >= 0 && point.y > item.CurrPoint.point.y) || (disY < 0 && point.y < item.CurrPoint.point.y))
            {
                disY = 0;
            }
            if (disX == 0 && disY == 0)
            {
                item.CurrPoint = _ChildPoints[item.CurrPoint.next];
            }
            point.x += (moveDis * Mathf.Cos(item.CurrPoint.topAngle * Mathf.Deg2Rad));
            point.y += (moveDis * Mathf.Sin(item.CurrPoint.topAngle * Mathf.Deg2Rad));
        }

        item.transform.localPosition = point;
    }



    /// <summary>
    /// Picks the item nearest the selected slot and decides whether a spring is needed: false when
    /// that item sits exactly on the slot, true otherwise. Ties go to the later item, since only a
    /// strictly larger distance is skipped.
    /// </summary>
    private bool EndScrollPoint()
    {
        float minDis = 9999f;
        _SelectItem = null;
        for (int i = 0; i < _ChildTrans.Length; ++i)
        {
            float cd = FMath.GetDis2DXY(_ChildTrans[i].transform.localPosition, _SelectPoint.point);
            if (cd > minDis)
            {
                continue;
            }
            minDis = cd;
            _SelectItem = _ChildTrans[i];
        }

        // A distance of zero leaves nothing to settle, so LateUpdate reports the finished drag
        // instead of springing.
        if (minDis <= 0)
        {
            return false;
        }

        // Applies when x or y differs from the slot. The slot moves one step ahead in
        // the current direction and the direction reverses, so ToMove carries the item back onto
        // the selected slot from the other side.
        if (_SelectItem.CurrPoint == _SelectPoint && (_SelectItem.transform.localPosition.x != _SelectPoint.point.x || _SelectItem.transform.localPosition.y != _SelectPoint.point.y))
        {
            if (currDir == EPositionDir.Left || currDir == EPositionDir.Bottom)
            {
                _SelectItem.CurrPoint = _ChildPoints[_SelectItem.CurrPoint.next];

                if (currDir == EPositionDir.Left)
                {
                    currDir = EPositionDir.Right;
                }
                else
                {
                    currDir = EPositionDir.Top;
                }
            }
            else
            {
                _SelectItem.CurrPoint = _ChildPoints[_SelectItem.CurrPoint.top];

                if (currDir == EPositionDir.Right)
                {
                    currDir = EPositionDir.Left;
                }
                else
                {
                    currDir = EPositionDir.Bottom;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Move absolute amount of pixels.
    /// </summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        // Both points pass through InverseTransformPoint and are subtracted, which cancels the
        // position and leaves the world vector as a local vector scaled by the transform.
        Vector3 a = mTrans.InverseTransformPoint(absolute);
        Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
        MoveRelative(a - b);
    }

    public void RepositionLate()
    {
        reposition = true;
        repositionFlag = true;
    }

    /// <summary>
    /// Runs in two stages after release. The first frame with mShouldMove set and no press calls
    /// EndScrollPoint; each later frame while _Spring holds moves all items by SpringScroll until
    /// MoveRelative sees them all arrive.
    /// </summary>
    void LateUpdate()
    {
        // Nothing moves in edit mode.
        if (!Application.isPlaying) return;
        float delta = RealTime.deltaTime;

        // Dragging
        if (mShouldMove && !mPressed)
        {
            _Spring = EndScrollPoint();
            mShouldMove = false;

            if (!_Spring && onDragFinished != null)
            {
                onDragFinished();
            }
        }
        else if (_Spring)
        {
            Vector3 offset = Vector3.zero;
            if (movement == Movement.Horizontal)
            {
                // Right gives positive x and anything else negative x, but MoveRelative uses only
                // the step length, so the direction still comes from currDir.
                if (currDir == EPositionDir.Right)
                {
                    offset.x = SpringScroll;
                }
                else
                {
                    offset.x = -SpringScroll;
                }
            }
            else if (movement == Movement.Vertical)
            {
                if (currDir == EPositionDir.Top)
                {
                    offset.y = SpringScroll;
                }
                else
                {
                    offset.y = -SpringScroll;
                }
            }
            else if (movement == Movement.Unrestricted)
            {
                // Unrestricted and Custom leave the offset at zero, so MoveRelative returns
                // without moving anything.
                offset.z = 0f;
            }
            else
            {
                offset.Scale(customMovement);
            }
            MoveAbsolute(offset);
        }
        else
        {
            mScroll = 0f;
        }
    }

    public enum EPositionDir
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
    }

    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public enum ShowCondition
    {
        Always,
        OnlyIfNeeded,
        WhenDragging,
    }
}
