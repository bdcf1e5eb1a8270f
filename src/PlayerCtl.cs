/*
 * Runs one battle unit. InitPlayer reads the unit's Players row to choose its sprite by facing and
 * to load attack mode, collider size, bullet timing, bullet ids, two self-buffs and the number
 * label, then loads shared count thresholds from the game config. Update fades the hit tint and
 * reapplies self-buffs at random intervals, both in time scaled by the battle play speed. Attack
 * hands bullet creation to BulletCreateCtl and adds a fixed count for positions 1–3 and 11–13.
 * Damage state comes from role life at positions 0 and 10, and elsewhere from the current count
 * against the initial count.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCtl : MonoBehaviour
{
    /// <summary>
    /// Id of the GameConfig row whose Arg1 and Arg2 fields supply the count thresholds and fixed
    /// bullet counts used by Attack.
    /// </summary>
    private const int _GameConfigId = 88;      
    /// <summary>
    /// Seconds between entering E_NoLife and hiding the whole object.
    /// </summary>
    private const float _WaitingClearTime = 0.8f;
    public GameObjectShake _Shake;
    public BufferCtl _BufferCtl;
    public BulletCreateCtl _BulletCreateCtl = null;
    public PlayerNumCtl _PlayerNumUICtl;
    public int _ColliderWidth = 0;
    public int _ColliderHeight = 0;
    public int PlayerId;
    public string Name;
    public string Icon; //飞机图标
    public string QualityIcon; //飞机品质
    public BufferEffectUI BuffEffectUI;
    public string SoundRes;
    public int Level;
    private int _BulletMinCount = 1;
    private float _BulletInterval = 0.03f;
    private ResourceMgr _ResourceMgr;
    private string _SBulletIds;
    private List<BufferParams> _BufferList = new List<BufferParams>();
    private int _PlayerState = 0;
    private int _AttackMode = 0;
    private EPlayerPosDir _PosDir;
    private S2CFightMemberChange _CurrFightChange;    
    private bool _IsRole;
    /// <summary>
    /// Both stay -1 until assigned; only positions 0 and 10 read them for state, and SetRoleUILife
    /// divides by the total.
    /// </summary>
    private float _RoleTotalLife = -1, _RoleCurrLife = -1;
    /// <summary>
    /// Count recorded by the first CurrNum assignment while _CurrNum is negative; GetResourceState
    /// compares the current count against it.
    /// </summary>
    private int _TotalNum = 0;
    private float _HitColorTime = 0;
    private bool _HitColoring = false;  
    private float _CurrTime = 0;
         
    /// <summary>
    /// -1 marks the count as unset, so the next CurrNum assignment also records _TotalNum.
    /// </summary>
    private int _CurrNum = -1;


    private int _Pos = -1;
    void Start()
    {

    }

    void Update()
    {
        if (_HitColoring)
        {
            // Counts down in scaled battle time; when it runs out, the tint returns to white.
            _HitColorTime -= Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
            if (_HitColorTime <= 0)
            {
                _HitColoring = false;
                SetColor(Color.white);
            }
        }

        if(_ProcessOneselfBuff)
        {
            // Elapsed scaled time since InitOnselfBuff reset it to zero; both self-buff slots
            // compare against it.
            _CurrTime += Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;
            ProcessOnselfBuffer(_CurrTime);
        }
    }

    #region 自身buff
    private BufferParams _OnselfBufferParams1 = null;
    private BufferParams _OnselfBufferParams2 = null;
    private bool _ProcessOneselfBuff = false;
    /// <summary>
    /// Static, so every PlayerCtl shares the thresholds and fixed counts; InitGameConfig fills them
    /// once from the config row.
    /// </summary>
    public static int[] _MaxNumList = null;
    public static int[] _FixedNumList = null;
    /// <summary>
    /// Each slot with a positive BufferId is applied once more than RunTime has passed since
    /// BeginTime, then rescheduled from the current time with a new random interval. Example: with
    /// BeginTime 0 and RunTime 2.3 it fires on the first frame past 2.3, say at 2.32, which becomes
    /// the new BeginTime. Both parameter objects exist by the time this runs, because
    /// InitOnselfBuff creates them before it can set _ProcessOneselfBuff.
    /// </summary>
    private void ProcessOnselfBuffer(float time)
    {
        if(_OnselfBufferParams1.BufferId > 0 && time - _OnselfBufferParams1.BeginTime > _OnselfBufferParams1.RunTime)
        {
            BufferCtrl.AddBuffer(_OnselfBufferParams1.BufferId, _OnselfBufferParams1.BufferParams1, _OnselfBufferParams1.BufferParams2, _OnselfBufferParams1.BufferParams3);
            _OnselfBufferParams1.BeginTime = time;
            _OnselfBufferParams1.RunTime = GetRandomFloat(_OnselfBufferParams1.MinTime, _OnselfBufferParams1.MaxTime);
        }

        if(_OnselfBufferParams2.BufferId > 0 && time - _OnselfBufferParams2.BeginTime > _OnselfBufferParams2.RunTime)
        {
            BufferCtrl.AddBuffer(_OnselfBufferParams2.BufferId, _OnselfBufferParams2.BufferParams1, _OnselfBufferParams2.BufferParams2, _OnselfBufferParams2.BufferParams3);
             _OnselfBufferParams2.BeginTime = time;
            _OnselfBufferParams2.RunTime = GetRandomFloat(_OnselfBufferParams2.MinTime, _OnselfBufferParams2.MaxTime);
        }
    }
    #endregion

    private BulletCreateCtl BulletCreateCtrl
    {
        get
        {
            if (null == _BulletCreateCtl)
            {
                _BulletCreateCtl = GetComponent<BulletCreateCtl>();
            }
            return _BulletCreateCtl;
        }
    }

    public void Shake(string res)
    {
        // Uses the shaker assigned in the inspector if there is one, otherwise fetches and keeps
        // the component on this object.
        if (null == _Shake)
        {
            _Shake = GetComponent<GameObjectShake>();
        }

        _Shake.Shake(res);

    }

    public void Hit(int resId, float time, float x, float y)
    {
        Vector2 effectVect = Vector2.zero;

        effectVect.x = x;
        effectVect.y = y;

        // Borrows a free effect from the battle scene and attaches it to this transform at offset
        // (x, y) for the given lifetime.
        BattleSceneCtl.Instance.GetFreeEffect().PlayeEffect(resId, 23, time, transform, effectVect);
    }

    public void FrozenProcess(int resId, float time, float x, float y)
    {
    }

    public void FrozenCancel()
    {
    }

    public BufferCtl BufferCtrl
    {
        get
        {
            if (null == _BufferCtl)
            {
                _BufferCtl = GetComponent<BufferCtl>();
            }
            return _BufferCtl;
        }
    }

    public ResourceMgr Resource
    {
        get
        {
            if (null == _ResourceMgr)
            {
                _ResourceMgr = GetComponent<ResourceMgr>();
            }
            return _ResourceMgr;
            
        }
    }

    public void AddBulletBuffer(List<BufferParams> buffers)
    {
        foreach (BufferParams item in buffers)
        {
            AddBulletBuffer(item);
        }
    }

    public void SetColor(Color color)
    {
        Resource.SetColor(color);
    }

    public void HitColor()
    {
        SetColor(BattleSceneCtl.Instance._HitColor);
        _HitColorTime = BattleSceneCtl.Instance._HitColorTime;
        _HitColoring = true;


    }

    public void AddBulletBuffer(BufferParams buffer)
    {
        if (null == buffer)
        {
            return;
        }

        // A buffer whose BufferId is already listed is ignored, so the first one added for an id
        // wins.
        foreach (BufferParams item in _BufferList)
        {
            if (item.BufferId == buffer.BufferId)
            {
                return;
            }
        }

        _BufferList.Add(buffer);
    }

    public void Attack(PlayerCtl[] targetPlayers)
    {
        if (null == targetPlayers || 0 == targetPlayers.Length)
        {
            return;
        }

        // True only for Pos 1–3 and 11–13 with both config arrays loaded; other positions pass 0
        // as the fixed count.
        if(((Pos > 0 && Pos < 4) || Pos > 10) && Pos < 14 && _FixedNumList != null && _MaxNumList != null)
        {
            int fixedNum = 1;
            int c = _MaxNumList.Length;
            // Scanning from the last threshold to the first, each threshold that CurrNum reaches
            // overwrites fixedNum, so the lowest index reached wins. Example: with thresholds
            // {10,50,100}, fixed counts {2,3,4} and CurrNum 60, the scan sets 3 at index 1 and
            // then 2 at index 0; below 10 the value stays 1. _FixedNumList must be at least as
            // long as _MaxNumList.
            for(int i = c; i > 0; i--)
            {
                if(CurrNum >= _MaxNumList[i - 1])
                {
                    fixedNum = _FixedNumList[i - 1];
                }
            }                     
           BulletCreateCtrl.CreateBullet(_PosDir, _BulletMinCount, _BulletInterval, _SBulletIds, targetPlayers, _AttackMode,true,fixedNum);
           
        }
        else         
        {
            BulletCreateCtrl.CreateBullet(_PosDir, _BulletMinCount, _BulletInterval, _SBulletIds, targetPlayers, _AttackMode,true, 0);
           
        }
        
        _PlayerState = 1;
    }

    private void InitGameConfig()
    {
        // Skipped once both arrays are loaded; a missing row or a "0", "-1" or empty field leaves
        // the array null, so the load is tried again on the next InitPlayer.
        if (_MaxNumList != null && _FixedNumList != null)
        {
            return;
        }

        ExlRow row = ExlDataMgr.GameConfig.GetRowById(_GameConfigId);
        if (row == null)
        {
            return;
        }

        if (_MaxNumList == null)
        {
            string maxNums = row.GetRowField(ExlField_GameConfig.Arg1).ToString();
            _MaxNumList = ParseString(maxNums);
        }

        if (_FixedNumList == null)
        {
            string fixedNums = row.GetRowField(ExlField_GameConfig.Arg2).ToString();
            _FixedNumList = ParseString(fixedNums);
        }
    }

    private int[] ParseString(string ss)
    {
        if (string.IsNullOrEmpty(ss) || ss == "0" || ss == "-1")
        {
            return null;
        }

        // Example: "10|50|100" gives {10, 50, 100}; a non-numeric part makes int.Parse throw.
        string[] parts = ss.Split('|');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            values[i] = int.Parse(parts[i]);
        }
        return values;
    }

    public void InitPlayer(int playerId, EPlayerPosDir posDir, int depth, int num = 1)
    {
        // A negative id returns with nothing changed; an unknown id returns after PlayerId has
        // already been stored.
        if (playerId < 0)
        {
            return;
        }     
        
        PlayerId = playerId;
        ExlRow row = ExlDataMgr.Players.GetRowById(playerId);
        if (row == null)
        {
            return;
        }  
       
        int resId = 0;
        _PosDir = posDir;
        // RightTop uses its own sprite resource; every other direction uses the LeftBottom one.
        if (posDir == EPlayerPosDir.RightTop)
        {
            resId = int.Parse(row.GetRowField(ExlField_Players.ResourceRightTop).ToString());
        }
        else
        {
            resId = int.Parse(row.GetRowField(ExlField_Players.ResourceLeftBottom).ToString());
        }
        Resource.SetResAndInit(resId, depth, EResourceState.E_Normal);

        _AttackMode = int.Parse(row.GetRowField(ExlField_Players.AttackMode).ToString());        
        _ColliderWidth = int.Parse(row.GetRowField(ExlField_Players.ColliderWidth).ToString());
        _ColliderHeight = int.Parse(row.GetRowField(ExlField_Players.ColliderHeight).ToString());           
        _BulletMinCount = int.Parse(row.GetRowField(ExlField_Players.BulletMinCount).ToString());
        _BulletInterval = float.Parse(row.GetRowField(ExlField_Players.BulletInterval).ToString());      
        SoundRes = row.GetRowField(ExlField_Players.SoundRes).ToString();
        _SBulletIds = row.GetRowField(ExlField_Players.Bullets).ToString();
        // Resetting to -1 first makes the following CurrNum assignment record num as _TotalNum,
        // which the damage states are measured against.
        _CurrNum = -1;
        CurrNum = num;

        SetNum(num);

        // The number label sits at this object's position plus the row's offsets and is shown only
        // for a positive count.
        if (num > 0 && null != _PlayerNumUICtl)
        {
            Vector3 pos = transform.position;
            pos.x += float.Parse(row.GetRowField(ExlField_Players.NumOffsetX).ToString());
            pos.y += float.Parse(row.GetRowField(ExlField_Players.NumOffsetY).ToString());
            SetNumWorldPos(pos);

            SetNumScale(float.Parse(row.GetRowField(ExlField_Players.NumScale).ToString()));
            _PlayerNumUICtl.gameObject.SetActive(true);         
        }

        // Clears bullet buffers from any earlier init, since AddBulletBuffer keeps the first
        // buffer per id.
        _BufferList.Clear();
        InitOnselfBuff(row);
        InitGameConfig();
    }

	public void InitAttackNumPos() {
		// Places the buff icon UI at this object's current position; skipped when none is
		// assigned.
		if (null != BuffEffectUI) {
			BuffEffectUI.InitPos (this.transform.position);
		}
	}

    private void InitOnselfBuff(ExlRow line)
    {
        if(line == null)
        {
            return;
        }

        // A BeginTime of 0 with a random first RunTime makes the first application come a random
        // delay after init.
        _OnselfBufferParams1 = new BufferParams();
        _OnselfBufferParams1.BufferId = int.Parse(line.GetRowField(ExlField_Players.OneselfBufferId1).ToString());
        _OnselfBufferParams1.BufferParams1 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_1).ToString();
        _OnselfBufferParams1.BufferParams2 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_2).ToString();
        _OnselfBufferParams1.BufferParams3 = line.GetRowField(ExlField_Players.OneselfBufferPamar1_3).ToString();
        _OnselfBufferParams1.BeginTime = 0;
        _OnselfBufferParams1.MinTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer1MinTime).ToString());
        _OnselfBufferParams1.MaxTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer1MaxTime).ToString());
        _OnselfBufferParams1.RunTime = GetRandomFloat(_OnselfBufferParams1.MinTime, _OnselfBufferParams1.MaxTime);

        _OnselfBufferParams2 = new BufferParams();
        _OnselfBufferParams2.BufferId = int.Parse(line.GetRowField(ExlField_Players.OneselfBufferId2).ToString());
        _OnselfBufferParams2.BufferParams1 = line.GetRowField(ExlField_Players.OneselfBufferPamar2_1).ToString();
        _OnselfBufferParams2.BufferParams2 = line.GetRowField(ExlField_Players.OneselfBufferPamar2_2).ToString();
        _OnselfBufferParams2.BufferParams3 = line.GetRowField(ExlField_Players.OneselfBufferPamar2_3).ToString();
        _OnselfBufferParams2.BeginTime = 0;
        _OnselfBufferParams2.MinTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer2MinTime).ToString());
        _OnselfBufferParams2.MaxTime = float.Parse(line.GetRowField(ExlField_Players.OneselfBuffer2MaxTime).ToString());
        _OnselfBufferParams2.RunTime = GetRandomFloat(_OnselfBufferParams2.MinTime, _OnselfBufferParams2.MaxTime);
        
        if(_OnselfBufferParams1.BufferId > 0 || _OnselfBufferParams2.BufferId > 0)
        {
            _ProcessOneselfBuff = true;
        }
        _CurrTime = 0;
    }

    private float GetRandomFloat(float min, float max)
    {
        // The float overload of Random.Range includes both min and max.
        return UnityEngine.Random.Range(min, max);
    }

    public void SetPlayerState(EResourceState state)
    {
        // E_Normal, E_Hit and E_NoLife2 switch the hit and damaged layers so at most one of them
        // shows; other states, such as E_None, change nothing.
        if (EResourceState.E_Normal == state)
        {           
            Resource.SetActive(EResourceState.E_Hit, false);
            Resource.SetActive(EResourceState.E_NoLife2, false);          
        }
        else if (EResourceState.E_Hit == state)
        {
            Resource.SetActive(EResourceState.E_Hit, true);          
            Resource.SetActive(EResourceState.E_NoLife2, false);
        }      
        else if (EResourceState.E_NoLife2 == state)
        {
            Resource.SetActive(EResourceState.E_Hit, false);           
            Resource.SetActive(EResourceState.E_NoLife2, true);
        }
        else if (EResourceState.E_NoLife == state)
        {
            Resource.SetActive(EResourceState.E_Normal, false);           
            Resource.SetActive(EResourceState.E_Hit, false);            
            Resource.SetActive(EResourceState.E_NoLife2, false);

            Resource.SetActive(EResourceState.E_NoLife, true);

            // Invoke looks the method up by name, so renaming SetUnActive breaks the delayed hide.
            Invoke("SetUnActive", _WaitingClearTime);
        }
    }

    private void SetUnActive()
    {
        ActiveAll = false;
    }

    public bool ActiveAll
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    public void SetNum(int num)
    {
        // Negative counts are clamped to 0 for storage and display, but the icon clear below tests
        // the raw num.
        CurrNum = num;
        if (CurrNum < 0)
        {
            CurrNum = 0;
        }

        if (null != _PlayerNumUICtl)
        {
            _PlayerNumUICtl.SetNum(CurrNum);
        }

        if (num <= 0)
        {
            BuffEffectUI.RemoveAllIcon();
        }
    }

    public void SetRoleUILife(float life)
    {
        RoleCurrLife = life;
        // Positions 0–3 feed the attack bar and all others the defense bar, with the fraction
        // current over total; for example, 300 of 1200 gives 0.25.
        if (Pos >= 0 && Pos < 4)
        {
            BattleUICtl.Instance.SetAttackShipLife(RoleCurrLife / RoleTotalLife);
        }
        else
        {
            BattleUICtl.Instance.SetDefenseShipLife(RoleCurrLife / RoleTotalLife);
        }
    }

    public EResourceState GetResourceState()
    {
        // Positions 0 and 10 are judged by role life, all others by unit count against _TotalNum.
        if (Pos == 0 || Pos == 10)
        {
            if (RoleCurrLife <= 0)
            {
                return EResourceState.E_NoLife;
            }
            else if (RoleCurrLife < RoleTotalLife / 2)
            {
                return EResourceState.E_NoLife2;
            }
            else if (RoleCurrLife != RoleTotalLife)
            {
                return EResourceState.E_Hit;
            }

            return EResourceState.E_None;
        }

        if (CurrNum <= 0)
        {
            return EResourceState.E_NoLife;
        }
        else if (CurrNum < _TotalNum / 2f)
        {
            return EResourceState.E_NoLife2;
        }
        else if (CurrNum != _TotalNum)
        {
            return EResourceState.E_Hit;
        }

        return EResourceState.E_None;
    }

    public void SetNumWorldPos(Vector3 pos)
    {
        if (null == _PlayerNumUICtl)
        {
            return;
        }
        _PlayerNumUICtl.SetWorldPos(pos);
    }

    public void SetNumScale(float scale)
    {
        if (null == _PlayerNumUICtl)
        {
            return;
        }
        _PlayerNumUICtl.SetScale(scale);
    }

    public bool CreatingBullet
    {
        get
        {
            return BulletCreateCtrl.CreatingBullet;
        }
    }

    public net_pb.S2CFightMemberChange CurrFightChange
    {
        get
        {
            return _CurrFightChange;
        }
        set
        {
            _CurrFightChange = value;
        }
    }

    public bool JudgeAttackEndByTargetPlayer(PlayerCtl targetPlayer)
    {       
        return BulletCreateCtrl.JudgeAttackEndByTargetPlayer(targetPlayer);
    }
   
    public float RoleTotalLife
    {
        get
        {
            return _RoleTotalLife;
        }
        set
        {
            _RoleTotalLife = value;
        }
    }

    public float RoleCurrLife
    {
        get
        {
            return _RoleCurrLife;
        }
        set
        {
            _RoleCurrLife = value;
        }
    }

    public int CurrNum
    {
        get
        {
            return _CurrNum;
        }
        set
        {
            // _TotalNum is captured only while the stored count is still negative, which is the
            // first assignment after InitPlayer resets it.
            if (_CurrNum < 0)
            {
                _TotalNum = value;
            }

            _CurrNum = value;
        }
    }

    public int Pos
    {
        get
        {
            return _Pos;

        }
        set
        {
            _Pos = value;

            // Only 1–3 and 11–13 load the name and icons, looked up by the current PlayerId, so
            // InitPlayer must run before Pos is set.
            if ((_Pos >= 1 && _Pos <= 3) || (_Pos >= 11 && _Pos <= 13))
            {
                var line = ExlDataMgr.AirPlane.GetRowById(PlayerId);
                if (line != null)
                {
                    Name = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                    Icon = line.GetRowField(ExlField_AirPlane.Res).ToString();

                    QualityIcon = Game.DockMgr.GetqualityIcon((int)line.GetRowField(ExlField_AirPlane.PlaneQuality));
                }
            }
        }
    }
}
