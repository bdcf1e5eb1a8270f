/*
 * Plays a path animation for a CV entry when the server event reports its id. The id's row is read
 * from the CV data table, and its AnimResArgs string is parsed into a list of waypoints. A
 * resource object is created, or reused if its resource id matches, and moved through the
 * waypoints with NGUI position and scale tweens. Each finished position tween calls back to start
 * the next leg through _CurrIndex, and the object is hidden after the last leg. The event handler
 * is attached only while the component is enabled, and the static Intance is whichever instance
 * ran Awake last.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CVBaseAnim : MonoBehaviour
{
    private static CVBaseAnim _Intance;

    public static CVBaseAnim Intance
    {
        get { return _Intance; }
    }

    private List<AnimItemPlane> _AnimItemList;
    private ExlRow _Line;
    private ResourceMgr _ResGameObj;

    private bool _Init;
    private int _CurrIndex;

    private void Awake()
    {
        _Intance = this;
    }

    // Use this for initialization
    private void Start()
    {
    }

    void OnEnable()
    {
        // Attaching here and detaching in OnDisable means only an enabled component receives the
        // server event.
        Singleton<Game>.Instance.S2CGetCVEvent += PlayAddCVBaseFunction;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent -= PlayAddCVBaseFunction;
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Template prefab, loaded on the first CreateResGameObj call and reused after that.
    /// </summary>
    private GameObject prefab;

    /// <summary>
    /// Advances to the next waypoint and tweens from the current local position to it. Duration is
    /// distance divided by Speed, so a distance of 50 at speed 10 gives 5 seconds for both position
    /// and scale. A Speed of 0 gives duration 0.
    /// </summary>
    private void BeginMove()
    {
        var animItem = GetNextAnimItem();
        if (animItem == null)
        {
            return;
        }
        // Keeps the object's current z, so only x and y move.
        Vector3 endPos = new Vector3(animItem.Position.x, animItem.Position.y, _ResGameObj.transform.localPosition.z);
        float duration = 0;
        if (animItem.Speed!=0)
        {
            duration = FMath.GetDis2DXY(_ResGameObj.transform.localPosition, endPos)/animItem.Speed;
        }
        var tweenPos = UITweener.Begin<TweenPosition>(_ResGameObj.gameObject);
        tweenPos.enabled = true;
        tweenPos.from = _ResGameObj.transform.localPosition;
        tweenPos.to = endPos;
        tweenPos.duration = duration;
        // Only the position tween reports back, so each leg triggers exactly one
        // TweenPosCallWhenFinished. The scale tween below gets no receiver.
        tweenPos.eventReceiver = gameObject;
        tweenPos.callWhenFinished = "TweenPosCallWhenFinished";
        tweenPos.ResetToBeginning();

        var tweenScale = UITweener.Begin<TweenScale>(_ResGameObj.gameObject);
        tweenScale.enabled = true;
        tweenScale.from = _ResGameObj.transform.localScale;
        tweenScale.to = animItem.Scale;
        tweenScale.duration = duration;
        tweenScale.callWhenFinished = string.Empty;
        tweenScale.ResetToBeginning();
        tweenScale.eventReceiver = null;

        // Rotation jumps at the start of the leg instead of being tweened.
        _ResGameObj.transform.localEulerAngles = animItem.Rotation;
        _ResGameObj.gameObject.SetActive(true);
    }

    void TweenPosCallWhenFinished()
    {
        // The path ends once the last index has been reached. With 3 waypoints, index 0 is the
        // start, legs run to 1 and then 2, and after arriving at 2 the object is hidden.
        if (_CurrIndex >= _AnimItemList.Count - 1)
        {
            _ResGameObj.gameObject.SetActive(false);
            return;
        }
        BeginMove();
    }

    void Update()
    {
    }

    //服务器在给科技Id的时候顺带会修改该id对应的制作动画
    public void PlayAddCVBaseFunction(int cvId)
    {
        // Non-positive ids are ignored before CityOutSortMgr.InitCV runs.
        if (cvId <= 0)
        {
            return;
        }

        CityOutSortMgr.Instance.InitCV();
        PlayMakedCVBase(cvId);
    }

    // 根据上一个动画播放后的科技Id得到其对应的制作动画
    public void PlayMakedCVBase(int cvId)
    {
        if (cvId <= 0)
        {
            return;
        }
        // If no row matches the id, nothing is changed, and any animation already running carries
        // on.
        _Line = ExlDataMgr.CVData.GetRowById(cvId);
        if (_Line == null)
        {
            return;
        }

        string sArgs = _Line.GetRowField(ExlField_CVData.AnimResArgs).ToString();
        InitList(sArgs);

        // Returns here when the argument string is empty, "0", or has no valid entries. Any
        // existing resource object is left as it is.
        if (_AnimItemList == null || _AnimItemList.Count < 1)
        {
            return;
        }

        // int.Parse throws if this field is not integer text.
        int resId = int.Parse(_Line.GetRowField(ExlField_CVData.AnimResMaked).ToString());
        // The existing object is kept when its resource id matches. Otherwise it is destroyed and
        // a new one is built at the first waypoint.
        if (_ResGameObj == null || _ResGameObj.ResId != resId)
        {
            if (_ResGameObj != null)
            {
                DestroyImmediate(_ResGameObj.gameObject, true);
                _ResGameObj = null;
            }
            _ResGameObj = CreateResGameObj(resId, _AnimItemList[0].Position, _AnimItemList[0].Scale,
                                                        _AnimItemList[0].Rotation);
        }

        // Resets the object to the first waypoint even when it is reused, so a replay starts from
        // the beginning.
        _ResGameObj.transform.localPosition = _AnimItemList[0].Position;
        _ResGameObj.transform.localScale = _AnimItemList[0].Scale;
        _ResGameObj.transform.localEulerAngles = _AnimItemList[0].Rotation;

        _CurrIndex = 0;
        // With a single waypoint no tween runs, and BeginMove, the only place the object is
        // activated, is never called.
        if (_AnimItemList.Count > 1)
        {
            BeginMove();
        }

        _Init = true;
    }

    /// <summary>
    /// Instantiates the prefab as a child of this object with NGUITools.AddChild, then sets the
    /// resource and transform on its ResourceMgr. The object is returned inactive. Returns null
    /// when the prefab fails to load or the child is not created.
    /// </summary>
    private ResourceMgr CreateResGameObj(int resId, Vector3 localPos, Vector3 localScale, Vector3 localRotation)
    {
        if (prefab == null)
            prefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirAnimResource", false, true, true) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject temp = NGUITools.AddChild(gameObject, prefab);
        if (temp == null)
        {
            return null;
        }

        ResourceMgr resMgr = temp.GetComponent<ResourceMgr>();
        resMgr.SetRes(resId, 0, EResourceState.E_None);
        resMgr.transform.localPosition = localPos;
        resMgr.transform.localScale = localScale;
        resMgr.transform.localEulerAngles = localRotation;
        resMgr.gameObject.SetActive(false);

        return resMgr;
    }

    private AnimItemPlane GetNextAnimItem()
    {
        if (_AnimItemList == null)
        {
            return null;
        }
        // The index is incremented before the bounds check, so after the last waypoint it rests
        // one past the end.
        _CurrIndex++;
        if (_CurrIndex > _AnimItemList.Count - 1)
        {
            return null;
        }
        return _AnimItemList[_CurrIndex];
    }

    /// <summary>
    /// Entries are separated by ';', and each entry holds four ':'-separated fields. An empty or
    /// "0" string clears the list, so the caller's count check stops playback.
    /// </summary>
    private void InitList(string sArge)
    {
        if (string.IsNullOrEmpty(sArge) || sArge == "0")
        {
            if (_AnimItemList != null)
            {
                _AnimItemList.Clear();
            }
            return;
        }
        string[] sAnimItemList = sArge.Split(';');
        if (sAnimItemList == null || sArge.Length <= 0)
        {
            return;
        }
        if (_AnimItemList == null)
        {
            _AnimItemList = new List<AnimItemPlane>();
        }
        // The same list object is cleared and refilled on every call.
        if (_AnimItemList.Count > 0)
        {
            _AnimItemList.Clear();
        }
        AnimItemPlane item = null;
        for (int i = 0; i < sAnimItemList.Length; i++)
        {
            item = GetAnimItem(sAnimItemList[i]);
            if (item == null)
            {
                continue;
            }
            _AnimItemList.Add(item);
        }
    }

    private AnimItemPlane GetAnimItem(string itemArgs)
    {
        if (string.IsNullOrEmpty(itemArgs) || itemArgs == "0")
        {
            return null;
        }
        // Field order is speed, scale, rotation, position, and the last three are read by
        // FString.GetVector2. Entries without exactly four fields are skipped, and float.Parse
        // throws on speed text that is not a number.
        string[] item = itemArgs.Split(':');
        if (item == null || item.Length != 4)
        {
            return null;
        }
        AnimItemPlane animItem = new AnimItemPlane();
        animItem.Speed = float.Parse(item[0]);
        animItem.Scale = FString.GetVector2(item[1]);
        animItem.Rotation = FString.GetVector2(item[2]);
        animItem.Position = FString.GetVector2(item[3]);
        return animItem;
    }
}
