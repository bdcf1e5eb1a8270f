/*
 * Lists the ranking rewards for one event object. It first hides every row under the table. Then,
 * for each RankReward row whose Object column matches, it takes a pooled ActivityRewardItem, names
 * it and fills it from that row. Rows persist in totalReward and are reused by their active state,
 * so a repeated call creates new instances only when it needs more rows than any earlier call.
 */
using UnityEngine;
using System.Collections.Generic;
public class ActivityRewardInformation : ComponentBase
{
    public GameObject TableOb;
    public UIScrollView scrollview;
    UITable table;
    GameObject eventitem;
    /// <summary>
    /// Every row created so far; inactive entries are free for reuse.
    /// </summary>
    List<ActivityRewardItem> totalReward = new List<ActivityRewardItem>();
    void Awake()
    {

        table = TableOb.GetComponent<UITable>();

    }
    void Start()
    {
    }
    public void InitEventRewardInformation(int ob)
    {
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i <= ExlDataMgr.RankReward.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.RankReward.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_RankReward.Object) == ob)
                {
                    ActivityRewardItem item = GetFreeReward();
                    // Names carry the table index padded to two digits: index 3 gives Item03 and
                    // index 12 gives Item12.
                    if (i < 10)
                    {
                        item.gameObject.name = "Item0" + i;
                    }
                    else
                    {
                        item.gameObject.name = "Item" + i;
                    }

                    item.Init(line);

                }
            }

        }
        // The table is laid out again and the scroll view is reset after the set of visible rows
        // changes.
        table.Reposition();
        scrollview.ResetPosition();
    }
    /// <summary>
    /// Loads the row prefab on first use. Returns the first pooled row that is inactive, after
    /// activating it. If every pooled row is active, it adds a new child under TableOb and appends
    /// it to the pool.
    /// </summary>
    ActivityRewardItem GetFreeReward()
    {
        if (eventitem == null)
        {
            eventitem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardItem", false, true);
        }
        for (int i = 0; i < totalReward.Count; i++)
        {
            if (totalReward[i] != null)
            {
                if (!totalReward[i].gameObject.activeSelf)
                {
                    totalReward[i].gameObject.SetActive(true);
                    return totalReward[i];
                }
            }
        }
        GameObject objchild = NGUITools.AddChild(TableOb, eventitem);
        ActivityRewardItem newitem = objchild.GetComponent<ActivityRewardItem>();
        totalReward.Add(newitem);
        return newitem;

    }
}
