/*
 * Drives the unlock panel for one ship in the ship factory UI. Init reads the ship row and looks
 * up its unlock row, then hands that row to SetNecessary. SetNecessary rebuilds the requirement
 * list (research queue, building, unlock, item or skill, and three resources), works out the
 * instant-unlock gold cost, and calls SetButton to set the state of both buttons. The Game events
 * wired in Awake all re-run SetNecessary on the stored row, so the panel refreshes whenever one of
 * its inputs changes. Queue events also hide or restore the bottom button groups and re-initialise
 * the shared bottom queue bar. Both buttons send an unlock request keyed by UnlockId.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class ShipFactoryWarShipLock : MonoBehaviour {
    [HideInInspector]
    public ShipFactoryUI ShipFactoryUIMain;
    public GameObject LockNeedParent;
    public GameObject ItemTitleFlag;  //"需求"标题的底
    public GameObject ItemFlag;  //"需求"标题
    public GameObject UnLockBottomParent; //已解锁
    public GameObject LockBottomParent;  //未解锁
    public UILabel BottomNeedTimeLabel;
    public UIButton UnlockBtn;   ////解锁按钮
    public UILabel UnlockBtnLabel ;
    public UIButton UnlockNowBtn;  ////立即解锁按钮
    public UISprite UnlockNowKuang; //立即解锁按钮边框
    public UILabel UnlockNowBtnLabel;  //"立即学习"
    public UILabel UnlockNowNeedGoldLab; //立即解锁所消耗的花费
    public UISprite UnlockNowNeedGoldLabText; //"花费"


    /// <summary>
    /// Requirement item prefab, loaded at most once by GetFreeItem and then reused for every new
    /// item.
    /// </summary>
    private GameObject needItem;
    private bool LevelsOK = true;
    private bool ResOk = true;
    private int queuestate = -1;
    private bool TimeOk = true;

    /// <summary>
    /// Taken from the ship row's NeedSkill field; it is the key into the Unlock table and is sent
    /// with both the submit and the instant unlock request.
    /// </summary>
    private int UnlockId;
    /// <summary>
    /// Only 1, 2 and 3 are handled, mapping to queue type 7/11/12 and QUEUE_BBSHIP/CCSHIP/DDSHIP.
    /// Any other value matches no queue, so no queue item or queue bar init happens.
    /// </summary>
    private int shiptype;
    private int AllTime = 0;
    private float freeTime = 0;  //VIP免费时长
    private float lefttime=0;

    private int RealTimeNum = 0;
    /// <summary>
    /// Last row passed to SetNecessary. Every event handler skips its refresh while this is still
    /// null, which is the case before Init.
    /// </summary>
    ExlRow _curLine;
    private PBQueueTimeInfo ResearchQueueTimeinfo;


    /// <summary>
    /// Pool of requirement items; entries are never removed and are reused whenever they are
    /// inactive.
    /// </summary>
    protected List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();
    /// <summary>
    /// Naming counter that starts at 101 and is never reset, so names keep growing across
    /// refreshes. SetBgTitle receives the value after SetName has incremented it: the first named
    /// item becomes "Item101" and gets SetBgTitle(102).
    /// </summary>
    int index = 101;




    //所需建筑
    int needBuildID_1;
    /// <summary>
    /// The ID fields hold -1 when that requirement is absent. They are stored as fields because the
    /// instance CheckLevelIsOk reads them after SetNecessary has filled them.
    /// </summary>
    int needBuildinglv_1;
    //所需解锁
    int needUnlockId_2;
    int needSkillLv_2;
    //3所需条件
    int Need_3;
    int need3_Lv;
    /// <summary>
    /// 3 makes the third requirement an item, 4 makes it a skill; any other type shows and checks
    /// nothing for it.
    /// </summary>
    int NecessaryType3;
    //所需资源
    int needOil;
    int needEnergy;
    int needUranium;
    /// <summary>
    /// Reset in Init and recomputed in SetNecessary; OnClickUnlockNowBtn compares it against the
    /// player's gold.
    /// </summary>
    int GoldCost = 0;

    void OnEnable()
    {
        // Re-read every time the panel is enabled, so a VIP change shows up on the next open.
        freeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }

    void Start()
    {

    }

    void Awake()
    {
        // Each of the six subscriptions here is removed in OnDestroy, so a destroyed panel
        // receives no further callbacks.
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt += BuildingUpdate;
        Singleton<Game>.Instance.OnResourceUpdate += ResourceUpdate;
        Singleton<Game>.Instance.ItemUpdate += ItemUpdate;
        Singleton<Game>.Instance.AcademySkillUpdate += skillUpdate;
    } 

    void OnDestroy()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildingUpdate;
        Singleton<Game>.Instance.OnResourceUpdate -= ResourceUpdate;
        Singleton<Game>.Instance.ItemUpdate -= ItemUpdate;
        Singleton<Game>.Instance.AcademySkillUpdate -= skillUpdate;
    }



    /// <summary>
    /// BuildingUpdate and the item, skill and resource handlers below all just rebuild the
    /// requirement list from the stored row, which also re-evaluates the buttons.
    /// </summary>
    void BuildingUpdate()
    {
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }
    void skillUpdate(int id) {
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }
    void UnlockOk(int id)
    {
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }
    void ItemUpdate(int id)
    {
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }
    void ResourceUpdate(int type)
    {
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }
    //服务器推过来的数据（剩余时间队列数据的更新）
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        // When the update belongs to this ship's queue, research is running, so both bottom groups
        // are hidden and the queue bar is re-initialised. The refresh below runs for every queue
        // type, because the queue item can change anyway.
        if (shiptype == 1)
        {
            if (qInfo.type == 7)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }
        else if (shiptype == 2)
        {
            if (qInfo.type == 11)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }
        else if (shiptype == 3)
        {
            if (qInfo.type == 12)
            {
                UnLockBottomParent.SetActive(false);
                LockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }
        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }


    /// <summary>
    /// When this ship's queue finishes, the locked bottom group comes back and the unlocked one
    /// stays hidden, before the list is rebuilt.
    /// </summary>
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        if (shiptype == 1)
        {
            if (type == QueueTimeType.QUEUE_BBSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }
        else if (shiptype == 2)
        {
            if (type == QueueTimeType.QUEUE_CCSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }
        else if (shiptype == 3)
        {
            if (type == QueueTimeType.QUEUE_DDSHIP)
            {
                LockBottomParent.SetActive(true);
                UnLockBottomParent.SetActive(false);

                AddQueueTime();
            }
        }

        if (_curLine != null)
        {
            SetNecessary(_curLine);
        }
    }




    //添加底部的剩余时间（队列时间）到"QueueTime"空物体
    void AddQueueTime()
    {
        //之前没有队列时间
        if (ShipFactoryUIMain.QueueTimeBottom == null)
        {
            GameObject queueTimeBottomLoad = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true, true) as GameObject;
            // The bar is parented to this panel's parent, not to the panel itself.
            GameObject queueTimeBottomObj = NGUITools.AddChild(gameObject.transform.parent.gameObject, queueTimeBottomLoad);
            ShipFactoryUIMain.QueueTimeBottom = queueTimeBottomObj.GetComponent<QueueTimeBuildList>();

            if (shiptype == 1)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP, 0);
            }
            else if (shiptype == 2)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP, 0);
            }
            else if (shiptype == 3)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP, 0);
            }

        }
        else//之前已经有队列时间
        {
            if (shiptype == 1)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP, 0);
            }
            else if (shiptype == 2)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP, 0);
            }
            else if (shiptype == 3)
            {
                ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP, 0);
            }
        }
    }
    #region 总体函数(类似于构造函数)
    /// <summary>
    /// 初始化各种数据的作用
    /// </summary>
    /// <param name="shipId">飞船的类型， 1是A型藏金帆， 2是B型藏金帆，3是C型藏金帆</param>
    /// <param name="shipline">飞船解锁信息</param>
    /// <param name="nextIsUnLock">是否已经解锁了</param>
    public void Init(int shipId, ExlRow shipline, bool nextIsUnLock)
    {
        // The reference is hidden in the inspector, so it is found lazily. This has to happen
        // before AddQueueTime, which dereferences it.
        if (ShipFactoryUIMain == null)
        {
            ShipFactoryUIMain = NGUITools.FindInParents<ShipFactoryUI>(gameObject);
        }

        // Cleared so a cost from a previously shown ship is not kept if the unlock row turns out
        // to be missing.
        GoldCost = 0;
        //飞船的类型， 1是A型藏金帆， 2是B型藏金帆，3是C型藏金帆
        shiptype = int.Parse(shipline.GetRowField(ExlField_Ship.ShipType).ToString());
        //添加底部的剩余时间（队列时间）到QueueTime
        AddQueueTime();

        //通过shipline的"解锁字段"来当作UnlockId，再通过UnlockId把ExlRow查询出来
        UnlockId = int.Parse(shipline.GetRowField(ExlField_Ship.NeedSkill).ToString());
        // May be null; SetNecessary then shows only the queue item and leaves the labels and
        // buttons untouched.
        ExlRow curLine = ExlDataMgr.Unlock.GetRowById(UnlockId);

        //添加左部所需条件
        SetNecessary(curLine);

        //添加飞船队列时间内容
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (shiptype == 1)
            {
                if (info.type == 7)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return;
                }
            }
            else if(shiptype == 2)
            {
                if (info.type == 11)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return;
                }
            }
            else if(shiptype == 3)
            {
                if (info.type == 12)
                {
                    UnLockBottomParent.SetActive(false);
                    LockBottomParent.SetActive(false);
                    return; 
                }
            }
        }
        
    }
    #endregion




    #region 添加左部"所需条件"
    /// <summary>
    /// Every child of LockNeedParent is hidden first, because GetFreeItem reactivates only inactive
    /// pooled items. Without this, the items from the previous refresh would stay visible next to
    /// the new ones.
    /// </summary>
    public void SetNecessary(ExlRow line)
    {

        _curLine = line;
        for (int i = 0; i < LockNeedParent.transform.childCount; i++)

        {
            LockNeedParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        ItemFlag.SetActive(true);


        // Stays null for an unknown shiptype, which also skips the queue item.
        PBQueueTimeInfo qInfo = null;
        int queueId = -1;
        //通过shiptype去找飞船的队列时间
        if (shiptype == 1)
        {
            qInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
            queueId = 7;
        }
        else if(shiptype == 2)
        {
            qInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP);
            queueId = 11;
        }
        else if(shiptype == 3)
        {
            qInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP);
            queueId = 12;
        }

        #region 添加队列时间
        // The queue item is not passed to SetName, so it keeps whatever name it had.
        if (qInfo != null)
        {
            CityBUildingRequireItemMgr TimeItem = GetFreeItem();
            TimeItem.InitQueueTimeRequire(qInfo, queueId);
            TimeItem.SetBgTitle(index);
        }
        #endregion


        if (line != null)
        {
            //计算解锁时间
            BottomNeedTimeLabel.text = ((int)line.GetRowField(ExlField_Unlock.OriginalTime)).ToSmartTimeFormatString();
            #region 添加1所需建筑

            needBuildID_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            // -1 in the table means there is no building requirement.
            if (needBuildID_1 != -1)
            {
                needBuildinglv_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());

                CityBUildingRequireItemMgr Item = GetFreeItem();
                SetName(Item.gameObject);
                Item.InitBuildingRequire(needBuildID_1, needBuildinglv_1);
                Item.SetBgTitle(index);
            }
            #endregion

            #region 添加2所需解锁
            needUnlockId_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (needUnlockId_2 != -1)
            {
                needSkillLv_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
                CityBUildingRequireItemMgr Item = GetFreeItem();
                SetName(Item.gameObject);
                // The last argument is 1 here and 2 for the skill-type third requirement.
                Item.InitNeedSkill(needUnlockId_2, needSkillLv_2, 1);
                Item.SetBgTitle(index);
            }
            #endregion


            #region 添加3所需条件
            NecessaryType3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3Type).ToString());
            Need_3 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            need3_Lv = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
            // Always RallyBook; it is only passed along to the item requirement.
            ResourceType BuyResourse = ResourceType.RallyBook;
            if (Need_3 != -1)
            {
                if (NecessaryType3 == 3)
                {
                    CityBUildingRequireItemMgr Item = GetFreeItem();
                    SetName(Item.gameObject);
                    Item.InitItemRequire(Need_3, need3_Lv, BuyResourse, 0);
                    Item.SetBgTitle(index);
                }
                else if (NecessaryType3 == 4)
                {
                    CityBUildingRequireItemMgr Item = GetFreeItem();
                    SetName(Item.gameObject);
                    Item.InitNeedSkill(Need_3, need3_Lv, 2);
                    Item.SetBgTitle(index);
                }
            } 
            #region 添加所需资源
            // A zero amount adds no item. Energy is shown as EWood, oil as EStone and uranium as
            // ESilver, and the same pairing is used in the gold and resource checks.
            needEnergy = (int)line.GetRowField(ExlField_Unlock.NeedEnergy);
            if (needEnergy != 0)
            {
                CityBUildingRequireItemMgr Item = GetFreeItem();
                SetName(Item.gameObject);
                Item.InitResoureceRequire(ResourceType.EWood, needEnergy);
                Item.SetBgTitle(index);

            }
            needOil = (int)line.GetRowField(ExlField_Unlock.NeedOil);
            if (needOil != 0)
            {
                CityBUildingRequireItemMgr Item = GetFreeItem();
                SetName(Item.gameObject);
                Item.InitResoureceRequire(ResourceType.EStone, needOil);
                Item.SetBgTitle(index); 
            }
            needUranium = (int)line.GetRowField(ExlField_Unlock.NeedUranium);
            if (needUranium != 0)
            {
                CityBUildingRequireItemMgr Item = GetFreeItem();
                SetName(Item.gameObject);
                Item.InitResoureceRequire(ResourceType.ESilver, needUranium);
                Item.SetBgTitle(index); 
            }
            #endregion

            #region //计算立即解锁的花费
            // Gold for the instant unlock is the time cost of the row's full time plus the gold
            // value of each resource. For example, 50 for the time plus 20, 0 and 30 for the
            // resources gives a GoldCost of 100, shown with thousands separators.
            int time = (int)line.GetRowField(ExlField_Unlock.OriginalTime);
            int goldRes = 0;

            goldRes = goldRes + CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, needOil);
            goldRes = goldRes + CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, needEnergy);
            goldRes = goldRes + CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, needUranium);

            GoldCost = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, time) + goldRes;
            UnlockNowNeedGoldLab.text = GameCoinUtil.ToQianFenHaoString(GoldCost);

            #endregion
#endregion
            //添加按钮内容
            SetButton();
        }
        //插入所有需求项
        LockNeedParent.GetComponent<UITable>().Reposition();
    }

    #region 检查所需条件内容

    /// <summary>
    /// 检查等级是否满足所需条件
    /// </summary>
    /// <returns></returns>
    public bool CheckLevelIsOk()
    {
        // Returns false at the first requirement that fails. The unlock check passes only the ID,
        // not needSkillLv_2.
        bool isOk = true;
        if (needBuildID_1 != -1)
        {
            isOk = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
            if (isOk == false)
            {
                return false;
            }
        }
        if (needUnlockId_2 != -1)
        {
            isOk = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
            if (isOk == false)
            {
                return false;
            }
        }
        if (Need_3 != -1 && NecessaryType3 == 3)
        {
            isOk = CityBuildNeedChecker.CheckNeedItem(Need_3, need3_Lv);
            if (isOk == false)
            {
                return false;
            }
        }
        if (Need_3 != -1 && NecessaryType3 == 4)
        {
            isOk = CityBuildNeedChecker.CheckNeedSkill(Need_3, need3_Lv);
            if (isOk == false)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Static check for callers that have only an unlock ID. It treats an ID as present only when
    /// it is above zero and ignores the third requirement. A missing row counts as not satisfied.
    /// </summary>
    public static bool CheckLevelIsOk(int lockId, int warShipType)
    {
        ExlRow curLine = ExlDataMgr.Unlock.GetRowById(lockId);
        if (curLine == null)
        {
            return false;
        }

        #region 获取数据

        int needBuildID_1 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
        int needBuildinglv_1 = 0;
        if (needBuildID_1 > 0)
        {
            needBuildinglv_1 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
        }

        int needUnlockId_2 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
        int needSkillLv_2 = 0;
        if (needUnlockId_2 > 0)
        {
            needSkillLv_2 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
        }



        int NecessaryType3 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary3Type).ToString());
        int Need_3 = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
        int need3_Lv = int.Parse(curLine.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
        ResourceType BuyResourse = ResourceType.RallyBook;
        #endregion


        bool isOk = true;
        if (needBuildID_1 > 0)
        {
            isOk = CityBuildNeedChecker.CheckNeedBuilding(needBuildID_1, needBuildinglv_1);
            if (isOk == false)
            {
                return false;
            }
        }

        if (needUnlockId_2 > 0)
        {
            isOk = CityBuildNeedChecker.CheckNeedUnlock(needUnlockId_2);
            if (isOk == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 资源是否充足
    /// </summary> 
    private bool CheckResIsOk()
    {
        // All three resources must pass; any shortfall returns false.
        bool BuildingOk = false;
        bool BuildingOk1 = false;
        bool BuildingOk2 = false;
        BuildingOk = CityBuildNeedChecker.CheckNeedResource(ResourceType.ESilver, needUranium);
        BuildingOk1 = CityBuildNeedChecker.CheckNeedResource(ResourceType.EStone, needOil);
        BuildingOk2 = CityBuildNeedChecker.CheckNeedResource(ResourceType.EWood, needEnergy);
        if (BuildingOk == true && BuildingOk1 == true && BuildingOk2 == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 设置按钮状态
    /// </summary> 
    void SetButton()
    {
        // Three states. If requirements are unmet, both buttons are disabled and greyed. If
        // requirements and resources are both met, both are enabled. If requirements are met but
        // resources are short, only the instant button is enabled, because GoldCost already
        // includes the gold for the resources.
        if (this.CheckLevelIsOk() == false)
        {


            UnlockBtn.isEnabled = false;
            // Grey used for disabled text.
            UnlockBtnLabel.color =new Color(0.556862751f, 0.556862751f, 0.556862751f);; //解锁按钮


            UnlockNowBtn.isEnabled = false;
            UnlockNowNeedGoldLabText.color = Color.black;
            UnlockNowBtnLabel.color = new Color(0.556862751f, 0.556862751f, 0.556862751f);
            UnlockNowNeedGoldLab.color = new Color(0.556862751f, 0.556862751f, 0.556862751f);

            UnlockNowKuang.color = Color.black; 

        }
        else if (this.CheckResIsOk() == true && this.CheckLevelIsOk() == true)
        {
            UnlockBtn.isEnabled = true;
            UnlockNowBtn.isEnabled = true;
            UnlockBtnLabel.color = Color.white;
            UnlockNowBtnLabel.color = Color.white;
            UnlockNowNeedGoldLabText.color = Color.white;
            // Orange used for the gold amount while the instant button is usable.
            UnlockNowNeedGoldLab.color = new Color(1f, 0.6392157f, 0f);
            UnlockNowKuang.color = Color.white; 
        }
        else
        {
            UnlockBtn.isEnabled = false;
            UnlockBtnLabel.color = new Color(0.556862751f, 0.556862751f, 0.556862751f);;
            UnlockNowBtn.isEnabled = true;
            UnlockNowBtnLabel.color = Color.white;
            UnlockNowNeedGoldLabText.color = Color.white;
            UnlockNowNeedGoldLab.color = new Color(1f, 0.6392157f, 0f);
            UnlockNowKuang.color = Color.white;  
        }
    }


    #endregion
     
    #region 添加所需项

    //从totalItem里面寻找一个未激活的cityBuild并返回,没有就从缓冲池里面读取
    CityBUildingRequireItemMgr GetFreeItem()
    {
        // Returns the first inactive pooled item after activating it and clearing isSkill. Only
        // when none is free does it instantiate a new one under LockNeedParent and add it to the
        // pool.
        foreach (CityBUildingRequireItemMgr itemMgr in totalItem)
        {
            if (itemMgr != null && itemMgr.gameObject.activeSelf == false)
            {
                //设置类型为false,做区分用
                itemMgr.gameObject.SetActive(true);
                itemMgr.isSkill = false;
                return itemMgr;
            }
        }
        //是不是已经载入过了
        if (needItem == null)
        {
            needItem = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true, true) as GameObject;
        }

        GameObject NewItem = NGUITools.AddChild(LockNeedParent, needItem);
        if (NewItem == null)
        {
            Debug.LogError("Load itemList is null...");
        }
        CityBUildingRequireItemMgr mgr = NewItem.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(mgr);
        return mgr;
    }
    /// <summary>
    /// 设置物体名字，只是为了表现上层次关系
    /// </summary>
    /// <param name="go"></param>
    void SetName(GameObject go)
    {
        // Names the object and then advances the shared counter, so each named item gets a new
        // number.
        go.name = "Item" + index;
        index++;
    }
    #endregion

    #endregion


    #region #button函数
    //解锁
    public void OnClickUnlockBtn()
    {
        // Sends the request without re-checking; it relies on SetButton having disabled the button
        // when requirements or resources are not met.
        GameSendMsg.C2SUnlockSkill(UnlockType.SUBMIT, UnlockId);
    }
    //立即解锁
    public void OnClickUnlockNowBtn()
    {

        //花的钱太多了
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(ExClientErrorCode.GOLD_IS_NOT_ENOUGH);
            return;
        }
        // When the HasUseImmedately role value is nonzero, a dialog shows text 222 formatted with
        // the cost and calls OnClickUnlockNowBtn2 on confirm. Otherwise the request is sent
        // immediately with a null argument.
        if (Singleton<Game>.Instance.RoleData[RoleTimePropKey.HasUseImmedately] != 0)
        {
            MessageCase mg = new MessageCase();
            mg.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickUnlockNowBtn2);
        }
        else
        {
            OnClickUnlockNowBtn2(null);
        }
        
    }

    //立即解锁
    public void OnClickUnlockNowBtn2(object obj)
    {
        // The argument is ignored; it exists so the method can serve as the dialog callback.
        GameSendMsg.C2SUnlockSkill(UnlockType.NOW, UnlockId);
    }

    #endregion
}
