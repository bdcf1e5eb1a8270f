/*
 * Shows the alliance's rally and defense marches in a pooled, scrollable list and keeps that list
 * current. OnEnable subscribes to Game events and, if the player is in an alliance, sends a
 * request. The reply event reaches S2CAllianceMarches, which stores the data and rebuilds the list
 * through AddAllRally and CreatHallOfWarList. Pushed war-count changes refresh the badges and
 * request again, and main city data events redraw from the last stored reply. Rows are WarItemList
 * instances that are hidden, not destroyed, and reused on the next rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 英雄殿UI,
/// 同时在地图中显示集结信息
/// </summary>
public class HallOfWarUI : ComponentBase
{
    //把ｓ每个集结的列表　都生成到这个物体上
    public GameObject HallWarListParents;
    //集结buff
    public UILabel RallBuff;
    //行军速度buff
    public UILabel TrafficBuff;
    //没有集结信息的文字
    public UILabel NoHallWarLab;
    //没有解锁底层空军，出现的提示
    public UILabel NoUnlockDockArtiLabel;
    //战争集结的提示
    public GameObject WarRallyDes;
    //战争集结按钮的提示
    public GameObject WarRallySpr;
    //战争集结的数量
    public UILabel WarRallyLab;
    //战争防守按钮的提示
    public GameObject WarDefenseSpr;
    //战争防守的数量
    public UILabel WarDefenseLab;
    //战争集结的提示
    public GameObject RallySpr;
    //战争集结按钮的提示
    public UILabel RallyLab;
    //战争防守按钮的提示
    public GameObject DefenseSpr;
    //战争防守的数量
    public UILabel DefenseLab;
    //战争集结的数量
    public UILabel WarRallyBtnLabel;
    //战争防守的数量
    public UILabel WarDefenseBtnLabel;
    //高度版
    public UISprite HeightBg;
    //2016.11.5 新增
    private List<PBMarchInfo> AllRallys = new List<PBMarchInfo>();
    /// <summary>
    /// Last reply from the server; BuildUpdate and IfJoinPVEByTarget read it, and each new reply
    /// replaces it.
    /// </summary>
    private S2CAllianceMarches marches = new S2CAllianceMarches();
    /// <summary>
    /// Pool of every row created so far, whether shown or hidden.
    /// </summary>
    private List<WarItemList> totalWarList = new List<WarItemList>();

    /// <summary>
    /// Building data from InitHallWarUI; ClickInformation compares its level with each table row.
    /// </summary>
    private S2CBuildingInfo info = null;
    /// <summary>
    /// 只作为当前物体需要设置的唯一索引来做一些特殊处理。。。这个变量很统领
    /// 在很多地方是通用的处理标准
    /// </summary>
    private bool stats = false;
    //是否是从大世界打开的窗口
    private bool WorldOpenWindow = false;
    // 显示散点用的模型
    private GameObject HallOfWarListPerfab = null;
    /// <summary>
    /// Set in Awake, so it points at whichever instance woke most recently.
    /// </summary>
    public static HallOfWarUI Instance;
    //头像 
    private CommonUITitle uiTitle;

    /// <summary>
    /// Every enable requests data again and attaches three handlers; OnDisable removes the same
    /// three, so a disabled window gets no updates.
    /// </summary>
    private void OnEnable()
    {
        CheckAllianceState();
        Singleton<Game>.Instance.HallWarAllianceMarches += this.S2CAllianceMarches;
        Singleton<Game>.Instance.AllianceWarCountUpdate += this.AllianceWarChangeUpdate;
        Singleton<Game>.Instance.MainCityDataEvt += this.BuildUpdate;
        AllianceWarTishiCount();
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= this.S2CAllianceMarches;
        Singleton<Game>.Instance.AllianceWarCountUpdate -= this.AllianceWarChangeUpdate;
        Singleton<Game>.Instance.MainCityDataEvt -= this.BuildUpdate;
    }
    private void Awake()
    {
        // Row prefab, loaded once per instance and cloned by GetFreeWarList.
        HallOfWarListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList", false, true, true);
        Instance = this;
    }
    private void BuildUpdate()
    {
        // Redraws from the stored reply without sending a new request.
        S2CAllianceMarches(marches);
    }

    /// <summary>
    /// 从联盟打开的集结窗口
    /// </summary>
    public void InitAllianceWar(bool temp = false)
    {
        stats = temp;
        //title
        GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(123), 0, false);

        // Buff totals are read from the role boost manager on every call, so opening the window
        // again shows current values.
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(44));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(43));
    }

    /// <summary>
    /// 从大世界点击按钮打开的集结防守页面
    /// </summary>
    public void InitRallyDefence()
    {
        //赋值这个产量，就是从世界大地图上打开的窗口
        WorldOpenWindow = true;

        // WorldOpenWindow, set just above, makes CreatHallOfWarList close this window when a
        // rebuild finds no marches; the buff labels are filled the same way as in InitAllianceWar.
        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(44));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(43));
    }

    /// <summary>
    /// 主城界面进入
    /// </summary>
    /// <param name="info"></param>
    public void InitHallWarUI(S2CBuildingInfo info)
    {
        // Captions are written only when the labels are assigned; null labels are skipped.
        if (WarRallyBtnLabel != null)
        {
            WarRallyBtnLabel.text = ExlDataMgr.GetText(2806);
        }
        if (WarDefenseBtnLabel != null)
        {
            WarDefenseBtnLabel.text = ExlDataMgr.GetText(2807);
        }
        this.info = info;
        //刷新标题
        if (uiTitle == null)
        {
            // The title is created once and reused; later calls only initialize it again with the
            // new building data.
            GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
            uiTitle = NGUITools.AddChild(this.gameObject, obj).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, null, -1, false);

        //初始化策略界面ID
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("HallOfWarUI"));

        // Requests marches once info is set, on top of the request OnEnable already made.
        CheckAllianceState();
    }
    /// <summary>
    /// 集结列表发生变化时，监听数据，数据变化时刷新【推送】
    /// </summary>
    private void AllianceWarChangeUpdate()
    {
        // Badges update at once from local counts, while the list waits for the server reply,
        // which closes the loading overlay in S2CAllianceMarches.
        AllianceWarTishiCount();

        //刷新集结列表
        LittleLoading.Open(10);
        GameSendMsg.HallOfWarAllianceMarches();
    }

    /// <summary>
    /// 点击这个按钮的时候，请求数据
    /// </summary>
    private void CheckAllianceState()
    {
        // Outside an alliance no request is sent, and only the empty-list label is updated from
        // the stored rally marches.
        if (!Game.AlliancesMgr.AllianceState)
        {
            NoHallWarLabState(marches.rally_marches);
            return;
        }

        LittleLoading.Open(10);
        GameSendMsg.HallOfWarAllianceMarches();
    }

    /// <summary>
    /// 联盟部队信息提示【推送】
    /// </summary>
    private void AllianceWarTishiCount()
    {
        // Both badges are hidden first, so a count that drops to zero clears its badge; key fills
        // the rally badge and value fills the defense badge.
        WarRallySpr.SetActive(false);
        WarDefenseSpr.SetActive(false);
        if (Game.AlliancesMgr.AllianceWarCount.key > 0)
        {
            WarRallySpr.SetActive(true);
            WarRallyLab.text = Game.AlliancesMgr.AllianceWarCount.key.ToString();
        }
        if (Game.AlliancesMgr.AllianceWarCount.value > 0)
        {
            WarDefenseSpr.SetActive(true);
            WarDefenseLab.text = Game.AlliancesMgr.AllianceWarCount.value.ToString();
        }
    }

    // 处理没有英雄殿UI
    private void NoHallWarLabState(List<PBMarchInfo> MInfo)
    {
        if (NoHallWarLab == null)
        {
            return;
        }
        // The label is shown only when the given list is empty.
        if (MInfo.Count <= 0)
        {
            NoHallWarLab.gameObject.SetActive(true);
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 这个在很多地方都要去更新。包括的地方很广泛
    /// </summary>
    /// <param name="Marches"></param>
    private void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        // Closes the overlay opened for the request, then replaces the stored reply and rebuilds
        // everything from it.
        LittleLoading.Close();
        Game.QueTimeMgr.StartCountDown();
        marches = Marches;

        //远征增加一个的
        AddAllRally();

    }
    /// <summary>
    /// 判断玩家是否参加过该目标点的PVE行军，
    /// 只返回True或者False,
    /// 另外可以判断是收是攻
    /// 知道是PVE 的前提下
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool IfJoinPVEByTarget(int x, int y, int marchId = 0)
    {
        // True when some rally march at (x, y), other than marchId, has a rallyId equal to that of
        // one of the player's own battle marches. Example: a rally at (10, 20) with rallyId 7 and
        // a player march with rallyId 7 give true. The default marchId 0 excludes only a march
        // whose id is 0.
        foreach (var item in marches.rally_marches)
        {
            if (item.target.x == x && item.target.y == y && item.marchId != marchId)
            {
                foreach (var item2 in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (item2.Value.rallyId == item.rallyId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //无需再创建英雄殿表，此表已有，对应英雄殿UI界面
    #region  集结列表

    private void ClearTransform()
    {
        // Rows are hidden rather than destroyed, so GetFreeWarList can reuse them.
        if (HallWarListParents.transform.childCount > 0)
        {
            for (int i = 0; i < HallWarListParents.transform.childCount; i++)
            {
                HallWarListParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //每个集结单位都放到这个表里
    private void CreatHallOfWarList()
    {
        ClearTransform();

        // Without a matching unlocked building the list is not built, and the unlock hint is shown
        // instead.
        if (CheckDockArti())
        {
            if (WarRallyDes != null)
            {
                // Switched on here, but every GetFreeWarList call hides it, so it stays visible
                // only when no marches are listed.
                WarRallyDes.SetActive(true);
            }

            NoUnlockDockArtiLabel.gameObject.SetActive(false);
            //总索引
            int index = 0;

            // Rally marches get type 0 with rally_troops and defend marches get type 1 with
            // defend_troops. index runs across both loops, so two rallies and one defense give
            // warItemList0 to warItemList2.
            foreach (var item in marches.rally_marches)
            {
                var freeWarList = GetFreeWarList();
                freeWarList.gameObject.name = "warItemList" + index;
                freeWarList.InitHallOfWarList(item, 0, marches.rally_troops, marches);
                index++;
            }
            foreach (var item in marches.defend_marches)
            {
                var freeWarList = GetFreeWarList();
                freeWarList.gameObject.name = "warItemList" + index;
                freeWarList.InitHallOfWarList(item, 1, marches.defend_troops, marches);
                index++;
            }
            //如果没有数据，并且是在大世界打开的窗口，那就关掉窗口
            if (index == 0 && WorldOpenWindow)
            {
                //关闭
                WorldUIMain.Instance.CloseUIWindow(0);
            }
            // The table and scroll view are laid out again after rows are shown or hidden, so
            // spacing and scroll start match the new set.
            HallWarListParents.GetComponent<UITable>().Reposition();
            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            HallWarListParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        }
        else
        {
            NoUnlockDockArtiLabel.gameObject.SetActive(true);
            if (WarRallyDes != null)
            {
                WarRallyDes.SetActive(false);
            }
        }


        //做出判断改变背景高度
        if (HeightBg!=null)
        {
            // childCount also counts hidden pooled rows, so the height follows how many rows exist
            // under the parent: 0 or 1 gives 350, 2 gives 500, 3 gives 670 and 4 or more gives
            // 742.
            switch (HallWarListParents.transform.childCount)
            {
                case 0:
                case 1:
                    HeightBg.height = 350;
                    break;
                case 2:
                    HeightBg.height = 500;
                    break;
                case 3:
                    HeightBg.height = 670;
                    break;
                default:
                    HeightBg.height = 742;
                    break;
            }
        }   
    }

    private WarItemList GetFreeWarList()
    {
        //为了防止等下才错误的闪光，先隐藏第一个NAME
        if (WarRallyDes != null)
        {
            WarRallyDes.SetActive(false);
        }
        // The first hidden row is reactivated and returned; a new row is cloned and added to the
        // pool only when none is free.
        foreach (var item in totalWarList)
        {
            if (item != null && item.gameObject.activeSelf == false)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        var go = NGUITools.AddChild(HallWarListParents, HallOfWarListPerfab);
        if (go == null)
        {
            UnityEngine.Debug.LogError("war list is null");
        }
        WarItemList item1 = go.GetComponent<WarItemList>();
        totalWarList.Add(item1);
        return item1;
    }

    private bool CheckDockArti()
    {
        // Returns true at the first main city building with type 3 and unlock 1.
        foreach (var item in Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.type == 3 && item.unlock == 1)
            {
                return true;
            }
        }
        return false;
    }

    //新增的
    private void AddAllRally()
    {
        // Rebuilds the combined list from scratch, rallies first and then defenses, so the empty
        // label covers both kinds together.
        if (AllRallys.Count > 0)
        {
            AllRallys.Clear();
        }
        //添加的
        AllRallys.AddRange(marches.rally_marches);
        //添上防守的
        AllRallys.AddRange(marches.defend_marches);
        NoHallWarLabState(AllRallys);
        CreatHallOfWarList();
    }

    #endregion

    /// <summary>
    /// 点击信息，弹出说明框
    /// </summary>
    private void ClickInformation()
    {
        // Opens the shared info popup and returns without doing anything when it does not open.
        ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI", 0);
        if (obj == null)
        {
            return;
        }
        InformationUI infoUI = (InformationUI)obj;
        infoUI.SetInfoHeading(ExlDataMgr.GetText(1042));    //英雄殿表说明
        infoUI.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription(35)));    //英雄殿说明

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2802));    //集结容量
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2803), false, false, -1);   //等级 部队

        ExlRow ExlRow = null;
        int ExlId = 0;
        long ExlRallyCapacity = 0;
        // Adds one capacity row for each HallofWarUP entry and passes true as the third argument
        // only for the row whose ID equals info.level, so InitHallWarUI must have set info first.
        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            ExlRow = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            ExlId = (int)ExlRow.GetRowField(ExlField_HallOfWarUP.ID);
            // Capacity is parsed from the field's text, so a non-numeric cell makes long.Parse
            // throw.
            ExlRallyCapacity = long.Parse(ExlRow.GetRowField(ExlField_HallOfWarUP.RallyCapacity).ToString());
            if (ExlId == info.level)
            {
                infoUI.SetInfoValueLabelTwoCenter(ExlId.ToString(), GameCoinUtil.ToQianFenHaoString(ExlRallyCapacity), true, false, -1);
            }
            else
            {
                infoUI.SetInfoValueLabelTwoCenter(ExlId.ToString(), GameCoinUtil.ToQianFenHaoString(ExlRallyCapacity), false, false, -1);
            }

        }
        //建造信息Key
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1334));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2801), false, false, -1);
        for (int i = 0; i < ExlDataMgr.HallofWarUP.GetRowCount(); i++)
        {
            ExlRow ExlUpRow1 = ExlDataMgr.HallofWarUP.GetRowByIndex(i);
            // Lists only rows whose Extra field is neither empty nor "0".
            if (!string.IsNullOrEmpty(ExlUpRow1.GetRowField(ExlField_HallOfWarUP.Extra).ToString()) && ExlUpRow1.GetRowField(ExlField_HallOfWarUP.Extra).ToString() != "0")
            {
                infoUI.SetInfoValueLabelTwoCenter(ExlUpRow1.GetRowField(ExlField_HallOfWarUP.ID).ToString(), ExlUpRow1.GetRowField(ExlField_HallOfWarUP.Extra).ToString(), false, false, -1);
            }
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
