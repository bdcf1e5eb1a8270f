/*
 * Fills one row of an NGUI list with an alliance member's troop group: an embassy march, a defence
 * formation, its prepared (unstationed) troops, a supported march or a world-wonder garrison. Each
 * Init method adds up the counts from the message, writes the total to TroopNum and calls a
 * ShowGirdInfo overload. That overload fills the ship slots by matching each GridID label's
 * integer text against slot keys. If the carrier id has a row in the CVData table, it grows the
 * widget from 286 to 488 and fills the carrier and plane slots. Update raises carrier HP once per
 * second while the defender path has turned regeneration on, and the click handlers send requests
 * using the MarchId an Init stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallRallyItemList : MonoBehaviour
{
    /// <summary>
    /// Arrow sprite that OnClickOpenSprite flips between two sprite names on each click.
    /// </summary>
    public UISprite OpenSprite;
    public UITexture RankIcon;
    public UILabel Name;
    public UILabel TroopNum;
    [HideInInspector]
    public int AllShipsNum = 0;//伤兵数量
    [HideInInspector]
    public int PrepareNum = 0;//准备数量
    [HideInInspector]
    public bool ContainAC = false;

    /// <summary>
    /// Read by the send-home and go-home click handlers, so an Init that stores it must run before
    /// those buttons are used.
    /// </summary>
    private int MarchId;
    /// <summary>
    /// Set to 1 only by InitWorldWonderList.
    /// </summary>
    private int MarchTypeId;//0：行军先锋，联盟单纯战斗，1：世界奇观占领
    /// <summary>
    /// Compared with the client's role id in ClickWonderTroopsGoHome to decide whether a
    /// confirmation dialog is shown first.
    /// </summary>
    private long OccupyRoleId;
    /// <summary>
    /// Regeneration state, set only in the defender ShowGirdInfo and cleared by ResetBlood when the
    /// bar reaches full.
    /// </summary>
    private bool isAutoAddBlood;
    /// <summary>
    /// Seconds left until the next regeneration tick; starts at 0 so the first tick fires on the
    /// first enabled frame.
    /// </summary>
    private float CountDown = 0f;
    private int CurrentHP;
    private int AllHP;
    /// <summary>
    /// Colour for counts in prepare mode; a carrier row turns TroopNum and GridNum white instead.
    /// </summary>
    private Color Green = new Color(69f / 255f, 247f / 255f, 46f / 255f);
    //舰船外形
    public UIWidget Widget;
    /// <summary>
    /// GridIcon, ShipsDes, GridBG, GridNum and GridID are parallel arrays indexed by the same slot
    /// i, and each must have at least GridID.Length entries.
    /// </summary>
    public UITexture[] GridIcon;//合金头像
    public ShiporAirDes[] ShipsDes;//合金描述
    public UISprite[] GridBG;//合金背景
    public UILabel[] GridNum;//合金数量
    /// <summary>
    /// Each label's text is parsed with int.Parse and compared to slot keys, so it must hold an
    /// integer.
    /// </summary>
    public UILabel[] GridID;//位置id
    //航母外形
    public GameObject BaseObj;
    public UILabel AircraftMame;
    public UITexture ACIcon;
    //飞机信息
    public UISprite AircraftQuality;
    public UISprite CVPinZhiDi;//航母小点的背底
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;
    public UISlider BoodSider;
    public UISprite ForeGround;
    /// <summary>
    /// The plane arrays are indexed by the plane's gridId minus one, so gridId 1 maps to index 0
    /// and each array needs an entry for every gridId the server sends.
    /// </summary>
    public UITexture[] planeIcon;//飞机头像数组
    public ShiporAirDes[] planeDes;//飞机英文名称
    public GameObject[] NoplaneIcon;//飞机标志
    public UILabel[] planeNum;//飞机等级
    public UISprite[] QualityBg;//飞机底
    public GameObject[] NumBg;//数字底
    public UISprite[] Quality;//飞机品质

    /// <summary>
    /// 下拉 与 回弹 的效果
    /// </summary>
    private bool bol = true;

    /// <summary>
    /// Empty; all setup happens in the Init methods, which callers invoke after instantiating the
    /// row.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// When regeneration is on, ResetBlood runs on the first frame and then about once per second.
    /// For example, with CountDown at 1, frames adding up to one second of real-time delta bring it
    /// to 0 or below, and the next frame resets it to 1 and adds HP.
    /// </summary>
    void Update()
    {
        if (isAutoAddBlood)
        {
            if (CountDown <= 0)
            {
                CountDown = 1f;
                ResetBlood();
            }
            else
            {
                CountDown -= RealTime.deltaTime;
            }
        }
    }

    private void ResetBlood()
    {
        // Adds the config value parsed as an int on every tick and recomputes the fraction.
        // Example: AllHP 1000, CurrentHP 900, increment 50 gives 0.95, then 1.0 on the next tick,
        // which stops regeneration. CurrentHP itself is not capped at AllHP.
        CurrentHP += int.Parse(ExlField_GameConfig.GetArg1(73));//动态加载数据表读取
        BoodSider.value = (float)CurrentHP / (float)AllHP;
        if (BoodSider.value >= 1f)
        {
            isAutoAddBlood = false;//可以用来改变颜色
            // Once full, the bar switches to this sprite; the defender path may have set a
            // different sprite for state 3.
            ForeGround.spriteName = "MT-hangmuxuetiao_lv";
        }
    }

    /// <summary>
    /// 点击遣送回家按钮
    /// </summary>
    private void ClickSendHomeBtn()
    {
        // Unlike the wonder handlers, no loading overlay is opened before this request.
        GameSendMsg.EmbassySendOneHome(MarchId);
    }

    /// <summary>
    /// 通过roleid获取联盟头像，名称
    /// </summary>
    /// <param name="roleId"></param>
    private void AllianceMember(long roleId)
    {
        // Linear scan of the client's own alliance list. The first member with a matching role_id
        // sets the name to "(TAG) Name" and overrides the rank icon. If no member matches, Name is
        // left unchanged and RankIcon keeps whatever the caller set.
        foreach (var member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == roleId)
            {
                Name.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ") " + member.role_name;
                AllianceUI.SelectRankIcon(RankIcon, member.rank);
                break;
            }
        }
    }

    /// <summary>
    /// 初始化大使馆列表
    /// </summary>
    /// <param name="march"></param>
    /// <param name="mCount"></param>
    /// <param name="index"></param>
    public void InitEmbassyList(net_pb.PBMarchInfo march, List<net_pb.PBIntKeyValue> mCount, int index = 0, net_pb.S2CAllianceMarches marches = null)
    {
        // The MarchId is stored here so the send-home button knows which march to return.
        MarchId = march.marchId;

        // Sets the rank from the march first, so a member missing from the alliance list still
        // shows a rank icon.
        AllianceUI.SelectRankIcon(RankIcon, march.originAllianceRank);
        AllianceMember(march.roleId);
        int num = 0;
        // Sums every troop value. Example: values 100 and 2500 give 2600, which is formatted
        // before display.
        foreach (var troop in march.troop)
        {
            num = num + troop.value;
        }
        // An airCraftId of 0 or below means no carrier, and the total gets a "+ " prefix; with a
        // carrier the plain number is shown.
        if (march.airCraftId <= 0)
        {
            TroopNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(num);//没有航母时，显示加号
        }
        else
        {
            TroopNum.text = GameCoinUtil.ToQianFenHaoString(num);
        }
        AllShipsNum = num;
        ShowGirdInfo(march, mCount);
    }

    /// <summary>
    /// 防守列表里的赋值
    /// </summary>
    /// <param name="defencer"></param>
    public void InitDefender(net_pb.S2CDefendWarshipFormation Defencer)
    {

        // Defender totals come from each ship's num rather than troop pairs, and are shown without
        // a prefix.
        AllianceMember(Defencer.roleId);
        int num = 0;
        foreach (var ship in Defencer.defendWarShipFormation.ship)
        {
            num += ship.num;
        }
        TroopNum.text = GameCoinUtil.ToQianFenHaoString(num);
        AllShipsNum = num;
        ShowGirdInfo(Defencer);
    }

    /// <summary>
    /// 解除驻守列表里的赋值
    /// </summary>
    /// <param name="Defencer"></param>
    public void InitPrepare(net_pb.S2CDefendWarshipFormation Defencer)
    {
        // Shows prepare totals in green with a "+ ". The Isprepare overload returns before the
        // carrier section, so this mode never expands the row or fills plane slots.
        AllianceMember(Defencer.roleId);
        int num = 0;
        foreach (var prepare in Defencer.prepare)
        {
            num += prepare.value;
        }
        TroopNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(num);
        TroopNum.color = Green;
        PrepareNum = num;
        ShowGirdInfo(Defencer, true);
    }

    /// <summary>
    /// 支援联盟成员的列表赋值
    /// </summary>
    /// <param name="march"></param>
    public void InitSupportedMarch(net_pb.PBMarchInfo march)
    {
        // Same counting as InitEmbassyList but without the extra count list; the grid numbers come
        // from march.troop.
        MarchId = march.marchId;
        AllianceUI.SelectRankIcon(RankIcon, march.originAllianceRank);
        AllianceMember(march.roleId);
        int num = 0;
        foreach (var troop in march.troop)
        {
            num = num + troop.value;
        }
        if (march.airCraftId <= 0)
        {
            TroopNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(num);//没有航母时，显示加号
        }
        else
        {
            TroopNum.text = GameCoinUtil.ToQianFenHaoString(num);
        }
        AllShipsNum = num;
        ShowGirdInfo(march);
    }

    /// <summary>
    /// 点击遣送回家
    /// </summary>
    private void ClickWonderTroopsSendHome()
    {
        // Opens a 10-second loading overlay before sending, the same as both go-home paths.
        LittleLoading.Open(10.0f);
        GameSendMsg.C2SWonderSendHome(MarchId);
    }

    /// <summary>
    /// 点击撤退按钮
    /// </summary>
    private void ClickWonderTroopsGoHome()
    {
        // Only when the client is the occupier is a confirmation dialog shown, and the request is
        // sent only from its confirm callback. If the UI camera's object is null, nothing is sent
        // at all.
        if (OccupyRoleId == Game.Instance.ClientRoleInfo.role_id)
        {
            MessageCase mess = new MessageCase();
            // Finds the camera rendering the "MyUI" layer and uses its GameObject as the parent
            // for the dialog.
            GameObject UIRoot = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject; //当前相机的物体就是UIRoot
            if (UIRoot != null)
            {
                mess.Show(ExlDataMgr.GetText(1578), UIRoot, delegate(object mark)
                {
                    LittleLoading.Open(10.0f);
                    GameSendMsg.C2SMarchGoHome(MarchId);
                }, null, null, null, string.Empty, 0);//系统提示
            }
        }
        else
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SMarchGoHome(MarchId);
        }
    }

    /// <summary>
    /// MarchId：行军ID
    /// RoleId：角色ID
    /// RoleName：角色名称
    /// RankIcon：联盟成员的头像
    /// RankName：联盟成员名字
    /// TroopNum：兵力数量，显示伤兵数量
    /// CollectTime：采集时间
    /// CollectRes：获得资源
    /// CollectType：采集类型 ；1石油，2铝合金矿
    /// EndTime：时间
    /// </summary>
    /// <param name="march"></param>
    /// <param name="occupyRoleId">行军角色id</param>
    public void InitWorldWonderList(net_pb.PBMarchInfo march, long occupyRoleId)
    {
        // Stores the type, the occupier and the march id for the click handlers. Unlike the other
        // Init methods, it does not fill TroopNum or the grid.
        MarchTypeId = 1;
        OccupyRoleId = occupyRoleId;

        MarchId = march.marchId;
        AllianceMember(march.roleId);
        if (occupyRoleId == Game.Instance.ClientRoleInfo.role_id)
        {//该联盟角色正在占有
        }
        if (march.roleId == Game.Instance.ClientRoleInfo.role_id)
        {//在当前玩家联盟中
        }
    }
    /// <summary>
    /// 下拉 与 回弹 的效果
    /// </summary>
    public void EmbassyListFinish()
    {
        // Flips the flag on every call.
        bol = !bol;
    }

    /// <summary>
    /// 显示格子里面的信息（将领，伤兵）
    /// </summary>
    /// <param name="march"></param>
    /// <param name="mCount"></param>
    private void ShowGirdInfo(net_pb.PBMarchInfo march, List<net_pb.PBIntKeyValue> mCount = null)
    {
        // For each slot, the ship loop loads the name, icon and background for any ship whose key
        // equals the slot id. The troop loop then resets the count to "0" and breaks on the first
        // key match, leaving either the matched value or "0". If march.troop is empty, GridNum
        // keeps its previous text.
        for (int i = 0; i < GridID.Length; i++)
        {
            foreach (var ship in march.ship)
            {
                if (int.Parse(GridID[i].text) == ship.key)
                {
                    ShipsDes[i].des = ExlField_Ship.GetShipName(ship.value);
                    string strPath = ExlField_Ship.GetShipIcon(ship.value); ;
                    GridIcon[i].mainTexture = GameAssetCache.LoadTexture(strPath, true, true, true);

                    SetShipBg(ship.value, GridBG[i]);//舰船背景底色设置//求MOD运算
                }
            }
            foreach (var troop in march.troop)
            {//显示伤兵数量
                GridNum[i].text = "0";
                if (int.Parse(GridID[i].text) == troop.key)
                {
                    GridNum[i].text = troop.value.ToString();
                    break;
                }
            }
        }

        //航母相关
        ExlRow ACList = ExlDataMgr.CVData.GetRowById(march.airCraftId);

        // Collapses the row before the carrier lookup, so a march without a carrier row ends at
        // the small height.
        BaseObj.SetActive(false);
        Widget.height = 286;//小高度
        if (ACList != null)
        {
            //血量相关初始化
            BoodSider.value = (float)march.currentHp / (float)ExlField_CVData.GetHpRealValue(march.airCraftId, march.level);
            for (int i = 0; i < GridID.Length; i++)
            {
                // A carrier row turns all counts white, replacing the green used in prepare mode.
                GridNum[i].color = Color.white;
            }
            TroopNum.color = Color.white;

            //航母相关初始化
            BaseObj.SetActive(true);
            ContainAC = true;
            Widget.height = 488;//大高度
            AircraftMame.text = ExlDataMgr.GetTranslation(ACList.GetRowField(ExlField_CVData.CVName).ToString()) + " " + ExlDataMgr.GetText(2000051) + march.level;//+等级
            AircraftMame.color = Game.DockMgr.GetQualityColor((int)ACList.GetRowField(ExlField_CVData.CVQuality));
            string strResPath = ACList.GetRowField(ExlField_CVData.BodyRes).ToString();
            ACIcon.mainTexture = GameAssetCache.LoadTexture(strResPath, true, true, true);
            int lv = (int)ACList.GetRowField(ExlField_CVData.CVQuality);
            // The quality sprite name is assigned while its object stays hidden. SetLv then
            // colours the quality dots from the same CVQuality value.
            AircraftQuality.gameObject.SetActive(false);
            AircraftQuality.spriteName = Game.DockMgr.GetqualityIcon(lv);//航母品质
            SetLv(lv);//航母品质的点点初始化

            //飞机相关初始化
            foreach (var info in march.plane)
            {
                // Each plane's gridId is 1-based and selects which plane slot is filled.
                int InfoId = info.info.plane_id;
                ExlRow PlaneInfo=ExlDataMgr.AirPlane.GetRowById(InfoId);
                if (PlaneInfo != null)
                {
                    NumBg[info.gridId - 1].SetActive(true);
                    planeNum[info.gridId - 1].gameObject.SetActive(true);
                    Quality[info.gridId - 1].gameObject.SetActive(true);

                    // Loads the texture from Resources, sizes it to its natural pixel size, and
                    // then scales that size to 0.45.
                    planeIcon[info.gridId - 1].mainTexture = Resources.Load(ExlField_AirPlane.GetRes((int)PlaneInfo.GetRowField(ExlField_AirPlane.PlaneID))) as Texture;//飞机资源的初始化
                    planeIcon[info.gridId - 1].MakePixelPerfect();
                    planeIcon[info.gridId - 1].gameObject.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);//飞机小点的初始化
                    planeDes[info.gridId - 1].des = ExlDataMgr.GetTranslation(PlaneInfo.GetRowField(ExlField_AirPlane.PlaneName).ToString());


                    int quality = (int)PlaneInfo.GetRowField(ExlField_AirPlane.PlaneQuality);
                    QualityBg[info.gridId - 1].color = AirItemList.GetqualityLineIcon(quality);
                    Quality[info.gridId - 1].spriteName = Game.DockMgr.GetqualityIcon(quality);//飞机的品质设置

                    NoplaneIcon[info.gridId - 1].SetActive(false);
                    planeNum[info.gridId - 1].text = ExlDataMgr.GetText(2000173) + info.info.level;//级数

                }
                else
                {
                    // A plane id with no AirPlane row clears its slot: the placeholder is shown
                    // and the number, quality and background parts are hidden.
                    NoplaneIcon[info.gridId - 1].SetActive(true);//清空格子里的飞机
                    NumBg[info.gridId - 1].SetActive(false);
                    QualityBg[info.gridId - 1].gameObject.SetActive(false);
                    planeNum[info.gridId - 1].gameObject.SetActive(false);
                    Quality[info.gridId - 1].gameObject.SetActive(false);
                    QualityBg[info.gridId - 1].color = Color.white;

                }
            }
        }
    }

    /// <summary>
    /// 展示格子里面信息
    /// </summary>
    /// <param name="Defencer"></param>
    /// <param name="Isprepare"></param>
    private void ShowGirdInfo(net_pb.S2CDefendWarshipFormation Defencer, bool Isprepare = false)
    {
        // In prepare mode each slot starts at "0" in green. When a ship's gridId matches the slot
        // id, its visuals are loaded and its count is taken from the prepare entry with the same
        // key.
        if (Isprepare)
        {
            BaseObj.SetActive(false);
            Widget.height = 286;//小高度

            for (int i = 0; i < GridID.Length; i++)//移除驻守简易显示舰船ID
            {
                GridNum[i].text = "0";
                GridNum[i].color = Green;
                foreach (var ship in Defencer.defendWarShipFormation.ship)
                {
                    if (int.Parse(GridID[i].text) == ship.gridId)
                    {
                        ShipsDes[i].des = ExlField_Ship.GetShipName(ship.warShipId);
                        string strPath = ExlField_Ship.GetShipIcon(ship.warShipId);
                        GridIcon[i].mainTexture = GameAssetCache.LoadTexture(strPath, true, true, true);
                        SetShipBg(ship.warShipId, GridBG[i]);

                        foreach (var prepare in Defencer.prepare)
                        {
                            if (prepare.key == ship.gridId)
                            {
                                GridNum[i].text = prepare.value.ToString();
                                break;
                            }
                        }
                    }
                }
            }
            // Returns before the carrier section, so prepare rows always stay at height 286.
            return;
        }
        else
        {
            //显示防守数
            for (int i = 0; i < GridID.Length; i++)
            {
                // Shows the ship's own num for each matched slot; slots without a matching ship
                // stay "0".
                GridNum[i].text = "0";
                foreach (var ship in Defencer.defendWarShipFormation.ship)
                {
                    if (int.Parse(GridID[i].text) == ship.gridId)
                    {
                        ShipsDes[i].des = ExlField_Ship.GetShipName(ship.warShipId);
                        string strPath = ExlField_Ship.GetShipIcon(ship.warShipId);
                        GridIcon[i].mainTexture = GameAssetCache.LoadTexture(strPath, true, true, true);
                        SetShipBg(ship.warShipId, GridBG[i]);
                        GridNum[i].text = ship.num.ToString();
                    }
                }
            }
            // State 3 switches the bar foreground here, before the carrier section runs.
            if (Defencer.defendWarShipFormation.state == 3)
            {
                ForeGround.spriteName = "MT-hangmuxuetiao";
            }
        }

        //航母相关
        ExlRow ACList = ExlDataMgr.CVData.GetRowById(Defencer.aircraftCarrier.infoId);

        BaseObj.SetActive(false);
        Widget.height = 286;//小高度
        if (ACList != null)
        {
            // If the carrier is under full HP and the formation state is 2 or 3, regeneration is
            // seeded with the current HP and the real maximum. Update then ticks it up through
            // ResetBlood.
            BoodSider.value = (float)Defencer.aircraftCarrier.currentHp / (float)ExlField_CVData.GetHpRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level);
            if (BoodSider.value < 1f)
            {//当航母没有满血时
                if (Defencer.defendWarShipFormation.state == 2 || Defencer.defendWarShipFormation.state == 3)
                {
                    isAutoAddBlood = true;
                    CurrentHP = Defencer.aircraftCarrier.currentHp;
                    AllHP = ExlField_CVData.GetHpRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level);
                }
            }
            for (int i = 0; i < GridID.Length; i++)
            {
                GridNum[i].color = Color.white;
            }
            TroopNum.color = Color.white;
            BaseObj.SetActive(true);
            ContainAC = true;
            Widget.height = 488;//大高度
            AircraftMame.text = ExlDataMgr.GetTranslation(ACList.GetRowField(ExlField_CVData.CVName).ToString()) + " " + ExlDataMgr.GetText(2000051) + Defencer.aircraftCarrier.level;
            AircraftMame.color = Game.DockMgr.GetQualityColor((int)ACList.GetRowField(ExlField_CVData.CVQuality));
            string strResPath = ACList.GetRowField(ExlField_CVData.BodyRes).ToString();
            ACIcon.mainTexture = GameAssetCache.LoadTexture(strResPath, true, true, true);

            int lv = (int)ACList.GetRowField(ExlField_CVData.CVQuality);
            AircraftQuality.gameObject.SetActive(false);
            AircraftQuality.spriteName = Game.DockMgr.GetqualityIcon(lv);
            SetLv(lv);

            // Same plane-slot fill as the march overload, but reading the carrier's battlePlane
            // list.
            foreach (var info in Defencer.aircraftCarrier.battlePlane)
            {
                int InfoId = info.info.plane_id;
                ExlRow PlaneInfo = ExlDataMgr.AirPlane.GetRowById(InfoId);
                if (PlaneInfo != null)
                {
                    NumBg[info.gridId - 1].SetActive(true);
                    planeNum[info.gridId - 1].gameObject.SetActive(true);
                    Quality[info.gridId - 1].gameObject.SetActive(true);

                    planeIcon[info.gridId - 1].mainTexture = Resources.Load(ExlField_AirPlane.GetRes((int)PlaneInfo.GetRowField(ExlField_AirPlane.PlaneID))) as Texture;
                    planeIcon[info.gridId - 1].MakePixelPerfect();
                    planeIcon[info.gridId - 1].gameObject.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                    planeDes[info.gridId - 1].des = ExlDataMgr.GetTranslation(PlaneInfo.GetRowField(ExlField_AirPlane.PlaneName).ToString());



                    int quality = (int)PlaneInfo.GetRowField(ExlField_AirPlane.PlaneQuality);
                    QualityBg[info.gridId - 1].color = AirItemList.GetqualityLineIcon(quality);
                    Quality[info.gridId - 1].spriteName = Game.DockMgr.GetqualityIcon(quality);

                    NoplaneIcon[info.gridId - 1].SetActive(false);
                    planeNum[info.gridId - 1].text = ExlDataMgr.GetText(2000173) + info.info.level;//级数

                }
                else
                {
                    // Clears the slot when the plane id has no AirPlane row; here QualityBg is
                    // recoloured but stays active.
                    NoplaneIcon[info.gridId - 1].SetActive(true);
                    NumBg[info.gridId - 1].SetActive(false);
                    planeNum[info.gridId - 1].gameObject.SetActive(false);
                    Quality[info.gridId - 1].gameObject.SetActive(false);
                    QualityBg[info.gridId - 1].color = Color.white;

                }
            }
        }
    }

    /// <summary>
    /// 设置舰船背底色（ShipDes.xls（id=3））
    /// </summary>
    /// <param name="ShipId">舰船Id</param>
    /// <param name="sprite">显示图片</param>
    private void SetShipBg(int ShipId, UISprite sprite)
    {
        // The ship id modulo 3 picks one of three background sprites. Example: 9 gives 0 (first),
        // 7 gives 1 (second), 8 gives 2 (else branch). A negative id has a negative remainder in
        // C#, so it also lands in the else branch.
        if (ShipId % 3 == 0)
        {
            sprite.spriteName = "TY-zhanjianzhanshidi_lan"; //舰船背景，根据不同的比余值来显示不同的底色
        }
        else if (ShipId % 3 == 1)
        {
            sprite.spriteName = "TY-zhanjianzhanshidi_hong"; //舰船背景，根据不同的比余值来显示不同的底色
        }
        else
        {
            sprite.spriteName = "TY-zhanjianzhanshidi_lv"; //舰船背景，根据不同的比余值来显示不同的底色
        }
    }

    /// <summary>
    /// 根据航母的等级来改变航母背景颜色
    /// </summary>
    /// <param name="lv"></param>
    private void SetLv(int lv)
    {
        // Only values 2 to 5 change the three colours. Any other quality leaves the colours from
        // an earlier call or from the prefab.
        if (lv == 2)
        {
            CVPinZhiDi.color = new Color(44f / 255, 77f / 255, 32f / 255);
            CVPinZhiBgXiao1.color = new Color(34f / 255, 139f / 255, 0);
            CVPinZhiBgXiao2.color = new Color(34f / 255, 139f / 255, 0);

        }
        if (lv == 3)
        {
            CVPinZhiDi.color = new Color(38f / 255, 68f / 255, 96f / 255);
            CVPinZhiBgXiao1.color = new Color(44f / 255, 128f / 255, 204f / 255);
            CVPinZhiBgXiao2.color = new Color(44f / 255, 128f / 255, 204f / 255);
        }
        if (lv == 4)
        {
            CVPinZhiDi.color = new Color(95f / 255, 53f / 255, 94f / 255);
            CVPinZhiBgXiao1.color = new Color(1, 0, 237f / 255);
            CVPinZhiBgXiao2.color = new Color(1, 0, 237f / 255);
        }
        if (lv == 5)
        {
            CVPinZhiDi.color = new Color(84f / 255, 63f / 255, 25f / 255);
            CVPinZhiBgXiao1.color = new Color(1, 126f / 255, 9f / 255);
            CVPinZhiBgXiao2.color = new Color(1, 126f / 255, 9f / 255);
        }
    }

    public void OnClickOpenSprite()
    {
        // Any sprite name other than this one, including the initial one, switches to
        // "TY-ANxiala_xia" on click.
        if (OpenSprite.spriteName == "TY-ANxiala_xia")
        {
            OpenSprite.spriteName = "TY-ANxiala_shang";
        }
        else
        {
            OpenSprite.spriteName = "TY-ANxiala_xia";
        }
    }
}
