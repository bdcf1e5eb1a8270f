/*
 * Drives several NGUI alliance panels: an icon picker entry, the loyalty store with its buy dialog
 * and item tiles, a summary-stats table, a set of comparison helpers and the time-help list. The
 * list panels keep pools of row objects under a parent: a rebuild first hides rows, reuses
 * inactive ones before instantiating the prefab again, and finally repositions the UITable. Panels
 * subscribe to events on Game.Instance and remove the same handlers in the matching OnDestroy or
 * OnDisable, so those events drive the refreshes. Requests go out through GameSendMsg and their
 * results come back through those events: the buy dialog's request ends in
 * AllianceStore.AllianceBuyItemSuccess, which closes that dialog, and the stats request is
 * answered by the AllianceStatInfo event, which closes the loading indicator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// One selectable entry in an icon list; the Name label both displays the icon name and stores the
/// value reported back to the parent picker.
/// </summary>
public class AllianceSelectIconSingle : MonoBehaviour {
    public UILabel Name;
    public UITexture Icon;
    AllianceSelectIcon ASelectObj;

    void Start () {

    }

    /// <summary>
    /// parent must carry an AllianceSelectIcon component, otherwise ASelectObj stays null and
    /// GetInfo does nothing. A missing texture at "Textures/AllianceIcon/" plus the name makes
    /// Resources.Load return null, leaving the icon empty.
    /// </summary>
    public void InitSingleIcon(GameObject parent,string iconName)
    {
        ASelectObj = parent.GetComponent<AllianceSelectIcon>();
        string tmpIconNamePath = "Textures/AllianceIcon/" + iconName;
        Icon.mainTexture = Resources.Load(tmpIconNamePath) as Texture;
        Name.text = iconName;
    }

    /// <summary>
    /// Reports whatever Name.text currently holds, so it only gives a meaningful name after
    /// InitSingleIcon has run.
    /// </summary>
    public void GetInfo()
    {
        if(ASelectObj != null)
        {
            ASelectObj.SetIconName(Name.text);
        }
    }
}
/// <summary>
/// Loyalty store list: items whose IFAllianceSell is at least 2 go into the special pool and items
/// with value 1 into the common pool, both parented under StoreListParents.
/// </summary>
public class AllianceStore : ComponentBase
{
    public UILabel LoyaltyNum;
    public GameObject StoreListParents;
    public GameObject StoreListTitle1;
    public GameObject StoreListTitle2;
    GameObject ItemListPrefab;
    /// <summary>
    /// Pools of two-slot row groups; entries are never removed, only hidden and reused.
    /// </summary>
    List<ItemInfoGroup> totalSpeItemList = new List<ItemInfoGroup>();
    List<ItemInfoGroup> totalItemList = new List<ItemInfoGroup>();

    /// <summary>
    /// Handlers are added once here and removed only in OnDestroy, so they keep firing while the
    /// panel is disabled.
    /// </summary>
    void Awake()
    {
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(116),0);

        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList");

        Game.Instance.ItemUpdate += ItemS2CUpdate;
        Game.Instance.AllianceStoreItemBuy += AllianceBuyItemSuccess;
    }

    /// <summary>
    /// The list is rebuilt on every show so loyalty and rows match current data.
    /// </summary>
    void OnEnable()
    {
        InitAllianceStore();
    }

    void OnDestroy()
    {
        Game.Instance.ItemUpdate -= ItemS2CUpdate;
        Game.Instance.AllianceStoreItemBuy -= AllianceBuyItemSuccess;
    }

    /// <summary>
    /// The effect plays only when the item last recorded in Game.ItemsMgr.UpdataItem has the bought
    /// ID; the loyalty label is then refreshed and the buy dialog closed.
    /// </summary>
    void AllianceBuyItemSuccess(int successID)
    {
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == successID)
            GetResAndGoosMgr.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID);

        LoyaltyNum.text = ExlDataMgr.GetText(137) + " " + GameCoinUtil.ToQianFenHaoString(Game.Instance.ClientRoleInfo.loyalty);

        WorldUIMain.Instance.CloseUIWindow(UIWindowType.AllianceStoreBuyItem);
    }

    /// <summary>
    /// Each group has two slots; per group only the first slot whose ItemId matches is
    /// re-initialised (slot 1 is checked only if slot 0 does not match), with mode 3 and the slot's
    /// stored AllianceItemQua. Hidden groups are included.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        for (int i = 0; i < totalSpeItemList.Count; i++)
        {
            ItemInfoGroup tmpGroup = totalSpeItemList[i];
            if (tmpGroup != null)
            {
                if (tmpGroup.Iteminfo[0] != null && tmpGroup.Iteminfo[0].ItemId == itemId)
                    tmpGroup.Iteminfo[0].InitItemList(itemId,3, tmpGroup.Iteminfo[0].AllianceItemQua);
                else if (tmpGroup.Iteminfo[1] != null && tmpGroup.Iteminfo[1].ItemId == itemId)
                    tmpGroup.Iteminfo[1].InitItemList(itemId, 3, tmpGroup.Iteminfo[1].AllianceItemQua);
            }
        }
        for (int i = 0; i < totalItemList.Count; i++)
        {
            ItemInfoGroup tmpGroup = totalItemList[i];
            if (tmpGroup != null)
            {
                if (tmpGroup.Iteminfo[0] != null && tmpGroup.Iteminfo[0].ItemId == itemId)
                    tmpGroup.Iteminfo[0].InitItemList(itemId, 3, tmpGroup.Iteminfo[0].AllianceItemQua);
                else if (tmpGroup.Iteminfo[1] != null && tmpGroup.Iteminfo[1].ItemId == itemId)
                    tmpGroup.Iteminfo[1].InitItemList(itemId, 3, tmpGroup.Iteminfo[1].AllianceItemQua);
            }
        }
    }

    /// <summary>
    /// Hides every row and zeroes its IDs first, so the Get*Free methods see empty groups, then
    /// refills from the item table and skips null rows.
    /// </summary>
    void InitAllianceStore()
    {
        LoyaltyNum.text = ExlDataMgr.GetText(137) + " " + GameCoinUtil.ToQianFenHaoString(Game.Instance.ClientRoleInfo.loyalty);
        SetItemInfo(false);

        // One counter is shared by both kinds of row and padded to two digits: if the third listed
        // item is special it is named "item103", if common "item203".
        int tmpIndex = 1;
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);
            if (line == null)
                continue;
            int tmpAllianceSell = (int)line.GetRowField(ExlField_Item.IFAllianceSell);
            if (tmpAllianceSell >= 2)
            {
                ItemInfoGroup speGroup = GetFreeSpeItemInfo();
                speGroup.gameObject.name = "item1" + string.Format("{0:d2}", tmpIndex);
                if (!speGroup.gameObject.activeSelf)
                    speGroup.gameObject.SetActive(true);
                // The sell value is passed as the third argument; because GetFreeSpeItemInfo keeps
                // returning a group while either ItemId entry is zero, consecutive items fill the
                // same group.
                speGroup.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, tmpAllianceSell);
                tmpIndex++;
            }
            else if (tmpAllianceSell == 1)
            {
                ItemInfoGroup commonGroup = GetFreeItemInfo();
                commonGroup.gameObject.name = "item2" + string.Format("{0:d2}", tmpIndex);
                if (!commonGroup.gameObject.activeSelf)
                    commonGroup.gameObject.SetActive(true);
                commonGroup.InitItemInfo((int)line.GetRowField(ExlField_Item.ItemID), 3, tmpAllianceSell);
                tmpIndex++;
            }
        }

        // Layout is applied once after all rows are filled, and the scroll view is reset to its
        // start.
        StoreListParents.GetComponent<UITable>().Reposition();
        StoreListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Returns the first hidden group (the caller activates it), else the first group with a zero
    /// ItemId slot, else a new prefab child added to the pool.
    /// </summary>
    ItemInfoGroup GetFreeSpeItemInfo()
    {
        foreach (var info in totalSpeItemList)
        {
            if (info != null && !info.gameObject.activeSelf)
            {
                return info;
            }
            if (info.ItemId[0] == 0 || info.ItemId[1] == 0)
                return info;
        }

        GameObject tmpObj = NGUITools.AddChild(StoreListParents, ItemListPrefab);
        ItemInfoGroup tmpItemInfo = tmpObj.GetComponent<ItemInfoGroup>();
        totalSpeItemList.Add(tmpItemInfo);

        return tmpItemInfo;
    }

    /// <summary>
    /// Only groups whose active state differs are touched; when hiding, both IDs are zeroed and
    /// both slots hidden so the next rebuild treats the group as empty.
    /// </summary>
    void SetItemInfo(bool active)
    {
        foreach (var info in totalSpeItemList)
        {
            if (info != null && info.gameObject.activeSelf != active)
            {
                if (!active)
                {
                    info.ItemId[0] = 0;
                    info.ItemId[1] = 0;
                    if (info.Iteminfo[0].gameObject.activeSelf)
                        info.Iteminfo[0].gameObject.SetActive(false);
                    if (info.Iteminfo[1].gameObject.activeSelf)
                        info.Iteminfo[1].gameObject.SetActive(false);
                }
                info.gameObject.SetActive(active);
            }
        }
        foreach (var info in totalItemList)
        {
            if (info != null && info.gameObject.activeSelf != active)
            {
                if (!active)
                {
                    info.ItemId[0] = 0;
                    info.ItemId[1] = 0;
                    if (info.Iteminfo[0].gameObject.activeSelf)
                        info.Iteminfo[0].gameObject.SetActive(false);
                    if (info.Iteminfo[1].gameObject.activeSelf)
                        info.Iteminfo[1].gameObject.SetActive(false);
                }
                info.gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Same search order as GetFreeSpeItemInfo, applied to the common pool.
    /// </summary>
    ItemInfoGroup GetFreeItemInfo()
    {
        foreach (var info in totalItemList)
        {
            if (info != null && !info.gameObject.activeSelf)
            {
                return info;
            }
            if (info.ItemId[0] == 0 || info.ItemId[1] == 0)
                return info;
        }

        GameObject tmpObj = NGUITools.AddChild(StoreListParents, ItemListPrefab);
        ItemInfoGroup tmpItemInfo = tmpObj.GetComponent<ItemInfoGroup>();
        totalItemList.Add(tmpItemInfo);

        return tmpItemInfo;
    }
}

/// <summary>
/// Buy dialog for one store item: filled from an item row, it shows cost, description and owned
/// count and sends the buy request.
/// </summary>
public class AllianceStoreBuyItem : ComponentBase
{
    public int ItemId;
    public UILabel ItemName;
    public UILabel ItemDec;
    public UILabel ItemLoyaltyCost;
    public UITexture ItemIcon;
    public UILabel LabelOwnCount;
    public UILabel TitleLabel;
    public UILabel BuyBtnLabel;
    void Start()
    {

    }

    /// <summary>
    /// Must be called after the window opens, as AllianceStoreItem.OnClick does; the title and
    /// button labels are optional and set only if assigned.
    /// </summary>
    public void InitStoreBuyItem(ExlRow line)
    {
        ItemId = (int)line.GetRowField(ExlField_Item.ItemID);
        ItemName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());

        if(TitleLabel != null)
            TitleLabel.text = ExlDataMgr.GetText(201);

        if(BuyBtnLabel != null)
            BuyBtnLabel.text = ExlDataMgr.GetText(202);
        string tmpDesc = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString());
        // A translated description of "0" is treated as no description and shown as empty text.
        if (tmpDesc == "0")
            ItemDec.text = string.Empty;
        else
            ItemDec.text = tmpDesc;

        int tmpLoyaltyCost = (int)line.GetRowField(ExlField_Item.CostAlliance);
        ItemLoyaltyCost.text = GameCoinUtil.ToQianFenHaoString(tmpLoyaltyCost);

        // The icon path comes from the item ID and is loaded through GameAssetCache, cast to
        // Texture.
        string tmpResPath = ExlField_Item.GetItemRes(ItemId);
        ItemIcon.mainTexture = GameAssetCache.LoadPrefab(tmpResPath) as Texture;

        ItemOwnCount();
    }

    //个人物品数量
    void ItemOwnCount()
    {
        // Starts at "0" and overwrites the text for each matching entry in ItemAllList, so with
        // several matches the last one's num is shown.
        LabelOwnCount.text = ExlDataMgr.GetText(1312) + "0";
        foreach (PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == ItemId)
            {
                LabelOwnCount.text = ExlDataMgr.GetText(1312) + item.num.ToString();

            }
        }
    }

    /// <summary>
    /// Only sends the request; loyalty and the dialog are updated by
    /// AllianceStore.AllianceBuyItemSuccess when the result event arrives.
    /// </summary>
    void ClickBuyItemBtn()
    {
        GameSendMsg.C2SAllianceBuyItem(ItemId);
    }

}

/// <summary>
/// Store tile: shows an item row and keeps the row so a click can open the buy dialog with it.
/// </summary>
public class AllianceStoreItem : MonoBehaviour
{
    public UITexture bgTexture;
    public UITexture ItemIcon;
    public UILabel ItemName;
    public UILabel LoyaltyNum;
    ExlRow Storeline;

    void Start()
    {

    }

    public void InitStoreItem(ExlRow line)
    {
        Storeline = line;
        int tmpitemId = (int)line.GetRowField(ExlField_Item.ItemID);
        ItemName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        int tmpLoyaltyNum = (int)line.GetRowField(ExlField_Item.CostAlliance);
        LoyaltyNum.text = GameCoinUtil.ToQianFenHaoString(tmpLoyaltyNum);
        //物品图片的路径
        string tmpResPath = ExlField_Item.GetItemRes(tmpitemId);
        ItemIcon.mainTexture = GameAssetCache.LoadPrefab(tmpResPath) as Texture;
        //物品边框
        int tmpQua = int.Parse(line.GetRowField(ExlField_Item.ItemQuality).ToString());
        if (!tmpQua.Equals(-1))
        {
            bgTexture.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu0" + tmpQua) as Texture;
        }
    }

    /// <summary>
    /// Opens the buy dialog and hands it the stored row; nothing is done if the window call returns
    /// null.
    /// </summary>
    void OnClick()
    {
        ComponentBase tmpBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Alliance/AllianceStoreBuyItem", 0);
        if (tmpBase == null)
            return;
        (tmpBase as AllianceStoreBuyItem).InitStoreBuyItem(Storeline);
    }
}


/// <summary>
/// Alliance statistics table: requests stats, then on the AllianceStatInfo event builds one row per
/// role stat flagged Show_Alliance and one row per stat flagged Alliance_Rank.
/// </summary>
public class AllianceSummaryStats : ComponentBase
{
    public GameObject UIGrideObj;
    public GameObject UIGrideTitle1;
    public GameObject UIGrideTitle2;

    /// <summary>
    /// The flag also selects which row prefab InitAllianceSummaryStats loads.
    /// </summary>
    private int curAllianceFlag = 0;                        //0,表示联盟；1，表示其他联盟
    GameObject Prefab;
    List<RoleAttrbuteList> totalList = new List<RoleAttrbuteList>();

    void Awake()
    {
    }
    /// <summary>
    /// The handler is attached only while enabled, so a reply arriving while the panel is disabled
    /// does not rebuild it.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.AllianceStatInfo += InitAllianceSummaryStats;
    }

    void OnDisable()
    {
        Game.Instance.AllianceStatInfo -= InitAllianceSummaryStats;
    }

    void Start()
    {

    }
    /// <summary>
    /// Enable the panel before calling, so the reply handler is attached. The small title is set
    /// only for flag 0; LittleLoading stays open until InitAllianceSummaryStats closes it.
    /// </summary>
    public void InitAllianceStatInfo(Int64 allianceId ,int countryId ,int allianceFlag = 0)
    {
        curAllianceFlag = allianceFlag;
        if (curAllianceFlag == 0)
            base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(124), 0);
        LittleLoading.Open(10f);
        GameSendMsg.AllianceStatInfo(allianceId,countryId);
              
    }

    /// <summary>
    /// Hides every grid child, then re-shows the two title objects explicitly before pooled rows
    /// are reactivated one by one.
    /// </summary>
    void InitAllianceSummaryStats()
    {
        LittleLoading.Close();
        int j;
        for (j = 0; j < UIGrideObj.transform.childCount; j++)
        {
            UIGrideObj.transform.GetChild(j).gameObject.SetActive(false);
        }
        UIGrideTitle1.SetActive(true);
        UIGrideTitle2.SetActive(true);
        if(curAllianceFlag == 0)
            Prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListAlliance");
        else
            Prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther");

        // Stat rows are numbered from 1 and rank rows from 101: the second stat row is
        // "AllianceStats002", the first rank row "AllianceStats101". The index parity also picks
        // the row background.
        int tmpIndex = 1;
        for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.RoleStats.GetRowByIndex(i);
            if (line == null)
                continue;
            if ((int)line.GetRowField(ExlField_RoleStats.Show_Alliance) == 1)
            {
                RoleAttrbuteList tmpRow = GetFreeAttruteList();
                tmpRow.name = "AllianceStats" + string.Format("{0:d3}", tmpIndex);
                AllianceStatValue(tmpRow, line, tmpIndex);

                tmpIndex++;
            }
        }
        //联盟排名
        int tmpRankIndex = 101;
        // Rows with Alliance_Rank 1 are shown; if AllianceRanking has an entry for the row's
        // StatsID, that rank is displayed, otherwise a placeholder text.
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Stats.GetRowByIndex(i);
            int statsRank = int.Parse(line.GetRowField(ExlField_Stats.Alliance_Rank).ToString());
            if (statsRank == 1)
            {
                RoleAttrbuteList tmpRow = GetFreeAttruteList();
                tmpRow.name = "AllianceStats" + string.Format("{0:d3}", tmpRankIndex);
                if (Game.AlliancesMgr.AllianceRanking.ContainsKey(int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString())))
                {
                    AllianceRankValue(tmpRow, int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString()), Game.AlliancesMgr.AllianceRanking[int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString())], tmpRankIndex, line, true);
                }
                else
                {
                    AllianceRankValue(tmpRow, 0, 0, tmpRankIndex, line);
                }
                tmpRankIndex++;
            }

        }

        UIGrideObj.gameObject.GetComponent<UITable>().Reposition();

    }

    /// <summary>
    /// Reactivates and returns the first hidden row; otherwise instantiates Prefab under
    /// UIGrideObj, so Prefab must already be loaded.
    /// </summary>
    RoleAttrbuteList GetFreeAttruteList()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null )
            {
                if (!totalList[i].gameObject.activeSelf)
                {
                    totalList[i].gameObject.SetActive(true);
                    return totalList[i];
                }
            }          
        }

        GameObject tmpObj = NGUITools.AddChild(UIGrideObj, Prefab);
        RoleAttrbuteList tmpItemInfo = tmpObj.GetComponent<RoleAttrbuteList>();
        totalList.Add(tmpItemInfo);
        return tmpItemInfo;
    }

    /// <summary>
    /// Even indexes get "TY-gonggongdi1", odd ones "TY-xinxishensedi". A missing stat shows "0";
    /// IDs 7, 13 and 35 are replaced by ratios rounded to two places and ID 31 by a time string.
    /// </summary>
    void AllianceStatValue(RoleAttrbuteList list, ExlRow line ,int Index)
    {
        if (Index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-gonggongdi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
        int tmpID = (int)line.GetRowField(ExlField_RoleStats.StatsID);
        if (Game.AlliancesMgr.AllianceSummaryStats.ContainsKey(tmpID))
        {
            list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.AllianceSummaryStats[tmpID]);
            // Stat 1 over stats 1 plus 2: values 3 and 1 give 3/4 = 0.75; a zero sum shows "0".
            if (tmpID == 7)
            {

                if ((Game.AlliancesMgr.AllianceSummaryStats[1] + Game.AlliancesMgr.AllianceSummaryStats[2]) == 0)
                {
                    list.AttrbuteNum.text = "0";
                }
                else
                {
                    list.AttrbuteNum.text = Math.Round((double)(1.0f * Game.AlliancesMgr.AllianceSummaryStats[1] / (Game.AlliancesMgr.AllianceSummaryStats[1] + Game.AlliancesMgr.AllianceSummaryStats[2])), 2).ToString();
                }
            }
            else if (tmpID == 13)
            {
                // Stats 9 plus 10 over stats 11 plus 12: 5 and 3 over 2 and 2 gives 8/4 = 2; a
                // zero denominator shows "1", not "0".
                if ((Game.AlliancesMgr.AllianceSummaryStats[11] + Game.AlliancesMgr.AllianceSummaryStats[12]) == 0)
                {
                    list.AttrbuteNum.text = "1";
                }
                else
                {
                    list.AttrbuteNum.text = Math.Round((double)(1.0f * (Game.AlliancesMgr.AllianceSummaryStats[9] + Game.AlliancesMgr.AllianceSummaryStats[10]) / (Game.AlliancesMgr.AllianceSummaryStats[11] + Game.AlliancesMgr.AllianceSummaryStats[12])), 2).ToString();
                }
            }
            else if (tmpID == 35)
            {
                // Stat 33 over stats 33 plus 34: 1 and 2 give 0.333…, shown as 0.33; a zero sum
                // shows "0".
                if ((Game.AlliancesMgr.AllianceSummaryStats[33] + Game.AlliancesMgr.AllianceSummaryStats[34]) == 0)
                {
                    list.AttrbuteNum.text = "0";
                }
                else
                {
                    list.AttrbuteNum.text = Math.Round((double)(1.0f * Game.AlliancesMgr.AllianceSummaryStats[33] / (Game.AlliancesMgr.AllianceSummaryStats[33] + Game.AlliancesMgr.AllianceSummaryStats[34])), 2).ToString();
                }
            }
            else if (tmpID == 31)
            {
                // The stored value is cast to int before time formatting.
                list.AttrbuteNum.text = DateTimeExtend.ToSmartTimeFormatString((int)Game.AlliancesMgr.AllianceSummaryStats[tmpID]);
            }
        }
        else
        {
            list.AttrbuteNum.text = "0";
        }
    }

    /// <summary>
    /// With flag set the name comes from the stats ID (literal "null" if empty) and the value is
    /// shown as value + 1, so a stored rank 0 displays as 1; otherwise the row's own name and text
    /// 3405 are used.
    /// </summary>
    void AllianceRankValue(RoleAttrbuteList list, int key, int value, int index, ExlRow row, bool flag = false)
    {
        if (index % 2 == 0)
        {
            list.AttrbuteBg.spriteName = "TY-gonggongdi1";
        }
        else
        {
            list.AttrbuteBg.spriteName = "TY-xinxishensedi";
        }
        if (flag)
        {
            list.AttrbuteName.text = !string.IsNullOrEmpty(ExlField_Stats.GetNameByStatsID(key).ToString()) ? ExlField_Stats.GetNameByStatsID(key).ToString() : "null";
            list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(value + 1);
        }
        else
        {
            list.AttrbuteName.text = ExlDataMgr.GetTranslation( row.GetRowField(ExlField_Stats.StatsName).ToString());
            list.AttrbuteNum.text = ExlDataMgr.GetText(3405);
        }
    }

    public void OnClickClose()
    {
        // Passes null to CloseWindowsBase rather than naming this window.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}

/// <summary>
/// Compare always returns 0, so using the class directly as an IComparer imposes no order; the
/// other methods each cast both arguments, so wrong types throw InvalidCastException.
/// </summary>
public class AllianceSummaryStatsSort : IComparer
{
    public int Compare(object arg0, object arg1)
    {
        return 0;
    }

    public int PowerCompare(object arg0, object arg1)
    {
        PBAllianceMember x = ((PBAllianceMember)arg0);
        PBAllianceMember y = ((PBAllianceMember)arg1);
        // Ascending by power.
        int compareResult = x.power.CompareTo(y.power);
        return compareResult;
    }

    public int RankCompare(object arg0, object arg1)
    {
        PBAllianceMember x = ((PBAllianceMember)arg0);
        PBAllianceMember y = ((PBAllianceMember)arg1);
        int compareResult = x.rank.CompareTo(y.rank);
        // The result is negated, giving descending rank: rank 5 sorts before rank 2.
        return -compareResult;
    }

    /// <summary>
    /// Lower state first; within equal state the larger time comes first, e.g. time 200 before 100;
    /// equal state and time give 0.
    /// </summary>
    public int MailCompare(object arg0, object arg1)
    {
        S2CMaillInfo x = ((S2CMaillInfo)arg0);
        S2CMaillInfo y = ((S2CMaillInfo)arg1);
        if (x.state > y.state)
        {
            return 1;
        }
        else if (x.state < y.state)
        {
            return -1;
        }
        else
        {
            if (x.time > y.time)
            {
                return -1;
            }
            else if (x.time < y.time)
            {
                return 1;
            }

        }
        return 0;
    }

    /// <summary>
    /// Same ordering as MailCompare, using MailState and CurTime.
    /// </summary>
    public int MailListCompare(object arg0, object arg1)
    {
        MailList x = ((MailList)arg0);
        MailList y = ((MailList)arg1);
        if (x.MailState > y.MailState)
        {
            return 1;
        }
        else if (x.MailState < y.MailState)
        {
            return -1;
        }
        else
        {
            if (x.CurTime > y.CurTime)
            {
                return -1;
            }
            else if (x.CurTime < y.CurTime)
            {
                return 1;
            }

        }
        return 0;
    }

    public int QueueTimeCompare(object arg0, object arg1)
    {
        PBQueueTimeInfo x = ((PBQueueTimeInfo)arg0);
        PBQueueTimeInfo y = ((PBQueueTimeInfo)arg1);
        // Ascending by type.
        int compareResult = x.type.CompareTo(y.type);
        return compareResult;
    }
}

/// <summary>
/// Time-help list: shows the alliance's active help requests, today's loyalty progress and a
/// help-all button.
/// </summary>
public class AllianceTimeHelp : ComponentBase
{
    public GameObject TimeHelpParents;
    public UILabel LoyaltyExp;
    public UISlider LoyaltySlider;
    public UIButton HelpAllBtn;
    public UILabel HelpAllBtnLabel;
    GameObject timeHelpPerfab;
    List<AllianceTimeHelpList> totalTimeList = new List<AllianceTimeHelpList>();

    void Awake()
    {
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(121), 0);
    }

    /// <summary>
    /// A delete event triggers a full rebuild, while a new-help event only appends one row.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.AllianceHelpTimeDeleteInfo += InitTimeHelp;
        Game.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;

        InitTimeHelp();
    }

    void OnDisable()
    {
        Game.Instance.AllianceHelpTimeDeleteInfo -= InitTimeHelp;
        Game.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
    }
    void Update()
    {

    }

    /// <summary>
    /// Appends a row without clearing the list and, unlike InitTimeHelp, without comparing end_time
    /// to the current time.
    /// </summary>
    void HandleAllianceHelpTimeNew(net_pb.PBAllianceHelpInfo helpInfo)
    {
        AllianceInitLoyaltySlider();
        HelpAllBtnState();
        CreatHelpTimeObj(helpInfo);
        TimeHelpParents.GetComponent<UITable>().Reposition();
        TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Rows are only hidden, staying in totalTimeList for GetFreeMsgList to reuse.
    /// </summary>
    void ClearTranform()
    {
        if (TimeHelpParents.transform.childCount > 0)
        {
            for (int i = 0; i < TimeHelpParents.transform.childCount; i++)
            {
                TimeHelpParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Enabled if any help entry belongs to another role; with no entries, or only the player's
    /// own, the button is disabled and its label greyed.
    /// </summary>
    void HelpAllBtnState()
    {
        bool isShowHelp = false;
        foreach (PBAllianceHelpInfo helpTime in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (helpTime.role_id != Game.Instance.ClientRoleInfo.role_id)
            {
                isShowHelp = true;
                break;
            }

        }
        if (isShowHelp)
        {
            HelpAllBtn.isEnabled = true;
            HelpAllBtnLabel.color = new Color(1f, 1f, 1f);
        }
        else
        {
            HelpAllBtn.isEnabled = false;
            HelpAllBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
        }
    }

    /// <summary>
    /// Today's count is DayCount[1] and the cap is arg 3 of config row 12: 300 of 1000 sets the
    /// slider to 0.3. A cap of 0 yields an infinite or NaN fraction instead of an exception.
    /// </summary>
    void AllianceInitLoyaltySlider()
    {
        int GuildLoyaltyToday = Game.DayCountMgr.DayCount[1];
        int GuildLoyaltyTodayMax = int.Parse(ExlField_GameConfig.GetArg3(12).ToString());
        LoyaltyExp.text = GameCoinUtil.ToQianFenHaoString(GuildLoyaltyToday) + "/" + GameCoinUtil.ToQianFenHaoString(GuildLoyaltyTodayMax);
        LoyaltySlider.value = (float)GuildLoyaltyToday / (float)GuildLoyaltyTodayMax;
    }

    void CreatHelpTimeObj(PBAllianceHelpInfo timeHelp)
    {
        AllianceTimeHelpList timeListInfo = GetFreeMsgList(timeHelp);
        timeListInfo.InitTimeHelpList(timeHelp);
    }

    /// <summary>
    /// Reused rows keep the name given at creation; only new rows get the "a" prefix for the
    /// player's own request or "b" for others.
    /// </summary>
    AllianceTimeHelpList GetFreeMsgList(PBAllianceHelpInfo timeHelp)
    {
        foreach (AllianceTimeHelpList helpList in totalTimeList)
        {
            if (helpList != null && !helpList.gameObject.activeSelf)
            {
                helpList.gameObject.SetActive(true);
                return helpList;
            }
        }

        if (timeHelpPerfab == null)
        {
            timeHelpPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTimeHelpList");
        }
        GameObject msgObj = NGUITools.AddChild(TimeHelpParents, timeHelpPerfab);
        if (timeHelp.role_id == Game.Instance.ClientRoleInfo.role_id)
            msgObj.name = "aAllianceHelp" + timeHelp.role_id;
        else
            msgObj.name = "bAllianceHelp" + timeHelp.role_id;
        if (msgObj == null)
        {
            Debug.LogError("msglist is null");
        }
        AllianceTimeHelpList msglist = msgObj.GetComponent<AllianceTimeHelpList>();
        totalTimeList.Add(msglist);

        return msglist;
    }


    /// <summary>
    /// Rows are hidden first, then one row is added per help whose end_time exceeds
    /// GetServerTimeSeconds() divided by 1000: a server value of 5,000,000 gives 5,000, so end_time
    /// 5,001 shows and 5,000 does not.
    /// </summary>
    void InitTimeHelp()
    {
        ClearTranform();
        AllianceInitLoyaltySlider();
        HelpAllBtnState();
        foreach (PBAllianceHelpInfo timeHelp in Game.AlliancesMgr.AllianceInfo.helps)
        {
            long tmpTime = (Game.GetServerTimeSeconds()) / 1000;
            if (timeHelp.end_time > tmpTime)
                CreatHelpTimeObj(timeHelp);
        }
        // The table is repositioned after all rows exist, then the scroll view repositions late.
        TimeHelpParents.GetComponent<UITable>().Reposition();
        TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    void ClickHelpAll()
    {
        // Sends the request with fixed arguments; the list changes only when the resulting events
        // arrive.
        GameSendMsg.AllianceHelpTime(0, 0, 0, 0, 1);
    }

    void ClickInformation()
    {
        // Opens the information window without initialising it.
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Alliance/AllianceTimeHelpInfo", 0);
    }
}
