/*
 * Plays a launch animation for newly built warships. When the game reports an added troop whose
 * ship row has this component's ShipType, it parses the row's animation path and spawns three
 * hidden copies of the row's resource at the path's first point. Update then launches the copies
 * one by one. PlayMakedWarShipFunction filters the event and resets the count, PlayMakedWarShip
 * builds the batch, and Update hands each object to its WarShipAnimControl at fixed real-time
 * intervals. The path list, batch list, launch index and remaining count are shared fields, so a
 * new event replaces the batch that is playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarShipAnim : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake, exposed through Intance.
    /// </summary>
    private static WarShipAnim _Intance;

    /// <summary>
    /// Ship type this instance answers to; troop events whose ship row has another type, or a type
    /// of 0 or less, are ignored.
    /// </summary>
    public int ShipType;

    /// <summary>
    /// Path points parsed from the ship row's AnimResArgs; item 0 is the spawn pose and later items
    /// are targets read by GetNextAnimItem.
    /// </summary>
    private List<AnimItemPlane> _AnimItemList;

    private ExlRow _Line;

    private bool _Init;

    /// <summary>
    /// Index in _AnimItemList last returned by GetNextAnimItem; it is reset to 0 per batch, so the
    /// first call yields item 1.
    /// </summary>
    private int _CurrIndex;

    private bool _MakingEnd;

    private int _AnimType;

    private GameObject prefab;

    /// <summary>
    /// Objects of the current batch, cleared when a new batch is built; Update launches them in
    /// list order.
    /// </summary>
    private List<ResourceMgr> AnimObjList = new List<ResourceMgr>();

    /// <summary>
    /// Index in AnimObjList of the next object to launch.
    /// </summary>
    private int _ObjIndex;

    /// <summary>
    /// Launches left in the batch; PlayMakedWarShip also uses it as the number of objects to
    /// create, so it must be reset before that call.
    /// </summary>
    private int animCount = 3;

    /// <summary>
    /// Every object created, across all batches; nothing here clears it.
    /// </summary>
    private List<ResourceMgr> totalObjList = new List<ResourceMgr>();

    private bool isBeginAnim;

    /// <summary>
    /// Seconds of real time between launches: with 3 objects the launches come at t, t+2.7 and
    /// t+5.4.
    /// </summary>
    private float delayTime = 2.7f;

    private int tempIndex;

    /// <summary>
    /// Real time at which the next launch may happen. It holds the last launch time plus delayTime,
    /// so a batch started within 2.7 s of the previous launch waits until then.
    /// </summary>
    private float nextTime;

    private void Awake()
    {
        WarShipAnim._Intance = this;
        // Paired with the removal in OnDestroy, so a destroyed component stops receiving troop
        // events.
        Singleton<Game>.Instance.BarracksTroopAddUpdate += new Game.OnS2CBarracksTroopAddUpdate(this.PlayMakedWarShipFunction);
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.BarracksTroopAddUpdate -= new Game.OnS2CBarracksTroopAddUpdate(this.PlayMakedWarShipFunction);
    }

    private void Update()
    {
        if (!this.isBeginAnim)
        {
            return;
        }
        if (this.animCount <= 0)
        {
            return;
        }
        // Time.realtimeSinceStartup ignores Time.timeScale, so launch spacing holds even when game
        // time is scaled or paused.
        if (Time.realtimeSinceStartup > this.nextTime)
        {
            this.nextTime = Time.realtimeSinceStartup + this.delayTime;
            if (this.AnimObjList != null && this.AnimObjList.Count > 0)
            {
                // This only starts the object's own tween; WarShipAnimControl moves the object and
                // later destroys it.
                WarShipAnimControl component = this.AnimObjList[this._ObjIndex].gameObject.gameObject.GetComponent<WarShipAnimControl>();
                if (component != null)
                {
                    component.BeginMove();
                }
                this._ObjIndex++;
                this.animCount--;
            }
            // Stops once the index passes the last object; with an empty list this is true at once
            // (0 > -1), which ends a batch that created nothing.
            if (this._ObjIndex > this.AnimObjList.Count - 1)
            {
                this.isBeginAnim = false;
            }
        }
    }

    public static WarShipAnim Intance
    {
        get
        {
            return WarShipAnim._Intance;
        }
    }

    /// <summary>
    /// Tweens the object at _ObjIndex toward the next path point, keeping its current z, and scales
    /// it to that point's Scale over the same duration. The finish message goes to this component's
    /// TweenPosCallWhenFinished.
    /// </summary>
    private void BeginMove()
    {
        AnimItemPlane nextAnimItem = this.GetNextAnimItem();
        if (nextAnimItem == null)
        {
            return;
        }
        if (this.AnimObjList.Count < 0)
        {
            return;
        }
        Vector3 vector = new Vector3(nextAnimItem.Position.x, nextAnimItem.Position.y, this.AnimObjList[this._ObjIndex].transform.localPosition.z);
        // Duration is the FMath.GetDis2DXY distance divided by Speed: 300 units at speed 150 take
        // 2 s, and a speed of 0 leaves the duration at 0.
        float num = 0f;
        if (nextAnimItem.Speed != 0f)
        {
            num = FMath.GetDis2DXY(this.AnimObjList[this._ObjIndex].transform.localPosition, vector) / nextAnimItem.Speed;
        }
        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(this.AnimObjList[this._ObjIndex].gameObject);
        tweenPosition.enabled = true;
        tweenPosition.from = this.AnimObjList[this._ObjIndex].transform.localPosition;
        tweenPosition.to = vector;
        tweenPosition.duration = num;
        tweenPosition.eventReceiver = base.gameObject;
        tweenPosition.callWhenFinished = "TweenPosCallWhenFinished";
        tweenPosition.ResetToBeginning();
        TweenScale tweenScale = UITweener.Begin<TweenScale>(this.AnimObjList[this._ObjIndex].gameObject);
        tweenScale.enabled = true;
        tweenScale.from = this.AnimObjList[this._ObjIndex].transform.localScale;
        tweenScale.to = nextAnimItem.Scale;
        tweenScale.duration = num;
        tweenScale.callWhenFinished = string.Empty;
        tweenScale.ResetToBeginning();
        tweenScale.eventReceiver = null;
        this.AnimObjList[this._ObjIndex].transform.localEulerAngles = nextAnimItem.Rotation;
        this.AnimObjList[this._ObjIndex].gameObject.SetActive(true);
        // Remembers which object was tweened, so the finish callback hides that object even if
        // _ObjIndex has moved on.
        this.tempIndex = this._ObjIndex;
    }

    /// <summary>
    /// Receives NGUI's callWhenFinished message by name. It hides the tweened object, counts it
    /// against animCount, and stops Update once the last index has been reached.
    /// </summary>
    private void TweenPosCallWhenFinished()
    {
        if (this.AnimObjList[this.tempIndex].gameObject != null)
        {
            this.AnimObjList[this.tempIndex].gameObject.SetActive(false);
        }
        this.animCount--;
        if (this._ObjIndex >= this.AnimObjList.Count - 1)
        {
            this.isBeginAnim = false;
        }
    }

    public void PlayMakedWarShipFunction(net_pb.S2CTroopInfo bInfo)
    {
        if (bInfo == null || bInfo.id <= 0)
        {
            return;
        }
        ExlRow rowById = ExlDataMgr.Ship.GetRowById(bInfo.id);
        if (rowById == null)
        {
            return;
        }
        // int.Parse throws a FormatException if the field is not an integer.
        int num = int.Parse(rowById.GetRowField(ExlField_Ship.ShipType).ToString());
        if (this.ShipType != num)
        {
            return;
        }
        if (num <= 0)
        {
            return;
        }
        CityOutSortMgr.Instance.InitShip(num);
        this.animCount = 3;
        this.isBeginAnim = true;
        this.PlayMakedWarShip(bInfo);
    }

    /// <summary>
    /// Rebuilds the batch from the ship row, taking the path from AnimResArgs and the resource id
    /// from AnimResMaked. It returns before touching AnimObjList when the path has no usable point.
    /// </summary>
    private void PlayMakedWarShip(net_pb.S2CTroopInfo bInfo)
    {
        if (bInfo == null || bInfo.id <= 0)
        {
            return;
        }
        this._Line = ExlDataMgr.Ship.GetRowById(bInfo.id);
        if (this._Line == null)
        {
            return;
        }
        this.InitList(this._Line.GetRowField(ExlField_Ship.AnimResArgs).ToString());
        if (this._AnimItemList == null || this._AnimItemList.Count < 1)
        {
            return;
        }
        int resId = int.Parse(this._Line.GetRowField(ExlField_Ship.AnimResMaked).ToString());
        if (this.AnimObjList.Count > 0)
        {
            this.AnimObjList.Clear();
        }
        // Creates animCount objects, all at path point 0 and hidden. The locals are null at the
        // start of each pass, so each pass creates a new object rather than reusing one.
        for (int i = 0; i < this.animCount; i++)
        {
            ResourceMgr resourceMgr = null;
            WarShipAnimControl warShipAnimControl = null;
            if (resourceMgr == null || resourceMgr.ResId != resId)
            {
                resourceMgr = this.CreateResGameObj(resId, this._AnimItemList[0].Position, this._AnimItemList[0].Scale, this._AnimItemList[0].Rotation);
            }
            if (warShipAnimControl == null && resourceMgr.gameObject != null)
            {
                warShipAnimControl = resourceMgr.gameObject.AddComponent<WarShipAnimControl>();
            }
            if (warShipAnimControl != null)
            {
                // Init sets up a move only when the path has exactly two points; with any other
                // count the control keeps zero positions and speed.
                warShipAnimControl.Init(this._AnimItemList);
            }
            if (this.AnimObjList != null)
            {
                this.AnimObjList.Add(resourceMgr);
            }
            if (this.totalObjList != null)
            {
                this.totalObjList.Add(resourceMgr);
            }
        }
        // Restarts the indices, so Update launches from the first object and GetNextAnimItem
        // starts at point 1.
        this._ObjIndex = 0;
        this._CurrIndex = 0;
        this.isBeginAnim = true;
        this._Init = true;
    }

    /// <summary>
    /// Instantiates the prefab as a child of this object and binds it to resId with the given pose;
    /// the prefab is loaded once and cached in prefab. The object starts inactive and shows only
    /// when its tween starts. Returns null if the prefab or the child cannot be made.
    /// </summary>
    private ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
    {
        if (this.prefab == null)
        {
            this.prefab = (GameAssetCache.LoadPrefab("Prefabs/Shipyard/WarShipAnimResource", false, true, true) as GameObject);
        }
        if (this.prefab == null)
        {
            return null;
        }
        GameObject gameObject = NGUITools.AddChild(base.gameObject, this.prefab);
        if (gameObject == null)
        {
            return null;
        }
        ResourceMgr component = gameObject.GetComponent<ResourceMgr>();
        component.SetRes(resId, 0, EResourceState.E_None);
        component.transform.localPosition = localPos;
        component.transform.localScale = localScale;
        component.transform.localEulerAngles = localRotation;
        component.gameObject.SetActive(false);
        return component;
    }

    /// <summary>
    /// Pre-increments before reading: with two points and _CurrIndex 0, the first call returns item
    /// 1, and the next call makes the index 2, which is past the end, so it returns null.
    /// </summary>
    private AnimItemPlane GetNextAnimItem()
    {
        if (this._AnimItemList == null)
        {
            return null;
        }
        this._CurrIndex++;
        if (this._CurrIndex > this._AnimItemList.Count - 1)
        {
            return null;
        }
        return this._AnimItemList[this._CurrIndex];
    }

    /// <summary>
    /// Parses a ';'-separated list of points into _AnimItemList, clearing the list and reusing it.
    /// A null, empty or "0" argument returns early and leaves the previous list in place. Empty
    /// entries, such as the one after a trailing ';', and malformed entries are skipped, so "a;b;"
    /// yields at most two points.
    /// </summary>
    private void InitList(string sArge)
    {
        if (string.IsNullOrEmpty(sArge) || sArge == "0")
        {
            return;
        }
        string[] array = sArge.Split(new char[]
        {
            ';'
        });
        if (array == null || sArge.Length <= 0)
        {
            return;
        }
        if (this._AnimItemList == null)
        {
            this._AnimItemList = new List<AnimItemPlane>();
        }
        if (this._AnimItemList.Count > 0)
        {
            this._AnimItemList.Clear();
        }
        for (int i = 0; i < array.Length; i++)
        {
            if (!string.IsNullOrEmpty(array[i]))
            {
                AnimItemPlane animItem = this.GetAnimItem(array[i]);
                if (animItem != null)
                {
                    this._AnimItemList.Add(animItem);
                }
            }
        }
    }

    /// <summary>
    /// Each point has exactly four ':'-separated fields, in the order speed, scale, rotation,
    /// position; any other count drops the point. float.Parse uses the current culture and throws
    /// on text it cannot read.
    /// </summary>
    private AnimItemPlane GetAnimItem(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
        {
            return null;
        }
        string[] array = itemArgs.Split(new char[]
        {
            ':'
        });
        if (array == null || array.Length != 4)
        {
            return null;
        }
        return new AnimItemPlane
        {
            Speed = float.Parse(array[0]),
            Scale = FString.GetVector2(array[1]),
            Rotation = FString.GetVector2(array[2]),
            Position = FString.GetVector2(array[3])
        };
    }
}
