/*
 * Drives the strip of battle-queue buttons and their slide-out detail panels for the client's own
 * fleet activity. Event handlers subscribed in OnEnable all funnel into ShowButtonPostionByItem,
 * which rebuilds the buttons from scratch. It gives one button to each warship formation that has
 * a matching outgoing or rally march, sorted by march id, plus one extra button after them for
 * scout, defence and transport marches. Clicking a button (OnClickButton → ShowSliderPanel)
 * rotates that button, closes every panel, then tweens the chosen panel in from the right. Which
 * tab is open is tracked through QueueTimeUI.Instance's isClick1–isClick6 flags, and the march
 * scroll view is disabled while a panel is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;



using net_pb;
using System.Linq;

public class QueueTimeBattleUI : MonoBehaviour
{
    private TweenState State = TweenState.TWEENDOWN;

    /// <summary>
    /// 按钮组
    /// </summary>
    public QueueTimeBattleButtonUI[] BattleButtonUIList;

    /// <summary>
    /// 面板子界面集合
    /// </summary>
    public QueueTimeCPanel queueTimeCpanel;

    /// <summary>
    /// 标签索引
    /// </summary>
    private int TagIndex = 0;

    [HideInInspector]
    public bool isClick1;

    [HideInInspector]
    public bool isClick2;

    [HideInInspector]
    public bool isClick3;

    [HideInInspector]
    public bool isClick4;

    [HideInInspector]
    public bool isClick5;

    [HideInInspector]
    public bool isClick6;

    public UISprite SouctHelpTrafficSpr;
    public UISprite RallySpr;

    public GameObject WorldTimePanel;

    /// <summary>
    /// 是否存在别人的队列时间
    /// </summary>
    public GameObject WorldQueueTimePanel;

    /// <summary>
    /// 队列时间根父节点框
    /// </summary>
    public GameObject Panel;

    /// <summary>
    /// Set in Awake; any later-awakened component of this type overwrites it.
    /// </summary>
    public static QueueTimeBattleUI Instance;





    /// <summary>
    /// 时槽
    /// </summary>
    public UIScrollView MarchScrollView;


    /// <summary>
    /// 是否已经点击打开
    /// </summary>
    private bool isOpenTimePanel = false;


    /// <summary>
    /// 行军显示表
    /// </summary>
    private List<GameObject> marchInfoList = new List<GameObject>();

    /// <summary>
    /// 时间的单个Prefab
    /// </summary>
    private GameObject timeBattlePrefab;

    /// <summary>
    /// 点击Item，显示的游戏的单个部件详情板
    /// </summary>
    private PBMarchInfo MarchInfo;

    

    /// <summary>
    /// 战船编队信息
    /// </summary>
    private S2CWarShipFormation WarShipFormation;

    private SpringPanel springPanel;

    void Awake()
    {
        // Publishes this component through the static Instance before any handler or static caller
        // can run.
        Instance = this;


        // Loads the march time-list prefab from the asset cache only when the field is still
        // unset, so repeated Awake work does not reload it.
        if (timeBattlePrefab == null)
        {
            timeBattlePrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList", false, true, true) as GameObject;
        }
    }

    /// <summary>
    /// Subscribes to five Game events and then builds the buttons immediately, so the strip is
    /// correct even before the first event fires.
    /// </summary>
    void OnEnable()
    {
        // Each += here is matched by a -= in OnDisable; without that pairing, each enable would
        // add another handler and every event would rebuild the strip several times.
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += QueueTimeFinish;
        Game.Instance.OneFormation += UpdateOneFormation;
        Game.Instance.OneFormationState += FormationChangState;
        Game.Instance.S2CPlayerMarchChangeEvt += MarchChangeEvt;
        InitItemQueueTime();
        // Re-enables dragging on the scroll view and asks it to lay out its children late, after
        // the rebuild above has toggled buttons.
        Respostion();
    }

    /// <summary>
    /// The march payload is ignored; any change to the player's marches triggers a full rebuild
    /// from the shared march list.
    /// </summary>
    private void MarchChangeEvt(PBMarchInfo info)
    {
        ClearPanelState();
    }

    /// <summary>
    /// 状态改变
    /// </summary>
    /// <param name="info"></param>
    private void FormationChangState(PBIntKeyValue info)
    {
        // Closes the small loading indicator before the rebuild, so the indicator shown while a
        // formation request was pending goes away once the server answers.
        LittleLoading.Close();
        InitItemQueueTime();
    }

    /// <summary>
    /// 总舰队信息修改
    /// </summary>
    /// <param name="info"></param>
    private void UpdateOneFormation(S2CWarShipFormation info)
    {
        // Same as the state handler: closes the loading indicator, then rebuilds from the updated
        // formation data.
        LittleLoading.Close();
        InitItemQueueTime();
    }

    /// <summary>
    /// Removes exactly the five handlers added in OnEnable, so a disabled panel no longer reacts to
    /// queue or march events.
    /// </summary>
    void OnDisable()
    {
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= QueueTimeFinish;
        Game.Instance.OneFormation -= UpdateOneFormation;
        Game.Instance.OneFormationState -= FormationChangState;
        Game.Instance.S2CPlayerMarchChangeEvt -= MarchChangeEvt;
    }

    /// <summary>
    /// True when a march entry counts as an outgoing formation march: its state must be the
    /// outgoing constant or one of 2, 3, 4, 5, 6 or 9, and its marchType one of 1, 2, 3, 4, 5, 8,
    /// 20 or 25. Both checks must pass; for example state 2 with marchType 7 returns false. Used
    /// with WFS_OUTGOING formations by GetMarchByFormation and outList.
    /// </summary>
    public static bool GoOut(KeyValuePair<int, PBMarchInfo> march)
    {
        if (march.Value.state == Constant.MarchState.MARCH_STATE_OUTGOING ||
            march.Value.state == 6 ||
            march.Value.state == 9 ||
            march.Value.state == 2 ||
            march.Value.state == 3 ||
            march.Value.state == 4 ||
            march.Value.state == 5)
        {
            // Reached only when the state matched; the type list is a second, independent filter.
            if (march.Value.marchType == 3 ||
                march.Value.marchType == 5 ||
                march.Value.marchType == 4 ||
                march.Value.marchType == 1 ||
                march.Value.marchType == 2 ||
                march.Value.marchType == 20 ||
                march.Value.marchType == 8 ||
                march.Value.marchType == 25)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when a march entry counts as a rally march: its state must be 6, 7, 9, 12 or the
    /// outgoing constant, and its marchType 6, 7, 8, 9 or 21. It pairs with WFS_RALLY formations in
    /// the same way that GoOut pairs with WFS_OUTGOING.
    /// </summary>
    public static bool GoRally(KeyValuePair<int, PBMarchInfo> march)
    {
        if (march.Value.state == 7 ||
            march.Value.state == 6 ||
            march.Value.state == Constant.MarchState.MARCH_STATE_OUTGOING ||
            march.Value.state == 9 ||
            march.Value.state == 12)
        {
            if (march.Value.marchType == 6 ||
                march.Value.marchType == 7 ||
                march.Value.marchType == 8 ||
                march.Value.marchType == 9 ||
                march.Value.marchType == 21)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first entry in MyBattleMarchInfoList that belongs to the client's role, carries
    /// this formation's id, and passes GoOut or GoRally according to the formation's state. Returns
    /// null if none match. Dictionary enumeration order decides which entry wins when several
    /// match.
    /// </summary>
    private static PBMarchInfo GetMarchByFormation(S2CWarShipFormation formation)
    {
        foreach (var march in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            // The && binds tighter than ||, so the state check pairs WFS_OUTGOING only with GoOut
            // and WFS_RALLY only with GoRally; a formation in any other state never matches.
            if (march.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id &&
                march.Value.formationId == formation.formationId &&
                (formation.state == WarshipFormationState.WFS_OUTGOING && QueueTimeBattleUI.GoOut(march) ||
                 formation.state == WarshipFormationState.WFS_RALLY && QueueTimeBattleUI.GoRally(march)))
            {
                return march.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// 取出编队集合内的战术点击数据
    /// </summary>
    /// <returns></returns>
    public static List<S2CWarShipFormation> outList
    {
        // Rebuilt on every read: filters Game.DockMgr.WarShipFormation and then sorts, so callers
        // that read it several times (as ShowButtonPostionByItem does) get a fresh list each time.
        get
        {
            List<S2CWarShipFormation> viewList = Game.DockMgr.WarShipFormation.FindAll(
             delegate (S2CWarShipFormation item)
             {
                 // Null slots in the formation list are skipped rather than dereferenced.
                 if (item == null)
                 {
                     return false;
                 }
                 foreach (var march in Game.MyMarchListMgr.MyBattleMarchInfoList)
                 {
                     if (march.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                     {
                         if (item.formationId == march.Value.formationId)
                         {
                             // This is the same own-role, same-id, state-paired test as
                             // GetMarchByFormation, so every formation kept here has a march that
                             // the sort below can find.
                             if (item.state == WarshipFormationState.WFS_OUTGOING && QueueTimeBattleUI.GoOut(march) ||
                                 item.state == WarshipFormationState.WFS_RALLY && QueueTimeBattleUI.GoRally(march))
                             {
                                 return true;
                             }
                         }
                     }
                 }
                 return false;
             }
             );

            //取出当前数据集中的条目
            //确定显示顺序
            viewList.Sort(delegate (S2CWarShipFormation item1, S2CWarShipFormation item2)
            {
                // 先取出编队，再根据编队去取对应的行军报
                PBMarchInfo march1 = GetMarchByFormation(item1);
                // Both lookups succeed for formations that passed the filter above, because they
                // use the identical test on the same data. That is why marchId can be read without
                // a null check.
                PBMarchInfo march2 = GetMarchByFormation(item2);

                //比较 
                if (march1.marchId > march2.marchId)
                {
                    return 1; //小的往前
                }
                else if (march1.marchId < march2.marchId)
                {
                    return -1;//大的往后
                }
                else
                {
                    return 0;
                }
            });

            return viewList;
        }
    }

    /// <summary>
    /// 获得对应的战术编队的位置
    /// </summary>
    /// <param name="formation"></param>
    /// <returns></returns>
    public static int GetOrderByShipFormation(S2CWarShipFormation formation)
    {
        // Position of the formation in the freshly built outList, matched by formationId, or -1 if
        // it has no qualifying march; callers add 1 to get a 1-based label.
        int index = QueueTimeBattleUI.outList.FindIndex(
            delegate (S2CWarShipFormation item)
            {
                return item.formationId == formation.formationId;
            }
            );

        return index;
    }

    public static int GetOrderByShipFormationID(int formationID)
    {
        // Same lookup as GetOrderByShipFormation, keyed by a bare formation id.
        int index = QueueTimeBattleUI.outList.FindIndex(
            delegate (S2CWarShipFormation item)
            {
                return item.formationId == formationID;
            }
            );

        return index;
    }

    private void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        // Rebuilds the strip, then calls Game.C2CGuide after every queue-time update.
        InitItemQueueTime();
        Game.C2CGuide();
    }

    private void QueueTimeFinish(QueueTimeType type)
    {
        // The finished queue type is ignored; any finish rebuilds everything.
        InitItemQueueTime();
    }

    private void InitItemQueueTime()
    {
        // Single entry point for all rebuilds, so every event handler ends in
        // ShowButtonPostionByItem.
        ClearPanelState();
    }



    /// <summary>
    /// 刷新按钮与面板的显示
    /// </summary>
    private void ClearPanelState()
    {
        ShowButtonPostionByItem();
    }


    /// <summary>
    /// Hides every button, then reactivates one per outList formation in slots 0..n-1. If any own
    /// scout, defence or transport marches exist, it also fills slot n with them. It needs
    /// BattleButtonUIList to have at least n+1 entries; for example, 3 formations plus any march
    /// needs 4 buttons.
    /// </summary>
    private void ShowButtonPostionByItem()
    {
        // Starting from all hidden means a formation that left outList since the last rebuild
        // loses its button without any tracking.
        for (int i = 0; i < this.BattleButtonUIList.Length; i++)
        {
            this.BattleButtonUIList[i].gameObject.SetActive(false);
        }

        int index = 0;
        // outList holds only WFS_OUTGOING and WFS_RALLY formations, so from here InitFormation
        // only reaches its outgoing and rally cases.
        foreach (S2CWarShipFormation formation in outList)
        {
            InitFormation(formation, index);
            this.BattleButtonUIList[index].gameObject.SetActive(true);
            index++;
        }

        //行军界面
        List<PBMarchInfo> marchList = MarchSort();

        // outList is re-read for each index below; the count stays stable because nothing between
        // the reads changes the formation or march data.
        if (marchList.Count != 0)
        {
            // The march button's click marker is hidden and its label shows the number of marches,
            // for example "2" for one scout and one transport march.
            this.BattleButtonUIList[outList.Count].gameObject.SetActive(true);
            this.BattleButtonUIList[outList.Count].IsClickIcon.SetActive(false);
            BattleButtonUIList[outList.Count]._FormationText.text = marchList.Count.ToString();
            // The march button is handed the combined list so its icon and panel reflect all of
            // these marches together.
            InitFormationMarch(marchList, outList.Count);
        }
        else
        {
            // With no march button, the panel in the slot right after the formations is hidden. If
            // the formations already fill every panel slot there is nothing to hide, so it returns
            // early and skips Respostion.
            if (index >= queueTimeCpanel.battlePanel.Length)
                return;
            queueTimeCpanel.battlePanel[index].gameObject.SetActive(false);
            Respostion();
        }
    }



    /// <summary>
    /// Collects the client role's own marches into three groups and concatenates them: the detect
    /// type first, then types 7, 9, 12 and 15, then types 10, 22 and 23. A march of any other type
    /// is left out, so outgoing and rally formation marches do not get a second entry here.
    /// </summary>
    private List<PBMarchInfo> MarchSort()
    {
        List<PBMarchInfo> result = new List<PBMarchInfo>();
        List<PBMarchInfo> Temp1 = new List<PBMarchInfo>();///侦查集合
        List<PBMarchInfo> Temp3 = new List<PBMarchInfo>();///运输集合
        List<PBMarchInfo> Temp4 = new List<PBMarchInfo>();///防守集合
        foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                // Compared against the named detect constant rather than a literal; the three
                // checks are separate ifs, so a type matching more than one group would be added
                // more than once.
                if (item.Value.marchType == Constant.MarchType.MARCH_TYPE_DETECT)
                {
                    Temp1.Add(item.Value);
                }

                if (item.Value.marchType == 7 ||
                    item.Value.marchType == 9 ||
                    item.Value.marchType == 12 ||
                    item.Value.marchType == 15)
                {
                    Temp4.Add(item.Value);
                }
                if (item.Value.marchType == 10 ||
                    item.Value.marchType == 22 ||
                    item.Value.marchType == 23)
                {
                    Temp3.Add(item.Value);
                }


            }
        }
        // This grouping sets the initial order only; InitFormationMarch re-sorts the list by
        // remaining time before using it.
        result.AddRange(Temp1);
        result.AddRange(Temp4);
        result.AddRange(Temp3);
        return result;
    }

    /// <summary>
    /// 行军数据排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int MarchListSort(PBMarchInfo x, PBMarchInfo y)
    {
        // Orders marches by remaining time, targetTime minus curTime, shortest first. For example,
        // x with target 130 and cur 100 (30 left) against y with 10 left returns 1, so y sorts
        // before x.
        if (x.targetTime - x.curTime > y.targetTime - y.curTime)
        {
            return 1;
        }
        else if (x.targetTime - x.curTime < y.targetTime - y.curTime)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    public void OnClickButton(string tag)
    {

        // While a teleport window exists, a click only destroys that window and returns; the panel
        // opens on the next click.
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            return;
        }
       
        // The tag string comes from the button and must be an integer; int.Parse throws on
        // anything else. Values 1–6 select a slot, and any other value opens nothing.
        ShowSliderPanel(int.Parse(tag));

    }



    /// <summary>
    /// 初始化战术编队
    /// </summary>
    /// <param name="warShipFormation"></param>
    public void InitFormation(S2CWarShipFormation warShipFormation, int index)
    {
        // A null formation leaves the button at whatever the caller set.
        if (warShipFormation == null)
            return;

        // Each state sets the label, the icon sprite name and the panel content. States not listed
        // leave the button unchanged.
        switch (warShipFormation.state)
        {
            case WarshipFormationState.WFS_FREE:
                TagIndex = index;
                // Format text 6052 receives the 1-based slot, so slot index 0 is labelled as
                // formation 1.
                this.BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), index + 1);//待命编队
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-kongzhi";
                this.BattleFree(warShipFormation, index);
                break;
            case WarshipFormationState.WFS_READY:
                TagIndex = index;
                this.BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), index + 1);//待命编队
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-daimingzhong";
                this.BattleFree(warShipFormation, index);
                break;
            case WarshipFormationState.WFS_GUARD:
                TagIndex = index;
                this.BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), index + 1);//待命编队
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-zhufang";
                this.BattleFree(warShipFormation, index);
                break;
            case WarshipFormationState.WFS_REPAIR:
                TagIndex = index;
                this.BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), index + 1);//待命编队
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-weixiuzhong";
                this.BattleFree(warShipFormation, index);
                break;
            case WarshipFormationState.WFS_OUTGOING:
                // Outgoing formations keep their existing label and icon; only the panel content
                // is initialised.
                this.GoOut(warShipFormation, index);
                break;
            case WarshipFormationState.WFS_RALLY:
                TagIndex = index;
                // The label number comes from the formation's rank in outList, not from the slot
                // index. Both agree when the caller iterates outList in order, as
                // ShowButtonPostionByItem does.
                this.BattleButtonUIList[index]._FormationText.text = string.Format(ExlDataMgr.GetText(6052), QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation) + 1);//待命编队
                BattleButtonUIList[index].SpriteIcon.spriteName = "DL-jijie";
                this.Rally(warShipFormation, index);
                break;
        }
    }



    /// <summary>
    /// 初始化编队等待入口
    /// </summary>
    /// <param name="warShipFormation"></param>
    /// <param name="index"></param>
    private void BattleFree(S2CWarShipFormation warShipFormation, int index)
    {
        //设置信息是否显示
        this.BattleButtonUIList[index].IsShow = false;//取消显示时间
        // A zero slider value empties the progress bar, because an idle formation has no running
        // timer.
        this.BattleButtonUIList[index].BtUpdateSilder.value = 0;//取消进度条
        // Panel content for idle formations is filled at the same slot index as the button.
        queueTimeCpanel.InitFree(warShipFormation, index);
    }



    /// <summary>
    /// 编队行军
    /// index 当前的级数
    /// </summary>
    public void InitFormationMarch(List<PBMarchInfo> march, int index, int i = 0)
    {
        // The list is sorted in place by MarchListSort, so the caller's list is reordered as well.
        march.Sort(MarchListSort);
        if (march != null)
        {
            foreach (PBMarchInfo item in march)
            {
                PBMarchInfo temp = item;

                #region 状态处理

                // Every march shares the single button at index, so the loop overwrites that
                // button's icon. The last matching march in the sorted order, the one with the
                // longest remaining time, decides the final sprite.
                TagIndex = index;
                var PbMatch = temp;

                // The scout icon needs both a scouting-type state and the detect march type.
                if ((PbMatch.state == Constant.MarchState.MARCH_STATE_OUTGOING ||
                   PbMatch.state == 6 ||
                   PbMatch.state == 2)/*出征中、驻守中、防守中*/)
                {
                    //-侦查
                    if (PbMatch.marchType == Constant.MarchType.MARCH_TYPE_DETECT)
                    {
                        this.BattleButtonUIList[index].SpriteIcon.spriteName = "DL-zhencha";
                    }
                }

                // Type 9 marches get the stationed icon only in these states; in other states the
                // icon set by earlier marches stays.
                if (PbMatch.state == Constant.MarchState.MARCH_STATE_OUTGOING ||
                    PbMatch.state == 6 ||
                    PbMatch.state == 8 ||
                    PbMatch.state == 4 ||
                    PbMatch.state == 5 ||
                    PbMatch.state == 12)
                {

                    //-驻扎
                    if (PbMatch.marchType == 9)
                    {
                        this.BattleButtonUIList[index].SpriteIcon.spriteName = "DL-fangbaozhongxin";
                    }
                }

                // The transport icon needs type 10 in the outgoing constant, 6 or 3 state.
                if (PbMatch.state == Constant.MarchState.MARCH_STATE_OUTGOING ||
                    PbMatch.state == 6 ||
                    PbMatch.state == 3)
                {
                    //-运输
                    if (PbMatch.marchType == 10)
                    {
                        this.BattleButtonUIList[index].SpriteIcon.spriteName = "DL-yunshu";
                    }
                }

                // Checked last and with no state condition, so a type 7 or 22 march always ends
                // with the reinforce icon, even if an earlier check in this pass matched.
                if (PbMatch.marchType == 7 ||
                    PbMatch.marchType == 22)
                {
                    //-增援、助攻
                    this.BattleButtonUIList[index].SpriteIcon.spriteName = "DL-zhiyuan";
                }

                #endregion

            }
            // The panel receives the whole sorted list once, after the icon pass.
            queueTimeCpanel.InitMarch(march, index);
        }
    }

    private void GoOut(S2CWarShipFormation formation, int index)
    {
        // Instance overload, distinct from the static GoOut(KeyValuePair) predicate; it only
        // passes the formation to the panel set.
        queueTimeCpanel.InitGoOut(formation, index);
    }

    /// <summary>
    /// 集结初始化
    /// </summary>
    /// <param name="formation"></param>
    /// <param name="index"></param>
    private void Rally(S2CWarShipFormation formation, int index)
    {
        // Rally content is built by the panel set; the label and icon were already set in
        // InitFormation.
        queueTimeCpanel.InitRally(formation, index);
    }

    /// <summary>
    /// 是否在滑动
    /// </summary>
    /// <param name="isPanelOpen"></param>
    private void SetDargScroll(bool isPanelOpen = false)
    {
        // Dragging is the inverse of the open flag: an open panel stops the scroll view from
        // moving under it.
        if (!isPanelOpen)//如果页面是关闭的，那么开启滑动
        {
            this.MarchScrollView.enabled = true;
        }
        else//如果界面是开启的，那么关闭滑动
        {
            this.MarchScrollView.enabled = false;
        }
    }

    /// <summary>
    /// 重新定位 位置刷新
    /// </summary>
    private void Respostion()
    {
        // Dragging is re-enabled before the reposition, so the layout can settle with a scrollable
        // view.
        SetDargScroll(false);
        if (this.MarchScrollView != null)
            MarchScrollView.RepositionLate();
    }




    /// <summary>
    /// 如果队列时间面板打开的情况下，不允许再次打开面板
    /// 按钮上升
    /// 界面滑出
    /// </summary>
    private void ShowSliderPanel(int tag = 0)
    {
        // The panel that receives the default info layout is the one in the slot after the
        // formations, capped at slot 5. For example, 2 formations affects battlePanel[2], and 7
        // formations affects battlePanel[5].
        int BtnTag = outList.Count;
        if (BtnTag > 5)
            BtnTag = 5;

        this.queueTimeCpanel.battlePanel[BtnTag].GetComponent<BattlePanelUI>().SetShowInfo();

        //计算面板的Y轴值
        float showY = BattleListByWidth(BattleWindowPostion(tag - 1));
        // Local x where an opened panel comes to rest; closed panels sit at x 600 (see
        // ResetPosition).
        float showx = 232;

        bool istween = false;
        // IsDone holds only when QueueTimeUI.Instance exists and its queueTimeBattle.flag equals
        // 1. When it holds, the button rotation and button reset are skipped, but the panel toggle
        // still runs.
        bool IsDone = (QueueTimeUI.Instance != null) ? (QueueTimeUI.Instance.queueTimeBattle.flag == 1 ? true : false) : false;
        // X and Y are both x coordinates: the button tween runs from x 20 to x -39, and the z
        // component changes from 0 to 90.
        float X = 20;
        float Y = -39;

        // The six cases repeat one pattern on button and panel tag-1. The pattern: decide whether
        // to animate, rotate the button, then either open this panel or close all panels. Cases
        // differ in the fixed button row, in case 1 firing SendGuide, and in cases 2–6 calling
        // SelectPanel.
        switch (tag)
        {
            case 1:


                Vector3 localPosition1 = this.BattleButtonUIList[0].gameObject.transform.localPosition;
                // The open path needs the button's local x to be exactly -10, or IsDone. Otherwise
                // the click only closes all panels and, without IsDone, snaps every button back to
                // rest.
                if (localPosition1.x == -10 || IsDone)
                {
                    istween = true;
                    
                }


                if (istween)
                {
                    #region 源位置发生转动变化
                    // All buttons are snapped to rest first, so only the clicked button shows the
                    // rotated state.
                    if (!IsDone)
                    {
                        AllResetBtPostion();

                        //源位置发生旋转
                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[0].gameObject, 0.1f, Vector3.zero);
                        // TweenPosition.Begin starts the tween with a zero target, and the from/to
                        // set right after replace it. The y value -35 is fixed for this slot.
                        tween1.from = new Vector3(X, -35, 0);
                        tween1.to = new Vector3(Y, -35, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    // The per-slot flag on QueueTimeUI acts as a toggle: when it is already set
                    // this click closes the panel (else branch), and with no QueueTimeUI instance
                    // nothing opens.
                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick1)
                    {
                        // Must come before the activation and the isClick1 assignment below: it
                        // clears all six flags and deactivates every panel, so reversing the order
                        // would leave the new panel closed.
                        AllResetPostion();

                        {
                            #region 一位置信息设定

                            // Reactivates the panel that AllResetPostion just hid.
                            if (!queueTimeCpanel.battlePanel[tag - 1].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[tag - 1].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[0].IsClickIcon.SetActive(true);
                            // The button's queue type picks which info layout the panel shows.
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[0].queueType);

                            var queueTime2 = this.queueTimeCpanel.battlePanel[tag - 1].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = new Vector3(600, showY, 0);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.position =
                                new Vector3(this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.position.x,
                                            this.BattleButtonUIList[0].transform.position.y,
                                            0);

                            // The tween starts from the panel's adjusted local position. Only x
                            // changes from there, so the panel slides horizontally from x 600 to x
                            // 232 at the button's height.
                            queueTime2.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition.y,
                                0);
                            // The y from the world-space alignment above is kept, so the panel
                            // stays level with the clicked button.
                            queueTime2.to = new Vector3(
                                 showx,
                                this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition.y,
                                0);
                            queueTime2.duration = 0.2f;
                            queueTime2.style = UITweener.Style.Once;
                            // NGUI calls the method named here on eventReceiver when the tween
                            // ends; the string must match SendGuide exactly, or the guide step
                            // silently does not fire.
                            queueTime2.callWhenFinished = "SendGuide";
                            queueTime2.eventReceiver = this.gameObject;

                            // Marks slot 1 as open, so the next click on it takes the close
                            // branch.
                            QueueTimeUI.Instance.isClick1 = true;
                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        // Clicking an already-open slot closes every panel and re-enables
                        // dragging.
                        AllResetPostion();
                    }
                }

                else
                {
                    // The non-animating click closes panels, and buttons are only reset when
                    // IsDone is false.
                    AllResetPostion();
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }

                }
                break;
            // Same flow as case 1 for button and panel 1 with fixed row -50, but without the
            // SendGuide callback.
            case 2:
                Vector3 localPosition2 = this.BattleButtonUIList[1].gameObject.transform.localPosition;
                if (localPosition2.x == -10 || IsDone)
                {
                    istween = true;
                }
                if (istween)
                {
                    #region 源位置发生转动变化
                    if (!IsDone)
                    {
                        AllResetBtPostion();

                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[1].gameObject, 0.1f, Vector3.zero);
                        tween1.from = new Vector3(X, -50, 0);
                        tween1.to = new Vector3(Y, -50, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick2)
                    {
                        AllResetPostion();

                        {
                            #region 二位置信息设定

                            if (!queueTimeCpanel.battlePanel[1].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[1].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[1].IsClickIcon.SetActive(true);
                            // tag - 1 equals 1 here, so the info layout goes to the same panel
                            // that was activated.
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[1].queueType);

                            // Setting the flag before the tween setup works the same as setting it
                            // after, since nothing in between reads it.
                            QueueTimeUI.Instance.isClick2 = true;

                            var queueTime2 = this.queueTimeCpanel.battlePanel[1].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[1].gameObject.transform.localPosition = new Vector3(600, showY);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[1].gameObject.transform.position =
                                new Vector3(
                                this.queueTimeCpanel.battlePanel[1].gameObject.transform.position.x,
                                this.BattleButtonUIList[1].transform.position.y, 0);

                            queueTime2.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[1].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[1].gameObject.transform.localPosition.y,
                                0);
                            queueTime2.to = new Vector3(
                                showx,
                                this.queueTimeCpanel.battlePanel[1].gameObject.transform.localPosition.y,
                                0);
                            queueTime2.duration = 0.2f;
                            queueTime2.style = UITweener.Style.Once;
                            // Tells the city panel renderer which slot is now selected; case 1
                            // omits this call.
                            CitySetPlanelRenderer.Instance.SelectPanel(tag);

                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }
                }
                break;
            case 3:

                Vector3 localPosition3 = this.BattleButtonUIList[2].gameObject.transform.localPosition;
                if (localPosition3.x == -10 || IsDone)
                    istween = true;

                if (istween)
                {
                    #region 源位置发生转动变化
                    if (!IsDone)
                    {
                        AllResetBtPostion();

                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[2].gameObject, 0.1f, Vector3.zero);
                        // Slot 3 uses the fixed button row -131 for its rotation tween; the panel
                        // steps match case 2.
                        tween1.from = new Vector3(X, -131, 0);
                        tween1.to = new Vector3(Y, -131, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick3)
                    {
                        AllResetPostion();

                        {
                            #region 三位置信息设定
                            if (!queueTimeCpanel.battlePanel[2].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[2].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[2].IsClickIcon.SetActive(true);
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[2].queueType);

                            var queueTime3 = this.queueTimeCpanel.battlePanel[2].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[2].gameObject.transform.localPosition = new Vector3(600, showY);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[2].gameObject.transform.position =
                                new Vector3(
                                this.queueTimeCpanel.battlePanel[2].gameObject.transform.position.x,
                                this.BattleButtonUIList[2].transform.position.y, 0);

                            queueTime3.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[2].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[2].gameObject.transform.localPosition.y,
                                0);
                            queueTime3.to = new Vector3(
                                showx,
                                this.queueTimeCpanel.battlePanel[2].gameObject.transform.localPosition.y,
                                0);
                            queueTime3.duration = 0.2f;
                            queueTime3.style = UITweener.Style.Once;
                            QueueTimeUI.Instance.isClick3 = true;
                            CitySetPlanelRenderer.Instance.SelectPanel(tag);
                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }
                }
                break;
            // Slot 4 repeats the pattern on index 3 with button row -212.
            case 4:
                Vector3 localPosition4 = this.BattleButtonUIList[3].gameObject.transform.localPosition;
                if (localPosition4.x == -10 || IsDone)
                    istween = true;

                if (istween)
                {
                    #region 源位置发生转动变化
                    if (!IsDone)
                    {
                        AllResetBtPostion();

                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[3].gameObject, 0.1f, Vector3.zero);
                        tween1.from = new Vector3(X, -212, 0);
                        tween1.to = new Vector3(Y, -212, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick4)
                    {
                        this.AllResetPostion();
                        {
                            #region 四位置信息设定

                            if (!queueTimeCpanel.battlePanel[3].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[3].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[3].IsClickIcon.SetActive(true);
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[3].queueType);
                            var queueTime4 = this.queueTimeCpanel.battlePanel[3].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[3].gameObject.transform.localPosition = new Vector3(600, showY);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[3].gameObject.transform.position =
                                new Vector3(
                                this.queueTimeCpanel.battlePanel[3].gameObject.transform.position.x,
                                this.BattleButtonUIList[3].transform.position.y, 0);

                            queueTime4.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[3].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[3].gameObject.transform.localPosition.y,
                                0);
                            queueTime4.to = new Vector3(
                                showx,
                                this.queueTimeCpanel.battlePanel[3].gameObject.transform.localPosition.y,
                                0);
                            queueTime4.duration = 0.2f;
                            queueTime4.style = UITweener.Style.Once;
                            QueueTimeUI.Instance.isClick4 = true;
                            CitySetPlanelRenderer.Instance.SelectPanel(tag);
                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }
                }
                break;
            // Slot 5 repeats the pattern on index 4 with button row -293.
            case 5:

                Vector3 localPosition5 = this.BattleButtonUIList[4].gameObject.transform.localPosition;
                if (localPosition5.x == -10 || IsDone)
                    istween = true;

                if (istween)
                {
                    #region 源位置发生转动变化
                    if (!IsDone)
                    {
                        AllResetBtPostion();
                       
                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[4].gameObject, 0.1f, Vector3.zero);
                        tween1.from = new Vector3(X, -293, 0);
                        tween1.to = new Vector3(Y, -293, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick5)
                    {
                        AllResetPostion();

                        {
                            #region 五位置信息设定

                            if (!queueTimeCpanel.battlePanel[4].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[4].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[4].IsClickIcon.SetActive(true);
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[4].queueType);

                            var queueTime5 = this.queueTimeCpanel.battlePanel[4].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[4].gameObject.transform.localPosition = new Vector3(600, showY);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[4].gameObject.transform.position =
                                new Vector3(
                                this.queueTimeCpanel.battlePanel[4].gameObject.transform.position.x,
                                this.BattleButtonUIList[4].transform.position.y, 0);

                            queueTime5.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[4].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[4].gameObject.transform.localPosition.y,
                                0);
                            queueTime5.to = new Vector3(
                                showx,
                                this.queueTimeCpanel.battlePanel[4].gameObject.transform.localPosition.y,
                                0);
                            queueTime5.duration = 0.2f;
                            queueTime5.style = UITweener.Style.Once;
                            QueueTimeUI.Instance.isClick5 = true;
                            CitySetPlanelRenderer.Instance.SelectPanel(tag);
                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    AllResetPostion();
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }
                }
                break;
            // Slot 6 repeats the pattern on index 5 with button row -374.
            case 6:
                Vector3 localPosition6 = this.BattleButtonUIList[5].gameObject.transform.localPosition;
                if (localPosition6.x == -10 || IsDone)
                    istween = true;

                if (istween)
                {
                    #region 源位置发生转动变化
                    if (!IsDone)
                    {
                        AllResetBtPostion();
                        
                        TweenPosition tween1 = TweenPosition.Begin(this.BattleButtonUIList[5].gameObject, 0.1f, Vector3.zero);
                        tween1.from = new Vector3(X, -374, 0);
                        tween1.to = new Vector3(Y, -374, 90);
                        tween1.style = UITweener.Style.Once;
                    }
                    #endregion

                    if (QueueTimeUI.Instance != null && !QueueTimeUI.Instance.isClick6)
                    {
                        AllResetPostion();

                        {
                            #region 六位置信息设定

                            if (!queueTimeCpanel.battlePanel[5].gameObject.activeSelf)
                                queueTimeCpanel.battlePanel[5].gameObject.SetActive(true);
                            //设为可见状态  

                            this.BattleButtonUIList[5].IsClickIcon.SetActive(true);
                            SetQueueTypeInfo(tag - 1, BattleButtonUIList[5].queueType);

                            var queueTime6 = this.queueTimeCpanel.battlePanel[5].GetComponentInChildren<TweenPosition>();

                            //设定初始位置
                            //set init position first
                            this.queueTimeCpanel.battlePanel[5].gameObject.transform.localPosition = new Vector3(600, showY);
                            //横坐标要移动到可见区域，纵坐标使用按钮的深度
                            this.queueTimeCpanel.battlePanel[5].gameObject.transform.position =
                                new Vector3(
                                this.queueTimeCpanel.battlePanel[5].gameObject.transform.position.x,
                                this.BattleButtonUIList[5].transform.position.y, 0);

                            queueTime6.from = new Vector3(
                                this.queueTimeCpanel.battlePanel[5].gameObject.transform.localPosition.x,
                                this.queueTimeCpanel.battlePanel[5].gameObject.transform.localPosition.y,
                                0);
                            queueTime6.to = new Vector3(
                                showx,
                                this.queueTimeCpanel.battlePanel[5].gameObject.transform.localPosition.y,
                                0);
                            queueTime6.duration = 0.2f;
                            queueTime6.style = UITweener.Style.Once;

                            QueueTimeUI.Instance.isClick6 = true;
                            CitySetPlanelRenderer.Instance.SelectPanel(tag);
                            SetDargScroll(true);//不允许下滑
                            #endregion
                        }
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    // Unlike the other cases, buttons are reset before the panels close here;
                    // neither call reads state the other sets.
                    if (!IsDone)
                    {
                        this.AllResetBtPostion();
                    }
                    AllResetPostion();
                }
                break;
        }

    }

    /// <summary>
    /// 设置队列参数
    /// </summary>
    /// <param name="index"></param>
    /// <param name="queueType"></param>
    private void SetQueueTypeInfo(int index, QueueTimeBattleButtonUI.QueueType queueType)
    {
        // Only the Special queue type gets SetShowInfo; every other type uses SetShowInfo2.
        if (queueType == QueueTimeBattleButtonUI.QueueType.Special)
        {
            this.queueTimeCpanel.battlePanel[index].GetComponent<BattlePanelUI>().SetShowInfo();
        }
        else
        {
            this.queueTimeCpanel.battlePanel[index].GetComponent<BattlePanelUI>().SetShowInfo2();
        }
    }

    /// <summary>
    /// 发送指引
    /// </summary>
    void SendGuide()
    {
        // Invoked by name from the case-1 panel tween's callWhenFinished, so it has no direct
        // caller.
        Game.C2CGuide();
    }



    //所有按钮复原
    public void AllResetBtPostion()
    {
        // Passes 1-based tags; ResetBtPostion handles only 1–6, so button entries beyond six are
        // not moved.
        for (int i = 1; i <= BattleButtonUIList.Length; i++)
        {
            ResetBtPostion(i);
        }
    }

    /// <summary>
    /// 复位
    /// </summary>
    /// <param name="tag">Tag.</param>
    public void ResetPosition(int tag = 0)
    {
        // Clearing all six flags means any slot opens again on its next click.
        if (QueueTimeUI.Instance != null)
        {
            //关闭其它项目
            QueueTimeUI.Instance.isClick1 = false;
            QueueTimeUI.Instance.isClick2 = false;
            QueueTimeUI.Instance.isClick3 = false;
            QueueTimeUI.Instance.isClick4 = false;
            QueueTimeUI.Instance.isClick5 = false;
            QueueTimeUI.Instance.isClick6 = false;
        }

        // Assumes at least six buttons and hides every selection marker regardless of tag.
        BattleButtonUIList[0].IsClickIcon.SetActive(false);
        BattleButtonUIList[1].IsClickIcon.SetActive(false);
        BattleButtonUIList[2].IsClickIcon.SetActive(false);
        BattleButtonUIList[3].IsClickIcon.SetActive(false);
        BattleButtonUIList[4].IsClickIcon.SetActive(false);
        BattleButtonUIList[5].IsClickIcon.SetActive(false);

        //计算面板的Y轴值
        float showY = BattleListByWidth(BattleWindowPostion(tag - 1));

        // Tags 1–6 each slide panel tag-1 toward x 600 and hide all other panels; any other tag
        // only clears flags and markers.
        if (tag == 1)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            // The position is set to the tween's end right away, so the panel is already at the
            // closed spot even while the tween runs.
            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            // Hides every panel except this one. Called in a loop by AllResetPostion, each later
            // pass hides the panel the previous pass kept, so with two or more panels all of them
            // end up inactive.
            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 2)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 3)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 4)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 5)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

        if (tag == 6)
        {
            //源位置发生横向移动
            TweenPosition tween2 = TweenPosition.Begin(this.queueTimeCpanel.battlePanel[tag - 1].gameObject, 0.5f, Vector3.zero);
            tween2.from = new Vector3(0, showY, 0);
            tween2.to = new Vector3(600, showY, 0);
            tween2.style = UITweener.Style.Once;

            this.queueTimeCpanel.battlePanel[tag - 1].gameObject.transform.localPosition = tween2.to;

            for (int i = 0; i < queueTimeCpanel.battlePanel.Length; i++)
            {
                if (i != tag - 1)
                    queueTimeCpanel.battlePanel[i].gameObject.SetActive(false);
            }
        }

    }

    //所有窗口复原
    public void AllResetPostion()
    {
        // Runs ResetPosition for tags 1..panel count; afterwards every flag is false, every marker
        // is hidden, and (with two or more panels) no panel is active.
        for (int i = 1; i <= queueTimeCpanel.battlePanel.Length; i++)
        {
            ResetPosition(i);
        }

        // Dragging is restored only after all panels are closed.
        SetDargScroll(false);//允许下滑
    }

    /// <summary>
    /// 能获得Index通过位置信息
    /// </summary>
    /// <param name="Index"></param>
    private float BattleWindowPostion(int Index)
    {
        float y = 0;

        // Reads the button's local y. At rest this is one of the rows set in ResetBtPostion, which
        // is what BattleListByWidth expects.
        y = this.BattleButtonUIList[Index].transform.localPosition.y;

        return y;
    }

    private float BattleListByWidth(float y)
    {
        float _y = 0;
        // The float is truncated toward zero before matching, so -115.7 becomes -115 and maps to
        // 184.
        int Y = (int)y;

        // Maps each resting button row to the y used by that row's panel. Rows -35, -115, -195,
        // -275 and -355 give 263, 184, 103, 22 and -57. A rotated or moving button does not match
        // any row, so its panel y is 0.
        switch (Y)
        {
            case -35:
                _y = 263;
                break;
            case -115:
                _y = 184;
                break;
            case -195:
                _y = 103;
                break;
            case -275:
                _y = 22;
                break;
            case -355:
                _y = -57;
                break;
            // The sixth row, -415, maps to 0, the same value as the no-match result.
            case -415:
                _y = 0;
                break;
        }

        return _y;
    }

    /// <summary>
    /// 重置指定标签形成原始点
    /// </summary>
    /// <param name="tag"></param>
    private void ResetBtPostion(int tag)
    {
        //源位置发生横向移动
        if (tag == 1)
        {
            // Tag 1 starts a tween but then sets localPosition to the target at once, so the
            // button snaps to (20, -35) immediately.
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[0].gameObject, 0.1f, Vector3.zero);
            tween2.from = new Vector3(this.BattleButtonUIList[0].gameObject.transform.localPosition.x, this.BattleButtonUIList[0].gameObject.transform.localPosition.y, 90);
            tween2.to = new Vector3(20, -35, 0);
            // Setting the position directly keeps BattleWindowPostion reading an exact resting row
            // on the next click.
            this.BattleButtonUIList[0].gameObject.transform.localPosition = tween2.to;
        }

        if (tag == 2)
        {
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[1].gameObject, 0.1f, Vector3.zero);
            tween2.from = new Vector3(this.BattleButtonUIList[1].gameObject.transform.localPosition.x, this.BattleButtonUIList[1].gameObject.transform.localPosition.y, 90);
            tween2.to = new Vector3(20, -115, 0);
            // Tags 2 and 3 also set a 0.2 s duration and the Once style; the snap right after
            // still places the button immediately.
            tween2.duration = 0.2f;
            tween2.style = UITweener.Style.Once;
            this.BattleButtonUIList[1].gameObject.transform.localPosition = tween2.to;
        }

        if (tag == 3)
        {
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[2].gameObject, 0.1f, Vector3.zero);
            tween2.from = new Vector3(this.BattleButtonUIList[2].gameObject.transform.localPosition.x, this.BattleButtonUIList[2].gameObject.transform.localPosition.y, 90);
            tween2.to = new Vector3(20, -195, 0);
            tween2.duration = 0.2f;
            tween2.style = UITweener.Style.Once;

            this.BattleButtonUIList[2].gameObject.transform.localPosition = tween2.to;
        }

        if (tag == 4)
        {
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[3].gameObject, 0.1f, Vector3.zero);
            // Tags 4–6 start the tween from z 0 instead of 90, and each snaps to its row of -275,
            // -355 or -415.
            tween2.from = new Vector3(this.BattleButtonUIList[3].gameObject.transform.localPosition.x, this.BattleButtonUIList[3].gameObject.transform.localPosition.y, 0);
            tween2.to = new Vector3(20, -275, 0);
            tween2.style = UITweener.Style.Once;

            this.BattleButtonUIList[3].gameObject.transform.localPosition = tween2.to;
        }

        if (tag == 5)
        {
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[4].gameObject, 0.1f, Vector3.zero);
            tween2.from = new Vector3(this.BattleButtonUIList[4].gameObject.transform.localPosition.x, this.BattleButtonUIList[4].gameObject.transform.localPosition.y, 0);
            tween2.to = new Vector3(20, -355, 0);
            tween2.style = UITweener.Style.Once;

            this.BattleButtonUIList[4].gameObject.transform.localPosition = tween2.to;
        }

        // Any tag outside 1–6 matches no branch and leaves the buttons where they are.
        if (tag == 6)
        {
            TweenPosition tween2 = TweenPosition.Begin(this.BattleButtonUIList[5].gameObject, 0.1f, Vector3.zero);
            tween2.from = new Vector3(this.BattleButtonUIList[5].gameObject.transform.localPosition.x, this.BattleButtonUIList[5].gameObject.transform.localPosition.y, 0);
            tween2.to = new Vector3(20, -415, 0);
            tween2.style = UITweener.Style.Once;

            this.BattleButtonUIList[5].gameObject.transform.localPosition = tween2.to;
        }
    }
}
