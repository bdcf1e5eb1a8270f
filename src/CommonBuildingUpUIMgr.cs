/*
 * Drives the construct/upgrade panel for one building. Init stores the building and the mode, and
 * SetSlideChedule fills in the icon, the boosted build time and the level progress. Init then
 * enables and colours the left (gold, instant) and right (normal) buttons from a state code and
 * from CityBUildingRequireItemMgr.RewardCount, which it resets to 0 afterwards. The left button
 * sends a gold-speed build or upgrade message, after checking the role's gold and an optional
 * confirmation. The right button sends a normal build or upgrade, but only while
 * BuildingUpItemList.CB allows a click. While the panel is enabled, a finished building queue
 * re-initialises BuildingUpItemList.CB.
 */
using UnityEngine;
using System;
using net_pb;

public class CommonBuildingUpUIMgr : MonoBehaviour
{
    public UIButton leftBtnObj;
    public UILabel  leftBtnLabel;
    public UILabel leftBtnGlodNumLab;
    public UISprite leftBtnGlodSpr;
    public UISprite leftBtnGlodBgSpr;
    public UIButton rightBtnObj;
    public UILabel rightBtnLabel;
    public UITexture Icon;
    public UISlider Slider;
    public UILabel LevelLab;
    public UILabel OriginalTime;//原始时间
    public UILabel RealTime; //现在时间 ，加速后时间
    public UILabel GoldLab;
    public UISprite leftBG;
    public UISprite rightBG;
    public UISprite timeIcon;
    public GameObject TimeObj;

    public UILabel OriginalTimeLab;
    public UILabel RealTimeLab;

    private int golds;
    /// <summary>
    /// Boosted duration computed in SetSlideChedule. It is shown in RealTime and passed to
    /// AddBuildingQueue on a normal upgrade.
    /// </summary>
    private int iRealTime;

    /// <summary>
    /// The building this panel acts on. It is null after InitByBuildingMaxLev, and then
    /// QueueTimeRefresh and RefreshInfo do nothing. The click handlers read it, so they need Init
    /// to have run first.
    /// </summary>
    S2CBuildingInfo mInfo;
    /// <summary>
    /// ENormal selects build messages and label text 2009. EUpgrade selects upgrade messages. Any
    /// other value makes both click handlers send nothing.
    /// </summary>
    BuildingCreateOrUpgradeState mState;
    /// <summary>
    /// Copy of the gold argument of Init. It is compared with the role's gold and shown in the
    /// confirmation text.
    /// </summary>
    private int GoldCost;


    void Awake()
    {

    }

	// Use this for initialization
	void Start () 
    {

	}

    /// <summary>
    /// 修改初始化为建筑最高等级
    /// 并且3按钮删除
    /// </summary>
    public void InitByBuildingMaxLev(S2CBuildingInfo info)
    {
        // With mInfo cleared, a finished queue no longer brings back the buttons hidden below.
        mInfo = null;
        SetBuildingStateByMaxLev(info);
    }
    private void SetButtonPos()
    {
        // Each call moves the three sprites one more unit along local z, so repeated calls add up.
        timeIcon.transform.localPosition = new Vector3(timeIcon.transform.localPosition.x,
            timeIcon.transform.localPosition.y, timeIcon.transform.localPosition.z + 1);
        leftBtnGlodBgSpr.transform.localPosition = new Vector3(leftBtnGlodBgSpr.transform.localPosition.x,
            leftBtnGlodBgSpr.transform.localPosition.y, leftBtnGlodBgSpr.transform.localPosition.z + 1);
        leftBtnGlodSpr.transform.localPosition = new Vector3(leftBtnGlodSpr.transform.localPosition.x,
            leftBtnGlodSpr.transform.localPosition.y, leftBtnGlodSpr.transform.localPosition.z + 1);
    }
    private void SetBuildingStateByMaxLev(S2CBuildingInfo info)
    {
        // The right button is hidden by the next lines. Its label is still set to text 1113 and
        // greyed, so it looks disabled if something shows it again.
        rightBtnLabel.text = ExlDataMgr.GetText(1113);
        rightBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        rightBtnObj.gameObject.SetActive(false);
        leftBtnObj.gameObject.SetActive(false);
        RealTime.gameObject.SetActive(false);
    }
    private void SetSlideChedule(S2CBuildingInfo info)
    {
        if (info == null)
        {
            return;
        }

        int curLevel = info.level;

        // The target level is the next level, capped at the configured maximum. With a maximum of
        // 30: level 12 gives 13, level 30 gives 30, and level 35 gives 30.
        if (curLevel >= int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.BuildLevelMax)))
        {
            curLevel = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.BuildLevelMax));
        }
        else
        {
            curLevel = curLevel + 1;
        }


        //实际建筑时间计算
        ExlRow RowBU = ExlDataMgr.Building.GetRowById(info.type);

        //建筑的名字
        string Name = ExlDataMgr.GetTranslation((string)RowBU.GetRowField(ExlField_Building.BuildingName));


        //当前最新等级的属性
        string buildType = (string)RowBU.GetRowField(ExlField_Building.Upgrade);
        ExlData Data = ExlDataMgr.GetDataByName(buildType);
        // Row for the target level in this building type's upgrade table. If there is no row, the
        // method returns and leaves the time, icon and progress as they were.
        ExlRow Row = Data.GetRowById(curLevel);
        if (Row == null)
        {
            return;
        }

        int OriginalTime = (int)Row.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        int effectValue = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_BUILDING_SPEED);
        // effectValue is in 1/10000 units. A boost of 2500 means +25% speed, so an OriginalTime of
        // 1000 becomes 1000 / 1.25 = 800. The cast to int truncates any fraction.
        iRealTime = (int)(OriginalTime * 1.0000f / (1.0000f + effectValue / 10000.0000f));
        RealTime.text = DateTimeExtend.ToSmartTimeFormatString(iRealTime);

        //建筑的Icon
        string BuildingIconRes = RowBU.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture BuildingIconTexture = (Texture)GameAssetCache.LoadTexture(BuildingIconRes, true, true, true);
        int tWidth = 146;
        // Width is fixed at 146 and height keeps the texture's aspect ratio. For a 256x128
        // texture, 146*128/256 = 73. Multiplying before dividing keeps integer precision.
        int tHeight = tWidth * BuildingIconTexture.height / BuildingIconTexture.width;
        if (Icon != null)
        {
            Icon.width = tWidth;
            Icon.height = tHeight;

            Icon.mainTexture = BuildingIconTexture;
        }


        //当前值
        int allCount = Data.GetRowCount();
        //最大值
        if (Slider != null)
        {
            // Progress is the target level over the number of rows in the upgrade table. With
            // level 13 and 30 rows, the slider is about 0.433 and the label reads "13/30".
            Slider.value = ((float)curLevel / (float)allCount);
        }
        if (LevelLab != null)
        {
            LevelLab.text = curLevel.ToString() + "/" + allCount.ToString();
        }
    }


    void OnEnable()
    {
        // Subscribed only while enabled. OnDisable removes the handler, so a hidden panel gets no
        // queue events.
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
    }

    void QueueTimeRefresh(QueueTimeType type)
    {
        if (mInfo == null)
            return;
        // Reacts only to the building queue, and only while the stored building's state equals
        // E_BUILDLAND_TYPE_STATIC. It shows the buttons again, clears the list's QueueTimeState
        // flag and re-initialises the list.
        if (type == QueueTimeType.QUEUE_BUILDING && mInfo.state == (int)E_BuildLandType.E_BUILDLAND_TYPE_STATIC)
        {
            SetActive(true);
            BuildingUpItemList.CB.QueueTimeState = false;
            RefreshInfo();
        }
    }

    void RefreshInfo()
    {
        if (mInfo == null)
            return;
        S2CBuildingInfo tempInfo = mInfo;
        // Always re-initialises the shared list as an upgrade, whatever mode this panel was opened
        // in.
        BuildingUpItemList.CB.UpBuildingInit(mInfo,BuildingCreateOrUpgradeState.EUpgrade);
        
    }
    /// <summary>
    /// Handles only state 3, giving both buttons the same enabled look as Init's state 3. Any other
    /// value leaves the buttons unchanged.
    /// </summary>
    public void SetActiveState(int state)
    {
        //代表建造中或者升级中，可以3倍建造 停止建造或者加速建造
        if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(1f, 163f / 255f, 0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(1f, 1f, 1f);
        }
    }
    public void Init(S2CBuildingInfo info,BuildingCreateOrUpgradeState uiState, int state, int gold)
    {
        mState = uiState;
        mInfo = info;
        SetSlideChedule(info);
        leftBtnObj.gameObject.SetActive(true);
        rightBtnObj.gameObject.SetActive(true);
        RealTime.gameObject.SetActive(true);

        // State 0 disables and greys both buttons. States 1 and 2 enable only the left button.
        // State 3 enables both. Any other value activates the buttons but keeps their previous
        // enabled flags and colours.
        if (state == 0)//punish  无过程，无任何操作
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;

            leftBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            leftBtnGlodNumLab.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            leftBtnGlodSpr.color = Color.black;
            leftBtnGlodBgSpr.color = Color.black;
            rightBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);

        }
        else if (state == 1) //进程中 可以金币秒
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(1f, 163f / 255f, 0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        }
        else if (state == 2) //满足升级状态    可以金币秒
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(1f, 163f / 255f, 0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        }
        else if (state == 3)// 代表建造中或者升级中，可以3倍建造 停止建造或者加速建造
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
            leftBtnLabel.color = new Color(1f, 1f, 1f);
            leftBtnGlodNumLab.color = new Color(1f, 163f / 255f, 0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;
            rightBtnLabel.color = new Color(1f, 1f, 1f);


        }
        // 钱需求不满足
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == 3)
            {
                rightBtnObj.isEnabled = true;
                rightBtnLabel.color = new Color(1f, 1f, 1f);
            }
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2) //资源不足
        {
            //按钮状态 置灰
            rightBtnObj.isEnabled = false;
            //中文字  text {color:#8E8E8E}
            rightBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        }

        // Reset after reading, so a value left by one requirement check does not change the next
        // Init.
        CityBUildingRequireItemMgr.RewardCount = 0;

        //按钮设置
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (rightBtnLabel != null)
            {
                rightBtnLabel.text = ExlDataMgr.GetText(2009);
            }
        }
        else
        {
            if (rightBtnLabel != null)
            {
                rightBtnLabel.text = ExlDataMgr.GetText(1113);
            }
        }

        golds = gold;
        leftBtnGlodNumLab.text = GameCoinUtil.ToQianFenHaoString(gold);


        // 金币cost
        GoldCost = gold;
    }

    /// <summary>
    /// Shows or hides both buttons and the boosted-time label together.
    /// </summary>
    void SetActive(bool state)
    {
        leftBtnObj.gameObject.SetActive(state);
        rightBtnObj.gameObject.SetActive(state);
        RealTime.gameObject.SetActive(state);
    }

    // 启用第三个按钮，为了样式和国际化，用第三个按钮替代加速
    void OnSpeedUp()
    {
        // Opens the separate speed-up window.
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI", 0);
    }

    //立刻完成 金币
    public void OnLeftButtonClick()
    {
        //gold不够的时候
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            // The cost is above the role's gold: message -10100 is pushed and nothing is sent.
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            return;
        }
        //金币购买需要提示
        if (Singleton<Game>.Instance.RoleData[(int)RoleDataType.IS_NOTIFY_COST_GOLD] != 0)
        {
            // When the role's IS_NOTIFY_COST_GOLD flag is nonzero, a dialog shows text 222 with
            // the cost, and OnLeftButtonClick2 runs only from the dialog callback. Otherwise it is
            // called at once with null.
            MessageCase mes = new MessageCase();
            mes.Show(String.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), 
                WorldUIMain.Instance.CenterCityUI
                ,
                OnLeftButtonClick2, null);
        }
        else
        {
            OnLeftButtonClick2(null);
        }
    }

    //这才是真正发协议 金币功能的时候
    public void OnLeftButtonClick2(System.Object obj)
    {
        // obj is not read. The loading indicator is opened once before the send and again after
        // it.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            // 金币建造
            C2SBuild cmd = new C2SBuild();
            cmd.build_id = mInfo.type;
            cmd.land_id = mInfo.id;
            cmd.opt_type = (int)GameCMD.EBuildFuncType.BUILD_FUNC_SPEED_GOLD;
            LittleLoading.Open(20);
            GameSendMsg.SendC2SBuild(cmd);
            LittleLoading.Open(5);
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            // 金币升级
            C2SUpgrade cmd = new C2SUpgrade();
            cmd.land_id = mInfo.id;
            // The gold upgrade uses the literal option 1, while the right button uses
            // E_UPGRADE_OPT_TYPE_UPGRADE.
            cmd.opt_type = 1;

            LittleLoading.Open(20);
            GameSendMsg.SendC2SUpgrade(cmd);
            //新增开启等待
            LittleLoading.Open(5);
        }
    }

    public void OnRightButtonClick()
    {
        // The weak guides change even when the click is then blocked by CanClickUpgradeBtn.
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenThirdWeakGuide();

        // 防止登陆后角色状态数据未更新时建造
        if (BuildingUpItemList.CB.CanClickUpgradeBtn == true)
        {
            // 建造
            if (mState == BuildingCreateOrUpgradeState.ENormal)
            {
                // 正常建造
                C2SBuild cmd = new C2SBuild();
                cmd.build_id = mInfo.type;
                cmd.land_id = mInfo.id;
                cmd.opt_type = (int)GameCMD.EBuildFuncType.BUILD_FUNC_OP;
                LittleLoading.Open(20);
                GameSendMsg.SendC2SBuild(cmd);
            }
            else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
            {
                // 正常升级
                C2SUpgrade cmd = new C2SUpgrade();
                cmd.land_id = mInfo.id;
                cmd.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
                LittleLoading.Open(20);
                GameSendMsg.SendC2SUpgrade(cmd);

                // 这里添加线条
                if (Game.ClientControlMgr.IsSelfControlByLv() == true)
                {
                    // Queues the upgrade locally with iRealTime and the next level. If
                    // SetSlideChedule returned early, iRealTime keeps its value from an earlier
                    // Init, or 0.
                    Game.ClientControlMgr.AddBuildingQueue(iRealTime, mInfo.id, mInfo.type, mInfo.level + 1);
                }
            }
            // 满足条件后按钮开始冷却
            BuildingUpItemList.CB.CanClickUpgradeBtn = false;
        }


    }
}
