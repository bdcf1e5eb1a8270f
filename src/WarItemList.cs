/*
 * Shows one row of the alliance war hall, either an attacking rally (HallType 0) or a defence of
 * an allied target (HallType 1). InitHallOfWarList fills the labels and troop counts from a march
 * and starts a countdown that Update runs down, asking the server for a fresh march list when it
 * reaches zero. While the row is enabled, server events for defender formations and march changes
 * refresh the counts or trigger the same reload, and SetBtn re-decides which action button the
 * local player sees. ClickCancle and OnClick turn taps into confirm dialogs, recall windows,
 * go-home requests or the detailed WarMassUI.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WarItemList : MonoBehaviour {

    /// <summary>
    /// The march this row shows; it is replaced by InitHallOfWarList, and every event filter and
    /// button rule compares against it.
    /// </summary>
    PBMarchInfo MarchInfos = new PBMarchInfo();
    public int MarchId;

    List<PBIntKeyValue> mCount = new List<PBIntKeyValue>();
    public UILabel RallyOwnerLab;
    public UILabel TargetLab;
    public UILabel RallyCountLab;
    public UISlider TimeSlider;

    public UILabel TimeUntilLab;
    public UILabel TimeLab;

    public GameObject Effect;
    public UITexture Icon;
    public UIButton CancleBtn;
    public UILabel CancleBtnLabel;
    /// <summary>
    /// True while the countdown is running; set by InitHallOfWarList and cleared when the countdown
    /// reaches zero, so Update does nothing before the row is initialised.
    /// </summary>
    bool bol = false;
    float TimeSecond;
    float AllTimeSecond;
    /// <summary>
    /// NGUI colour tags: blue marks troops that joined the rally, green marks prepared or reserve
    /// troops.
    /// </summary>
    string Blue = "[0F87DA]";
    string Green = "[45F72E]";
    /// <summary>
    /// The last defender formation received for this row's target; OnClick passes it to WarMassUI,
    /// and null means none has arrived yet.
    /// </summary>
    S2CDefendWarshipFormation Defencer;
    int RallyCount = 0;
    int PrepareCount = 0;
    int JoinRally = 0;
    int AllLimit = 0;
    int RallyTotal = 0;

    /// <summary>
    /// 0 for an attacking rally row, 1 for a defence row; it picks the icon, count format, event
    /// filter and button behaviour.
    /// </summary>
    int HallType = 0;

    S2CAllianceMarches marches = new S2CAllianceMarches();
    List<PBIntKeyValue> warcount = new List<PBIntKeyValue>();
    void Awake() {
        JoinRally = 0;
        RallyCount = 0;
        AllLimit = 0;
        RallyTotal = 0;
        PrepareCount = 0;
        Effect.SetActive(false);
    }

    void OnEnable() {
        // Recomputes the remaining seconds from the stored march each time the row is re-enabled:
        // target time minus current time minus Game.QueTimeMgr.returnCountDowm().
        TimeSecond = MarchInfos.targetTime - MarchInfos.curTime - Game.QueTimeMgr.returnCountDowm();
        Game.Instance.DefendWarshipFormation += AddDefenceForces;
        Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
    }

    void OnDisable() {
        // Unsubscribes on disable so a hidden or destroyed row stops reacting to server events.
        Game.Instance.DefendWarshipFormation -= AddDefenceForces;
        Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
    }

    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        // Rally rows reload only for their own rally, and only when it enters state 7 or 1.
        if (info.rallyId == MarchInfos.rallyId && HallType == 0)
        {
            if (info.state==7 || info.state==1)
            {
                LittleLoading.Open();
				GameSendMsg.HallOfWarAllianceMarches();
            }
        }
        else if (HallType==1)
        {
            // Defence rows react to any type-12 march at the same target coordinates that enters
            // or leaves state 8.
            if (info.target.x == MarchInfos.target.x&&info.target.y == MarchInfos.target.y && info.marchType == 12)
            {
                if (info.state == 8 || info.oldState == 8)
                {
                    LittleLoading.Open();
                    GameSendMsg.HallOfWarAllianceMarches();
                }
            }
        }
        // The button is re-evaluated after every march change, even when no reload was requested.
        SetBtn();
    }

    void AddDefenceForces(S2CDefendWarshipFormation Defencer)
    {
        // Only formations for this row's target player are applied; prepared and committed counts
        // restart from zero so repeated events don't add up.
        if (Defencer.roleId == MarchInfos.targetRoleId)
        {
            RallyCount = 0;
            PrepareCount = 0;
            this.Defencer = Defencer; 
            if (Defencer.defendWarShipFormation.ship!=null)
            {
                foreach (var item in Defencer.defendWarShipFormation.ship)
                {
                    RallyCount += item.num;
                }
            }
            foreach (var item in Defencer.prepare)
            {
                PrepareCount += item.value;
            }
            //加载c值
           AllLimit = (ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, (int)EffectType.CarrierTroopCapacity)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, (int)EffectType.CarrierCVValuePercent)) / 10000 * 6;
           

           // Example with no joined troops: RallyCount 300, PrepareCount 50, AllLimit 756,
           // prepareCapacity 20 gives "300[45F72E]+50[FFFFFF]/756[45F72E]+120".
           if (JoinRally==0)
           {
               RallyCountLab.text = RallyCount.ToString() + Green + "+" + PrepareCount + "[FFFFFF]/" + AllLimit.ToString() + Green + "+" + Defencer.prepareCapacity * 6;
           }
           else
           {
               RallyCountLab.text = RallyCount.ToString() + Green + "+" + PrepareCount + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + Blue + "+" + RallyTotal.ToString();
           }
        }
    }

    void Update() {
        if (bol) {

            // At zero the countdown stops and a full list reload is requested; the countdown only
            // starts again when InitHallOfWarList runs.
            if (TimeSecond <= 0)
            {
                bol = false;
                GameDebug.Log("时间到了网服务器同步消息", "MyDebug=");
                LittleLoading.Open();
                GameSendMsg.HallOfWarAllianceMarches();
            }
            else
            {
                TimeLab.text = ((int)TimeSecond).ToSmartTimeFormatString();
                // The warning effect appears once fewer than 900 seconds remain and is never
                // switched off here; Awake hides it at start.
                if (TimeSecond < 900f && !Effect.activeSelf)
                {
                    Effect.SetActive(true);
                }
                TimeSecond -= RealTime.deltaTime;
                // The slider fills as TimeSecond falls relative to AllTimeSecond.
                TimeSlider.value = 1 - TimeSecond / AllTimeSecond;
            }
        }
    }

    public void InitHallOfWarList(PBMarchInfo Info, int Type, List<PBIntKeyValue> marchCount, S2CAllianceMarches marches) {
        this.marches = marches;
        HallType = Type;
        MarchInfos = Info;
        // State 7 shows the rally-in-progress caption with a white timer; any other state shows
        // the retreat caption with a red timer.
        if (MarchInfos.state==7)
        {
            TimeUntilLab.text = ExlDataMgr.GetText((int)GameText.RallyProgress);
            TimeLab.color = Color.white;
        }
        else
        {
            TimeUntilLab.text = ExlDataMgr.GetText((int)GameText.RallyRetreat);
            TimeLab.color = new Color32(194, 14, 16, 255);
        }
        MarchId = Info.marchId;
        if (Type == 0) {
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-lianmenggongji");
        }
        else {
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-zhanzhengfangyu");
        }
        warcount = marchCount;
        mCount = Info.troop;
        // RallyCount is the sum of the march's own troop values; AllLimit is only set for rally
        // rows, so defence rows keep the value from AddDefenceForces.
        RallyCount = 0;  
        JoinRally = 0;
        foreach (var item in Info.troop) {
            RallyCount += item.value;
        }
        if (Type == 0)
        {
            AllLimit = Info.command * 6; 
        }

        RallyTotal = Info.rallyTroopCapacity * 6;
        JoinRally = 0;
        // JoinRally adds every marchCount entry keyed by this march id. Example: entries (id,40),
        // (id,60), (other,10) give 100.
        foreach (PBIntKeyValue item in marchCount)
        {
            if (item.key == Info.marchId)
            {
                JoinRally += item.value;
            }
        }
        // Defence rows clear the count label and leave it for AddDefenceForces to fill once the
        // defender formation arrives.
        if (Type == 1) {
            //敌方相应的驻防数量
            RallyTotal = Info.targetReinforceTroopCapacity*6;
            RallyCountLab.text = string.Empty;
        }
        else if (JoinRally != 0)
        {
            // Example: RallyCount 300, JoinRally 100, AllLimit 300, rallyTroopCapacity 30 gives
            // "300[0F87DA]+100[FFFFFF]/300[0F87DA]+180".
            RallyCountLab.text = RallyCount.ToString() + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Blue + "+" + RallyTotal.ToString();
        }
        else
        {
            RallyCountLab.text = RallyCount.ToString() + "[FFFFFF]/" + AllLimit.ToString();
        }
        RallyOwnerLab.text = "(" + Info.originAllianceTag + ")" + Info.heroName;
        // Pirate copy marches show the pirate faction; otherwise the target name is shown,
        // prefixed by its alliance tag when the target is in an alliance.
        if (Info.marchType == (int)MarchType.CopyPirate)
            TargetLab.text = ExlField_PirateData.GetPirateFactionByID(Info.pirateId);
        else if (Info.targetAllianceId == 0) {
            TargetLab.text = Info.targetRoleName;
        }
        else {
            TargetLab.text = "(" + Info.targetAllianceTag + ")" + Info.targetRoleName;
        }

        AllTimeSecond = Info.targetTime;
        TimeSecond = MarchInfos.targetTime - MarchInfos.curTime - Game.QueTimeMgr.returnCountDowm();
        bol = true;
        SetBtn();
    }
    void SetBtn()
    {
        // In a rally row only the player who owns the march gets the red button: "cancel rally"
        // while it is in state 7, "retreat now" otherwise.
        if (HallType == 0)
        {
            if (MarchInfos.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                if (MarchInfos.state == 7)
                {
                    CancleBtn.gameObject.SetActive(true);
                    CancleBtn.normalSprite = "TY-ANhong-xiao";
                    CancleBtn.hoverSprite = "TY-ANhong-xiao-01";
                    CancleBtn.pressedSprite = "TY-ANhong-xiao-01";
                    CancleBtn.disabledSprite = "TY-ANhong-xiao-01";
                    CancleBtnLabel.text = ExlDataMgr.GetText((int)GameText.RallyCancle); ;
                }
                else
                {
                    CancleBtn.gameObject.SetActive(true);
                    CancleBtn.normalSprite = "TY-ANhong-xiao";
                    CancleBtn.hoverSprite = "TY-ANhong-xiao-01";
                    CancleBtn.pressedSprite = "TY-ANhong-xiao-01";
                    CancleBtn.disabledSprite = "TY-ANhong-xiao-01";
                    CancleBtnLabel.text = ExlDataMgr.GetText((int)GameText.RetreatNow);;
                }
            }
            else
            {
                CancleBtn.gameObject.SetActive(false);
            }
        }
        else {
            // In a defence row the defended player gets a red refuse-reinforcements button once
            // allied troops have joined.
            if (MarchInfos.targetRoleId == Game.Instance.ClientRoleInfo.role_id&&JoinRally>0)
            {
                CancleBtn.gameObject.SetActive(true);
                CancleBtn.normalSprite = "TY-ANhong-xiao";
                CancleBtn.hoverSprite = "TY-ANhong-xiao-01";
                CancleBtn.pressedSprite = "TY-ANhong-xiao-01";
                CancleBtn.disabledSprite = "TY-ANhong-xiao-01";
                CancleBtnLabel.text = ExlDataMgr.GetText((int)GameText.RaditReserveRefuse);
            }
            else if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, (int)MarchType.MarchTypeReinforce,true) != null)
            {
                if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, (int)MarchType.MarchTypeReinforce, true).state == (int)MarchState.MarchStateGarrison)
                {
                    CancleBtn.gameObject.SetActive(false);
                    return;
                }
                CancleBtn.gameObject.SetActive(true);
                CancleBtn.normalSprite = "TY-ANlan-xiao";
                CancleBtn.hoverSprite = "TY-ANlan-xiao-01";
                CancleBtn.pressedSprite = "TY-ANlan-xiao-01";
                CancleBtn.disabledSprite = "TY-ANlan-xiao-01";
                CancleBtnLabel.text = ExlDataMgr.GetText((int)GameText.BtnRecall);

            }
            else
            {
                CancleBtn.gameObject.SetActive(false);
            }
        }
    }
    public void ClickCancle()
    {
        // Rally rows always confirm first and then run CancleRally, which is the same button
        // SetBtn shows only to the march owner.
        if (HallType==0)
        {
            MessageCase msc = new MessageCase();
            msc.Show(ExlDataMgr.GetText((int)GameText.CancleRallyText), WorldUIMain.Instance.CenterCityUI, CancleRally);
        }
        else
        {
            //我是被增援检测 部队是否有我
            if (MarchInfos.targetRoleId==Game.Instance.ClientRoleInfo.role_id&&JoinRally>0)
            {
                MessageCase msc = new MessageCase();
                msc.Show(ExlDataMgr.GetText((int)GameText.BackAllTroopsMessage), WorldUIMain.Instance.CenterCityUI, SendAllBack);
            }
             //对面是否有我的增援  
            else if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y,(int)MarchType.MarchTypeReinforce,true) != null)
            {
              
                // A reinforce march still moving can only be pulled back with the recall item, so
                // the item window opens for that march.
                if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, (int)MarchType.MarchTypeReinforce, true).state == (int)MarchState.MarchStateMarch)
                {
                    //发送撤回物品
                    WorldUIMain.Instance.CloseUIWindow();
                    var ut = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
                    if (ut==null)
                    {
                        return;
                    }
                    ItemSingle item = (ItemSingle)ut;
                    item.InitItemSingleByRecall((int)PropertypeID.ShortWithDragMarch, null,Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, (int)MarchType.MarchTypeReinforce, true), null, "Use Item");
                }
                else
                {
                    //发送GOHOME
                    GameSendMsg.C2SMarchGoHome(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, (int)MarchType.MarchTypeReinforce, true).marchId);
                    WorldUIMain.Instance.CloseUIWindow();
                    WorldUIMain.Instance.CloseAllUIPanel();
                    if (!WorldUIMain.Instance.isInWorld)
                    {
                        WorldUIMain.Instance.OnSceneChange();
                    }
                    World.Instance.GotoPositionByLand(MarchInfos.target.x, MarchInfos.target.y);
                }
            }
        }
    }

    void CancleRally(object obj)
    {
        // A rally still in state 7 is cancelled directly; once it has left, recalling needs the
        // ShortWithDragMarch item window for this march.
        if (MarchInfos.state == 7)
        {
            GameSendMsg.C2SRallyCancel(MarchInfos.marchId);
            WorldUIMain.Instance.CloseUIWindow();
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow();
            ComponentBase newMultiple = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle").GetComponent<ItemSingle>();
            ((ItemSingle)newMultiple).InitItemSingleByRecall((int)PropertypeID.ShortWithDragMarch, null, MarchInfos, null, "Use Item");
        }
    }

    void SendAllBack(object obj)
    {
        // Confirming sends every reinforcing troop home through the embassy request, then closes
        // the window.
        GameSendMsg.EmbassySendAllHome();
        WorldUIMain.Instance.CloseUIWindow();
    }

    /// <summary>
    /// NGUI calls this when the row is tapped; it opens WarMassUI with the stored march, troop
    /// lists and the last defender formation, or null if none has arrived.
    /// </summary>
    void OnClick()
    {
        ComponentBase compoent = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/WarMassUI");
        if (compoent == null)
        {
            return;
        }
        if (Defencer!=null)
        {
            ((WarMassUI)compoent).InitRallyInfo(MarchInfos, HallType, mCount, warcount, null, Defencer);
        }
        else
        {
            ((WarMassUI)compoent).InitRallyInfo(MarchInfos, HallType, mCount, warcount, null,null);
        }
    }
}
