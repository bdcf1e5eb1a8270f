/*
 * Drives the city background: it zooms the city and water cameras over a short countdown, clamps
 * positions to the background's collider, and computes background positions that bring a chosen
 * building to a fixed center point. It also keeps a list of building ids that limits which
 * buildings respond to clicks. Adding an id enlarges that building's collider and turns off
 * dragging and pinching; emptying the list turns them back on. Awake must run before the other
 * methods, because it records the base camera sizes and the center point that they use.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityMainBackgroupMgr : MonoBehaviour
{
    public const float guideLaterMoveDis=-5f;
    /// <summary>
    /// Set in Awake, so Instance stays null until an instance has awakened, and the last one to
    /// awaken replaces any earlier one.
    /// </summary>
    public static CityMainBackgroupMgr _Instance = null;          // 静态场景的实例。

    /// <summary>
    /// Move durations are a screen distance divided by this value; for example, 1000 pixels at 2000
    /// gives 0.5 seconds.
    /// </summary>
    public float _MoveSpeed = 2000;//the speed moved by the camera center
    public Camera CityWaterCamera = null;
    public Camera CityCamera = null;
    /// <summary>
    /// The world point where a target building should land: the city camera's position raised by
    /// 0.8 on y.
    /// </summary>
    private Vector3 centerV3 = Vector3.zero;

    private UIDragMove _UIDragMove = null;
    private UIDragPinchObject _UIDragPinchObject = null;
    private UIDragScaleCameraView _UIDragScaleCameraView = null;
    private Camera _UICamera = null;

    private UpdatePosScaleByUITarget _UpdatePosScaleByUITarget = null;
    /// <summary>
    /// While this list is empty every building is clickable; once it has entries, only the listed
    /// ids are.
    /// </summary>
    private List<int> _CanOnclickBuildIdList = new List<int>();

    /// <summary>
    /// ViewBigger sets the zoom direction used in Update; IfResetCameraSize asks Update to snap to
    /// the base sizes once the countdown ends.
    /// </summary>
    private bool ViewBigger=false;
    private bool IfResetCameraSize = false;
    /// <summary>
    /// Size change per second during a zoom; multiplied by CountDownRange, it also caps how far a
    /// zoom-out grows.
    /// </summary>
    public float CityRange;//cityorthographic 的差距
    public float CityWaterRange;//CityWate 的差距
    public GameObject CityBackObj;//街区的b背景

    /// <summary>
    /// Base sizes that zooms aim for: recorded in Awake and recorded again by ScaleSmaller.
    /// </summary>
    private float CityScale=0f;
    private float CityWaterScale = 0f;
    private float CountDown = 0f;
    public float dealyDis=1f;
    /// <summary>
    /// Length of one zoom in seconds; CountDown starts here and Update lowers it by
    /// RealTime.deltaTime each frame.
    /// </summary>
    private float CountDownRange=0.5f;//计时
    private UIDragMove dragmove;//拖拽背景
    private float valid_y_Max = 0.0f;               // 街景范围y等于背景的底部y加上高度再减去世界场景的默认高度
    private float valid_y_Min = 0.0f;               // 街景范围y等于背景的底部y加上高度再减去世界场景的默认高度

    private float valid_x_Max = 0.0f;               // 街景范围x等于背景的底部x加上宽度除以2
    private float valid_x_Min = 0.0f;               // 街景范围x等于背景的底部x加上宽度除以2

    private BoxCollider bc;//箱型碰撞器

    /// <summary>
    /// Local position that ScaleBigger puts the background back to.
    /// </summary>
    Vector3 CurrentPoaition = new Vector3(79, -9, 100);
    void Awake()
    {
        _Instance = this;
        CityScale = CityCamera.orthographicSize;
        CityWaterScale = CityWaterCamera.orthographicSize;
        if (CityCamera != null)
        {
            centerV3 = CityCamera.transform.position + new Vector3(0f, 0.8f, 0f);
        }
    }

    void OnDisable()
    {
        // Clearing the countdown stops any running zoom, so re-enabling does not resume it.
        CountDown = 0;
        StopMove();

    }
    public void StopMove()
    {
        // Looked up once and cached; if no UIDragMove exists, the method does nothing.
        if (dragmove == null)
        {
            dragmove = gameObject.GetComponent<UIDragMove>();
        }
        if (dragmove != null)
        {
            dragmove.StopMove();
        }
    }

    public float CityScaleAwake { get { return CityScale; } }

    void Update()
    {
        // Zoom step. For example, zooming in with base 5, current 6 and CityRange 4 takes off 4*dt
        // each frame while the size is above 5, so it can dip slightly below 5. Zooming out adds
        // 4*dt until the size reaches 5 + 0.5*4 = 7.
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            if (ViewBigger)
            {
                if (CityCamera.orthographicSize > CityScale)
                {
                    CityCamera.orthographicSize = CityCamera.orthographicSize - CityRange * RealTime.deltaTime;
                }
                if (CityWaterCamera.orthographicSize > CityWaterScale)
                {
                    CityWaterCamera.orthographicSize = CityWaterCamera.orthographicSize - CityWaterRange * RealTime.deltaTime;
                }
            }
            else  //View smaller
            {
                if (CityCamera.orthographicSize < CityScale + CountDownRange * CityRange)
                {
                    CityCamera.orthographicSize = CityCamera.orthographicSize + CityRange * RealTime.deltaTime;
                }
                if (CityWaterCamera.orthographicSize < CityWaterScale + CountDownRange * CityWaterRange)
                {
                    CityWaterCamera.orthographicSize = CityWaterCamera.orthographicSize + CityWaterRange * RealTime.deltaTime;
                }
            }
        }
        else
        {
            // After a zoom-in, both sizes snap exactly to their bases once, which undoes any
            // overshoot from the frame steps. Sizes after a zoom-out stay where they stopped.
            if (ViewBigger && IfResetCameraSize)
            {
                if (CityCamera.orthographicSize != CityScale)
                {
                    CityCamera.orthographicSize = CityScale;
                }
                if (CityWaterCamera.orthographicSize != CityWaterScale)
                {
                    CityWaterCamera.orthographicSize = CityWaterScale;
                }
                IfResetCameraSize = false;
            }
        }
    }
    public Camera UICamera
    {
        get
        {
            if (_UICamera == null)
            {
                // Finds the camera that renders the "MyUI" layer and caches it for later calls.
                _UICamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject.GetComponent<Camera>();
            }

            return _UICamera;
        }
    }

    public UpdatePosScaleByUITarget UpdatePosScaleByUITarget
    {
        get
        {
            if (_UpdatePosScaleByUITarget == null)
            {
                // Found by object name on first access and cached afterward.
                _UpdatePosScaleByUITarget = GameObject.Find("CityGameBackGroup").GetComponent<UpdatePosScaleByUITarget>();
            }

            return _UpdatePosScaleByUITarget;
        }
    }

	public static CityMainBackgroupMgr Instance
	{
       get { return _Instance; }
    }

	/// <summary>
	/// Clamps a position to the background's collider area, pulled in by half a view on each side.
	/// The view height is 640 scaled by the screen's height/width; for example, 640*1080/1920 =
	/// 360, which takes 180 off the top and bottom limits. With no collider, the limits from an
	/// earlier call are reused.
	/// </summary>
	public Vector3 GetTPTo(Vector3 from)
	{
	    float l_posX = from.x;
		float l_posY = from.y;

        bc = GetComponent<BoxCollider>();
        int bottomH = 640;
        float normalBackHeight = bottomH * ((float)Screen.height / (float)Screen.width);

        if (bc != null)
        {
            // Each limit is half the scaled collider size, shifted by the scaled collider center
            // and reduced by half the view extent.
            valid_y_Max = bc.size.y * transform.localScale.y / 2 - bc.center.y * transform.localScale.y - normalBackHeight / 2;
            valid_y_Min = -bc.size.y * transform.localScale.y / 2 - bc.center.y * transform.localScale.y + normalBackHeight / 2;

            valid_x_Max = bc.size.x * transform.localScale.x / 2 - bc.center.x * transform.localScale.y - bottomH / 2;
            valid_x_Min = -bc.size.x * transform.localScale.x / 2 - bc.center.x * transform.localScale.y + bottomH / 2;
        }

		// A further margin of 20 applies on the x maximum and the y minimum only.
		float l_velX = Mathf.Clamp(l_posX, valid_x_Min, valid_x_Max-20);
		float l_velY = Mathf.Clamp(l_posY, valid_y_Min+20, valid_y_Max);

		return new Vector3(l_velX, l_velY, from.z);
	}

    /// <summary>
    /// Ids that are not positive, already listed, or missing from BuildingList are ignored. The
    /// duplicate check matters because each add enlarges a collider again, while a removal shrinks
    /// it only once.
    /// </summary>
    public void AddOnClickBuildId(int buildingId)
    {
        if (buildingId <= 0)
            return;

        if (_CanOnclickBuildIdList == null)
            _CanOnclickBuildIdList = new List<int>();

        if (_CanOnclickBuildIdList.Contains(buildingId))
            return;

        CityBuildingMgr mgr = null;
        if (!CityMainManager.Instance.BuildingList.TryGetValue(buildingId, out mgr) || mgr == null)
            return;

        _CanOnclickBuildIdList.Add(buildingId);

        // Only the first child collider not named "4StateButton" is resized, because the loop
        // breaks after it. Its size is tripled to make the building easier to hit.
        BoxCollider[] boxs = mgr.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxs.Length; i++)
        {
            if (boxs[i].gameObject.name != "4StateButton")
            {
                boxs[i].size = boxs[i].size * 3f;
                break;
            }
        }

        SetDragObjectEnabled(false);
        SetDragPinchObjectEnabled(false);
    }

    public void SetDragObjectEnabled(bool enabled)
    {
        // Caches UIDragMove on first use and writes enabled only when the value changes.
        if (_UIDragMove == null )
        {
            _UIDragMove = GetComponent<UIDragMove>();
        }

        if (_UIDragMove.enabled != enabled)
        {
            _UIDragMove.enabled = enabled;
        }
    }

    public void SetDragPinchObjectEnabled(bool enabled)
    {
        // A missing UIDragPinchObject is tolerated here.
        if (_UIDragPinchObject == null)
        {
            _UIDragPinchObject = GetComponent<UIDragPinchObject>();
        }

        if (_UIDragPinchObject != null && _UIDragPinchObject.enabled != enabled)
        {
            _UIDragPinchObject.enabled = enabled;
        }
    }



    /// <summary>
    /// Reverses AddOnClickBuildId for one building: it divides the same collider by 3 and removes
    /// the id. When no ids remain, it restores dragging, pinching and camera scaling.
    /// </summary>
    public void RemoveOnClickBuildId(int buildingId)
    {

        if (_CanOnclickBuildIdList == null || buildingId <= 0)
            return;

        CityBuildingMgr mgr = null;
        CityMainManager.Instance.BuildingList.TryGetValue(buildingId, out mgr);
        // An id that BuildingList does not contain gives an empty array, so no collider is
        // touched.
        BoxCollider[] boxs = mgr != null ? mgr.GetComponentsInChildren<BoxCollider>() : new BoxCollider[0];
        for (int i = 0; i < boxs.Length; i++)
        {
            if (boxs[i].gameObject.name != "4StateButton")
            {
                boxs[i].size = boxs[i].size / 3f;
                break;
            }
        }

        if (_CanOnclickBuildIdList.Contains(buildingId))
            _CanOnclickBuildIdList.Remove(buildingId);

        if (_CanOnclickBuildIdList.Count <= 0)
        {
            SetDragObjectEnabled(true);
            SetDragPinchObjectEnabled(true);

            if (CityMainManager.Instance != null)
                CityMainManager.Instance.ScaleCameraView.CanScale = true;
        }
    }

    //恢复建筑物点击默认状态
    public void ResetClickBuildId()
    {
        // Only the list and the drag and pinch flags are reset here; collider sizes and
        // ScaleCameraView.CanScale are left as they are.
        if (_CanOnclickBuildIdList == null)
            return;

        if (_CanOnclickBuildIdList.Count > 0)
        {
            GameDebug.Log("回复建筑点击默认的状态", "MyDebug=");
            _CanOnclickBuildIdList.Clear();
            SetDragObjectEnabled(true);
            SetDragPinchObjectEnabled(true);
        }
        else
            return;
    }

    /// <summary>
    /// Shrinks only the given building's collider, then clears every id and restores dragging and
    /// pinching.
    /// </summary>
    public void ClearOnClickBuildIds(int buildingId)
    {
        if (_CanOnclickBuildIdList == null)
            return;

        CityBuildingMgr mgr = null;
        CityMainManager.Instance.BuildingList.TryGetValue(buildingId, out mgr);
        BoxCollider[] boxs = mgr.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxs.Length; i++)
        {
            if (boxs[i].gameObject.name != "4StateButton")
            {
                boxs[i].size = boxs[i].size / 3f;
                break;
            }
        }

        _CanOnclickBuildIdList.Clear();
        SetDragObjectEnabled(true);
        SetDragPinchObjectEnabled(true);
    }


    /// <summary>
    /// Returns true for any id while the list is empty; otherwise it returns true only for listed
    /// ids.
    /// </summary>
    public bool JudgeOnclickBuilding(int buildingId)
    {
        if (_CanOnclickBuildIdList == null || _CanOnclickBuildIdList.Count <= 0)
            return true;

        return _CanOnclickBuildIdList.Contains(buildingId);
    }

    public bool JudgeIfContainBudingID()
    {
        if (_CanOnclickBuildIdList == null)
            return false;

        if (_CanOnclickBuildIdList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the building by scanning for BuildingInfo.id, not by dictionary key. The target is the
    /// current position plus (center - building); for example, background (0,0,100), building
    /// (3,-2,50) and center y 0.8 give (-3,2.8,100), keeping the background's z. If nothing
    /// matches, buildingPos stays zero, so the world origin is moved to the center. Early returns
    /// give a duration of 0.
    /// </summary>
    public Vector3 GetBackgroupPosByBuildingId(int buildingId, out float duration)
    {
        duration = 0.0f;
        Vector3 result = transform.position;
        if (buildingId <= 0)
            return transform.position;

        Dictionary<int, CityBuildingMgr> buildings = CityMainManager.Instance.BuildingList;
        if (buildings == null || buildings.Count <= 0)
            return transform.position;
        Vector3 buildingPos = Vector3.zero;
        foreach (CityBuildingMgr building in buildings.Values)
        {
            if (building == null)
                continue;
            if (building.BuildingInfo.id == buildingId)
            {
                buildingPos = building.transform.position;
                break;
            }
        }

        Vector3 currentScreenPos = CityCamera.WorldToScreenPoint(buildingPos);
        Vector3 targetScreenPos = CityCamera.WorldToScreenPoint(centerV3);
        Vector3 newScreenPos = buildingPos;
        // The duration is the FMath.GetDis2DXY result between the two screen points divided by
        // _MoveSpeed.
        float dis2D = FMath.GetDis2DXY(currentScreenPos, targetScreenPos);
        duration = dis2D / _MoveSpeed;
        
        newScreenPos = result - buildingPos + centerV3;
        newScreenPos.z = result.z;

        return newScreenPos;
    }

    /// <summary>
    /// Turns GetPos's world target into a local position. It returns zero when the target equals
    /// the center on x and y, which happens when no building of that type was found or the building
    /// already sits at the background's position.
    /// </summary>
    public Vector3 GetLocalPos(int type, out float duration)
    {
        Vector3 worldPos = GetPos(type, out duration);
        if (worldPos.x == centerV3.x && worldPos.y == centerV3.y)
        {
            return Vector3.zero;
        }
        Vector3 defaultLocalPos = transform.localPosition;
        // The transform is moved briefly so Unity can convert world to local, then put back on the
        // next lines, so the object ends where it started.
        transform.position = worldPos;
        worldPos = transform.localPosition;
        transform.localPosition = defaultLocalPos;
        return worldPos;
    }

    /// <summary>
    /// Uses the first FunctionBuildList entry whose Type matches, and also sets it as AjustQuest's
    /// target. Without a match, buildingPos stays at the background's own position, so the result
    /// is centerV3.
    /// </summary>
    Vector3 GetPos(int type, out float duration)
    {
        duration = 0.0f;
        Vector3 result = transform.position;

        Vector3 buildingPos = transform.position;
        foreach (CityBuildingMgr building in CityMainManager.Instance.FunctionBuildList)
        {
            if (building == null)
                continue;

            if (building.Type == type)
            {
                if (AjustQuest.Instance != null)
                {
                    AjustQuest.Instance.SetTarget(building.gameObject);
                }
                buildingPos = building.transform.position;
                break;
            }
        }

        Vector3 currentScreenPos = CityCamera.WorldToScreenPoint(buildingPos);
        Vector3 targetScreenPos = CityCamera.WorldToScreenPoint(centerV3);
        Vector3 newScreenPos = buildingPos;
        float dis2D = FMath.GetDis2DXY(currentScreenPos, targetScreenPos);
        duration = dis2D / _MoveSpeed;

        newScreenPos = result - buildingPos + centerV3;
        newScreenPos.z = result.z;

        return newScreenPos;
    }

    public Vector3 GetBackgroupLocalPosByBuildingId(int buildingId, out float duration)
    {
        // Converts to local with the same brief move and restore as GetLocalPos, but without the
        // zero result for the center case.
        Vector3 worldPos = GetBackgroupPosByBuildingId(buildingId, out duration);

        Vector3 LastLocalPos = transform.localPosition;
        transform.position = worldPos;
        worldPos = transform.localPosition;
        transform.localPosition = LastLocalPos;

        return worldPos;
    }
    public void ScaleBigger()
    {
        // Starts a CountDownRange-long zoom back toward the recorded base sizes and snaps the
        // background to CurrentPoaition.
        CountDown = CountDownRange;
        ViewBigger = true;
        IfResetCameraSize = true;
        gameObject.transform.localPosition = CurrentPoaition;
    }
    public void ScaleSmaller()
    {
        // The current sizes become the new bases before zooming out, so a later ScaleBigger or
        // SetCameraSize returns to them.
        CityScale = CityCamera.orthographicSize;
        CityWaterScale = CityWaterCamera.orthographicSize;
        CountDown = CountDownRange;
        ViewBigger = false;//要缩小
        IfResetCameraSize = true;
    }
    public void SetCameraSize()
    {
        // Applies the base sizes at once, without the animation.
        CityCamera.orthographicSize = CityScale;
        CityWaterCamera.orthographicSize = CityWaterScale;
    }
    public void SetBoxHeight(float height)
    {
        BoxCollider bc = gameObject.GetComponent<BoxCollider>();
        // Width is fixed at 600 and depth at 0; the next GetTPTo call reads this size for its
        // limits.
        bc.size = new Vector3(600, height, 0);
    }

    public void ResetCityBackObjPos()
    {
        if (CityBackObj != null)
        {
            Vector3 pos;
            // Keeps x and z and sets y to -131, the same y that GuideLaterMove's tween starts
            // from.
            pos = new Vector3(CityBackObj.transform.localPosition.x, -131, CityBackObj.transform.localPosition.z);
            CityBackObj.transform.localPosition = pos;
        }
    }

    public void GuideLaterMove()
    {
        if (CityBackObj != null)
        {
            // Begin starts a tween that the next lines redirect: after a 1 second delay, it moves
            // the background from y -131 to -136 over 1 second.
            TweenPosition tp = TweenPosition.Begin(CityBackObj, 1.0f, Vector3.zero);
            tp.from = new Vector3(CityBackObj.transform.localPosition.x, -131, CityBackObj.transform.localPosition.z);
            tp.to = new Vector3(CityBackObj.transform.localPosition.x, -136, CityBackObj.transform.localPosition.z);
            tp.delay = 1f;
        }
    }
}
