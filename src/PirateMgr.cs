/*
 * Keeps the client-side state for pirate bases on the world map and picks which bases to mark as
 * targets or as attack sources. Server messages bring in the wanted points (GetPirates), cooldown
 * end times (AllPirateCD, OnePirateCD, OnePirateCDEnd) and attack events (SomeOneAttackMe). Attack
 * events are kept in tempAttackList and replayed through DetailPVEInfo whenever a range-6 batch
 * arrives. SavePirateInfo writes each base's level and count to PlayerPrefs as JSON and to
 * PirateDic under the same "Pirate"+x+y key, stamped with the stronghold level and GetDay so that
 * stale records are regenerated later. InitStrongHoldLevel must run before any search, since it
 * sets the level bounds, the distance bounds and the player's unit position.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;
using System.Collections;
public class PirateMgr
{
    /// <summary>
    /// Distance bound with two uses: bases closer than this to the current view get their texture
    /// redrawn, and FindPirateTarget stops widening its request range once PirateRange reaches it.
    /// </summary>
    private const int SetTextDis = 20;
    public int ServerId = 0;
    //本服拥有的主基地等级
    public int StrongHoldLevelForPirate = 1;
    //玩家坐标转换unit单位
    private int ClientRoleInfoUnitX = 0;
    /// <summary>
    /// Both coordinates hold the player position in unit space, not land space. They are set by
    /// Init, TelePort and GetPirateUnitForGuide, and every distance sort and ring search uses them
    /// as its centre.
    /// </summary>
    private int ClientRoleInfoUnitY = 0;
    //存储了海盗岛信息的字典
    public Dictionary<string, PirateData> PirateDic = new Dictionary<string, PirateData>();
    //日志中的事件集合
    public List<PirateAnimationData> PVEInforList = new List<PirateAnimationData>();
    //海盗CD时间集合
    private List<S2CPirateCD> _PirateCD = new List<S2CPirateCD>();
    //通缉海盗基地集合
    private List<PBPoint> _PirateList = new List<PBPoint>();
    //通缉的已经设置好数字的基地集合
    private List<PBIntKeyValue> _WantedPirate = new List<PBIntKeyValue>();

    private List<PBPoint> templist = new List<PBPoint>();
    //CD缓存集合  用于保存Unit 如果已经攻打了就从集合中删除
    private List<PBPoint> TempPirateCDList = new List<PBPoint>();
    //缓存攻击信息的数据列表  用于设置距离发生变化的攻击信息
    private List<S2CPirate> tempAttackList = new List<S2CPirate>();

    //海盗攻击列表  用于创建海盗攻击数据
    private List<PBPoint> PirateAttackList = new List<PBPoint>();

    /// <summary>
    /// Records read back from PlayerPrefs by GetAPointInCache. The list is filled only when empty
    /// and shrinks as entries are rejected, so later calls reuse what is left.
    /// </summary>
    private List<PirateData> CachePirateLand = new List<PirateData>();
    /// <summary>
    /// Land tiles collected by GetAPointinLand. Like CachePirateLand, it is built only when empty
    /// and then reused.
    /// </summary>
    private List<WorldLandData> Piratelist = new List<WorldLandData>();
    private int FindAddDis = 10;
    /// <summary>
    /// Copy of the list passed to StartFindPirate. FindPirateTargetOver reorders it once every
    /// entry has been found.
    /// </summary>
    public List<FindPirateInfo> info = new List<FindPirateInfo>();
    /// <summary>
    /// Holds only the entries of info that were not yet Geted when StartFindPirate ran. They are
    /// the same objects as in info, so FindDetail's updates to unit, Geted and count show in both
    /// lists.
    /// </summary>
    public List<FindPirateInfo> FindPirateList = new List<FindPirateInfo>();
    public int AttackLevel = 0;//要攻打的等级
    public int MiniDis = 0;//最小攻击距离
    public int MaxDis = 0;//可攻击的最大距离
    public int Min = 0;//海盗最小等级
    public int Max = 0;//海盗最大等级
    public GameObject LineParent;
    public GameObject AnimationParent;
    //圈的半径
    private int PirateRange = 0;
    //上一次返回了多少个基地
    private int LastPirateCount = 0;
    /// <summary>
    /// FindDetail compares this with ExlField_GameConfig.GetArg2(109). While it is below that
    /// value, points still in cooldown are skipped.
    /// </summary>
    public int FindPirateDis = 0;


    /// <summary>
    /// These setters replace the list object itself, so any reference taken earlier keeps pointing
    /// at the old list.
    /// </summary>
    public List<S2CPirateCD> PirateCD
    {
        get { return _PirateCD; }
        set { _PirateCD = value; }
    }
    public List<PBPoint> PirateList
    {
        get { return _PirateList; }
        set { _PirateList = value; }
    }
    public List<PBIntKeyValue> WantedPirate
    {
        get { return _WantedPirate; }
        set { _WantedPirate = value; }
    }
    //设置单个通缉海盗基地数据
    public void InitWantedPirate(PBIntKeyValue info)
    {
        // On a key match the old entry is removed and the new one appended, so updated entries
        // move to the end of the list.
        for (int i = 0; i < _WantedPirate.Count; i++)
        {
            if (_WantedPirate[i].key == info.key)
            {
                _WantedPirate.Remove(_WantedPirate[i]);
                _WantedPirate.Add(info);
                // Listeners are notified on both the replace path and the add path, but only the
                // add path logs.
                Game.WantedPirateUpdate();
                return;
            }
        }
        _WantedPirate.Add(info);
        Game.WantedPirateUpdate();
        GameDebug.Log("收到一个通缉海盗基地改变：" + info.key + " " + info.value, "MyDebug=");
    }
    //添加多个通缉的海盗基地列表
    public void GetPirates(S2CRangePirate info)
    {
        // A range of 6 starts a fresh round by clearing the stored points before the batch is
        // appended. Any other range adds to what is already there.
        if (info.range == 6)
        {
            if (_PirateList.Count != 0)
                _PirateList.Clear();
        }
        // FindPirateTarget widens the range from PirateRange. RandomForPirate picks only among the
        // last LastPirateCount points appended.
        PirateRange = info.range;
        LastPirateCount = info.point.Count;
        _PirateList.AddRange(info.point);
        GameDebug.Log(info.range + "圈 收到 " + LastPirateCount + " 个海盗基地", "MyDebug=");
        GameDebug.Log("总共收到 " + _PirateList.Count + " 个海盗基地", "MyDebug=");
        // With the default argument, Sort runs only while PirateRange is 6 or less. Batches from
        // wider ranges therefore stay in arrival order behind the sorted head.
        Sort();
        if (info.range == 6)
        {
            // Attack events received earlier are run against the refreshed point list, and then
            // their lines are redrawn.
            ResetPirateAttackAndLine();
        }
    }
    public void Sort(bool SortRange = true)
    {
        GameDebug.Log("从新排序", "MyDebug=");
        // With SortRange false the list is always sorted. Otherwise it is sorted only when
        // PirateRange is at most 6.
        if (SortRange == false)
        {
            if (_PirateList.Count != 0)
            {
                _PirateList.Sort(SortPiratelist);
            }
        }
        else
        {
            if (PirateRange <= 6)
            {
                if (_PirateList.Count != 0)
                {
                    _PirateList.Sort(SortPiratelist);
                }
            }
        }
    }
    //海盗基地排序
    private int SortPiratelist(PBPoint a, PBPoint b)
    {
        // Both points are converted from land to unit space before being measured against the
        // player unit. Ascending order therefore puts nearer bases first: distances 5 and 8 return
        // -1, keeping a ahead of b.
        WorldUnit aUnit = World.TransformLandToUnit(a.x, a.y);
        WorldUnit bUnit = World.TransformLandToUnit(b.x, b.y);
        int aValue = World.GetDistance(aUnit.x, aUnit.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);
        int bValue = World.GetDistance(bUnit.x, bUnit.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);
        if (aValue > bValue)
        {
            return 1;
        }
        else if (aValue < bValue)
        {
            return -1;
        }
        return 0;
    }
    //初始化此次游戏需要通缉的基地
    public void InitWantedPirateAll(PBIntMap info)
    {
        // Replaces the whole wanted set. Unlike InitWantedPirate, it sends no update notification.
        if (_WantedPirate.Count != 0)
        {
            _WantedPirate.Clear();
        }
        _WantedPirate.AddRange(info.entry);
        GameDebug.Log("收到所有通缉海盗基地", "MyDebug=");
    }
    //根据标记获取野蛮人等级
    public int GetPirateIdByKey(int key)
    {
        // Linear search by key. The result is 0 both for an unknown key and for a key whose stored
        // value is 0.
        for (int i = 0; i < _WantedPirate.Count; i++)
        {
            if (_WantedPirate[i].key == key)
            {
                return _WantedPirate[i].value;
            }
        }
        return 0;
    }
    //整理出所有进攻我的海盗信息
    public List<PirateAnimationData> GetPirateAttackList()
    {
        List<PirateAnimationData> list = new List<PirateAnimationData>();
        foreach (PirateAnimationData ani in PVEInforList)
        {
            // Keeps only events of type 1. The returned list is new on every call, but its
            // elements are the same objects as in PVEInforList.
            if (ani.PVEInfo.type == 1)
            {
                list.Add(ani);
            }
        }
        return list;
    }
    //初始化所有的海盗CD信息
    public void AllPirateCD(S2CPirateCDs info)
    {
        if (_PirateCD.Count > 0)
        {
            _PirateCD.Clear();
        }
        _PirateCD.AddRange(info.pirateCD);
        GameDebug.Log("收到 " + info.pirateCD.Count + " 个CD时间", "MyDebug=");
        // TempPirateCDList collects the points whose cooldown has already run out, so they can be
        // reported to the server in one message.
        if (TempPirateCDList.Count != 0)
            TempPirateCDList.Clear();
        for (int i = 0; i < _PirateCD.Count; ++i)
        {
            // time is an end time in seconds, while the server clock is divided by 1000 first. For
            // example, an end of 5000 against a clock of 5060000 gives -60, which marks the entry
            // as expired.
            float seconds = _PirateCD[i].time - (int)(Game.GetServerTimeSeconds() / 1000);
            GameDebug.Log("倒计时剩余:" + DateTimeExtend.ToSmartTimeFormatString((int)seconds), "MyDebug=");
            // Expired entries stay in _PirateCD. Their bases get a fresh level and count through
            // SavePirateInfo and are queued for the server.
            if (seconds < 0)
            {
                WorldUnit aUnit = World.TransformLandToUnit(_PirateCD[i].point.x, _PirateCD[i].point.y);
                SavePirateInfo(aUnit.x, aUnit.y);
                TempPirateCDList.Add(_PirateCD[i].point);
            }
        }
        SendBackEndTimes();
    }
    private void SendBackEndTimes()
    {
        // Nothing is sent when no cooldown had expired.
        if (TempPirateCDList.Count != 0)
            GameSendMsg.C2SPiratesTimeEnd(TempPirateCDList);//处理CD已经结束但内存依然有数据的情况
    }
    //设置单个海盗CD　并设置海盗岛信息
    public void OnePirateCD(S2CPirateCD info)
    {
        // A time of -1 removes every cooldown at this point and regenerates the base data. When
        // the world view is active the tile is also redrawn. No effect is played on this path.
        if (info.time == -1)
        {
            WorldUnit aUnit = World.TransformLandToUnit(info.point.x, info.point.y);
            // bUnit is used only in the log line.
            WorldUnit bUnit = World.TransformLandToViewUnit(info.point.x, info.point.y);
            GameDebug.Log("点：" + bUnit.x + " " + bUnit.y, "MyDebug=");
            _PirateCD.RemoveAll(p => p.point.x == info.point.x && p.point.y == info.point.y);
            SavePirateInfo(aUnit.x, aUnit.y);
            if (WorldUIMain.Instance.isInWorld)
            {
                WorldLandData data = World.Instance.GetWorldLandData(aUnit.x, aUnit.y);
                if (data != null && data.worldLandObj != null)
                {
                    if (WorldUIMain.Instance.isInWorld)
                        data.worldLandObj.SetTexture(data);
                }
            }
            return;
        }
        // An existing entry at the same point is swapped for the new one, which moves it to the
        // end. The loop returns right after changing the list, so enumeration does not continue. A
        // point without an entry is appended instead.
        foreach (S2CPirateCD one in _PirateCD)
        {
            if (one.point.x == info.point.x && one.point.y == info.point.y)
            {
                _PirateCD.Remove(one);
                _PirateCD.Add(info);
                SetFierEffect(info, false);
                return;
            }
        }
        _PirateCD.Add(info);
        SetFierEffect(info, true);
        GameDebug.Log("收到 " + 1 + " 个CD时间", "MyDebug=");
    }
    //某个海盗岛CD结束后移除CD信息并保存海盗基地信息
    public void OnePirateCDEnd(PBPoint point)
    {
        // Only the first entry for the point is removed. The base data is regenerated even when no
        // entry was found.
        foreach (S2CPirateCD one in _PirateCD)
        {
            if (one.point.x == point.x && one.point.y == point.y)
            {
                _PirateCD.Remove(one);
                break;
            }
        }
        GameDebug.Log("收到 " + 1 + " 个CD时间OVER.............", "MyDebug=");
        WorldUnit aUnit = World.TransformLandToUnit(point.x, point.y);
        SavePirateInfo(aUnit.x, aUnit.y);
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldLandData data = World.Instance.GetWorldLandData(aUnit.x, aUnit.y);
            if (data != null && data.worldLandObj != null)
            {
                if (WorldUIMain.Instance.isInWorld)
                    data.worldLandObj.SetTexture(data);
            }
        }
    }
    private void SetFierEffect(S2CPirateCD info, bool Bomb = false)
    {
        // The tile is redrawn and the effect played only while the end time is still ahead, the
        // land object exists and the world view is active.
        WorldUnit aUnit = World.TransformLandToUnit(info.point.x, info.point.y);
        WorldLandData data = World.Instance.GetWorldLandData(aUnit.x, aUnit.y);
        if (data != null)
        {
            int countDown = info.time - (int)(Game.GetServerTimeSeconds() / 1000);
            if (countDown > 0 && data.worldLandObj != null && WorldUIMain.Instance.isInWorld)
            {
                data.worldLandObj.SetTexture(data);
                data.PlayBombEffect();
            }
        }
    }

    //判断这个点有没有CD如果有发送一个消息到服务器 修改这个点的时间
    public void ContainPirateCDAndSendMessage(int x, int y)
    {
        // Sends at most one request, for the first matching cooldown. x and y are compared
        // directly with the stored points, so they must be land coordinates.
        foreach (S2CPirateCD one in _PirateCD)
        {
            if (one.point.x == x && one.point.y == y)
            {
                GameSendMsg.C2SPirateTimeEnd(x, y);
                break;
            }
        }
    }
    //获得某个海盗岛CD倒计时
    public int GetCountDown(int x, int y)
    {
        // A point with no stored cooldown has a GetCD of 0, so the result is negative and callers
        // treat it as no cooldown. For example, an end of 1200 at server second 1150 gives 50.
        return GetCD(x, y) - (int)(Game.GetServerTimeSeconds() / 1000);
    }
    //获得海盗倒计时 以服务器时间结束时间打底 服务器发送的是unix时间 然后计算差值就可以了
    public int GetCD(int x, int y)
    {
        // Here x and y are unit coordinates. They are converted to land coordinates so they can
        // match the stored points.
        WorldUnit aUnit = World.TransformUnitToLand(x, y);
        for (int i = 0; i < _PirateCD.Count; i++)
        {
            if (_PirateCD[i].point.x == aUnit.x && _PirateCD[i].point.y == aUnit.y)
            {
                return _PirateCD[i].time;
            }
        }
        return 0;
    }
    /// <summary>
    /// 设置字典
    /// </summary>
    public void SetADictionary(string name, int x, int y, short level, short num)
    {
        // The new record is stamped with the current GetDay and stronghold level.
        PirateData data = new PirateData();
        data.PointX = x;
        data.PointY = y;
        data.Level = level;
        data.num = num;
        data.DayTime = GetDay();
        data.StrongholdLevel = this.StrongHoldLevelForPirate;
        // An existing key is left untouched when all six fields match. Otherwise the old record is
        // removed and the new one added.
        if (PirateDic.ContainsKey(name))
        {
            if (PirateDic[name].PointX == x &&
                PirateDic[name].PointY == y &&
                PirateDic[name].Level == level &&
                PirateDic[name].num == num &&
                PirateDic[name].DayTime == GetDay() &&
                PirateDic[name].StrongholdLevel == this.StrongHoldLevelForPirate
                )
            {
                return;
            }
            PirateDic.Remove(name);
        }
        PirateDic.Add(name, data);
    }
    /// <summary>
    /// 根据标记获取字典中的值 如果有
    /// </summary>
    public PirateData GetADictionary(string name)
    {
        // Returns null for unknown names, so callers must test for null before reading fields.
        if (PirateDic.ContainsKey(name))
        {
            return PirateDic[name];
        }
        return null;
    }
    /// <summary>
    /// 判断某个点的详细信息是否是我要找的
    /// </summary>
    private bool JudgeApointDetail(int x, int y, short level, short num)
    {
        // Only the level is compared with AttackLevel. The point and the count do not affect the
        // result.
        if (level == AttackLevel)
        {
            return true;
        }
        return false;
    }
    //设置海盗攻击连线的父节点
    public void SetParent(GameObject obj)
    {
        LineParent = obj;
    }
    public void SetAnimationParent(GameObject obj)
    {
        AnimationParent = obj;
    }
    public void Update()
    {
        // Each animation entry advances itself once per call.
        for (int i = 0; i < PVEInforList.Count; i++)
        {
            PVEInforList[i].Update();
        }
    }
    //传送玩家到某个位置后    更新玩家世界坐标unit
    public void TelePort()
    {
        // Re-reads the player's land point and stores it in unit space. The distance sort and the
        // ring searches use this as their centre.
        WorldUnit aUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        ClientRoleInfoUnitX = aUnit.x;
        ClientRoleInfoUnitY = aUnit.y;
    }
    //设置主基地等级
    public void InitStrongHoldLevel()
    {
        Init();
    }
    //初始化所需数据
    private void Init()
    {
        // Every one of these values must be set before a search: Min and Max feed level
        // generation, and MiniDis and MaxDis bound the searches. PirateDic is cleared, so older
        // records are read back from PlayerPrefs only when needed.
        StrongHoldLevelForPirate = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        ServerId = Singleton<Game>.Instance.ClientRoleInfo.serverId;
        PirateDic.Clear();
        Min = ExlField_PirateRnd.GetMinLevel();
        Max = ExlField_PirateRnd.GetMaxLevel();
        // The config value is split on commas, with the first part becoming MiniDis and the second
        // MaxDis. It needs at least two integer parts, or the indexing or int.Parse throws.
        string str = ExlField_GameConfig.GetArg3(72).ToString();
        string[] str_array = str.Split(',');
        MiniDis = int.Parse(str_array[0]);
        MaxDis = int.Parse(str_array[1]);
        AttackLevel = ExlField_PirateRnd.GetAttackLevel();
        WorldUnit aUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        ClientRoleInfoUnitX = aUnit.x;
        ClientRoleInfoUnitY = aUnit.y;
    }
    //收到有其他海盗基地攻击自己的消息
    public void SomeOneAttackMe(S2CPirate info)
    {
        GameDebug.Log(" 收到别海盗基地攻击的消息了，Type为：" + info.type + " starttime" + info.startTime + " level:" + info.level + " num:" + info.num + "时间：" + (Game.GetServerTimeSeconds() / 1000 - info.startTime), "MyDebug=");
        // An event with the same startTime replaces the earlier copy, so tempAttackList holds one
        // entry per startTime. The event is stored even when the checks below stop processing, so
        // ReSetPirateAttack can replay it later.
        foreach (S2CPirate one in tempAttackList)
        {//更换消息  不加入集合
            if (one.startTime == info.startTime)
            {
                tempAttackList.Remove(one);
                break;
            }
        }
        tempAttackList.Add(info);
        if (World.Instance == null)
        {
            GameDebug.Log("World.Instance为空了 不处理", "MyDebug=");
            return;
        }
        // These checks match those in ReSetPirateAttack. An AttackLevel of -1 stops all
        // processing.
        if (_PirateList.Count == 0)
        {
            GameDebug.Log("海盗基地列表为0 不处理", "MyDebug=");
            return;
        }
        if (StrongHoldLevelForPirate == 0)
        {
            GameDebug.Log("主城基地等级为0 不处理", "MyDebug=");
            return;
        }
        if (AttackLevel == -1)
        {
            GameDebug.Log("海盗攻击等级等级为-1 不处理", "MyDebug=");
            return;
        }
        DetailPVEInfo(info);
    }
    //重新设置海盗攻击关系  并加载连线
    public void ResetPirateAttackAndLine()
    {
        ReSetPirateAttack();
        foreach (PirateAnimationData ani in PVEInforList)
        {
            ani.SetLine();
        }
    }
    /// <summary>
    /// 海盗攻击的数据有更新  重新设置海盗攻击信息
    /// </summary>
    private void ReSetPirateAttack()
    {
        // Every stored event is replayed through DetailPVEInfo. These checks report through
        // GUIDebugger rather than the log.
        if (tempAttackList.Count == 0)
            return;
        if (World.Instance == null)
        {
            GUIDebugger.AddDebugString("World.Instance为空了 不处理");
            return;
        }
        if (_PirateList.Count == 0)
        {
            GUIDebugger.AddDebugString("海盗基地列表为0 不处理");
            return;
        }
        if (StrongHoldLevelForPirate == 0)
        {
            GUIDebugger.AddDebugString("主城基地等级为0 不处理");
            return;
        }
        if (AttackLevel == -1)
        {
            GUIDebugger.AddDebugString("海盗攻击等级等级为-1 不处理");
            return;
        }
        foreach (S2CPirate one in tempAttackList)
        {
            DetailPVEInfo(one);
        }
    }
    /// <summary>
    /// 收到海盗信息处理
    /// </summary>
    /// <param name="info"></param>
    private void DetailPVEInfo(S2CPirate info)
    {
        // Kept in a field because Getted sends it along with the chosen point.
        startTime = info.startTime;
        // Type -1 is ignored. Type 0 makes the client pick a source base. Any other type updates
        // or creates an attack animation.
        if (info.type == -1)
        {
            return;
        }
        if (info.type == 0)
        {//有海盗行为，却没有通缉
            // Sources are tried in order: the wanted list, then saved records, then raw land
            // tiles. Each later step runs only when the earlier one found nothing.
            if (!GetInPirateList())
            {//在通缉列表中找
                if (!GetAPointInCache())
                {//在缓存中找  防止重复设置
                    GetAPointinLand();
                }
            }
        }
        else
        {//处理进攻中的信息
            // A known startTime updates the existing animation. The loop returns right after any
            // removal, so enumeration does not continue.
            foreach (PirateAnimationData one in PVEInforList)
            {
                if (one.PVEInfo.startTime == info.startTime)
                {
                    one.InitPVEAnimationData(info);
                    Game.PirateAttack();
                    if (info.type == 4)
                        PVEInforList.Remove(one);
                    return;
                }
            }
            // Type 4 never creates a new entry. For any other type, an event with an unknown
            // startTime is added.
            if (info.type != 4)
            {
                PirateAnimationData ani = new PirateAnimationData();
                ani.InitPVEAnimationData(info);
                PVEInforList.Add(ani);
            }
            Game.PirateAttack();
        }
    }
    //寻找海盗岛//先从通缉的的文件中找
    private bool GetInPirateList()
    {
        // PirateAttackList is built once from _PirateList and then reused, shrinking as candidates
        // are rejected.
        if (_PirateList.Count != 0)
        {
            GameDebug.Log("先从通缉的海盗岛里找", "MyDebug=");
            if (PirateAttackList.Count == 0)
            {
                for (int i = 0; i < _PirateList.Count; i++)
                {
                    WorldUnit unit = World.TransformLandToUnit(_PirateList[i].x, _PirateList[i].y);
                    int dis = World.GetDistance(unit.x, unit.y, ClientRoleInfoUnitX, ClientRoleInfoUnitY);
                    // Both bounds are inclusive. With MiniDis 3 and MaxDis 10, distances 3 and 10
                    // qualify, while 2 and 11 do not.
                    if (dis <= MaxDis && dis >= MiniDis)
                    {
                        PirateAttackList.Add(_PirateList[i]);
                    }
                }
            }
            int PirateCount = PirateAttackList.Count;
            GameDebug.Log("通缉的海盗岛里有 " + PirateCount + " 个满足距离条件", "MyDebug=");
            int s = 1;
            int d = 2;
            GameDebug.Log("Pirate" + s + d, "MyDebug=");
            GameDebug.Log("Pirate" + s + "" + d, "MyDebug=");
            if (PirateCount != 0)
            {
                // Makes up to the initial candidate count of random picks. Rejected picks are
                // removed, and an accepted pick ends the search.
                for (int i = 0; i < PirateCount; i++)
                {
                    //随机在集合中找到一个并且满足距离
                    int index = (int)(Random.value * PirateAttackList.Count);
                    WorldUnit unit = World.TransformLandToUnit(PirateAttackList[index].x, PirateAttackList[index].y);
                    // Saved records are keyed by unit coordinates. An empty string means the point
                    // was never saved, so it is accepted at once.
                    string info = PlayerPrefs.GetString("Pirate" + unit.x + unit.y);
                    if (info != null && info != string.Empty)
                    {
                        Hashtable hashtable = (Hashtable)NGUIJson.jsonDecode(info);
                        if (hashtable.ContainsKey("StrongholdLevel") &&
                            hashtable.ContainsKey("DayTime") &&
                            hashtable.ContainsKey("level") &&
                            hashtable.ContainsKey("num")
                            )
                        {
                            short level = short.Parse(hashtable["level"].ToString());
                            short num = short.Parse(hashtable["num"].ToString());
                            int dayTime = int.Parse(hashtable["DayTime"].ToString());
                            int sLevel = int.Parse(hashtable["StrongholdLevel"].ToString());
                            // A record from another stronghold level or another day is stale. The
                            // point is accepted and rewritten with AttackLevel.
                            if (sLevel != StrongHoldLevelForPirate || dayTime != GetDay())
                            {//主基地等级改变了
                                int num_pirate = WorldLandObj.GetPirateNum(AttackLevel);
                                Getted(unit.x, unit.y, AttackLevel, num_pirate);
                                return true;
                            }
                            // A current record is accepted only when its level equals AttackLevel.
                            // Otherwise the candidate is dropped.
                            if (level == AttackLevel)
                            {
                                int num_pirate = WorldLandObj.GetPirateNum(AttackLevel);
                                Getted(unit.x, unit.y, AttackLevel, num_pirate);
                                return true;
                            }
                            PirateAttackList.Remove(PirateAttackList[index]);
                        }
                        else
                        {
                            PirateAttackList.Remove(PirateAttackList[index]);
                        }
                    }
                    else
                    {
                        int num_pirate = WorldLandObj.GetPirateNum(AttackLevel);
                        Getted(unit.x, unit.y, AttackLevel, num_pirate);
                        return true;
                    }
                }
                return false;
            }
        }
        return false;
    }
    //获取缓存中的某个点
    private bool GetAPointInCache()
    {
        GameDebug.Log("在缓存中找海盗基地", "MyDebug=");
        // CachePirateLand is filled once by scanning the square of half-width MaxDis around the
        // player, minus the inner square of half-width MiniDis. For example, MiniDis 3 skips
        // offsets where both i and j lie in -3..3.
        if (CachePirateLand.Count == 0)
        {
            for (int i = -MaxDis; i <= MaxDis; i++)
            {
                for (int j = -MaxDis; j < MaxDis; j++)
                {
                    if (i >= -MiniDis && i <= MiniDis && j >= -MiniDis && j <= MiniDis)
                    {
                        continue;
                    }
                    // Only points that have a saved PlayerPrefs record with all four keys are
                    // cached.
                    string info = PlayerPrefs.GetString("Pirate" + (ClientRoleInfoUnitX + i) + (ClientRoleInfoUnitY + j));
                    if (info != null && info != string.Empty)
                    {
                        Hashtable hashtable = (Hashtable)NGUIJson.jsonDecode(info);
                        if (hashtable.ContainsKey("StrongholdLevel") &&
                            hashtable.ContainsKey("DayTime") &&
                            hashtable.ContainsKey("level") &&
                            hashtable.ContainsKey("num")
                            )
                        {
                            PirateData data = new PirateData();
                            data.PointX = ClientRoleInfoUnitX + i;
                            data.PointY = ClientRoleInfoUnitY + j;
                            data.Level = short.Parse(hashtable["level"].ToString());
                            data.num = short.Parse(hashtable["num"].ToString());
                            data.DayTime = int.Parse(hashtable["DayTime"].ToString());
                            data.StrongholdLevel = int.Parse(hashtable["StrongholdLevel"].ToString());
                            CachePirateLand.Add(data);
                        }
                    }
                }
            }
        }
        if (CachePirateLand.Count > 0)
        {
            int PirateCount = CachePirateLand.Count;
            for (int i = 0; i < PirateCount; i++)
            {
                // Uses the same acceptance rule as GetInPirateList. Stale records are taken and
                // reset to AttackLevel. Current records are taken only when JudgeApointDetail
                // matches, and then keep their saved count.
                int index = (int)(Random.value * CachePirateLand.Count);
                if (CachePirateLand[index].StrongholdLevel != this.StrongHoldLevelForPirate || CachePirateLand[index].DayTime != GetDay())
                {
                    int num_pirate = WorldLandObj.GetPirateNum(AttackLevel);
                    Getted(CachePirateLand[index].PointX, CachePirateLand[index].PointY, AttackLevel, num_pirate);
                    return true;
                }
                if (JudgeApointDetail(CachePirateLand[index].PointX, CachePirateLand[index].PointY, CachePirateLand[index].Level, CachePirateLand[index].num))
                {
                    Getted(CachePirateLand[index].PointX, CachePirateLand[index].PointY, AttackLevel, CachePirateLand[index].num);
                    return true;
                }
                CachePirateLand.Remove(CachePirateLand[index]);
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// 从地块信息里随机找海盗岛
    /// </summary>
    public void GetAPointinLand()
    {
        GameDebug.Log("从地块信息里找海盗岛", "MyDebug=");
        // Scans the same ring as GetAPointInCache, but keeps only landType 11 tiles that have no
        // saved record yet.
        if (Piratelist.Count == 0)
        {
            WorldLandData data = null;
            SWorldLandData WData = null;
            for (int i = -MaxDis; i <= MaxDis; i++)
            {
                for (int j = -MaxDis; j < MaxDis; j++)
                {
                    if (i >= -MiniDis && i <= MiniDis && j >= -MiniDis && j <= MiniDis)
                    {
                        continue;
                    }
                    //某个点的数据已经保存过了
                    if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Pirate" + (ClientRoleInfoUnitX + i) + (ClientRoleInfoUnitY + j))))
                    {
                        continue;
                    }
                    data = World.Instance.GetWorldLandData(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j);
                    if (data == null || data.Data == null || data.Data.landType != 11)
                    {
                        continue;
                    }
                    Piratelist.Add(data);

                }
            }
        }
        // If that ring found nothing, a second ring from MaxDis out to MaxDis+50 is scanned. This
        // ring does not filter out saved records.
        if (Piratelist.Count == 0)
        {
            //在附近没有合适的点  在进攻范围外重新找
            GameDebug.Log("还是没有找到 开始在更远范围找  范围大于最大范围加50  一定可以找到", "MyDebug=");
            for (int i = -(MaxDis + 50); i <= (MaxDis + 50); i++)
            {
                for (int j = -(MaxDis + 50); j < (MaxDis + 50); j++)
                {
                    if (i >= -MaxDis && i <= MaxDis && j >= -MaxDis && j <= MaxDis)
                    {
                        continue;
                    }
                    WorldLandData WData =World.Instance.GetWorldLandData(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j);
                    if (WData == null || (WData != null && WData.Data == null))
                    {
                        continue;
                    }
                    if (WData.Data.landType != 11)
                    {
                        continue;
                    }
                    Piratelist.Add(WData);

                }
            }
        }
        // Nothing is sent when both rings are empty. Otherwise a random tile is taken with
        // AttackLevel and a count derived for that level.
        if (Piratelist.Count == 0)
            return;
        int index = (int)(Random.value * Piratelist.Count);
        int num_pirate = WorldLandObj.GetPirateNum(AttackLevel);
        Getted(Piratelist[index].xIndex, Piratelist[index].yIndex, AttackLevel, num_pirate);
    }
    /// <summary>
    /// 任务指引获取海盗基地
    /// </summary>
    /// <param name="level"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public WorldUnit GetPirateUnitForGuide(int level, int num)
    {
        WorldUnit aUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        ClientRoleInfoUnitX = aUnit.x;
        ClientRoleInfoUnitY = aUnit.y;
        WorldUnit newUnit = new WorldUnit();
        // A default WorldUnit is returned both when land data is not loaded and when nothing is
        // found. Callers cannot tell the two cases apart from the value.
        if (Singleton<WorldLandDataLoad>.Instance.DWorldLandArray == null)
        {
            return newUnit;
        }
        // The start radius comes from config and is floored at 0. Each pass grows it by 5 and
        // scans only the new 5-wide border. Starting from 0, the first pass covers -5..5 except
        // the centre, and the next covers -10..10 except -5..5.
        int x = int.Parse(ExlField_GameConfig.GetArg2(92));
        if (x < 0)
            x = 0;
        while (true)
        {
            x += 5;
            //范围逐圈延伸
            for (int i = -x; i <= x; i++)
            {
                for (int j = -x; j <= x; j++)
                {
                    if (i >= -x + 5 && i <= x - 5 && j >= -x + 5 && j <= x - 5)
                    {
                        continue;
                    }
                    // Points with a negative coordinate, or with x at or above 1025 or y at or
                    // above 2049, are skipped.
                    if ((ClientRoleInfoUnitX + i) < 0 || (ClientRoleInfoUnitY + j) < 0)
                    {
                        continue;
                    }

                    if ((ClientRoleInfoUnitX + i) >= 1025 || (ClientRoleInfoUnitY + j) >= 2049)
                    {

                        continue;
                    }
                    WorldLandData WData = World.Instance.GetWorldLandData(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j);

                    if (WData != null && WData.Data != null)
                    {
                        if (WData.Data.landType != 11)
                        {
                            continue;
                        }

                        // Tiles still in cooldown are passed over. GetCountDown does the
                        // unit-to-land conversion itself.
                        int countdown = Game.PirateMgr.GetCountDown(ClientRoleInfoUnitX + i, ClientRoleInfoUnitY + j);
                        if (countdown > 0)
                        {
                            continue;
                        }
                        newUnit.x = ClientRoleInfoUnitX + i;
                        newUnit.y = ClientRoleInfoUnitY + j;
                        // The found tile is saved with the level and count passed in, then redrawn
                        // if its land object exists.
                        SavePirateInfo(newUnit.x, newUnit.y, level, num);
                        if (WData.worldLandObj != null)
                        {
                            WData.worldLandObj.SetTexture(WData);
                        }

                        return newUnit;
                    }

                }
            }
            // The search gives up after a pass with a radius above 100 finds nothing. Starting
            // from 0, the last pass scans radius 105.
            if (x > 100)
            {
                GameDebug.Log("没有找到", "MyDebug=");
                return newUnit;
            }
        }
    }
    //设置需要查找的
    public void StartFindPirate(List<FindPirateInfo> FindPirate)
    {
        // Copies the caller's list into info, so later changes to the argument list do not reach
        // info. The element objects are still shared.
        if (info.Count != 0)
        {
            info.Clear();
        }
        info.AddRange(FindPirate);
        if (FindPirateList.Count != 0)
        {
            FindPirateList.Clear();
        }
        // Entries already marked Geted are left out of FindPirateList and count as found.
        for (int i = 0; i < info.Count; i++)
        {
            if (!info[i].Geted)
            {
                FindPirateList.Add(info[i]);
                GameDebug.Log("需要找 " + info[i].Index, "MyDebug=");
            }
        }
        GameDebug.Log("需要找 " + FindPirateList.Count + " 个", "MyDebug=");
    }
    /// <summary>
    /// 发送一个
    /// </summary>
    public void SendToGetPirates()
    {
        // Requests range 6 only while no wanted points are held and the guide check passes. A
        // GuideId of 11 suppresses the request.
        if (_PirateList.Count <= 0)
        {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit() && UIGuideMgr.Instance.GuideId != 11)
            {
                GameSendMsg.C2SGetPirates(6);
            }
        }
    }
    /// <summary>
    /// 循环查找所需海盗基地
    /// </summary>
    public void FindPirateTarget()
    {
        // With no points held, it only requests them and returns.
        if (_PirateList.Count <= 0)
        {
            SendToGetPirates();
            return;
        }
        // Each point is first checked without force, and the loop stops as soon as every wanted
        // entry has a base.
        for (int i = 0; i < _PirateList.Count; i++)
        {
            if (SetWantedPirate(_PirateList[i], false))
            {
                return;
            }
        }
        // If the points alone did not satisfy the list, the remaining entries are assigned by
        // force. While PirateRange is below SetTextDis, the range is then widened by one and
        // requested again.
        if (!FindPirateTargetOver())
        {
            RandomForPirate();
            if (PirateRange < SetTextDis)
            {
                PirateRange += 1;
                GameDebug.Log("发送要海盗的消息：  范围是：" + PirateRange, "MyDebug=");
                GameSendMsg.C2SGetPirates(PirateRange);
            }
        }
    }
    /// <summary>
    /// 没有找到  随机找  这个方法可以保证找到对的海盗岛
    /// </summary>
    private void RandomForPirate()
    {
        // Clamped so the index below stays inside the list. The element is picked at random,
        // counted back from the end of the list.
        if (LastPirateCount >= _PirateList.Count)
        {
            LastPirateCount = _PirateList.Count - 1;
        }
        while (!FindPirateTargetOver())
        {
            // index falls in 0..LastPirateCount-1 and is mapped from the end. With 10 points and
            // LastPirateCount 4, the picks land on positions 9 down to 6, the four points appended
            // last.
            int index = (int)(Random.value * LastPirateCount);
            // Each forced call fills one unfound entry, so the loop ends after at most as many
            // passes as there are entries left.
            if (SetWantedPirate(_PirateList[_PirateList.Count - 1 - index], true))
            {
                return;
            }
            else
            {
                continue;
            }
        }
    }
    /// <summary>
    /// 设置通缉目标
    /// </summary>
    private bool SetWantedPirate(PBPoint point, bool Force = false)
    {
        // The land point is converted to unit space, which is the key space of the saved records
        // and of FindDetail.
        WorldUnit aUnit = World.TransformLandToUnit(point.x, point.y);
        //先找到通缉的要求
        FindDetail(aUnit, Force);
        //判断所有通缉信息是否都已找到
        if (FindPirateTargetOver())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置细节
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="Force">强制查找</param>
    public void FindDetail(WorldUnit unit, bool Force)
    {
        // A forced call gives this unit to the first unfound entry, using that entry's own level
        // and count. It saves the data, redraws nearby tiles and returns without any matching.
        int Pirate_Level = 0;
        int num = 0;
        int distance = 0;
        if (Force)
        {
            for (int i = 0; i < FindPirateList.Count; i++)
            {
                if (!FindPirateList[i].Geted)
                {
                    Pirate_Level = FindPirateList[i].FindPirateLevel;
                    num = FindPirateList[i].num;
                    FindPirateList[i].unit = new WorldUnit();
                    FindPirateList[i].unit.x = unit.x;
                    FindPirateList[i].unit.y = unit.y;
                    FindPirateList[i].Geted = true;
                    SavePirateInfo(unit.x, unit.y, Pirate_Level, num);
                    distance = World.GetDistance(unit.x, unit.y, World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());
                    if (distance < SetTextDis)
                    {
                        WorldLandData dataObj = World.Instance.GetWorldLandData(unit.x, unit.y);
                        if (dataObj != null && dataObj.Data != null && dataObj.Data.landType == 11)
                        {
                            if (dataObj.worldLandObj != null)
                            {
                                dataObj.worldLandObj.SetTexture(dataObj);
                            }
                        }
                    }
                    return;
                }
            }
        }
        // While FindPirateDis is below the configured threshold, a point still in cooldown is
        // skipped.
        if (FindPirateDis < int.Parse(ExlField_GameConfig.GetArg2(109)))
        {
            int CD = Game.PirateMgr.GetCountDown(unit.x, unit.y);
            if (CD > 0)
            {
                return;
            }
        }

        // The point's data is looked up first in PirateDic and then in PlayerPrefs. It is
        // generated fresh when neither has it or when the stored record is from another stronghold
        // level or day.
        if (Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y) != null)
        {
            Pirate_Level = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).Level;
            num = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).num;
            int strongholdLevel = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).StrongholdLevel;
            int dayTime = Game.PirateMgr.GetADictionary("Pirate" + unit.x + unit.y).DayTime;
            if (strongholdLevel == Game.PirateMgr.StrongHoldLevelForPirate && dayTime == GetDay())
            {
                // A matching entry that still has count left is decremented instead of claimed.
                // Count 2 lets two matching points pass before a third is claimed. Every matching
                // entry in the loop is affected, not only the first.
                for (int j = 0; j < FindPirateList.Count; j++)
                {
                    if (FindPirateList[j].FindPirateLevel == Pirate_Level &&
                        FindPirateList[j].num == num && !FindPirateList[j].Geted)
                    {//海盗等级一致   数字一致 匹配上了
                        if (FindPirateList[j].count <= 0)
                        {//通缉次数用完了
                            FindPirateList[j].unit = new WorldUnit();
                            FindPirateList[j].unit.x = unit.x;
                            FindPirateList[j].unit.y = unit.y;
                            FindPirateList[j].Geted = true;
                        }
                        else
                        {
                            FindPirateList[j].count -= 1;
                        }
                    }
                }
            }
            else
            {//主城基地改变了  地图数据不改变 设置的数据就改变
                // Regenerated data is saved first. The tile is redrawn only when it lies within
                // SetTextDis of the current view, and the data is then matched like any other.
                Pirate_Level = WorldLandObj.GetPirateLevel(Min, Max);
                num = WorldLandObj.GetPirateNum(Pirate_Level);
                SavePirateInfo(unit.x, unit.y, Pirate_Level, num);
                distance = World.GetDistance(unit.x, unit.y, World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());
                if (distance < SetTextDis)
                {
                    WorldLandData dataObj = World.Instance.GetWorldLandData(unit.x, unit.y);
                    if (dataObj != null && dataObj.Data != null && dataObj.Data.landType == 11)
                    {
                        if (dataObj.worldLandObj != null)
                        {
                            dataObj.worldLandObj.SetTexture(dataObj);
                        }
                    }
                }
                for (int j = 0; j < FindPirateList.Count; j++)
                {
                    if (FindPirateList[j].FindPirateLevel == Pirate_Level &&
                        FindPirateList[j].num == num && !FindPirateList[j].Geted)
                    {//海盗等级一致   数字一致 匹配上了
                        if (FindPirateList[j].count <= 0)
                        {//通缉次数用完了
                            FindPirateList[j].unit = new WorldUnit();
                            FindPirateList[j].unit.x = unit.x;
                            FindPirateList[j].unit.y = unit.y;
                            FindPirateList[j].Geted = true;
                        }
                        else
                        {
                            FindPirateList[j].count -= 1;
                        }
                    }
                }
            }
        }
        else
        {
            //排除没有保存但数据就在文件中
            string info = PlayerPrefs.GetString("Pirate" + unit.x + unit.y);
            if (!string.IsNullOrEmpty(info))
            {//保存过这个点的信息
                // The record must hold all four keys with integer text, because they are read here
                // without a presence check.
                Hashtable hashtable = (Hashtable)NGUIJson.jsonDecode(info);
                Pirate_Level = int.Parse(hashtable["level"].ToString());
                num = int.Parse(hashtable["num"].ToString());
                int sLevel = int.Parse(hashtable["StrongholdLevel"].ToString());
                int dayTime = int.Parse(hashtable["DayTime"].ToString());
                if (sLevel == Game.PirateMgr.StrongHoldLevelForPirate && dayTime == GetDay())
                {
                    for (int j = 0; j < FindPirateList.Count; j++)
                    {
                        if (FindPirateList[j].FindPirateLevel == Pirate_Level &&
                            FindPirateList[j].num == num && !FindPirateList[j].Geted)
                        {//海盗等级一致   数字一致 匹配上了
                            if (FindPirateList[j].count <= 0)
                            {//通缉次数用完了
                                FindPirateList[j].unit = new WorldUnit();
                                FindPirateList[j].unit.x = unit.x;
                                FindPirateList[j].unit.y = unit.y;
                                FindPirateList[j].Geted = true;
                            }
                            else
                            {
                                FindPirateList[j].count -= 1;
                            }
                        }
                    }
                }
                else
                {
                    Pirate_Level = WorldLandObj.GetPirateLevel(Min, Max);
                    num = WorldLandObj.GetPirateNum(Pirate_Level);
                    SavePirateInfo(unit.x, unit.y, Pirate_Level, num);
                    distance = World.GetDistance(unit.x, unit.y, World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());
                    if (distance < SetTextDis)
                    {
                        WorldLandData dataObj = World.Instance.GetWorldLandData(unit.x, unit.y);
                        if (dataObj != null && dataObj.Data != null && dataObj.Data.landType == 11)
                        {
                            if (dataObj.worldLandObj != null)
                            {
                                dataObj.worldLandObj.SetTexture(dataObj);
                            }
                        }
                    }
                    for (int j = 0; j < FindPirateList.Count; j++)
                    {
                        if (FindPirateList[j].FindPirateLevel == Pirate_Level &&
                            FindPirateList[j].num == num && !FindPirateList[j].Geted)
                        {//海盗等级一致   数字一致 匹配上了
                            if (FindPirateList[j].count <= 0)
                            {//通缉次数用完了
                                FindPirateList[j].unit = new WorldUnit();
                                FindPirateList[j].unit.x = unit.x;
                                FindPirateList[j].unit.y = unit.y;
                                FindPirateList[j].Geted = true;
                            }
                            else
                            {
                                FindPirateList[j].count -= 1;
                            }
                        }
                    }
                }
            }
            else
            {
                // When no record exists anywhere, the point gets fresh data, is saved and then
                // takes part in matching.
                Pirate_Level = WorldLandObj.GetPirateLevel(Min, Max);
                num = WorldLandObj.GetPirateNum(Pirate_Level);
                SavePirateInfo(unit.x, unit.y, Pirate_Level, num);
                distance = World.GetDistance(unit.x, unit.y, World.Instance.GetCurrentUnitX(), World.Instance.GetCurrentUnitY());
                if (distance < SetTextDis)
                {
                    WorldLandData dataObj = World.Instance.GetWorldLandData(unit.x, unit.y);
                    if (dataObj != null && dataObj.Data != null && dataObj.Data.landType == 11)
                    {
                        if (dataObj.worldLandObj != null)
                        {
                            dataObj.worldLandObj.SetTexture(dataObj);
                        }
                    }
                }

                for (int j = 0; j < FindPirateList.Count; j++)
                {
                    if (FindPirateList[j].FindPirateLevel == Pirate_Level &&
                        FindPirateList[j].num == num && !FindPirateList[j].Geted)
                    {//海盗等级一致   数字一致 匹配上了
                        if (FindPirateList[j].count <= 0)
                        {//通缉次数用完了
                            FindPirateList[j].unit = new WorldUnit();
                            FindPirateList[j].unit.x = unit.x;
                            FindPirateList[j].unit.y = unit.y;
                            FindPirateList[j].Geted = true;
                        }
                        else
                        {
                            FindPirateList[j].count -= 1;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 判断通缉要求的基地是否都找完了
    /// </summary>
    public bool FindPirateTargetOver()
    {
        // Returns false while any entry still lacks a base. An empty list counts as finished.
        for (int i = 0; i < FindPirateList.Count; i++)
        {
            if (!FindPirateList[i].Geted)
            {
                return false;
            }

        }
        //重新排序
        for (int i = 0; i < FindPirateList.Count; i++)
        {
            // Once all entries are found, each entry in info with a matching Index is moved to the
            // end in FindPirateList order. Entries that were already Geted stay at the front.
            for (int j = 0; j < info.Count; j++)
            {
                if (info[j].Index == FindPirateList[i].Index)
                {
                    info.Remove(info[j]);
                    info.Add(FindPirateList[i]);
                    break;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Set by DetailPVEInfo from the event being handled, and read by Getted.
    /// </summary>
    private int startTime = 0;
    /// <summary>
    /// 找到海盗岛
    /// </summary>
    public void Getted(int x, int y, int level, int num)
    {
        //保存到字典中
        GameDebug.Log("找到一个海盗点了", "MyDebug=");
        // The point is saved under unit coordinates and then converted to land coordinates for the
        // message. The message also carries the player's land point, startTime, level and count.
        SavePirateInfo(x, y, level, num);
        WorldUnit aUnit = World.TransformUnitToLand(x, y);
        GameSendMsg.C2SPointAndType(aUnit.x, aUnit.y, Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y, startTime, level, num, 1);
    }
    /// <summary>
    /// 根据x、y保存海盗信息
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SavePirateInfo(int x, int y, int level = -1, int num = -1)
    {
        string jsonStr = string.Empty;
        Hashtable hashtable = new Hashtable();
        // A value of -1 means generate: the level comes from WorldLandObj.GetPirateLevel over
        // Min..Max, and then the count is derived from that new level.
        if (level == -1)
        {
            level = WorldLandObj.GetPirateLevel(Min, Max);
        }
        if (num == -1)
        {
            num = WorldLandObj.GetPirateNum(level);
        }
        hashtable.Add("level", level.ToString());
        hashtable.Add("num", num.ToString());
        hashtable.Add("StrongholdLevel", StrongHoldLevelForPirate.ToString());
        hashtable.Add("DayTime", GetDay().ToString());
        jsonStr = NGUIJson.jsonEncode(hashtable);
        // The same key is written to PlayerPrefs and to PirateDic, so both stores stay in step.
        // The stronghold level and day inside the record are what later reads compare to detect
        // stale data.
        PlayerPrefs.SetString("Pirate" + x + y, jsonStr);
        Game.PirateMgr.SetADictionary("Pirate" + x + y, x, y, (short)level, (short)num);
    }
    /// <summary>
    /// 根据服务器时间获取日期数值
    /// </summary>
    /// <returns></returns>
    public int GetDay()
    {
        // The server time is formatted as yyMMdd, the date part is parsed as an integer and 1 is
        // added. Every caller here only compares the result for equality.
        string date = Game.FormatTime(Game.GetServerTimeSeconds(), "yyMMdd HH:mm:ss");
        string[] str = date.Split(' ');
        return int.Parse(str[0]) + 1;

    }
}
