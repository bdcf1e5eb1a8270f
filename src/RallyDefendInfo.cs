/*
 * Drives the panel for sending ships either into an alliance rally (type 0) or as reinforcement to
 * an ally (type 1). Init stores the march, the defend formation and the other marches, then labels
 * the target. It also fills each WorldsupportShip slot whose GridID matches a grid in the march or
 * formation, capping it through GetMax. InitNums totals the chosen counts for the power label and
 * the OK button, then calls ShowTime, which derives travel time from the slowest chosen ship type.
 * ClickAutoAdd spreads the player's available ships across the slots. ClickAddOK builds the troop
 * list and either sends the march or opens a confirmation whose OK runs CancleProtect or
 * ClickReinforceBtnForPirate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RallyDefendInfo : ComponentBase {

    public UILabel TypeTitleLabel; //军队类型
    public UILabel RallyLabCount; //战力
    public UILabel TimeLab;
    public UILabel NameLab; //集结人姓名
    public UILabel PosLab; //坐标
    public UIButton OkBtn;
    public UITexture TypeIcon;//战争类型Icon

    private GameObject DockSelectShipPrefab;

    /// <summary>
    /// Set in Awake to the most recently awakened instance so other code can reach the open panel
    /// statically; nothing here clears it.
    /// </summary>
    public static RallyDefendInfo CB;
    /// <summary>
    /// Built by Init as colour tags, a {0} placeholder and the total capacity; InitNums fills {0},
    /// so Init must run before InitNums.
    /// </summary>
    private string RallyLabCountBack; //与加入集结战力显示使用背景
    /// <summary>
    /// Added to the chosen ship total in InitNums, so the label shows the rally's existing power
    /// plus this player's selection.
    /// </summary>
    private int JoinRallyLab;//加入军队的战力(只是显示功能，所以是int类型没事)

    /// <summary>
    /// ClickAutoAdd treats All as the most a slot can take and Count as the amount chosen; InitNums
    /// and ShowTime read Count.
    /// </summary>
    public WorldsupportShip[] Ships;

    /// <summary>
    /// Set by Init; most branches test == 1 for the reinforce path, while Init's name and title
    /// labels test == 0.
    /// </summary>
    private int HallType; //0 攻击战争  1 防御战争

    /// <summary>
    /// Scratch map reused by ClickAutoAdd for one ship type at a time, from GridID to slot; it is
    /// cleared per type and shrinks as slots are emptied.
    /// </summary>
    private Dictionary<int, WorldsupportShip> tempships = new Dictionary<int, WorldsupportShip>();
    /// <summary>
    /// May be null because Init's allmarch defaults to null; GetMax then skips the subtraction of
    /// other marches.
    /// </summary>
    List<net_pb.PBMarchInfo> AllMarch = new List<net_pb.PBMarchInfo>();
    net_pb.PBMarchInfo march = new net_pb.PBMarchInfo();

    net_pb.S2CDefendWarshipFormation Defencer = new net_pb.S2CDefendWarshipFormation();//防御军阵

    /// <summary>
    /// Filled by ClickAddOK and read later by CancleProtect and ClickReinforceBtnForPirate, so
    /// those callbacks send the selection as it was when OK was pressed.
    /// </summary>
    List<net_pb.PBArg3> troop = new List<net_pb.PBArg3>();

    /// <summary>
    /// Shortfall in ClickAutoAdd: how many ships of the current type must come out of otherwise
    /// full slots; it shrinks as emptied slots are dropped.
    /// </summary>
    private int Lessnum; //除数差距

    void Awake() {
        CB = this;
        DockSelectShipPrefab = GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectShip", false, true, true) as GameObject;
    }

    /// <summary>
    /// 初始化加入军队界面。
    /// </summary>
    /// <param name="march"> 军队行动信息。</param>
    /// <param name="Defencer">防御军阵。</param>
    /// <param name="mCount">已经是invaite的军队信息。</param>
    /// <param name="type">决定UI显示为进攻还是防御。 0是进攻,1是防御。</param>
    /// <param name="joinrally">当前本次集结已有的战力数值。</param>
    public void Init(net_pb.PBMarchInfo march, net_pb.S2CDefendWarshipFormation Defencer, List<net_pb.PBIntKeyValue> mCount, int type, int joinrally,List<net_pb.PBMarchInfo> allmarch = null) {
        // Stored before any GetMax call below, which reads it.
        AllMarch = allmarch;
        if (type == 0) {
            // Both branches use the local player's alliance tag; type 0 shows the march's hero
            // name, any other type the target role's name.
            NameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + march.heroName;
        }
        else
        {
            NameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + march.targetRoleName;
        }
        // Defaults to the march target; for reinforcement it is replaced below by the target
        // member's own point if that member is in the list.
        WorldUnit worldPos = World.TransformLandToUnit(march.target.x, march.target.y);

        // HallType and march must be stored before the slot loops, because GetMax reads both.
        HallType = type;
        this.march = march;
        this.Defencer = Defencer;
        if (HallType == 1) {
            //寻找被支援玩家的位置
            foreach (var member in Game.AlliancesMgr.AllianceInfo.members) {
                if (member.role_id == this.march.targetRoleId) {
                    worldPos = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }
        WorldUnit viewUnit = World.TransformUnitToViewUnit(worldPos.x, worldPos.y);
        // The coordinates are converted to view units and wrapped in an underline tag.
        PosLab.text = "[u]X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
        // For example, a rallyTroopCapacity of 2000 gives 12000; the reinforce branch overwrites
        // it with targetReinforceTroopCapacity times six.
        int max = march.rallyTroopCapacity * 6;//每EX_DockShipType有6个格子
        JoinRallyLab = joinrally;
        if (HallType == 0) {
            TypeTitleLabel.text = ExlDataMgr.GetText(2806);
            TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-lianmenggongji");
            // For each slot, the march's ship entries are scanned (key = grid, value = ship id). A
            // matching slot gets that ship type, its cap from GetMax, and a chosen count of 0;
            // slots with no entry are left as they were.
            for (int i = 0; i < Ships.Length; i++) {
                foreach (net_pb.PBIntKeyValue temp in march.ship) {
                    if (Ships[i].GridID == temp.key) {
                        Ships[i].ShipId = temp.value;
                        Ships[i].InitShip(null, temp.value, this.GetMax(temp.key), this);
                        Ships[i].SetNum(0, false);
                    }
                }
            }
        }
        else {
            TypeTitleLabel.text =ExlDataMgr.GetText(2807);
            TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-zhanzhengfangyu");
            // With a null formation the slots are left untouched, although max below still
            // switches to the reinforce capacity.
            if (Defencer != null) {
                for (int i = 0; i < Ships.Length;i++ ) {
                    foreach (net_pb.S2CGridWarShip temp in Defencer.defendWarShipFormation.ship) {
                        if (Ships[i].GridID == temp.gridId) {
                            Ships[i].ShipId = temp.warShipId;
                            Ships[i].InitShip(null, temp.warShipId, this.GetMax(temp.gridId), this);
                            Ships[i].SetNum(0, false);
                        }
                    }
                }
            }
            max = march.targetReinforceTroopCapacity * 6;
        }
        // For example, max 12000 yields "[8EE8FF]{0}/[FFFFFF][8EE8FF]12000".
        RallyLabCountBack = "[8EE8FF]{0}/[FFFFFF][8EE8FF]" + max.ToString();
        //计算行动时间
        ShowTime();
        // InitNums refreshes the label and the button, then calls ShowTime again.
        InitNums();
    }

    /// <summary>
    /// 获取指定TroopGridID所能容纳的最大军队数量。
    /// </summary>
    /// <param name="gridid">指定的TroopGridID</param>
    /// <returns>指定BattalionID所能容纳的最大军队数量。</returns>
    private int GetMax(int gridid) {
        // Starts from the per-grid capacity for the current mode, then subtracts every troop entry
        // on this grid from other marches; the march whose roleId matches is not counted. For
        // example, capacity 500 with 120 and 80 from two others gives 300. No lower bound is
        // applied here.
        int max = march.rallyTroopCapacity;
        if (HallType == 1) {
            max = march.targetReinforceTroopCapacity;
        }
        if (this.AllMarch == null) {
            return max;
        }
        foreach (net_pb.PBMarchInfo item in this.AllMarch) {
            if (item.roleId != march.roleId) {
                foreach (net_pb.PBIntKeyValue item2 in item.troop) {
                    if (item2.key == gridid) {
                        max  -= item2.value;
                    }
                }
            }
        }
        return max;
    }

    void ShowTime() {
        // maxSpeed 0 means no ship has been seen yet, so the first slot with Count > 0 seeds it
        // and later slots replace it only when slower; the slowest chosen type sets the pace.
        int maxSpeed = 0;
        int shipId = 0;
        int curSpeed = 0;
        for (int i = 0; i < this.Ships.Length; i++) {
            if (Ships[i].Count > 0) {
                curSpeed = ExlField_Ship.GetShipSpeed(Ships[i].ShipId);
                if (maxSpeed == 0) {
                    shipId = Ships[i].ShipId;
                    maxSpeed = curSpeed; //从第一个Ship类型开始计算。
                }
                else if(maxSpeed > curSpeed) {
                    shipId  = Ships[i].ShipId;
                    maxSpeed = curSpeed;
                }
            }
        }
        // Flat bonuses are added first, then scaled by (10000 + percent bonuses) / 10000 in
        // integers. For example, speed 100, flat 20 and percent 1500 give 120 * 11500 / 10000 =
        // 138. With nothing chosen, shipId and the base speed stay 0, so only the bonuses remain.
        maxSpeed = (maxSpeed + GetAddSpeedByShipID(shipId) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)) * (10000 + GetAddSpeedBufferByShipID(shipId) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204)) / 10000;
        WorldUnit worldPos= World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        // Travel runs from the local player's city to march.origin.
        WorldUnit rallyPos = World.TransformLandToUnit(march.origin.x, march.origin.y);
        // The speed is scaled by a float parsed from a config argument; a non-numeric value makes
        // float.Parse throw.
        float time = WorldMarchMgr.GetMoveTotalTime(new Vector2(worldPos.x, worldPos.y), new Vector2(rallyPos.x, rallyPos.y), maxSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        // Rounded to whole seconds before formatting.
        this.TimeLab.text = Mathf.RoundToInt(time).ToMinuteSecondString();

    }

    /// <summary>
    /// Picks a flat speed boost by ship id modulo 3: id 4 reads 124, id 5 reads 134, id 6 reads
    /// 144. A negative id has a negative remainder and falls to the last branch.
    /// </summary>
    public static int GetAddSpeedByShipID(int id) {
        if (id % 3 == 1) {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(124);
        }
        else if (id % 3 == 2) {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(134);
        }
        else {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(144);
        }
    }

    /// <summary>
    /// Same modulo-3 split as GetAddSpeedByShipID, but these values are used by ShowTime as basis
    /// points over 10000.
    /// </summary>
    public static int GetAddSpeedBufferByShipID(int id) {
        if (id % 3 == 1) {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(224);
        }
        else if (id % 3 == 2) {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(234);
        }
        else {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(244);
        }
    }
    //一键放入按钮
    public void ClickAutoAdd() {
        // For each ship type from 1 to 15, available ships are counted from barrack stock plus
        // prepared ships, then spread over the slots holding that type.
        int num = 0;
        for (int i = 1; i <= 15; i++) {
            num = 0;
            foreach (net_pb.S2CTroopInfo barrack in Game.BarrackMgr.BarrackInfo) {
                if (barrack.id == i) {
                    num = barrack.count;
                    break;
                }
            }
            // Prepared ships are added unless all three dock conditions hold at once.
            if (!(Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))) {
                num += Game.DockMgr.GetAllPrepare(i);
            }
            
            tempships.Clear();
            // total is the combined capacity of this type's slots.
            int total = 0;
            for (int j = 0; j < Ships.Length; j++) {
                if (Ships[j].ShipId == i) {
                    total += Ships[j].All;
                    tempships.Add(Ships[j].GridID, Ships[j]);
                }
            }
            if (tempships.Count == 0) continue; //跳过集结界面中没有的军队类型。
            // When stock covers the total capacity, every slot of this type is filled to its cap.
            if (num >= total)
            {
                foreach (var item in tempships)
                {
                    tempships[item.Key].Count = tempships[item.Key].All;
                }
            }
            else {
                // The shortfall is shared evenly: each pass takes Lessnum / count from every
                // remaining slot. A slot whose cap is below the share is emptied, its cap is taken
                // off the shortfall, and it is dropped; the break then starts a new pass and also
                // avoids changing the dictionary inside its own foreach. There are at most six
                // passes. Example: caps 100, 100, 20 with stock 150 leave 70 short, a share of 23;
                // the 20-slot is emptied, then 50 over two slots gives 75 each.
                Lessnum = total - num;
                int Less = 0;
                for (int j = 0; j < 6; j++) {
                    if (tempships.Count == 0) break;
                    Less = Lessnum / tempships.Count;
                    foreach (var item in tempships)
                    {
                        tempships[item.Key].Count = tempships[item.Key].All - Less;
                        if (tempships[item.Key].Count < 0)
                        {
                            Lessnum -= tempships[item.Key].All;
                            tempships[item.Key].Count = 0;
                            tempships.Remove(item.Key);
                            break;
                        }
                    }
                }    
                // Less2 is the remainder lost to integer division, taken one ship at a time from
                // the remaining slots in grid order 6, 5, 4, 9, 8, 7, with at most one per slot.
                // Example: a shortfall of 100 over three slots takes 33 each and leaves 1.
                int Less2 = Lessnum - Less * tempships.Count;
                if (tempships.ContainsKey(6) && Less2 > 0)
                {
                    tempships[6].Count = tempships[6].Count - 1;
                    Less2 -= 1;
                }
                if (tempships.ContainsKey(5) && Less2 > 0)
                {
                    tempships[5].Count = tempships[5].Count - 1;
                    Less2 -= 1;
                }
                if (tempships.ContainsKey(4) && Less2 > 0)
                {
                    tempships[4].Count = tempships[4].Count - 1;
                    Less2 -= 1;
                }
                if (tempships.ContainsKey(9) && Less2 > 0)
                {
                    tempships[9].Count = tempships[9].Count - 1;
                    Less2 -= 1;
                }
                if (tempships.ContainsKey(8) && Less2 > 0)
                {
                    tempships[8].Count = tempships[8].Count - 1;
                    Less2 -= 1;
                }
                if (tempships.ContainsKey(7) && Less2 > 0)
                {
                    tempships[7].Count = tempships[7].Count - 1;
                    Less2 -= 1;
                }
            }
        }
        // Pushes the computed counts to each slot's display; slots whose ship id is outside 1 to
        // 15 keep their Count.
        for (int j = 0; j < Ships.Length; j++) {
            Ships[j].SetNum(Ships[j].Count, false);
        }
        InitNums();
        ShowTip();
    }

    private void ShowTip() {
        // Pushes a notice only when no slot holds any ship after the auto-fill.
        int num = 0;
        for (int j = 0; j < Ships.Length; j++)
        {
            num += Ships[j].Count;
        }
        if (num == 0) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120023, false); //无空闲军队派出
        }
    }

    public void InitNums() {
        // The OK button and its label colour follow whether anything is chosen. For example, 300
        // chosen plus 1200 already in the rally shows 1500 in {0}. The final ShowTime call keeps
        // the travel time in step with the selection.
        int num = 0;
        for (int j = 0; j < Ships.Length; j++)
        {
            num += Ships[j].Count;
        }
        if (num > 0) {
            OkBtn.isEnabled = true;
            this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
        } else {
            this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
            OkBtn.isEnabled = false;
        }
        num += this.JoinRallyLab;
        this.RallyLabCount.text = string.Format(RallyLabCountBack, num);

        this.ShowTime();
    }

    /// <summary>
    /// 确认加入集结。
    /// </summary>
    public void ClickAddOK() {
        WorldMarchEnum type;
        // A PVE rally is joined as PVERallyJoin and any other rally as CityRallyJoin; reinforce
        // mode overrides this below.
        if (march.marchType == (int)WorldMarchEnum.PVERally) {
            type = WorldMarchEnum.PVERallyJoin;
        }
        else {
            type = WorldMarchEnum.CityRallyJoin;
        }

        // For joining, the destination is the rally origin; for reinforcing, it is the target
        // member's point if found, otherwise march.target.
        WorldUnit worldPos = World.TransformLandToUnit(march.origin.x, march.origin.y);
        if (HallType == 1){
            type = WorldMarchEnum.Reinforce;
            worldPos = World.TransformLandToUnit(march.target.x, march.target.y);
            foreach (var member in Game.AlliancesMgr.AllianceInfo.members) {
                if (member.role_id == march.targetRoleId) {
                    worldPos = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }

        // One entry per slot as (grid, ship id, count), including slots with Count 0; kept on the
        // field for the confirmation callbacks.
        troop.Clear();
        for (int i = 0; i < Ships.Length; i++) {
            net_pb.PBArg3 temp = new net_pb.PBArg3();
            temp.arg1 = Ships[i].GridID;
            temp.arg2 = Ships[i].ShipId;
            temp.arg3 = Ships[i].Count;
            troop.Add(temp);
        }
        //军队集结保护buffer
        if (IsCityInProtect()&&march.marchType !=(int)WorldMarchEnum.PVERally && HallType ==0)
        {
            MessageCase messageCase = new MessageCase();

            messageCase.Show(ExlDataMgr.GetText(2000069), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(CancleProtect),
            null);
            return;
        }
        else if (march.marchType == (int)WorldMarchEnum.PVERally)
        {
            MessageCase messageCase = new MessageCase();
            if (march.pirateId% 21 ==0)
            {
                messageCase.Show(ExlDataMgr.GetText(2834) + 21 + ExlDataMgr.GetText(2835), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(ClickReinforceBtnForPirate),
                null);
            } else{
                messageCase.Show(ExlDataMgr.GetText(2834) + march.pirateId % 21 + ExlDataMgr.GetText(2835), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(ClickReinforceBtnForPirate),
                null);
            }   
            return;
        }

        // Joining targets march.roleId and passes pirateId; reinforcing targets march.targetRoleId
        // and passes 0 in that place. Both pass rallyId last.
        if (HallType == 0) {
            GameSendMsg.C2SMarch(type, worldPos.x, worldPos.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId);//更改集结目标为rallyID。
        }
        else {
            GameSendMsg.C2SMarch(type, worldPos.x, worldPos.y, march.targetRoleId, -1, 0, 0, troop, 0, march.rallyId);
        }

        // After sending, all panels are closed. If outside the world scene, the scene switches
        // with the destination; otherwise the camera goes to the player's own position.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> gotoPositionByLand = new List<int>();
        gotoPositionByLand.Add(worldPos.x);
        gotoPositionByLand.Add(worldPos.y);
        if (!WorldUIMain.Instance.isInWorld) {
            WorldUIMain.Instance.OnSceneChange(gotoPositionByLand, true);
        }
        else {
            World.Instance.GotoMyPosition();
        }
    }

    /// <summary>
    /// 检查当前城市是否在防护状态。
    /// </summary>
    private bool IsCityInProtect()
    {
        // Returns true at the first buff with id 58 whose end_time is still ahead of server time
        // divided by 1000; an empty list or only expired matches give false.
        foreach (var item in Game.BufferMgr.BuffList)
        {
            if (item.id == 58) 
            {
                long serverTime = Game.GetServerTimeSeconds() / 1000;
                if (serverTime < item.end_time)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void CancleProtect(object objs)
    {
        // Runs ClickAddOK's send path without the protection check, using the troop list built
        // there; a PVE rally is forwarded to the pirate confirmation instead.
        if (march.marchType == (int)WorldMarchEnum.PVERally)
        {
            MessageCase messageCase = new MessageCase();
            if (march.pirateId % 21 == 0)
            {
                messageCase.Show(ExlDataMgr.GetText(2834) + 21 + ExlDataMgr.GetText(2835), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(ClickReinforceBtnForPirate),
                null);
            }
            else
            {
                messageCase.Show(ExlDataMgr.GetText(2834) + march.pirateId % 21 + ExlDataMgr.GetText(2835), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(ClickReinforceBtnForPirate),
                null);
            }
            return;

        }
        WorldMarchEnum type;
        if (march.marchType == (int)WorldMarchEnum.PVERally) {
            type = WorldMarchEnum.PVERallyJoin;
        }
        else {
            type = WorldMarchEnum.CityRallyJoin;
        }
        WorldUnit worldPos = World.TransformLandToUnit(march.origin.x, march.origin.y);
        if (HallType == 1){
            type = WorldMarchEnum.Reinforce;
            worldPos = World.TransformLandToUnit(march.target.x, march.target.y);
            foreach (var member in Game.AlliancesMgr.AllianceInfo.members) {
                if (member.role_id == march.targetRoleId) {
                    worldPos = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }

        if (HallType == 0) {
            GameSendMsg.C2SMarch(type, worldPos.x, worldPos.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId);//更改集结目标为rallyID。
        }
        else {
            GameSendMsg.C2SMarch(type, worldPos.x, worldPos.y, march.targetRoleId, -1, 0, 0, troop, 0, march.rallyId);
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> gotoPositionByLand = new List<int>();
        gotoPositionByLand.Add(worldPos.x);
        gotoPositionByLand.Add(worldPos.y);
        if (!WorldUIMain.Instance.isInWorld) {
            WorldUIMain.Instance.OnSceneChange(gotoPositionByLand, true);
        }
        else {
            World.Instance.GotoMyPosition();
        }
    }

    private void ClickReinforceBtnForPirate(object objs)
    {
        //集结完保存海盗数据，等级数据
        WorldUnit worldPos = World.TransformLandToUnit(march.target.x, march.target.y);
        // The arguments match the confirmation text: pirateId mod 21 with 0 mapped to 21, and
        // (pirateId - 1) / 21. For example, 43 gives 1 and 2, while 42 gives 21 and 1.
        if (march.pirateId% 21 == 0)
        {
            Game.PirateMgr.SavePirateInfo(worldPos.x, worldPos.y, 21,(march.pirateId - 1) / 21);
        }
        else
        {
            Game.PirateMgr.SavePirateInfo(worldPos.x, worldPos.y, march.pirateId % 21,(march.pirateId - 1) / 21);
        }
        

        // The tile texture is refreshed only in the world scene and only when the land data and
        // its object exist.
        WorldLandData worldLandData = World.Instance.GetWorldLandData(worldPos.x, worldPos.y);
        if (WorldUIMain.Instance.isInWorld && worldLandData != null && worldLandData.worldLandObj != null) {
            worldLandData.worldLandObj.SetTexture(worldLandData);
        }
        WorldUnit rallyPos = World.TransformLandToUnit(march.origin.x, march.origin.y);
        // Sends PVERallyJoin to the rally origin with the troop list stored by ClickAddOK, then
        // moves the camera the same way ClickAddOK does.
        GameSendMsg.C2SMarch(WorldMarchEnum.PVERallyJoin, rallyPos.x, rallyPos.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId); //更改集结目标为rallyID。
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> gotoPositionByLand = new List<int>();
        gotoPositionByLand.Add(rallyPos.x);
        gotoPositionByLand.Add(rallyPos.y);
        if (!WorldUIMain.Instance.isInWorld) {
            WorldUIMain.Instance.OnSceneChange(gotoPositionByLand, true);
        }
        else {
            World.Instance.GotoMyPosition();
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(231, false);
    }

    public void CloseBtn() {
        WorldUIMain.Instance.CloseUIWindow(WorldUIMain.UI_WINDOW_TYPE.UI_DOCK_WINDOW);
    }

    public void ClickViewPosition() {
        // Same target lookup as Init: the march target, or the reinforced member's point when the
        // type is 1.
        WorldUnit worldPos = World.TransformLandToUnit(march.target.x, march.target.y);
        if (HallType == 1) {
            foreach (var member in Game.AlliancesMgr.AllianceInfo.members) {
                if (member.role_id == march.targetRoleId) {
                    worldPos = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld) {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        // Runs after any scene switch, so the camera move happens in the world view.
        World.Instance.GotoPositionByUnit(worldPos.x, worldPos.y, false, false, 0.3f);
    }
}
