/*
 * Drives one row of a dock formation list: it shows a formation's state, its carrier's name,
 * grade, icon and HP bar, its speed and load figures, and a ship count against capacity, or a
 * locked or empty slot. InitFormationList fills the row from a server formation record and sets
 * Num (formation id) and Index (1-based row position), which every later refresh depends on. While
 * enabled, the row subscribes to Game events and redraws its parts through SetState,
 * SetAircraftCarrier and SetNumAndColor. Update re-reads the carrier about once a second while its
 * HP is below full. Clicks open the formation detail window, passing the send-army context along
 * when there is one.
 */
using System;
using UnityEngine;
using net_pb;

public class DockFormationlist : MonoBehaviour
{
    public GameObject FormationBtnObj;

    public GameObject AlertGameobject;
    
    public UISprite NO;
    public GameObject Suo;
    public GameObject CV;
    string Green = "[9BFF7C]";
    string Red = "[FF5353]";
    string Blue = "[7BCFFF]";
    string BloodYello = "MT-hangmuxuetiao";
    string BloodGreen = "MT-hangmuxuetiao_lv";
    string NumTip1 = string.Empty;
    string NumTip2 = string.Empty;
    string NumTip3 = string.Empty;
    string NumTip4 = string.Empty;
    string NumTip5 = string.Empty;
    S2CWarShipFormation Formation;
    WorldArmSendFormationUI SendFormationUI;
    public UILabel StateLabel;
    public UILabel ACName;
    public UISprite ACClass;
    public UITexture ACIcon;
    public GameObject NoAC;
    public UISlider BoodSider;
    public UISprite BloodColor;
    public UILabel SpeedNum;
    public UILabel LoadNum;
    public UILabel FormationNum;
    public bool isAlertFormationInAlertPanel = false;
    /// <summary>
    /// Formation id this row stands for; for an empty slot InitFormationList sets it to index + 1,
    /// so events can still be matched by id.
    /// </summary>
    int Num = 0;
    /// <summary>
    /// 1-based row position used for the tween stagger, the object names and the "VIP-" sprite; it
    /// stays 0 until InitFormationList gets an index other than -1.
    /// </summary>
    int Index = 0;
    public bool SendArmy = false;
    TweenPosition TP;
    Color AlertColor = new Color(1f, 1f, 1f, 1f);
    Color NOAlertColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Resets the send flag and the state cache, and loads the five count-tip texts once so
    /// SetNumAndColor can pick among them without further lookups.
    /// </summary>
    void Awake()
    {
        SendArmy = false;
        LastState = -1;
        NumTip1 = ExlDataMgr.GetText(2134);
        NumTip2 = ExlDataMgr.GetText(2135);
        NumTip3 = ExlDataMgr.GetText(2136);
        NumTip4 = ExlDataMgr.GetText(2137);
        NumTip5 = ExlDataMgr.GetText(2138);
        NO.gameObject.SetActive(false);
    }
    
    void Start()
    {
        // Rows inside the alert panel get no slide-in animation.
        if (!isAlertFormationInAlertPanel)
            addTween();

        UIAnimationCtrl anim = this.gameObject.GetComponentInChildren<UIAnimationCtrl>();
        if (anim != null)
            anim.SetDepth(100);
        
    }

    public void addTween()
    {

        // In send-army mode the row is not animated; only the state cache is refreshed.
        if (!SendArmy)
        {
            // The tween component is added once and reused, so replays do not stack several
            // TweenPositions on the object. On first creation the delay is 0.4 + Index * 0.1, so
            // row 3 starts after 0.7 s.
            if (TP == null)
            {
                TP = this.gameObject.AddComponent<TweenPosition>();
                TP.from = this.gameObject.transform.localPosition;
                TP.delay = 0.4f + Index * 0.1f;
            }
            else
            {
                // On a replay the row is first placed at x = -600, so it slides in from the left
                // again, with a shorter delay (row 3: 0.3 s).
                TP.transform.localPosition = new Vector3(-600f, this.gameObject.transform.localPosition.y, 0f);
                TP.delay = 0f + Index * 0.1f;
            }
            TP.to = new Vector3(0f, this.gameObject.transform.localPosition.y, 0f);
            TP.duration = 0.3f;

            // from and to are set again here from the current position, so both the first play and
            // replays end at x = 0 on the row's own y.
            TP.from = this.gameObject.transform.localPosition;
            TP.to = new Vector3(0f, this.gameObject.transform.localPosition.y, 0f);
            TP.eventReceiver = this.gameObject;
            TP.ResetToBeginning();
            TP.PlayForward();
        }
        else
        {
            SetState();
        }
    }

    /// <summary>
    /// Last formation state this row has recorded, set to -1 in Awake so the first SetState always
    /// records something.
    /// </summary>
    int LastState;
    /// <summary>
    /// Updates LastState only when the state has changed. For the alert formation, Defence and
    /// Alert both collapse to Alert. A null formation records 0.
    /// </summary>
    void SetState()
    {
        if (Formation != null && Formation.state != LastState)
        {
            if (Formation.formationId == Game.DockMgr.AlertFormationID)
            {
                if (Formation.state == (int)FormationState.Defence || Formation.state == (int)FormationState.Alert)
                {
                    LastState = (int)FormationState.Alert;
                }
                else
                {
                    LastState = Formation.state;
                }
                return;
            }
            LastState = Formation.state;
            return;
        }
        else if (Formation == null && LastState != 0)
        {
            LastState = 0;
            return;
        }
    }

    /// <summary>
    /// Every handler added here is removed again in OnDisable; otherwise a disabled row would keep
    /// getting Game events. GetSupportArmy and GetReinforcesArmy share one handler.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.GetSupportArmy += GetsupportArmy;
        Singleton<Game>.Instance.GetReinforcesArmy += GetsupportArmy;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        Singleton<Game>.Instance.GetAlertFormation += UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
        Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;
        // On re-enable the row looks up its own formation by Num, so it redraws with current
        // server data without waiting for an event.
        foreach (S2CWarShipFormation info in Game.DockMgr.WarShipFormation)
        {
            if (info.formationId == Num)
            {
                InitFormationList(info, true, SendArmy);
                break;
            }
        }
    }


    

    void OnDisable()
    {
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.GetSupportArmy -= GetsupportArmy;
        Singleton<Game>.Instance.GetReinforcesArmy -= GetsupportArmy;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
        Singleton<Game>.Instance.GetAlertFormation -= UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
        Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;
    }

    bool isInAutoHealth = false;
    float CountDown = 0;
    /// <summary>
    /// While the carrier is below full HP, this re-reads its record from CVMgr every time CountDown
    /// runs out (about once per second of RealTime) and redraws the HP bar. SetBloodSlider turns
    /// the polling off once HP is full.
    /// </summary>
    void Update()
    {
        if (isInAutoHealth)
        {
            if (CountDown > 0)
            {
                CountDown -= RealTime.deltaTime;
            }
            else
            {
                CountDown = 1;
                if (ThisAC != null)
                {
                    foreach (S2CAirCraftCarrier info in Game.CVMgr.CVInfoList)
                    {
                        if (info.produceId == ThisAC.produceId)
                        {
                            ThisAC = info;
                            SetBloodSlider();
                            break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Slider value is current HP over the HP for the carrier's type and level. For example, 750 /
    /// 1000 gives 0.75, which keeps the auto-health polling on.
    /// </summary>
    void SetBloodSlider()
    {
        if (ThisAC == null)
        {
            return;
        }

        BoodSider.value = (float)ThisAC.currentHp / (float)ExlField_CVData.GetHpRealValue(ThisAC.infoId, ThisAC.level);
        if (BoodSider.value < 1)
        {
            isInAutoHealth = true;
        }
        else
        {
            isInAutoHealth = false;
        }
    }


    /// <summary>
    /// With no formation the count block is hidden. Otherwise the count is rebuilt, because the
    /// support and reinforcement segments depend on army totals held by DockMgr.
    /// </summary>
    void GetsupportArmy()
    {
        if (Formation == null)
        {
            FormationNum.transform.parent.gameObject.SetActive(false);
            return;
        }
        else
        {
            SetNumAndColor(Formation.state);
            return;
        }
    }

    void UpdateFprmation()
    {
        AlertFormationID();
    }

    /// <summary>
    /// Shows the alert marker only on the row whose Num matches DockMgr.AlertFormationID, and only
    /// outside the first peace period. It also rebuilds the count, whose extra segments depend on
    /// the same two conditions.
    /// </summary>
    void AlertFormationID()
    {
        if (Formation != null)
        {
            SetNumAndColor(Formation.state);
        }
        if (Num == Game.DockMgr.AlertFormationID && !DockUI.IsFristPeaceTime)
        {
            AlertGameobject.SetActive(true);
            NO.spriteName = "VIP-" + Index;
            NO.color = NOAlertColor;
        }
        else
        {
            AlertGameobject.SetActive(false);
            NO.spriteName = "VIP-" + Index;
            NO.color = AlertColor;
        }
    }

    /// <summary>
    /// The alert formation's count and state depend on prepare totals, so it gets a full re-init.
    /// Other rows only refresh the state label, the state cache and the count.
    /// </summary>
    void PrepareFormation()
    {
        if (Formation == null)
            return;

        if (Num == Game.DockMgr.AlertFormationID)
        {
            InitFormationList(Formation, true, SendArmy);

        }
        else
        {
            Game.DockMgr.GetState(Formation.state, Num, StateLabel);
            SetState();
            SetNumAndColor(Formation.state);
        }

    }

    /// <summary>
    /// Any carrier update redraws this row from its stored ACProduceID, whichever carrier changed.
    /// </summary>
    void UpdateCV(S2CAirCraftCarrier info)
    {
        SetAircraftCarrier(ACProduceID);
    }

    /// <summary>
    /// Every row receives each formation update and closes the loading overlay; only the row whose
    /// Num matches redraws.
    /// </summary>
    void UpdateOneFormation(S2CWarShipFormation info)
    {
        LittleLoading.Close();
        if (info.formationId == Num)
        {
            InitFormationList(info,true ,SendArmy);
        }
    }

    /// <summary>
    /// Sets the shared DockUI.IsFristPeaceTime flag. It is true when the event value is positive
    /// and the dock building level is below config row 79's second argument. Every enabled row
    /// computes the same value, then refreshes its alert marker and state label.
    /// </summary>
    void FristPeaceTime(int temp)
    {
        if(temp>0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
        {
            DockUI.IsFristPeaceTime = true;
        }
        else
        {
            DockUI.IsFristPeaceTime = false;
        }
        AlertFormationID();

        if (Formation != null)
        {
            Game.DockMgr.GetState(Formation.state, Num, StateLabel);
        }

    }

    /// <summary>
    /// info.key is the formation id and info.value is its new state. The HP bar uses the yellow
    /// sprite while Training and the green one otherwise.
    /// </summary>
    void FormationChangState(PBIntKeyValue info)
    {
        LittleLoading.Close();
        if (info.key == Num)
        {
            Game.DockMgr.GetState(info.value, Num, StateLabel);
            if (info.value == (int)FormationState.Training)
            {
                BloodColor.spriteName = BloodYello;
            }
            else
            {
                BloodColor.spriteName = BloodGreen;
            }
            SetState();
            SetNumAndColor(info.value);
        }
    }
    


    /// <summary>
    /// Stores the send-army window so a click in send mode can report the chosen formation id back
    /// to it.
    /// </summary>
    public void InitSentFormation(WorldArmSendFormationUI SendFormationUI)
    {
        this.SendFormationUI = SendFormationUI;
    }

    /// <summary>
    /// Fills the row from a formation record, or as an empty slot when Formation is null. index -1
    /// keeps the current Index; index 0 becomes Index 1, giving the names "FormationListBtn1" and
    /// "Formation1". Num must be set before AlertFormationID runs at the end, because that call
    /// compares Num with the alert id. unLock false switches the row to its locked look.
    /// </summary>
    public void InitFormationList(S2CWarShipFormation Formation, bool unLock = false, bool sendArmy = false, int index = -1)
    {
        StateLabel.gameObject.SetActive(true);
        this.SendArmy = sendArmy;
        this.Formation = Formation;
        if (index != -1)
            Index = index + 1;
        if (Formation != null)
        {
            // Suo is hidden before ShowAndHide, so ShowAndHide always shows the state label for an
            // occupied formation.
            Suo.SetActive(false);

            ShowAndHide(true);

            Num = Formation.formationId;
            Game.DockMgr.GetState(Formation.state, Num, StateLabel);
            if (Formation.state == (int)FormationState.Training)
            {
                BloodColor.spriteName = BloodYello;
            }
            else
            {
                BloodColor.spriteName = BloodGreen;
            }
            SetNumAndColor(Formation.state);
            SetState();
            SetAircraftCarrier(Formation.airCraft);
        }
        else
        {
            ShowAndHide(false);
            // An empty slot still gets a formation number from its position, so its state label
            // and unlock lookup refer to the right slot.
            if (index != -1)
                Num = index + 1;

            Game.DockMgr.GetState((int)FormationState.Standby, Num, StateLabel);
            BloodColor.spriteName = BloodGreen;
            SetState();

            ACIcon.gameObject.SetActive(false);
            NoAC.SetActive(true);
            ACClass.spriteName = string.Empty;
        }
        if (FormationBtnObj != null)
        {
            FormationBtnObj.name = "FormationListBtn" + Index;
        }
        NO.spriteName = "VIP-" + Index;
        NO.color = AlertColor;
        if (isAlertFormationInAlertPanel)
            this.gameObject.name = "AlertPormation";
        else
            this.gameObject.name = "Formation" + Index;

        if (!unLock)
            SetUnLock();
        else
        {
            StateLabel.gameObject.SetActive(true);
            Suo.SetActive(false); 
        }

        AlertFormationID();

    }

    /// <summary>
    /// Shows the carrier and stat widgets, or hides them and shows NoAC instead. The state label
    /// follows ifshow only while Suo is active; otherwise it stays visible.
    /// </summary>
    void ShowAndHide(bool ifshow)
    {
        if (Suo.activeSelf)
        {
            StateLabel.gameObject.SetActive(ifshow);
        }
        else
        {
            StateLabel.gameObject.SetActive(true);
        }
        ACName.gameObject.SetActive(ifshow);
        ACIcon.gameObject.SetActive(ifshow);
        NoAC.SetActive(!ifshow);
        BoodSider.gameObject.SetActive(ifshow);
        SpeedNum.transform.parent.gameObject.SetActive(ifshow);
        LoadNum.transform.parent.gameObject.SetActive(ifshow);
        FormationNum.transform.parent.gameObject.SetActive(ifshow);
    }

    /// <summary>
    /// Locked look: shows Suo with the dock level needed for this slot. The level is found by
    /// scanning DockUP rows for a boost column equal to 55 whose paired Num column equals Num. In
    /// each row only the first of the three boost slots holding 55 is compared. If no row matches,
    /// the text shows level 0.
    /// </summary>
    void SetUnLock()
    {
        Suo.SetActive(true);

        StateLabel.gameObject.SetActive(false);
        ExlRow row = null;
        int leveltemp = 0;
        for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
        {

            row = ExlDataMgr.DockUP.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_DockUP.Boosts_1) == 55)
                {
                    if ((int)row.GetRowField(ExlField_DockUP.Num_1) == Num)
                    {
                        leveltemp = (int)row.GetRowField(ExlField_DockUP.Level);
                        break;
                    }
                }
                else if ((int)row.GetRowField(ExlField_DockUP.Boosts_2) == 55)
                {
                    if ((int)row.GetRowField(ExlField_DockUP.Num_2) == Num)
                    {
                        leveltemp = (int)row.GetRowField(ExlField_DockUP.Level);
                        break;
                    }
                }
                else if ((int)row.GetRowField(ExlField_DockUP.Boosts_3) == 55)
                {
                    if ((int)row.GetRowField(ExlField_DockUP.Num_3) == Num)
                    {
                        leveltemp = (int)row.GetRowField(ExlField_DockUP.Level);
                        break;
                    }
                }

            }

        }
        Suo.GetComponentInChildren<UILabel>().text = string.Format( ExlDataMgr.GetText(2152), leveltemp);
        NoAC.SetActive(false);
    }

    /// <summary>
    /// Carrier produce id last passed to SetAircraftCarrier, reused by UpdateCV to redraw.
    /// </summary>
    int ACProduceID;


    /// <summary>
    /// The argument is only stored in ACProduceID; the carrier is looked up by Formation.airCraft
    /// in CVMgr.CVInfoList. A match with a CVData row fills the carrier widgets and returns early.
    /// No match, or no config row, falls through to the empty-carrier reset at the end.
    /// </summary>
    void SetAircraftCarrier(int airCraftID)
    {
        ACProduceID = airCraftID;
        CV.SetActive(true);

        foreach (S2CAirCraftCarrier info in Game.CVMgr.CVInfoList)
        {
            if (Formation != null && Formation.airCraft == info.produceId)
            {
                ThisAC = info;
                ExlRow row = ExlDataMgr.CVData.GetRowById(info.infoId);
                if (row != null)
                {
                    NoAC.SetActive(false);
                    ACName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVData.CVName).ToString())
                        + " " + ExlDataMgr.GetText(2147) + info.level;
                    ACClass.spriteName = Game.DockMgr.GetqualityIcon((int)row.GetRowField(ExlField_CVData.CVQuality));
                    ACName.color = Game.DockMgr.GetQualityColor((int)row.GetRowField(ExlField_CVData.CVQuality));
                    string bodyres = row.GetRowField(ExlField_CVData.BodyRes).ToString();
                    int len = (int)row.GetRowField(ExlField_CVData.CVCountry);
                    ACIcon.gameObject.SetActive(true);
                    ACIcon.mainTexture = GameAssetCache.LoadTexture(bodyres,true, true, true);

                     SetBloodSlider();

                    SpeedNum.transform.parent.gameObject.SetActive(true);
                    LoadNum.transform.parent.gameObject.SetActive(true);
                    // Speed is (base speed for the level, plus flat bonuses under ids 114 and 104
                    // from carrier config, carrier skills and role boosts) scaled by (10000 + the
                    // 214/204 bonuses) / 10000. For example, base 200 with +20 flat and +1500
                    // gives 220 * 11500 / 10000 = 253.
                    SpeedNum.text = GameCoinUtil.ToQianFenHaoString(
                        (ExlField_CVData.GetSpeedRealValue(info.infoId, info.level) + ExlField_CVData.GetAddBuffer(info.infoId,
                      114) + Game.CVMgr.GetCVSkillAdd(info.produceId, 114) + ExlField_CVData.GetAddBuffer(info.infoId, 104)
                        + Game.CVMgr.GetCVSkillAdd(info.produceId, 104) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(114)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)
                        )
                        * (10000 + ExlField_CVData.GetAddBuffer(info.infoId,
                      214) + Game.CVMgr.GetCVSkillAdd(info.produceId, 214) + ExlField_CVData.GetAddBuffer(info.infoId,
                      204) + Game.CVMgr.GetCVSkillAdd(info.produceId, 204) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(214)
                      + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204)
                      ) / 10000)
                        + " " + ExlDataMgr.GetText(4901);
                    // Load also adds the ships' load from GetShipLoad and divides by 10000.0, then
                    // truncates to long. For example, a sum of 500 with a multiplier of 12000
                    // gives 600.0, shown as 600. The 215/205 role boosts are added outside the
                    // inner long cast but are still part of the multiplier.
                    LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)
                        ((ExlField_CVData.GetLoadRealValue(info.infoId, info.level) + ExlField_CVData.GetAddBuffer(info.infoId,
                      115) + Game.CVMgr.GetCVSkillAdd(info.produceId,
                        115) + ExlField_CVData.GetAddBuffer(info.infoId, 105) + Game.CVMgr.GetCVSkillAdd(info.produceId, 105)
                        + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(115) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(105) + GetShipLoad())
                        * ((long)(10000 + ExlField_CVData.GetAddBuffer(info.infoId,
                      215) + Game.CVMgr.GetCVSkillAdd(info.produceId, 215) + ExlField_CVData.GetAddBuffer(info.infoId,
                      205) + Game.CVMgr.GetCVSkillAdd(info.produceId, 205)) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(
                      215) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(205)) / 10000.0)
                        )
                        + " " + ExlDataMgr.GetText(4900);

                    // The count block needs ThisAC, which was set above, so it is rebuilt only
                    // after the carrier is known.
                    if (Formation != null)
                    {
                        SetNumAndColor(Formation.state);
                    }
                    return;
                }
            }
        }
        // Empty-carrier reset: hides the HP bar, icon and stat blocks and zeroes their texts. The
        // NoAC placeholder appears only when the slot is not locked.
        BoodSider.gameObject.SetActive(false);
        ACIcon.gameObject.SetActive(false);
        if (Suo.activeSelf)
        {
            NoAC.SetActive(false);
        }
        else
        {
            NoAC.SetActive(true);
        }
        ACClass.spriteName = string.Empty;
        SpeedNum.transform.parent.gameObject.SetActive(false);
        LoadNum.transform.parent.gameObject.SetActive(false);
        SpeedNum.text = "0" + " " + ExlDataMgr.GetText(4901);
        LoadNum.text = "0" + " " + ExlDataMgr.GetText(4900);
        ACName.text = string.Empty;
        FormationNum.transform.parent.gameObject.SetActive(false);
        return;
    }

    S2CAirCraftCarrier ThisAC;
    /// <summary>
    /// Sums ship count times per-type load over the formation's ship grid. For example, 3 ships of
    /// load 20 and 2 of load 50 give 160. With no formation it returns 0.
    /// </summary>
    int GetShipLoad()
    {
        int tempAircraftLoad = 0;
        if (Formation != null)
        {
            foreach (S2CGridWarShip info in Formation.ship)
            {
                tempAircraftLoad = tempAircraftLoad + info.num * ExlField_Ship.GetShipLoad(info.warShipId);
            }
        }
        return tempAircraftLoad;
    }


    int count;
    int All;

    /// <summary>
    /// Builds "count/max" in NGUI color markup. count is the total of ship nums, and max is
    /// (command for the carrier's level + bonus 119) * (10000 + bonus 54) / 10000 * 6. With integer
    /// math, 101 * 11500 / 10000 = 116, then * 6 = 696. The count is red while below max. The block
    /// is hidden without a formation, an assigned carrier id or a resolved ThisAC.
    /// </summary>
    void SetNumAndColor(int state)
    {
        if (Formation == null || Formation.airCraft <= 0 || ThisAC == null)
        {
            FormationNum.transform.parent.gameObject.SetActive(false);

            return;
        }
        FormationNum.transform.parent.gameObject.SetActive(true);

        count = 0;
        if (Formation != null &&  Formation.ship != null)
        {
            foreach (S2CGridWarShip info in Formation.ship)
            {
                count = count + info.num;
            }
        }


        All = (ExlField_CVData.GetCommandRealValue(ThisAC.infoId, ThisAC.level) + ExlField_CVData.GetAddBuffer(ThisAC.infoId,
    119) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119)
    ) * (10000 + ExlField_CVData.GetAddBuffer(ThisAC.infoId,
        54) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54)
        ) / 10000
        * 6;

        int temptyLoadnum = Game.DockMgr.GetRallyCapacity(ThisAC);
        string Count = string.Empty;
        string max = string.Empty;
        if (count < All)
        {
            Count = Red + count + "[-]";
            max = All.ToString();
        }
        else
        {
            Count = count.ToString();
            max = All.ToString();
        }

        // The tip starts as the plain text and is replaced when an extra segment is added.
        // ClickFormationNumTip later shows whichever tip was chosen last.
        FormationNumTip = NumTip1;
        if (Num == Game.DockMgr.AlertFormationID)
        {
            // Alert formation, not marching or under attack, outside first peace time: green
            // prepare total, and green max extra of role boost 46 * 6.
            if (state != (int)FormationState.March && state != (int)FormationState.Attacked)
            {
                if (!DockUI.IsFristPeaceTime)
                {
                    Count = Count + Green + "+" + Game.DockMgr.GetAllPrepare(0) + "[-]";
                    max = max + Green + "+" + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(46) * 6 + "[-]";
                    FormationNumTip = NumTip2;
                }
            }
            else if (Game.DockMgr.AllSupportArmy(Num) > 0 && state == (int)FormationState.Attacked)
            {
                Count = Count + Blue + "+" + Game.DockMgr.AllSupportArmy(Num) + "[-]";
                max = max + Blue + "+" + temptyLoadnum + "[-]";
                FormationNumTip = NumTip5;
            }

            // Reinforcements are appended to the alert formation in any state except Attacked.
            // Their tip depends on whether the green prepare segment was also shown.
            if (Game.DockMgr.GetAllReinforcesArmy(0) > 0 && state != (int)FormationState.Attacked)
            {
                Count = Count + Blue + "+" + Game.DockMgr.GetAllReinforcesArmy(0) + "[-]";
                max = max + Blue + "+" + Game.DockMgr.GetReinforceALlNum(ThisAC) + "[-]";
                if (state != (int)FormationState.March && state != (int)FormationState.Attacked && !DockUI.IsFristPeaceTime)
                {
                    FormationNumTip = NumTip3;
                }
                else
                {
                    FormationNumTip = NumTip4;
                }
            }

        }
        else
        {
            if (Game.DockMgr.AllSupportArmy(Num) > 0 && state == (int)FormationState.Attacked)
            {
                Count = Count + Blue + "+" + Game.DockMgr.AllSupportArmy(Num) + "[-]";
                max = max + Blue + "+" + temptyLoadnum + "[-]";
                FormationNumTip = NumTip5;
            }
        }

        FormationNum.text = Count + "/" + max;
    }

    string FormationNumTip;
    /// <summary>
    /// Shows the tip chosen by the last SetNumAndColor call; it is null if the count has never been
    /// built.
    /// </summary>
    public void ClickFormationNumTip()
    {
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), FormationNumTip, this.gameObject, new Vector3(-5f, 0f, 0f), true, false);
    }

    public void RelaseFormationNumTip()
    {
        DesTipMgr.CloseTip();
    }

    public void OpenDetail()
    {
        OnClickFormation();
    }
    /// <summary>
    /// In send-army mode only Standby, Defence, Alert and Training formations can be chosen. Others
    /// push message -120015. Clicking an empty locked slot pushes message -127008, and an empty
    /// unlocked slot does nothing.
    /// </summary>
    void OnClickFormation()
    {
        if (Formation != null)
        {
            if (SendArmy)
            {//跳出派遣出征的提示
                if (Formation.state == (int)FormationState.Standby
                    || Formation.state == (int)FormationState.Defence
                    || Formation.state == (int)FormationState.Alert
                    || Formation.state == (int)FormationState.Training
                    )
                {
                    if (SendFormationUI != null)
                    {
                        SendFormationUI.SetFormationID(Num);
                    }
                    OpenFormationInfo(Formation, true);
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120015, false);
                }
            }
            else
            {
                OpenFormationInfo(Formation);
            }
        }
        else
        {
            if (Suo.activeSelf)
            {
                MessageCase messageCase = new MessageCase();
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127008, false);
            }
        }
    }

    /// <summary>
    /// Both branches open the same detail prefab. The send variant first hands the window the
    /// send-army UI, so the detail window can report back to it. The SendArmy parameter hides the
    /// field of the same name.
    /// </summary>
    void OpenFormationInfo(S2CWarShipFormation info,bool SendArmy = false)
    {
       
        if (SendArmy)
        {
            ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
            DockFormationInfo DFI = (DockFormationInfo)c;
            DFI.SendParent(SendFormationUI);


            DFI.InitFormationInfo(info, Num, SendArmy, false, Index);

            return;
        }
        ComponentBase cl = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
        DockFormationInfo DFIl = (DockFormationInfo)cl;
        DFIl.InitFormationInfo(info, Num, SendArmy, false, Index);
    }
}
