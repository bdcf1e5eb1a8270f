/*
 * Builds the alliance ranking summary list whenever the game raises its alliance-ranking event
 * while this object is enabled. Each rebuild clears the table, adds one item per stats row whose
 * Alliance_Rank field is 1 with the stored alliance ranker for that stat or null, and then
 * repositions the table and scroll view.
 */
using UnityEngine;

public class RankingRadioBtnAlliance : MonoBehaviour {

    public UITable table;
    private GameObject itemPrefab;
    public UIScrollView view;
    /// <summary>
    /// Name counter; it is reset to 0 at each rebuild, so the starting value of 1000 is replaced
    /// before any name is set.
    /// </summary>
    private int index = 1000;

	void OnEnable () {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem", false, true) as GameObject;
        Singleton<Game>.Instance.OnS2CAllianceRankingEvt += InitAllianceRank;
	}
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CAllianceRankingEvt -= InitAllianceRank;
    }

    private void InitAllianceRank()
    {
        LittleLoading.Close();
        index = 0;
        NGUITools.ClearChildren(table.transform, false);
        ExlRow row = null;

        for (int j = 0; j < ExlDataMgr.Stats.GetRowCount(); j++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(j);
            if (row != null)
            {
                // int.Parse throws if the field text is not an integer, which stops the rebuild
                // partway.
                if (int.Parse(row.GetRowField(ExlField_Stats.Alliance_Rank).ToString()).Equals(1))
                {
                    if (Game.RankingMgr.allianceDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {

                        // The final 2 marks the item as an alliance ranking; stats without a
                        // stored ranker get the same item with null.
                        SetObjName(NGUITools.AddChild(table.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().
                                 Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),
                                 Game.RankingMgr.allianceDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 2);
                    }

                    else
                    {
                        SetObjName(NGUITools.AddChild(table.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().
                                Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 2);
                    }
                }
            }
        }
        ResetTable();
    }

    public void ResetTable()
    {
        table.Reposition();
        if (view != null)
        {
            view.ResetPosition();
        }
    }



    GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;
        return obj;
    }
}
