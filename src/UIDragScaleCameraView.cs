/*
 * Zooms one or more cameras with a two-finger pinch or a timed tween, keeps a target's collider
 * inside the main camera's view, and reports clicks in the target's local coordinates. OnPress
 * records the starting finger distance, and OnDrag turns each change in that distance into a step
 * that SetCameraScale subtracts from the current orthographic size or field of view. SetCameraView
 * then writes the value and may clamp it. TweenCameraViewScale arms a timed zoom that Update
 * advances each frame until its duration runs out and the callback fires. LateUpdate pushes the
 * target back into view and raises onScaleEvt.
 */
using UnityEngine;

[System.Serializable]
public class UIDragScaleCameraItem
{
    public Camera camera;
    /// <summary>
    /// 放大倍数
    /// </summary>
    public float MaxScale;
    /// <summary>
    /// 缩小倍数
    /// </summary>
    public float MinScale;
    public bool isOrthographic = true;
    /// <summary>
    /// Multiplies the pinch delta only in UpdateCameraViewSize; tween steps are applied without it.
    /// </summary>
    public float smooth = 1.0f;
}
public class UIDragScaleCameraView : MonoBehaviour
{
    public UIDragScaleCameraItem[] ScaleCameraItems;

    public delegate void OnScaleDelegate(float scale, float x, float y);

    public event OnScaleDelegate onScaleEvt;

    public delegate void OnClickDelegate(float x, float y);

    public event OnClickDelegate onClickEvt;

    public Transform target;
    public Camera MainCamera;

    public bool CheckMove;
    /// <summary>
    /// Compared against the distance FMath.GetDis2DXY reports between the last reported and the
    /// current local position of target.
    /// </summary>
    public float MoveDisCheckMove = 50f;
    public bool CanScale = true;

    private float _OldDis;
    private float _CurrDis;

    private bool mPressed;

    private Vector3 position;

    private Vector3 _OldLocalPos = Vector3.zero;
    private bool scaleMove;


    public delegate void TweenCameraView();

    public event TweenCameraView OnTweenCameraView;

    private bool _IsTween;
    private float _ScaleViewUnit;
    /// <summary>
    /// 正数放大，负数缩小
    /// </summary>
    private float _ScaleViewTotal;
    /// <summary>
    /// Amount of the tween's total already applied; Update clamps each step so this never passes
    /// _ScaleViewTotal.
    /// </summary>
    private float _ScaleViewTotalCurr;
    /// <summary>
    /// Seconds left in the tween; when it reaches zero or below, Update stops the tween and invokes
    /// the callback.
    /// </summary>
    private float _Duration;

    void Start()
    {
        _OldLocalPos = target.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_IsTween)
        {
            return;
        }
        float dt = Time.deltaTime;
        float scale = dt * _ScaleViewUnit;
        // The sign of the total decides which way overshoot is checked. For example, a total of 2
        // with 1.9 applied and a step of 0.3 is cut to 0.1.
        if (_ScaleViewTotal > 0.0f)
        {
            if (_ScaleViewTotalCurr + scale > _ScaleViewTotal)
            {
                scale = _ScaleViewTotal - _ScaleViewTotalCurr;
            }
        }
        else
        {
            if (_ScaleViewTotalCurr + scale < _ScaleViewTotal)
            {
                scale = _ScaleViewTotal - _ScaleViewTotalCurr;
            }
        }
        _ScaleViewTotalCurr += scale;

        SetCameraViewDist(scale);
        _Duration -= dt;
        if (_Duration <= 0.0f)
        {
            _IsTween = false;
            OnTweenCameraView();
        }
    }

    private void UpdateCameraViewSize(float dist)
    {
        if (ScaleCameraItems == null||dist==0f)
        {
            return;
        }

        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            // A pinch that widens the fingers by 40 pixels with smooth 0.05 gives a step of 2,
            // which SetCameraScale subtracts, so size 6 becomes 4 and the view zooms in.
            SetCameraScale(ScaleCameraItems[i], dist*ScaleCameraItems[i].smooth);
        }

    }
    
    private void SetCameraViewDist(float dist)
    {
        if (ScaleCameraItems == null || dist == 0f)
        {
            return;
        }
        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            SetCameraScale(ScaleCameraItems[i], dist);
        }

    }
    
    private void SetCameraViewSize(float view)
    {
        if (ScaleCameraItems == null || view== 0f)
        {
            return;
        }

        for (int i = 0; i < ScaleCameraItems.Length; i++)
        {
            SetCameraView(ScaleCameraItems[i], view);
        }

    }

    private void SetCameraView(UIDragScaleCameraItem cameraItem, float view)
    {
        if (cameraItem == null || view== 0f)
        {
            return;
        }

        bool _bScaleEnd = false;
        // Returns without change when the camera's projection does not match isOrthographic, so
        // each item drives only the property of its own mode.
        if (cameraItem.isOrthographic)
        {
            if (!cameraItem.camera.orthographic)
            {
                return;
            }
            cameraItem.camera.orthographicSize = view;
            if (UIGuideMgr.Instance != null &&
                    UIGuideMgr.Instance.GuideId != (int)Guide_Type.TYPE_COLLECTCARD &&
                    !UIGuideMgr.gettype()
                    )
            {
                

                // MaxScale acts as the lower bound and MinScale as the upper bound, because a
                // smaller size is a closer view. With MaxScale 3 and MinScale 8, a view of 2
                // becomes 3 and a view of 10 becomes 8. Outside the guide condition above, no
                // clamping happens.
                if (cameraItem.camera.orthographicSize <= cameraItem.MaxScale)
                {
                    cameraItem.camera.orthographicSize = cameraItem.MaxScale;
                }
                if (cameraItem.camera.orthographicSize >= cameraItem.MinScale)
                {
                    cameraItem.camera.orthographicSize = cameraItem.MinScale;
                }


                
                
                
            }
            _bScaleEnd = true;
        }
        else
        {
            if (cameraItem.camera.orthographic)
            {
                return;
            }
            cameraItem.camera.fieldOfView = view;
            if (UIGuideMgr.Instance!=null&&
                    UIGuideMgr.Instance.GuideId != (int)Guide_Type.TYPE_COLLECTCARD &&
                    !UIGuideMgr.gettype()
                    ) {
                if (cameraItem.camera.fieldOfView <= cameraItem.MaxScale)
                {
                    cameraItem.camera.fieldOfView = cameraItem.MaxScale;
                }
                    
                if (cameraItem.camera.fieldOfView >= cameraItem.MinScale)
                {
                    cameraItem.camera.fieldOfView = cameraItem.MinScale;
                }
                    

            }
            _bScaleEnd = true;
        }

        // Every path that writes a value reaches this point, so the in-view check is rerun after
        // each zoom.
        if (_bScaleEnd)
        {
            if (JudgeIfInViewCtrl.Instance != null)
            {
                JudgeIfInViewCtrl.Instance.ProcessInVewActive();
            }
        }
    }

    private void SetCameraScale(UIDragScaleCameraItem cameraItem, float scale)
    {
        if (cameraItem == null || scale== 0f)
        {
            return;
        }

        if (cameraItem.isOrthographic)
        {
            if (!cameraItem.camera.orthographic)
            {
                return;
            }
            // Subtracting means a positive step narrows the view (zooms in) and a negative one
            // widens it.
            SetCameraView(cameraItem, cameraItem.camera.orthographicSize - scale);
        }
        else
        {
            if (cameraItem.camera.orthographic)
            {
                return;
            }
            SetCameraView(cameraItem, cameraItem.camera.fieldOfView - scale);
        }
    }

    private void OnPress(bool pressed)
    {
        if (!enabled || !gameObject.active)
        {
            return;
        }
        // Pinch tracking runs only while exactly two touches are down.
        if (Input.touchCount != 2)
        {
            return;
        }

        mPressed = pressed;

        if (mPressed)
        {
            Vector3 vec1, vec2;
            Touch to0 =  Input.GetTouch(0);
            vec1 = to0.position;
            vec2 = Input.GetTouch(1).position;
            // Stored as the baseline so the first OnDrag step is measured from where the pinch
            // began.
            _OldDis = FMath.GetDis2DXY(vec1, vec2);
        }
        
    }
    private void OnDrag(Vector2 delta)
    {
        if (!CanScale||Input.touchCount != 2)
        {
            return;
        }
        // Proceeds when at least one of the two fingers moved this frame.
        if (Input.GetTouch(0).phase != TouchPhase.Moved && Input.GetTouch(1).phase != TouchPhase.Moved)
        {
            return;
        }

        Vector3 vec1, vec2;
        Touch to0 = Input.GetTouch(0);
        vec1 = to0.position;
        vec2 = Input.GetTouch(1).position;
        ///求两指之间的距离
        _CurrDis =  FMath.GetDis2DXY(vec1, vec2);

        //更改摄像头的大小，实现镜头缩放
        UpdateCameraViewSize(_CurrDis - _OldDis);

        // Updating the baseline makes each step incremental rather than cumulative from the pinch
        // start.
        _OldDis = _CurrDis;
    }

    void LateUpdate()
    {
        if (MainCamera == null)
        {
            return;
        }

        // Adjust the position
        Vector3 offset = CalculateConstrainOffset();

        position = target.position;
        scaleMove = false;

        // An axis with zero offset is left untouched; onScaleEvt fires with scale 0 only if the
        // target was actually moved.
        if (offset.x != 0f)
        {
            position.x += offset.x;
            scaleMove = true;
        }
        if (offset.y != 0f)
        {
            position.y += offset.y;
            scaleMove = true;
        }

        if (scaleMove)
        {
            target.position = position;
            if (onScaleEvt != null)
                onScaleEvt(0f, target.localPosition.x, target.localPosition.y);
        }
        else if (CheckMove)
        {
            // The check runs only when no constraint move happened this frame, and only this
            // branch updates _OldLocalPos.
            if (FMath.GetDis2DXY(_OldLocalPos, target.localPosition) > MoveDisCheckMove)
            {
                if (onScaleEvt != null)
                {
                    onScaleEvt(0f, target.localPosition.x, target.localPosition.y);
                }
                _OldLocalPos = target.localPosition;
            }
        }
    }

    private Vector3 CalculateConstrainOffset()
    {
        // Converts the camera's viewport rect to pixels; a full rect on a 1920x1080 screen gives
        // corners (0,0) and (1920,1080). These are then mapped to world points.
        Vector3 minCheck = new Vector3((MainCamera.rect.xMin) * Screen.width, (MainCamera.rect.yMin) * Screen.height, 0);
        Vector3 maxCheck = new Vector3((MainCamera.rect.xMax) * Screen.width, (MainCamera.rect.yMax) * Screen.height, 0);

        minCheck = MainCamera.ScreenToWorldPoint(minCheck);
        maxCheck = MainCamera.ScreenToWorldPoint(maxCheck);

        // Only the x and y of the collider bounds are used; NGUIMath.ConstrainRect returns the
        // offset that moves these bounds inside the camera's world rectangle.
        Vector2 min = new Vector2(target.GetComponent<Collider>().bounds.min.x, target.GetComponent<Collider>().bounds.min.y);
        Vector2 max = new Vector2(target.GetComponent<Collider>().bounds.max.x, target.GetComponent<Collider>().bounds.max.y);
        return NGUIMath.ConstrainRect(min, max, minCheck, maxCheck);
    }

    void OnClick()
    {
        UICamera.Raycast(UICamera.currentTouch.pos);
        // The hit point is taken from the raycast at the current touch position and expressed in
        // the target's local space.
        Vector3 vec= target.InverseTransformPoint(UICamera.lastHit.point);
        if (onClickEvt != null)
        {
            onClickEvt(vec.x,vec.y);
        }
    }

    public void TweenCameraViewScale(float duration, float from, float to, TweenCameraView callback)
    {
        // A non-positive duration runs the callback at once and leaves the cameras unchanged.
        if (duration <= 0.0f)
        {
            callback();
            return;
        }
        // The tween is relative to the current camera value: over the duration it subtracts from -
        // to in total, so the value shifts by to - from. For example, from 6 to 4 over 0.5 s
        // subtracts 2 at 4 units per second.
        _ScaleViewTotal = from - to;
        _Duration = duration;
        _ScaleViewTotalCurr = 0.0f;
        _ScaleViewUnit = _ScaleViewTotal / _Duration;
        OnTweenCameraView = callback;

        _IsTween = true;
    }
}
