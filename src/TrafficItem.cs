/*
 * Builds a scrollable list of alliance members, with one pooled row for each member other than the
 * local player. InitMarketplace stores the building info, creates the shared title once, and adds
 * an AllianceJoinTipUI prefab when the player has no alliance. OnEnable subscribes to member
 * changes and rebuilds the list; OnDisable removes both handlers. InitMarketList hides all
 * existing rows, then reactivates or creates one per member, and repositions the table when there
 * is more than one member. ClickMarketplaceInformation fills an info window with one row per
 * marketplace level and highlights the level held in info.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TrafficItem : MonoBehaviour {
    public GameObject MarketListParents;
    public GameObject InformationBtn;
    public UILabel MarketDesc;

    net_pb.S2CBuildingInfo info;
    
    CommonUITitle uiTitle;

    List<GameObject> RescouseHelpList = new List<GameObject>();

	// Use this for initialization
	void Start () {
        // Repositions after the first frame so the rows added by OnEnable are laid out.
        MarketListParents.GetComponent<UITable>().RepositionLate();
        MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
	}
	
	// Update is called once per frame
	void Update () {
       
	}

    void OnEnable() {
        // Handlers are added on enable and removed on disable, so a hidden panel receives no
        // callbacks.
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Singleton<Game>.Instance.AllianceChangeMember += Instance_AllianceChangeMember;

        this.InitMarketList();
    }

    void OnDisable() {
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
    }

    void Instance_AllianceChangeMember() {
        // Skips the rebuild once the list parent is gone; Unity reports destroyed objects as null.
        if (MarketListParents != null) {
            InitMarketList();
        }
    }

    private void BuildUpdate() {
    }

    public void InitMarketplace(net_pb.S2CBuildingInfo info) {
        this.info = info;
        // The title is created on the first call and reused, with only Init repeated afterwards.
        if (uiTitle == null) {
            GameObject TitleInfo = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
            uiTitle = NGUITools.AddChild(this.gameObject, TitleInfo).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, MarketListParents.transform.parent.gameObject, -1, true);
        uiTitle.InitStrategyId(true,ExlField_StrategyId.GetUIToStrategyId("MarketPlaceUI"));
        CheckAllianceState();
    }

    void CheckAllianceState() {
        //判断当前玩家是否有联盟
        if (!Game.AlliancesMgr.AllianceState) {
            if (!Game.AlliancesMgr.AllianceState) {
                GameObject TitleInfo = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI") as GameObject;
                GameObject TitleInfo2 = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, TitleInfo);
            }
        }
    }

    public void InitAllianceResourceHelp() {
        InitMarketList();
    }

    /// <summary>
    /// 设置或刷新描述开关。
    /// </summary>
    void InfoBtnState() {
        // The description is shown when the alliance has at most one member, meaning there are no
        // other rows to list.
        if (Game.AlliancesMgr.AllianceInfo.members.Count <= 1) {
            MarketDesc.gameObject.SetActive(true);
        }
        else {
            MarketDesc.gameObject.SetActive(false);
        }
    }

    void InitMarketList() {
        if (!Game.AlliancesMgr.AllianceState) {
            MarketDesc.text = ExlDataMgr.GetText(204);
        }
        else {
            MarketDesc.text = ExlDataMgr.GetText(2836);
        }
        // Members are sorted before the rows are built, so row order follows the sorted member
        // list.
        Game.AlliancesMgr.MemberRankSort();
        this.InfoBtnState();

        int index = 0;
        // Pooling: all rows are hidden first, then FindRescoustList re-shows hidden rows in pool
        // order, and new rows are created only when the pool runs out. The pool never shrinks, so
        // surplus rows stay hidden.
        foreach (var item in this.RescouseHelpList) {//先把旧的UI全部设置为不可见状态
            if (item.activeSelf) {
                item.SetActive(false);
            }
        }
        foreach (net_pb.PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members) {
            if (item.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id) {
                GameObject MarketListPrefab = GameAssetCache.LoadPrefab("Prefabs/DockArti/MarketplaceList") as GameObject;
                GameObject rescoustList = FindRescoustList();
                if (rescoustList == null) {
                    rescoustList = NGUITools.AddChild(MarketListParents, MarketListPrefab);
                    RescouseHelpList.Add(rescoustList);//逻辑功能上只要求有多少个就是增加列表中个数。
                }
                // The index is zero-padded to two digits (3 becomes MarketList03), so names
                // compare in index order as strings up to 99.
                rescoustList.name = "MarketList" + string.Format("{0:d2}", index);
                UIDragScrollView drag = rescoustList.GetComponent<UIDragScrollView>();
                // Each row's drag is routed to the parent scroll view.
                drag.scrollView = MarketListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                MarketplaceList marketlist = rescoustList.GetComponent<MarketplaceList>();
                marketlist.InitMarketplaceList(item);
                index++;
            }
        }
        this.MarketListTabel();
    }

    private GameObject FindRescoustList() {
        foreach (var item in RescouseHelpList) {
            // Returns the first hidden row after activating it, or null when every row is in use.
            if (!item.activeSelf) {//如果是找到不可见的列表那么把这个列表设置为可见状态。
                item.SetActive(true);
                return item;
            }
        }
        return null;
    }

    void MarketListTabel() {
        // Repositioning runs only when there are other members to list.
        if (Game.AlliancesMgr.AllianceInfo.members.Count <= 1) {
            if (InformationBtn != null) {

            }
        }
        else {
            MarketListParents.GetComponent<UITable>().RepositionLate();
            MarketListParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        }
    }

    void ClickMarketplaceInformation() {
        ComponentBase informationUIComponentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
        if (informationUIComponentBase == null) {
            return;
        }
        InformationUI informationUI = (InformationUI)informationUIComponentBase;
        informationUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        informationUI.SetInfoTitle(ExlDataMgr.GetText(ExlField_Building.GetBuildingDescription(30)));
        informationUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1905));
        informationUI.SetInfoValueLabelThreeCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1906), ExlDataMgr.GetText(1907), false,false,-1);
        ExlRow rowInstance = null;

        int ID = 0;
        long ResourceHelpCapacity = 0;
        long TaxCausing = 0;

        // Each MarketPlaceUP table row becomes one line; the tax is divided by 100 as a long, so
        // 1550 shows as 15%. Both values go through long.Parse, which throws on non-numeric
        // fields.
        for (int i = 0; i < ExlDataMgr.MarketPlaceUP.GetRowCount(); i++) {
            rowInstance = ExlDataMgr.MarketPlaceUP.GetRowByIndex(i);
            ID = (int)rowInstance.GetRowField(ExlField_MarketplaceUP.ID);
            ResourceHelpCapacity = long.Parse(rowInstance.GetRowField(ExlField_MarketplaceUP.ResourcesHelpCapacity).ToString());
            TaxCausing = long.Parse(rowInstance.GetRowField(ExlField_MarketplaceUP.MarketTax).ToString());

            // info must already be set by InitMarketplace; the row matching its level is
            // highlighted.
            if (ID == info.level) {//与当前市场建筑级别相同的给第二个参数价格上色代表玩家当前状态可开采的价格比值。
                informationUI.SetInfoValueLabelThreeCenter(ID.ToString(), GameCoinUtil.ToQianFenHaoString(ResourceHelpCapacity), (TaxCausing / 100) + "%", true, false);
            }
            else {
                informationUI.SetInfoValueLabelThreeCenter(ID.ToString(), GameCoinUtil.ToQianFenHaoString(ResourceHelpCapacity), (TaxCausing / 100) + "%", false, false);
            }
        }
    }
}
