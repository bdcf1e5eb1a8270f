/*
 * Drives one ambient walker that hops between spots defined in spreadsheet-style walk rows. Init
 * loads the walker's people row, places it on a starting spot and calls StartWalkTo, which
 * randomly picks standing or moving, and one linked row as the next target. Update then runs
 * UpdateMove or UpdateStand, and each of them calls StartWalkTo again when it finishes, so the
 * walker keeps following links until a row has none. mShouldStart gates every frame step and is
 * cleared before each StartWalkTo call, which sets it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class WalkingPeopleController : MonoBehaviour
{
    /// <summary>
    /// A negative value in the three fields below marks it as not yet loaded; the table value is
    /// read only on first use, so an inspector value of zero or more overrides the table.
    /// </summary>
    public EventDelegate OnWalkFinished;
	public float  Speed = 20.0f;
    public int WalkType;
    public float _StandTime = 0;
    
    public Vector3  from;
	public Vector3  to;

    public float _InitSpeed = -10;
    public float _StandTime1 = -10;
    public float _StandTime2 = -10;

    private ExlRow _PeopleData;
    private ExlRow _CurrData;
    private ExlRow _LinkData;
    private EWalkStateType _CurrState;
    private ResourceMgr _ResourceMgr;
    private bool mShouldStart = false;
    
    private float _CurrStandTime = 0;
    private int _CurrUpdateDepthFram ;
    private int _UpdateDepthFram ;

    private int _UpdateWidget = 1;
    private Vector3 _FromPos;
    private Vector3 _ToPos;
    private EWalkPeopleStand _CurrStandType;
    private bool _NeedSetRes = false;
    private Transform _BackGroudTrans;
    private bool isRotate = false;
    Vector3 fromAngle = Vector3.zero;
    Vector3 toAngle = Vector3.zero;

    private ResourceSortLayer layer;
    
    /// <summary>
    /// Z depth given to target positions: 100 for walk type 42, otherwise 110 (set in Init).
    /// </summary>
    private float targetZZ ; 

    public void StartWalkTo(ExlRow row)
    {
       
        if (row == null)
        {
            return;
        }
        // _LinkData is reused when it is already set, so after a stand the walker heads to the
        // same target it had before standing.
        mShouldStart = true;
        _CurrState = GetRandomState();
        if (_LinkData == null)
        {
            _LinkData = GetRandomLinkRow(row.GetRowField(ExlField_Walk.LinkID).ToString());
            
           
        }

        // With no link, the target equals the start, so a stand picks the downward-facing frame
        // and a move arrives on its first frame.
        _FromPos = transform.localPosition;
        if (_LinkData == null)
        {
            _ToPos =  _FromPos ;
        }
        else
        {
            Vector2 nextPos = ExlField_Walk.GetSpotPoint(int.Parse(_LinkData.GetRowField(ExlField_Walk.SpotID).ToString()));
            _ToPos = new Vector3(nextPos.x, nextPos.y, targetZZ);
            
        }

        string rotate = row.GetRowField(ExlField_Walk.Rotate).ToString();
        // Only a three-part value such as "0,90,0" enables rotation; isRotate is not cleared here,
        // only on arrival in UpdateMove.
        string[] str = rotate.Split(',');
        if (str.Length == 3)
        { 
            isRotate =true;
            toAngle = new Vector3(float.Parse(str[0]), float.Parse(str[1]), float.Parse(str[2]));
        }
            

        
        if (_CurrState == EWalkStateType.ESTAND)
        {
            BeginStand();
            SetRes(_CurrState, _FromPos, _ToPos,rotate);
            return;
        }

        SetRes(_CurrState, _FromPos, _ToPos, rotate);

        if (_InitSpeed < 0)
        {
            // Speed is the table's base plus the row's SpeedAdd, e.g. base 20 and add 5 give 25
            // units per second.
            _InitSpeed = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.Speed).ToString());
        }
        Speed = _InitSpeed + float.Parse(row.GetRowField(ExlField_Walk.SpeedAdd).ToString());
        WalkTo(_FromPos, _ToPos, Speed);
        return;
        
    }

    void SetRes(EWalkStateType state, Vector3 fromPos, Vector3 toPos,string isrotate)
    {
        // If the resource manager exists but is inactive, the frame and facing are not changed and
        // only _NeedSetRes is flagged.
        if (_ResourceMgr != null &&  !_ResourceMgr.gameObject.activeSelf)
        {
            _NeedSetRes = true;
            return;
        }
        int resId = 0;
        if (state == EWalkStateType.ESTAND)
        {
            resId = GetStandResId(_CurrStandType, fromPos, toPos);
        }
        else
        {
            resId = GetMoveResId(fromPos, toPos);
        }
        if (_ResourceMgr == null)
        {
            _ResourceMgr = ResourceAddMgr.AddRes(gameObject, resId);

        }
        else
        {
            _ResourceMgr.SetRes(resId);
        }
        // A rotate field of exactly "0" leaves the facing unchanged; any other value, including an
        // empty one, sets it.
        if (isrotate == "0")
        {
            
            return;
        }

        // Moving right (target x greater than start x) selects LeftDir; otherwise RightDir,
        // including when x is unchanged.
        Vector3 display = FResourceDir.RightDir;
        if (toPos.x > fromPos.x)
        {
            display = FResourceDir.LeftDir;
        }
        _ResourceMgr.SetDir(display);
        return;
        
    }

    int GetStandResId(EWalkPeopleStand standType, Vector3 fromPos, Vector3 toPos)
    {
        // Stand types 1 and 2 use ResId3/4 and ResId5/6; the first of each pair is used when the
        // target is higher in y. Any other stand type returns 0.
        int resId = 0;
        if (standType == EWalkPeopleStand.ESTAND1)
        {
            if (toPos.y > fromPos.y)
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId3).ToString());
            }
            else
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId4).ToString());
            }
        }
        else if (standType == EWalkPeopleStand.ESTAND2)
        {
            if (toPos.y > fromPos.y)
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId5).ToString());
            }
            else
            {
                resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId6).ToString());
            }
        }
        return resId;
    }

    int GetMoveResId(Vector3 fromPos, Vector3 toPos)
    {
        int resId = 0;
        // ResId1 is used when moving up in y, ResId2 otherwise, including purely horizontal moves.
        if (toPos.y > fromPos.y)
        {
            resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId1).ToString());
        }
        else
        {
            resId = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.ResId2).ToString());
        }
        return resId;
    }

    void BeginStand()
    {
        if(_StandTime1 < 0 )
        {
            _StandTime1 = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandTime1).ToString());
        }
        if (_StandTime2 < 0 )
        {
            _StandTime2 = float.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandTime2).ToString());
        }
        // The stand duration comes from the chosen stand type, and the elapsed timer restarts at
        // zero for UpdateStand.
        _CurrStandType = GetRandomStandType();
        if (_CurrStandType == EWalkPeopleStand.ESTAND1)
        {
            _StandTime = _StandTime1;
        }
        else
        {
            _StandTime = _StandTime2;
        }
        _CurrStandTime = 0;
    }

    EWalkStateType GetRandomState()
    {
        int profit = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.StandPro).ToString());
        // Range on ints excludes the upper bound, so pro is 1 to 10000 and StandPro acts as a
        // chance in ten-thousandths: 2500 stands 25% of the time, 0 never stands, 10000 or more
        // always stands.
        int  pro = UnityEngine.Random.Range(1, 10001);
        if (profit >= pro)
        {
            return EWalkStateType.ESTAND;
        }
        return EWalkStateType.EMOVE;
    }

    EWalkPeopleStand GetRandomStandType()
    {
        // Half of the values 1 to 10000 fall at or below 5000, so each stand type has an even
        // chance.
        int pro = UnityEngine.Random.Range(1, 10001);
        if (pro <= 5000)
        {
            return EWalkPeopleStand.ESTAND1;
        }
        else
        {
            return EWalkPeopleStand.ESTAND2;
        }
    }

    public void WalkTo(Vector3 from, Vector3 to, float Speed = 20.0f)
    {
        this.from = from;
        this.to = to;
        this.Speed = Speed;
        // Expects _ResourceMgr to be set; StartWalkTo calls SetRes first, which creates it when
        // missing.
        if (!_ResourceMgr.gameObject.activeSelf)
        {
            _ResourceMgr.gameObject.SetActive(true);
        }
        
       
    }
    public void StopWalking()
    {
        mShouldStart = false;
    }
    public void StartWalking()
    {
        mShouldStart = true;
    }
    void OnDisable()
    {
        StopWalking();
    }
    void OnEnable()
    {
        StartWalking();
    }
    void Awake()
    {
    }

    Transform BackGroudTrans
    {
        get
        {
            // Looked up by name once and cached; later calls reuse the cached transform.
            if (_BackGroudTrans == null)
            {
                _BackGroudTrans = GameObject.Find("CityBackground").transform;
            }
            return _BackGroudTrans;
        }
    }
    public void Init(int peopleId)
    {
        _PeopleData = ExlDataMgr.WalkPeople.GetRowById(peopleId);
        // With no people row, or no walk row of this type, the walker is left where it is and
        // never started.
        if (_PeopleData == null)
        {
            return;
        }
        WalkType = int.Parse(_PeopleData.GetRowField(ExlField_WalkPeople.WalkID).ToString());
        if (WalkType == 42)
        {
            targetZZ = 100f;
        }
        else
        {
            targetZZ = 110f;
        }
       
        _CurrData = GetRandomRow();
        if (_CurrData == null)
        {
            return;
        }
        Vector2 nextPos = ExlField_Walk.GetSpotPoint(int.Parse(_CurrData.GetRowField(ExlField_Walk.SpotID).ToString()));

        // The start spot always uses z 110, while later targets use targetZZ.
        transform.localPosition = new Vector3(nextPos.x, nextPos.y, 110f);

        UnityEngine.Random.seed = UnityEngine.Random.Range(5000, 9000000);
        // The random frame intervals here are stored per walker; _UpdateWidget is not read
        // elsewhere in this class.
        _UpdateDepthFram = UnityEngine.Random.Range(2, 10);
        _UpdateWidget = UnityEngine.Random.Range(2, 8);
        StartWalkTo(_CurrData);

        
    }

    //获取link路径的下一个路径点
    public ExlRow GetRandomLinkRow(string link )
    {
        // The link field is a comma-separated list of walk row ids, such as "12,15"; empty or "0"
        // means the route ends here.
        if (string.IsNullOrEmpty(link) || link == "0")
        {
            return null;
        }
        string[] str = link.Split(',');
        if (str.Length < 1 )
        {
            return null;
        }
        // Each listed id is equally likely; for "12,15" the index is 0 or 1, giving row 12 or 15.
        int j = UnityEngine.Random.Range(0, str.Length);
        while (j < 0 || j >= str.Length)
        {
            j = UnityEngine.Random.Range(0, str.Length);
        }
        return ExlDataMgr.Walk.GetRowById(int.Parse(str[j]));
    }

    //获取一个随机的路径点
    public  ExlRow GetRandomRow()
    {
        ExlData data = ExlDataMgr.Walk;
        int resType = 0;
        if (data == null)
        {
            return null;
        }
        List<ExlRow> rows = new List<ExlRow>();
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            resType = int.Parse(row.GetRowField(ExlField_Walk.WalkID).ToString());
            if (WalkType == resType)
            {
                rows.Add(row);
            }
        }
        if (rows.Count < 1)
        {
            return null;
        }
        // Walk types 40, 41 and 42 always start at the first matching row in table order; other
        // types start at a random matching row.
        if (WalkType == 40 || WalkType == 41 || WalkType ==42)
        {
            return rows[0];
        }
        int j = UnityEngine.Random.Range(0, rows.Count);
        while (j < 0 || j >= rows.Count)
        {
            j = UnityEngine.Random.Range(0, rows.Count);
        }
        return rows[j];
    }

    void Update()
	{
		if(!mShouldStart)
			return;
       
        switch (_CurrState)
        {
            case EWalkStateType.EMOVE: UpdateMove(); break ;
            case EWalkStateType.ESTAND: UpdateStand(); break;
        }
       
    }

    void UpdateMove()
    {
        if (!mShouldStart)
        {
            return;
        }
        // Walkers of type 42 pause while moving until the city manager reports that a gift can be
        // taken.
        if (WalkType==42 &&!CityMainManager.Instance.CanGetGift)
            return ;

			Vector3 normalDir;
			Vector3 newPos;

			Vector3 dir = to - transform.localPosition;
            normalDir = dir.normalized;
            // The step length is Speed times frame time, so movement does not depend on frame
            // rate.
            newPos = normalDir * Speed * Time.deltaTime;
			transform.localPosition += newPos;

			// Arrival is when the remaining distance is shorter than the step just taken, or the
			// step is zero because Speed is zero or the walker already sits on the target.
			if((to - transform.localPosition).magnitude < newPos.magnitude || newPos == Vector3.zero)
			{
            // The reached row becomes current; if it had no link, _CurrData is null, StartWalkTo
            // returns at once and mShouldStart stays false, so the walker stops.
            _CurrData = _LinkData;
            fromAngle = toAngle;
            _LinkData = null;
            mShouldStart = false;
            isRotate = false;
            StartWalkTo(_CurrData);
			}

            _CurrUpdateDepthFram++;
            if (isRotate)
            {

                // Slerp clamps its factor to 1, so this sets the angles straight to toAngle
                // instead of turning over time.
                transform.localEulerAngles = Vector3.Slerp(fromAngle,toAngle, 9f);
    
            }
        
    }

    void UpdateStand()
    {
        if (!mShouldStart)
        {
            return;
        }
        _CurrStandTime += Time.deltaTime;
        // After the stand, StartWalkTo runs with the same row, so a new stand-or-move roll is made
        // from the same spot.
        if (_CurrStandTime >= _StandTime)
        {
            mShouldStart = false;
            StartWalkTo(_CurrData);
        }
    }

    public bool Active
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            // The resource manager and the game object are each changed only when their state
            // differs from the new value.
            if (_ResourceMgr != null)
            {
                if (_ResourceMgr.Active != value)
                {
                    _ResourceMgr.Active = value;
                }
            }
           
            if (gameObject.activeSelf != value)
            {
                gameObject.SetActive(value);
            }
        }
    }

    public void DestroyAll()
    {
        if (_ResourceMgr != null)
        {
            // The resource is released before the object is destroyed at once with
            // DestroyImmediate.
            _ResourceMgr.DestroyAll();
        }
        UnityEngine.Object.DestroyImmediate(gameObject);
    }

}
