/*
 * Fires bullets from this object at a list of target characters over several frames. A
 * CreateBullet overload resets the state, parses the comma-separated bullet ids, picks how many
 * shots to fire and arms _CreatingBullet. From then on, Update calls AttackModeProcess once per
 * elapsed interval. Mode 1 sends one bullet id at every target in turn; mode 2 sends each shot at
 * the whole target list; mode 3 fires the chosen count at one target before moving on.
 * GetNextPlayer and GetNextBullet advance the shared cursors _Index and _CurrBulletIndex, and
 * JudgeAttackEndByTargetPlayer reads those cursors to tell whether a target still has shots
 * pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletCreateCtl : MonoBehaviour
{
    private List<int> _BulletIds = new List<int>();
    private char[] _Splite = new char[] { ',' };              //分隔符
    /// <summary>
    /// Seconds since the last shot. The CreateBullet overloads set it to 999999, so the first
    /// Update after a call fires at once.
    /// </summary>
    private float _FireBulletTime = 10000; // 开始发射子弹所计时间
    private int _FireBulletCount = 1;                         //需要发射的子弹数量
    private int _CurrFiredBulletCount;                        //当前已发射的子弹数量
    private bool _CreatingBullet;                             //正在攻击ing 
    /// <summary>
    /// Buffers handed to every bullet fired; each BufferId is stored at most once.
    /// </summary>
    private List<BufferParams> _BufferList = new List<BufferParams>();
    /// <summary>
    /// Cursor into _CurrPlayerTargets; GetNextPlayer increments it before reading, so -1 means the
    /// first target comes next.
    /// </summary>
    private int _Index = -1;                                  //目标人选索引
    private bool _IsCheckFightEnd;                            //是否检查战斗结束
    private PlayerCtl _CurrPlayer;                            //目标玩家
    private List<PlayerCtl> _CurrPlayerTargets = new List<PlayerCtl>();
    private int _MinCount;
    private int _AttackMode;                                 
    private EPlayerPosDir _PosDir;
    /// <summary>
    /// Cursor into _BulletIds, pre-incremented in the same way, so -1 yields the first id.
    /// </summary>
    private int _CurrBulletIndex = -1;
    private float _BulletInterval = 0.03F;
    private void Start()
    {
        
    }

    private void Update()
    {     
        if (!_CreatingBullet)
        {
            return;
        }
        AttackModeProcess(_AttackMode, Time.deltaTime);           
    }
    
	private void AttackModeProcess(int mode,float deltaTime)
    {
        // At most one shot step happens per frame, so an interval shorter than a frame still fires
        // only once per frame.
        _FireBulletTime += deltaTime;
        if (_FireBulletTime < _BulletInterval)
        {
            return;
        }
        _FireBulletTime = 0;
        _CurrFiredBulletCount++;

        if(mode==1)
         {
            // Sends one bullet id to every remaining target, then rewinds _Index so the next step
            // starts again at the first target. Each step counts as one shot toward
            // _FireBulletCount.
            AttackAllTargetProcess(GetNextBullet());
            _Index = -1;
            _CurrPlayer = GetNextPlayer();
            if (_CurrFiredBulletCount >= _FireBulletCount)
            {
                _CreatingBullet = false;
                _CurrPlayerTargets.Clear();
            }
        }
		else if (mode == 2) 
		{
			FireBulletByTargetList ();
			if (_CurrFiredBulletCount>= _FireBulletCount) 
			{
				_CreatingBullet = false;
				_CurrPlayerTargets.Clear ();
			}
		}
		//待机攻击模式
		else if (mode == 3) 
		{
			FireBullet ();
			if (_CurrFiredBulletCount >= _FireBulletCount) 
			{
				// Setting the timer to the interval makes the first shot at the next target fire
				// on the following frame.
				_FireBulletTime = _BulletInterval;
				_CurrFiredBulletCount = 0;
				_CurrPlayer = GetNextPlayer ();
			}
			// Stops once GetNextPlayer has moved past the last target.
			if (_Index >= _CurrPlayerTargets.Count) 
			{
				_CreatingBullet = false;
				_CurrPlayerTargets.Clear ();
			}
		}
    }
    //当不设置子弹间隔时的特殊处理
    private void AttackAllTargetProcess(int bulletId) 
    {
        if (bulletId <= 0)
        {
            return ;
        }
        int fireBulletCount = 0;
        // Ends early when no free BulletCtl is available, leaving _CurrPlayer on the target that
        // missed its bullet.
        while (_CurrPlayer != null)
        {
            if (!FireBullet(bulletId))
            {
                return;
            }
            fireBulletCount++;
            _CurrPlayer = GetNextPlayer();
        }
    }

    /// <summary>
    /// A fixedNum of 0 means the shot count is drawn at random between minCount and the number of
    /// bullet ids.
    /// </summary>
    public void CreateBullet(EPlayerPosDir posDir, int minCount, float interval, string bulletIds, PlayerCtl[] targetPlayers, int attackMode,bool isCheckFightEnd = false,int fixedNum = 0)
    {
        if (string.IsNullOrEmpty(bulletIds) || targetPlayers == null)
        {
            return;
        }
        _CurrPlayerTargets.Clear();
        AddTargetsPlayer(targetPlayers);
        _BulletInterval = interval;
        InitBulletIds(bulletIds);
        _MinCount = minCount;
        if (fixedNum == 0)
        {
            _FireBulletCount = GetRandomFireBulletCount(_MinCount, _BulletIds.Count);
        }
        else
        {
            _FireBulletCount = fixedNum;
        }
     
        _AttackMode = attackMode;
        _CurrFiredBulletCount = 0;
        _FireBulletTime = 999999;
        _CreatingBullet = true;
        _IsCheckFightEnd = isCheckFightEnd;
        _Index = -1;
        _CurrPlayer = GetNextPlayer();
        _CurrBulletIndex = -1;
        _PosDir = posDir;
    }

    public bool CreatingBullet
    { 
        get { return _CreatingBullet;}
    }

	/// <summary>
	/// Like the other overload, but always uses mode 1 and accepts an empty or null bullet list
	/// only if AddTargetsPlayer is not reached; here a null targetPlayers is not checked first.
	/// </summary>
	public void CreateBullet(EPlayerPosDir posDir,int minCount,float interval,string bulletIds,PlayerCtl[] targetPlayers,bool isCheckFightEnd = false)
    {
        if (string.IsNullOrEmpty(bulletIds))
        {
            return;
        }
        
        _CurrPlayerTargets.Clear();
        AddTargetsPlayer(targetPlayers);
        _BulletInterval = interval;
        InitBulletIds(bulletIds);
        _FireBulletCount = GetRandomFireBulletCount(minCount, _BulletIds.Count);
        _CurrFiredBulletCount = 0;
        _FireBulletTime = 999999;
        _CreatingBullet = true;
        _IsCheckFightEnd = isCheckFightEnd;	
        _AttackMode = 1;
        _Index = -1;
        _CurrPlayer = GetNextPlayer();
        _CurrBulletIndex = -1;
        _PosDir = posDir;
    }

    private void AddTargetsPlayer(PlayerCtl[] targetPlayers)
    {
        // Null entries are dropped, so target indexes refer to the compacted list.
        foreach (PlayerCtl item in targetPlayers)
        {
            if (item == null)
            {
                continue;
            }
            _CurrPlayerTargets.Add(item);
        }
    }

    public void AddBulletBuffer(List<BufferParams> buffers)
    {
        foreach (BufferParams item in buffers)
        {
            AddBulletBuffer(item);
        }
    }

    public void AddBulletBuffer(BufferParams buffer)
    {
        if (buffer == null)
        {
            return;
        }
        foreach (BufferParams item in _BufferList)
        {
            // The first buffer with a given id wins; later ones with the same id are ignored.
            if (item.BufferId == buffer.BufferId)
            {
                return;
            }
        }
        _BufferList.Add(buffer);
    }

    /// <summary>
    /// eg:是否是最后一个攻击的目标 如果是最后一个，那么当最后一个Buffer处理完之后 就刷新武将血量等属性
    /// </summary>
    public bool JudgeAttackEndByTargetPlayer(PlayerCtl targetPlayer)
    {
        if (targetPlayer == null)
        {
            return true;
        }
        // The target currently being fired at is never finished while shots are still being
        // created.
        if (_CurrPlayer == targetPlayer && CreatingBullet)
        {
            return false;
        }
        if (_AttackMode == 1)
        { 
            return true;
        }
        if (_AttackMode == 2)
        {
            return true;
        }

        // Past the end of the list, or before any target was chosen, nothing is pending in mode 3.
        if (_Index < 0 || _Index > _CurrPlayerTargets.Count - 1)
        {
            return true;
        }

        // Mode 3 still has shots pending for the current target and every target after it.
        for (int i = _Index; i < _CurrPlayerTargets.Count;i++)
        { 
            if(_CurrPlayerTargets[i] == targetPlayer)
            {
                return false;
            }
        }
        return true;
    }

//====================================开火逻辑================================
    /// <summary>
    /// 开火
    /// </summary>
    private bool FireBullet()
    {
        if (_CurrPlayer == null)
        {
			return false;
        }

        BulletCtl bulletCtrl = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bulletCtrl == null)
        {
            return false;
        }

        bool hit = false;

		// Each shot uses the next bullet id in the cycle and a snapshot copy of the buffer list.
		bulletCtrl.BulletRun(new PlayerCtl[1] { _CurrPlayer }, GetNextBullet(), _PosDir, transform.position, transform.localScale.y, _BufferList.ToArray());
        // Depth comes from the shooter's z position minus the scene's depth unit, truncated to
        // int.
        bulletCtrl.Resource.SetDepth((int)(transform.position.z - BattleSceneCtl.Instance._DepthUnit));
        return true;
    }

    private bool FireBullet(int bulletId)
    {
        if (_CurrPlayer == null)
        {
            return false;
        }

        BulletCtl bulletCtrl = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bulletCtrl == null)
        {
            return false;
        }

        bool hit = false;

		bulletCtrl.BulletRun(new PlayerCtl[1] { _CurrPlayer }, bulletId, _PosDir, transform.position, transform.localScale.y, _BufferList.ToArray());


        bulletCtrl.Resource.SetDepth((int)(transform.position.z - BattleSceneCtl.Instance._DepthUnit));
        
        return true;
    }

    private bool FireBulletByTargetList()
    {
        BulletCtl bulletCtrl = BattleSceneCtl.Instance.GetFreeBulletCtl();
        if (bulletCtrl == null)
        {
            return false;
        }

        bool hit = false;

		bulletCtrl.BulletRun(_CurrPlayerTargets.ToArray() , GetNextBullet(), _PosDir, transform.position, transform.localScale.y, _BufferList.ToArray());


        bulletCtrl.Resource.SetDepth((int)(transform.position.z - BattleSceneCtl.Instance._DepthUnit));
        
        return true;  
    }
//====================================================================

    private int GetRandomFireBulletCount(int minCount, int maxCount)
    {
        // The integer overload of Random.Range excludes its upper bound, so the +1 makes it
        // inclusive. Example: minCount 1 with three ids gives 1, 2 or 3 shots.
        return Random.Range(minCount, maxCount + 1);	
    }

    /// <summary>
    /// 获取下一个可攻击目标
    /// </summary>
    private PlayerCtl GetNextPlayer()
    {
        _Index++;
        if (_CurrPlayerTargets == null || _CurrPlayerTargets.Count == 0 || _Index >= _CurrPlayerTargets.Count)
        {
            return null;
        }
		return _CurrPlayerTargets[_Index];
    }

    private int GetNextBullet()
    {
        // An empty id list yields 0, which AttackAllTargetProcess treats as "fire nothing".
        if (_BulletIds.Count == 0)
        {
            return 0;
        }
        _CurrBulletIndex++;
        // Cycles through the ids. Example: [5, 7] yields 5, 7, 5, 7 and so on.
        if (_CurrBulletIndex >= _BulletIds.Count)
        {
            _CurrBulletIndex = 0;
        }
        return _BulletIds[_CurrBulletIndex];
    }

    private void InitBulletIds(string bullets)
    {
        _BulletIds.Clear();
        if (string.IsNullOrEmpty(bullets))
        {
            return;
        }
        // Example: "12,,0,34" gives [12, 34]; empty pieces and ids that are not positive are
        // skipped, and a non-numeric piece makes int.Parse throw.
        string[] strIds = bullets.Split(_Splite);
        if (strIds == null || strIds.Length == 0)
        {
            return ;
        }
        int tempId = 0;
        foreach (string item in strIds)
        {
            if (string.IsNullOrEmpty(item))
            {
                continue;
            }
            tempId = int.Parse(item);
            if (tempId > 0)
            {
                _BulletIds.Add(tempId);
            }
        }
    }
}
