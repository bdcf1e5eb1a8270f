using System.Collections.Generic;
using System;
using net_pb;
using UnityEngine;

public partial class Game : Singleton<Game>
{
    /// <summary>
    /// 一键补给
    /// </summary>
    public void BackPackStaple(List<PBAllBags> bags)
    {
        // Only the item list is emptied before the refill. Equipment, aircraft and weapon-patch
        // data are rebuilt by their own Init calls.
        ItemsMgr.ClearItemAllList();
        // Each bag is routed by its type. Types with no case here, and any unknown type, fall to
        // default and are dropped.
        foreach (PBAllBags _bag in bags)
        {
            switch (_bag.type)
            {
                case 1: //道具类物品
                    ItemsMgr.InitItem(_bag);
                    break;
                case 2: // 装备物品
                    EquipmentMgr.InitEquipment(_bag);
                    break;
                case 3: // 镶嵌类物品
                    EquipmentMgr.EquipMentGem(_bag);
                    break;
                case 4: //飞机物品
                    AirPlaneMgr.InitAirMaterialBags(_bag);
                    break;
                case 5: //飞机状态
                    AirPlaneMgr.InitAirPlane(_bag);
                    break;
                case 6: //飞机芯片
                    AirPlaneMgr.InitAirChipBags(_bag);
                    break;
                // Type 8 bags feed two managers, the barrack weapon-patch list and the general
                // item list, so they also show up among ordinary items.
                case 8: //舰船飞机配件
                    BarrackMgr.WeaponPatchListInit(_bag);
                    ItemsMgr.InitItem(_bag);
                    break;
                default:
                    break;
            }
        }
        // Groups are built only after every bag has been loaded, so they are formed from the
        // complete item list and not from a partial one.
        ItemsMgr.InitItemGroup();
    }

    /// <summary>
    /// 改变收藏按钮状态
    /// </summary>
    public void ChangeRaidoBtnState(int index, GameObject obj, UILabel lab)
    {
        if (obj == null || lab == null)
        {
            return;
        }

        // An index of 0 marks the selected state and gets the lighter label colour. Any other
        // index, including negatives, counts as unselected.
        if (index == 0)
        {
            lab.color = new Color(90.0f / 255.0f, 167.0f / 255.0f, 210.0f / 255.0f);
        }
        else
        {
            lab.color = new Color(46f / 255f, 93.0f / 255.0f, 122.0f / 255.0f);
        }
    }

    /// <summary>
    /// A depPth of 120 is the default and acts as a sentinel. A selected button with the default
    /// depth is raised to 149, so it draws above unselected ones that sit at 120.
    /// </summary>
    public void ChangeRadioButton(int index, GameObject obj, int depPth = 120)
    {
        if (obj == null)
        {
            return;
        }

        // The panel is looked up on obj first and only then among its children. The label is
        // always taken from obj or its children.
        UIPanel panel = obj.GetComponent<UIPanel>();
        UILabel lab = obj.GetComponentInChildren<UILabel>();

        if (index == 0)
        {
            if (panel == null)
            {
                panel = obj.GetComponentInChildren<UIPanel>();
            }
            if (panel != null)
            {
                // If a caller passes a depth other than 120, the selected and unselected states
                // both use that same depth, and only the label colour tells them apart.
                if (depPth == 120)
                {
                    panel.depth = 149;
                }
                else
                {
                    panel.depth = depPth;
                }
            }
            if (lab != null)
            {
                lab.color = new Color(1f, 1f, 1f);
            }
        }
        else
        {
            if (panel == null)
            {
                panel = obj.GetComponentInChildren<UIPanel>();
            }

            if (panel != null)
            {
                panel.depth = depPth;
            }

            if (lab != null)
            {
                lab.color = new Color(140f / 255f, 166.0f / 255.0f, 181.0f / 255.0f);
            }
        }
    }

    /// <summary>
    /// 改变按钮状态
    /// </summary>
    public void ChangResItemRadioButton(int index, GameObject obj, UISprite spBg = null, UISprite res = null)
    {
        // obj must have a UILabel on itself or a child. There is no null check here, so a missing
        // label throws. The two sprites are optional.
        if (index == 0)
        {
            obj.GetComponentInChildren<UILabel>().color = Color.white;
            if (spBg != null)
            {
                spBg.color = Color.white;
            }

            if (res != null)
            {
                res.color = Color.white;
            }
        }
        else
        {
            obj.GetComponentInChildren<UILabel>().color = new Color(102f / 255f, 130.0f / 255f, 145f / 255f);
            if (spBg != null)
            {
                // In the unselected state the background sprite turns pink, and the resource
                // sprite is tinted at half alpha.
                spBg.color = new Color(236f / 255f, 130.0f / 255f, 166.0f / 255.0f, 1.0f);
            }

            if (res != null)
            {
                res.color = new Color(70f / 255f, 113f / 255f, 125f / 255f, 0.5f);
            }
        }
    }

    /// <summary>
    /// 玩家数据的初始
    /// </summary>
    public void RoleDataDictionary(List<net_pb.PBRoleData> rData)
    {
        // The null check only skips Clear. The Add below still needs RoleData to exist and throws
        // if it is null.
        if (RoleData != null)
        {
            RoleData.Clear();
        }
        foreach (PBRoleData one in rData)
        {
            // Add throws if the server list repeats a type. The list must hold each type at most
            // once.
            RoleData.Add(one.type, one.data);
        }
        // If the battle-tip entry is missing, _isShowBattleTip keeps whatever value it already
        // had. Any nonzero value turns the tip on.
        if (RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_CBTIP))
        {
            int showTip = (int)Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_CBTIP];
            if (showTip == 0)
            {
                Singleton<Game>.instance._isShowBattleTip = false;
            }
            else
            {
                Singleton<Game>.instance._isShowBattleTip = true;
            }
        }
    }

    /// <summary>
    /// //初始化队列时间
    /// </summary>
    public void BuildingQueueItem(List<net_pb.PBRoleData> rData)
    {
        // If several entries carry the queue end time, the last one in the list wins.
        foreach (PBRoleData one in rData)
        {
            if (one.type == (int)RoleDataType.ROLE_DATA_QUEUE_END_TIME)
            {
                QueTimeMgr.ItemTime = one.data;
            }
        }
    }

    /// <summary>
    /// Only types that already exist are overwritten. A type the initial load did not send is
    /// ignored and never added.
    /// </summary>
    public void RoleDataUpdate(PBRoleData data)
    {
        if (RoleData.ContainsKey(data.type))
        {
            RoleData[data.type] = data.data;
        }
    }

    //禁言
    public void RoleInfoGagUpdate(int endTime)
    {
        if (RoleInfo != null)
        {
            RoleInfo.next_talking_time = endTime;
        }
    }

    /// <summary>
    /// The old total is taken before the change so screens can compare old and new values.
    /// GetTotalPower reads ship counts from RoleData, not RolePower, so this snapshot does not
    /// reflect the RolePower entry changed below.
    /// </summary>
    public void RolePowerUpdate(PBIntKeyValue KeyValue)
    {
        Singleton<Game>.instance._oldTotaPower = Singleton<Game>.instance.GetTotalPower();
        // The power and activity listeners fire only for keys present from the initial load. An
        // unknown key does nothing at all.
        if (RolePower.ContainsKey(KeyValue.key))
        {
            RolePower[KeyValue.key] = KeyValue.value;
            PowerUpdate();
            UpdateActivityOK();
        }
    }

    public void RolePowerDictionary(List<net_pb.PBDataCount> power)
    {
        if (RolePower != null)
        {
            RolePower.Clear();
        }
        // Add throws on a repeated type, so the server list must be unique by type.
        foreach (PBDataCount one in power)
        {
            RolePower.Add(one.type, one.data);
        }
    }

    public long OldTotaPower
    {
        get
        {
            return _oldTotaPower;
        }
        set
        {
            _oldTotaPower = value;
        }
    }

    /// <summary>
    /// 本地获取游戏中船只总数
    /// </summary>
    public long GetTotalPower()
    {
        long totlePower = 0;
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_CV_COUNT))
        {
            totlePower += Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_CV_COUNT];
        }
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_SS_COUNT))
        {
            totlePower += Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_SS_COUNT];
        }
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_CA_COUNT))
        {
            totlePower += Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_CA_COUNT];
        }
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_CL_COUNT))
        {
            totlePower += Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_CL_COUNT];
        }
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.ROLE_DATA_DD_COUNT))
        {
            totlePower += Singleton<Game>.Instance.RoleData[(int)RoleDataType.ROLE_DATA_DD_COUNT];
        }

        return totlePower;
    }

    /// <summary>
    /// Upsert. A key seen again, whether within this list or from an earlier call, overwrites the
    /// stored value, and entries absent from the list are kept.
    /// </summary>
    public void HavaRoleSave(List<PBIntLongKeyValue> roles)
    {
        foreach (PBIntLongKeyValue _id in roles)
        {
            if (_havaRoleId.ContainsKey(_id.key))
            {
                _havaRoleId[_id.key] = _id.value;
            }
            else
            {
                _havaRoleId.Add(_id.key, _id.value);
            }
        }
    }

    /// <summary>
    /// 显示系统提示，
    /// </summary>
    public static string ShowSystemText(ExlTextsEnum txtID, params object[] args)
    {
        ExlRow row = ExlDataMgr.Text.GetRowById((int)txtID);
        if (row != null)
        {
            string tips = (string)row.GetRowField(ExlField_Text.mText);
            if (tips != null)
            {
                int priority = (int)row.GetRowField(ExlField_Text.mPriority);
                int color = (int)row.GetRowField(ExlField_Text.mColor);
                // string.Format throws if the table text holds more placeholders than args
                // supplies.
                string str = string.Format(tips, args);        //显示描述
                // A prompt appears only when the priority field has the bit tested here. The
                // formatted text is returned either way, so callers can still use it without a
                // popup.
                if (GameMathUtil.CheckBit(GameMathUtil.BitMoveLeft(1), priority) != 0)
                {
                    MonitorPromptCenter_bw((int)txtID, str, color);
                }

                return str;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 同步全局活动的时间
    /// </summary>
    public void GetActivityServerTime_bw()
    {
        Singleton<Game>.Instance.CInfo.ServerTime.GetActivityServerTime_bw();
    }

    /// <summary>
    /// 同步时间
    /// </summary>
    public void GetServerTimes()
    {
        Singleton<Game>.Instance.CInfo.ServerTime.GetServerTime_bw();
    }

    // -----------------------------------------------------------------  内部方法

    /// <summary>
    /// 初始化游戏
    /// </summary>
    public void InitGame_bw()
    {
        // The screen size is captured once at init and is not refreshed here if the resolution
        // changes later.
        _screenheight = Screen.height;
        _screenwidth = Screen.width;

        // Every call makes fresh manager instances and drops the previous ones along with their
        // state.
        _DockMgr = new DockMgr();
        _PayMsg = new PayMgr();
        _RewardMgr = new RewardMgr();
        _BarrackMgr = new ShipFactoryMgr();
        _VIPMgr = new VIPMgr();
        _PirateMgr = new PirateMgr();
        _FreshmanGuideMgr = new FreshmanGuideMgr();
        _ActivityMgr = new ActivityMgr();
        _QueueTimeMgr = new QueueTimeMgr();
        _ItemMgr = new ItemMgr();                       //物品管理
        _AllianceMgr = new AllianceMgr();
        _RoleBoostsMgr = new RoleBoostsMgr();
        _CVMgr = new CVMgr();
        _ClientControlMgr = new ClientControlMgr();
        _AcademyMgr = new AcademyMgr();
        _ActiveDailyMgr = new ActiveDailyMgr();
        _WarshipAcademyMgr = new WarshipAcademyMgr();
        _ChatMgr = new ChatMgr();                       //聊天管理
        _FriendMgr = new FriendMgr();                   //好友管理
        _HospitalMgr = new HospitalMgr();               //治疗管理
        _MailMgr = new MailMgr();                       //邮件管理
        _DayCountMgr = new DayCountMgr();               //每日计数管理
        _MyMarchListMgr = new MyMarchListMgr();
        _LocalResMgr = new LocalResMgr();               //本地资源刷新管理
        _BookMarkMgr = new BookMarkMgr();               //标记
        _BufferMgr = new BufferMgr();                   //buff管理
        _RoleBoostsBufferMgr = new RoleBoostsBufferMgr();
        _EquipmentMgr = new EquipmentMgr();             //全局装备管理
        _AirPlaneMgr = new AirPlaneMgr();               //全局飞机管理
        _DockArtiMgr = new DockArtiMgr();               //岸炮管理
        _LotteryMgr = new LotteryMgr();                 //抽奖管理
        _HideOrShowMgr = new HideOrShowMgr();           //hide or show 管理器
        _AndroidBackBtnMgr = new AndroidBackBtnMgr();   //安卓手机屏幕物理返回键管理器
        _LoginRewardMgr = new LoginRewardMgr();         //登录奖励管理
        _RankingMgr = new RankingMgr();
        _FleetCardMgr = new FleetCardMgr();
        _MiracleMgr = new MiracleMgr();
        _PopupControlMgr = new PopupControlMgr();
        _LevelUpRewardMgr = new LevelUpRewardMgr();
        _CityMgr = new CityMgr();
        _questMgr = new QuestMgr();
        // Forcing a collection right after the managers are built reclaims any replaced instances
        // at once.
        GC.Collect();
    }
    public void InitBaseGame_bw()
    {
        _CheckVersionMgr = new CheckVersionMgr();
    }

    public void InitGameClient()
    {
        Singleton<GameClientConfig>.Instance.Init();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData_bw()
    {
        Singleton<ExlDataMgr>.Instance.Init();
    }
    public void InitBaseData()
    {
        Singleton<ExlDataMgr>.Instance.InitBase();
        // The message handler is installed only after the base tables load, so incoming messages
        // can rely on that data.
        _SocketNetWorkMgr.SetGameProcessMsgHandle(new GameProcessMsg());
    }
    /// <summary>
    /// 清楚缓存
    /// </summary>
    public void ClearLocalData_bw()
    {
        _DockMgr = null;
        _PayMsg = null;
        _BarrackMgr = null;
        _VIPMgr = null;
        _PirateMgr = null;
        _FreshmanGuideMgr = null;
        // The activity manager is Reset before it is released, so it must still exist here.
        // Calling this a second time without InitGame_bw in between throws at this line.
        _ActivityMgr.Reset();
        _ActivityMgr = null;
        _QueueTimeMgr = null;
        _ItemMgr = null;
        _AllianceMgr = null;
        _RoleBoostsMgr = null;
        _CVMgr = null;
        _ClientControlMgr = null;
        _AcademyMgr = null;
        _ActiveDailyMgr = null;
        _WarshipAcademyMgr = null;
        _ChatMgr = null;
        _FriendMgr = null;
        _HospitalMgr = null;
        _MailMgr = null;
        _DayCountMgr = null;
        _MyMarchListMgr = null;
        _LocalResMgr = null;
        _BookMarkMgr = null;
        _BufferMgr = null;
        _RoleBoostsBufferMgr = null;
        _EquipmentMgr = null;
        _DockArtiMgr = null;
        _LotteryMgr = null;
        _HideOrShowMgr = null;
        _AndroidBackBtnMgr = null;
        _LoginRewardMgr = null;
        _RewardMgr = null;
        _RankingMgr = null;
        _MiracleMgr = null;
        _PopupControlMgr = null;
        _LevelUpRewardMgr = null;
        // The role data, power and role-id collections are emptied, not replaced, so any code
        // still holding a reference sees them empty.
        _ClientInfo.clear();
        _roleDataList.Clear();

        _rolePower.Clear();
        HavaRoleId.Clear();
        GC.Collect();
        if (SdkforWin.argList != null)
        {
            SdkforWin.argList.Clear();
        }
        if (SdkforWin.arg3List != null)
        {
            SdkforWin.arg3List.Clear();
        }
        // A ping is sent at the end, after the local state is wiped.
        Global.Instance.GamePing();
    }

    public void Update()
    {
        // Network messages are pumped on every frame, even before the player enters the game, so
        // login traffic gets handled. The manager ticks below run only after _EnterGamed is set.
        _SocketNetWorkMgr.ProcessMsg();
        if (_EnterGamed == false)
        {
            return;
        }
        // Each manager is null-checked because ClearLocalData_bw sets them to null, and Update may
        // keep running after that.
        if (_CVMgr != null)
        {
            _CVMgr.Update();
        }

        if (_MyMarchListMgr != null)
            _MyMarchListMgr.Update();
        if (_RewardMgr != null)
        {
            _RewardMgr.Update();
        }
        if (_LocalResMgr != null)
            _LocalResMgr.Update();
        if (_BufferMgr != null)
            _BufferMgr.Update();
        if (_questMgr != null)
        {
            _questMgr.Update();
        }
        if (_ActivityMgr != null)
            _ActivityMgr.Update();
        if (_VIPMgr != null)
            _VIPMgr.Update();
        if (_QueueTimeMgr != null)
            _QueueTimeMgr.Update();
        if (_PirateMgr != null)
        {
            _PirateMgr.Update();
        }
        if (_HospitalMgr != null)
        {
            _HospitalMgr.Update();
        }
        if (_ActiveDailyMgr != null)
        {
            _ActiveDailyMgr.Update();
        }
        if (_ChatMgr != null)
        {
            _ChatMgr.Update();
        }
    }

    /// <summary>
    /// 计时器时间刷新
    /// </summary>
    public static void OnServerTimeUpdateEvt()
    {
        // Every forwarder below follows the same pattern. It calls the screen's delegate only when
        // something is subscribed, so an event with no open listener is silently dropped rather
        // than queued.
        if (Singleton<Game>.Instance.TimeUpdateDele != null)
        {
            Singleton<Game>.Instance.TimeUpdateDele();
        }
    }

    public static void OnFinishTimeUpdateEvt()
    {
        if (Singleton<Game>.Instance.EventFinishUdateDele != null)
        {
            Singleton<Game>.Instance.EventFinishUdateDele();
        }
    }

    //强弱装备交换成功
    public static void EquipmentSwitchSuccess()
    {
        if (Singleton<Game>.instance.EquipMentSwitchDelegete != null)
        {
            Singleton<Game>.instance.EquipMentSwitchDelegete();
        }
    }
    //更换改变成功
    public static void EquipmentChangeSuccess(int State, int grilleId, int equipId)
    {
        if (Singleton<Game>.instance.EquipMentChangeDelegete != null)
        {
            Singleton<Game>.instance.EquipMentChangeDelegete(State, grilleId, equipId);
        }
    }

    //增加装备成功
    public static void EquipmentAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.EquipMentAddDelegete != null)
        {
            Singleton<Game>.instance.EquipMentAddDelegete(Equip);
        }
    }
    //增加飞机成功
    public static void AirItemAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.AirItemAddDelegete != null)
        {
            Singleton<Game>.instance.AirItemAddDelegete(Equip);
        }
    }
    //活动刷新
    public static void UpdateActivityOK()
    {
        if (Singleton<Game>.instance.UpdateActivityOKDelegete != null)
        {
            Singleton<Game>.instance.UpdateActivityOKDelegete();
        }
    }
    //战斗力变化
    public static void PowerUpdate()
    {
        if (Singleton<Game>.instance.updatePowerDelegete != null)
        {
            Singleton<Game>.instance.updatePowerDelegete();
        }
    }

    public static void UpDateTimeQueue()
    {
        if (Singleton<Game>.instance.UpDateTimeQueueDelegete != null)
        {
            Singleton<Game>.instance.UpDateTimeQueueDelegete();
        }
    }

    //更新装备
    public static void EquipmentUpdateSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.EquipmentUpdateDelegete != null)
        {
            Singleton<Game>.instance.EquipmentUpdateDelegete(Equip);
        }
    }

    //删除装备
    public static void EquipmentDeleteSuccess(int EquipId)
    {
        if (Singleton<Game>.instance.EquipmentDeleteDelegete != null)
        {
            Singleton<Game>.instance.EquipmentDeleteDelegete(EquipId);
        }
    }
    //删除飞机
    public static void AirItemDeleteSuccess(int AriId)
    {
        if (Singleton<Game>.instance.AirItemDeleteDelegete != null)
        {
            Singleton<Game>.instance.AirItemDeleteDelegete(AriId);
        }
    }

    /// <summary>
    /// 战斗关联
    /// </summary>
    public static void S2CFightScriptIDSuccess(PBArg3 info)
    {
        if (Singleton<Game>.instance.S2CFightScriptIDDelegete != null)
        {
            Singleton<Game>.instance.S2CFightScriptIDDelegete(info);
        }
    }

    //更新资源
    public static void OnResourceUpdateEvent(int type)
    {
        if (Singleton<Game>.instance.S2CResourceUpadeDelegete != null)
        {
            Singleton<Game>.instance.S2CResourceUpadeDelegete(type);
        }
    }

    //打开联盟礼包
    public static void S2CAllianceGiftOpen()
    {
        if (Singleton<Game>.instance.S2CAllianceGiftOpenDelegete != null)
        {
            Singleton<Game>.instance.S2CAllianceGiftOpenDelegete();
        }
    }

    public static void S2CAfterEnterGame()
    {
        if (Singleton<Game>.instance.s2cAfterEnterGame != null)
        {
            Singleton<Game>.instance.s2cAfterEnterGame();
        }
    }

    public static void S2CGamePing()
    {
        if (Singleton<Game>.instance.s2cGameGamePing != null)
        {
            Singleton<Game>.instance.s2cGameGamePing();
        }
    }

    public static void S2CKeySoundVolume()
    {
        if (Singleton<Game>.instance.s2cKeySoundVolume != null)
        {
            Singleton<Game>.instance.s2cKeySoundVolume();
        }
    }

    public static void S2CBgVolume()
    {
        if (Singleton<Game>.instance.s2cBgVolume != null)
        {
            Singleton<Game>.instance.s2cBgVolume();
        }
    }

    public static void C2CMoveInWorld()
    {
        if (Singleton<Game>.instance.c2cMoveInWorld != null)
        {
            Singleton<Game>.instance.c2cMoveInWorld();
        }
    }

    public static void S2CBuffUpdate()
    {
        if (Singleton<Game>.instance.s2CBuffUpdate != null)
        {
            Singleton<Game>.instance.s2CBuffUpdate();
        }
    }

    public static void S2CBufferInit()
    {
        if (Singleton<Game>.instance.s2CBufferInit != null)
        {
            Singleton<Game>.instance.s2CBufferInit();
        }
    }


    public static void S2CRoleBoostsUpdate()
    {
        if (Singleton<Game>.instance.s2CRoleBoostsUpdate != null)
        {
            Singleton<Game>.instance.s2CRoleBoostsUpdate();
        }
    }

    public static void S2CRoleDataUpdate()
    {
        if (Singleton<Game>.instance.s2CRoleDataUpdate != null)
        {
            Singleton<Game>.instance.s2CRoleDataUpdate();
        }
    }

    public static void S2CLevelUpRewardSuccess()
    {
        if (Singleton<Game>.instance.s2CLevelUpRewardSuccess != null)
        {
            Singleton<Game>.instance.s2CLevelUpRewardSuccess();
        }
    }

    public static void LocalWorldMianRadioBtnState(int StackCount)
    {
        if (Singleton<Game>.instance.localWorldMianRadioBtnState != null)
        {
            Singleton<Game>.instance.localWorldMianRadioBtnState(StackCount);
        }
    }

    public static void S2CMarketHelpTime(int time)
    {
        if (Singleton<Game>.instance.s2CMarketHelpTime != null)
        {
            Singleton<Game>.instance.s2CMarketHelpTime(time);
        }
    }

    /// <summary>
    /// Error text reaches the player only when a screen has subscribed. With no subscriber the
    /// message is lost.
    /// </summary>
    public static void S2CErrorBox(string messageStr)
    {
        if (Singleton<Game>.instance.s2CErrorBox != null)
        {
            Singleton<Game>.instance.s2CErrorBox(messageStr);
        }
    }

    public static void S2CRefresGoldUpdate()
    {
        if (Singleton<Game>.instance.s2CRefresGoldUpdate != null)
        {
            Singleton<Game>.instance.s2CRefresGoldUpdate();
        }
    }

    public static void S2CRefresChipUpdate()
    {
        if (Singleton<Game>.instance.s2CRefresChipUpdate != null)
        {
            Singleton<Game>.instance.s2CRefresChipUpdate();
        }
    }

    public static void S2CMailSend(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.s2CMailSend != null)
        {
            Singleton<Game>.instance.s2CMailSend(ays);
        }
    }

    public static void S2CMailOpen(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.s2CMailOpen != null)
        {
            Singleton<Game>.instance.s2CMailOpen(ays);
        }
    }

    public static void S2CMailDeleteOnce(PBLongs ays)
    {
        if (Singleton<Game>.instance.s2CMailDeleteOnce != null)
        {
            Singleton<Game>.instance.s2CMailDeleteOnce(ays);
        }
    }

    public static void S2CGroupDeleteResp()
    {
        if (Singleton<Game>.instance.s2CGroupDeleteResp != null)
        {
            Singleton<Game>.instance.s2CGroupDeleteResp();
        }
    }

    public static void S2CGetReward()
    {
        if (Singleton<Game>.instance.s2CGetReward != null)
        {
            Singleton<Game>.instance.s2CGetReward();
        }
    }

    public static void S2CGetRewardSuccess()
    {
        if (Singleton<Game>.instance.s2CGetRewardSuccess != null)
        {
            Singleton<Game>.instance.s2CGetRewardSuccess();
        }
    }

    public static void S2CMailDeleteAll()
    {
        if (Singleton<Game>.instance.s2CMailDeleteAll != null)
        {
            Singleton<Game>.instance.s2CMailDeleteAll();
        }
    }

    public static void S2CMailOpenAll()
    {
        if (Singleton<Game>.instance.s2CMailOpenAll != null)
        {
            Singleton<Game>.instance.s2CMailOpenAll();
        }
    }

    public static void S2CMailSaveOpt(PBLongIntKeyValue ays)
    {
        if (Singleton<Game>.instance.s2CMailSaveOpt != null)
        {
            Singleton<Game>.instance.s2CMailSaveOpt(ays);
        }
    }

    public static void S2CMailGroupInitCount()
    {
        if (Singleton<Game>.instance.s2CMailGroupInitCount != null)
        {
            Singleton<Game>.instance.s2CMailGroupInitCount();
        }
    }

    public static void S2CMailGroupNew()
    {
        if (Singleton<Game>.instance.s2CMailGroupNew != null)
        {
            Singleton<Game>.instance.s2CMailGroupNew();
        }
    }

    public static void S2CMailNew(S2CMaillInfo mailInfo)
    {
        if (Singleton<Game>.instance.s2CMailNew != null)
        {
            Singleton<Game>.instance.s2CMailNew(mailInfo);
        }
    }

    public static void S2CMailGroupLoadMore(S2CTypeMail ays)
    {
        if (Singleton<Game>.instance.s2CMailGroupLoadMore != null)
        {
            Singleton<Game>.instance.s2CMailGroupLoadMore(ays);
        }
    }

    public static void S2CMailListLoadMore(S2CGroupMail ays)
    {
        if (Singleton<Game>.instance.s2CMailListLoadMore != null)
        {
            Singleton<Game>.instance.s2CMailListLoadMore(ays);
        }
    }

    public static void OpenMailInGroupList(int groupId, long argId)
    {
        if (Singleton<Game>.instance.openMailInGroupList != null)
        {
            Singleton<Game>.instance.openMailInGroupList(groupId, argId);
        }
    }

    public static void SortTable(int groupId, long argId)
    {
        if (Singleton<Game>.instance.sortTable != null)
        {
            Singleton<Game>.instance.sortTable(groupId, argId);
        }
    }

    public static void UpdateGroupListInfo(S2CMaillInfo info)
    {
        if (Singleton<Game>.instance.updateGroupListInfo != null)
        {
            Singleton<Game>.instance.updateGroupListInfo(info);
        }
    }

    public static void S2CMailInGroupCount()
    {
        if (Singleton<Game>.instance.s2CMailInGroupCount != null)
        {
            Singleton<Game>.instance.s2CMailInGroupCount();
        }
    }

    public static void S2CMailList()
    {
        if (Singleton<Game>.instance.s2CMailList != null)
        {
            Singleton<Game>.instance.s2CMailList();
        }
    }

    public static void S2CMailGroupList()
    {
        if (Singleton<Game>.instance.s2CMailGroupList != null)
        {
            Singleton<Game>.instance.s2CMailGroupList();
        }
    }

    public static void S2CAllianceNoticeNewGift()
    {
        if (Singleton<Game>.instance.s2CAllianceNoticeNewGift != null)
        {
            Singleton<Game>.instance.s2CAllianceNoticeNewGift();
        }
    }

    public static void S2CAllianceGiftExpLevelChange()
    {
        if (Singleton<Game>.instance.s2CAllianceGiftExpLevelChange != null)
        {
            Singleton<Game>.instance.s2CAllianceGiftExpLevelChange();
        }
    }

    public static void S2COnJudgeKickOutFromTower(S2COtherForceTowerAttr info)
    {
        if (Singleton<Game>.instance.s2COnJudgeKickOutFromTower != null)
        {
            Singleton<Game>.instance.s2COnJudgeKickOutFromTower(info);
        }
    }

    public static void S2CAllianceHelpTimeDeleteInfo()
    {
        if (Singleton<Game>.instance.s2CAllianceHelpTimeDeleteInfo != null)
        {
            Singleton<Game>.instance.s2CAllianceHelpTimeDeleteInfo();
        }
    }

    public static void S2CHallWarAllianceMarches(S2CAllianceMarches Marches)
    {
        if (Singleton<Game>.instance.S2CHallWarMarchesDele != null)
        {
            Singleton<Game>.instance.S2CHallWarMarchesDele(Marches);
        }
    }

    public static void S2CDefendWarshipFormation(S2CDefendWarshipFormation Marches)
    {
        if (Singleton<Game>.instance.S2CDefendWarshipFormationDele != null)
        {
            Singleton<Game>.instance.S2CDefendWarshipFormationDele(Marches);
        }
    }

    public static void PirateAttack()
    {
        if (Singleton<Game>.instance.s2CPirateAttack != null)
        {
            Singleton<Game>.instance.s2CPirateAttack();
        }
    }

    public static void WantedPirateUpdate()
    {
        if (Singleton<Game>.instance.wantedPirateUpdate != null)
        {
            Singleton<Game>.instance.wantedPirateUpdate();
        }
    }

    public static void S2CAllianceNoInPlayerOpt(S2CAllianceOperate NoOpt)
    {
        if (Singleton<Game>.instance.s2CAllianceNoInPlayerOpt != null)
        {
            Singleton<Game>.instance.s2CAllianceNoInPlayerOpt(NoOpt);
        }
    }

    /// <summary>
    /// 联盟已申请数量
    /// </summary>
    public static void S2CAllianceMyInviteSendCount()
    {
        if (Singleton<Game>.instance.s2CAllianceMyInviteSendCount != null)
        {
            Singleton<Game>.instance.s2CAllianceMyInviteSendCount();
        }
    }

    public static void S2CAllianceBlockListResp(List<PBAlliance> AllianceBlockList)
    {
        if (Singleton<Game>.instance.S2CAllianceBlockListDele != null)
        {
            Singleton<Game>.instance.S2CAllianceBlockListDele(AllianceBlockList);
        }
    }

    public static void S2CAllianceBlockPlayerResp(List<PBPlayerInfo> AllianceBlockPlayerList)
    {
        if (Singleton<Game>.instance.S2CAllianceBlockPlayerDele != null)
        {
            Singleton<Game>.instance.S2CAllianceBlockPlayerDele(AllianceBlockPlayerList);
        }
    }

    public static void S2CAllianceGetInvitedMyApplyResp(List<PBAlliance> AllianceInvitedList)
    {
        if (Singleton<Game>.instance.S2CAllianceGetInvitedMyApplyDele != null)
        {
            Singleton<Game>.instance.S2CAllianceGetInvitedMyApplyDele(AllianceInvitedList);
        }
    }

    public static void S2CAllianceGetMyApplyResp(List<PBAlliance> AllianceMyApplyList)
    {
        if (Singleton<Game>.instance.S2CAllianceGetMyApplyDele != null)
        {
            Singleton<Game>.instance.S2CAllianceGetMyApplyDele(AllianceMyApplyList);
        }
    }

    public static void S2CEmbassySendAllSuccess()
    {
        if (Singleton<Game>.instance.S2CEmbassySendAlldele != null)
        {
            Singleton<Game>.instance.S2CEmbassySendAlldele();
        }
    }

    public static void S2CEmbassySendOneSuccess(int MarchId)
    {
        if (Singleton<Game>.instance.S2CEmbassySendOneDele != null)
        {
            Singleton<Game>.instance.S2CEmbassySendOneDele(MarchId);
        }
    }

    public static void S2CEmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        if (Singleton<Game>.instance.S2CEmbassyReinforcesDele != null)
        {
            Singleton<Game>.instance.S2CEmbassyReinforcesDele(MarchInfo);
        }
    }

    public static void S2CAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        if (Singleton<Game>.instance.s2CAllianceHelpTimeNew != null)
        {
            Singleton<Game>.instance.s2CAllianceHelpTimeNew(helpInfo);
        }
    }

    /// <summary>
    /// 请求加入联盟
    /// </summary>
    public static void S2CAllianceApplySuccess(long allianceId)
    {
        if (Singleton<Game>.instance.S2CAllianceApplyDele != null)
        {
            Singleton<Game>.instance.S2CAllianceApplyDele(allianceId);
        }
    }


    public static void S2CAllianceApplyListResp()
    {
        if (Singleton<Game>.instance.s2CAllianceApplyList != null)
        {
            Singleton<Game>.instance.s2CAllianceApplyList();
        }
    }


    public static void S2CAllianceApplyResp()
    {
        if (Singleton<Game>.instance.s2CAllianceApply != null)
        {
            Singleton<Game>.instance.s2CAllianceApply();
        }
    }


    public static void S2CAllianceSentListResp()
    {
        if (Singleton<Game>.instance.s2CAllianceSentList != null)
        {
            Singleton<Game>.instance.s2CAllianceSentList();
        }
    }


    public static void S2CAllianceOptResp(S2CAllianceOperate ays)
    {
        if (Singleton<Game>.instance.s2CAllianceOpt != null)
        {
            Singleton<Game>.instance.s2CAllianceOpt(ays);
        }
    }

    public static void S2CAllianceReinforceMax(S2CPlayerMaxReinforces ays)
    {
        if (Singleton<Game>.instance.s2CAllianceReinforceMax != null)
        {
            Singleton<Game>.instance.s2CAllianceReinforceMax(ays);
        }
    }

    public static void S2CAllianceChangeRank(List<S2CAllianceRankChange> changeRank)
    {
        if (Singleton<Game>.instance.s2CAllianceChangeRank != null)
        {
            Singleton<Game>.instance.s2CAllianceChangeRank(changeRank);
        }
    }

    public static void S2CACommentAddResp(PBAllianceComment CommentAdd)
    {
        if (Singleton<Game>.instance.s2CACommentAddResp != null)
        {
            Singleton<Game>.instance.s2CACommentAddResp(CommentAdd);
        }
    }

    public static void S2CAllianceCommentResp(List<PBAllianceComment> Comment)
    {
        if (Singleton<Game>.instance.s2CAllianceCommentResp != null)
        {
            Singleton<Game>.instance.s2CAllianceCommentResp(Comment);
        }
    }

    public static void S2CGetAllianceEvent(List<PBAllianceEvent> events)
    {
        if (Singleton<Game>.instance.s2CGetAllianceEvent != null)
        {
            Singleton<Game>.instance.s2CGetAllianceEvent(events);
        }
    }

    public static void S2CAllianceEventNoreadUpdate()
    {
        if (Singleton<Game>.instance.s2CAllianceEventNoreadUpdate != null)
        {
            Singleton<Game>.instance.s2CAllianceEventNoreadUpdate();
        }
    }

    public static void S2CAllianceMemberOnlineEvent(PBLong roleId)
    {
        if (Singleton<Game>.instance.s2CAllianceMemberOnlineEvent != null)
        {
            Singleton<Game>.instance.s2CAllianceMemberOnlineEvent(roleId);
        }
    }

    public static void S2CAllianceMemberOutlineEvent(PBLongIntKeyValue roleTime)
    {
        if (Singleton<Game>.instance.s2CAllianceMemberOutlineEvent != null)
        {
            Singleton<Game>.instance.s2CAllianceMemberOutlineEvent(roleTime);
        }
    }

    public static void S2CAllianceTowerResOptInfo(PBTowerStore info)
    {
        if (Singleton<Game>.instance.s2CAllianceTowerResOptInfo != null)
        {
            Singleton<Game>.instance.s2CAllianceTowerResOptInfo(info);
        }
    }

    /// <summary>
    /// 刷新联盟超级仓库资源报备始
    /// </summary>
    public static void S2CAllianceTowerResOptInfUpdate()
    {
        if (Singleton<Game>.instance.s2CAllianceTowerResOptInUpdate != null)
        {
            Singleton<Game>.instance.s2CAllianceTowerResOptInUpdate();
        }
    }
    /// <summary>
    /// 联盟超级仓库资源报备始
    /// </summary>
    public static void S2CAllianceTowerResOptInfoRemove(int marchId)
    {
        if (Singleton<Game>.instance.s2CAllianceTowerResOptInfoRemove != null)
        {
            Singleton<Game>.instance.s2CAllianceTowerResOptInfoRemove(marchId);
        }
    }

    public static void S2CAllianceTowerResHelp(List<PBIntLongKeyValue> helps)
    {
        if (Singleton<Game>.instance.s2CAllianceTowerResHelp != null)
        {
            Singleton<Game>.instance.s2CAllianceTowerResHelp(helps);
        }
    }

    public static void S2CAllianceChangeColor()
    {
        if (Singleton<Game>.instance.s2CAllianceChangeColor != null)
        {
            Singleton<Game>.instance.s2CAllianceChangeColor();
        }
    }

    public static void S2CAllianceChangeDesc()
    {
        if (Singleton<Game>.instance.s2CAllianceChangeDesc != null)
        {
            Singleton<Game>.instance.s2CAllianceChangeDesc();
        }
    }

    public static void S2CAlliancePostCommentSuccess(PBAllianceComment ays)
    {
        if (Singleton<Game>.instance.s2CAlliancePostCommentSuccess != null)
        {
            Singleton<Game>.instance.s2CAlliancePostCommentSuccess(ays);
        }
    }

    public static void S2CAddTrackingPositon(S2CTrackLocal ays)
    {
        if (Singleton<Game>.instance.s2CAddTrackingPositon != null)
        {
            Singleton<Game>.instance.s2CAddTrackingPositon(ays);
        }
    }

    public static void S2CGetPlayerInfo()
    {
        if (Singleton<Game>.instance.S2CGetPlayerInfoDele != null)
        {
            Singleton<Game>.instance.S2CGetPlayerInfoDele();
        }
    }
}
