/*
 * Builds the marketplace panel that lists every other alliance member as a row with a help button.
 * The list is rebuilt from the alliance roster each time the panel is enabled and whenever the
 * membership changes. InitMarketplace keeps the building info and sets up the title bar, and the
 * information button shows a table of levels, capacities and tax rates.
 */
using UnityEngine;
using net_pb;

public class MarketplaceUI : ComponentBase
{
    public GameObject MarketListParents;
    public GameObject InformationBtn;
    public UILabel MarketDesc;

    /// <summary>
    /// Building info from InitMarketplace; its level picks the highlighted row in the information
    /// table.
    /// </summary>
    S2CBuildingInfo info;
    CommonUITitle uiTitle = null;

    void Start()
    {
        MarketListParents.GetComponent<UITable>().RepositionLate();
        MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Old rows are cleared before InitMarketList so that enabling the panel again does not
    /// duplicate entries.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.MainCityDataEvt += BuildUpdate;
        Game.Instance.AllianceChangeMember += Instance_AllianceChangeMember;

        if (MarketListParents.GetComponentsInChildren<Transform>().Length > 0)
        {
            NGUITools.ClearChildren(MarketListParents.transform, false);
        }

        InitMarketList();
    }

    void OnDisable()
    {
        Game.Instance.MainCityDataEvt -= BuildUpdate;
        Game.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
    }

    void Instance_AllianceChangeMember()
    {
        if (MarketListParents != null)
        {
            NGUITools.ClearChildren(MarketListParents.transform, false);
            InitMarketList();
        }
    }

    void BuildUpdate()
    {
    }

    /// <summary>
    /// The title bar is created on the first call only and reinitialised on later calls, so
    /// reopening the panel reuses it.
    /// </summary>
    public void InitMarketplace(S2CBuildingInfo info)
    {
        this.info = info;
        if (uiTitle == null)
        {
            GameObject objT = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(gameObject, objT).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, MarketListParents.transform.parent.gameObject);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("MarketPlaceUI"));

        CheckAllianceState();
    }

    /// <summary>
    /// Players outside an alliance get a join tip added to the center city UI.
    /// </summary>
    void CheckAllianceState()
    {
        if (!Game.AlliancesMgr.AllianceState)
        {
            if (!Game.AlliancesMgr.AllianceState)
            {
                GameObject objI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
                GameObject temp = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, objI);
            }
        }
    }

    public void InitAllianceResourceHelp()
    {
        GameObject objT = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        GameObject temp = NGUITools.AddChild(gameObject, objT);
        temp.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(119));
    }

    /// <summary>
    /// The description is shown when the roster has at most one member, which leaves no one else to
    /// help.
    /// </summary>
    void InfoBtnState()
    {
        if (Game.AlliancesMgr.AllianceInfo.members.Count <= 1)
        {
            MarketDesc.gameObject.SetActive(true);
        }
        else
        {
            MarketDesc.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sorts the roster by rank, then adds a row for each member other than the player. Rows are
    /// named MarketList00, MarketList01 and so on, counting only added rows, and each row's drag is
    /// tied to the parent scroll view.
    /// </summary>
    void InitMarketList()
    {
        Game.AlliancesMgr.MemberRankSort();

        InfoBtnState();

        int i = 0;
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id != Game.Instance.ClientRoleInfo.role_id)
            {
                GameObject objT = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/MarketplaceList");
                GameObject entTemp = NGUITools.AddChild(MarketListParents, objT);
                entTemp.name = "MarketList" + string.Format("{0:d2}", i);

                UIDragScrollView _scroll = entTemp.GetComponent<UIDragScrollView>();
                _scroll.scrollView = MarketListParents.transform.parent.gameObject.GetComponent<UIScrollView>();

                MarketplaceList mList = entTemp.GetComponent<MarketplaceList>();
                mList.InitMarketplaceList(member);

                i += 1;
            }
        }

        MarketListTabel();
    }

    /// <summary>
    /// The table and scroll view are repositioned only when other members exist.
    /// </summary>
    void MarketListTabel()
    {
        if (Game.AlliancesMgr.AllianceInfo.members.Count <= 1)
        {
            if (InformationBtn != null)
            {
            }
        }
        else
        {
            MarketListParents.GetComponent<UITable>().RepositionLate();
            MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        }
    }

    void ClickMarketplaceInformation()
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");

        if (componentBase == null) {
            return;
        }

        InformationUI component = (InformationUI)(object)componentBase;

        component.SetInfoHeading(ExlDataMgr.GetText(1042));
        component.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription(30)));
        component.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1905));
        component.SetInfoValueLabelThreeCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1906), ExlDataMgr.GetText(1907),false);

        ExlRow _row = null;
        int id = 0;
        long height = 0;
        long heightTax = 0;
        // Adds one row per MarketPlaceUP entry, highlighting the one whose ID equals the
        // building's level. Tax is shown as a whole percent by integer division, so 1550 becomes
        // 15%.
        for (int i = 0; i < ExlDataMgr.MarketPlaceUP.GetRowCount(); i++)
        {
            _row = ExlDataMgr.MarketPlaceUP.GetRowByIndex(i);
            id = (int)_row.GetRowField(ExlField_MarketplaceUP.ID);
            height = long.Parse(_row.GetRowField(ExlField_MarketplaceUP.ResourcesHelpCapacity).ToString());
            heightTax = long.Parse(_row.GetRowField(ExlField_MarketplaceUP.MarketTax).ToString());
            if (id == info.level)
            {
                component.SetInfoValueLabelThreeCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(height), (heightTax / 100) + "%", true, false, -1);
            }
            else
            {
                component.SetInfoValueLabelThreeCenter(id.ToString(), GameCoinUtil.ToQianFenHaoString(height), (heightTax / 100) + "%", false, false, -1);
            }
        }
    }
}
