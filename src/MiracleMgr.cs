/*
 * Keeps the client-side state of a wonder war: the current wonder resource, the war stage, the
 * attack and guard march queues, the marches removed from them, the losing march of the current
 * battle, the title holders and the small-wonder points. Server messages enter through
 * UpDateMiracle, UpDateMiracleData (full rebuild of the queues), UpdataRemoveData, UpdataAction
 * and UpdataGuard (one march at a time), UpdataTitleInfo (stage change), SetNameList and
 * InitMinMirackList, and each change is followed by a matching Game notification so views can
 * redraw. The attack queue is kept in ascending createTime order and the guard queue in descending
 * power order, and each entry's Index is kept equal to its position. UpDateMiracleData must run
 * before any single-march update, because GetRemoveFight reads the queues without a null check.
 * The stage stored in MiracleTitle decides whether a returning march is removed or kept as the
 * battle's loser.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;
public class MiracleMgr
{
    /// <summary>
    /// When MiracleTypeId equals this value, UpDateMiracle accepts any type-4 update whatever its
    /// wonderId.
    /// </summary>
    public const int globleIndex = 10000;

    /// <summary>
    /// Each colour is built from 0–255 channel values divided by 255; grayColor's alpha is also
    /// 142/255 (about 0.56), so it draws semi-transparent, while grayPColor is opaque.
    /// </summary>
    public static Color greenColor = new Color(155.0f / 255.0f, 1, 124.0f / 255.0f, 1);
    public static Color redColor = new Color(1, 83.0f / 255.0f, 83.0f / 255.0f, 1);
    public static Color qinggroudColor = new Color(27.0f / 255.0f, 210.0f / 255.0f, 226.0f / 255.0f, 1);
    public static Color qingseColor = new Color(123.0f / 255.0f, 207.0f / 255.0f, 1, 1);
    public static Color blueColor = new Color(5.0f / 255.0f, 154.0f / 255.0f, 223.0f / 255.0f, 1);
    public static Color zhandouliColor = new Color(142.0f / 255.0f, 232.0f / 255.0f, 16.0f / 255.0f, 1);
    public static Color chengseColor = new Color(1, 163.0f / 255.0f, 0, 1);
    public static Color whiteColor = new Color(1, 1, 1, 1);
    public static Color grayColor = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
    public static Color blackPColor = new Color(0, 0, 0, 1);
    public static Color bulePColor = new Color(1.0f / 255.0f, 171.0f / 255.0f, 1, 1);  
    public static Color grayPColor = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f, 1);
    public static Color RedPColor = new Color(1, 53.0f / 255.0f, 53.0f / 255.0f, 1);
    public static Color BlackPColor = new Color(0, 0, 0, 1);
    public static Color normalPColor = new Color(1, 1, 1, 1);

    public static string NameOffLiftOrRight = "CH-renwuxianshidi";
    public static string NameOffCenter = "CH-renwuxianshidi_zhong";
    public static string NamePrifLiftOrRight = "CH-renwuxianshidiheise";
    public static string NamePrifCenter = "CH-renwuxianshidiheise_zhong";

    /// <summary>
    /// While false, UpdataAction and UpdataGuard ignore every incoming march.
    /// </summary>
    public bool IsOpenMiracle = false;
    /// <summary>
    /// Last accepted wonder state; only written through MriacleWorld so its notification always
    /// fires.
    /// </summary>
    private PBRss _miracleWorld;
    public List<IMiracle> GuardList;
    public List<IMiracle> ActionList;
    private S2CWonderWar _miracleTitle;
    private int isUpdateTitle;
    private int _losePlayerId;
    public int ResNameId = 0;
    private int _MiracleTypeId = 0;
    private IMiracle _losepPlayer;
    private List<PBAttackVideo> _AttackVideoList;
    public List<IMiracleName> MiracleNameList;
    private IMiracleName _miracleKingInfo;
    private S2COtherAttbrInfo _otherInfo;
    private long _otherInfoRoleId;
    private int _isOtherInfo;
    public ChangeName changName;
    /// <summary>
    /// Attack and guard entries removed by a return are kept here so GetAttckMarch can still find
    /// removed attack marches.
    /// </summary>
    public List<IMiracle> GuardDelList = new List<IMiracle>();
    public List<IMiracle> ActionDelList = new List<IMiracle>();
    private List<S2CMinWonderInfo> _MinWoderList = new List<S2CMinWonderInfo>();

    public int MiracleTypeId
    {
        get {return this._MiracleTypeId;}
        set {_MiracleTypeId = value;}
    }

    /// <summary>
    /// The losing march of the current battle, built by LosePlayerInfo when the stage turns to WAR;
    /// the BACK_OK handling compares returning marches against it.
    /// </summary>
    public IMiracle LosepPlayer
    {
        get { return this._losepPlayer; }
        set { _losepPlayer = value; }
    }

    /// <summary>
    /// An update is taken only for the wonder being watched: either its wonderId equals a nonzero
    /// MiracleTypeId, or it is type 4 while MiracleTypeId is 10000. Updates for other wonders, or
    /// any update while MiracleTypeId is 0, are dropped.
    /// </summary>
    public void UpDateMiracle(PBRss info)
    {
        if (Game.MiracleMgr.MiracleTypeId != 0 && info.wonderId == Game.MiracleMgr.MiracleTypeId)
        {
            // Assigning through the property (on the instance held by Game.MiracleMgr) also runs
            // MiracleRss and Game.S2CMiracleChangeState.
            Game.MiracleMgr.MriacleWorld = info;
        }
        else if (info.type == 4 && Game.MiracleMgr.MiracleTypeId != 0 && Game.MiracleMgr.MiracleTypeId == globleIndex)
        {
            Game.MiracleMgr.MriacleWorld = info;
        }
    }

    public PBRss MriacleWorld
    {
        get { return _miracleWorld; }
        set
        {
            // The field is stored before the notification so that handlers of
            // S2CMiracleChangeState read the new value.
            _miracleWorld = value;
            MiracleRss(value);
            Game.S2CMiracleChangeState(value);
        }
    }

   
    /// <summary>
    /// The setter reads waring_state, so a null title cannot be assigned.
    /// </summary>
    public S2CWonderWar MiracleTitle
    {
        get { return _miracleTitle; }
        set {
            _miracleTitle = value;
            // Entering the WAR stage is the only point where the losing march is recomputed;
            // LosePlayerInfo reads MiracleTitle, so the field must be set first.
            if (value.waring_state == (int)ProWarStage.WAR)
            {
                // 战斗状态
              
                // 计算谁是输的角色
                LosePlayerInfo();
            }
        }
    }

    public List<PBAttackVideo> AttackVideoList {
        get { return _AttackVideoList;}
        set {
            _AttackVideoList = new List<PBAttackVideo>();
            _AttackVideoList = value;
            Game.OnS2CGetMiracleVideoList ();
        }
    }

    void MiracleRss(PBRss changeRss = null)
    {
        if (changeRss == null) return;
        if (changeRss.state == (int)ProWonder.IMPLORE)
        {//祈祷
        }
        else if (changeRss.state == (int)ProWonder.NORMAL)
        {//正常
        }
        else if (changeRss.state == (int)ProWonder.PROSPERITY)
        {//繁荣

        }
        else if (changeRss.state == (int)ProWonder.BAD)
        {//坏状态
        }
        else if (changeRss.state == (int)ProWonder.INTONE)
        {//吟唱
        }
        else if (changeRss.state == (int)ProWonder.DECAY)
        {//衰落
        }
    }

    /// <summary>
    /// 初始化进攻和防守队列
    /// </summary>
    /// <param name="info">Info.</param>
    public void UpDateMiracleData(S2CWonderWarMarch info)
    {
        // All four lists are replaced with new objects rather than cleared, so a caller holding an
        // old list keeps its old contents.
        ActionDelList = new List<IMiracle>();
        GuardDelList = new List<IMiracle>();
        GuardList = new List<IMiracle>();
        ActionList = new List<IMiracle>();
        if (info.defend_marches != null && info.defend_marches.Count > 0)
        {
            int guardCount = info.defend_marches.Count;
            // Entries are numbered in server order; no sort is applied here, so the queues are
            // assumed to arrive already ordered.
            for (int i = 0; i < guardCount; i++)
            {
                GuardList.Add(AddSingeToNew(i, info.defend_marches[i], (int)Fight.GUARD, (int)GuardStage.ADD));
            }
        }
        if (info.attack_marches != null && info.attack_marches.Count > 0)
        {
            int actionCount = info.attack_marches.Count;
            for (int i = 0; i < actionCount; i++)
            {
                ActionList.Add(AddSingeToNew(i, info.attack_marches[i], (int)Fight.ACTION, (int)GuardStage.ADD));
            }
        }
        // Notifies with null after both queues are rebuilt, so listeners read GuardList and
        // ActionList themselves.
        Game.S2CMiracleWarMarch(null);
    }

    /// <summary>
    /// 排序队列 进攻按创建时间 防守按战斗力
    /// </summary>
    /// <param name="list">List.</param>
    /// <param name="fighting">Fighting.</param>
    private void SortActionAndGuardList(List<PBMarchInfo> list, int fighting = (int)Fight.ACTION)
    {
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                bool isSwap;
                if (fighting == (int)Fight.ACTION)
                {
                    isSwap = list[i].createTime > list[j].createTime;
                }
                else
                {
                    isSwap = list[i].power > list[j].power;
                }
                if (isSwap)
                {
                    PBMarchInfo temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }
    }

    /// <summary>
    /// 进攻队列增加
    /// </summary>
    /// <param name="upList">Down list.</param>
    /// <param name="info">Info.</param>
    /// <param name="Fight">Fight.</param>
    private void AddAttackList(List<IMiracle> upList, net_pb.PBMarchInfo info, int Fight,int InsetAdd)
    {
        upList.Insert(InsetAdd, AddSingeToNew(InsetAdd, info, (int)global::Fight.ACTION, (int)GuardStage.ADD));
    }
    /// <summary>
    /// 更新单个队列
    /// </summary>
    /// <param name="upList">Down list.</param>
    /// <param name="info">Info.</param>
    /// <param name="Index">Index.</param>
    private void UpdataSingleInfo(List<IMiracle> upList, net_pb.PBMarchInfo info, int Index)
    {
        upList[Index].MriacleMarch = info;
    }
   

    /// <summary>
    /// 更新删除队列
    /// </summary>
    /// <param name="info">Info.</param>
    public void UpdataRemoveData(PBMarchInfo info)
    {
        // GetRemoveFight rescans both lists on each branch; nothing changes between calls, so all
        // three give the same answer. Marches in neither queue are ignored.
        if (GetRemoveFight(info) == (int)Fight.NULL)
        {
            return;
        }
        else if(GetRemoveFight(info) == (int)Fight.ACTION)
        {
            Game.MiracleMgr.UpdataAction(info); 
        }
        else if(GetRemoveFight(info) == (int)Fight.GUARD)
        {
			Game.MiracleMgr.UpdataGuard(info); 
            
        }
    }

    /// <summary>
    /// Searches the guard queue first, so a marchId present in both queues is treated as a guard.
    /// Returns Fight.NULL when no entry matches.
    /// </summary>
    private int GetRemoveFight(PBMarchInfo info)
    {
        int MarchType = (int)Fight.NULL;
        if (GuardList.Count > 0)
        {
            for (int i = 0 ; i< GuardList.Count ; i++ )
            {
                if (info.marchId == GuardList[i].MriacleMarch.marchId)
                {
                    MarchType = (int)Fight.GUARD;
                    return MarchType;
                }
            }
        }
        if (ActionList.Count > 0)
        {
            for (int i = 0 ; i< ActionList.Count ; i++ )
            {
                if (info.marchId == ActionList[i].MriacleMarch.marchId)
                {
                    MarchType = (int)Fight.ACTION;
                    return MarchType;
                }
            }
        }
        return MarchType;
    }


    
    
    /// <summary>
    /// 更新进攻队列
    /// </summary>
    /// <param name="info">Info.</param>
    public void UpdataAction(PBMarchInfo info)
    {
        // A march in MarchOK state is added or updated in place; a march in BACK_OK state is
        // removed, or is kept and updated if it is the battle's loser. Other states are ignored.
        if (IsOpenMiracle)
        {
            if (ActionList == null)
            {
                return;
            }

            int insetIndex = 0;
            int allCount = ActionList.Count;

            if (info.state == (int)Fight.MarchOK )
            {
                // An empty queue takes the march at position 0 with no ordering needed.
                if (allCount <= 0)
                {
                    ActionList.Add(AddSingeToNew(insetIndex, info, (int)Fight.ACTION, (int)GuardStage.ADD));
                    GUIDebugger.AddDebugString("===================ActionList 为零增加 " + insetIndex);
                    Game.S2CMiracleWarMarchAdd(ActionList[insetIndex]);

                    return;
                }
                else if (allCount > 0)
                {
                    insetIndex = allCount;
                    // A march already in the queue is only refreshed in place; its position is not
                    // recomputed even if its createTime changed.
                    for (int i = 0; i < allCount; i++)
                    {
                        if (info.marchId == ActionList[i].MriacleMarch.marchId)
                        {
                            insetIndex = i;
                            ActionList[i].MriacleMarch = info;
                            GUIDebugger.AddDebugString("---------------ActionList 更新 ");
                            Game.S2CMiracleWarMarchUpdata(ActionList[i]);

                            return;
                        }
                    }
                    GUIDebugger.AddDebugString("*******************ActionList 有队列增加 更新 ");
                    // New marches go after every entry with an equal or earlier createTime, then
                    // ProoActionData renumbers all Index values so the shifted entries match their
                    // new positions.
                    insetIndex = GetActionAddIndex(ActionList, info, (int)Fight.ACTION, allCount);
                    ActionList.Insert(insetIndex, AddSingeToNew(insetIndex, info, (int)Fight.ACTION, (int)GuardStage.ADD));
                    ProoActionData();
                    Game.S2CMiracleWarMarchAdd(ActionList[insetIndex]);


                    return;
                }

            }
            else if (info.state == (int)Fight.BACK_OK)
            {
                allCount = ActionList.Count;
                if (allCount <= 0)
                {
                    return;
                }
                // insetIndex starts at allCount to mean "no loser found"; the checks after the
                // loop depend on that sentinel.
                insetIndex = allCount;
                for (int i = 0; i < ActionList.Count; i++)
                {
                    // Outside the WAR stage a return always means removal. GetDelIndex gives the
                    // same result on each pass, so the loop either removes on its first pass or
                    // ends with insetIndex at -1, and then nothing happens for an unknown march.
                    if (IsDelMarch())
                    {
                        insetIndex = GetDelIndex(ActionList, info, (int)Fight.ACTION, allCount);
                        if (insetIndex >= 0)
                        {
                            ActionDelList.Add(ActionList[insetIndex]);
                            ActionList[insetIndex].AddOrDel = (int)GuardStage.LOSE;
                            GUIDebugger.AddDebugString(" 不是结果返回删除 " + i);
                            Game.S2CMiracleWarMarchDel(ActionList[insetIndex]);
                            DelAction(insetIndex);
                            return;
                        }                       
                    }
                    else
                    {
                       
                        // During WAR, a returning march that is also the recorded loser is kept in
                        // the queue, so the result view can still show it.
                        if (LosepPlayer != null && ActionList[i].MriacleMarch.marchId == LosepPlayer.MriacleMarch.marchId && info.marchId == ActionList[i].MriacleMarch.marchId)
                        {
                          
                            insetIndex = i;
                            break;
                        }
                    }
                }
                GUIDebugger.AddDebugString("-------------ActionList 删除  del Stact  ------  " + IsDelMarch());
                // Reached with a valid index only for the kept loser, which is refreshed in place;
                // -1 from the removal path also lands here and is skipped by the check below.
                if (insetIndex != allCount)
                {
                    if (insetIndex >= 0)
                    {
                        ActionList[insetIndex].MriacleMarch = info;
                        Game.S2CMiracleWarMarchUpdata(ActionList[insetIndex]);
                    }
                }
                else
                {
                    // During WAR, any returning march that is not the loser is removed; the entry
                    // is marked LOSE and copied to ActionDelList before the Del notification, and
                    // only then taken out of the queue.
                    insetIndex = GetDelIndex(ActionList, info, (int)Fight.ACTION, allCount);
                    if (insetIndex >= 0)
                    {
                        ActionDelList.Add(ActionList[insetIndex]); 
                        ActionList[insetIndex].AddOrDel = (int)GuardStage.LOSE;
                        GUIDebugger.AddDebugString("-------------ActionList 删除   ------  " + ActionList[insetIndex].MriacleMarch.marchId);
                        Game.S2CMiracleWarMarchDel(ActionList[insetIndex]);
                        DelAction(insetIndex);
                        return;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Resets every Index to its position; used after an insertion, which shifts all later entries
    /// by one.
    /// </summary>
    private void ProoActionData()
    {
        for (int i = 0 ; i < ActionList.Count ; i ++)
        {
            ActionList[i].Index = i;
        }
    }
    private void ProoGuardData()
    {
        for (int i = 0 ; i < GuardList.Count ; i ++)
        {
            GuardList[i].Index = i;
        }
    }
    
    private void DelGuard(int delIndex)
    {   
        GuardList.RemoveAt(delIndex);
    }
    private void DelAction(int delIndex)
    {
        ActionList.RemoveAt(delIndex);
    }
    /// <summary>
    /// 更新的添加队列位置 返回队列
    /// </summary>
    /// <returns>The down remove add index.</returns>
    private int GetActionAddIndex(List<IMiracle> upList, net_pb.PBMarchInfo info, int Fight,int allCount)
    {
        // Scans from the tail for the last entry whose createTime is not later than the new one
        // and inserts after it; if none qualify the march goes first. Example: createTimes 10, 20,
        // 30 and a new 25 give index 2; a new 5 gives 0; a new 20 goes after the existing 20, at
        // 2.
        int insetIndex = allCount;
        if (allCount - 1 >= 0)
        {
            insetIndex = 0;
            for (int i = allCount - 1; i >= 0; i--)
            {
                if (info.createTime >= (upList[i]).MriacleMarch.createTime)
                {
                    insetIndex = i + 1;
                    break;
                }
            }
        }
        else
        {
            insetIndex = 0;
        }
        
        return insetIndex;
    }

    /// <summary>
    /// 得到删除队列
    /// </summary>
    /// <param name="upList">Down list.</param>
    /// <param name="info">Info.</param>
    /// <param name="Fight">Fight.</param>
    /// <param name="allCount">All count.</param>
    private int GetDelIndex(List<IMiracle> upList, net_pb.PBMarchInfo info, int Fight,int allCount)
    {
        // Finds the first entry with the same marchId and gives every later entry Index i - 1 in
        // advance, because the caller removes the found entry right away. Example: with four
        // entries and a match at 1, entries 2 and 3 get Index 1 and 2. Returns -1, changing
        // nothing, when there is no match.
        int isDelIndex = allCount;
        for (int i = 0; i < allCount; i++)
        {
            if (isDelIndex == allCount)
            {
                if (info.marchId == (upList[i]).MriacleMarch.marchId)
                {
                    isDelIndex = i;
                }
            }
            else
            {
                (upList[i]).Index = i - 1;
            }
            
        }
        if (isDelIndex != allCount)
        {
            return isDelIndex;
        }
        return -1;
    }
    private int GetGuardAddIndex(List<IMiracle> upList, net_pb.PBMarchInfo info, int Fight, int allCount)
    {
        // Inserts before the first entry with strictly lower power, or appends if none is lower.
        // Example: powers 900, 500, 300 and a new 600 give 1; a new 500 goes after the existing
        // 500, at 2; an empty queue gives 0.
        int insetIndex = allCount;

        if (allCount - 1 >= 0)
        {
            for (int i = 0; i < allCount; i++)
            {
                if (insetIndex == allCount && info.power > (upList[i]).MriacleMarch.power)
                {
                    insetIndex = i;
                    break;
                }
            }
        }
        else
        {
            insetIndex = 0;
        }

        return insetIndex;
    }



    /// <summary>
    /// Returns false only while the stage is READ and the id is one of the two marches about to
    /// fight; in every other case, including no title yet, it returns true.
    /// </summary>
    public bool RetrunMarch(int id)
    {
        bool isReturn = true;
        if (MiracleTitle != null)
        {
            if (MiracleTitle.waring_state == (int)ProWarStage.READ)
            {
                if (id == MiracleTitle.attacker_march || id == MiracleTitle.defender_march)
                {
                    isReturn = false;
                }
            }
            else
            {
                isReturn = true;
            }
        }
        return isReturn;
    }
    /// <summary>
    /// 更新 防守队列
    /// </summary>
    /// <param name="info">Info.</param>
    public void UpdataGuard(PBMarchInfo info)
    {

        // Follows the same rules as UpdataAction, except that new guards are placed by power
        // through GetGuardAddIndex and removed guards go to GuardDelList.
        GUIDebugger.AddDebugString("===UpdataGuard  更新 " + info.marchId);

        if (IsOpenMiracle)
        {
          
            if (GuardList == null)
            {
                return;
            }

            int insetIndex = 0;
            int allCount = GuardList.Count;
            
            if (info.state == (int)Fight.MarchOK)
            {
                if (allCount <= 0)
                {
                    GuardList.Add(AddSingeToNew(insetIndex, info, (int)Fight.GUARD, (int)GuardStage.ADD));
                    GUIDebugger.AddDebugString("------------------GuardList 为零增加 更新 ");
                    Game.S2CMiracleWarMarchAdd(GuardList[insetIndex]);
                    return;
                }
                else if (allCount > 0)
                {
                    insetIndex = allCount;
                    for (int i = 0; i < allCount; i++)
                    {
						
                        if (info.marchId == GuardList[i].MriacleMarch.marchId)
                        {
                            insetIndex = i;
                            GuardList[i].MriacleMarch = info;
                            GUIDebugger.AddDebugString("------------------GuardList  更新 ");
                            Game.S2CMiracleWarMarchUpdata(GuardList[i]);
                            return;
                        }
                    }
                    // ProoGuardData renumbers after the insert because every entry from insetIndex
                    // on has moved down one place.
                    insetIndex = GetGuardAddIndex(GuardList, info, (int)Fight.GUARD, allCount);
                    GuardList.Insert(insetIndex, AddSingeToNew(insetIndex, info, (int)Fight.GUARD, (int)GuardStage.ADD));
                    ProoGuardData();
                    GUIDebugger.AddDebugString("------------------GuardList 增加 更新 : " + insetIndex);
                    Game.S2CMiracleWarMarchAdd(GuardList[insetIndex]);
                    return;
                }

            }
            else if (info.state == (int)Fight.BACK_OK)
            {
                allCount = GuardList.Count;
                if (allCount <= 0)
                {
                    GUIDebugger.AddDebugString("------------------ allCount      " + allCount);
                    return;
                }
                insetIndex = allCount;
                for (int i = 0; i < GuardList.Count; i++)
                { 
                    // Outside the WAR stage the march is removed on the first pass if found; an
                    // unknown march leaves insetIndex at -1 and nothing else happens.
                    if(IsDelMarch())
                    {
                        insetIndex = GetDelIndex(GuardList, info, (int)Fight.GUARD, allCount);
                        if (insetIndex >= 0)
                        {
                            GuardDelList.Add(GuardList[insetIndex]);
                            GUIDebugger.AddDebugString(" 不是结果返回删除 " + i);
                            GuardList[insetIndex].AddOrDel = (int)GuardStage.LOSE;
                            Game.S2CMiracleWarMarchDel(GuardList[insetIndex]);
                            DelGuard(insetIndex);
                            return;
                        }                       
                    }
                    else
                    {
                        GUIDebugger.AddDebugString("------------------GuardList[i].MriacleMarch = " + GuardList[i].MriacleMarch + "   LosepPlayer = " + LosepPlayer + "    LosepPlayer.MriacleMarch = " + (LosepPlayer != null ? LosepPlayer.MriacleMarch : null) + "   info = " + info);
                        // The loser check needs all three ids to agree: the queue entry, the
                        // recorded loser and the incoming march.
                        if (LosepPlayer != null && GuardList[i].MriacleMarch.marchId == LosepPlayer.MriacleMarch.marchId && info.marchId == GuardList[i].MriacleMarch.marchId)
                        {
                            GUIDebugger.AddDebugString("================LosepPlayer.MriacleMarch.marchId = " + LosepPlayer.MriacleMarch.marchId);
                        
                            insetIndex = i;
                            break;
                        }
                    }
                }
                GUIDebugger.AddDebugString("-------------GuardList 删除  del Stact  ------  " + IsDelMarch());
                // This branch takes a valid index only when the loop found the loser, so
                // LosepPlayer is non-null when its marchId is logged below.
                if (allCount != insetIndex)
                {
                    GUIDebugger.AddDebugString("------------------GuardList.cout           ========     " + GuardList.Count);
                    GUIDebugger.AddDebugString("==================insertIndex           ========     " + insetIndex);
                    if (insetIndex >= 0)
                    {
                        GuardList[insetIndex].MriacleMarch = info;
                        GUIDebugger.AddDebugString("------------------ 更新队列 失败ID  "+LosepPlayer.MriacleMarch.marchId);
                        GUIDebugger.AddDebugString("---**********更新队列 GuardList[i]"+GuardList[insetIndex].MriacleMarch.marchId);
                        Game.S2CMiracleWarMarchUpdata(GuardList[insetIndex]);
                       
                    }
                }
                else
                {
                    // During WAR any returning guard that is not the loser is marked LOSE, kept in
                    // GuardDelList, announced and then removed; GetDelIndex has already renumbered
                    // the entries after it.
                    insetIndex = GetDelIndex(GuardList, info, (int)Fight.GUARD, allCount);
                    if (insetIndex >= 0)
                    {
                        GuardDelList.Add(GuardList[insetIndex]);
                        GUIDebugger.AddDebugString("-------------GuardList 删除      ========     " + GuardList[insetIndex].MriacleMarch.marchId);
                        GuardList[insetIndex].AddOrDel = (int)GuardStage.LOSE;
                        Game.S2CMiracleWarMarchDel(GuardList[insetIndex]);
                        DelGuard(insetIndex);
                        return;
                    }
                }
            }  
        }
    }
    /// <summary>
    /// Wraps a server march in a MiracleData with the given position, side and add/delete stage;
    /// each call makes a new wrapper.
    /// </summary>
    private IMiracle AddSingeToNew(int Index, PBMarchInfo info, int Fight , int Del)
    {
        IMiracle mri = new MiracleData();
        mri.Index = Index;
        mri.MriacleMarch = info;
        mri.AddOrDel = Del;
        mri.Fight = Fight;
        return mri;
    }
    /// <summary>
    /// 得到单个的数据
    /// </summary>
    /// <returns>返回单个单位.</returns>
    /// <param name="marchId">调动唯一标识ID.</param>
    public IMiracle GetAttckMarch(int marchId = 0 )
    {
        // Looks in the live attack queue first, then in the removed attack marches, so a march
        // stays findable after removal until ActionDelList is replaced. Returns null if neither
        // has it.
        IMiracle mir = null;
        if (ActionList != null && ActionList.Count > 0)
        {
            for (int i = 0; i < ActionList.Count; i ++)
            {
                if (ActionList[i].MriacleMarch.marchId == marchId)
                {
                    mir = ActionList[i];
                    return mir;
                }
            }
        } 
        if (ActionDelList != null && ActionDelList.Count > 0)
        {
            for (int i = 0; i < ActionDelList.Count; i ++)
            {
                if (ActionDelList[i].MriacleMarch.marchId == marchId)
                {
                    mir = ActionDelList[i];
                    return mir;
                }
            }
        }

        return mir;

    }


    /// <summary>
    /// 更新战斗标题内容
    /// </summary>
    /// <param name="Info">Info.</param>
    public void UpdataTitleInfo(net_pb.S2CWonderWar Info)
    {
        // Goes through the property so that a WAR title also records the losing march before the
        // stage notifications below run.
        MiracleTitle = Info;
        
        string Staus = null;
		int MarchAttckIndex = 0;
		int MarchGuardIndex = 0;
		int MarchWinnerIndex = 0;
		MarchAttckIndex = MiracleTitle.attacker_march;
		MarchGuardIndex = MiracleTitle.defender_march;
		MarchWinnerIndex = MiracleTitle.winner_march;
        if (MiracleTitle != null)
        {

            // Each of the three known stages sends its own Game notification; any other stage
            // value sends none and leaves Staus null in the log line.
            if (MiracleTitle.waring_state == (int)ProWarStage.NOT_WAR)
            {
                Staus = "=====非战斗状态======";
                Game.S2CMiracleWarMarchStateNoAction(MiracleTitle);

                // 需求，当发现没有战斗时，正确的做法是清除掉读取的数据;
                if (Game.MiracleMgr.ActionDelList != null && Game.MiracleMgr.ActionDelList.Count > 0)
                {
                    // Only the removed attack marches are dropped when the war ends; GuardDelList
                    // is left as it is.
                    Game.MiracleMgr.ActionDelList = new List<IMiracle>();
                }

            }
            else if (MiracleTitle.waring_state == (int)ProWarStage.READ)
            {
                Staus = " ====准备状态======";
                Game.S2CMiracleWarMarchStateWaiting(MiracleTitle);

            }
            else if ((MiracleTitle.waring_state == (int)ProWarStage.WAR))
            {
                Staus = " ====== 结果返回=====";
                Game.S2CMiracleWarMarchStateResult(MiracleTitle);
            }


            GUIDebugger.AddDebugString("----------------↓--↓↓---↓---当前状态----↓↓--" + Staus +"-----↓↓↓↓↓↓--------");
            GUIDebugger.AddDebugString(" 攻击     " + MarchAttckIndex);
            GUIDebugger.AddDebugString(" 防守    " + MarchGuardIndex);
            GUIDebugger.AddDebugString(" 胜利    " + MarchWinnerIndex);
            GUIDebugger.AddDebugString("----------@@@@--↑↑↑↑↑↑↑---状态结束-↑--↑↑↑↑↑↑-------@@@-------------");
        }

    }
    
    
    /// <summary>
    /// 【上到队列是否为该状态】
    /// </summary>
    /// <returns><c>true</c>, if march was deleted, <c>false</c> otherwise.</returns>
    public bool IsDelMarch()
    {
        // Returns false only in the WAR stage; no title, NOT_WAR, READ or any other value all mean
        // that a returning march should simply be removed.
        bool isRead = true;
    
        if (MiracleTitle == null)
        {
            isRead = true;
        }
        else if (MiracleTitle.waring_state == (int)ProWarStage.NOT_WAR)
        {
            isRead = true;
        }
        else if (MiracleTitle.waring_state == (int)ProWarStage.READ)
        {
            isRead = true;
        }
        else if (MiracleTitle.waring_state == (int)ProWarStage.WAR)
        {
            isRead = false;
        }
        return isRead;
    }

    private void LosePlayerInfo()
    {
        int __whichSideLossIndex = 0;
        net_pb.PBMarchInfo info = null;

        // If the attacker's march won, the defender lost; in every other case, including a winner
        // id that matches neither side, the attacker counts as the loser.
        if (MiracleTitle.attacker_march == MiracleTitle.winner_march)
        {
            __whichSideLossIndex = (int) WhichSide.Defender;
            info = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.defender_march);
        }
        else
        {
            info = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.attacker_march);
            __whichSideLossIndex = (int) WhichSide.Attacker;
        }
        // If the losing march is not in the world cache, LosepPlayer keeps its previous value.
        if (info != null)
        {
            // The side goes into the wrapper's Fight field as a WhichSide value, and the march
            // state is forced to BACK_OK so it matches the return message that the queue handlers
            // compare against.
            LosepPlayer = AddSingeToNew(0, info, __whichSideLossIndex, (int)GuardStage.NORMAL);
            LosepPlayer.MriacleMarch.state = (int)Fight.BACK_OK;
        }
    }
	
	public void SetNameList(S2CTitles nameList)
	{
		// The list is rebuilt on each call; a null or empty message still leaves an empty list and
		// still notifies.
		MiracleNameList = new List<IMiracleName>();
		if (nameList != null && nameList.titles.Count > 0)
		{
			for (int i = 0; i < nameList.titles.Count; i++)
			{
				// Every non-king title goes into MiracleNameList with its cooldown copied to
				// MiracleSingleTime; the king title is kept apart in MiracleKingInfo, which keeps
				// its old value if the message has no king.
				if (nameList.titles[i].title != (int)ProWorldTitle.KING)
				{
					IMiracleName miracleName = new MiracleNameData();
					miracleName.MiracleNameInfo = nameList.titles[i];
                    miracleName.MiracleSingleTime = nameList.titles[i].cd;
					MiracleNameList.Add(miracleName);
				}
				else
				{
					IMiracleName mir = new MiracleNameData();
					mir.MiracleKingInfo = nameList.titles[i];
					MiracleKingInfo = mir;
				}
			}
		}
		Game.S2CMiracleNameList();
	}

	public IMiracleName MiracleKingInfo
	{
		get { return _miracleKingInfo; }
		set { _miracleKingInfo = value; }
	}

    public S2COtherAttbrInfo OtherInfo
    {
        get { return _otherInfo; }
        set {_otherInfo = value;}
    }

    public long OtherInfoRoleId {
        get {return _otherInfoRoleId;}
        set {_otherInfoRoleId = value;}
    }

    /// <summary>
    /// Setting this the first time also creates changName, so code that reads changName after
    /// setting the flag finds an object.
    /// </summary>
    public int IsOtherInfo {
        get {return _isOtherInfo;}
        set {
            if (changName == null) {
                changName = new ChangeName();
            }
            _isOtherInfo = value;}
    }

    public List<S2CMinWonderInfo> MinWoderList {
        get {return _MinWoderList;}
        set {_MinWoderList = value;}
    }

    public void InitMinMirackList(S2CMinWonderInfos minWoderList) {
        if (_MinWoderList == null) {
            _MinWoderList = new List<S2CMinWonderInfo>();
        }
        // The stored list becomes the message's own list object, so later changes to the message
        // list show up here.
        _MinWoderList = minWoderList.minWonders;

        for (int i = 0 ; i < _MinWoderList.Count ; i++) {
            WorldUnit worldUnit = World.TransformLandToViewUnit(_MinWoderList[i].wonderPoint.x,_MinWoderList[i].wonderPoint.y);
        }
    }

    /// <summary>
    /// Returns the wonderId of the first small wonder at exactly (x, y), or 0 if none is there or
    /// the list is null.
    /// </summary>
    public int PointGetMinId(int x,int y) {
        int pointMinX = x;
        int pointMinY = y;
        int minId = 0;
        if (_MinWoderList != null) {
            for (int i = 0 ; i < _MinWoderList.Count ; i++) {
                if (_MinWoderList[i].wonderPoint.x == pointMinX && _MinWoderList[i].wonderPoint.y == pointMinY) {
                    minId = _MinWoderList[i].wonderId;
                    return minId;
                }
            }
        }
        return minId;
    }

}

/// <summary>
/// Plain holder for a title change: the role's id, the previous and new title ids and a handle
/// value; the manager creates one when IsOtherInfo is first set.
/// </summary>
public class ChangeName{
    public int handle;
    public int oldTitleID;
    public int newTitleID;
    public long roleID;
}
