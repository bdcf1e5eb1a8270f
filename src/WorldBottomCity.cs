/*
 * Drives the bottom bar of the world screen. It keeps badge sprites and counters for alliance,
 * mail, the extra menu and quests in step with game state, relabels the function buttons when the
 * language changes, and places an edge marker that points from the view centre toward the player's
 * city. OnEnable hooks its refresh methods to events on the Game singleton and then runs them
 * once, so the bar also reflects changes that fired while it was disabled; OnDisable removes the
 * same handlers. Each refresh hides its badge first and shows it again only when its count or flag
 * calls for it. The marker is repositioned in LateUpdate every frame and on city moves, while
 * SetWorldPosition updates the coordinate labels and the distance shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;


public class WorldBottomCity : MonoBehaviour {


    /// <summary>
    /// Badge objects and count labels; each refresh method below toggles one of these and writes
    /// its label.
    /// </summary>
    public GameObject AllianceSpr;
    public UILabel ACountLab;
    public UISprite AllianceGiftTex;
    public GameObject MoreSpr;
    public GameObject MailSpr;
    public UILabel MCountLab;
    public GameObject QuestFinishSpr;
    public GameObject QuestAcceptSpr;
    public UILabel QuestCountLab;

    public GameObject AjustQuest;

    /// <summary>
    /// Coordinate readout and distance marker, used by SetWorldPosition, SetDistance and
    /// SetDistancePosition.
    /// </summary>
    public GameObject WorldPosition;
    public GameObject ChatTips;
    public UILabel WorldPositionLabX;
    public UILabel WorldPositionLabY;
    public UISprite PositionBg;
    public GameObject DisPosition;
    public UILabel DisLabel;

    ///  功能按钮初始化    
    public UIRadioButton[] FunctionBtn;

    /// <summary>
    /// Half-width of the marker's travel box in UI units: the marker sits at x = ±Range when the
    /// city lies mostly left or right of the view. Length is the half-height, and it is overwritten
    /// on every SetDistancePosition call, so its inspector value does not last.
    /// </summary>
    public float Range = 250f;
    public float Length = 250f;

    private static WorldBottomCity _instance = null;


    /// <summary>
    /// 切换语言文字索引
    /// </summary>
    public UILabel[] FuntionLabel = new UILabel[6];
    /// <summary>
    /// Text ids for FuntionLabel, matched by index; ChangeLanguage reads labelIndex[i] for each
    /// label, so the label array must not be longer than these six ids.
    /// </summary>
    int[] labelIndex = new int[] { 1080, 1077, 1078, 1076, 1079, 2000245 };

    /// <summary>
    /// Used to turn Mathf.Atan radians into degrees (× 180 / Pi) for the marker's rotation.
    /// </summary>
    float Pi = 3.1415927f;


    /// <summary>
    /// Subscriptions come first and the direct refresh calls after, so each badge is recomputed
    /// from current state on enable; the language handler is hooked only after its first call.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceOptSuccess;                                    
        // Most alliance events route to AllianceNoMySendCount, which recomputes the whole alliance
        // badge from the managers' current data instead of using the event's payload.
        Singleton<Game>.Instance.AllianceMyInviteSendCount += AllianceNoMySendCount;                      
        Singleton<Game>.Instance.AllianceApplianceCountUpdate += AllianceNoMySendCount;
        Singleton<Game>.Instance.OpenAllianceComments += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate += AllianceNoMySendCount;  
        Singleton<Game>.Instance.ACommentAddResp += PostCommentUpdate;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;       
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceEventNoreadUpdate += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent += CVPResOptUpdate;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent += AllianceGiftTexState;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetMemebersLaterEvent += AllianceNoMySendCount;
        Singleton<Game>.Instance.MailGroupInitCount += MailCount;
        Singleton<Game>.Instance.RoleDataUpdateTo += MoreCount;
        Singleton<Game>.Instance.WorldMianRadioBtnState += RadioBtnState;

        Singleton<Game>.Instance.AllianceDisMiss += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceLeave += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceChangeMember += AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceNoticeNewGift += AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceGiftOpen += AllianceGiftTexState;

        Singleton<Game>.Instance.MainMissionRespEvt += HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt += HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt += HandleDailyMissionEvt;
        Singleton<Game>.Instance.RefreshMissionEvt += HandleRefreshMissionEvt;
        Singleton<Game>.Instance.S2CWorldCityPointChange += OnWorldCityPointChang;
        Singleton<Game>.Instance.S2CTeleportEvt += OnTeleportCity;
        Singleton<Game>.Instance.VIPTime += QuestResetCheckSprite;

        Singleton<Game>.Instance.MainCityDataEvt += CheckIfShowQuestFinish;

        AllianceGiftTexState();
        AllianceNoMySendCount();
        MailCount();
        MoreCount();
        QuestResetCheckSprite();
        ChangeLanguage();

        Singleton<Game>.Instance.ChangeLanguageEvt += ChangeLanguage;
    }

    /// <summary>
    /// Must remove exactly the handlers added in OnEnable; any handler left attached would keep the
    /// Game singleton calling this component after it is disabled or destroyed.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceMyInviteSendCount -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceApplianceCountUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.OpenAllianceComments -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.ACommentAddResp -= PostCommentUpdate;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceEventNoreadUpdate -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent -= CVPResOptUpdate;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent -= AllianceGiftTexState;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent -= AllianceNoMySendCount;
        Singleton<Game>.Instance.S2CGetMemebersLaterEvent -= AllianceNoMySendCount;

        Singleton<Game>.Instance.MailGroupInitCount -= MailCount;
        Singleton<Game>.Instance.RoleDataUpdateTo -= MoreCount;
        Singleton<Game>.Instance.WorldMianRadioBtnState -= RadioBtnState;

        Singleton<Game>.Instance.AllianceDisMiss -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceLeave -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceChangeMember -= AllianceOptSuccess;
        Singleton<Game>.Instance.AllianceNoticeNewGift -= AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceGiftOpen -= AllianceGiftTexState;

        Singleton<Game>.Instance.MainMissionRespEvt -= HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt -= HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt -= HandleDailyMissionEvt;
        Singleton<Game>.Instance.RefreshMissionEvt -= HandleRefreshMissionEvt;
        Singleton<Game>.Instance.S2CWorldCityPointChange -= OnWorldCityPointChang;       
        Singleton<Game>.Instance.S2CTeleportEvt -= OnTeleportCity;
        Singleton<Game>.Instance.VIPTime -= QuestResetCheckSprite;

        Singleton<Game>.Instance.MainCityDataEvt -= CheckIfShowQuestFinish;

        Singleton<Game>.Instance.ChangeLanguageEvt -= ChangeLanguage;
    }

    /// <summary>
    /// 改变语言
    /// </summary>
    void ChangeLanguage()
    {
        // Loads the text table on first use, so GetText has data even if this runs before any
        // other text lookup.
        if (ExlDataMgr.Text == null)
        {
            Singleton<ExlDataMgr>.Instance.InitText();
        }
        if (FuntionLabel != null)
        {
            for (int i = 0; i < FuntionLabel.Length; i++)
            {
                UILabel label = FuntionLabel[i];
                // Unassigned slots are skipped, and their ids go unused.
                if (label != null)
                {
                    label.text = ExlDataMgr.GetText(labelIndex[i]);
                }
            }
        }
    }

    /// <summary>
    /// Set in Awake, so it is null until an instance has woken, and a later instance replaces an
    /// earlier one.
    /// </summary>
    public static WorldBottomCity Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Joining, leaving, dismissal or member changes affect gift data, the alliance counter and the
    /// alliance quest count, so all three are refreshed.
    /// </summary>
    void AllianceOptSuccess()
    {
        AllianceGiftTexState();
        AllianceNoMySendCount();
        QuestResetCheckSprite();
    }

    /// <summary>
    /// The mission handlers ignore their payloads and recount from the Game.QuestMgr lists.
    /// </summary>
    void HandleRefreshMissionEvt(S2CRefreshMission info)
    {
        QuestResetCheckSprite();
    }

    /// <summary>
    /// 日常任务显示
    /// </summary>
    /// <param name="info"></param>
    void HandleDailyMissionEvt(S2CDailyMission info)
    {
        QuestResetCheckSprite();
    }

    /// <summary>
    /// 主线显示
    /// </summary>
    /// <param name="info"></param>
    void HandleMainMissionRespEvt(S2CMissionInfo info)
    {
        QuestResetCheckSprite();
    }

    /// <summary>
    /// 日常任务显示
    /// </summary>
    /// <param name="info"></param>
    void HandleDailyMissionRespEvt(S2CDailyMissionInfo info)
    {
        QuestResetCheckSprite();
    }    

    /// <summary>
    /// Hides the ready-to-claim sprite, then shows it only when the base building level reaches the
    /// value parsed from config 120 (second argument) and at least one quest is ready. int.Parse
    /// throws if that config value is not an integer.
    /// </summary>
    void CheckIfShowQuestFinish()
    {
        QuestFinishSpr.SetActive(false);

        int baseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        bool ShowArea = baseLevel >= int.Parse(ExlField_GameConfig.GetArg2(120));

        if (!ShowArea)
        {
            return;
        }

        // Stops at the first list that reports a finished quest. QuestFinishState also returns
        // true whenever EmpireQuestFinished is non-empty, so that alone shows the sprite.
        if (QuestFinishState(Game.QuestMgr.dailyMissionList)
            || QuestFinishState(Game.QuestMgr.AllianceMissionList)
            || QuestFinishState(Game.QuestMgr.VIPMissionList))
        {
            QuestFinishSpr.SetActive(true);
        }
    }

    /// <summary>
    /// 重置主城自由任务与科技研究 可接受显示
    /// </summary>
    void QuestResetCheckSprite()
    {
        // Runs the finished-quest check as well, so every caller of this method refreshes both
        // quest sprites.
        CheckIfShowQuestFinish();

        QuestAcceptSpr.SetActive(false);
        // Counts state-0 entries. Alliance quests count only while in an alliance, and VIP quests
        // only while VIP is active. Example: 2 daily and 1 alliance entries in state 0, with VIP
        // inactive, give 3.
        int num = 0;
        num += QuestAcceptCount(Game.QuestMgr.dailyMissionList);

        if (Game.AlliancesMgr.AllianceState)
        {
            num += QuestAcceptCount(Game.QuestMgr.AllianceMissionList);
        }

        if (Game.VIPMgr.GetifActive())
        {
            num += QuestAcceptCount(Game.QuestMgr.VIPMissionList);
        }

        // At zero the sprite stays hidden and the label keeps its previous text.
        if (num > 0)
        {
            QuestAcceptSpr.SetActive(true);
            QuestCountLab.text = num.ToString();
        }
    }

    ///任务待领取状态显示
    bool QuestFinishState(List<S2CDailyMissionInfo> list)
    {
        // Checked before the list, so any finished empire quest makes every call return true,
        // whichever list was passed.
        if (Game.QuestMgr.EmpireQuestFinished.Count > 0)
        {
            return true;
        }

        foreach (S2CDailyMissionInfo info in list)
        {
            // State 2 counts as finished and waiting to be claimed; the first match ends the scan.
            if (info.state == 2)
            {
                return true;
            }
        }

        return false;
    }

    ///任务可接受状态显示
    int QuestAcceptCount(List<S2CDailyMissionInfo> list)
    {
        int num = 0;
        foreach (S2CDailyMissionInfo info in list)
        {
            // State 0 counts as available to accept; an empty list gives 0.
            if (info.state == 0)
            {
                num++;
            }
        }
        return num;
    }    


    /// <summary>
    /// 设置所有按钮堆栈数量为1(仅1层)
    /// </summary>   
    void RadioBtnState(int StackCount)
    {
        // Only a stack count of zero resets the buttons; other values leave them untouched. Each
        // button must carry a BoxCollider, or GetComponent returns null and the enabled assignment
        // throws.
        if (StackCount == 0)
        {
            for (int i = 0; i < this.FunctionBtn.Length; i++)
            {
                this.FunctionBtn[i].InitRaidBtn();
                this.FunctionBtn[i].gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    public void MailCount()
    {
        // Hidden first. It stays hidden until main city data exists and the base building has
        // reached the level parsed from config 120 (first argument, where the quest check uses the
        // second).
        MailSpr.SetActive(false);
        if (Game.CityMgr.MainCityInfo == null
            || (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(120)))
            )
        {
            return;
        }

        if (Game.MailMgr.InboxCount != 0 || Game.MailMgr.ReportsCount!=0)
        {
            MailSpr.SetActive(true);
            // The combined count is capped for display: 60 inbox + 45 reports = 105 shows "99+",
            // while 40 + 5 shows "45".
            if (Game.MailMgr.InboxCount + Game.MailMgr.ReportsCount > 99)
            {
                MCountLab.text = "99+";
            }
            else
            {
                MCountLab.text = (Game.MailMgr.InboxCount+Game.MailMgr.ReportsCount).ToString();             
            }
            //新邮件推送音效
            AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/xiaoxituisong");
            // The sound plays on every call that finds unread mail, including the call from
            // OnEnable and each MailGroupInitCount event, not only when the count grows.
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }

    }

    void MoreCount()
    {
        MoreSpr.SetActive(false);
        if (Singleton<Game>.Instance == null) return;
        // The sprite shows only when RoleData holds both keys 107 and 110, with 107 equal to 1 and
        // 110 at least 1. Any other case, including a missing key, leaves it hidden.
        if (Singleton<Game>.Instance.RoleData.ContainsKey(107) && Singleton<Game>.Instance.RoleData.ContainsKey(110))
        {
         if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1)
            {
                MoreSpr.SetActive(true);
            }
         else
            {
                this.MoreSpr.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The payload is unused; a posted comment only triggers a full recount.
    /// </summary>
    void PostCommentUpdate(PBAllianceComment comment)
    {
        AllianceNoMySendCount();
    }

    void AllianceGiftTexState()
    {
        // Shown when any alliance gift has state 0; the loop stops at the first one. AllianceInfo
        // is read without a null check, so it must be set here.
        AllianceGiftTex.gameObject.SetActive(false);
        bool state = false;
        foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts)
        {
            if (gift.state == 0)
            {
                state = true;
                break;
            }
        }
        if (state)
        {
            AllianceGiftTex.gameObject.SetActive(true);
        }
    }

    void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        AllianceNoMySendCount();
    }

    void CVPResOptUpdate(List<PBIntLongKeyValue> helps)
    {
        AllianceNoMySendCount();
    }

    public void AllianceNoMySendCount()
    {
        // Hidden first and left hidden outside an alliance, so no other alliance data is read
        // then.
        AllianceSpr.SetActive(false);
        if (!Game.AlliancesMgr.AllianceState)
        {
            return;
        }
        // Sums unread event messages, pending applications and both fields of the war count pair,
        // then adds count1, the help requests this player can still answer.
        int count = 0;
        count += Game.AlliancesMgr.EventMsgNoReadCount;
        count += Game.AlliancesMgr.AllianceInfo.apply_list_count;
        count += Game.AlliancesMgr.AllianceWarCount.key;
        count += Game.AlliancesMgr.AllianceWarCount.value;
        int count1 = 0;
        //联盟帮助次数！
        foreach (PBAllianceHelpInfo info in Game.AlliancesMgr.AllianceInfo.helps)
        {
            // Counts help requests from other players whose end_time is still ahead of the server
            // time value divided by 1000. The player's own requests and expired ones are skipped.
            if (info.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id && info.end_time > Game.GetServerTimeSeconds() / 1000)
            {
                count1++;
            }
        }

        for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
        {
            // A resource request counts only if it belongs to another player, has not ended, has
            // fewer helpers than MaxResHelpCount, has not already been helped by this player, and
            // has state 0.
            if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id &&
                  Game.AlliancesMgr.AllianceResOptInfoList[i].endTime > Game.GetServerTimeSeconds() / 1000 &&
                  Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount &&
                  !Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) &&
               Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
            {
                count1++;
            }
        }
        count += count1;

        if (count > 0)
        {
            AllianceSpr.SetActive(true);
            // Example: 3 unread + 1 application + 0 + 2 war + 2 helps = 8 shows "8"; a total of
            // 120 shows "99+".
            if (count > 99)
            {
                ACountLab.text = "99+";
            }
            else
            {
                ACountLab.text = count.ToString();
            }
        }
    }

    /// <summary>
    /// Both city-move events only reposition the marker; the distance label is left to
    /// SetWorldPosition.
    /// </summary>
    public void OnWorldCityPointChang()
    {
        SetDistancePosition();
    }

    public void OnTeleportCity(S2CTeleport teleport)
    {
        SetDistancePosition();
    }

    public void SetWorldPosition(int x,int y)
    {
        // Does nothing while the coordinate labels are inactive, so neither the text nor the
        // distance is updated then.
        if (WorldPositionLabX.gameObject.activeSelf)
        {
            WorldPositionLabX.text = x.ToString();
            WorldPositionLabY.text = y.ToString();           
            TweenColor[] ColorTweens = WorldPosition.GetComponentsInChildren<TweenColor>();
            foreach (TweenColor tween in ColorTweens)
            {
                // Rewinding before enabling replays each colour tween from its start on every
                // update, even if one is still running.
                tween.ResetToBeginning();
                tween.enabled = true;
            }
            SetDistance(x, y);
        }
    }


    /// <summary>
    /// Runs after all Update calls each frame, so the marker uses view positions already changed in
    /// this frame's Update calls.
    /// </summary>
    void LateUpdate()
    {
        SetDistancePosition();
    }

    public void ClickDistance()
    {
        // An open teleport window takes priority: the click only closes it, and the view does not
        // move.
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        World.Instance.CloseLandInfoCircle();
        World.Instance.GotoMyPosition();
    }

    void SetDistance(int x,int y)
    {
        // Converts the player's land point into unit coordinates before measuring the distance to
        // (x, y).
        WorldUnit CenterUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int Distance = World.GetDistance(CenterUnit.x, CenterUnit.y, x, y);      
        // Below 10 units, the marker hides at a distance of 2 or less and otherwise follows
        // World.ifShowDis; from 10 up it is shown. Example: 1 hides, 5 depends on ifShowDis, 12
        // shows.
        if (Distance < 10)
        {
            if (Distance <= 2)
            {
                DisPosition.SetActive(false);
                return;
            }
            else
            {
                bool ifShow = World.Instance.ifShowDis();
                DisPosition.SetActive(ifShow);                
                if (!ifShow) return;                
            }
        }
        else if (!DisPosition.activeSelf)
        {
            DisPosition.SetActive(true);
        }
        DisLabel.text = Distance.ToString();
        // The label is turned 180 degrees when the target x is at or right of the city's x, and
        // reset otherwise.
        if (x >= CenterUnit.x)
        {
            DisLabel.transform.localEulerAngles = new Vector3(0, 0, 180);
        }
        else
        {
            DisLabel.transform.localEulerAngles = Vector3.zero;
        }
    }

    void SetDistancePosition()
    {
        // Skips the work while the background is fully transparent or the world view is not
        // active.
        if (PositionBg.color.a == 0 || !WorldUIMain.Instance.isInWorld) return;
        // CenterUnit is the player's city in pixel space. The view centre is taken as the negated
        // local position of World's collider object.
        WorldUnit CenterUnit = World.TransformLandToPixel(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        // Half-height of the travel box: the top UI's local y minus 180, recomputed on every call.
        Length = WorldUIMain.Instance.TopCityUI.transform.localPosition.y-180f;
        int UiCenterUnitX = -(int)World.Instance.ColliderObj.transform.localPosition.x;
        int UiCenterUnitY = -(int)World.Instance.ColliderObj.transform.localPosition.y;
        int x = Mathf.Abs(UiCenterUnitX - CenterUnit.x);
        int y = Mathf.Abs(UiCenterUnitY - CenterUnit.y);
        // When the horizontal gap dominates, the marker is pinned to the left or right edge at
        // ±Range and slides vertically by Length times the slope. Otherwise it is pinned to the
        // top or bottom at ±Length and slides horizontally by Range times the inverse slope.
        if (x >= y)
        {           
            // A positive horizontal difference means the city lies left of the view centre, so the
            // marker goes to x = -Range. Example: view centre (100, 0) and city (0, 50) give x =
            // 100, y = 50, position (-Range, 0.5 × Length), and angle atan(-0.5) = -26.57° + 180 =
            // 153.43°.
            if (x == UiCenterUnitX - CenterUnit.x)
            {
                // Since x ≥ y, x = 0 means both gaps are zero, which also avoids dividing by x
                // below.
                if (x == 0)
                {
                    DisPosition.transform.localPosition = new Vector3(-Range, 0, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, 180);
                    return;
                }
                DisPosition.transform.localPosition = new Vector3(-Range, -Length * (UiCenterUnitY - CenterUnit.y) / x, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan((float)(UiCenterUnitY - CenterUnit.y) / (float)x) * 180 / Pi + 180);

            }
            else
            {
                // City to the right: the marker goes to x = +Range, and the angle is the negated
                // arctangent without the 180° offset.
                DisPosition.transform.localPosition = new Vector3(Range, -Length * (UiCenterUnitY - CenterUnit.y) / x, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, -Mathf.Atan((float)(UiCenterUnitY - CenterUnit.y) / (float)x) * 180 / Pi);
                
            }
        }
        else
        {            
            // A positive vertical difference means the city lies below the view centre, so the
            // marker goes to y = -Length with the angle offset by -90°. The other branch places it
            // at +Length with the sign flipped and +90°.
            if (y == UiCenterUnitY - CenterUnit.y)
            {
                if (y == 0)
                {
                    DisPosition.transform.localPosition = new Vector3(0, Length, 0);
                    DisPosition.transform.localEulerAngles = new Vector3(0, 0, 0);
                    return;
                }
                DisPosition.transform.localPosition = new Vector3(Range * (CenterUnit.x - UiCenterUnitX) / y, -Length, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan((float)(CenterUnit.x - UiCenterUnitX) / (float)y) * 180 / Pi - 90);

            }
            else
            {
                DisPosition.transform.localPosition = new Vector3(Range * (CenterUnit.x - UiCenterUnitX) / y, Length, 0);
                DisPosition.transform.localEulerAngles = new Vector3(0, 0, -Mathf.Atan((float)(CenterUnit.x - UiCenterUnitX) / (float)y) * 180 / Pi +90);
            }
        }
    }

    /// <summary>
    /// 设置主线显示
    /// </summary>
    /// <param name="b"></param>
    public void AjustQuestView(bool b)
    {
        if (b)
        {
            this.AjustQuest.SetActive(true);
        }
        else
        {
            this.AjustQuest.SetActive(false);
        }
    }

    public void SetWorldPositionState(bool inworld)
    {
        if (inworld)
        {
            WorldPosition.SetActive(true);
        }
        else
        {
            WorldPosition.SetActive(false);
        }
    }
}
