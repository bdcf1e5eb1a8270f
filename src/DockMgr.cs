/*
 * Holds the player's warship formations, rally support entries, garrison marches and per-grid
 * prepare counts, and answers count and state queries from them. Server handlers replace or patch
 * these lists and then call a matching Game notifier such as S2COneFormation or S2CGetSupportArmy.
 * _WarShipFormation is re-sorted by SortByNUM after each add or replace, so positions 0 and 1 hold
 * the lowest formation ids, which the first/second formation checks and GetIndexByFormationID rely
 * on. Formation states 0 to 3 count as at home, 4 is treated as out on an expedition, and 5 is
 * also left out of at-home totals. Quality helpers map qualities 1 to 5 to an icon name, a
 * background texture and a label colour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 港口
/// </summary>
public class DockMgr
{
    public DockMgr() { }
    /// <summary>
    /// Formations in ascending formationId order; replaced by AllFormations and patched by
    /// FormationUpdate and FormationState.
    /// </summary>
    private List<S2CWarShipFormation> _WarShipFormation = new List<S2CWarShipFormation>();
    public List<S2CWarShipFormation> WarShipFormation
    {
        get { return _WarShipFormation; }
        set { _WarShipFormation = value; }
    }
    /// <summary>
    /// Rally helper entries: arg1 is compared with a formation id and arg3 is summed as the count
    /// by AllSupportArmy.
    /// </summary>
    private List<PBArg3> _SupportArmy = new List<PBArg3>();
    public List<PBArg3> SupportArmy
    {
        get { return _SupportArmy; }
        set { _SupportArmy = value; }
    }
    /// <summary>
    /// Garrison marches stationed with the player, filled by EmbassyReinforcesSuccess and
    /// GetOneHome and pruned by SendOneHome.
    /// </summary>
    private List<PBMarchInfo> _TroopsList = new List<PBMarchInfo>();
    public List<PBMarchInfo> TroopsListList
    {
        get { return _TroopsList; }
        set { _TroopsList = value; }
    }
    /// <summary>
    /// Grid id to prepare count pairs from InitAlertPrepare; AllPrepare caches the sum of their
    /// values.
    /// </summary>
    private List<PBIntKeyValue> _PrepareList = new List<PBIntKeyValue>();
    public List<PBIntKeyValue> PrepareList
    {
        get { return _PrepareList; }
        set { _PrepareList = value; }
    }
    /// <summary>
    /// Formation id of the alert formation; GetAllPrepare, IfAlertFormationAtHome and GetState
    /// compare formation ids with it.
    /// </summary>
    public int AlertFormationID;
    public int AllPrepare;
    public bool SomeoneAttackMe = false;
    /// <summary>
    /// Raw flags from the server; GetGoAllOut and GetAutoDrfence treat only 1 as on.
    /// </summary>
    private int GoAllOut;
    private int AutoDefence;
    #region 背包码头
    /// <summary>
    /// 获得舰队数量
    /// </summary>
    /// <param name="Shipid">舰队ID</param>
    /// <param name="ExceptOut">排除出征</param>
    /// <returns></returns>
    public int GetAllWarShipFormationByID(int Shipid = 0, bool ExceptOut = false)
    {
        // Shipid 0 sums every ship count; with ExceptOut, formations in state 4 are skipped.
        // Example: one formation in state 4 holding 10 of ship 5 and another holding 3 gives 13,
        // or 3 with ExceptOut.
        int Num = 0;
        foreach (S2CWarShipFormation ships in _WarShipFormation)
        {
            // Formations with a null ship list add nothing.
            if (ships.ship != null)
            {
                if (!ExceptOut || (ExceptOut && ships.state != 4))//未出征才加
                {
                    foreach (S2CGridWarShip ship in ships.ship)
                    {
                        if (Shipid == 0)
                        {
                            Num += ship.num;
                        }
                        else
                        {
                            if (ship.warShipId == Shipid)
                            {
                                Num += ship.num;
                            }
                        }
                    }
                }
            }
        }
        return Num;
    }
    #endregion
    #region 驻军
    /// <summary>
    /// Quality label colours for GetQualityColor, with ColorNull returned for any quality outside 1
    /// to 5.
    /// </summary>
    private UnityEngine.Color ColorS = new UnityEngine.Color(1, 0.90588236f, 0.27058825f);
    private UnityEngine.Color ColorA = new UnityEngine.Color(1, 0.47843137f, 0.89411765f);
    private UnityEngine.Color ColorB = new UnityEngine.Color(0.48235294f, 0.8117647f, 1);
    private UnityEngine.Color ColorC = new UnityEngine.Color(0.60784316f, 1, 0.4862745f);
    private UnityEngine.Color ColorD = new UnityEngine.Color(1, 1, 1);
    private UnityEngine.Color ColorNull = new UnityEngine.Color(0.5568628f, 0.9098039f, 0.60784316f, 1);
    public void EmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        // Pushes are ignored while DockUI.IsFristInDock is set or DockUI.ISAccepSupports is false.
        if (DockUI.IsFristInDock)
        {
            return;
        }
        if (DockUI.ISAccepSupports == false)
        {
            DockUI.ISAccepSupports = false;
            return;
        }
        // A repeated push replaces the list rather than appending to it.
        if (_TroopsList.Count != 0)//重复推送 先清除之前
        {
            _TroopsList.Clear();
        }
        _TroopsList.AddRange(MarchInfo);
        Game.GetAllReinforcesArmy();
    }
    /// <summary>
    /// 移除一支驻军
    /// </summary>
    /// <param name="MarchID"></param>
    public void SendOneHome(int MarchID)
    {
        // Returns right after Remove, so enumeration does not continue over the changed list; an
        // unknown march id changes nothing and sends no notification.
        foreach (PBMarchInfo ship in _TroopsList)
        {
            if (ship.marchId == MarchID)
            {
                _TroopsList.Remove(ship);
                Game.GetAllReinforcesArmy();
                return;
            }
        }
    }
    /// <summary>
    /// 更新一支驻军
    /// </summary>
    /// <param name="ships"></param>
    public void GetOneHome(PBMarchInfo ships)
    {
        // The player's own marches are never stored as garrison.
        if (ships.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return;
        }
        // Only marchType 12 targeting the player's own map point in state 8 is stored: an entry
        // with the same marchId is replaced by the new object, otherwise the march is appended.
        if (ships.marchType == 12 && ships.target.x == Singleton<Game>.Instance.ClientRoleInfo.point.x && ships.target.y == Singleton<Game>.Instance.ClientRoleInfo.point.y && ships.state == 8)
        {
            foreach (PBMarchInfo ship in _TroopsList)
            {
                if (ship.marchId == ships.marchId)
                {
                    _TroopsList.Remove(ship);
                    _TroopsList.Add(ships);
                    Game.GetAllReinforcesArmy();
                    return;
                }
            }
            _TroopsList.Add(ships);
            Game.GetAllReinforcesArmy();
        }
        // Independently of the step above, a march whose id is in the list and whose update
        // arrives with state 6 is removed through SendOneHome.
        foreach (PBMarchInfo ship in Game.DockMgr.TroopsListList)
        {
            if (ship.marchId == ships.marchId && ships.state == 6)
            {
                SendOneHome(ships.marchId);
                return;
            }
        }
    }
    #endregion
    #region 空母 
    /// <summary>
    /// 获得所有驻军数量
    /// </summary>
    /// <returns></returns>
    public int GetAllReinforcesArmy(int Gridid = 0)
    {
        // Gridid 0 sums every troop value of every march; otherwise only troops whose key equals
        // Gridid count. Example: marches with troops {1:50, 2:20} and {1:30} give 100, or 80 for
        // Gridid 1.
        int Num = 0;
        foreach (PBMarchInfo ship in _TroopsList)
        {
            foreach (PBIntKeyValue shiptroop in ship.troop)
            {
                if (Gridid != 0)
                {
                    if (shiptroop.key == Gridid)
                    {
                        Num += shiptroop.value;
                    }
                }
                else
                {
                    Num += shiptroop.value;
                }
            }
        }
        return Num;
    }
    /// <summary>
    /// 舰队数量从大到小
    /// </summary>
    /// <param name="info"></param>
    public void AllFormations(S2CRoleWarShipFormation info)
    {
        // The whole list is replaced and sorted before Game.S2CAllFormation is called.
        _WarShipFormation.Clear();
        _WarShipFormation.AddRange(info.formation);
        _WarShipFormation.Sort(SortByNUM);
        Game.S2CAllFormation(info);
    }
    /// <summary>
    /// 舰队编辑
    /// </summary>
    /// <param name="info"></param>
    public void FormationUpdate(S2CWarShipFormation info)
    {
        foreach (S2CWarShipFormation ship in _WarShipFormation)
        {
            // An existing formation is replaced by the incoming object, not merged, and the list
            // is re-sorted.
            if (ship.formationId == info.formationId)//修改
            {
                // With mark 1, each of the six slots that lost ships pushes message 240; both ship
                // lists are indexed 0 to 5 here, so both must hold at least six entries.
                if (info.mark == 1)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (ship.ship[i].num > info.ship[i].num)//减少
                        {
                            Singleton<MessageTotalMgr>.Instance.PushMessage(240, false, -1, info.formationId, info.ship[i].warShipId);
                        }
                    }
                }
                _WarShipFormation.Remove(ship);
                _WarShipFormation.Add(info);
                _WarShipFormation.Sort(SortByNUM);
                Game.S2COneFormation(info);
                // Aircraft changes: none to some pushes 207 with the carrier name, some to none
                // pushes 208, and one carrier to a different one pushes 207; an unchanged value
                // pushes nothing.
                if (ship.airCraft <= 0 && info.airCraft > 0)//增加
                {
                    int id = GetACInfoid(info.airCraft);
                    Singleton<MessageTotalMgr>.Instance.PushMessage(207, false, ExlField_CVData.GetName(id));
                }
                else if (ship.airCraft > 0 && info.airCraft <= 0)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(208, false);
                }
                else if (ship.airCraft > 0 && info.airCraft > 0 && ship.airCraft != info.airCraft)//换成另一个
                {
                    int id = GetACInfoid(info.airCraft);
                    Singleton<MessageTotalMgr>.Instance.PushMessage(207, false, ExlField_CVData.GetName(id));
                }
                return;
            }
        }
        // No matching id means a new formation; only this path also re-sorts the carrier list
        // through SortCVList.
        _WarShipFormation.Add(info);//新增
        _WarShipFormation.Sort(SortByNUM);
        Game.CVMgr.SortCVList();
        Game.S2COneFormation(info);
    }
    /// <summary>
    /// 产品结构id获得机型
    /// </summary>
    /// <param name="ADProduceId"></param>
    /// <returns></returns>
    private int GetACInfoid(int ADProduceId)
    {
        // Maps a carrier's produceId to its infoId; 0 when no carrier in CVInfoList matches.
        foreach (S2CAirCraftCarrier ac in Game.CVMgr.CVInfoList)
        {
            if (ac.produceId == ADProduceId)
            {
                return ac.infoId;
            }
        }
        return 0;
    }
    /// <summary>
    /// 舰队状态
    /// </summary>
    /// <param name="info"></param>
    public void FormationState(PBIntKeyValue info)
    {
        foreach (S2CWarShipFormation ship in _WarShipFormation)
        {
            // Sets only the first formation with the given id and notifies; an unknown id changes
            // nothing and sends nothing.
            if (ship.formationId == info.key)
            {
                ship.state = info.value;
                Game.S2COneFormationState(info);
                return;
            }
        }
    }
    /// <summary>
    /// 获得援军总数
    /// </summary>
    /// <param name="formationid"></param>
    /// <returns></returns>
    public int AllSupportArmy(int formationid)
    {
        int num = 0;
        if (_SupportArmy.Count == 0)
        {
            return 0;
        }
        // Sums arg3 of every entry whose arg1 equals the formation id; e.g. entries (3, x, 40) and
        // (3, y, 25) give 65 for formation 3.
        foreach (PBArg3 oneship in _SupportArmy)
        {
            if (oneship.arg1 == formationid)
            {
                num += oneship.arg3;
            }
        }
        return num;
    }
    /// <summary>
    /// 来援舰队
    /// </summary>
    /// <param name="info"></param>
    public void GetSupportArmy(S2CReinforcements info)
    {
    }
    /// <summary>
    /// 增援上限
    /// </summary>
    /// <param name="thisAirCraftCarrier"></param>
    /// <returns></returns>
    public int GetReinforceALlNum(S2CAirCraftCarrier thisAirCraftCarrier)
    {
        // The carrier is only checked for null; the limit is the reinforce-limit boost total times
        // 6, so a boost total of 500 gives 3000.
        if (thisAirCraftCarrier == null)
        {
            return 0;
        }
        int Darr = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.BOOST_REINFORCE_LIMIT);
        return Darr * 6;
    }
    /// <summary>
    /// 集结上限
    /// </summary>
    /// <param name="thisAirCraftCarrier"></param>
    /// <returns></returns>
    public int GetRallyCapacity(S2CAirCraftCarrier thisAirCraftCarrier)
    {
        // Same shape as GetReinforceALlNum with the rally-capacity boost: null gives 0, otherwise
        // the boost total times 6.
        if (thisAirCraftCarrier == null)
        {
            return 0;
        }
        int Darr = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.BOOST_RALLY_CAPACITY);
        return Darr * 6;
    }
    /// <summary>
    /// 判读该刷新该部队了么
    /// </summary>
    /// <param name="info"></param>
    public void JudgeIfClearSupportArmy(PBMarchInfo info)
    {
        // Clears support only for the player's own rally attack or rally defence marches whose
        // state is neither RALLY_MARCH nor RALLY_MARCH_FORWARD.
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            if (info.marchType == (int)MarchType.RALLY_ATTACK || info.marchType == (int)MarchType.RALLY_DEFENCE || info.marchType == (int)MarchType.RALLY_DEFENCE_KING_CITY)
            {
                if (info.state != (int)PBMarchStateType.RALLY_MARCH && info.state != (int)PBMarchStateType.RALLY_MARCH_FORWARD)
                {
                    ClearSupportArmy();
                }
            }
        }
    }
    /// <summary>
    /// 清除援助部队
    /// </summary>
    public void ClearSupportArmy()
    {
        _SupportArmy.Clear();
        Game.S2CGetSupportArmy();
    }
    /// <summary>
    /// 获得集结援军总数
    /// </summary>
    /// <param name="info"></param>
    public void GetAllRallyHelpers(PBArg3List info)
    {
        // Full refresh: previous entries are dropped before the new ones are added, unlike
        // GetRallyHelpers, which only appends.
        _SupportArmy.Clear();
        _SupportArmy.AddRange(info.args);
        Game.S2CGetSupportArmy();
    }
    /// <summary>
    /// 获得集结援军部
    /// </summary>
    /// <param name="info"></param>
    public void GetRallyHelpers(PBArg3List info)
    {
        // Appends without checking for existing entries; AllSupportArmy sums whatever is present.
        _SupportArmy.AddRange(info.args);
        Game.S2CGetSupportArmy();
    }
    #endregion
    #region 设置
    /// <summary>
    /// 收到警备舰队id
    /// </summary>
    /// <param name="id"></param>
    public void InitAlertFormation(int id)
    {
        // The id is stored first, then the carrier list is re-sorted and listeners are notified.
        AlertFormationID = id;
        Game.CVMgr.SortCVList();
        Game.S2CGetAlertFormation();
        LittleLoading.Close();
    }
    /// <summary>
    /// 收到出征标记
    /// </summary>
    /// <param name="id"></param>
    public void InitGoAllOut(int id)
    {
        GoAllOut = id;
        Game.S2CGetGoAllOut();
        LittleLoading.Close();
    }
    /// <summary>
    /// 向你发起进攻通知标记
    /// </summary>
    /// <param name="id"></param>
    public void InitSomeoneAttackMe(int id)
    {
        // Only 1 sets the flag; any other value clears it.
        if (id == 1)
        {
            SomeoneAttackMe = true;
        }
        else
        {
            SomeoneAttackMe = false;
        }
    }
    /// <summary>
    /// 自动变阵标记
    /// </summary>
    /// <param name="id"></param>
    public void InitAutoDefence(int id)
    {
        AutoDefence = id;
        Game.S2CGetAutoDefence();
        LittleLoading.Close();
    }
    /// <summary>
    /// 换防舰队
    /// </summary>
    /// <param name="info"></param>
    public void InitAlertPrepare(PBIntMap info)
    {
        _PrepareList.Clear();
        _PrepareList.AddRange(info.entry);
        // AllPrepare is rebuilt from zero as the sum of entry values; e.g. entries (1, 100) and
        // (2, 50) give 150.
        AllPrepare = 0;
        foreach (PBIntKeyValue ship in info.entry)
        {
            AllPrepare += ship.value;
        }
        Game.S2CGetPrepareFormation();
    }
    /// <summary>
    /// 获得特定舰船驻军舰队数和备用兵数
    /// </summary>
    /// <returns></returns>
    public int GetPrepareAndFormationAtHomeByID(int ShipId)
    {
        // Starts from the prepare count for this ship, then adds its ships in formations whose
        // state is neither 4 nor 5.
        int Num = GetAllPrepare(ShipId);
        foreach (S2CWarShipFormation ships in _WarShipFormation)
        {
            if (ships.ship != null && ships.state != 5 && ships.state != 4)
            {
                foreach (S2CGridWarShip ship in ships.ship)
                {
                    if (ship.warShipId == ShipId)
                    {
                        Num += ship.num;
                    }
                }
            }
        }
        return Num;
    }
    /// <summary>
    /// 判断是否有警戒舰队 和该状态
    /// </summary>
    /// <returns></returns>
    public bool IfAlertFormationAtHome(int state = 0)
    {
        foreach (S2CWarShipFormation ships in _WarShipFormation)
        {
            // Only the formation matching AlertFormationID decides: with state 0 any state from 0
            // to 3 counts, otherwise the state must equal the argument; when no formation carries
            // that id the result is true.
            if (ships.formationId == AlertFormationID)
            {
                if (state == 0)
                {
                    if (ships.state == 0 || ships.state == 1 || ships.state == 2 || ships.state == 3)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (ships.state == state)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 判断是否有第二舰队 且在家
    /// </summary>
    /// <returns></returns>
    public bool IsSecondFormationAthome()
    {
        // Position 1 is the second lowest formation id, since the list is kept sorted by
        // SortByNUM; fewer than two formations gives false.
        if (_WarShipFormation.Count >= 2)
        {
            int state = _WarShipFormation[1].state;
            if (state == 0 || state == 1 || state == 2 || state == 3)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断是否有第一舰队 且在家
    /// </summary>
    /// <returns></returns>
    public bool IsFristFormationAthome()
    {
        // Position 0 holds the lowest formation id; an empty list gives false.
        if (_WarShipFormation.Count >= 1)
        {
            int state = _WarShipFormation[0].state;
            if (state == 0 || state == 1 || state == 2 || state == 3)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 根据舰队id获得Index
    /// </summary>
    /// <param name="formationid"></param>
    /// <returns></returns>
    public int GetIndexByFormationID(int formationid)
    {
        // Returns a 1-based position, e.g. 3 for the third formation; an unknown id also gives 1,
        // the same as the first formation.
        for (int i = 0; i < _WarShipFormation.Count; i++)
        {
            if (_WarShipFormation[i].formationId == formationid)
            {
                return i + 1;
            }
        }
        return 1;
    }
    /// <summary>
    /// 获得特定舰船备用兵数
    /// </summary>
    /// <returns></returns>
    public int GetAllPrepare(int ShipId = 0)
    {
        // ShipId 0 returns the cached sum from InitAlertPrepare.
        if (ShipId == 0)
        {
            return AllPrepare;
        }
        else
        {
            int Num = 0;
            foreach (S2CWarShipFormation ships in _WarShipFormation)
            {
                // Otherwise walks the alert formation's grids holding this ship and adds each
                // grid's prepare count; the result is 0 when the alert formation is not in the
                // list.
                if (ships.formationId == AlertFormationID)
                {
                    foreach (S2CGridWarShip ship in ships.ship)
                    {
                        if (ship.warShipId == ShipId)
                        {
                            Num += GetPrepareByGrid(ship.gridId);
                        }
                    }
                    return Num;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 根据格子获得计划
    /// </summary>
    /// <param name="grid"></param>
    /// <returns></returns>
    private int GetPrepareByGrid(int grid)
    {
        // The first pair with this grid key wins; 0 when the grid has none.
        foreach (PBIntKeyValue ship in _PrepareList)
        {
            if (ship.key == grid)
            {
                return ship.value;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获得出征开关
    /// </summary>
    /// <returns></returns>
    public bool GetGoAllOut()
    {
        if (GoAllOut == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获得自动变阵开关
    /// </summary>
    /// <returns></returns>
    public bool GetAutoDrfence()
    {
        if (AutoDefence == 1)
        {
            return true;
        }
        return false;
    }
    #endregion
    public string GetqualityIcon(int quality)
    {
        // Qualities 1 to 5 map to the D up to S icon names; any other value returns an empty
        // string.
        string icon = string.Empty;
        switch (quality)
        {
            case 1:
                icon = "TY-pinzhi_D";
                break;
            case 2:
                icon = "TY-pinzhi_C";
                break;
            case 3:
                icon = "TY-pinzhi_B";
                break;
            case 4:
                icon = "TY-pinzhi_A";
                break;
            case 5:
                icon = "TY-pinzhi_S";
                break;
        }
        return icon;
    }
    public UnityEngine.Texture GetqualityBg(int quality)
    {
        UnityEngine.Texture tex =  null;
        // Only qualities 2 to 5 load a texture; quality 1 and any other value return null.
        switch (quality)
        {
            case 2:
                tex = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY-hangmupinzhidi_lv", true, true, true);
                break;
            case 3:
                tex = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY-hangmupinzhidi_lan", true, true, true);
                break;
            case 4:
                tex = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY-hangmupinzhidi_zi", true, true, true);
                break;
            case 5:
                tex = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY-hangmupinzhidi_jin", true, true, true);
                break;
        }
        return tex;
    }
    public UnityEngine.Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 1:
                return ColorD;
            case 2:
                return ColorC;
            case 3:
                return ColorB;
            case 4:
                return ColorA;
            case 5:
                return ColorS;
            default:
                return ColorNull;
        }
    }
    public void GetState(int state, int formationid, UILabel label)
    {
        // For the alert formation in state 1 or 2 the text depends on DockUI.IsFristPeaceTime,
        // 2123 in green or 2124 in orange, and the switch below is skipped.
        if (formationid == AlertFormationID)//警备舰队
        {
            if (state == 2 || state == 1)
            {
                if (DockUI.IsFristPeaceTime)
                {
                    label.text = ExlDataMgr.GetText(2123);
                    label.color = new UnityEngine.Color(0.14901961f, 0.7058824f, 0.2f);
                }
                else
                {
                    label.text = ExlDataMgr.GetText(2124);
                    label.color = new UnityEngine.Color(0.99607843f, 0.41568628f, 0.03137255f);
                }
                return;
            }
        }
        // States outside 0 to 5 leave the label's text and colour unchanged.
        switch (state)
        {
            case 0://备用舰队
                label.text = ExlDataMgr.GetText(2125);
                label.color = UnityEngine.Color.white;
                break;
            case 1:
            case 2://警备
                label.text = ExlDataMgr.GetText(2123);
                label.color = new UnityEngine.Color(0.14901961f, 0.7058824f, 0.2f);
                break;
            case 3:
                label.text = ExlDataMgr.GetText(2126);
                label.color = new UnityEngine.Color(0.99607843f, 0.75686276f, 0.03137255f);
                break;
            case 4:
                label.text = ExlDataMgr.GetText(2127);
                label.color = new UnityEngine.Color(0.019607844f, 0.6039216f, 0.8745098f);
                break;
            case 5:
                label.text = ExlDataMgr.GetText(2128);
                label.color = new UnityEngine.Color(1, 0.84705883f, 0.3882353f);
                break;
        }
    }
    /// <summary>
    /// 根据舰队id排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int SortByNUM(S2CWarShipFormation a, S2CWarShipFormation b)
    {
        // Ascending by formationId: a with 3 and b with 7 returns -1, so 3 sorts first; equal ids
        // return 0.
        if (a.formationId > b.formationId)
        {
            return 1;
        }
        else if (b.formationId > a.formationId)
        {
            return -1;
        }
        return 0;
    }
}
