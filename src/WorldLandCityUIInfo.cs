/*
 * Info panel for a city tile on the world map. It is filled either by InitLocal from local land
 * data or by InitNet from server land updates. GetType reduces the tile type and the owner's
 * relation to the player to a code from -1 to 5. InitBtns turns that code into buttons placed on a
 * small grid. Later updates for the same point go through InitAboutAllianc, which rebuilds the
 * buttons from both players' alliance states. The handlers share rss, the unit index and the land
 * point, run their checks in a fixed order, and either show a message box or open another window.
 */
using UnityEngine;
using net_pb;

public class WorldLandCityUIInfo : ComponentBase
{
    public GameObject EnterCityBtn;
    public GameObject ProfileBtn;
    public GameObject ScoutBtn;
    public GameObject AttackBtn;
    public GameObject AttackBtn2;
    public GameObject RallyBtn;
    public GameObject ReinForce;
    public GameObject ResourcesHelp;
    public GameObject GoHome;
    public GameObject ViewArmy;
    public GameObject TrackBtn;

    public UITexture HeadingImg;
    public UIButton AllianceBtn;
    public UILabel AllianceBtnLab;

    public UILabel CityName;
    public UILabel Owner;
    public UILabel Power;
    public UILabel Kills;
    public UILabel Alliance;
    public UILabel Kingdom;
    public UILabel Position;

    /// <summary>
    /// Button layout grid. height1 is the top row and height2 the bottom row of a two-row layout;
    /// height3 is used when there is a single row. width1 and width2 are the left and right
    /// columns, and x 0 centres a button. For example, ScoutBtn at (width2, height1) sits at (120,
    /// -80).
    /// </summary>
    const int height1 = -80;
    const int height2 = -140;
    const int height3 = -110;

    const int width1 = -120;
    const int width2 = 120;

    private net_pb.PBRss rss;
    /// <summary>
    /// Point latched by InitNet or InitLocal. The value 0,0 means none has been latched yet, and
    /// later server updates are matched against it.
    /// </summary>
    int thisX = 0, thisY = 0;

    /// <summary>
    /// 城市在棋盘上的位置
    /// </summary>
    private int xIndex = -1;
    private int yIndex = -1;

    /// <summary>
    /// 城市所在单位的左下角地块
    /// </summary>
    private int xLand = -1;
    private int yLand = -1;

    void OnEnable()
    {
        // Every handler added here is removed in OnDisable, so a hidden panel receives no events.
        Game.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
        Game.Instance.AllianceApplySuccess += AllianceApplySuccess;
        Game.Instance.AllianceOptResp += S2CSendInvite;
        // Moving in the world closes this panel.
        Game.Instance.MoveInWorld += FinishWindow;
        Game.Instance.S2CLandResChangeEvt += InitNet;
    }

    void OnDisable()
    {
        Game.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
        Game.Instance.AllianceApplySuccess -= AllianceApplySuccess;
        Game.Instance.AllianceOptResp -= S2CSendInvite;
        Game.Instance.MoveInWorld -= FinishWindow;
        Game.Instance.S2CLandResChangeEvt -= InitNet;
    }

    public void FinishWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(1);
    }

    /// <summary>
    /// Codes by branch. For rss.type 5: 0 is the player's own tile, 5 an alliance member's, 4
    /// anyone else's. For rss.type 6: 2 is own, 3 ally, 1 other. A null rss or any other type gives
    /// -1, for which InitBtns shows nothing.
    /// </summary>
    private int GetType(net_pb.PBRss rss)
    {
        int type = -1;
        if (rss != null)
        {
            if (rss.type == 5)
            {
                if (rss.roleId == Game.Instance.ClientRoleInfo.role_id)
                {
                    type = 0;
                }
                else if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
                {
                    type = 5;
                }
                else
                {
                    type = 4;
                }
            }
            else if (rss.type == 6)
            {
                if (rss.roleId == Game.Instance.ClientRoleInfo.role_id)
                {
                    type = 2;
                }
                else if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
                {
                    type = 3;
                }
                else
                {
                    type = 1;
                }
            }
        }
        return type;
    }

    /// <summary>
    /// Only activates and places buttons for the given code and never hides one. InitAboutAllianc
    /// does the hiding before it rebuilds.
    /// </summary>
    private void InitBtns(int cityType)
    {
        if (cityType == 0)
        {
            EnterCityBtn.SetActive(true);
            EnterCityBtn.transform.localPosition = new Vector3(0, height3, 0);
        }
        else if (cityType == 2)
        {
            GoHome.SetActive(true);
            GoHome.transform.localPosition = new Vector3(width1, height3, 0);
            ViewArmy.SetActive(true);
            ViewArmy.transform.localPosition = new Vector3(width2, height3, 0);
        }
        else if (cityType == 3)
        {
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            // For an ally's tile, the scout and attack buttons are shown but disabled.
            ScoutBtn.GetComponent<UIButton>().isEnabled = false;
            AttackBtn2.SetActive(true);
            AttackBtn2.transform.localPosition = new Vector3(0, height2, 0);
            AttackBtn2.GetComponent<UIButton>().isEnabled = false;
        }
        else if (cityType == 1)
        {
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            AttackBtn2.SetActive(true);
            AttackBtn2.transform.localPosition = new Vector3(0, height2, 0);
        }
        else if (cityType == 4)
        {
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.SetActive(true);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            RallyBtn.SetActive(true);
            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);
            // Rally stays disabled unless the player is in an alliance and the target's allianceId
            // is positive.
            if (!Game.AlliancesMgr.AllianceState || rss.allianceId <= 0)
            {
                RallyBtn.GetComponent<UIButton>().isEnabled = false;
            }
            AttackBtn.SetActive(true);
            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);
        }
        else if (cityType == 5)
        {
            ResourcesHelp.SetActive(true);
            ResourcesHelp.transform.localPosition = new Vector3(0, height1, 0);
            ProfileBtn.SetActive(true);
            ProfileBtn.transform.localPosition = new Vector3(width1, height2, 0);
            ReinForce.SetActive(true);
            ReinForce.transform.localPosition = new Vector3(width2, height2, 0);
        }

        // The track button is turned on only for codes 0, 4 and 5, and only here; InitAboutAllianc
        // never hides it.
        if (cityType == 0 || cityType == 4 || cityType == 5)
        {
            TrackBtn.SetActive(true);
        }
    }

    void S2CSendInvite(net_pb.S2CAllianceOperate ays)
    {
        // Any alliance operation response ends the loading indicator. Only opt_type 2, the
        // operation ClickAllianceBtn sends to an unallied target, shows a message.
        LittleLoading.Close();

        if (ays.opt_type == 2)
        {
            string text = ExlDataMgr.GetText(130);
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(text, null);
        }
    }

    void AllianceApplySuccess(long allianceId)
    {
        LittleLoading.Close();
        // Disabling the button stops the apply from being sent again while the panel stays open.
        // The pushed message receives the target's alliance name.
        AllianceBtn.isEnabled = false;
        Singleton<MessageTotalMgr>.Instance.PushMessage(45, false, new object[] { rss.allianceName });
    }

    void AllianceJoinOrCreat()
    {
        LittleLoading.Close();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
    }

    /// <summary>
    /// Uses the same two conditions as InitAllianceBtnState, so the action matches the label shown.
    /// A player in an alliance viewing an unallied target sends operation 2 with a copy of the
    /// target's details. A player outside any alliance viewing an allied target asks to join that
    /// alliance. Other combinations do nothing.
    /// </summary>
    void ClickAllianceBtn()
    {
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            net_pb.PBPlayerInfo requestInfo = new net_pb.PBPlayerInfo();
            requestInfo.user_id = rss.userId;
            requestInfo.role_id = rss.roleId;
            requestInfo.role_name = rss.roleName;
            requestInfo.avatar = rss.avatar;

            requestInfo.power = rss.power;
            requestInfo.alliance_id = rss.allianceId;
            requestInfo.alliance_name = rss.allianceName;
            requestInfo.alliance_tag = rss.allianceTag;
            requestInfo.kills = rss.kills;

            GameSendMsg.C2SAllianceOperate(2, rss.roleId, "0", string.Empty, requestInfo, requestInfo.role_name);
        }
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            // The loading indicator opened here is closed again by AllianceApplySuccess or
            // AllianceJoinOrCreat.
            LittleLoading.Open(10f);
            GameSendMsg.C2SAllianceJoin(rss.allianceId);
        }
    }

    void InitAllianceBtnState()
    {
        // Hidden first, so the button shows only when one of the two cases below holds, each with
        // its own label.
        AllianceBtn.gameObject.SetActive(false);
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            AllianceBtn.gameObject.SetActive(true);
            AllianceBtnLab.text = ExlDataMgr.GetText(1824);
        }
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            AllianceBtn.gameObject.SetActive(true);
            AllianceBtnLab.text = ExlDataMgr.GetText(1867);
        }
    }

    /// <summary>
    /// The first call, unless InitLocal has run, fills the whole panel. Later calls only refresh alliance state and buttons,
    /// and only when the point equals the latched one. Updates for other tiles are ignored.
    /// </summary>
    public void InitNet(net_pb.PBRss rss)
    {
        if (thisX == 0 && thisY == 0)
        {
            thisX = rss.point.x;
            thisY = rss.point.y;
        }
        else
        {
            // Points are compared in land coordinates, the same values InitLocal stores.
            if (thisX == rss.point.x && thisY == rss.point.y)
            {
                this.rss = rss;
                InitAboutAllianc();
            }
            return;
        }
        
        // Reached only on the latching call, so the full fill below runs once per panel.
        this.rss = rss;

        int type = GetType(rss);

        InitBtns(type);

        // rss.point is a land point. It is converted to unit indices for the handlers, and the
        // unit indices are converted to view coordinates only for the label.
        WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        xIndex = unit.x;
        yIndex = unit.y;
        xLand = rss.point.x;
        yLand = rss.point.y;

        WorldUnit ViewUnit2 = World.TransformUnitToViewUnit(unit.x, unit.y);
        Position.text = "X:" + ViewUnit2.x + " Y:" + ViewUnit2.y;

        CityName.text = rss.roleName;
        // With a tag, for example tag TAG and role name Lord, Owner reads (TAG)Lord.
        if (string.IsNullOrEmpty(rss.allianceTag))
        {
            Owner.text = rss.roleName;
        }
        else
        {
            Owner.text = "(" + rss.allianceTag + ")" + rss.roleName;
        }

        // Formatted with ToQianFenHaoString here, while InitLocal shows the raw numbers.
        Power.text = GameCoinUtil.ToQianFenHaoString(rss.power);
        Kills.text = GameCoinUtil.ToQianFenHaoString(rss.kills);

        if (!string.IsNullOrEmpty(rss.allianceName))
        {
            Alliance.text = rss.allianceName;
        }
        else
        {
            Alliance.text = ExlDataMgr.GetText(1019);
        }

        Kingdom.text = rss.kingdom;

        string path = "Textures/HeadIcons/" + rss.avatar;
        // Resources.Load returns null for a missing path, which leaves the image without a
        // texture.
        HeadingImg.mainTexture = Resources.Load(path) as Texture;

        // Only this server path sets the alliance button on the first fill; InitLocal leaves it as
        // the prefab had it.
        InitAllianceBtnState();
    }

    /// <summary>
    /// Hides every action button except EnterCity's replacements and TrackBtn, then rebuilds them
    /// with InitBtns for own tiles, else from the two players' alliance states. This can differ from the set InitBtns gave.
    /// </summary>
    private void InitAboutAllianc()
    {
        InitAllianceBtnState();

        // TrackBtn is not in this list, so it keeps whatever InitBtns set.
        EnterCityBtn.SetActive(false);
        ProfileBtn.SetActive(false);
        ScoutBtn.SetActive(false);
        AttackBtn.SetActive(false);
        AttackBtn2.SetActive(false);
        RallyBtn.SetActive(false);
        ReinForce.SetActive(false);
        ResourcesHelp.SetActive(false);
        GoHome.SetActive(false);
        ViewArmy.SetActive(false);
        if (!string.IsNullOrEmpty(rss.allianceName))
        {
            Alliance.text = rss.allianceName;
        }
        else
        {
            Alliance.text = ExlDataMgr.GetText(1019);
        }
        // After the own-tile case returns, the four alliance blocks below cover each combination
        // of the two flags, so exactly one of them runs.
        int ownType = GetType(rss);
        // The player's own tiles keep their fixed buttons whatever the alliance states.
        if (ownType == 0 || ownType == 2)
        {
            InitBtns(ownType);
            return;
        }
        //本地玩家已加入联盟,目标玩家没有加入联盟
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);
            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);
            // In the first three combinations, Rally is shown but disabled.
            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }
        //本地玩家没有加入联盟,目标玩家已加入联盟
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);
            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);
            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }
        //本地玩家没有加入联盟,目标玩家没有加入联盟
        if (!Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            ProfileBtn.SetActive(true);
            ScoutBtn.SetActive(true);
            RallyBtn.SetActive(true);
            AttackBtn.SetActive(true);

            ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
            ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
            RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);
            AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);
            RallyBtn.GetComponent<UIButton>().isEnabled = false;
        }
        //本地玩家已加入联盟,目标玩家也加入了联盟
        if (Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            //在我方联盟
            if (Game.AlliancesMgr.isInMyAlliance(rss.roleId) || rss.allianceName == Game.AlliancesMgr.AllianceInfo.name)
            {
                // A fellow member is recognised either by the manager's member check or by an
                // alliance name equal to the player's own.
                ResourcesHelp.SetActive(true);
                ProfileBtn.SetActive(true);
                ReinForce.SetActive(true);

                ResourcesHelp.transform.localPosition = new Vector3(0, height1, 0);
                ProfileBtn.transform.localPosition = new Vector3(width1, height2, 0);
                ReinForce.transform.localPosition = new Vector3(width2, height2, 0);
            }
            else//不在我方联盟
            {
                ProfileBtn.SetActive(true);
                ScoutBtn.SetActive(true);
                RallyBtn.SetActive(true);
                AttackBtn.SetActive(true);

                ProfileBtn.transform.localPosition = new Vector3(width1, height1, 0);
                ScoutBtn.transform.localPosition = new Vector3(width2, height1, 0);
                RallyBtn.transform.localPosition = new Vector3(width1, height2, 0);
                AttackBtn.transform.localPosition = new Vector3(width2, height2, 0);
                // Enabled explicitly, because an earlier pass on this panel may have disabled it.
                RallyBtn.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }

    public void InitLocal(WorldLandData data)
    {
        rss = data.res;

        int type = GetType(data.res);

        InitBtns(type);
        xIndex = data.xIndex;
        yIndex = data.yIndex;
        xLand = data.res.point.x;
        yLand = data.res.point.y;
        // Latching the land point here means InitNet later only refreshes this same point and
        // ignores others.
        thisX = xLand;
        thisY = yLand;

        // Shows xIndex and yIndex as given, without the view conversion that InitNet applies.
        Position.text = "X:" + xIndex + " Y:" + yIndex;

        CityName.text = data.res.roleName;
        if (string.IsNullOrEmpty(data.res.allianceTag))
        {
            Owner.text = data.res.roleName;
        }
        else
        {
            Owner.text = "(" + data.res.allianceTag + ")" + data.res.roleName;
        }

        Power.text = data.res.power.ToString();
        Kills.text = data.res.kills.ToString();

        if (!string.IsNullOrEmpty(rss.allianceName))
        {
            Alliance.text = rss.allianceName;
        }
        else
        {
            Alliance.text = ExlDataMgr.GetText(1019);
        }

        Kingdom.text = data.res.kingdom;
        string path = "Textures/HeadIcons/" + data.res.avatar;
        HeadingImg.mainTexture = Resources.Load(path) as Texture;
    }

    //收兵回城
    void OnGoHome()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        // The march is looked up by the land point, not the unit index.
        int marchId = Game.MyMarchListMgr.GetBattleMarchIdByIndex(xLand, yLand);
        GameSendMsg.C2SMarchGoHome(marchId);
    }
    //查看部队
    void OnViewArmy()
    {
        net_pb.PBMarchInfo info = Game.MyMarchListMgr.GetBattleMarchByIndex(xLand, yLand);
        WorldUIMain.Instance.ViewTroopInfo(info.troop, info.state, info.heroLevel, info.heroName);
    }

    void OnEnterCity()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        // Switches to the world UI view first when it is not already showing, then changes scene.
        if (!WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.OnView();
        }
        //进入城市
        WorldUIMain.Instance.OnSceneChange(null, true);
    }

    void OnProfile()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        WorldUIMain.Instance.OnProfile(rss.roleId, rss.userId);
    }

    void OnScout()
    {
        // Checks run in order, and the first one that fails shows its message and stops. They are:
        // the target is in the player's alliance, no march slot is free, the target is protected.
        // Only after all pass is the scout sent with the unit index and the target's level.
        if (rss.roleId > 0 && Game.AlliancesMgr.isInMyAlliance(rss.roleId))
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(200), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        //部队深度大于最大队列深度
        if (!ifMaxMarchSlots())
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (IsCityInProtect())
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldUIMain.Instance.OnWorldScout(xIndex, yIndex, false, rss.level);
    }

    private bool IsCityInProtect()
    {
        // A buff with id 58 counts only while its end_time is later than the time value computed
        // below. A null buff list, or no such buff, gives false.
        if (rss.buffs != null)
        {
            foreach (PBBoostsLimitCount item in rss.buffs)
            {
                if (item.id == 58)
                {
                    long _time = Game.GetServerTimeSeconds() / 1000;
                    if (_time < item.end_time)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    void OnAttack()
    {
        WorldUIMain.Instance.OnWorldAttack(rss, xIndex, yIndex);
    }

    void OnRally()
    {
        // For a target with a positive roleId, only the alliance check runs; otherwise only the
        // free-slot check runs. Both paths then go through the same later checks.
        if (rss.roleId > 0)
        {
            if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
            {
                MessageCase mc = new MessageCase();
                mc.ShowSingleBtn(ExlDataMgr.GetText(199), WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        else
        {
            if (!ifMaxMarchSlots())
            {
                MessageCase mc = new MessageCase();
                mc.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }

        // Remaining checks, in order: ArtiDock unlocked, hero in city, target not protected.
        if (Game.CityMgr.IfUnlock(BuildingType.ArtiDock) == false)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (!Game.MyMarchListMgr.isHeroInCity())
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1205), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (IsCityInProtect())
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        // If the player's own city is protected, DoRally runs only from the message box's confirm
        // button; otherwise it runs at once.
        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, DoRally);
            return;
        }
        DoRally(null);       
    }

    /// <summary>
    /// Takes an object so it can serve as the message box callback; the argument is not used. If
    /// the rally window does not open, nothing else happens.
    /// </summary>
    private void DoRally(object obj)
    {
        ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyUI");
        if (comBase == null)
        {
            return;
        }
        WorldRallyUI rallyUI = (WorldRallyUI)comBase;
        rallyUI.Init(rss, false, false);
    }

    void OnCollect()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        string name = rss.roleName;
        // Any non-zero allianceId adds the tag prefix, for example (TAG)Lord.
        if (rss.allianceId != 0)
        {
            name = "(" + rss.allianceTag + ")" + name;
        }
        WorldUIMain.Instance.OnCollect(xIndex, yIndex, name);
    }

    void OnReinForce()
    {
        // A non-positive embassy value shows a message and keeps the panel open; otherwise the
        // panel only closes.
        if (rss.embassy <= 0)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1206), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    void OnResourcesHelp()
    {
        // A Marketplace level above 0 is required. The help window then opens for the target's
        // user and role ids.
        if(Game.CityMgr.BuildLevel(BuildingType.Marketplace) <=0)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(1207), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        
        
        WorldUIMain.Instance.CloseUIWindow(0);
        ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp");
        if (comBase == null)
        {
            return;
        }
        TrafficResouHelp resoHelp = (TrafficResouHelp)comBase;
        resoHelp.InitMarket(rss.userId,rss.roleId,true);
    }

    /// <summary>
    /// True while a march slot is free. With a maximum of 3, two counted marches give true and
    /// three give false.
    /// </summary>
    bool ifMaxMarchSlots()
    {
        int maxMarch = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_MARCH_SLOTS);
        GameDebug.Log("部队行军最大队列数：" + maxMarch, "MyDebug=");
        int currMarch = GetMarchCount();
        if (currMarch < maxMarch)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Counts marches in the six listed states; marches in any other state do not take a slot in
    /// this count.
    /// </summary>
    int GetMarchCount()
    {
        int count = 0;
        foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (item.Value.state == PbMarchState.WaitToStart 
                || item.Value.state == PbMarchState.GoToTarget
                || item.Value.state == PbMarchState.Occupied
                || item.Value.state == PbMarchState.Back
                || item.Value.state == PbMarchState.Assemble
                || item.Value.state == PbMarchState.Run4Assemble)
            {
                count++;
            }
        }
        return count;
    }

    public void OnTracking()
    {
        // Tracking uses the land point from rss, not the unit index.
        GameSendMsg.C2SAddTrackingPosRoleId(TrackingType.City, rss.point.x, rss.point.y, 0);
    }
}
