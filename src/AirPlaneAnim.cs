/*
 * Places plane models in a scene and moves one plane along a route. Route strings from the
 * AirPlane table are parsed into _AnimItemList. PlayMakingPlane, used for a forging queue, and
 * PlayMakedPlane, used after a plane is received, put one model on the first route point and step
 * it along the points with BeginMove, GetNextAnimItem and TweenPosCallWhenFinished. The making
 * route restarts after a random pause. PutAirPlane fills per-type slot lists parsed from
 * AirPlaneType with owned planes through SetAirTypePoint and creates one model per filled slot.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 飞机动画项
/// </summary>
public class AnimItemPlane
{
    /// <summary>
    /// Speed is in local units per second for the move into this point; with 0 the move takes no
    /// time.
    /// </summary>
    public float Speed;
    public Vector3 Scale;
    public Vector3 Rotation;
    public Vector3 Position;
    public int Type;     
}
/// <summary>
/// 存储飞机动画点(一个)
/// </summary>
public class AnimPointPlane
{
    /// <summary>
    /// Type is set by InitTypeList; PlaneLv, PlaneNum and Res are written by SetAirTypePoint;
    /// ResMgr holds the model that PutAirPlane created for Res.
    /// </summary>
    public int Type;
    public Vector3 Position;
    public Vector3 Scale;
    public Vector3 Rotation;
    public int PlaneLv;
    public int PlaneNum;
    public int Res;
    public ResourceMgr ResMgr;
}

//动画方式存储
public class AirPlaneAnim : MonoBehaviour {

    /// <summary>
    /// Set in Awake and read through Intance; a later instance replaces it.
    /// </summary>
    private static AirPlaneAnim _Intance;

    private List<AnimItemPlane> _AnimItemList;
    private Dictionary<int, List<AnimPointPlane>> _AnimTypePointList;
    ExlRow _Line;
    ResourceMgr _ResGameObj;
    /// <summary>
    /// Delay ranges in seconds, read by SetTime from "min,max" strings. The begin range delays the
    /// first move, and the interval range sets the pause before the making route restarts.
    /// </summary>
    private float _BeginMinTime;
    private float _BeginMaxTime;
    private float _IntervalMinTime;
    private float _IntervalMaxTime;

    /// <summary>
    /// While true, queue updates are ignored; OnQueueTimeFinish clears it.
    /// </summary>
    private bool _Init;
    /// <summary>
    /// Index of the route point last reached; GetNextAnimItem advances it before returning a point.
    /// </summary>
    int _CurrIndex;
    bool _MakingEnd;
    /// <summary>
    /// 1 loops the route (making) and 2 runs it once (maked); TweenPosCallWhenFinished restarts
    /// only type 1.
    /// </summary>
    int _AnimType = 0;

    GameObject prefab;

    void Awake()
    {
        _Intance = this;

    }

    void Start()
    {
        Game.Instance.QueueTimeUpdate += OnQueueTimeUpdate;
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Game.Instance.GetPlane += OnS2CGetPlane;
        // Passing null makes OnQueueTimeUpdate scan the existing queue list, so a forging already
        // running at scene start is shown.
        OnQueueTimeUpdate(null);

        //放置场景飞机
        PutAirPlane();
    }

    void OnDestroy()
    {
        Game.Instance.GetPlane -= OnS2CGetPlane;
        Game.Instance.QueueTimeUpdate -= OnQueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    public static AirPlaneAnim Intance { get { return _Intance; } }

    void Update()
    {

    }

    /// <summary>
    /// Moves the model from its current local position to the next point's x and y, keeping z, over
    /// 2D distance / Speed: 300 units at speed 150 take 2 seconds. The scale tween runs alongside
    /// with the same duration.
    /// </summary>
    void BeginMove()
    {
        if (_MakingEnd)
        {
            return;
        }
        AnimItemPlane anim = GetNextAnimItem();
        if (anim == null)
        {
            return;
        }
        Vector3 pos = new Vector3(anim.Position.x, anim.Position.y, _ResGameObj.transform.localPosition.z);
        float dur = 0;
        if (anim.Speed != 0)
        {
            dur = FMath.GetDis2DXY(_ResGameObj.transform.localPosition, pos) / anim.Speed;
        }
        TweenPosition tween0 = UITweener.Begin<TweenPosition>(_ResGameObj.gameObject);
        tween0.enabled = true;
        tween0.from = _ResGameObj.transform.localPosition;
        tween0.to = pos;
        tween0.duration = dur;
        // Only the position tween reports back, and its callback chains the next step.
        tween0.eventReceiver = gameObject;
        tween0.callWhenFinished = "TweenPosCallWhenFinished";
        tween0.ResetToBeginning();

        TweenScale tween1 = UITweener.Begin<TweenScale>(_ResGameObj.gameObject);
        tween1.enabled = true;
        tween1.from = _ResGameObj.transform.localScale;
        tween1.to = anim.Scale;
        tween1.duration = dur;
        tween1.callWhenFinished = string.Empty;
        tween1.ResetToBeginning();
        // The scale tween has no receiver or callback, so it never drives the chain.
        tween1.eventReceiver = null;

        _ResGameObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// For a 3-point route the steps reach index 1, then index 2, which equals Count - 1 and ends
    /// the pass. Type 1 then resets to the first point's transform and schedules another pass; type
    /// 2 stays hidden.
    /// </summary>
    void TweenPosCallWhenFinished()
    {
        //是否到这一条线上的终点
        if (_CurrIndex >= _AnimItemList.Count - 1)
        {
            _ResGameObj.gameObject.SetActive(false);
            if (_AnimType == 1)
            {
                _ResGameObj.transform.localPosition = _AnimItemList[0].Position;
                _ResGameObj.transform.localScale = _AnimItemList[0].Scale;
                _ResGameObj.transform.localEulerAngles = _AnimItemList[0].Rotation;
                _CurrIndex = 0;
                Invoke("BeginMove", Random.Range(_IntervalMinTime, _IntervalMaxTime));
            }
        }
        else
        {
            BeginMove();
        }
    }

    /// <summary>
    /// With an info, only a forging entry starts the making plane, and the plane id is parsed from
    /// args.values[1]. With null, the first forging entry in the queue list is used.
    /// </summary>
    void OnQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        if (_Init)
            return;
        if (ays != null)
        {
            if (ays.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                PlayMakingPlane(int.Parse(ays.args.values[1]));
            }
        }
        else
        {
            foreach (PBQueueTimeInfo i in Game.QueTimeMgr.QueueTimeList)
            {
                if (i == null) continue;

                if (i.type == (int)QueueTimeType.QUEUE_FORGING)
                {
                    PlayMakingPlane(int.Parse(i.args.values[1]));
                    break;
                }
            }
        }
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        // _MakingEnd makes any pending or later BeginMove return, and clearing _Init lets the next
        // queue update start a new making animation.
        if (type != QueueTimeType.QUEUE_FORGING) return;
        _MakingEnd = true;
        _Init = false;
    }

    /// <summary>
    /// Level-up results are skipped; otherwise a plane present in the role info plays the
    /// received-plane animation.
    /// </summary>
    void OnS2CGetPlane()
    {
        if (Game.Instance.ClientRoleInfo.planeInfo.opt != (int)PlaneOpt.LEVEL_UP)
        {
            if (Game.Instance.ClientRoleInfo.planeInfo.info != null)//实现领取后 生产动画消失
            {
                //播放领取完的动画
                PlayMakedPlane(Game.Instance.ClientRoleInfo.planeInfo.info.plane_id);
            }
        }
    }

    /// <summary>
    /// Reads both delay ranges and the route, then makes sure one AnimResMaking model stands at the
    /// first point; a model with the same res id is reused. The first move waits a random begin
    /// delay and is scheduled only when the route has at least two points.
    /// </summary>
    public void PlayMakingPlane(int planeId)
    {
        if (planeId <= 0)
            return;
        _Line = ExlDataMgr.AirPlane.GetRowById(planeId);
        if (_Line == null)
            return;
        SetTime(_Line.GetRowField(ExlField_AirPlane.BeginTime).ToString(), out _BeginMinTime, out _BeginMaxTime);
        SetTime(_Line.GetRowField(ExlField_AirPlane.IntervalTime).ToString(), out _IntervalMinTime, out _IntervalMaxTime);
        InitList(_Line.GetRowField(ExlField_AirPlane.AnimResArgs).ToString());
        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }
        int res = int.Parse(_Line.GetRowField(ExlField_AirPlane.AnimResMaking).ToString());
        if (_ResGameObj == null || _ResGameObj.ResId != res)
        {
            if (_ResGameObj != null)
            {
                // The old model is destroyed before a new one is made, so only one route model
                // exists at a time.
                GameObject.DestroyImmediate(_ResGameObj.gameObject, true);
                _ResGameObj = null;
            }
            _ResGameObj = CreateResGameObj(res, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
        _MakingEnd = false;
        if (_AnimItemList.Count > 1)
        {
            Invoke("BeginMove", Random.Range(_BeginMinTime, _BeginMaxTime));
        }
        _Init = true;
        _CurrIndex = 0;
        _AnimType = 1;
    }

    /// <param name="planeId">飞机ID</param>
    public void PlayMakedPlane(int planeId)
    {
        // Delay ranges are not reread here. The model is rebuilt even when its res id is
        // unchanged, so it always starts from the first point. The route runs once, right away,
        // and PutAirPlane refreshes the placed planes afterwards.
        if (planeId <= 0)
            return;
        _Line = ExlDataMgr.AirPlane.GetRowById(planeId);
        if (_Line == null)
            return;
        //飞机停在什么地方
        InitList(_Line.GetRowField(ExlField_AirPlane.AnimResArgs).ToString());

        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }
        int res = int.Parse(_Line.GetRowField(ExlField_AirPlane.AnimResMaked).ToString());

        if (_ResGameObj == null || _ResGameObj.ResId != res)
        {
            if (_ResGameObj != null)
            {
                GameObject.DestroyImmediate(_ResGameObj.gameObject, true);
                _ResGameObj = null;
            }
            _ResGameObj = CreateResGameObj(res, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
        else if (_ResGameObj != null)//如果是相同的飞机则删除掉重建 这样会少一些麻烦！
        {
            GameObject.DestroyImmediate(_ResGameObj.gameObject, true);
            _ResGameObj = null;
            _ResGameObj = CreateResGameObj(res, _AnimItemList[0].Position, _AnimItemList[0].Scale, _AnimItemList[0].Rotation);
        }
        _MakingEnd = false;
        _CurrIndex = 0;
        if (_AnimItemList.Count > 1)
        {
            // _CurrIndex is set to 0 before BeginMove, so the first step goes to route point 1.
            BeginMove();
        }
        PutAirPlane();
        _Init = true;
        _AnimType = 2;
    }

    #region 新动画实现

    /// <summary>
    /// 摆飞机
    /// </summary>
    public void PutAirPlane()
    {
        // Slot lists are built on the first call only, from the AirPlaneType table.
        if (_AnimTypePointList == null)
            InitTypeConfig();
        for (int i = 0; i < Game.AirPlaneMgr.AirPlaneList.Count; i++)
        {
            //阵容的
            SetAirTypePoint(Game.AirPlaneMgr.AirPlaneList[i]);
        }
        // Lineup planes are fed first, then the planes from GetPlaneOnAC, and each is ranked into
        // its type's slots.
        List<PBItem> list = AirPlaneMgr.GetPlaneOnAC();
        for (int i = 0; i < list.Count; i++)
        {
            //飞机列表上
            SetAirTypePoint(list[i]);
        }
        // Every slot with a positive Res gets a model, reused when its ResId matches and replaced
        // otherwise; slots with Res 0 or less are skipped as they are.
        foreach (KeyValuePair<int, List<AnimPointPlane>> i in _AnimTypePointList)
        {
            foreach (AnimPointPlane p in i.Value)
            {
                if (p == null) continue;
                if (p.Res <= 0)
                    continue;
                if (p.ResMgr == null || p.ResMgr.ResId != p.Res)
                {
                    if (p.ResMgr != null)
                    {
                        GameObject.DestroyImmediate(p.ResMgr.gameObject, true);
                        p.ResMgr = null;
                    }
                    p.ResMgr = CreateResGameObj(p.Res, p.Position, p.Scale, p.Rotation);
                }
                p.ResMgr.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Loads the prefab once and caches it. The child is added under this object, given the res id
    /// and transform, and returned inactive for the caller to show; null comes back if the prefab
    /// or the child cannot be made.
    /// </summary>
    ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
    {
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirAnimResource", false, true, true) as GameObject;
        }
        if (prefab == null)
            return null;
        GameObject obj = NGUITools.AddChild(gameObject, prefab);
        if (obj == null)
        {
            return null;
        }
        ResourceMgr resMgr = obj.GetComponent<ResourceMgr>();
        resMgr.SetRes(resId);
        resMgr.transform.localPosition = localPos;
        resMgr.transform.localScale = localScale;
        resMgr.transform.localEulerAngles = localRotation;
        resMgr.gameObject.SetActive(false);
        return resMgr;
    }

    /// <summary>
    /// Rows with the same TypeID append to the same list, because InitTypeList reuses an existing
    /// key.
    /// </summary>
    void InitTypeConfig()
    {
        if (ExlDataMgr.AirPlaneType == null) return;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.AirPlaneType.GetRowCount(); i++)
        {
            row = ExlDataMgr.AirPlaneType.GetRowByIndex(i);
            if (row == null)
                continue;
            InitTypeList(int.Parse(row.GetRowField(ExlField_AirPlaneType.TypeID).ToString()), row.GetRowField(ExlField_AirPlaneType.Point).ToString());
        }
    }

    /// <summary>
    /// Ranks a plane into its type's slots, which are kept in descending level order. The same res
    /// at an equal or higher level ends the call, and the same res at a lower level is upgraded in
    /// place. Otherwise the plane takes the first slot whose level is not above its own, and lower
    /// slots shift down. Example: [5 A, 3 B, 0] with level 4 C gives [5 A, 4 C, 3 B]. Without an
    /// AirPlane row, res and type stay 0, and the type-0 list is used if it exists.
    /// </summary>
    void SetAirTypePoint(net_pb.PBItem item)
    {
        if (item == null || item.plane.plane_id <= 0)
            return;
        ExlRow exl = ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
        int num = ExlField_AirPlane.GetAirPlaneNum(item.plane.plane_id, item.plane.level);
        int level = item.plane.level;
        int res = 0;
        int type = 0;
        if (exl != null)
        {
            res = int.Parse(exl.GetRowField(ExlField_AirPlane.AnimResPut).ToString());
            type = int.Parse(exl.GetRowField(ExlField_AirPlane.PlaneType).ToString());
        }
        else
        {
            GameDebug.Log("飞机的模型ID" + item.plane.plane_id + " 序列ID " + item.plane.produce_id, "MyDebug=");
        }
        if (_AnimTypePointList == null || !_AnimTypePointList.ContainsKey(type))
        {
            return;
        }
        List<AnimPointPlane> list = _AnimTypePointList[type];
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null || list[i].Type != type)
                continue;
            if (list[i].Res == res && list[i].PlaneLv >= level)
            {
                return;
            }
            else if (list[i].Res == res && list[i].PlaneLv < level)
            {
                list[i].PlaneNum = num;
                list[i].PlaneLv = level;
                list[i].Res = res;
                break;
            }
            else if (list[i].PlaneLv <= level)
            {
                if (list[i].PlaneLv == level && list[i].Res > res)
                {
                    continue;
                }
                // If a lower slot already holds the same res, the entries after it move up one
                // place and the last slot's level is cleared, so the plane does not end up in two
                // slots.
                for (int j = list.Count - 1; j > i; j--)
                {
                    if (list[j].Res == res)
                    {
                        for (int f = j + 1; f < list.Count; f++)
                        {
                            list[f - 1].PlaneNum = list[f].PlaneNum;
                            list[f - 1].Res = list[f].Res;
                            list[f - 1].PlaneLv = list[f].PlaneLv;
                        }
                        list[list.Count - 1].PlaneLv = 0;
                        list[list.Count - 1].PlaneLv = 0;
                        list[list.Count - 1].PlaneLv = 0;
                        break;
                    }
                }
                // Shifts slots i through the second-to-last down one place, dropping the last
                // slot's contents, to free slot i.
                for (int j = list.Count - 1; j > i; j--)
                {
                    list[j].PlaneNum = list[j - 1].PlaneNum;
                    list[j].Res = list[j - 1].Res;
                    list[j].PlaneLv = list[j - 1].PlaneLv;
                }
                list[i].PlaneNum = num;
                list[i].PlaneLv = level;
                list[i].Res = res;
                break;
            }
        }
    }
    /// <summary>
    /// Writes every slot's type, transform, count and res to the Unity log.
    /// </summary>
    void Log()
    {
        foreach (KeyValuePair<int, List<AnimPointPlane>> i in _AnimTypePointList)
        {
            foreach (AnimPointPlane p in i.Value)
            {
                Debug.Log("type = " + p.Type + "   pos : " + p.Position + ";" + p.Scale + ";" + p.Rotation + "   num : " + p.PlaneNum + "   res : " + p.Res);
            }
        }
    }
    /// <summary>
    /// The list for the type is created on first use. Empty strings, "0" and malformed points from
    /// the ';' split are skipped, so a list holds only parsed points.
    /// </summary>
    void InitTypeList(int type, string args)
    {
        if (string.IsNullOrEmpty(args)) return;
        string[] split = args.Split(';');
        if (split == null) return;
        if (_AnimTypePointList == null)
        {
            _AnimTypePointList = new Dictionary<int, List<AnimPointPlane>>();
        }
        List<AnimPointPlane> alist = null;
        for (int i = 0; i < split.Length; i++)
        {
            if (!_AnimTypePointList.ContainsKey(type))
            {
                alist = new List<AnimPointPlane>();
                _AnimTypePointList.Add(type, alist);
            }
            else
            {
                alist = _AnimTypePointList[type];
            }
            AnimPointPlane anim = ParseTypeArgsPoint(split[i]);
            if (anim == null)
                continue;
            anim.Type = type;
            alist.Add(anim);
        }
    }

    /// <summary>
    /// A slot point is "scale:rotation:position", and each part goes to FString.GetVector2. Empty
    /// strings, "0" and any count other than three return null.
    /// </summary>
    AnimPointPlane ParseTypeArgsPoint(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
            return null;
        string[] items = itemArgs.Split(':');
        if (items == null || items.Length != 3)
        {
            return null;
        }

        AnimPointPlane anim = new AnimPointPlane();
        anim.Scale = FString.GetVector2(items[0]);
        anim.Rotation = FString.GetVector2(items[1]);
        anim.Position = FString.GetVector2(items[2]);
        return anim;
    }

    #endregion

    /// <summary>
    /// Because of the pre-increment, after a reset to 0 the first call returns point 1. Past the
    /// end it returns null, and BeginMove then does nothing.
    /// </summary>
    AnimItemPlane GetNextAnimItem()
    {
        if (_AnimItemList == null)
        {
            return null;
        }
        _CurrIndex++;
        if (_CurrIndex > _AnimItemList.Count - 1)
        {
            return null;
        }
        return _AnimItemList[_CurrIndex];
    }

    /// <summary>
    /// "2,5" gives 2 and 5. Empty strings or any other part count leave both at 0, so Random.Range
    /// returns 0 and the move starts at once.
    /// </summary>
    void SetTime(string stime, out float minTime, out float maxTime)
    {
        minTime = 0;
        maxTime = 0;
        if (string.IsNullOrEmpty(stime))
            return;
        string[] times = stime.Split(',');
        if (times == null || times.Length != 2)
            return;
        minTime = float.Parse(times[0]);
        maxTime = float.Parse(times[1]);
    } 

    //动画项解析
    void InitList(string sArge)
    {
        // Empty strings and "0" return before clearing, so the previous route stays in
        // _AnimItemList for the caller's count check.
        if (string.IsNullOrEmpty(sArge) || sArge == "0")
            return;
        string[] split = sArge.Split(';');
        if (split == null || sArge.Length <= 0)
        {
            return;
        }
        if (_AnimItemList == null)
        {
            _AnimItemList = new List<AnimItemPlane>();
        }
        // Cleared before refilling, so points from an earlier plane do not carry over.
        if (_AnimItemList.Count > 0)
        {
            _AnimItemList.Clear();
        }
        AnimItemPlane anim = null;
        for (int i = 0; i < split.Length; i++)
        {
            anim = GetAnimItem(split[i]);
            if (anim == null)
            {
                continue;
            }
            _AnimItemList.Add(anim);
        }
    }

    /// <summary>
    /// 动画通用解析
    /// </summary>
    /// <param name="itemArgs"></param>
    /// <returns></returns>
    AnimItemPlane GetAnimItem(string itemArgs)
    {
        // A route point is "speed:scale:rotation:position", for example a speed of 150 followed by
        // three vector strings. Any entry that does not split into exactly four parts is skipped.
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
            return null;
        string[] items = itemArgs.Split(':');
        if (items == null || items.Length != 4)
        {
            return null;
        }

        AnimItemPlane anim = new AnimItemPlane();
        anim.Speed = float.Parse(items[0]);
        anim.Scale = FString.GetVector2(items[1]);
        anim.Rotation = FString.GetVector2(items[2]);
        anim.Position = FString.GetVector2(items[3]);
        return anim;
    }
}
