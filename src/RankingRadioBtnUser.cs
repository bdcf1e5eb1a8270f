/*
 * Player-ranking counterpart of the alliance list. On the game's player-ranking event it clears
 * the table and adds one item per stats row whose If_Rank field is 1, with the stored user ranker
 * for that stat or null, and type 1. The prefab is loaded once in Awake, while the event handler
 * is subscribed only while the object is enabled.
 */
using UnityEngine;

public class RankingRadioBtnUser : MonoBehaviour {

    public UITable table;
    private GameObject itemPrefab;
    public UIScrollView view;
    private int index =1000;
	// Use this for initialization
    void Awake()
    {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem", false, true) as GameObject;
    }

	void OnEnable () {
        // A new delegate wraps the same method; removing it in OnDisable works because delegates
        // compare equal by target and method.
        Singleton<Game>.Instance.OnS2CPlayerRankingEvt += new Game.OnS2CPlayerRankingDel(Instance_OnS2CRankingEvt);
	}

    void Instance_OnS2CRankingEvt()
    {
        LittleLoading.Close();
        // Each rebuild renumbers names from 0 in table order.
        index = 0;
        NGUITools.ClearChildren(table.transform, false);
        ExlRow row = null;

        for (int j = 0; j < ExlDataMgr.Stats.GetRowCount(); j++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(j);
            if (row != null)
            {
                if (int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()).Equals(1) )
                {
                    // Stats with no ranking from the server still get an item, with a null ranker.
                    if (Game.RankingMgr.userDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {
                        GameObject obj = NGUITools.AddChild(table.gameObject, itemPrefab);
                        obj.GetComponent<RankingDetailClick>().
                           Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),
                           Game.RankingMgr.userDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 1);
                        // The name is set after Init, using the same counter as SetObjName.
                        obj.name = "Item" + index;
                        index++;
                    }
                    else
                    {
                        GameObject obj = NGUITools.AddChild(table.gameObject, itemPrefab);
                        obj.GetComponent<RankingDetailClick>().
                              Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 1);
                        obj.name = "Item" + index;
                        index++;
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
    /// <summary>
    /// Names an object with the running counter and returns it, so the call can be chained.
    /// </summary>
    GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;
        return obj;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CPlayerRankingEvt -= new Game.OnS2CPlayerRankingDel(Instance_OnS2CRankingEvt);
    }
}
