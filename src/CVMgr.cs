/*
 * Keeps the client-side copy of the player's carriers: the carrier list sent by the server, a
 * per-carrier skill level table keyed by produceId, piece counts, plane slots, skill-point reward
 * records and a separate hero skill list. Server messages enter through the Init, Add, Update and
 * Delete methods, which replace or change list entries, re-sort the list with SortCVByForce, and
 * then notify the Game hub so views can refresh. Skill levels live in _skillDic, seeded by
 * CreateNewSkillList with level 0 for each skill and then overwritten by CVSkillUpdate, so a
 * carrier's entry must exist before its skill updates have any effect. Update is driven every
 * frame but works only once per second, counting down repair times and the gold buy and upgrade
 * timers.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Several members reach this data through Game.CVMgr rather than through this object, so they see
/// this state only when this instance is the one Game holds.
/// </summary>
public class CVMgr
{
    #region 航母属性
    //航母英雄技能表的List
    private List<PBIntKeyValue> _HeroSkillList = new List<PBIntKeyValue>();
    /// <summary>
    /// The setter keeps the caller's list object as it is; HeroSkillLists uses this to adopt the
    /// server list.
    /// </summary>
    public List<PBIntKeyValue> HeroSkillList
    {
        get { return _HeroSkillList; }
        set { _HeroSkillList = value; }
    }

    //航母信息表List
    private List<S2CAirCraftCarrier> _CVInfoList = new List<S2CAirCraftCarrier>();
    /// <summary>
    /// Assigning through this setter neither sorts the list nor builds skill entries;
    /// CVInfoListInit does both.
    /// </summary>
    public List<S2CAirCraftCarrier> CVInfoList
    {
        get { return _CVInfoList; }
        set { _CVInfoList = value; }
    }

    //航母碎片字典表
    private Dictionary<int, int> _CVPieceList = new Dictionary<int, int>();
    /// <summary>
    /// Maps item_id to owned count, filled only from bag or item messages of type 7.
    /// </summary>
    public Dictionary<int, int> CVPieceList
    {
        get { return _CVPieceList; }
        set { _CVPieceList = value; }
    }

    //航母身上战机的信息字典表
    private Dictionary<int, PBPlaneInfo> _CVPlaneDic = new Dictionary<int, PBPlaneInfo>();
    /// <summary>
    /// Keyed by gridId across all carriers, so when two carriers have the same gridId, the carrier
    /// handled later in CVInfoListInit decides the stored plane.
    /// </summary>
    public Dictionary<int, PBPlaneInfo> CVPlaneDic
    {
        get { return _CVPlaneDic; }
        set { _CVPlaneDic = value; }
    }

    //航母技能列表
    private Dictionary<int, List<PBIntKeyValue>> _skillDic = new Dictionary<int, List<PBIntKeyValue>>();
    /// <summary>
    /// Key is a carrier produceId; the value is a list of (skill id, level) pairs in CVSkill table
    /// row order.
    /// </summary>
    public Dictionary<int, List<PBIntKeyValue>> CVSkillDic
    {
        get { return _skillDic; }
        set { _skillDic = value; }
    }

    //航母技能点接收奖励记录
    private Dictionary<int, int> _cvReceiveDic = new Dictionary<int, int>();
    /// <summary>
    /// Init adds only keys that are missing, and CVReceiveUpdate changes only keys that exist, so a
    /// key never sent in the initial list can never be stored.
    /// </summary>
    public Dictionary<int, int> CVReceiveDic
    {
        get { return _cvReceiveDic; }
        set { _cvReceiveDic = value; }
    }

    /// <summary>
    /// Seconds between two passes of Update; nextCuredTime holds the realtime at which the next
    /// pass may run.
    /// </summary>
    private float delayCuredTime = 1;
    private float nextCuredTime;
    /// <summary>
    /// Scratch value of the repair loop; after a pass it holds whatever the last carrier in the
    /// list produced, or -1 if the list is empty and no pass has run.
    /// </summary>
    public float CureTime = -1;

    /// <summary>
    /// Set false by CVInfoListAdd and true by CVInfoListDelete just before Game.CVAddDelete, so
    /// that handler can tell which change happened.
    /// </summary>
    private bool isDeleteCV;

    public bool IsDeleteCV
    {
        get { return isDeleteCV; }
        set { isDeleteCV = value; }
    }

    /// <summary>
    /// Call every frame. Because nextCuredTime starts at 0, the first call runs a pass at once, and
    /// later passes run at most once per delayCuredTime of real time, independent of the frame
    /// rate.
    /// </summary>
    public void Update()
    {
        if (Time.realtimeSinceStartup > nextCuredTime)
        {
            nextCuredTime = Time.realtimeSinceStartup + delayCuredTime;
            if (GoldCvStrctInfoC != null)
            {
                if (GoldCvStrctInfoC.GoldBuyTime >= 0)
                {
                    // buyUpdate is at most 0 only while GoldBuyTime is 0 or up to 1, so
                    // Game.S2CCVBuyAndUpTime is called on each pass in that range. For example, a
                    // GoldBuyTime of 1 gives 0 and triggers the call.
                    buyUpdate = GoldCvStrctInfoC.GoldBuyTime - 1;
                    if (buyUpdate <= 0)
                    {//服务器下发
                        Game.S2CCVBuyAndUpTime();
                    }
                }
                if (GoldCvStrctInfoC.GoldUpGradeTime >= 0)
                {
                    // This check uses a strict "below zero", unlike the buy timer: a
                    // GoldUpGradeTime of 0 gives -1 and triggers the call, while a value of 1
                    // gives 0 and does not.
                    UpCvUpdate = GoldCvStrctInfoC.GoldUpGradeTime - 1;
                    if (UpCvUpdate < 0)
                    {//服务器下发
                        Game.S2CCVBuyAndUpTime();
                    }
                }
            }
            // A needTime below 0 marks a carrier that is not under repair, and such carriers are
            // skipped.
            foreach (S2CAirCraftCarrier v in _CVInfoList)
            {
                CureTime = v.needTime;
                if (CureTime < 0)
                    continue;
                if (CureTime >= 0)
                {
                    // The result is cut toward zero when stored. For example, needTime 10 and
                    // deltaTime 0.02 give 9.98, which is stored as 9, so each pass with a
                    // deltaTime between 0 and 1 lowers it by one whole step.
                    CureTime = CureTime - RealTime.deltaTime;
                    v.needTime = (int)CureTime;
                    // Adds the integer in GameConfig row 73, arg 1, to currentHp on every pass,
                    // including the last one. int.Parse throws if that field is not an integer.
                    v.currentHp += int.Parse(ExlField_GameConfig.GetArg1(73));
                    // A needTime of 0 gives -0.02, which casts back to 0. The -1 written here
                    // makes later passes skip the carrier, so C2SAutoCured is sent once per
                    // repair.
                    if (CureTime < 0)
                    {
                        v.needTime = -1;
                        GameSendMsg.C2SAutoCured(v.produceId);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 通过ProduceId拿到这个航母的维修时间
    /// </summary>
    /// <param name="procuceId"></param>
    /// <returns></returns>
    public int GetCureTimeById(int procuceId)
    {
        // Returns the needTime of the first carrier with this produceId. The -1 for an unknown id
        // is the same value that marks a carrier not under repair, so callers cannot tell the two
        // cases apart.
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            if (procuceId == v.produceId)
            {
                return v.needTime;
            }
        }
        return -1;
    }

    /// <summary>
    /// 航母有无战机上舰时用于数据处理
    /// </summary>
    /// <param name="formationid">编队ID</param>
    /// <returns></returns>
    public bool HavePlaneOnAC(int formationid)//本身已经判断过编队已存在航母
    {
        // Returns true only if the formation id appears in DockMgr.WarShipFormation and some
        // carrier with that formationId has a plane slot whose info is set. An empty slot list or
        // an unlisted formation gives false.
        for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
        {
            if (Game.DockMgr.WarShipFormation[i].formationId == formationid)
            {
                for (int j = 0; j < _CVInfoList.Count; j++)
                {
                    if (_CVInfoList[j].formationId == formationid)
                    {
                        foreach (PBIntPlaneInfo v in _CVInfoList[j].battlePlane)
                        {
                            if (v.info != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    //新建军师技能List
    private List<PBIntKeyValue> CreateNewSkillList(int cvImageId)
    {
        // Builds a fresh list with one entry per CVSkill row whose CVImageId equals the argument
        // (callers pass the carrier infoId), each at level 0. No matching rows gives an empty
        // list, and a field that does not parse as an integer throws.
        List<PBIntKeyValue> skillList = new List<PBIntKeyValue>();
        for (int i = 0; i < ExlDataMgr.CVSkill.GetRowCount(); i++)
        {
            ExlRow cvrow = ExlDataMgr.CVSkill.GetRowByIndex(i);
            if (cvrow == null)
                continue;
            if (int.Parse(cvrow.GetRowField(ExlField_CVSkill.CVImageId).ToString()) == cvImageId)
            {
                PBIntKeyValue skillInfo = new PBIntKeyValue();
                skillInfo.key = int.Parse(cvrow.GetRowField(ExlField_CVSkill.SkillId).ToString());
                skillInfo.value = 0;
                skillList.Add(skillInfo);

            }
        }
        return skillList;
    }

    /// <summary>
    /// 初始化航母信息
    /// </summary>
    /// <param name="cvRoleList"></param>
    public void CVInfoListInit(S2CRoleAirCraftCarrier cvRoleList)
    {
        // Keeps the message's list object itself, not a copy, and sorts it in place.
        _CVInfoList = cvRoleList.airCraftCarrier;
        SortCVList();
     
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            GUIDebugger.AddDebugString("cv.lastLoginLevel=="+v.lastLoginLevel+",,,cv.level=="+v.level+",,Game.PopupControlMgr.IsOnceOpenCvUp=== "+ Game.PopupControlMgr.IsOnceOpenCvUp);
            // IsOnceOpenCvUp is cleared on the first carrier that gained levels since the last
            // login, so at most one level-up box opens per init, for the first such carrier in
            // sorted order.
            if (v.lastLoginLevel < v.level && Game.PopupControlMgr.IsOnceOpenCvUp)
            {
                // Snapshot with the level set back to lastLoginLevel, so the box can show the old
                // level next to the current one. The slot and skill lists are new lists filled
                // with the same elements.
                S2CAirCraftCarrier _last = new S2CAirCraftCarrier();
                _last.produceId = v.produceId;
                _last.infoId = v.infoId;
                _last.level = v.lastLoginLevel;
                _last.exp = v.exp;
                _last.state = v.state;
                _last.skillPoint = v.skillPoint;
                _last.battlePlane.AddRange(v.battlePlane);
                _last.skill.AddRange(v.skill);
                _last.currentHp = v.currentHp;
                _last.formationId = v.formationId;
                _last.needTime = v.needTime;
                HeroLevelUpBox.OpenHeroLevelBox(_last, v, false);
                Game.PopupControlMgr.IsOnceOpenCvUp = false;
                Game.PopupControlMgr.SetPopInfo(new object[1] { 2 });
            }
            //判断如果皆苏List里没有这个在字典里创建一个新的军师技能List
            if (!_skillDic.ContainsKey(v.produceId))
            {
                // An existing entry is kept on re-init, so skills missing from the message keep
                // their earlier levels, while skills in the message are overwritten below.
                _skillDic.Add(v.produceId, CreateNewSkillList(v.infoId));
            }
            // Each skill goes through CVSkillUpdate, which also fires Game.CVInfoUpdate and
            // Game.CVSkillUpdate, so init sends one pair of notifications per skill.
            foreach (PBIntKeyValue skill in v.skill)
            {
                PBArg3 updateinfo = new PBArg3();
                updateinfo.arg1 = v.produceId;
                updateinfo.arg2 = skill.key;
                updateinfo.arg3 = skill.value;
                CVSkillUpdate(updateinfo);
            }
            // Inserts or overwrites the slot's plane by gridId. Only this method writes
            // CVPlaneDic; CVPlaneUpdate changes the carrier's slot but not this table.
            foreach(PBIntPlaneInfo  item in v.battlePlane)
            {
                if (CVPlaneDic.ContainsKey(item.gridId))
                {
                    CVPlaneDic[item.gridId] = item.info;

                }else
                {
                    CVPlaneDic.Add(item.gridId, item.info);
                }
            }
        }
    }

    /// <summary>
    /// (初始化和刷新航母列表时使用)航母排序
    /// 1，编队排序;
    /// 2，品质排序;
    /// 3，等级排序
    /// </summary>
    public void SortCVList()
    {
        // List.Sort is not stable, so carriers that SortCVByForce rates equal (returns 0) may swap
        // places between sorts.
        _CVInfoList.Sort(SortCVByForce);
    }

    /// <summary>
    /// 未编队航母列表中是否已有该航母
    /// </summary>
    /// <param name="cvProduceId"></param>
    /// <returns></returns>
    private bool CheckHaveInNoFormarionList(int cvProduceId)
    {
        // Linear search that stops at the first carrier in cvNoForamationList with the given
        // produceId.
        foreach (S2CAirCraftCarrier item in cvNoForamationList)
        {
            if (item.produceId == cvProduceId)
            {
                return true;
            }
        }
        return false;
    }


    private List<S2CAirCraftCarrier> cvForamationList = new List<S2CAirCraftCarrier>();
    private List<S2CAirCraftCarrier> cvNoForamationList = new List<S2CAirCraftCarrier>();
    /// <summary>
    /// Orders by formationId ascending and returns 0 on ties.
    /// </summary>
    private int SortCV(S2CAirCraftCarrier a, S2CAirCraftCarrier b)
    {
        if (a.formationId > b.formationId)
        {
            return 1;
        }
        else if (a.formationId < b.formationId)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 无编队的航母排序
    /// 1，infoId排序;
    /// 2，level排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private int SortCVNoFormation(S2CAirCraftCarrier a, S2CAirCraftCarrier b)
    {
        // Orders by infoId ascending, then by level ascending for equal infoId; 0 when both match.
        if (a.infoId > b.infoId)
        {
            return 1;
        }
        else if (a.infoId < b.infoId)
        {
            return -1;
        }
        else
        {
            if (a.infoId == b.infoId)
            {
                if (a.level > b.level)
                {
                    return 1;
                }
                else if (a.level < b.level)
                {
                    return -1;
                }

            }
        }
        return 0;
    }

    private int lastCVInfoId;
    /// <summary>
    /// Holds the infoId of the entry as it was before CVInfoListUpdate replaced it.
    /// </summary>
    private int curCVInfoId;

    /// <summary>
    /// 航母信息表变化，包括战斗中的一些变化，参加冒险行军导致的更新
    /// </summary>
    /// <param name="newinfo"></param>
    public void CVInfoListUpdate(S2CAirCraftCarrier newinfo)
    {
        // Matches by produceId. If no carrier matches, nothing is replaced or added, but the list
        // is still re-sorted and Game.CVInfoUpdate still gets newinfo.
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == newinfo.produceId)
            {
                if (_CVInfoList[i].level < newinfo.level)
                {
                    // Runs before the replacement, so the box receives the old object and the new
                    // one, and opens only when the level went up.
                    HeroLevelUpBox.OpenHeroLevelBox(_CVInfoList[i], newinfo, true);
                }
                curCVInfoId = _CVInfoList[i].infoId;
                // The stored entry becomes the message object itself; references to the old object
                // held elsewhere no longer point into the list.
                _CVInfoList[i] = newinfo;
                // Skills and skill points are rebuilt from the server data on every update;
                // lastCVInfoId records the type handled last.
                {
                    // Together with the check below, this ensures the entry is always a fresh
                    // zero-level list from CreateNewSkillList, so a skill missing from newinfo
                    // ends up at 0 rather than keeping an old level.
                    if (_skillDic.ContainsKey(_CVInfoList[i].produceId))
                    {
                        _skillDic[_CVInfoList[i].produceId] = CreateNewSkillList(_CVInfoList[i].infoId);
                    }
                    //刷新一次技能List
                    if (!_skillDic.ContainsKey(_CVInfoList[i].produceId))
                    {
                        _skillDic.Add(_CVInfoList[i].produceId, CreateNewSkillList(_CVInfoList[i].infoId));
                    }
                    foreach (PBIntKeyValue skill in _CVInfoList[i].skill)
                    {
                        PBArg3 updateinfo = new PBArg3();
                        updateinfo.arg1 = _CVInfoList[i].produceId;
                        updateinfo.arg2 = skill.key;
                        updateinfo.arg3 = skill.value;
                        CVSkillUpdate(updateinfo);
                    }
                    //重置航母技能点
                    PBIntKeyValue intkeyvalue = new PBIntKeyValue();
                    // Goes through CVSkillPointUpdate so the skill-point notifications fire as
                    // well, not only the field write.
                    intkeyvalue.key = _CVInfoList[i].produceId;
                    intkeyvalue.value = _CVInfoList[i].skillPoint;
                    CVSkillPointUpdate(intkeyvalue);
                    lastCVInfoId = curCVInfoId;
                }
            }
        }
        SortCVList();
        Game.CVInfoUpdate(newinfo);
    }

    /// <summary>
    /// 航母信息表变化，增加CV
    /// </summary>
    /// <param name="newinfo"></param>
    public void CVInfoListAdd(S2CAirCraftCarrier newinfo)
    {
        // The carrier is added and sorted first, so CityOutSortMgr.InitCV and the loop below
        // already see it in place.
        if (_CVInfoList != null)
        {
            _CVInfoList.Add(newinfo);
        }
        SortCVList();
        CityOutSortMgr.Instance.InitCV();
        // Unlike CVInfoListUpdate, entries that already exist are left alone, and only carriers
        // with no skill entry get one built and filled from their server skills.
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            //判断如果皆苏List里没有这个在字典里创建一个新的皆苏技能List
            if (!_skillDic.ContainsKey(v.produceId))
            {
                _skillDic.Add(v.produceId, CreateNewSkillList(v.infoId));
                foreach (PBIntKeyValue skill in v.skill)
                {
                    PBArg3 updateinfo = new PBArg3();
                    updateinfo.arg1 = v.produceId;
                    updateinfo.arg2 = skill.key;
                    updateinfo.arg3 = skill.value;
                    CVSkillUpdate(updateinfo);
                }
            }
        }

        //末级处理
        Game.GetCV(newinfo.infoId);
        // Cleared before Game.CVAddDelete so its handler reads this as an addition.
        isDeleteCV = false;
        Game.CVAddDelete(newinfo.infoId);
    }

    /// <summary>
    /// 航母信息表变化，减少CV
    /// </summary>
    /// <param name="newinfo"></param>
    public void CVInfoListDelete(S2CAirCraftCarrier newinfo)
    {
        // Only the list changes here; the _skillDic and CVPlaneDic entries for this produceId stay
        // as they were.
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == newinfo.produceId)
            {
                _CVInfoList.Remove(_CVInfoList[i]);
            }
        }
        SortCVList();
        isDeleteCV = true;
        Game.CVAddDelete(newinfo.infoId);
    }

    private GoldCvStrctInfo _goldCvStrctInfoC;

    /// <summary>
    /// The getter creates an empty GoldCvStrctInfo on first access or after null was assigned, so
    /// reading it always returns an object.
    /// </summary>
    public GoldCvStrctInfo GoldCvStrctInfoC
    {
        get
        {
            if (_goldCvStrctInfoC == null)
            {
                _goldCvStrctInfoC = new GoldCvStrctInfo();
            }
            return _goldCvStrctInfoC;
        }
        set { _goldCvStrctInfoC = value; }
    }

    public bool IsPopWindow = false;
    public bool IsPopGetCvWindow = false;
    public int nowID;

    /// <summary>
    /// 航母碎片列表初始化
    /// </summary>
    /// <param name="piece"></param>
    public void CVPieceListInit(List<PBAllBags> piece)
    {
        // Only bags of type 7 are read. Counts are inserted or overwritten but never cleared, so
        // an item missing from this message keeps its earlier count, and no notification is sent.
        foreach (PBAllBags bag in piece)
        {
            if (bag.type == 7)
            {
                foreach (PBItem item in bag.items)
                {
                    if (_CVPieceList.ContainsKey(item.item_id))
                    {
                        _CVPieceList[item.item_id] = item.num;
                    }
                    else
                    {
                        _CVPieceList.Add(item.item_id, item.num);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 航母碎片列表表变化
    /// </summary>
    /// <param name="item"></param>
    public void CVPieceListUpdate(S2CItemUpdate item)
    {
        // Any other item type is ignored without notification; a count of 0 is stored as an entry
        // with value 0, not removed.
        if (item.type == 7)
        {
            if (CVPieceList.ContainsKey(item.item_id))
            {
                CVPieceList[item.item_id] = item.num;
            }
            else
            {
                CVPieceList.Add(item.item_id, item.num);
            }
            Game.CVPieveUpdate();
        }
    }

    public bool isUPdate;
    /// <summary>
    /// 航母上飞机变化
    /// </summary>
    /// <param name="ays"></param>
    public void CVPlaneUpdate(S2CBattlePlaneArrange ays)
    {
        // Expects each matching carrier to have at least three slots, since indexes 0 to 2 are
        // read directly; fewer slots throws. If no slot matches, s stays null and
        // Game.CVInfoUpdate still receives it.
        S2CAirCraftCarrier s = null;
        for (int x = 0; x < _CVInfoList.Count; x++)
        {
            if (_CVInfoList[x].produceId == ays.airCraftCarrierId)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (_CVInfoList[x].battlePlane[i].gridId == ays.info.gridId)
                    {
                        s = _CVInfoList[x];
                        _CVInfoList[x].battlePlane[i].info = ays.info.info;
                    }
                }
            }
        }
        Game.CVInfoUpdate(s);
        Game.CVPlaneUpdate();
    }

    /// <summary>
    /// Replaces the plane in the first slot, across all carriers, that holds the same produce_id,
    /// notifies once and stops. If nothing matches, no notification is sent.
    /// </summary>
    public void CAAirChanged(PBPlaneInfo info)
    {
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].battlePlane != null)
            {
                foreach(PBIntPlaneInfo u in _CVInfoList[i].battlePlane)
                {
                    if (u.info != null && u.info.produce_id == info.produce_id)
                    {
                        u.info = info;
                        Game.S2CAirOnACChanged(info);
                        return;
                    }
                }
            }        
        }
    }

    /// <summary>
    /// 航母的EXP信息更新
    /// </summary>
    /// <param name="exp"></param>
    public void CVExpUpdate(PBIntLongKeyValue exp)
    {
        // exp.key is a produceId. Game.CVInfoUpdate runs even when no carrier matches, with null.
        S2CAirCraftCarrier s = null;
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == exp.key)
            {
                _CVInfoList[i].exp = exp.value;
                s = _CVInfoList[i];
            }
        }
        Game.CVInfoUpdate(s);
    }
    /// <summary>
    /// 航母的Level信息更新
    /// </summary>
    /// <param name="level"></param>
    public void CVLevelUpdate(PBIntKeyValue level)
    {
        S2CAirCraftCarrier s = null;
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == level.key)
            {
                // Copies the fields before the level is overwritten, so the box gets the old and
                // new states. lastLoginLevel is not copied and stays at its default in the
                // snapshot.
                S2CAirCraftCarrier oldInfo = new S2CAirCraftCarrier();
                oldInfo.battlePlane.AddRange(_CVInfoList[i].battlePlane);
                oldInfo.currentHp = _CVInfoList[i].currentHp;
                oldInfo.exp = _CVInfoList[i].exp;
                oldInfo.formationId = _CVInfoList[i].formationId;
                oldInfo.infoId = _CVInfoList[i].infoId;
                oldInfo.level = _CVInfoList[i].level;
                oldInfo.needTime = _CVInfoList[i].needTime;
                oldInfo.produceId = _CVInfoList[i].produceId;
                oldInfo.skill.AddRange(_CVInfoList[i].skill);
                oldInfo.skillPoint = _CVInfoList[i].skillPoint;
                oldInfo.state = _CVInfoList[i].state;
                _CVInfoList[i].level = level.value;
                HeroLevelUpBox.OpenHeroLevelBox(oldInfo, _CVInfoList[i], true);
                s = _CVInfoList[i];
            }
        }
        Game.CVInfoUpdate(s);
    }

    /// <summary>
    /// Unlike the once-only check in CVInfoListInit, this opens a box for every carrier whose
    /// lastLoginLevel is below its level. lastLoginLevel is not changed here, so each call opens
    /// the boxes again.
    /// </summary>
    public void LoginCVLevelBox()
    {
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].lastLoginLevel < _CVInfoList[i].level)
            {
                S2CAirCraftCarrier oldInfo = new S2CAirCraftCarrier();
                oldInfo.produceId = _CVInfoList[i].produceId;
                oldInfo.infoId = _CVInfoList[i].infoId;
                oldInfo.level = _CVInfoList[i].lastLoginLevel;
                oldInfo.exp = _CVInfoList[i].exp;
                oldInfo.state = _CVInfoList[i].state;
                oldInfo.skillPoint = _CVInfoList[i].skillPoint;
                oldInfo.battlePlane.AddRange(_CVInfoList[i].battlePlane);
                oldInfo.skill.AddRange(_CVInfoList[i].skill);
                oldInfo.currentHp = _CVInfoList[i].currentHp;
                oldInfo.formationId = _CVInfoList[i].formationId;
                oldInfo.needTime = _CVInfoList[i].needTime;
                GameDebug.Log("oldInfo.level ===" + oldInfo.level + "newinfo ===" + _CVInfoList[i].level, "MyDebug=");
                HeroLevelUpBox.OpenHeroLevelBox(oldInfo, _CVInfoList[i], true);
            }
        }
    }
    /// <summary>
    /// 航母的SkillPoint信息更新
    /// </summary>
    /// <param name="point"></param>
    public void CVSkillPointUpdate(PBIntKeyValue point)
    {
        // Both notifications fire even when no carrier has this produceId, with s still null.
        S2CAirCraftCarrier s = null;
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == point.key)
            {
                _CVInfoList[i].skillPoint = point.value;
                s = _CVInfoList[i];
            }
        }
        Game.CVInfoUpdate(s);
        //更新技能点数量
        Game.CVSkillPointUpdate(point);
    }
    /// <summary>
    /// 航母技能信息更新
    /// </summary>
    /// <param name="skill"></param>
    public void CVSkillUpdate(PBArg3 skill)
    {
        // arg1 is the produceId, arg2 the skill id and arg3 the new level. Only an entry already
        // in _skillDic is changed, so a skill id that CreateNewSkillList did not create for this
        // carrier is dropped, and the carrier must also be in the list.
        S2CAirCraftCarrier s = null;
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == skill.arg1)
            {

                if (_skillDic.ContainsKey(skill.arg1))
                {
                    for (int j = 0; j < _skillDic[skill.arg1].Count; j++)
                    {
                        if (_skillDic[skill.arg1][j].key == skill.arg2)
                        {
                            _skillDic[skill.arg1][j].value = skill.arg3;
                        }
                    }
                }
                s = _CVInfoList[i];
            }
        }
        Game.CVInfoUpdate(s);
        Game.CVSkillUpdate(skill.arg1, skill.arg2, skill.arg3);
    }

    /// <summary>
    /// Returns 0 when the carrier, its skill entry or the skill is missing, the same as a skill at
    /// level 0.
    /// </summary>
    public int GetSkillLv(int cvproduceId, int skillId)
    {
        int level = 0;
        foreach (S2CAirCraftCarrier info in _CVInfoList)
        {
            if (info.produceId == cvproduceId)
            {
                if (_skillDic.ContainsKey(info.produceId))
                {
                    foreach (PBIntKeyValue v in _skillDic[info.produceId])
                    {
                        if (v.key == skillId)
                        {
                            level = v.value;
                        }
                    }
                }
            }
        }
        return level;
    }

    /// <summary>
    /// 航母状态更新
    /// </summary>
    /// <param name="point"></param>
    public void CVStateUpdate(S2CAirCraftCarrierState point)
    {
        // formationId may change here, which is why the list is re-sorted before views are
        // notified.
        S2CAirCraftCarrier s = null;
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            if (v.produceId == point.produceId)
            {
                v.state = point.state;
                v.formationId = point.formationId;
                v.currentHp = point.currentHp;
                v.exp = point.exp;
                v.needTime = point.needTime;
                s = v;
            }
        }
        SortCVList();
        Game.CVInfoUpdate(s);
    }

    /// <summary>
    /// 航母重置技能
    /// </summary>
    /// <param name="cvproduceId"></param>
    public void CVResetSkill(int cvproduceId)
    {
        // Resets levels only for a carrier that already has a skill entry; skillPoint is left as
        // it is, and notifications fire either way.
        S2CAirCraftCarrier s = null;
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].produceId == cvproduceId)
            {
                if (_skillDic.ContainsKey(cvproduceId))
                {
                    _skillDic[cvproduceId] = CreateNewSkillList(_CVInfoList[i].infoId);
                }
                s = _CVInfoList[i];
            }
        }
        Game.CVInfoUpdate(s);
        Game.CVSkillResetUpdate();
    }

    /// <summary>
    /// 获得航母信息ID
    /// </summary>
    /// <param name="produceId"></param>
    /// <returns></returns>
    public int GetCVInfoId(int produceId)
    {
        // 0 when not found; with duplicate produceIds the last in sorted order wins.
        int id = 0;
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            if (v.produceId == produceId)
            {
                id = v.infoId;
            }
        }
        return id;
    }

    /// <summary>
    /// 获得航母信息
    /// </summary>
    /// <param name="produceId"></param>
    /// <returns></returns>
    public S2CAirCraftCarrier GetCVInfo(int produceId)
    {
        // Compares the argument with infoId, not produceId. With several carriers of the same
        // infoId, the last in sorted order is returned, and null when none match.
        S2CAirCraftCarrier id = null;
        foreach (S2CAirCraftCarrier v in _CVInfoList)
        {
            if (v.infoId == produceId)
            {
                id = v;
            }
        }
        return id;
    }

    /// <summary>
    /// 根据战机ID获得航母统率力
    /// </summary>
    /// <param name="airid"></param>
    /// <returns></returns>
    public int GetCommondByAirId(int airid)
    {
        // Finds the carrier that holds this plane and combines table and boost values for bonus
        // ids 119 and 54 with integer math. For example, base 100, CVData 119 value 10, boost 119
        // value 5, boost 54 value 2000 and CVData 54 value 500 give (115 × 12500) / 10000 = 143,
        // the fraction dropped. Returns 0 when no carrier holds the plane.
        foreach (S2CAirCraftCarrier cvInfo in _CVInfoList)
        {
            if (cvInfo.battlePlane == null)
                continue;
            foreach (PBIntPlaneInfo plane in cvInfo.battlePlane)
            {

                if (plane.info != null)
                {
                    if (plane.info.produce_id == airid)
                    {
                        return (ExlField_CVData.GetCommandRealValue(cvInfo.infoId, cvInfo.level) + ExlField_CVData.GetAddBuffer(cvInfo.infoId, 119) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119)) * (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54) + ExlField_CVData.GetAddBuffer(cvInfo.infoId, 54)) / 10000;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据加成ID获得航母技能加成
    /// </summary>
    /// <param name="cvProduceId"></param>
    /// <param name="boostid"></param>
    /// <returns></returns>
    public int GetCVSkillAdd(int cvProduceId, int boostid)
    {
        // Starts from an empty list, so a carrier with no entry falls through to a sum of 0; the
        // null test catches only a null list stored in the table.
        List<PBIntKeyValue> skillinfoList = new List<PBIntKeyValue>();
        foreach (KeyValuePair<int, List<PBIntKeyValue>> item in _skillDic)
        {
            if (item.Key == cvProduceId)
            {
                skillinfoList = item.Value;
            }
        }
        if (skillinfoList == null)
        {
            return 0;
        }
        int value = 0;
        // Fills the shared field SkillTypelist, so this method depends on that field and
        // overwrites it on every call.
        GetIDByBoostID(boostid);
        if (SkillTypelist.Count == 0)
            return 0;
        for (int i = 0; i < skillinfoList.Count; i++)
        {
            for (int j = 0; j < SkillTypelist.Count; j++)
            {
                if (skillinfoList[i].key == SkillTypelist[j])
                {
                    // Adds one table bonus for each of the carrier's skills that this bonus id
                    // lists. For example, if the bonus lists skills 11 and 12 and the carrier has
                    // skill 11 at level 2, only the level-2 value of skill 11 is added.
                    value = value + GetSkillLvAdded(SkillTypelist[j], skillinfoList[i].value);
                }
            }
        }
        return value;
    }

    private List<int> SkillTypelist = new List<int>();
    /// <summary>
    /// 根据传进来的加成ID取得对应的技能ID列表
    /// </summary>
    private void GetIDByBoostID(int boostid)
    {
        // Cleared first, then refilled with the SkillID of every CVSkillType row whose BonusId
        // equals boostid, in row order. The casts need the fields to hold boxed ints.
        SkillTypelist.Clear();
        ExlRow cvskillrow = null;
        for (int i = 0; i < ExlDataMgr.CVSkillType.GetRowCount(); i++)
        {
            cvskillrow = ExlDataMgr.CVSkillType.GetRowByIndex(i);
            if (cvskillrow == null)
                continue;
            if ((int)cvskillrow.GetRowField(ExlField_CVSkillType.BonusId) == boostid)
            {
                SkillTypelist.Add((int)cvskillrow.GetRowField(ExlField_CVSkillType.SkillID));
            }
        }
    }

    /// <summary>
    /// 根据技能ID和技能等级得到加成值
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    private int GetSkillLvAdded(int id, int lv)
    {
        // ValueId is a comma-separated list with one entry per level: level 1 takes the first
        // entry. For example, "5,8,13" at level 2 picks CVSkillValue row 8. A level above the
        // entry count throws, and level 0 leaves the id at 0, whose row (if any) is then used.
        int _bonusNumID = 0;
        ExlRow cvskillValRow = ExlDataMgr.CVSkillType.GetRowById(id);
        if (cvskillValRow != null)
        {
            string[] _str = cvskillValRow.GetRowField(ExlField_CVSkillType.ValueId).ToString().Split(',');
            if (lv > 0)
            {
                _bonusNumID = int.Parse(_str[lv - 1]);
            }
        }
        ExlRow cvskillBonusRow = ExlDataMgr.CVSkillValue.GetRowById(_bonusNumID);
        if (cvskillBonusRow != null)
        {
            return (int)cvskillBonusRow.GetRowField(ExlField_CVSkillValue.BonusNum);
        }
        return 0;
    }

    public void CVReceiveInit(List<PBIntKeyValue> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!_cvReceiveDic.ContainsKey(list[i].key))
            {
                _cvReceiveDic[list[i].key] = list[i].value;
            }
        }
    }
    /// <summary>
    /// 航母技能点派遣记录变化
    /// </summary>
    /// <param name="info"></param>
    public void CVReceiveUpdate(PBIntKeyValue info)
    {
        // Unknown keys are not added, but Game.S2CCVReveice is still called with the key.
        if (_cvReceiveDic.ContainsKey(info.key))
        {
            _cvReceiveDic[info.key] = info.value;
        }
        Game.S2CCVReveice(info.key);
    }
    /// <summary>
    /// 获得航母技能点派遣记录数量
    /// </summary>
    /// <param name="infoId"></param>
    /// <returns></returns>
    public int GetCVReceiveCount(int infoId)
    {
        // Missing keys count as 0.
        if (_cvReceiveDic.ContainsKey(infoId))
        {
            return _cvReceiveDic[infoId];
        }
        return 0;
    }
    /// <summary>
    /// Searches Game.CVMgr's list for the first matching produceId; 0 when not found.
    /// </summary>
    public int GetInfoIDByCVID(int CVID)
    {
        foreach (S2CAirCraftCarrier v in Game.CVMgr._CVInfoList)
        {
            if (v.produceId == CVID)
            {
                return v.infoId;
            }
        }
        return 0;
    }
    /// <summary>
    /// SortCVByForce uses this, and a carrier it cannot find (result 0) is sorted after the other.
    /// </summary>
    public int GetLVIDByCVID(int CVID)
    {
        foreach (S2CAirCraftCarrier v in Game.CVMgr._CVInfoList)
        {
            if (v.produceId == CVID)
            {
                return v.level;
            }
        }
        return 0;
    }
    /// <summary>
    /// 航母状态显示颜色
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public Color GetStateLabelColor(int state)
    {
        // Each state from 0 to 5 has a fixed color; any other state falls back to white, the same
        // as state 0.
        Color _color = Color.white;
        switch (state)
        {
            case 0:
                _color = Color.white;
                break;
            case 1:
                _color = new Color(38f / 255f, 180f / 255f, 51f / 255f);
                break;
            case 2:
                _color = new Color(254f / 255f, 106f / 255f, 8f / 255f);
                break;
            case 3:
                _color = new Color(254f / 255f, 193f / 255f, 8f / 255f);
                break;
            case 4:
                _color = new Color(5f / 255f, 154f / 255f, 223f / 255f);
                break;
            case 5:
                _color = new Color(255f / 255f, 216f / 255f, 99f / 255f);
                break;
        }
        return _color;
    }

    /// <summary>
    /// 航母状态显示文字
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public string GetStateLabelText(int state)
    {
        // Each state from 0 to 5 reads one text entry; any other state returns an empty string.
        string _text = string.Empty;
        switch (state)
        {
            case 0:
                _text =ExlDataMgr.GetText(2125);
                break;
            case 1:
                _text =ExlDataMgr.GetText(2123);
                break;
            case 2:
                _text =ExlDataMgr.GetText(2124);
                break;
            case 3:
                _text =ExlDataMgr.GetText(2126);
                break;
            case 4:
                _text =ExlDataMgr.GetText(2127);
                break;
            case 5:
                _text =ExlDataMgr.GetText(2128);
                break;
        }
        return _text;
    }
    /// <summary>
    /// 所有战机是否在舰
    /// </summary>
    /// <returns></returns>
    public bool NoAirInAC()
    {
        // True when no slot of any carrier holds a plane, including when there are no carriers or
        // no slots.
        for (int i = 0; i < _CVInfoList.Count; i++)
        {
            if (_CVInfoList[i].battlePlane != null)
            {
                if (_CVInfoList[i].battlePlane.Count > 0)
                {
                    foreach (PBIntPlaneInfo u in _CVInfoList[i].battlePlane)
                    {
                        if (u.info != null)
                        {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }
    /// <summary>
    /// 检查主力编队是否无战机
    /// </summary>
    /// <returns></returns>
    public bool NoAirInFristAC()
    {
        // Looks only at the first carrier after sorting, which is the formation member with the
        // lowest formationId when one exists. Unlike NoAirInAC, an empty list gives false here.
        if (_CVInfoList.Count >= 1)
        {
            if (_CVInfoList[0].battlePlane != null)
            {
                if (_CVInfoList[0].battlePlane.Count > 0)
                {
                    foreach (PBIntPlaneInfo u in _CVInfoList[0].battlePlane)
                    {
                        if (u.info != null)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        else
        {
            return false;
        }

    }

    #endregion
    #region 航母英雄技能


    public void HeroSkillReset()
    {
        _HeroSkillList = new List<PBIntKeyValue>();
    }

    /// <summary>
    /// 皆苏技能初始化列表
    /// </summary>
    /// <param name="skillList"></param>
    public void HeroSkillLists(List<PBIntKeyValue> skillList)
    {
        // Takes the caller's list as the live list.
        HeroSkillList = skillList;
    }

    /// <summary>
    /// The incoming value, kept so UpdateSkill can insert it.
    /// </summary>
    private PBIntKeyValue skillUp;
    /// <summary>
    /// 更新皆苏技能List是否要入队一个技能
    /// </summary>
    /// <param name="ays"></param>
    public void HeroSkillUp(PBIntKeyValue ays)
    {
        // The return right after UpdateSkill is needed because that call changes the list, and
        // continuing the foreach would throw. An existing skill is moved to the end of the list
        // with its new value; a new key is appended.
        skillUp = ays;
        foreach (PBIntKeyValue HSkill in HeroSkillList)
        {
            if (HSkill.key == ays.key)
            {
                UpdateSkill(HSkill);
                return;
            }
        }
        HeroSkillList.Add(skillUp);
    }

    /// <summary>
    /// 如果那个技能已经存在过则更新数据
    /// </summary>
    /// <param name="HSkill"></param>
    private void UpdateSkill(PBIntKeyValue HSkill)
    {
        HeroSkillList.Remove(HSkill);
        HeroSkillList.Add(skillUp);
    }
    #endregion

    public ExlRow _BuyDiscount;

    /// <summary>
    /// Assignments through the property are discarded; only the public field stores a row.
    /// </summary>
    public ExlRow BuyDiscount
    {
        get { return _BuyDiscount; }
        set { }
    }
    float buyUpdate;
    float UpCvUpdate;
    /// <summary>
    /// Replaces Game.CVMgr's gold info with a new object. SetIsBuy runs after all four fields are
    /// assigned, and then the timer notification fires.
    /// </summary>
    public void SetBuyAndUpTime(S2CQualityInfo QualityInfo)
    {
        Game.CVMgr.GoldCvStrctInfoC = new GoldCvStrctInfo();
        Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime = QualityInfo.buyTime;
        Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime = QualityInfo.qualityTime;
        Game.CVMgr.GoldCvStrctInfoC.UpdataCount = QualityInfo.num;
        Game.CVMgr.GoldCvStrctInfoC.BuyType = QualityInfo.type;
        Game.CVMgr.GoldCvStrctInfoC.SetIsBuy();
        Game.S2CCVBuyAndUpTime();
    }
    /// <summary>
    /// Comparison used by SortCVList. Carriers in formations (formationId &gt; 0) come first, by
    /// ascending formationId; between two carriers without one, and on equal formation, order by
    /// the CVData sort field ascending, then level descending, then produceId ascending. A carrier
    /// whose infoId has no CVData row sorts after the other; a carrier whose level lookup gives 0
    /// also sorts after.
    /// </summary>
    public int SortCVByForce(S2CAirCraftCarrier a, S2CAirCraftCarrier b)
    {
        // Formation members come before carriers without a formation; between two members the
        // lower formationId comes first.
        if (a.formationId > 0 && b.formationId > 0)
        {
            // Two members of the same formation, or two carriers without one, fall through to the
            // table order below. For example, formations 2 and 1 return 1, so the carrier in
            // formation 1 comes first.
            if (a.formationId > b.formationId)
            {
                return 1;
            }
            else if (b.formationId > a.formationId)
            {
                return -1;
            }
        }
        else if (a.formationId > 0)
        {
            return -1;
        }
        else if (b.formationId > 0)
        {
            return 1;
        }
        // A carrier whose CVData row is missing sorts after the other one. The check on a comes
        // first, so if both rows are missing the result is 1.
        ExlRow aCvRow = ExlDataMgr.CVData.GetRowById(a.infoId);
        ExlRow bCvRow = ExlDataMgr.CVData.GetRowById(b.infoId);
        if (aCvRow == null)
        {
            return 1;
        }
        if (bCvRow == null)
        {
            return -1;
        }
        int aSort = (int)aCvRow.GetRowField(ExlField_CVData.sort);
        int bSort = (int)bCvRow.GetRowField(ExlField_CVData.sort);
        if (aSort > bSort)
        {
            return 1;
        }
        else if (bSort > aSort)
        {
            return -1;
        }
        else
        {
            if (aSort == bSort)
            {
                // Levels are read through Game.CVMgr by produceId, not from the argument objects.
                // A higher level comes first: levels 20 and 15 return -1, putting a ahead.
                int aLv = Game.CVMgr.GetLVIDByCVID(a.produceId);
                if (aLv == 0)
                {
                    return 1;
                }
                int bLv = Game.CVMgr.GetLVIDByCVID(b.produceId);
                if (bLv == 0)
                {
                    return -1;
                }
                if (aLv > bLv)
                {
                    return -1;
                }
                else if (bLv > aLv)
                {
                    return 1;
                }
                else
                {
                    if (aLv == bLv)
                    {
                        if (a.produceId > b.produceId)
                        {
                            return 1;
                        }
                        else if (b.produceId > a.produceId)
                        {
                            return -1;
                        }
                    }
                }
            }
        }
        return 0;
    }
}
