/*
 * Moves an animated sprite along the route of walk rows with WalkID 42, going spot to spot by each
 * row's LinkID at the walk-people base speed plus the row's SpeedAdd. Update runs two states:
 * EMOVE steps toward the target while CityMainManager.Instance.CanGetGift is true, and reaching a
 * spot whose isStand is other than 0 or -1 switches to ESTAND, showing GiftObject and playing its
 * tween. That tween's finish calls letItFly, which aims _LinkData at the next route row and lets
 * UpdateStand start the next leg. Init must run first, since it builds walkLineList and
 * _PeopleData.
 */
using UnityEngine;
using System.Collections.Generic;
public class RewardHelicopter : MonoBehaviour {

    public GameObject GiftObject;

    private Vector3 from;
    private Vector3 to;
    private float delayMoveTime;
    private ExlRow _PeopleData;
    private ExlRow _CurrData;
    private ExlRow _LinkData;
    private EWalkStateType _CurrState;
    private ResourceMgr _ResourceMgr;
    public bool isCanFly = true;

    private float Speed = 30;
    private bool mShouldStart;
    private float _CurrStandTime;
    private Vector3 _FromPos;
    private Vector3 _ToPos;
    /// <summary>
    /// A negative value means the base speed is not loaded yet; StartWalkTo reads it once from
    /// _PeopleData.
    /// </summary>
    private float _InitSpeed = -10;
    private bool _NeedSetRes=false;
    private Transform _BackGroudTrans;
    private float targetZZ = 0f;

    private List<ExlRow> walkLineList;
    private ResourceSortLayer layer;
    private Vector3 initVec = Vector3.zero;
    /// <summary>
    /// One shared instance, so the Contains check in UpdateMove adds it to the tween only once; it
    /// reaches letItFly through CityMainManager.Instance.rewardHelicopter.
    /// </summary>
    EventDelegate onGiftFinish = new EventDelegate(() =>
    {
        CityMainManager.Instance.rewardHelicopter.letItFly();
    });
    Vector3 giftV = Vector3.zero;
    private bool isCanDrop = true;
    private void Awake()
    {
        initVec = this.GiftObject.transform.localPosition;
    }
    public void Init()
    {
        this.gameObject.SetActive(true);
        walkLineList = new List<ExlRow>();
        ExlRow _LineData = null;
        // Route rows are kept in table order, and setToStandPos and letItFly rely on that order
        // when they pick a stand row and the row after it.
        for (int i = 0; i < ExlDataMgr.Walk.GetRowCount(); i++)
        {
            _LineData = ExlDataMgr.Walk.GetRowByIndex(i);
            if ((int)_LineData.GetRowField(ExlField_Walk.WalkID) == 42)
            {
                walkLineList.Add(_LineData);
            }
        }
        this.GiftObject.transform.localPosition = initVec;
        this.GiftObject.gameObject.SetActive(false);

        // Clearing the link makes the first StartWalkTo look it up from the first route row
        // instead of reusing an old target.
        _LinkData = null;
        Active = true;
        if (walkLineList == null || walkLineList.Count == 0)
        {
            return;
        }
        int id = ExlField_WalkPeople.GetWalkPeopleId(42);
        _PeopleData = ExlDataMgr.WalkPeople.GetRowById(id);
        _CurrData = walkLineList[0];
        this.GiftObject.GetComponent<TweenPosition>().ResetToBeginning();
        if (_CurrData != null)
        {
            targetZZ = 100f;
            Vector2 point = GetSpotPoint(walkLineList[0]);
            this.transform.localPosition = new Vector3(point.x, point.y, targetZZ);
            StartWalkTo(_CurrData);
        }
    }

    /// <summary>
    /// Parses CoordinateX and CoordinateY through their string form; a null row gives (0, 0), and a
    /// non-numeric field makes float.Parse throw.
    /// </summary>
    Vector2 GetSpotPoint(ExlRow line)
    {
        Vector2 result = Vector2.zero;
        if (line != null)
        {
            result.x = float.Parse(line.GetRowField(ExlField_Walk.CoordinateX).ToString());
            result.y = float.Parse(line.GetRowField(ExlField_Walk.CoordinateY).ToString());
        }
        return result;
    }

    //走到某处
    public void StartWalkTo(ExlRow row)
    {
        // If _LinkData is already set, as letItFly does, it is the target; otherwise the target
        // comes from the LinkID of row. With no link, the leg ends where it starts and the object
        // is deactivated. Example: base speed 20 and SpeedAdd 5 give Speed 25.
        _FromPos = transform.localPosition;
        if (_LinkData == null)
        {
            _LinkData = GetLinkRow(row.GetRowField(ExlField_Walk.LinkID).ToString());
        }
        if (_LinkData == null)
        {
            _ToPos = _FromPos;
            gameObject.SetActive(false);
        }
        else
        {
            Vector2 point = GetSpotPoint(_LinkData);
            _ToPos = new Vector3(point.x, point.y, targetZZ);
        }

        if (_InitSpeed < 0)
        {
            _InitSpeed = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.Speed).ToString());
        }
        Speed = _InitSpeed + float.Parse(row.GetRowField(ExlField_Walk.SpeedAdd).ToString());
        // SetRes must run before WalkTo, because on the first leg it creates the _ResourceMgr that
        // WalkTo reads.
        SetRes(_CurrState, _FromPos, _ToPos);
        this.WalkTo(_FromPos, _ToPos, Speed);
        _CurrState = EWalkStateType.EMOVE;
        mShouldStart = true;
    }

    /// <summary>
    /// Uses only the first comma-separated value, so "17,3" looks up the walk row with SpotID 17
    /// across the whole Walk table, not just the route; empty or "0" means no link.
    /// </summary>
    ExlRow GetLinkRow(string str)
    {
        if (string.IsNullOrEmpty(str) || str == "0")
            return null;
        string[] Values = str.Split(',');
        if (Values.Length < 1)
            return null;
        ExlRow _LinkData = null;
        for (int i = 0; i < ExlDataMgr.Walk.GetRowCount(); i++)
        {
            _LinkData = ExlDataMgr.Walk.GetRowByIndex(i);
            if ((int)_LinkData.GetRowField(ExlField_Walk.SpotID) == int.Parse(Values[0]))
                return _LinkData;
        }
        return _LinkData;
    }

    void SetRes(EWalkStateType state, Vector3 fromPos, Vector3 toPos)
    {
        // While the resource object is inactive, the sprite and direction stay unchanged and only
        // _NeedSetRes is set.
        if (_ResourceMgr != null)
        {
            if (!_ResourceMgr.gameObject.activeSelf)
            {
                _NeedSetRes = true;
                return;
            }
        }

        int resId = 0;
        resId = GetMoveResId(fromPos, toPos);
        if (_ResourceMgr == null)
        {
            _ResourceMgr = ResourceAddMgr.AddRes(gameObject, resId, 0);
        }
        else
            _ResourceMgr.SetRes(resId, 0);
        Vector3 dir = FResourceDir.RightDir;
        // Moving toward larger x selects LeftDir; equal or smaller x keeps RightDir.
        if (toPos.x > fromPos.x)
        {
            dir = FResourceDir.LeftDir;
        }
        _ResourceMgr.SetDir(dir);
    }
    int GetMoveResId(Vector3 fromPos, Vector3 toPos)
    {
        int res = 0;
        // Upward movement uses ResId1; level or downward movement uses ResId2.
        if (toPos.y > fromPos.y)
        {
            res = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId1).ToString());
        }
        else
        {
            res = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId2).ToString());
        }
        return res;
    }

    public void WalkTo(Vector3 from, Vector3 to, float Speed)
    {
        this.from = from;
        this.to = to;
        this.Speed = Speed;
        if (!_ResourceMgr.gameObject.activeSelf)
            _ResourceMgr.gameObject.SetActive(true);
    }


    // Update is called once per frame
    void Update()
    {
        if (!mShouldStart) return;
        switch (_CurrState)
        {
            case EWalkStateType.EMOVE:
                UpdateMove();
                break;
            case EWalkStateType.ESTAND:
                isCanDrop = true;
                UpdateStand();
                break;
        }
    }
    private void UpdateMove()
    {
        if (!mShouldStart) return;
        // While CanGetGift is false the sprite holds still; RewardUI sets it once the countdown is
        // within its helicopter time.
        if (!CityMainManager.Instance.CanGetGift)
        {
            return;
        }

        Vector3 offset = to - transform.localPosition;
        Vector3 dir = offset.normalized;
        Vector3 speed = dir * Speed * Time.deltaTime;
        transform.localPosition = transform.localPosition + speed;
        float standTime = -1;
        if (_LinkData != null)
            standTime = (float)_LinkData.GetRowField(ExlField_Walk.isStand);
        // Arrival means the remaining distance is shorter than this frame's step, or the step is
        // zero because the sprite already sits on the target. Example: Speed 30 and a 0.02 s frame
        // give a 0.6 step, so it arrives once within 0.6 units, without snapping to the exact
        // target.
        if ((to - transform.localPosition).magnitude < (speed.magnitude) || speed == Vector3.zero)
        {

            if (_LinkData == null)
            {
                return;
            }
            _CurrData = _LinkData;
            _LinkData = null;

            // A stand time of 0 or -1 passes the spot without stopping and clears
            // RewardMgr.isStop.
            if (standTime == -1 || standTime == 0)
            {
                Game.RewardMgr.isStop = false;
                _CurrState = EWalkStateType.EMOVE;
                StartWalkTo(_CurrData);
            }
            else
            {
                // UpdateStand leaves only when isCanFly is true, which letItFly sets, and letItFly
                // also marks the stand time as elapsed.
                isCanFly = false;
                _CurrStandTime = 0;
                delayMoveTime = standTime;
                _CurrState = EWalkStateType.ESTAND;
                GiftObject.gameObject.SetActive(true);
                TweenPosition tween = GiftObject.GetComponent<TweenPosition>();

                if (!tween.onFinished.Contains(onGiftFinish))
                {
                    tween.onFinished.Add(onGiftFinish);
                }

                tween.Play();
                giftV = GiftObject.transform.localPosition;
            }
        }
    }
    /// <summary>
    /// Skips the flight: places the sprite at the first route row with isStand above 0, keeping z,
    /// and enters ESTAND with the stand time already elapsed, so letItFly sends it on at once.
    /// isCanDrop is cleared so no tween reset happens, and the gift is left hidden.
    /// </summary>
    public void setToStandPos()
    {
        for (int i = 0; i < walkLineList.Count; i++)
        {
            if ((float)walkLineList[i].GetRowField(ExlField_Walk.isStand) > 0)
            {
                _LinkData = walkLineList[i];
                break;
            }
        }
        transform.localPosition = new Vector3((float)_LinkData.GetRowField(ExlField_Walk.CoordinateX), (float)_LinkData.GetRowField(ExlField_Walk.CoordinateY), transform.localPosition.z);
        float standTime = -1;
        if (_LinkData != null)
            standTime = (float)_LinkData.GetRowField(ExlField_Walk.isStand);

        isCanFly = false;
        _CurrStandTime = 0;
        delayMoveTime = standTime;
        _CurrStandTime = delayMoveTime;
        mShouldStart = true;
        _CurrState = EWalkStateType.ESTAND;
        GiftObject.gameObject.SetActive(true);
        isCanDrop = false;
        giftV = GiftObject.transform.localPosition;
        CityMainManager.Instance.CanGetGift = true;
        GiftObject.SetActive(false);
        Game.RewardMgr.isStop = true;
        CityMainManager.CanGetGiftFunc();
    }
    /// <summary>
    /// Points _LinkData at the row after the first stand row, so the next StartWalkTo skips the
    /// LinkID lookup. Example: route A, B (stand), C heads to C.
    /// </summary>
    public void letItFly()
    {
        for (int i = 0; i < walkLineList.Count; i++)
        {
            if ((float)walkLineList[i].GetRowField(ExlField_Walk.isStand) > 0)
            {
                _LinkData = walkLineList[i + 1];
                break;
            }
        }
        isCanFly = true;
        // Marks the stand time as elapsed so UpdateStand departs on its next frame.
        _CurrStandTime = delayMoveTime;
    }
    bool isDroping = false;
    private void UpdateStand()
    {
        if (!mShouldStart) return;

        if (isCanDrop && !isDroping)
        {
            this.GiftObject.GetComponent<TweenPosition>().ResetToBeginning();
            isCanDrop = false;
            isDroping = true;
        }
        _CurrStandTime += Time.deltaTime;
        if (_CurrStandTime >= delayMoveTime && isCanFly)
        {
            // Clearing mShouldStart pauses Update until StartWalkTo sets it again.
            mShouldStart = false;
            StartWalkTo(_CurrData);
        }
    }
    /// <summary>
    /// Hides the gift, notifies CityMainManager and clears isDroping so the next stand can reset
    /// the tween again.
    /// </summary>
    public void GiftTweenFinish()
    {
        this.GiftObject.gameObject.SetActive(false);
        CityMainManager.CanGetGiftFunc();
        isDroping = false;
        Game.RewardMgr.isStop = true;
    }
    /// <summary>
    /// The setter pushes the value to the resource manager and this GameObject, changing each only
    /// when it differs; the getter reflects this GameObject alone.
    /// </summary>
    public bool Active
    {
        set
        {
            if (_ResourceMgr != null)
            {
                if (_ResourceMgr.Active != value)
                    _ResourceMgr.Active = value;
            }
            if (this.gameObject.activeSelf != value)
                this.gameObject.SetActive(value);
        }
        get
        {
            return this.gameObject.activeSelf;
        }
    }
}
