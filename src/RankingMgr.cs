/*
 * Stores ranking data received from the server and fires the matching Game event once each batch
 * is stored. Summary rankings go into userDict and allianceDict keyed by stat type, the player's
 * own ranks into userRanking, and one detailed list into rankDetail. RankerList is the visible
 * slice of that detail: InitRankingDetail resets the window, and each AddRanksList call widens it
 * by 20 entries, up to 100.
 */
using System.Collections.Generic;
using net_pb;


public class RankingMgr
{
    private bool isOpened = false;
    public bool IsOpenRank
    {
        get { return isOpened; }
        set { isOpened = value; }
    }

    public Dictionary<int, PBRanker> userDict = new Dictionary<int, PBRanker>();

    public Dictionary<int, PBRanker> allianceDict = new Dictionary<int, PBRanker>();

    public S2CRankingDetail rankDetail;

    //itemid玩家自己的排名
    public Dictionary<int, int> userRanking = new Dictionary<int, int>();

    /// <summary>
    /// Window step from 0 to 5; the window holds the first 20 times this many entries.
    /// </summary>
    private int _listIndex = 0;

   private List<PBRanker> rankerList = new List<PBRanker>();
    public List<PBRanker> RankerList
    {
        get { return rankerList; }
        set { rankerList = value; }
    }
    

    public void InitUserRank(List<S2CRanking> list)
    {
        foreach (var value in list)
        {
            // A later entry with the same dataType overwrites an earlier one, and keys absent from
            // the new batch keep their old values.
            if (userDict.ContainsKey(value.dataType))
            {
                userDict[value.dataType] = value.ranker;
            }
            else
            {
                userDict.Add(value.dataType, value.ranker);
            }   
        }
        // Fired after every entry is stored, so handlers see the complete dictionary.
        Game.OnS2CPlayerRankings();
    }

    public void InitAllianceRank(List<S2CRanking> list)
    {
        foreach (var value in list)
        {
            if (allianceDict.ContainsKey(value.dataType))
            {
                allianceDict[value.dataType] = value.ranker;
            }
            else
            {
                allianceDict.Add(value.dataType, value.ranker);
            }

        }
        Game.OnS2CAllianceRanking();
    }

    public void InitRankingDetail(S2CRankingDetail ranker)
    {
        rankDetail = ranker;
        // Resetting the step before AddRanksList makes the first window 20 entries for each new
        // detail.
        _listIndex = 0;
        AddRanksList();
        Game.OnS2CRankingDetail();
    }

    public void AddRanksList()
    {
        // The same list object is cleared and refilled, so anything holding the RankerList
        // reference sees the new contents.
        if (RankerList != null && RankerList.Count > 0)
        {
            RankerList.Clear();
        }
        List<PBRanker> list = new List<PBRanker>();
        // The step stops at 5, so further calls keep giving the first 100 entries. Example: with
        // 45 rankers, successive calls give 20, 40, 45, 45, 45 entries.
        if (_listIndex < 5)
        {
            _listIndex++;
        }

        // rankDetail must already be set; each branch copies the ranker entries whose index is at
        // most 20 times the step minus one.
        if (_listIndex == 1)
        {
            for (int i = 0; i < rankDetail.ranker.Count; i++)
            {
                if (i <= 19)
                {
                    list.Add(rankDetail.ranker[i]);
                }
            }
        }
        else if (_listIndex == 2)
        {
            for (int i = 0; i < rankDetail.ranker.Count; i++)
            {
                if (i <= 39)
                {
                    list.Add(rankDetail.ranker[i]);
                }
            }
        }
        else if (_listIndex == 3)
        {
            for (int i = 0; i < rankDetail.ranker.Count; i++)
            {
                if (i <= 59)
                {
                    list.Add(rankDetail.ranker[i]);
                }
            }
        }
        else if (_listIndex == 4)
        {
            for (int i = 0; i < rankDetail.ranker.Count; i++)
            {
                if (i <= 79)
                {
                    list.Add(rankDetail.ranker[i]);
                }
            }
        }
        else if (_listIndex == 5)        
        {
            for (int i = 0; i < rankDetail.ranker.Count; i++)
            {
                if (i <= 99)
                {
                    list.Add(rankDetail.ranker[i]);
                }
            }
        }

        RankerList.AddRange(list);
    }

    public void InitUserRanking(List<PBIntKeyValue> list)
    {
        foreach (var value in list)
        {
            if (userRanking.ContainsKey(value.key))
            {
                userRanking[value.key] = value.value;
            }
            else
            {
                userRanking.Add(value.key, value.value);
            }
        }
        // Fired after all key/value pairs are stored, matching the other Init methods.
        Game.OnS2CUserRanking();
    }
}
