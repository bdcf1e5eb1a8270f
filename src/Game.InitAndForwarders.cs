/*
 * Loads server snapshot lists into the Game singleton's state: bag entries are routed by type to
 * the item, equipment, aircraft and barrack managers, and role data, power values and owned-role
 * ids fill Game's dictionaries. Small helpers recolor labels and sprites and set panel depth for
 * tab-like buttons, depending on whether the index is 0. InitGame builds the per-session managers,
 * and ClearLocalData drops most of them and empties the shared dictionaries. Update pumps socket
 * messages every frame and ticks a subset of managers only after entering the game. The static
 * methods forward to the singleton's delegate fields and do nothing when no handler is attached.
 */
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
        // Only the item list is emptied before the loop; the equipment, aircraft and barrack
        // managers get no clear call here, so whatever their Init methods do with existing data
        // decides whether entries pile up.
        ItemsMgr.ClearItemAllList();
        foreach (PBAllBags _bag in bags)
        {
            // Each bag goes to exactly one branch by its numeric type, except type 8 which feeds
            // two managers; type 7 and any unlisted value fall to default and are dropped
            // silently.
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
                case 8: //舰船飞机配件
                    // The barrack patch list is built first, then the same bag is also registered
                    // as a normal item, so type-8 entries show up in both places.
                    BarrackMgr.WeaponPatchListInit(_bag);
                    ItemsMgr.InitItem(_bag);
                    break;
                default:
                    break;
            }
        }
        // Grouping runs once after every bag is loaded, so it sees the full item set; calling it
        // inside the loop would group a partial list.
        ItemsMgr.InitItemGroup();
    }

    /// <summary>
    /// 改变收藏按钮状态
    /// </summary>
    public void ChangeRaidoBtnState(int index, GameObject obj, UILabel lab)
    {
        // Both arguments must be present or the call does nothing; obj is only checked and never
        // used to find the label.
        if (obj == null || lab == null)
        {
            return;
        }

        // Index 0 gets the lighter blue, about (0.353, 0.655, 0.824); any other index, including
        // negatives, gets the darker one, about (0.180, 0.365, 0.478).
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
    /// Restyles one button from its selected index: index 0 raises the panel depth and makes the
    /// label white; any other index applies depPth as given and a grey-blue label.
    /// </summary>
    public void ChangeRadioButton(int index, GameObject obj, int depPth = 120)
    {
        if (obj == null)
        {
            return;
        }

        // The panel is looked up on obj itself first and only falls back to its children inside
        // each branch; the label is always taken from obj or its children, the first one found.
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
                // The default 120 is replaced by 149 only in the selected case: index 0 with no
                // depPth gives 149, index 0 with depPth 200 gives 200, and index 1 with no depPth
                // leaves 120.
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
            // The unselected branch repeats the same panel lookup but sets depPth directly with no
            // substitution, so passing 120 here really yields depth 120.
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
        // Unlike the two methods above there is no null check on obj, so obj must have a UILabel
        // on itself or a child; spBg and res are optional and skipped when null.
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
            // Unselected colors: label about (0.400, 0.510, 0.569), background about (0.925,
            // 0.510, 0.651) opaque, and res at half alpha, about (0.275, 0.443, 0.490, 0.5).
            obj.GetComponentInChildren<UILabel>().color = new Color(102f / 255f, 130.0f / 255f, 145f / 255f);
            if (spBg != null)
            {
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
        // Rebuilds RoleData from a full snapshot: old entries are cleared, then every type in the
        // list is added.
        if (RoleData != null)
        {
            RoleData.Clear();
        }
        // Dictionary.Add throws ArgumentException if the same type appears twice in rData, so the
        // list must have unique types.
        foreach (PBRoleData one in rData)
        {
            RoleData.Add(one.type, one.data);
        }
        // The battle-tip flag is only touched when the snapshot contains that key; if it is
        // absent, _isShowBattleTip keeps its previous value. Any nonzero stored value, including
        // negatives, turns the tip on.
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
        // Scans the whole list without stopping, so if several entries carry the queue end-time
        // type, the last one wins; if none match, ItemTime is left unchanged.
        foreach (PBRoleData one in rData)
        {
            if (one.type == (int)RoleDataType.ROLE_DATA_QUEUE_END_TIME)
            {
                QueTimeMgr.ItemTime = one.data;
            }
        }
    }

    /// <summary>
    /// Updates only types already loaded by RoleDataDictionary; an unknown type is ignored rather
    /// than added, and no event is raised here.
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
        // Stores the time until which the role is muted; nothing happens when RoleInfo has not
        // been set yet.
        if (RoleInfo != null)
        {
            RoleInfo.next_talking_time = endTime;
        }
    }

    /// <summary>
    /// Applies a single power change sent by the server and notifies listeners.
    /// </summary>
    public void RolePowerUpdate(PBIntKeyValue KeyValue)
    {
        // The previous total is snapshotted before anything changes, and it is taken every time,
        // even when the key is unknown and the update below is skipped. GetTotalPower reads
        // RoleData, not RolePower, so the snapshot reflects the count entries.
        Singleton<Game>.instance._oldTotaPower = Singleton<Game>.instance.GetTotalPower();
        // Only keys loaded by RolePowerDictionary are updated; for an unknown key, neither
        // PowerUpdate nor UpdateActivityOK fires.
        if (RolePower.ContainsKey(KeyValue.key))
        {
            RolePower[KeyValue.key] = KeyValue.value;
            PowerUpdate();
            UpdateActivityOK();
        }
    }

    /// <summary>
    /// Full reload of RolePower, with the same clear-then-add pattern as RoleDataDictionary, so a
    /// repeated type in the list throws.
    /// </summary>
    public void RolePowerDictionary(List<net_pb.PBDataCount> power)
    {
        if (RolePower != null)
        {
            RolePower.Clear();
        }
        foreach (PBDataCount one in power)
        {
            RolePower.Add(one.type, one.data);
        }
    }

    /// <summary>
    /// Holds the total captured by RolePowerUpdate just before the most recent change, so a
    /// subscriber to PowerUpdateEvent can compare it with GetTotalPower.
    /// </summary>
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
        // Adds up to five count entries from RoleData, skipping any that are missing, so an empty
        // dictionary returns 0. For example, counts of 3 and 4 with the other three absent give 7.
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
    /// Merges into _havaRoleId instead of replacing it: existing keys are overwritten, new keys are
    /// added, and keys missing from the list stay. A key repeated in the list ends with its last
    /// value.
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
        // Looks up a text row by enum id, formats it with args, and may also show it in the prompt
        // center; a missing row or null text returns an empty string and shows nothing.
        ExlRow row = ExlDataMgr.Text.GetRowById((int)txtID);
        if (row != null)
        {
            // The row fields are cast directly, so mPriority and mColor must be stored as ints, or
            // the casts throw InvalidCastException.
            string tips = (string)row.GetRowField(ExlField_Text.mText);
            if (tips != null)
            {
                int priority = (int)row.GetRowField(ExlField_Text.mPriority);
                int color = (int)row.GetRowField(ExlField_Text.mColor);
                // string.Format throws FormatException if the text has placeholders beyond the
                // number of args supplied.
                string str = string.Format(tips, args);        //显示描述
                // Whether the prompt is shown depends only on this bit check of the row's priority
                // against a shifted 1; the formatted string is returned either way.
                if (GameMathUtil.CheckBit(GameMathUtil.BitMoveLeft(1), priority) != 0)
                {
                    MonitorPromptCenter((int)txtID, str, color);
                }

                return str;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 同步全局活动的时间
    /// </summary>
    public void GetActivityServerTime()
    {
        // Pure forwarder; the activity time request itself lives in the ServerTime object held by
        // CInfo.
        Singleton<Game>.Instance.CInfo.ServerTime.GetActivityServerTime();
    }

    /// <summary>
    /// 同步时间
    /// </summary>
    public void GetServerTimes()
    {
        // Same forwarding for the general server time; CInfo and its ServerTime must already
        // exist.
        Singleton<Game>.Instance.CInfo.ServerTime.GetServerTime();
    }

    // -----------------------------------------------------------------  内部方法

    /// <summary>
    /// 初始化游戏
    /// </summary>
    public void InitGame()
    {
        // Screen size is cached once at init; later resolution or orientation changes are not
        // picked up here.
        _screenheight = Screen.height;
        _screenwidth = Screen.width;

        // Every call makes fresh manager instances and replaces any old ones; nothing is carried
        // over from a previous session.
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
        // Forces a collection after the burst of allocations, which can cause a noticeable pause
        // on the frame that calls InitGame.
        GC.Collect();
    }
    public void InitBaseGame()
    {
        // Only the version checker is built here, separate from InitGame, so it can exist before
        // the full manager set is created.
        _CheckVersionMgr = new CheckVersionMgr();
    }

    public void InitGameClient()
    {
        // Delegates client configuration setup to the GameClientConfig singleton.
        Singleton<GameClientConfig>.Instance.Init();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Loads the full table data; ShowSystemText depends on the text table being loaded by this
        // or InitBaseData.
        Singleton<ExlDataMgr>.Instance.Init();
    }
    public void InitBaseData()
    {
        // Loads the base table set and installs the game message handler on the socket manager, so
        // _SocketNetWorkMgr must already exist when this runs.
        Singleton<ExlDataMgr>.Instance.InitBase();
        _SocketNetWorkMgr.SetGameProcessMsgHandle(new GameProcessMsg());
    }
    /// <summary>
    /// 清楚缓存
    /// </summary>
    public void ClearLocalData()
    {
        // Releases most managers by nulling their fields, which Update checks before ticking them.
        // _AirPlaneMgr, _FleetCardMgr, _CityMgr and _questMgr are not nulled here and keep their
        // instances until InitGame replaces them.
        _DockMgr = null;
        _PayMsg = null;
        _BarrackMgr = null;
        _VIPMgr = null;
        _PirateMgr = null;
        _FreshmanGuideMgr = null;
        // The activity manager is Reset before it is released, so it must still exist here.
        // Calling this a second time without InitGame in between throws at this line.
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
        // Besides the managers, the shared client info, role data, power and owned-role
        // dictionaries are emptied so the next login starts from empty state; the dictionary
        // objects themselves are kept.
        _ClientInfo.clear();
        _roleDataList.Clear();

        _rolePower.Clear();
        HavaRoleId.Clear();
        GC.Collect();
        // The two static argument lists are emptied only if they were created, because they may
        // still be null.
        if (SdkforWin.argList != null)
        {
            SdkforWin.argList.Clear();
        }
        if (SdkforWin.arg3List != null)
        {
            SdkforWin.arg3List.Clear();
        }
        // After local state is released, control passes to Global's GamePing.
        Global.Instance.GamePing();
    }

    public void Update()
    {
        // Socket messages are processed on every frame, even before the game is entered, so
        // login-time messages are handled while manager ticking is still skipped.
        _SocketNetWorkMgr.ProcessMsg();
        // Until _EnterGamed is set, only networking runs; the managers below are ticked in this
        // fixed order once per frame afterward.
        if (_EnterGamed == false)
        {
            return;
        }
        // Each manager is null-checked because ClearLocalData sets them to null, and Update may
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
        // Raises the server-time tick event on the singleton, doing nothing when no handler is
        // attached.
        if (Singleton<Game>.Instance.ServerTimeUpdateEvt != null)
        {
            Singleton<Game>.Instance.ServerTimeUpdateEvt();
        }
    }

    /// <summary>
    /// Same guarded raise for the finish-time event; every static forwarder below works this way
    /// and passes its arguments through unchanged.
    /// </summary>
    public static void OnFinishTimeUpdateEvt()
    {
        if (Singleton<Game>.Instance.FinishTimeUpdateEvt != null)
        {
            Singleton<Game>.Instance.FinishTimeUpdateEvt();
        }
    }

    //强弱装备交换成功
    public static void EquipmentSwitchSuccess()
    {
        // No argument: subscribers have to re-read equipment state themselves after a strong/weak
        // equipment swap.
        if (Singleton<Game>.instance.EquipmentSwitch != null)
        {
            Singleton<Game>.instance.EquipmentSwitch();
        }
    }
    //更换改变成功
    public static void EquipmentChangeSuccess(int State, int grilleId, int equipId)
    {
        // Passes the change state, slot id and equipment id straight through; no checks are done
        // here.
        if (Singleton<Game>.instance.EquipmentChange != null)
        {
            Singleton<Game>.instance.EquipmentChange(State, grilleId, equipId);
        }
    }

    //增加装备成功
    public static void EquipmentAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.EquipmentAdd != null)
        {
            Singleton<Game>.instance.EquipmentAdd(Equip);
        }
    }
    //增加飞机成功
    public static void AirItemAddSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.AirItemAdd != null)
        {
            Singleton<Game>.instance.AirItemAdd(Equip);
        }
    }
    //活动刷新
    public static void UpdateActivityOK()
    {
        // Also called from RolePowerUpdate after a successful power change, so activity listeners
        // refresh whenever power changes.
        if (Singleton<Game>.instance.UpdateActivity != null)
        {
            Singleton<Game>.instance.UpdateActivity();
        }
    }
    //战斗力变化
    public static void PowerUpdate()
    {
        // Raised by RolePowerUpdate after RolePower is written, so handlers see the new values and
        // can compare them with OldTotaPower.
        if (Singleton<Game>.instance.PowerUpdateEvent != null)
        {
            Singleton<Game>.instance.PowerUpdateEvent();
        }
    }

    /// <summary>
    /// Queue-time listeners are notified only through this call; BuildingQueueItem does not raise
    /// it itself.
    /// </summary>
    public static void UpDateTimeQueue()
    {
        if (Singleton<Game>.instance.UpdateQueuetime != null)
        {
            Singleton<Game>.instance.UpdateQueuetime();
        }
    }

    //更新装备
    public static void EquipmentUpdateSuccess(PBItem Equip)
    {
        if (Singleton<Game>.instance.EquipmentUpdate != null)
        {
            Singleton<Game>.instance.EquipmentUpdate(Equip);
        }
    }

    //删除装备
    public static void EquipmentDeleteSuccess(int EquipId)
    {
        if (Singleton<Game>.instance.EquipmentDelete != null)
        {
            Singleton<Game>.instance.EquipmentDelete(EquipId);
        }
    }
    //删除飞机
    public static void AirItemDeleteSuccess(int AriId)
    {
        if (Singleton<Game>.instance.AirItemDelete != null)
        {
            Singleton<Game>.instance.AirItemDelete(AriId);
        }
    }

    /// <summary>
    /// 战斗关联
    /// </summary>
    public static void S2CFightScriptIDSuccess(PBArg3 info)
    {
        // Forwards the fight script payload from the server to whoever handles the battle link.
        if (Singleton<Game>.instance.S2CFightScriptID != null)
        {
            Singleton<Game>.instance.S2CFightScriptID(info);
        }
    }

    //更新资源
    public static void OnResourceUpdateEvent(int type)
    {
        if (Singleton<Game>.instance.OnResourceUpdate != null)
        {
            Singleton<Game>.instance.OnResourceUpdate(type);
        }
    }

    //打开联盟礼包
    public static void S2CAllianceGiftOpen()
    {
        if (Singleton<Game>.instance.AllianceGiftOpen != null)
        {
            Singleton<Game>.instance.AllianceGiftOpen();
        }
    }

    /// <summary>
    /// Raised once the game has been entered; subscribers attach before this point to be notified.
    /// </summary>
    public static void S2CAfterEnterGame()
    {
        if (Singleton<Game>.instance.AfterEnterGame != null)
        {
            Singleton<Game>.instance.AfterEnterGame();
        }
    }

    /// <summary>
    /// Static forwarder for the ping event field; ClearLocalData calls Global.Instance.GamePing,
    /// which is not this method.
    /// </summary>
    public static void S2CGamePing()
    {
        if (Singleton<Game>.instance.GamePing != null)
        {
            Singleton<Game>.instance.GamePing();
        }
    }

    public static void S2CKeySoundVolume()
    {
        if (Singleton<Game>.instance.KeySoundVolume != null)
        {
            Singleton<Game>.instance.KeySoundVolume();
        }
    }

    public static void S2CBgVolume()
    {
        if (Singleton<Game>.instance.BgVolume != null)
        {
            Singleton<Game>.instance.BgVolume();
        }
    }

    public static void C2CMoveInWorld()
    {
        if (Singleton<Game>.instance.MoveInWorld != null)
        {
            Singleton<Game>.instance.MoveInWorld();
        }
    }

    public static void S2CBuffUpdate()
    {
        if (Singleton<Game>.instance.BuffUpdate != null)
        {
            Singleton<Game>.instance.BuffUpdate();
        }
    }

    public static void S2CBufferInit()
    {
        if (Singleton<Game>.instance.BufferInit != null)
        {
            Singleton<Game>.instance.BufferInit();
        }
    }


    public static void S2CRoleBoostsUpdate()
    {
        if (Singleton<Game>.instance.RoleBoostsUpdateTo != null)
        {
            Singleton<Game>.instance.RoleBoostsUpdateTo();
        }
    }

    public static void S2CRoleDataUpdate()
    {
        if (Singleton<Game>.instance.RoleDataUpdateTo != null)
        {
            Singleton<Game>.instance.RoleDataUpdateTo();
        }
    }

    public static void S2CLevelUpRewardSuccess()
    {
        if (Singleton<Game>.instance.LevelUpRewardSuccess != null)
        {
            Singleton<Game>.instance.LevelUpRewardSuccess();
        }
    }

    /// <summary>
    /// Passes the stack count straight to the world-main radio button handler; despite the method's
    /// prefix, no server message is involved here.
    /// </summary>
    public static void LocalWorldMianRadioBtnState(int StackCount)
    {
        if (Singleton<Game>.instance.WorldMianRadioBtnState != null)
        {
            Singleton<Game>.instance.WorldMianRadioBtnState(StackCount);
        }
    }

    public static void S2CMarketHelpTime(int time)
    {
        if (Singleton<Game>.instance.MarketHelpTime != null)
        {
            Singleton<Game>.instance.MarketHelpTime(time);
        }
    }

    /// <summary>
    /// The message text is shown only if an error box handler is attached; otherwise it is dropped
    /// with no fallback log.
    /// </summary>
    public static void S2CErrorBox(string messageStr)
    {
        if (Singleton<Game>.instance.ErrorBox != null)
        {
            Singleton<Game>.instance.ErrorBox(messageStr);
        }
    }

    public static void S2CRefresGoldUpdate()
    {
        if (Singleton<Game>.instance.GoldUpdate != null)
        {
            Singleton<Game>.instance.GoldUpdate();
        }
    }

    public static void S2CRefresChipUpdate()
    {
        if (Singleton<Game>.instance.ChipUpdate != null)
        {
            Singleton<Game>.instance.ChipUpdate();
        }
    }

    /// <summary>
    /// The mail forwarders that follow take the server payload as is and hand it to the matching
    /// mail event field.
    /// </summary>
    public static void S2CMailSend(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.MailSend != null)
        {
            Singleton<Game>.instance.MailSend(ays);
        }
    }

    public static void S2CMailOpen(S2CMaillInfo ays)
    {
        if (Singleton<Game>.instance.MailOpen != null)
        {
            Singleton<Game>.instance.MailOpen(ays);
        }
    }

    public static void S2CMailDeleteOnce(PBLongs ays)
    {
        if (Singleton<Game>.instance.MailDeleteOnce != null)
        {
            Singleton<Game>.instance.MailDeleteOnce(ays);
        }
    }

    public static void S2CGroupDeleteResp()
    {
        if (Singleton<Game>.instance.MailGroupDeleteEvent != null)
        {
            Singleton<Game>.instance.MailGroupDeleteEvent();
        }
    }

    public static void S2CGetReward()
    {
        if (Singleton<Game>.instance.MailGetRewardEvent != null)
        {
            Singleton<Game>.instance.MailGetRewardEvent();
        }
    }

    public static void S2CGetRewardSuccess()
    {
        if (Singleton<Game>.instance.MailGetRewardSuc != null)
        {
            Singleton<Game>.instance.MailGetRewardSuc();
        }
    }

    public static void S2CMailDeleteAll()
    {
        if (Singleton<Game>.instance.MailDeleteAll != null)
        {
            Singleton<Game>.instance.MailDeleteAll();
        }
    }

    public static void S2CMailOpenAll()
    {
        if (Singleton<Game>.instance.MailOpenAll != null)
        {
            Singleton<Game>.instance.MailOpenAll();
        }
    }

    public static void S2CMailSaveOpt(PBLongIntKeyValue ays)
    {
        if (Singleton<Game>.instance.MailSaveOpt != null)
        {
            Singleton<Game>.instance.MailSaveOpt(ays);
        }
    }

    public static void S2CMailGroupInitCount()
    {
        if (Singleton<Game>.instance.MailGroupInitCount != null)
        {
            Singleton<Game>.instance.MailGroupInitCount();
        }
    }

    public static void S2CMailGroupNew()
    {
        if (Singleton<Game>.instance.MailGroupNewEvent != null)
        {
            Singleton<Game>.instance.MailGroupNewEvent();
        }
    }

    public static void S2CMailNew(S2CMaillInfo mailInfo)
    {
        if (Singleton<Game>.instance.MailNewEvent != null)
        {
            Singleton<Game>.instance.MailNewEvent(mailInfo);
        }
    }

    public static void S2CMailGroupLoadMore(S2CTypeMail ays)
    {
        if (Singleton<Game>.instance.MailGroupLoadMore != null)
        {
            Singleton<Game>.instance.MailGroupLoadMore(ays);
        }
    }

    public static void S2CMailListLoadMore(S2CGroupMail ays)
    {
        if (Singleton<Game>.instance.MailListLoadMore != null)
        {
            Singleton<Game>.instance.MailListLoadMore(ays);
        }
    }

    /// <summary>
    /// Group id and argument id are passed through unchanged to open a mail inside a group list.
    /// </summary>
    public static void OpenMailInGroupList(int groupId, long argId)
    {
        if (Singleton<Game>.instance.OpenMailInGroupListEvent != null)
        {
            Singleton<Game>.instance.OpenMailInGroupListEvent(groupId, argId);
        }
    }

    /// <summary>
    /// Uses the same group and argument id pair as OpenMailInGroupList, but raises the sort-table
    /// event.
    /// </summary>
    public static void SortTable(int groupId, long argId)
    {
        if (Singleton<Game>.instance.OnSortTableEvent != null)
        {
            Singleton<Game>.instance.OnSortTableEvent(groupId, argId);
        }
    }

    public static void UpdateGroupListInfo(S2CMaillInfo info)
    {
        if (Singleton<Game>.instance.UpdateGroupListInfoEvent != null)
        {
            Singleton<Game>.instance.UpdateGroupListInfoEvent(info);
        }
    }

    public static void S2CMailInGroupCount()
    {
        if (Singleton<Game>.instance.MailInGroupCountEvent != null)
        {
            Singleton<Game>.instance.MailInGroupCountEvent();
        }
    }

    public static void S2CMailList()
    {
        if (Singleton<Game>.instance.MailList != null)
        {
            Singleton<Game>.instance.MailList();
        }
    }

    public static void S2CMailGroupList()
    {
        if (Singleton<Game>.instance.MailGroupList != null)
        {
            Singleton<Game>.instance.MailGroupList();
        }
    }

    public static void S2CAllianceNoticeNewGift()
    {
        if (Singleton<Game>.instance.AllianceNoticeNewGift != null)
        {
            Singleton<Game>.instance.AllianceNoticeNewGift();
        }
    }

    public static void S2CAllianceGiftExpLevelChange()
    {
        if (Singleton<Game>.instance.AllianceGiftExpLevelChange != null)
        {
            Singleton<Game>.instance.AllianceGiftExpLevelChange();
        }
    }

    /// <summary>
    /// Forwards tower attribute info so a subscriber can decide on removal from the tower; the
    /// decision itself is not made here.
    /// </summary>
    public static void S2COnJudgeKickOutFromTower(S2COtherForceTowerAttr info)
    {
        if (Singleton<Game>.instance.JudgeKickOutFromTowerEve != null)
        {
            Singleton<Game>.instance.JudgeKickOutFromTowerEve(info);
        }
    }

    public static void S2CAllianceHelpTimeDeleteInfo()
    {
        if (Singleton<Game>.instance.AllianceHelpTimeDeleteInfo != null)
        {
            Singleton<Game>.instance.AllianceHelpTimeDeleteInfo();
        }
    }

    public static void S2CHallWarAllianceMarches(S2CAllianceMarches Marches)
    {
        if (Singleton<Game>.instance.HallWarAllianceMarches != null)
        {
            Singleton<Game>.instance.HallWarAllianceMarches(Marches);
        }
    }

    public static void S2CDefendWarshipFormation(S2CDefendWarshipFormation Marches)
    {
        if (Singleton<Game>.instance.DefendWarshipFormation != null)
        {
            Singleton<Game>.instance.DefendWarshipFormation(Marches);
        }
    }

    public static void PirateAttack()
    {
        if (Singleton<Game>.instance.PirateAttackEve != null)
        {
            Singleton<Game>.instance.PirateAttackEve();
        }
    }

    public static void WantedPirateUpdate()
    {
        if (Singleton<Game>.instance.WantedPirateUpdateEve != null)
        {
            Singleton<Game>.instance.WantedPirateUpdateEve();
        }
    }

    public static void S2CAllianceNoInPlayerOpt(S2CAllianceOperate NoOpt)
    {
        if (Singleton<Game>.instance.AllianceNoInPlayerOpt != null)
        {
            Singleton<Game>.instance.AllianceNoInPlayerOpt(NoOpt);
        }
    }

    /// <summary>
    /// 联盟已申请数量
    /// </summary>
    public static void S2CAllianceMyInviteSendCount()
    {
        if (Singleton<Game>.instance.AllianceMyInviteSendCount != null)
        {
            Singleton<Game>.instance.AllianceMyInviteSendCount();
        }
    }

    /// <summary>
    /// The alliance list forwarders below hand the server's list object to subscribers unchanged,
    /// so a handler that edits it changes it for any later handler as well.
    /// </summary>
    public static void S2CAllianceBlockListResp(List<PBAlliance> AllianceBlockList)
    {
        if (Singleton<Game>.instance.AllianceBlockListResp != null)
        {
            Singleton<Game>.instance.AllianceBlockListResp(AllianceBlockList);
        }
    }

    public static void S2CAllianceBlockPlayerResp(List<PBPlayerInfo> AllianceBlockPlayerList)
    {
        if (Singleton<Game>.instance.AllianceBlockPlayerResp != null)
        {
            Singleton<Game>.instance.AllianceBlockPlayerResp(AllianceBlockPlayerList);
        }
    }

    public static void S2CAllianceGetInvitedMyApplyResp(List<PBAlliance> AllianceInvitedList)
    {
        if (Singleton<Game>.instance.AllianceGetInvitedMyApplyResp != null)
        {
            Singleton<Game>.instance.AllianceGetInvitedMyApplyResp(AllianceInvitedList);
        }
    }

    public static void S2CAllianceGetMyApplyResp(List<PBAlliance> AllianceMyApplyList)
    {
        if (Singleton<Game>.instance.AllianceGetMyApplyResp != null)
        {
            Singleton<Game>.instance.AllianceGetMyApplyResp(AllianceMyApplyList);
        }
    }

    public static void S2CEmbassySendAllSuccess()
    {
        if (Singleton<Game>.instance.EmbassySendAllSuccess != null)
        {
            Singleton<Game>.instance.EmbassySendAllSuccess();
        }
    }

    public static void S2CEmbassySendOneSuccess(int MarchId)
    {
        if (Singleton<Game>.instance.EmbassySendOneSuccess != null)
        {
            Singleton<Game>.instance.EmbassySendOneSuccess(MarchId);
        }
    }

    /// <summary>
    /// Passes the reinforcement march list through on a successful embassy reinforcement.
    /// </summary>
    public static void S2CEmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        if (Singleton<Game>.instance.EmbassyReinforcesSuccess != null)
        {
            Singleton<Game>.instance.EmbassyReinforcesSuccess(MarchInfo);
        }
    }

    public static void S2CAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        if (Singleton<Game>.instance.AllianceHelpTimeNew != null)
        {
            Singleton<Game>.instance.AllianceHelpTimeNew(helpInfo);
        }
    }

    /// <summary>
    /// 请求加入联盟
    /// </summary>
    public static void S2CAllianceApplySuccess(long allianceId)
    {
        // Passes along the id of the alliance the join request was sent to.
        if (Singleton<Game>.instance.AllianceApplySuccess != null)
        {
            Singleton<Game>.instance.AllianceApplySuccess(allianceId);
        }
    }


    public static void S2CAllianceApplyListResp()
    {
        if (Singleton<Game>.instance.AllianceApplyListResp != null)
        {
            Singleton<Game>.instance.AllianceApplyListResp();
        }
    }


    public static void S2CAllianceApplyResp()
    {
        if (Singleton<Game>.instance.AllianceApplyCountRespEvent != null)
        {
            Singleton<Game>.instance.AllianceApplyCountRespEvent();
        }
    }


    public static void S2CAllianceSentListResp()
    {
        if (Singleton<Game>.instance.AllianceSentListResp != null)
        {
            Singleton<Game>.instance.AllianceSentListResp();
        }
    }


    /// <summary>
    /// Forwards the alliance operation result; subscribers branch on its contents.
    /// </summary>
    public static void S2CAllianceOptResp(S2CAllianceOperate ays)
    {
        if (Singleton<Game>.instance.AllianceOptResp != null)
        {
            Singleton<Game>.instance.AllianceOptResp(ays);
        }
    }

    public static void S2CAllianceReinforceMax(S2CPlayerMaxReinforces ays)
    {
        if (Singleton<Game>.instance.AllianceReinforceMax != null)
        {
            Singleton<Game>.instance.AllianceReinforceMax(ays);
        }
    }

    public static void S2CAllianceChangeRank(List<S2CAllianceRankChange> changeRank)
    {
        if (Singleton<Game>.instance.AllianceChangeRank != null)
        {
            Singleton<Game>.instance.AllianceChangeRank(changeRank);
        }
    }

    public static void S2CACommentAddResp(PBAllianceComment CommentAdd)
    {
        if (Singleton<Game>.instance.ACommentAddResp != null)
        {
            Singleton<Game>.instance.ACommentAddResp(CommentAdd);
        }
    }

    public static void S2CAllianceCommentResp(List<PBAllianceComment> Comment)
    {
        if (Singleton<Game>.instance.AllianceCommentResp != null)
        {
            Singleton<Game>.instance.AllianceCommentResp(Comment);
        }
    }

    public static void S2CGetAllianceEvent(List<PBAllianceEvent> events)
    {
        if (Singleton<Game>.instance.OnGetAllianceEvent != null)
        {
            Singleton<Game>.instance.OnGetAllianceEvent(events);
        }
    }

    public static void S2CAllianceEventNoreadUpdate()
    {
        if (Singleton<Game>.instance.AllianceEventNoreadUpdate != null)
        {
            Singleton<Game>.instance.AllianceEventNoreadUpdate();
        }
    }

    public static void S2CAllianceMemberOnlineEvent(PBLong roleId)
    {
        if (Singleton<Game>.instance.OnAllianceMemberOnLineEvent != null)
        {
            Singleton<Game>.instance.OnAllianceMemberOnLineEvent(roleId);
        }
    }

    /// <summary>
    /// Passes the member's role id and time as a key/value pair when a member goes offline.
    /// </summary>
    public static void S2CAllianceMemberOutlineEvent(PBLongIntKeyValue roleTime)
    {
        if (Singleton<Game>.instance.OnAllianceMemberOutLineEvent != null)
        {
            Singleton<Game>.instance.OnAllianceMemberOutLineEvent(roleTime);
        }
    }

    public static void S2CAllianceTowerResOptInfo(PBTowerStore info)
    {
        if (Singleton<Game>.instance.AllianceTowerResOptEvent != null)
        {
            Singleton<Game>.instance.AllianceTowerResOptEvent(info);
        }
    }

    /// <summary>
    /// 刷新联盟超级仓库资源报备始
    /// </summary>
    public static void S2CAllianceTowerResOptInfUpdate()
    {
        if (Singleton<Game>.instance.AllianceTowerResOptUpdateEvent != null)
        {
            Singleton<Game>.instance.AllianceTowerResOptUpdateEvent();
        }
    }
    /// <summary>
    /// 联盟超级仓库资源报备始
    /// </summary>
    public static void S2CAllianceTowerResOptInfoRemove(int marchId)
    {
        // Removes one warehouse resource report by march id, the counterpart of
        // S2CAllianceTowerResOptInfo, which adds the info.
        if (Singleton<Game>.instance.AllianceTowerResOptRemoveEvent != null)
        {
            Singleton<Game>.instance.AllianceTowerResOptRemoveEvent(marchId);
        }
    }

    public static void S2CAllianceTowerResHelp(List<PBIntLongKeyValue> helps)
    {
        if (Singleton<Game>.instance.AllianceTowerResHelpEvent != null)
        {
            Singleton<Game>.instance.AllianceTowerResHelpEvent(helps);
        }
    }

    public static void S2CAllianceChangeColor()
    {
        if (Singleton<Game>.instance.AllianceChangeColor != null)
        {
            Singleton<Game>.instance.AllianceChangeColor();
        }
    }

    public static void S2CAllianceChangeDesc()
    {
        if (Singleton<Game>.instance.AllianceChangeDesc != null)
        {
            Singleton<Game>.instance.AllianceChangeDesc();
        }
    }

    public static void S2CAlliancePostCommentSuccess(PBAllianceComment ays)
    {
        if (Singleton<Game>.instance.AlliancePostCommentSuccess != null)
        {
            Singleton<Game>.instance.AlliancePostCommentSuccess(ays);
        }
    }

    public static void S2CAddTrackingPositon(S2CTrackLocal ays)
    {
        if (Singleton<Game>.instance.OnAddTrackingPositonEvt != null)
        {
            Singleton<Game>.instance.OnAddTrackingPositonEvt(ays);
        }
    }

    /// <summary>
    /// Last forwarder: it carries no payload, so listeners have to read the player info from
    /// wherever the message handler stored it.
    /// </summary>
    public static void S2CGetPlayerInfo()
    {
        if (Singleton<Game>.instance.GetPlayerInfo != null)
        {
            Singleton<Game>.instance.GetPlayerInfo();
        }
    }
}
