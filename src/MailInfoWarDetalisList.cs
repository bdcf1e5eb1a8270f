/*
 * Fills one player's block in the battle detail. The player's name and totals go into the labels,
 * then one troop line per troop type is added under this object, sorted by troopId and stacked 42
 * units apart. Each line, and the name, title and totals parts of the block, is pointed at the
 * parent's UIScrollView, so dragging on any of them scrolls the whole list. After the loop, the
 * totals row is moved just below the last troop line.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

/// <summary>
/// 战争数据详情单个玩家列表。
/// </summary>
public class MailInfoWarDetalisList : MonoBehaviour
{
    #region 成员变量

    public GameObject RoleNameObj;

    public GameObject TitleObj;

    public GameObject AllTroopsObj;

    /// <summary>
    /// 用户名。
    /// </summary>
    public UILabel RoleName;

    /// <summary>
    /// 出征数。
    /// </summary>
    public UILabel OriginTotalNum;

    /// <summary>
    /// 伤兵数。
    /// </summary>
    public UILabel InjuredNum;

    /// <summary>
    /// 阵亡数。
    /// </summary>
    public UILabel KilledNum;

    #endregion

    #region 系统函数

    /// <summary>
    /// 使用于初始化，在Update之前做。
    /// </summary>
    private void Start()
    {
    }

    #endregion

    #region 成员函数

    /// <summary>
    /// DetalisParents comes from MailInfoWarDetalis and must carry a UIScrollView, which is read on
    /// every pass.
    /// </summary>
    public void InitDetalisList(S2CFightTroops troopInfo, GameObject DetalisParents)
    {
        GameObject detalisList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarDetalisTroopsList", false, true, true);

        RoleName.text = troopInfo.role_name;
        OriginTotalNum.text = GameCoinUtil.ToQianFenHaoString(troopInfo.originTotal);
        InjuredNum.text = GameCoinUtil.ToQianFenHaoString(troopInfo.woundedTotal);
        KilledNum.text = GameCoinUtil.ToQianFenHaoString(troopInfo.killedTotal);

        GameDebug.Log(RoleName.text + "==" + OriginTotalNum.text + "===" + InjuredNum.text + "===" + KilledNum.text, "MyDebug=");

        int index = 0;

        // Copies the entries into a new list, so the sort below does not reorder the list held in
        // troopInfo.
        List<S2CFightTroopsInfo> TroopsInfo = new List<S2CFightTroopsInfo>();
        TroopsInfo.AddRange(troopInfo.info);
        TroopsInfo.Sort(SortByID);

        foreach (var child in TroopsInfo)
        {
            GameObject goj = NGUITools.AddChild(gameObject, detalisList);
            goj.name = "cTroops" + string.Format("{0:d2}", index);
            // Rows start at y = -28 and step down by 42: index 0 is at -28, index 1 at -70 and
            // index 2 at -112.
            goj.transform.localPosition = new Vector3(00f, -28f - 42f * index, 00f);

            UIDragScrollView dsv = goj.GetComponent<UIDragScrollView>();
            dsv.scrollView = DetalisParents.GetComponent<UIScrollView>();

            RoleNameObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();
            TitleObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();
            AllTroopsObj.GetComponent<UIDragScrollView>().scrollView = DetalisParents.GetComponent<UIScrollView>();

            MailInfoWarDetalisTroopsList mwdtl = goj.GetComponent<MailInfoWarDetalisTroopsList>();
            mwdtl.InitDetalisTroopsList(child);

            index++;
        }
        // index now equals the number of troop lines. With three troops it is 3, so the totals row
        // goes to -28 - 126 = -154, one step below the last line at -112. With no troops it goes
        // to -28.
        AllTroopsObj.transform.localPosition = new Vector3(00f, -28f - 42f * index, 00f);
    }

    /// <summary>
    /// 排序。
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int SortByID(S2CFightTroopsInfo a, S2CFightTroopsInfo b)
    {
        // Orders by troopId in ascending order; equal ids compare as 0.
        if (a.troopId > b.troopId)
        {
            return 1;
        }
        if (a.troopId < b.troopId)
        {
            return -1;
        }
        return 0;
    }

    #endregion
}
