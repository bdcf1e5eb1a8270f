/*
 * Keeps the client's cached copy of the player's alliance and applies incoming updates to it: the
 * alliance record with its members, helps and gifts, plus invites, applicants, summary stats,
 * rankings and alliance tower resource stores. Nearly every update method first changes the cached
 * data and then calls a matching Game notification so listeners see the new state. _AllianceInfo
 * is the shared hub. Joining replaces it, while dismissal, being kicked or leaving swap in an
 * empty PBAlliance and reset the tower-store and help counters. Member lookups return real values
 * only after MemberListInit or AllianceJoinOrCreate has filled the member list. The wound and
 * repair helpers only read the list held by Game.HospitalMgr.
 */
using System.Collections.Generic;
using net_pb;

public class AllianceMgr
{
  
    public int CommentOnceCount = 10;

    //是否已经加入联盟.
    public bool AllianceState;
    public bool AllianceOpenState;
    /// <summary>
    /// Tracks which alliance panel behaviour was requested. Nothing in this class reads or writes
    /// it.
    /// </summary>
    public EAllianceOpenPanelType CurrAllianceOpenPanel;//打开行为UI
    
    /// <summary>
    /// Overwritten by AllianceMYSentInviteCount with the key of the incoming pair, not its value.
    /// </summary>
    public int MySentInviteCount = 0;

    /// <summary>
    /// Replaced as a whole object by AllianceWarCountUpdate, so holders of the old reference keep
    /// stale data.
    /// </summary>
    public PBIntKeyValue AllianceWarCount = new PBIntKeyValue();
    /// <summary>
    /// 联盟事件(消息) 数量;
    /// </summary>
    private int _eventMsgNoReadCount;
    /// <summary>
    /// Only AllianceEventNoReadCountUpdate increases this count, and dismissal, being kicked or
    /// leaving reset it to zero.
    /// </summary>
    public int EventMsgNoReadCount
    {
        get { return _eventMsgNoReadCount; }
        set { _eventMsgNoReadCount = value; }
    }

    public int EventMsgCount = 0;
    private bool _isOpenEventPanel;
    /// <summary>
    /// Read by AllianceEventNoReadCountUpdate. While the event panel is flagged open, key-2 updates
    /// do not raise the unread count.
    /// </summary>
    public bool IsOpenEventPanel
    {
        get { return _isOpenEventPanel; }
        set { _isOpenEventPanel = value; }
    }

    /// <summary>
    /// Replaced by GetAllianceList, so callers should read the property again after a refresh
    /// instead of caching the list.
    /// </summary>
    private List<PBAlliance> _AllianceList = new List<PBAlliance>();
    public List<PBAlliance> AllianceList
    {
        get { return _AllianceList; }
        set { _AllianceList = value; }
    }

    private PBAlliance _AllianceInfo = new PBAlliance();
    public PBAlliance AllianceInfo
    {
        get { return _AllianceInfo; }
        set { _AllianceInfo = value; }
    }

    private List<PBInts> _AGiftList = new List<PBInts>();
    public List<PBInts> AGiftList
    {
        get { return _AGiftList; }
        set { _AGiftList = value; }
    }

    private List<PBPlayerInfo> _SendInvites = new List<PBPlayerInfo>();
    public List<PBPlayerInfo> SendInvites
    {
        get { return _SendInvites; }
        set { _SendInvites = value; }
    }

    private List<PBPlayerInfo> _SentInvites = new List<PBPlayerInfo>();
    public List<PBPlayerInfo> SentInvites
    {
        get { return _SentInvites; }
        set { _SentInvites = value; }
    }

    private List<PBPlayerInfo> _ApplicantsInvites = new List<PBPlayerInfo>();
    public List<PBPlayerInfo> ApplicantsInvites
    {
        get { return _ApplicantsInvites; }
        set { _ApplicantsInvites = value; }
    }

    /// <summary>
    /// Maps a stat type to its value. AllianceStatInfo rebuilds it completely on each call.
    /// </summary>
    private Dictionary<int, long> _AllianceSummaryStats = new Dictionary<int, long>();
    public Dictionary<int, long> AllianceSummaryStats
    {
        get { return _AllianceSummaryStats; }
        set { _AllianceSummaryStats  = value; }
    }

    /// <summary>
    /// Maps ranking key to ranking value. It is rebuilt together with AllianceSummaryStats.
    /// </summary>
    public Dictionary<int, int> AllianceRanking = new Dictionary<int, int>();

    /// <summary>
    /// 非活跃段时间丢失redis中的城市视野信息重新加载后。自己的治疗重新填充
    /// </summary>
    public List<C2SCureTroop> TroopToHeal = new List<C2SCureTroop>();
    /// <summary>
    /// Per-rank member caps parsed in the constructor. They stay 0 if the config string does not
    /// split into exactly five parts.
    /// </summary>
    public int Rank5MaxNum;
    public int Rank4MaxNum;
    public int Rank3MaxNum;
    public int Rank2MaxNum;
    public int Rank1MaxNum;
    /// <summary>
    /// Starts at -1 until a member list containing the local player arrives. Kick and leave set it
    /// to 0, while dismissal leaves it unchanged.
    /// </summary>
    public int SelfRank = -1;

    /// <summary>
    /// Total wounded troop count, captured by InitRepair as a snapshot and not kept live.
    /// </summary>
    public int WoundNum;

    //派送治疗航母之后会发生此检测
    public delegate void OnTroopHealChangeDelegate();
    public event OnTroopHealChangeDelegate OnTroopHealChangeEvt;
    /// <summary>
    /// Invokes the subscribers, if there are any. With no subscribers the call does nothing.
    /// </summary>
    public void MonitorTroopHealChange()
    {
        if (OnTroopHealChangeEvt != null)
            OnTroopHealChangeEvt();
    }

    public AllianceMgr()
    {
        // Config arg 2 of entry 85 is split on '|'. Part 0 becomes the rank-1 cap and part 4 the
        // rank-5 cap. int.Parse throws if any of the five parts is not a whole number.
        string[] rankLimit = ExlField_GameConfig.GetArg2(85).Split('|'); 
        if( rankLimit.Length == 5)
        {
            Rank1MaxNum = int.Parse(rankLimit[0]);
            Rank2MaxNum = int.Parse(rankLimit[1]);
            Rank3MaxNum = int.Parse(rankLimit[2]);
            Rank4MaxNum = int.Parse(rankLimit[3]);
            Rank5MaxNum = int.Parse(rankLimit[4]);
        }
    }

    /// <summary>
    /// Clears the pending heal list and takes a fresh wound total. It should run before TroopToHeal
    /// is filled again.
    /// </summary>
    public void InitRepair()
    {
        TroopToHeal.Clear();
        WoundNum = GetNum();
    }

    /// <summary>
    /// Sorts, in place, the list that WoundTroopInfo returns, highest ship id first, and returns
    /// that same list object.
    /// </summary>
    public List<S2CTroopInfo> SortHospitalRepairShip()
    {
        List<S2CTroopInfo> troops = Game.HospitalMgr.WoundTroopInfo;
        troops.Sort(SortRepairShip);
        return troops;
    }

    /// <summary>
    /// Reverses the usual order. For ids 7 and 3 it returns -1, so id 7 is placed before id 3.
    /// </summary>
    private int SortRepairShip(S2CTroopInfo a, S2CTroopInfo b)
    {
        if (a.id > b.id)
            return -1;
        if (a.id < b.id)
            return 1;
        return 0;
    }

    /// <summary>
    /// Adds up the count of every wounded entry. For example, counts 3 and 5 give 8. An empty list
    /// gives 0.
    /// </summary>
    private int GetNum()
    {
        int total = 0;
        for (int i = 0; i < Game.HospitalMgr.WoundTroopInfo.Count; i++)
        {
            total += Game.HospitalMgr.WoundTroopInfo[i].count;
        }
        return total;
    }

    /// <summary>
    /// Returns the count of the first wounded entry with this ship id, or 0 if none matches.
    /// </summary>
    public int GetCountByShipId(int id)
    {
        for (int i = 0; i < Game.HospitalMgr.WoundTroopInfo.Count; i++)
        {
            if (Game.HospitalMgr.WoundTroopInfo[i].id == id)
            {
                return Game.HospitalMgr.WoundTroopInfo[i].count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Tells whether a rank still has room. With Rank3MaxNum 10, num 9 returns true and num 10
    /// returns false. A rank outside 1–5 leaves maxNum at 0, so only a negative num would pass.
    /// </summary>
    public bool CheckRankMaxCount(int rank, int num)
    {
        int maxNum = 0;
        switch (rank)
        {
            case 1:
                maxNum = Rank1MaxNum;
                break;
            case 2:
                maxNum = Rank2MaxNum;
                break;
            case 3:
                maxNum = Rank3MaxNum;
                break;
            case 4:
                maxNum = Rank4MaxNum;
                break;
            case 5:
                maxNum = Rank5MaxNum;
                break;
        }
        return num < maxNum;
    }

    #region 联盟成员相关信息
    /// <summary>
    /// 联盟成员信息更改变化.
    /// </summary>

    public void AllianceStatInfo(S2CAllianceStat data)
    {
        // The null checks only guard the Clear calls. The Add loops that follow still expect both
        // dictionaries to exist.
        if (AllianceSummaryStats != null)
            AllianceSummaryStats.Clear();
        foreach (var i in data.stats)
        {
            // Dictionary.Add throws if the same stat type appears twice in one message.
            AllianceSummaryStats.Add(i.type, i.data);
        }

        if (AllianceRanking != null)
            AllianceRanking.Clear();
        // Rankings are rebuilt the same way, so a repeated key in data.rankings also throws.
        foreach (var i in data.rankings)
        {
            AllianceRanking.Add(i.key, i.value);
        }
        Game.S2CAllianceStatInfo();
    }

    /// <summary>
    /// Stored as a field but reset at the start of every AllianceApplyResp call, so no value
    /// carries over between calls.
    /// </summary>
    private bool isAdd = true;
    /// <summary>
    /// Adds an applicant only if no applicant with the same role_id is already stored. The
    /// notification fires whether or not the applicant was added.
    /// </summary>
    public void AllianceApplyResp(PBPlayerInfo player)
    {
        isAdd = true;
        foreach (var i in _ApplicantsInvites)
        {
            if (i.role_id == player.role_id)
            {
                isAdd = false;
            }
        }
        if (isAdd == true)
        {
            _ApplicantsInvites.Add(player);
        }
        
        Game.S2CAllianceApplyResp();
    }

    public void AllianceMYSentInviteCount(PBIntKeyValue ays)
    {
        MySentInviteCount = ays.key;
        Game.S2CAllianceMyInviteSendCount();
    }

    public void TowerChangePoint(PBPoint point)
    {
        // Writes into whatever AllianceInfo currently holds. After leaving, that is the empty
        // placeholder record.
        AllianceInfo.towerPoint = point;
    }
    #endregion

    #region 联盟相关信息
    /// <summary>
    /// 加入联盟成功/创建联盟成功.
    /// </summary>
    /// <param name="allianceInfo"></param>
    public void AllianceJoinOrCreate(PBAlliance allianceInfo)
    {
        // The record and the joined flag are set first, so the activity, time-queue and UI
        // refreshes that follow read the new alliance.
        AllianceInfo = allianceInfo;
        AllianceState = true;
        // The tower repair amount comes from the alliance's gift level. The cap on helpers per
        // resource store comes from config arg 3 of entry 97, and int.Parse throws if that value
        // is not numeric.
        allianceTowerRepairNum = ExlField_AllianceGiftLv.GetAllianceTowerRepair(allianceInfo.gift_level);
        maxResHelpCount = int.Parse(ExlField_GameConfig.GetArg3(97));
        //加入联盟之后，刷新活动里联盟宝积分信息
        Game.UpdateActivityOK();

        Game.UpDateTimeQueue();
        //刷新完成后 排序
        MemberRankSort();

        Game.S2CAllianceJoinOrCreate();
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.JOINED_ALLIANCE);
    }

    /// <summary>
    /// 解散联盟
    /// </summary>
    public void AllianceDisMiss()
    {
        AllianceInfo = new PBAlliance();

        selfTowerResOptInfo = new PBTowerStore();
        curHelpCount = 0;
        joinTime = 0;

        _eventMsgNoReadCount = 0;
        // Clears the tower store list in place, so any code holding a reference to that list sees
        // it empty.
        if (_allianceResOptInfoList.Count > 0)
            _allianceResOptInfoList.Clear();
        
        AllianceState = false;

        //解散联盟之后，刷新活动里联盟宝积分信息
        Game.UpdateActivityOK();

        Game.UpDateTimeQueue();

        Game.S2CAllianceDisMiss();

        //联盟解散，聊天信息里只需要删除联盟信息，保存系统和世界信息
        
        Game.ChatMgr.ClearAllianceMessage();

        if (Game.AlliancesMgr.AllianceOpenState)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
        }
    }//AllianceDisMiss

    //联盟帮助
    public void HelpsListInit(List<PBAllianceHelpInfo> helps)
    {
        // Refills the existing helps list in place. If the record or its list is null, the input
        // is dropped but the notification still fires.
        if (_AllianceInfo != null && _AllianceInfo.helps != null)
        {
            if (_AllianceInfo.helps.Count > 0)
            {
                _AllianceInfo.helps.Clear();
            }
            _AllianceInfo.helps.AddRange(helps);
        }
        Game.S2CGetHelpsLater();
    }

    public void AllianceAddNewHelpList(PBAllianceHelpInfo helpInfo)
    {
        // Assumes the helps list exists. It appends without checking for duplicates.
        _AllianceInfo.helps.Add(helpInfo);
        Game.S2CAllianceHelpTimeNew(helpInfo);
    }

    List<PBAllianceHelpInfo> DeleteHelpInfo;
    /// <summary>
    /// Keeps only the local player's own help requests and removes every other member's.
    /// </summary>
    public void AllianceTimeHelpAll()
    {
        // Matches are collected first and removed afterwards, because removing from helps inside
        // its own foreach would throw InvalidOperationException.
        DeleteHelpInfo = new List<PBAllianceHelpInfo>();

        foreach (var i in _AllianceInfo.helps)
        {
            if (i.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                DeleteHelpInfo.Add(i);
            }
        }

        foreach (var j in DeleteHelpInfo)
        {
            _AllianceInfo.helps.Remove(j);
        }

        Game.S2CAllianceHelpTimeDeleteInfo();
    }

    /// <summary>
    /// Adds one to cur_help of the first request whose queue type, queue index and owner all match.
    /// When nothing matches, no notification is sent.
    /// </summary>
    public void AllianceHelpTimeOtherAdd(S2CAllianceHelpTime helpInfo)
    {
        foreach (var i in _AllianceInfo.helps)
        {
            if (i.queue_type == helpInfo.queue_type && i.queue_index == helpInfo.index && i.role_id == helpInfo.role_id)
            {
                i.cur_help += 1;
                Game.S2CAllianceHelpTimeDeleteInfo();
                return;
            }
        }
    }

    /// <summary>
    /// Queue type 0 with index 0 removes the first request of that role, whatever its queue. If the
    /// role has none, the exact-match search below still runs.
    /// </summary>
    public void AllianceDeleteHelpInfo(S2CAllianceHelpTime helpInfo)
    {
        if (helpInfo.queue_type == 0 && helpInfo.index == 0)
        {
            foreach (var i in _AllianceInfo.helps)
            {
                if (i.role_id == helpInfo.role_id)
                {
                    // Returning right after Remove avoids continuing a foreach over a list that
                    // has just changed.
                    _AllianceInfo.helps.Remove(i);
                    Game.S2CAllianceHelpTimeDeleteInfo();
                    return;
                }
            }
        }

        foreach (var i in _AllianceInfo.helps)
        {
            if (i.queue_type == helpInfo.queue_type && i.queue_index == helpInfo.index && i.role_id == helpInfo.role_id)
            {
                _AllianceInfo.helps.Remove(i);
                Game.S2CAllianceHelpTimeDeleteInfo();
                return;
            }   
        }
    }

    /// <summary>
    /// 联盟礼物
    /// </summary>
    /// <param name="gifts"></param>
    public void InitGiftsList(List<PBAllianceGift> gifts)
    {
        //如果是已经存在 要先清除
        if (_AllianceInfo != null && _AllianceInfo.gifts != null)
        {
            if (_AllianceInfo.gifts.Count > 0)
            {
                _AllianceInfo.gifts.Clear();
            }
            _AllianceInfo.gifts.AddRange(gifts);
        }
        Game.S2CGetGiftsLater();
    }

    /// <summary>
    /// 成员列表
    /// </summary>
    /// <param name="members"></param>
    public void MemberListInit(List<PBAllianceMember> members)
    {
        // The member list is replaced in place, so existing references to AllianceInfo.members
        // stay valid.
        if (_AllianceInfo != null && _AllianceInfo.members != null)
        {
            //如果是已经存在 要先清除.
            if (_AllianceInfo.members.Count > 0)
            {
                _AllianceInfo.members.Clear();
            }
            _AllianceInfo.members.AddRange(members);
        }

        // Picks up the local player's rank and join time. If the player is not in the list,
        // SelfRank and joinTime keep their earlier values.
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SelfRank = i.rank;
                joinTime = i.join_time;
            }
        }

        // Power and kill totals are recomputed from the new list rather than taken from the record
        // as sent.
        AlliancePowerOrKillsUpdate();


        Game.S2CGetMemebersLater();
    }

    /// <summary>
    /// 成员进入联盟.
    /// </summary>
    /// <param name="member"></param>
    public void AllianceNoticeMember(PBAllianceMember member)
    {
        _AllianceInfo.members.Add(member);
        // Adjusts the alliance power by this member's power, unlike MemberListInit, which
        // recomputes the total from all members.
        AllianceInfo.power += member.power;
        // A player who joined no longer counts as invited, so matching entries leave the
        // sent-invite list.
        for (int i = 0; i < _SentInvites.Count; i++)
        {
            if (member.role_id == _SentInvites[i].role_id)
            {
                _SentInvites.Remove(_SentInvites[i]);
            }
        }
        Game.S2CAllianceChangeMember();
    }

    /// <summary>
    /// 成员被踢出联盟.
    /// </summary>
    /// <param name="roldId"></param>
    public void AllianceKickMember(long roldId)
    {
        // When the kicked role is the local player, all alliance state is reset and the method
        // returns before touching the member list.
        if (roldId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            //如果是自已被踢了 就清空联盟相关信息
            AllianceInfo = new PBAlliance();

            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
            joinTime = 0;
            if (_allianceResOptInfoList.Count > 0)
                _allianceResOptInfoList.Clear();
            
            Game.AlliancesMgr.AllianceState = false;

            _eventMsgNoReadCount = 0;
            //被踢出联盟，聊天信息里只需要删除联盟信息，保存系统和世界信息
            Game.ChatMgr.ClearAllianceMessage();

            // Panels close unconditionally here, unlike dismissal, which closes them only when
            // AllianceOpenState is set.
            WorldUIMain.Instance.CloseAllUIPanel();
            SelfRank = 0;
             
            //被T出联盟后，刷新活动里联盟宝积分信息
            Game.UpdateActivityOK();
            Game.UpDateTimeQueue();

            Game.S2CAllianceLeave();
            return;
        }
        // For another member, removes the first entry with that id and subtracts its power. The
        // break stops the foreach right after the removal.
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roldId)
            {
                _AllianceInfo.members.Remove(i);
                AllianceInfo.power -= i.power;
                break;
            }
        }


        Game.S2CAllianceChangeMember();
    }

    /// <summary>
    /// 成员离开联盟
    /// </summary>
    /// <param name="roldId"></param>
    public void AllianceLeaver(long roldId)
    {
        // Resets the same state as a kick, and also sets EventMsgCount back to 0.
        if (roldId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            AllianceInfo = new PBAlliance();
            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
            joinTime = 0;
            if (_allianceResOptInfoList.Count > 0)
                _allianceResOptInfoList.Clear();
            Game.AlliancesMgr.AllianceState = false;

            _eventMsgNoReadCount = 0;
            //离开联盟，聊天信息里只需要删除联盟信息，保存系统和世界信息
            Game.ChatMgr.ClearAllianceMessage();
            EventMsgCount = 0;
            SelfRank = 0;
            WorldUIMain.Instance.CloseAllUIPanel();
            
            //离开联盟后，刷新活动里联盟宝积分信息
            Game.UpdateActivityOK();
            Game.UpDateTimeQueue();
            Game.S2CAllianceLeave();
            return;
        }

        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roldId)
            {
                //广播离开公告
                Singleton<MessageTotalMgr>.Instance.PushMessage(149, false, i.role_name);
                _AllianceInfo.members.Remove(i);
                AllianceInfo.power -= i.power;
                break;
            }
        }

        Game.S2CAllianceChangeMember();
    }

    /// <summary>
    /// Updates power and kills for every entry with this role id, then recomputes the alliance
    /// totals.
    /// </summary>
    public void AllianceStatisticsUpdate(S2CAllianceStatistics data)
    {
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == data.role_id)
            {
                i.power = data.power;
                i.kills = data.kills;
            }
        }

        AlliancePowerOrKillsUpdate();
    }

    /// <summary>
    /// 联盟内成员上线(成员释放按钮)， 
    /// </summary>
    public void MemberOnline(PBLong roleId)
    {
        // A logout_time of 0 marks the member as online.
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roleId.value)
            {
                i.logout_time = 0;
            }
        }
        Game.S2CAllianceMemberOnlineEvent(roleId);
    }

    /// <summary>
    /// 联盟内成员在线更新.
    /// </summary>
    /// <param name="roleTime"></param>
    public void MemberOutline(PBLongIntKeyValue roleTime)
    {
        // Stores the logout time sent for this member, which marks them as offline.
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roleTime.key)
            {
                i.logout_time = roleTime.value;
            }
        }
        Game.S2CAllianceMemberOutlineEvent(roleTime);
    }

    /// <summary>
    /// 联盟内更改了头像.
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceMemberChangeHeadIcon(PBLongStringKeyValue ays)
    {

        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == ays.key)
            {
                i.role_avatar = ays.value;
            }
        }
        Game.OnS2CHeadIconChange();
    }

    /// <summary>
    /// 联盟内更改名称
    /// </summary>
    public void AllianceMemberChangeName(PBLongStringKeyValue ays)
    {
        // Unlike the avatar change, a name change fires no notification.
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == ays.key)
            {
                i.role_name = ays.value;
            }
        }
    }

    /// <summary>
    /// memberList
    /// </summary>
    public void MemberRankSort()
    {
        // Orders members with AllianceSummaryStatsSort.RankCompare, in place.
        AllianceSummaryStatsSort aass = new AllianceSummaryStatsSort();
        _AllianceInfo.members.Sort(aass.RankCompare);
    }
    #endregion

    /// <summary>
    /// Updates the map point of the first member with this id. Unknown ids are ignored and nothing
    /// is notified.
    /// </summary>
    public void ChangeMemberPosition(S2CAllianceMemberPoint info)
    {
        foreach (var m in _AllianceInfo.members)
        {
            if(m.role_id == info.roleId)
            {
                m.point = info.point;
                break;
            }
        }
    }

    public string GetAllianceMemberName(long roleId)
    {
        foreach (var m in _AllianceInfo.members)
        {
            if(m.role_id == roleId)
            {
                return m.role_name;
            }
        }
        // Returns the text "null", not a null reference, when the id is not a member.
        return "null";
    }

    /// <summary>
    /// Tower resource stores belonging to other players. The local player's own store is kept apart
    /// in selfTowerResOptInfo.
    /// </summary>
    private List<PBTowerStore> _allianceResOptInfoList = new List<PBTowerStore>();
    private PBTowerStore selfTowerResOptInfo = new PBTowerStore();
    private int allianceTowerRepairNum;
    //联盟基地当前可帮助个数
    private int curHelpCount;
    /// <summary>
    /// Filled only on join, from config. Until then it is 0, which blocks every helper that
    /// AllianceTowerResHelpUpdate would add.
    /// </summary>
    private int maxResHelpCount;
    private int joinTime;

    public List<PBTowerStore> AllianceResOptInfoList
    {
        get { return _allianceResOptInfoList; }
        set { _allianceResOptInfoList = value; }
    }

    public PBTowerStore SelfTowerResOptInfo
    {
        get { return selfTowerResOptInfo; }
        set { selfTowerResOptInfo = value; }
    }

    /// <summary>
    /// 联盟基地当前可加速对方资源的时间
    /// </summary>
    public int AllianceTowerRepairNum
    {
        get { return allianceTowerRepairNum; }
        set { allianceTowerRepairNum = value; }
    }

    public int MyCurHelpCount
    {
        get { return curHelpCount; }
        set { curHelpCount = value; }
    }

    public int MaxResHelpCount
    {
        get { return maxResHelpCount; }
        set { maxResHelpCount = value; }
    }

    public int SelfJoinTime
    {
        get { return joinTime; }
        set { joinTime = value; }
    }

    /// <summary>
    /// Rebuilds the store state before notifying, so listeners read the new lists.
    /// </summary>
    public void GetTowerResOptInit(List<PBTowerStore> stores)
    {
        initMyResOptInfo(stores);
        Game.S2CGetTowerResLater();
    }

    /// <summary>
    /// Entries for other players replace the previous list, which is cleared first. If the local
    /// player's store is absent, curHelpCount is taken from whatever store was held before.
    /// </summary>
    void initMyResOptInfo(List<PBTowerStore> infos)
    {
        _allianceResOptInfoList.Clear();
        for (int i = 0; i < infos.Count; i++)
        {
            //这个是自己
            if (infos[i].roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                selfTowerResOptInfo = infos[i];
            }else
            {
                _allianceResOptInfoList.Add(infos[i]);
            }
        }
        // Reads the helpedRoles list of whatever store is held, so the count always matches the
        // self store in use.
        curHelpCount = selfTowerResOptInfo.helpedRoles.Count;
    }

    /// <summary>
    /// The local player's store replaces selfTowerResOptInfo. Other stores replace every list entry
    /// with the same marchId. A store that is neither the player's own nor already listed is
    /// appended.
    /// </summary>
    public void AllianceTowerResUpdate(PBTowerStore info)
    {
        bool findSame = false;
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            selfTowerResOptInfo = info;
            curHelpCount = info.helpedRoles.Count; 
            findSame = true;
        }
        
        for (int i = 0; i < _allianceResOptInfoList.Count; i++)
        {
            if (_allianceResOptInfoList[i].marchId == info.marchId)
            {
                findSame = true;
                _allianceResOptInfoList[i] = info;
            }
        }
        if (!findSame)
        {
            _allianceResOptInfoList.Add(info);
        }
        
        // Sends two notifications: one carrying the changed store, then a general refresh.
        Game.S2CAllianceTowerResOptInfo(info);

        Game.S2CAllianceTowerResOptInfUpdate();
    }

    public void AllianceTowerResDel(int delMarchId)
    {
        // The marchId != 0 check stops a deletion for march 0 from resetting the empty placeholder
        // store.
        if (selfTowerResOptInfo != null && selfTowerResOptInfo.marchId != 0 && selfTowerResOptInfo.marchId == delMarchId)
        {
            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
        }
        for (int i = 0; i < _allianceResOptInfoList.Count; i++)
        {
            if (_allianceResOptInfoList[i].marchId == delMarchId)
            {
                _allianceResOptInfoList.Remove(_allianceResOptInfoList[i]);
            }
        }
        Game.S2CAllianceTowerResOptInfoRemove(delMarchId);
        Game.S2CAllianceTowerResOptInfUpdate();
    }

    /// <summary>
    /// Each pair is a marchId with a helper role. A helper on the local player's store other than
    /// the owner raises curHelpCount, with no cap and no record of who helped.
    /// </summary>
    public void AllianceTowerResHelpUpdate(List<PBIntLongKeyValue> helps)
    {
        for (int i = 0; i < helps.Count; i++)
        {
            if (helps[i].key == selfTowerResOptInfo.marchId && helps[i].value != selfTowerResOptInfo.roleId)
            {
                curHelpCount ++ ;
            }
            for (int j = 0; j < _allianceResOptInfoList.Count; j++)
            {
                // Another player's store gains the helper only if the helper is not already
                // listed, is not the owner, and the list is still below maxResHelpCount. For
                // example, with a cap of 3 and three helpers listed, a new helper is ignored.
                if (_allianceResOptInfoList[j].marchId == helps[i].key && 
                    !_allianceResOptInfoList[j].helpedRoles.Contains(helps[i].value) &&
                    _allianceResOptInfoList[j].roleId != helps[i].value &&
                    _allianceResOptInfoList[j].helpedRoles.Count < maxResHelpCount)
                {
                    _allianceResOptInfoList[j].helpedRoles.Add(helps[i].value);
                }
            }
        }
        Game.S2CAllianceTowerResHelp(helps);
    }

    /// <summary>
    /// Applies every rank change first, then fires a single notification carrying the whole batch.
    /// </summary>
    public void AllianceChangeRank(List<S2CAllianceRankChange> changeRank)
    {
        foreach (var i in changeRank)
        {
            AllianceInfoMemberUpdate(i);
        }
        Game.S2CAllianceChangeRank(changeRank);
    }

    /// <summary>
    /// 用一条人物升职信息相应的更新联盟信息数据
    /// </summary>
    /// <param name="newMemeber"></param>
    private void AllianceInfoMemberUpdate(S2CAllianceRankChange newMemeber)
    {
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == newMemeber.role_id)
            {
                i.rank = newMemeber.rank;
                i.last_down_time = newMemeber.last_down_time;
                i.last_up_time = newMemeber.last_up_time;
                
                break;
            }
        }

        if( newMemeber.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            SelfRank = newMemeber.rank;
        }
    }

    public bool isInMyAlliance(long roleId)
    {
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roleId)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// The ranks must be updated before ChangeLeaderId, because that method finds the leader
    /// through the new ranks.
    /// </summary>
    public void AllianceChangeLeader(S2CAllianceRankChangeList ays)
    {
        foreach (var i in ays.rank_change_list)
        {
            AllianceInfoMemberUpdate(i);
        }
        ChangeLeaderId();
        Game.S2CAllianceChangeLeaderSuccess();
    }

    /// <summary>
    /// Sets the alliance's owner id to the first member holding the MENGZHU rank. If no member
    /// holds it, the owner id is left as it was.
    /// </summary>
    private void ChangeLeaderId()
    {
        foreach (var i in _AllianceInfo.members)
        {
            if (i.rank == (int)ALLIANCEJOB.MENGZHU)
            {
                _AllianceInfo.role_id = i.role_id;
                break;
            }
        }
    }

    /// <summary>
    /// Returns 0 for players who are not members. GetPowerByRoleId and GetlogoutTimeByRoleId below
    /// do the same.
    /// </summary>
    public int GetRankByRoleID(long roleid)
    {
        foreach (var i in _AllianceInfo.members)
        {
            if (i.role_id == roleid)
            {
                return i.rank;
            }
        }
        return 0;
    }

    public long GetPowerByRoleId( long roleid)
    {
        foreach( var i in _AllianceInfo.members)
        {
            if (i.role_id == roleid)
            {
                return i.power;
            }
        }

        return 0;       
    }

    public long GetlogoutTimeByRoleId( long roleid )
    {
        foreach( var i in _AllianceInfo.members)
        {
            if(i.role_id == roleid)
            {
                return i.logout_time;
            }
        }
        return 0 ;
    }

    /// <summary>
    /// Sums power and kills over every member. For example, powers 100 and 250 give a total of 350.
    /// An empty list sets both totals to 0.
    /// </summary>
    public void AlliancePowerOrKillsUpdate()
    {
        long powerTotal = 0;
        int killTotal = 0;
        foreach (var i in _AllianceInfo.members)
        {
            powerTotal += i.power;
            killTotal += i.kills;
        }
        AllianceInfo.power = powerTotal;
        AllianceInfo.kills = killTotal;
    }

    public void ApplianceCountUpdate(int count)
    {
        AllianceInfo.apply_list_count = count;
        Game.S2CAllianceApplianceCountUpdate();
    }

    public void AllianceWarCountUpdate(PBIntKeyValue count)
    {
        AllianceWarCount = count;
        Game.S2CAllianceWarCountUpdate();
    }

    //得到记录数刷新
    public void AllianceEventNoReadCountUpdate(PBIntKeyValue ays)
    {

        // Key 1 adds the sent value. Key 2 adds one only while the event panel is closed. Any
        // other key changes nothing, but the notification still fires.
        if (ays.key == 1)
        {
            _eventMsgNoReadCount += ays.value;
        }
        else if( ays.key == 2 && !_isOpenEventPanel)
        {
            _eventMsgNoReadCount += 1;
        }

        Game.S2CAllianceEventNoreadUpdate();
    }

    //联盟颜色改变
    public void AllianceChangeColor(string ays)
    {
        // int.Parse throws if the sent color text is not a whole number.
        int color = int.Parse(ays);
        AllianceInfo.color = color;
        Game.S2CAllianceChangeColor();
    }
    //联盟大厅字滚动
    public void AllianceChangeDesc(string strDesc)
    {
        AllianceInfo.introduction = strDesc;
        Game.S2CAllianceChangeDesc();
    }
    //getallianceList
    public void GetAllianceList(List<PBAlliance> Alist)
    {
        // Clears the old list in place and then swaps in the incoming list, so references to the
        // old list end up empty.
        if (AllianceList.Count > 0)
        {
            AllianceList.Clear();
        }
        AllianceList = Alist;
        Game.S2CGetAllicesList();
    }

    public void ChangeAllianceSymbol(string symbolStr)
    {
        AllianceInfo.symbol = symbolStr;
        Game.S2CAllianceChangeSymbolSuccess();
    }


    public void ChangeAllianceName(string aNewName, string aNewTag)
    {
        AllianceInfo.name = aNewName;
        AllianceInfo.tag = aNewTag;
        Game.S2CAllianceChangeNameSuccess();
    }
}
