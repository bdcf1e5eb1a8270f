/*
 * Drives the role information panel: a header with name, avatar, alliance, power, kills, title and
 * VIP state, plus three tabs for stats, boosts and base resources. OnEnable fills the header,
 * opens a loading indicator, requests the user ranking from the server and shows the stats tab.
 * The ranking reply event then appends ranking rows under the stats table. Each tab draws its rows
 * from its own pool of reused child objects, hiding all rows before refilling. While VIP is
 * active, Update counts the remaining VIP time down once per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleAttrbute : ComponentBase
{
    public GameObject AllButtons;
    public UIRadioButton[] Buttons;
    public GameObject AttributePanel;
    public GameObject BoostAttributePanel;
    public GameObject BaseAttributePanel;
    public GameObject BasePanelBg;
    public UILabel roleName;
    public UITexture RoleImg;
    public UILabel allianceName;
    public UILabel powerLab;
    public UILabel killsLab;
    public UITexture TitleIcon;
    public UILabel VipUnActiveLab;
    public UILabel VipTimeLabel;
    public UISprite VipLvOneLab;
    public UISprite VipLvTwoLab;

    public UIButton goAllianceBtn;


    public GameObject StatsParents;
    public GameObject BootsParents;
    public GameObject BaseStatsParents;

    public GameObject StateTitle;
    public GameObject RankTitle;
    /// <summary>
    /// Prefab for resource rows, loaded on first use by GetFreeBaseAttributeList and then kept.
    /// </summary>
    GameObject rolerecourcePre;
    /// <summary>
    /// Row prefab loaded once and shared by the stats pool and the boosts pool.
    /// </summary>
    GameObject attListPrefab;
    /// <summary>
    /// Tooltip text for the title icon, read by OnClickDown. It is only assigned when the role has
    /// a nonzero title.
    /// </summary>
    string titleName = string.Empty;
    string titleInfo = string.Empty;

    /// <summary>
    /// Seconds between VIP countdown ticks in Update.
    /// </summary>
    float delayTime = 1f;
    int titleId = 0;
    /// <summary>
    /// Remaining VIP time in seconds, seeded from the VIP manager in InitRoleInfo and decremented
    /// locally.
    /// </summary>
    double countDownVip;

    /// <summary>
    /// Set only while VIP is active. Update does nothing while it is false.
    /// </summary>
    bool isCountDown = false;

    //更新CD时间
    float nextTime = 0;

    string sprName;
    string recourName;
    string recDesc;
    ExlData exldata;

    /// <summary>
    /// Row pools: inactive entries are free for reuse, active entries are in use. totalAttlist
    /// holds both stat rows and ranking rows, all parented under StatsParents.
    /// </summary>
    List<RoleAttrbuteList> totalAttlist = new List<RoleAttrbuteList>();
    List<RoleAttrbuteList> totalBootAttlist = new List<RoleAttrbuteList>();
    List<RoleRecourceList> totalBsseAttlist = new List<RoleRecourceList>();
    /// <summary>
    /// True from OnEnable until the first ClickStatistics, so that call skips building ranking rows
    /// and leaves that to the server reply.
    /// </summary>
    bool FristInit = true;
    /// <summary>
    /// Subscribes to the ranking reply and rename events on the Game singleton and adds the small
    /// common title bar. OnDestroy removes the same two handlers, so add or remove them in both
    /// places.
    /// </summary>
    void Awake()
    {
        Singleton<Game>.Instance.OnS2CUserRankingEvt += Instance_OnS2CUserRankingEvt;
        Singleton<Game>.Instance.StrongholdChangeName += ChangeNameSuccess;
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
        GameObject title = NGUITools.AddChild(gameObject, obj);
        title.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1058), ExlField_StrategyId.GetUIToStrategyId("RoleAttrbute"));
    }

    void OnEnable()
    {
        // Reset before ClickStatistics runs, so the first stats view waits for the ranking request
        // sent below instead of drawing ranking rows from cached data.
        FristInit = true;
        InitRoleInfo();
        // Closed again in Instance_OnS2CUserRankingEvt when the ranking reply arrives.
        LittleLoading.Open();
        GameSendMsg.C2SSendUserRanking(Singleton<Game>.Instance.ClientRoleInfo.role_id);
        ClickStatistics();
        // Turning the button root off and on makes Unity run OnDisable and OnEnable again on its
        // child buttons.
        AllButtons.SetActive(false);
        AllButtons.SetActive(true);
    }

    void Start()
    {
   
    }

    /// <summary>
    /// Handler for the rename event raised after EditNaBtn's window finishes. An empty name leaves
    /// the label unchanged.
    /// </summary>
    void ChangeNameSuccess(string newName)
    {
        if (newName != string.Empty)
        {
            roleName.text = newName;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!isCountDown) {
            return;
        }

        // Ticks at most once per delayTime of unscaled real time, so a panel left open counts down
        // at wall-clock speed. For example, 3661 seconds becomes 3660 after one tick. The value
        // never goes below zero.
        if (Time.realtimeSinceStartup > nextTime) {
            nextTime = Time.realtimeSinceStartup + delayTime;
            if (countDownVip > 0) {
                countDownVip--;
                VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            }
            else if (countDownVip <= 0) {
                countDownVip = 0;
                VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            }
        }
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.OnS2CUserRankingEvt -= Instance_OnS2CUserRankingEvt;
        Singleton<Game>.Instance.StrongholdChangeName -= ChangeNameSuccess;
    }

    /// <summary>
    /// Handles the ranking reply. It appends one ranking row for each Stats row whose If_Rank is 1.
    /// These rows go into the stats pool after the rows that InitRoleStats already activated. The
    /// counter i counts only ranking rows, so their stripe colours alternate among themselves.
    /// </summary>
    void Instance_OnS2CUserRankingEvt()
    {
        LittleLoading.Close();
        int i = 0;
        ExlRow row = null;
        for (int index = 0; index < ExlDataMgr.Stats.GetRowCount(); index++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(index);
            if (row != null)
            {
                int ranktype = (int)row.GetRowField(ExlField_RoleStats.If_Rank);
                if (ranktype == 1) {
                    RoleAttrbuteList attli = GetFreeAttributeList();
                    // The name is "Stats2" plus the ID padded to two digits, so ID 7 gives
                    // "Stats207". The prefix differs from the "Stats1" names of plain stat rows.
                    attli.name = "Stats2" + string.Format("{0:d2}", (int)row.GetRowField(ExlField_RoleStats.ID));
                    if (Game.RankingMgr.userRanking.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {
                        // A rank found for this StatsID is passed with flag true. A missing entry
                        // passes 0 and false, and the row then shows a placeholder text.
                        attli.InitUserRanking(row, i, Game.RankingMgr.userRanking[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], true);
                    }
                    else {
                        attli.InitUserRanking(row, i, 0, false);
                    }
                    i++;
                }
            }
        }

        // The table is laid out again and the scroll view reset so the new rows appear in place,
        // starting from the top.
        StatsParents.gameObject.GetComponent<UITable>().Reposition();
        AttributePanel.GetComponent<UIScrollView>().ResetPosition();

    }

    public void ClickAllianceBtn()
    {
        // An alliance id of 0 is treated as having no alliance, and no window is opened.
        if (Game.AlliancesMgr.AllianceInfo.id == 0) {
            return;
        }
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
        (window as AllianceInformation).InitAllianceInfo(Game.AlliancesMgr.AllianceInfo, 0);
    }

    void ClickMyHeroBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Hero/HeroUI",0);
    }

    /// <summary>
    /// Stats tab. It rebuilds the stat rows, which hides any ranking rows. After the first call
    /// following OnEnable, it rebuilds the ranking rows from cached ranking data instead of waiting
    /// for a new server reply.
    /// </summary>
    void ClickStatistics()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        Buttons[2].Set(false);
        InitRoleStats();
        if (FristInit) {
            FristInit = false;
        }
        else {
            Instance_OnS2CUserRankingEvt();
        }

        // In each tab handler, the selected tab's button is passed 0 and the other two are passed
        // 1.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0].gameObject, ExlField_UpdateTip.Updata_Role_Attrbute);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, ExlField_UpdateTip.Updata_Role_Boosts);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2].gameObject, ExlField_UpdateTip.Updata_Role_Energy);
        AttributePanel.gameObject.SetActive(true);
        BoostAttributePanel.gameObject.SetActive(false);
        BaseAttributePanel.gameObject.SetActive(false);
        BasePanelBg.gameObject.SetActive(false);
        StatsParents.gameObject.GetComponent<UITable>().Reposition();
        AttributePanel.GetComponent<UIScrollView>().RepositionLate();

    }

    /// <summary>
    /// Hides every child of StatsParents, which returns all of them to the pool. It then activates
    /// one type-1 row for each RoleStats row with a StatsID other than -1 and If_Show_1 equal to 1.
    /// </summary>
    void InitRoleStats()
    {
        for (int j = 0; j < StatsParents.transform.childCount; j++) {
            StatsParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        SetTitleActive(true);
        int i = 0;
        for (int index = 0; index <= ExlDataMgr.RoleStats.GetRowCount(); index++)
        {
            ExlRow row = ExlDataMgr.RoleStats.GetRowByIndex(index);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_RoleStats.StatsID) != -1) {
                    int ifshow = (int)row.GetRowField(ExlField_RoleStats.If_Show_1);
                    if (ifshow == 1)
                    {

                        RoleAttrbuteList attli = GetFreeAttributeList();
                        attli.name = "Stats1" + string.Format("{0:d2}", (int)row.GetRowField(ExlField_RoleStats.ID));
                        attli.InitRoleAttrbuteList(row, i, 1);
                        i++;
                    }
                }
                
                
            }
            
        }
        StatsParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Shows or hides the stats and rank column headers together.
    /// </summary>
    void SetTitleActive(bool isavtive)
    {
        StateTitle.SetActive(isavtive);
        RankTitle.SetActive(isavtive);
    }
    /// <summary>
    /// Boosts tab. It rebuilds the boost rows, shows only the boost panel and resets its scroll
    /// view to the top.
    /// </summary>
    void ClickBoostsBtn()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);
        Buttons[2].Set(false);
        InitRoleAttrbuteBoosts();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, ExlField_UpdateTip.Updata_Role_Boosts);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1].gameObject, ExlField_UpdateTip.Updata_Role_Attrbute);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2].gameObject, ExlField_UpdateTip.Updata_Role_Energy);
        AttributePanel.gameObject.SetActive(false);
        BoostAttributePanel.gameObject.SetActive(true);
        BaseAttributePanel.gameObject.SetActive(false);
        BasePanelBg.gameObject.SetActive(false);
        BootsParents.gameObject.GetComponent<UITable>().Reposition();
        BoostAttributePanel.GetComponent<UIScrollView>().ResetPosition();

    }

    /// <summary>
    /// Hides all boost rows, then activates one type-2 row for each RoleBoosts row whose If_Show is
    /// not -1. If_Show serves as both the name suffix and the stripe index, so its parity picks the
    /// background. For example, BoostType 3 with If_Show 5 is named "Boosts305".
    /// </summary>
    void InitRoleAttrbuteBoosts()
    {
        for (int j = 0; j < BootsParents.transform.childCount; j++) {
            BootsParents.transform.GetChild(j).gameObject.SetActive(false);
        }

        int i = 1;
        for (int index = 0; index <= ExlDataMgr.RoleBoosts.GetRowCount(); index++)
        {
            ExlRow row = ExlDataMgr.RoleBoosts.GetRowByIndex(index);
            if (row != null)
            {
                int ifshow = (int)row.GetRowField(ExlField_RoleBoosts.If_Show);
                if (ifshow != -1)
                {
                    int boostType = (int)row.GetRowField(ExlField_RoleBoosts.BoostType);
                    RoleAttrbuteList attli = GetFreeBoostAttributeList();
                    attli.name = "Boosts" + boostType.ToString() + string.Format("{0:d2}", ifshow);
                    attli.InitRoleAttrbuteList(row, ifshow, 2);
                    i++;
                }
            }
        }

        BootsParents.gameObject.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Base resources tab. It shows the base panel together with its background.
    /// </summary>
    void ClickBase()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(false);
        Buttons[2].Set(true);
        InitRoleBaseInfo();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, ExlField_UpdateTip.Updata_Role_Boosts);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, ExlField_UpdateTip.Updata_Role_Energy);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2].gameObject, ExlField_UpdateTip.Updata_Role_Attrbute);

        AttributePanel.gameObject.SetActive(false);
        BoostAttributePanel.gameObject.SetActive(false);
        BaseAttributePanel.gameObject.SetActive(true);
        BasePanelBg.gameObject.SetActive(true);
        // Invoke finds ResetTable by its name string, so renaming that method breaks the call
        // without a compile error. The 0.2 second delay runs the layout after this frame's row
        // setup.
        Invoke("ResetTable", 0.2f);

    }

    /// <summary>
    /// Lays out the base table again and resets scrolling and clipping for the base panel.
    /// </summary>
    void ResetTable() {
        BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
        BaseAttributePanel.GetComponent<UIScrollView>().ResetPosition();
        BaseAttributePanel.GetComponent<UIScrollView>().ResetClipping();
    }

    /// <summary>
    /// Builds exactly three resource rows for indices 0 to 2, named "Stats01" to "Stats03". Each
    /// row is given this panel so it can call back into it.
    /// </summary>
    void InitRoleBaseInfo()
    {
        for (int j = 0; j < BaseStatsParents.transform.childCount; j++) {
            BaseStatsParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        int i = 1;
        string num = null; ;
        for (int j = 0; j <= 2; j++)
        {
            // GetRecourceNum also fills the shared fields sprName, recourName, exldata and
            // recDesc. It must run before InitRecource reads them for the same index.
            num = GetRecourceNum(j);
            RoleRecourceList attli = GetFreeBaseAttributeList();
            attli.name = "Stats" + string.Format("{0:d2}", i);
            attli.InitRecource(num, sprName, recourName, exldata, recDesc, j, this);
            i++;
        }
        BaseStatsParents.gameObject.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled stats row after activating it. If none is free, it creates
    /// a new child under StatsParents and adds it to the pool. Destroyed entries, which compare
    /// equal to null in Unity, are skipped.
    /// </summary>
    private RoleAttrbuteList GetFreeAttributeList() {

        foreach (RoleAttrbuteList att in totalAttlist)
        {
            if (att != null && !att.gameObject.activeSelf) {
                att.gameObject.SetActive(true);
                return att;
            }
        }
        if (attListPrefab == null) {
            attListPrefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList", false, true) as GameObject;
        }
        GameObject go = NGUITools.AddChild(StatsParents, attListPrefab);
        if (go == null) {
            Debug.LogError("atttibute list is null");
        }
        RoleAttrbuteList att1 = go.GetComponent<RoleAttrbuteList>();
        totalAttlist.Add(att1);
        return att1;

    }

    /// <summary>
    /// Same pooling as GetFreeAttributeList, but for boost rows under BootsParents, and it shares
    /// the same row prefab.
    /// </summary>
    private RoleAttrbuteList GetFreeBoostAttributeList()
    {

        foreach (RoleAttrbuteList att in totalBootAttlist)
        {
            if (att != null && !att.gameObject.activeSelf)
            {
                att.gameObject.SetActive(true);
                return att;
            }
        }
        if (attListPrefab == null)
        {
            attListPrefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList", false, true) as GameObject;
        }
        GameObject go = NGUITools.AddChild(BootsParents, attListPrefab);
        if (go == null)
        {
            Debug.LogError("atttibute list is null");
        }
        RoleAttrbuteList att1 = go.GetComponent<RoleAttrbuteList>();
        totalBootAttlist.Add(att1);
        return att1;

    }

    /// <summary>
    /// Same pooling for resource rows under BaseStatsParents, using the resource row prefab.
    /// </summary>
    private RoleRecourceList GetFreeBaseAttributeList() {

        foreach (RoleRecourceList att in totalBsseAttlist)
        {
            if (att != null && !att.gameObject.activeSelf)
            {
                att.gameObject.SetActive(true);
                return att;
            }
        }
        if (rolerecourcePre == null)
        {
            rolerecourcePre = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RecourceList", false, true) as GameObject;
        }
        GameObject go = NGUITools.AddChild(BaseStatsParents, rolerecourcePre);
        if (go == null)
        {
            Debug.LogError("baseAtttibute list is null");
        }
        RoleRecourceList att1 = go.GetComponent<RoleRecourceList>();
        totalBsseAttlist.Add(att1);
        return att1;
    }

    /// <summary>
    /// Public relayout of the base tab. It is available to the resource rows, which receive this
    /// panel in InitRecource.
    /// </summary>
    public void BaseGridRepositon() {
        if (BaseStatsParents != null) { 
            BaseStatsParents.GetComponent<UITable>().Reposition();
        }
        BaseAttributePanel.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Returns the local amount of one resource, formatted with thousands separators. As a side
    /// effect it sets the sprite, name, description and upgrade table fields used by the next
    /// InitRecource call. Any index other than 0, 1 or 2 returns null and leaves those fields
    /// unchanged.
    /// </summary>
    string GetRecourceNum(int i)
    {
        string num = null;
        switch (i)
        {
            case 1:
                num = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalStone());//带钱分号的字符串  
                sprName = "TY-oil";
                recourName = ExlDataMgr.GetText(2000039);
                recDesc = ExlDataMgr.GetText(4822);
                exldata = ExlDataMgr.OilRigUP;
                break;
            case 0:
                num = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalWood());//带钱分号的字符串  
                sprName = "TY-electric";
                recourName = ExlDataMgr.GetText(2000040);
                recDesc = ExlDataMgr.GetText(4823);
                exldata = ExlDataMgr.PowerPlantUP;
                break;
            case 2:
                num = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalSilver());//带钱分号的字符串  
                sprName = "TY-uranium";
                recourName = ExlDataMgr.GetText(4821);
                recDesc = ExlDataMgr.GetText(4821);
                exldata = ExlDataMgr.NuclearReactorUP;
                break;
        }
        return num;
    }

    

    /// <summary>
    /// Opens the rename window and hands it this panel's object. A successful rename comes back
    /// through the event handled by ChangeNameSuccess.
    /// </summary>
    public void EditNaBtn()
    {
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName");
        if (window == null)
        {
            return;
        }
        (window as StrongholdChangeName).StrongholdUI = this.gameObject;
    }

    /// <summary>
    /// Fills the header from the client role info and the managers. The avatar texture path is
    /// built from the role's avatar value under the head icon folder.
    /// </summary>
    void InitRoleInfo()
    {
        roleName.text = Singleton<Game>.Instance.ClientRoleInfo.city_name;
        string path = ("Textures/HeadIcons/" + Singleton<Game>.Instance.ClientRoleInfo.avatar);
        RoleImg.mainTexture = GameAssetCache.LoadTexture(path);

        // With an alliance, the jump button is shown unless IsAllianceToAttr is set. Without an
        // alliance, both the button and the name are cleared.
        if (Game.AlliancesMgr.AllianceState)
        {
            if (Singleton<Game>.Instance.IsAllianceToAttr)
            {
                goAllianceBtn.gameObject.SetActive(false);
            }
            else
            {
                goAllianceBtn.gameObject.SetActive(true);
            }

            allianceName.text = Game.AlliancesMgr.AllianceInfo.name;
        }
        else
        {
            goAllianceBtn.gameObject.SetActive(false);
            allianceName.text = string.Empty;
        }



        powerLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());
        killsLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[(int)AttrIndex.Stat_KILL_POWER]);

        bool isVipActive = Game.VIPMgr.GetifActive();
        

        titleId = Singleton<Game>.Instance.ClientRoleInfo.title;

        // A title id of 0 hides the icon. Any other id loads the icon and caches the title's name
        // and info for the press tooltip.
        if (titleId == 0)
        {
            TitleIcon.gameObject.SetActive(false);
        }
        else
        {
            TitleIcon.gameObject.SetActive(true);
            string resPath = ExlField_Title.GetRes(titleId);
            TitleIcon.mainTexture = GameAssetCache.LoadTexture(resPath);
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo = ExlField_Title.GetTitleInfo(titleId);
        }

        SetVipLv(Singleton<Game>.Instance.ClientRoleInfo.vip_level);

        // Active VIP shows the countdown and turns on Update's ticking. Inactive VIP turns ticking
        // off and shows a fixed text instead.
        if (isVipActive) {
            VipTimeLabel.gameObject.SetActive(true);
            VipUnActiveLab.gameObject.SetActive(false);
            countDownVip = Game.VIPMgr.CountDown;
            VipTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)countDownVip);
            isCountDown = true;
        }
        else {
            isCountDown = false;
            VipTimeLabel.gameObject.SetActive(false);
            VipUnActiveLab.gameObject.SetActive(true);
            VipUnActiveLab.text = ExlDataMgr.GetText(2613);
        }
    }

    /// <summary>
    /// Levels below 10 use the single-digit sprite, named "VIP-" plus the level. Levels of 10 and
    /// above show the second sprite and return without setting any sprite name. Levels 0 or below
    /// keep the single-digit sprite with its previous name.
    /// </summary>
    void SetVipLv(int lv) {
        if (lv < 10) {
            VipLvOneLab.gameObject.SetActive(true);
            VipLvTwoLab.gameObject.SetActive(false);
        }
        else {
            VipLvOneLab.gameObject.SetActive(false);
            VipLvTwoLab.gameObject.SetActive(true);
            return;
        }


        switch (lv) {
            case 1: VipLvOneLab.spriteName = "VIP-1"; break;
            case 2: VipLvOneLab.spriteName = "VIP-2"; break;
            case 3: VipLvOneLab.spriteName = "VIP-3"; break;
            case 4: VipLvOneLab.spriteName = "VIP-4"; break;
            case 5: VipLvOneLab.spriteName = "VIP-5"; break;
            case 6: VipLvOneLab.spriteName = "VIP-6"; break;
            case 7: VipLvOneLab.spriteName = "VIP-7"; break;
            case 8: VipLvOneLab.spriteName = "VIP-8"; break;
            case 9: VipLvOneLab.spriteName = "VIP-9"; break;
        }
    }


    /// <summary>
    /// Opens the power info window and initialises it. If the window cannot be opened, it does
    /// nothing.
    /// </summary>
    public void PowerInfoBtn()
    {
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/PowerInfo");
        if (window == null)
        {
            return;
        }
        (window as PowerInfo).Init();
    }

    /// <summary>
    /// On press, shows the title tooltip 75 units below the icon. Releasing the press closes it
    /// through OnClickUp.
    /// </summary>
    public void OnClickDown() {
        DesTipMgr.OnenTip(titleName, titleInfo, TitleIcon.gameObject, new Vector3(0f, -75f, 0f));
    }

    public void OnClickUp()
    {
        DesTipMgr.CloseTip();
    }

    //头像
    public void OnClickHeadDown()
    {
        // On press of the avatar, shows a description tooltip offset to the lower left of the
        // image. OnClickHeadUp closes it.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000107), RoleImg.gameObject, new Vector3(-27f, -100f, 0f),false);
    }

    public void OnClickHeadUp()
    {
        DesTipMgr.CloseTip();
    }
}
