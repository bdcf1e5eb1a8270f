/// <summary>
/// Desc    建筑扩建页面  
/// </summary>

using UnityEngine;
using net_pb;

public class BuildingRequirementUpUI : MonoBehaviour 
{
    //按钮部分
    public UIButton leftBtnObj;//左侧按钮
    public UILabel leftBtnLabel;//按钮文字
    public UILabel leftBtnGlodNumLab;//金钱数目
    public UISprite leftBtnGlodSpr;//左侧按钮贴图
    public UISprite leftBtnGlodBgSpr;//左侧按钮贴图

    public UIButton rightBtnObj;//右侧按钮
    public UILabel rightBtnLabel;//建造Lab

    //左侧建造倒计时
    public UILabel RealTime;
    //消耗的gold
    public UILabel GoldLab;

    /// <summary>
    /// Set from the gold argument of Init. OnLeftButtonClick2 compares it with the role's current
    /// gold to decide whether to close the center window.
    /// </summary>
    int golds;

    /// <summary>
    /// Build or upgrade duration from the last SetSlideChedule call, after the boost is applied.
    /// OnRightButtonClick passes it to the auto-build queue, and a value of zero or less there
    /// closes all panels.
    /// </summary>
    int iRealTime = 0;

    //建简数据信息
    private S2CBuildingInfo mInfo;

    /// <summary>
    /// Chooses whether the click handlers send a C2SBuild (ENormal) or a C2SUpgrade (EUpgrade)
    /// request, and which text id the right button shows. It is only set by Init.
    /// </summary>
    private BuildingCreateOrUpgradeState mState;


    /// <summary>
    /// Holds the same value as golds. It is used for the balance check and the confirmation text in
    /// OnLeftButtonClick.
    /// </summary>
    private int GoldCost;
   
    /// <summary>
    /// 处理建筑免费建造时，已经到最高级的情况
    /// </summary>
    /// <param name="info"></param>
    public void InitByBuildingMaxLev(S2CBuildingInfo info)
    {
        // Unlike Init, this does not store info in mInfo. So QueueTimeRefresh and the click
        // handlers still see whatever mInfo held before.
        SetBuildingStateByMaxLev(info);
    }

    /// <summary>
    /// 参数info为满级时的信息，因此上面的属性显示方式要根据此信息显示。
    /// </summary>
    /// <param name="info"></param>
    private void SetBuildingStateByMaxLev(S2CBuildingInfo info)
    {
        // 建造按钮，要显示为扩建文字   
        rightBtnLabel.text = ExlDataMgr.GetText(1113);  
        rightBtnObj.isEnabled = false;
        leftBtnObj.gameObject.SetActive(false);
        RealTime.gameObject.SetActive(false);

        // The duration is computed and written to RealTime even though RealTime was just hidden,
        // so iRealTime is still updated.
        SetSlideChedule(info);   
    }
    /// <summary>
    /// 根据下一等级的升级数据计算并显示建造时间
    /// </summary>
    /// <param name="info"></param>
    private void SetSlideChedule(S2CBuildingInfo info)
    {
        if(info == null)
            return;

        int back_level = info.level;
        // The target level is the next level, capped by config arg 11. With a cap of 30, level 5
        // gives 6, and levels 30 or higher give 30. int.Parse throws if that config value is not
        // an integer.
        if(back_level >= int.Parse(ExlField_GameConfig.GetArg1(11)))    //如果超过等级上限
        {
            back_level = int.Parse(ExlField_GameConfig.GetArg1(11));         
        }
        else
        {
            back_level = back_level + 1; // 转换等级
        }

        ExlRow rowInfo = ExlDataMgr.Building.GetRowById(info.type);
        if(rowInfo == null)
            return;

        string building_name = ExlDataMgr.GetTranslation((string)rowInfo.GetRowField(ExlField_Building.BuildingName));

        #region 时间的获取
        string upgrade = (string)rowInfo.GetRowField(ExlField_Building.Upgrade);
        
        ExlData buildingUpExlData = ExlDataMgr.GetDataByName(upgrade);
        // If the upgrade table has no row for back_level, buildingUpLV is null and time stays 0.
        ExlRow buildingUpLV = buildingUpExlData.GetRowById(back_level);

        int time = 0;

        if(buildingUpLV != null)
        {
            time = (int)buildingUpLV.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);            
        }

        // The boost value is read in units of 1/10000.
        int effectedValue = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);

        // The duration is divided by one plus the boost fraction, and the cast truncates toward
        // zero. Example: time 600 with a boost of 2500 gives 600 / 1.25 = 480. Time 7 with a boost
        // of 5000 gives 4.67, which truncates to 4.
        iRealTime = (int)(time * 1.0f / (1.0f + effectedValue / 10000.00f));

        RealTime.text = DateTimeExtend.ToSmartTimeFormatString(iRealTime);

        #endregion
    }

    void OnEnable() 
    {
        // Subscribing here and unsubscribing in OnDisable keeps exactly one handler registered
        // while the object is active.
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
    }
    
    void OnDisable() 
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
    }

    
    //对应弹出框界面所涉及到的主城界面所在界面打开时倒计时时间的刷新处理
    private void QueueTimeRefresh(QueueTimeType type)
    {        
        if (mInfo == null) return;
        // The handler only reacts to building queue events, and only when the stored info has
        // state 1. It then re-shows the two buttons and the countdown that
        // SetBuildingStateByMaxLev or SetActive(false) may have hidden.
        if (type == QueueTimeType.QUEUE_BUILDING && mInfo.state == 1)
        {
            this.SetActive(true);
            this.RefreshInfo();
        }

        return;
    }

    private void RefreshInfo()
    {
        if (this.mInfo == null) return;
        S2CBuildingInfo info = this.mInfo;

        return;
    }



    /// <summary>
    /// 设置建造按钮激活状态
    /// </summary>
    /// <param name="state"></param>
    public void SetActiveState(int state)
    {
        // Only state 3 is handled. Any other value leaves the buttons and colors unchanged.
        if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            leftBtnLabel.color = Color.white;
            leftBtnGlodNumLab.color = new Color(255 / 255.0f, 163 / 255.0f, 0 / 255.0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;

            rightBtnObj.isEnabled = true;
            rightBtnLabel.color = Color.white;
        }
    }
    /// <summary>
    /// 初始化赋值Info 升级建造按钮状态
    /// </summary>
    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState uiState, int state, int gold)
    {
        mState = uiState;
        // mInfo must be set before any click handler runs, because they read its id and type.
        mInfo = info;
        //按钮开启判定
        SetSlideChedule(info);
        // States 1 and 2 give the same result: only the gold button is enabled. A value outside 0
        // to 3 keeps the previous enabled flags and colors.
        if (state == 0)//未开启按钮
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;

            leftBtnLabel.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f);
            leftBtnGlodNumLab.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f);
            leftBtnGlodSpr.color = Color.black;
            leftBtnGlodBgSpr.color = Color.black;

            rightBtnLabel.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f);
        }
        else if (state == 1)//仅开启金钱按钮
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;

            leftBtnLabel.color = Color.white;
            leftBtnGlodNumLab.color = new Color(255 / 255.0f, 163 / 255.0f, 0 / 255.0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;

            rightBtnLabel.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f);
        }
        else if (state == 2)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;

            leftBtnLabel.color = Color.white;
            leftBtnGlodNumLab.color = new Color(255 / 255.0f, 163 / 255.0f, 0 / 255.0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;

            rightBtnLabel.color = new Color(142 / 255.0f, 142 / 255.0f, 142 / 255.0f);
        }
        else if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;

            leftBtnLabel.color = Color.white;
            leftBtnGlodNumLab.color = new Color(255 / 255.0f, 163 / 255.0f, 0 / 255.0f);
            leftBtnGlodSpr.color = Color.white;
            leftBtnGlodBgSpr.color = Color.white;

            rightBtnLabel.color = Color.white;
        }

        // A RewardCount of 2 disables the right button whatever the state is, while 1 leaves it
        // enabled only for state 3. Resetting the count to 0 afterwards limits this override to a
        // single Init call.
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == 3)
                rightBtnObj.isEnabled = true;
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2)
        {
            rightBtnObj.isEnabled = false;
        }
        CityBUildingRequireItemMgr.RewardCount = 0;

        //设定按钮名字
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (this.rightBtnLabel != null) this.rightBtnLabel.text = ExlDataMgr.GetText(2009); 
        }
        else
        {
            if (this.rightBtnLabel != null) this.rightBtnLabel.text = ExlDataMgr.GetText(1113);
        }

        golds = gold;
        // The gold cost is shown in thousands-separated form. The same value is kept in golds and
        // GoldCost for the click handlers.
        leftBtnGlodNumLab.text = GameCoinUtil.ToQianFenHaoString(gold);  

        GoldCost = gold; 
    }


    /// <summary>
    /// 控制倒计时和图标Active
    /// </summary>
    /// <param name="state"></param>
    private void SetActive(bool state)
    {
        leftBtnObj.gameObject.SetActive(state);
        rightBtnObj.gameObject.SetActive(state);
        RealTime.gameObject.SetActive(state);
    }
    

    /// <summary>
    /// 点击后打开立刻完成页面
    /// </summary>
    private void OnSpeedUp()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI", (int)EWorldUIWindowShowStyle.ECenterWindow);
    }

    /// <summary>
    /// 直接建造
    /// </summary>
    public void OnLeftButtonClick()
    {  
        // The role's gold balance is checked before any confirmation. If the cost is larger than
        // the balance, message -10100 is pushed and nothing is sent.
        if (this.GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            //金币余额不足
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return; 
        }
        // When the role attribute is nonzero, OnLeftButtonClick2 is passed as the dialog's
        // callback, so the request is sent only from the dialog. Otherwise it is called directly
        // with a null argument, which it does not read.
        if (Singleton<Game>.Instance.RoleData[(int)ERoleAttr.EAD_cost_gold_comfirm] != 0)
        {
            MessageCase mMsg = new MessageCase();
            mMsg.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(this.GoldCost)), WorldUIMain.Instance.CenterCityUI, OnLeftButtonClick2);
        }
        else
        {
            this.OnLeftButtonClick2(null);
        }
    }
    public void OnLeftButtonClick2(object obj)//建造
    {
        // Both branches send the gold option and open the loading indicator for 5. Neither branch
        // sends anything when mState is neither ENormal nor EUpgrade.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild proto = new C2SBuild();
            proto.build_id = mInfo.type;
            proto.land_id = mInfo.id;
            proto.opt_type = (int)BuildOperate.Gold;//表示使用金币
            
            GameSendMsg.SendC2SBuild(proto);

            // The center window is closed only if the current gold is strictly greater than the
            // cost. The check runs right after sending, so it compares against the balance before
            // any server reply.
            if (Singleton<Game>.Instance.ClientRoleInfo.gold > golds)
            {
                WorldUIMain.Instance.CloseUIWindow((int)EWorldUIWindowShowStyle.ECenterWindow);      //方便可玩性测试,gold没减，界面不关。
            }
            LittleLoading.Open(5f);
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            C2SUpgrade proto = new C2SUpgrade();
            proto.land_id = mInfo.id;
            proto.opt_type = (int)BuildOperate.Gold;//使用金币

            GameSendMsg.SendC2SUpgrade(proto);
            if (Singleton<Game>.Instance.ClientRoleInfo.gold > golds)
            {
                WorldUIMain.Instance.CloseUIWindow((int)EWorldUIWindowShowStyle.ECenterWindow);
            }
            LittleLoading.Open(5f);
        }
    }
    /// <summary>
    /// 建造需要的Item页面的建造按钮事件
    /// </summary>
    public void OnRightButtonClick()
    {
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild proto = new C2SBuild();
            proto.build_id = mInfo.type;
            proto.land_id = mInfo.id;
            proto.opt_type = (int)BuildOperate.Item;

            GameSendMsg.SendC2SBuild(proto);

            //排入自动升级队列
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                // Only self-controlled roles, as decided by IsSelfControlByLv, get the build added
                // to the local queue, using the duration, land id and type from the last Init.
                Game.ClientControlMgr.AddBuildingQueue(iRealTime, mInfo.id, mInfo.type, (int)QueueTimeType.QUEUE_BUILDING);
            }

            // A zero or negative duration closes all UI panels right away. A positive one leaves
            // the window open.
            if(iRealTime <= 0)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
            }           
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            // The upgrade branch sends the item option but, unlike the build branch, adds nothing
            // to the queue and closes no window.
            C2SUpgrade proto = new C2SUpgrade();
            proto.land_id = mInfo.id;
            proto.opt_type = (int)BuildOperate.Item;
            GameSendMsg.SendC2SUpgrade(proto);
            GameDebug.Log("升级在这里加东西", "MyDebug=");
        }
    }   
}
