/*
 * Shows the detailed ranking list for one stat, either players or alliances, in an NGUI table.
 * Init records the kind (typeFlag 1 for players, anything else for alliances) and the stat id, and
 * sets the titles. The list itself is built by InitRankList when the game raises its
 * ranking-detail event while the panel is enabled, or when LoadMoreRanker asks RankingMgr to widen
 * its window. Row objects are pooled in one list per prefab: each rebuild hides every table child,
 * and the GetFree methods reactivate hidden rows before instantiating new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class RankingDetailShow : ComponentBase
{
    public UITable table;
    public GameObject topGameObject;
    public UILabel TopMyLabel;
    public GameObject NoneTips;

    public UILabel RankTitleName;
    public UILabel RankTitleType;

    /// <summary>
    /// Set by Init only when a ranker is given; it stays -1 otherwise, and InitRankList then takes
    /// the alliance branches.
    /// </summary>
    private int typeFlag = -1;

    private int typeId = 0;

    private List<RankingDetailItemMsg> itemList = new List<RankingDetailItemMsg>();
    private List<RankingDetailItemMsg> totalPItem = new List<RankingDetailItemMsg>();
    private List<RankingDetailItemMsg> totalAItem = new List<RankingDetailItemMsg>();

    private S2CRankingDetail rankDetail;
    private GameObject singlePrefabPlayer;
    private GameObject singlePrefabAlliance;

    private bool isLoadMore = false;
    /// <summary>
    /// Counter appended to row object names; it keeps rising across rebuilds.
    /// </summary>
    private int index = 0;

    void Awake()
    {
        singlePrefabPlayer = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankSingleItemPlayer", false, true) as GameObject;
        singlePrefabAlliance = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankSingleItemAlliance", false, true) as GameObject;
    }

    void OnEnable()
    {
        isLoadMore = false;

        // Hides rows left from the previous showing, so they are free for reuse by the GetFree
        // methods.
        for (int i = 0; i < table.transform.childCount; i++)
        {
            table.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Subscribed only while enabled; OnDisable removes the same method group, so the handler
        // does not run on a hidden panel.
        Singleton<Game>.Instance.OnS2CRankingDetailEvt += InitRankList;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CRankingDetailEvt -= InitRankList;  
    }

    public void LoadMoreRanker()
    {
        isLoadMore = true;

        // AddRanksList refills RankerList with a longer prefix of the stored detail (20 more
        // entries, up to 100), and the table is then rebuilt from scratch.
        Game.RankingMgr.AddRanksList();

        InitRankList();
    }

    private void InitRankList()
    {

        LittleLoading.Close();
        rankDetail = Game.RankingMgr.rankDetail;

        // Every row is hidden first, and only rows handed out again by the GetFree methods are
        // shown, so rows past the new list length stay hidden.
        for (int i = 0; i < table.transform.childCount; i++)
        {
            table.transform.GetChild(i).gameObject.SetActive(false);
        }

        // A missing detail, an empty ranker list or a myRanking of 0 counts as unranked and gets
        // the 10000+ suffix; otherwise the label text id depends on whether this is a player
        // (typeFlag 1) list.
        if (rankDetail == null 
            || rankDetail.ranker.Count.Equals(0) 
            || rankDetail.myRanking.Equals(0))
        {
            TopMyLabel.text = ExlDataMgr.GetText(3403) + " 10000+";
        }
        else
        {
            if (typeFlag == 1)
            {
                TopMyLabel.text = ExlDataMgr.GetText(3403) + " " + rankDetail.myRanking;
            }
            else
            {
                TopMyLabel.text = ExlDataMgr.GetText(3404) + " " + rankDetail.myRanking;
            }
        }
        if (rankDetail != null)
        {
            for (int i = 0; i < Game.RankingMgr.RankerList.Count; i++)
            {
                // Ranks are 1-based positions in RankerList; the row whose position equals
                // myRanking gets true as its last Init argument, e.g. a myRanking of 7 marks index
                // 6.
                if (i + 1 == rankDetail.myRanking)
                {
                    if (typeFlag == 1)//自己  玩家
                    {
                        RankingDetailItemMsg itemMsg = GetFreePlayerMsg();
                        itemMsg.gameObject.name = ("Item" + index);
                        itemMsg.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, true);
                        itemList.Add(itemMsg);
                        index++;
                    }
                    else//自己  联盟
                    {
                        RankingDetailItemMsg itemMsg = GetFreeAllianceMsg();
                        itemMsg.gameObject.name = ("Item" + index);
                        itemMsg.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, true);
                        itemList.Add(itemMsg);
                        index++;
                    }
                }
                else
                {
                    if (typeFlag == 1)//不是自己 玩家
                    {
                        RankingDetailItemMsg itemMsg = GetFreePlayerMsg();
                        itemMsg.gameObject.name = ("Item" + index);
                        itemMsg.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, false);
                        itemList.Add(itemMsg);
                        index++;
                    }
                    else//不是自己 联盟
                    {
                        RankingDetailItemMsg itemMsg = GetFreeAllianceMsg();
                        itemMsg.gameObject.name = ("Item" + index);
                        itemMsg.Init(Game.RankingMgr.RankerList[i], typeFlag, i + 1, typeId, false);
                        itemList.Add(itemMsg);
                        index++;
                    }
                }
            }
        }
        if(table != null)
        table.Reposition();
    }

    private RankingDetailItemMsg GetFreePlayerMsg()
    {
        // The first inactive pooled row is reactivated and returned; only when none is free is a
        // new prefab instance added under the table and pooled. Null entries, such as destroyed
        // objects, are skipped.
        for (int i = 0; i < totalPItem.Count; i++)
        {
            if (totalPItem[i] != null && totalPItem[i].gameObject.activeSelf == false)
            {
                totalPItem[i].gameObject.SetActive(true);
                return totalPItem[i];
            }
        }
        GameObject itemGameObject = NGUITools.AddChild(table.gameObject, singlePrefabPlayer);
        RankingDetailItemMsg itemMsg = itemGameObject.GetComponent<RankingDetailItemMsg>();
        totalPItem.Add(itemMsg);
        return itemMsg;
    }

    /// <summary>
    /// Same pooling as GetFreePlayerMsg, but over the alliance prefab and its own pool, so the two
    /// row kinds never mix.
    /// </summary>
    private RankingDetailItemMsg GetFreeAllianceMsg()
    {
        for (int i = 0; i < totalAItem.Count; i++)
        {
            if (totalAItem[i] != null && totalAItem[i].gameObject.activeSelf == false)
            {
                totalAItem[i].gameObject.SetActive(true);
                return totalAItem[i];
            }
        }
        GameObject itemGameObject = NGUITools.AddChild(table.gameObject, singlePrefabAlliance);
        RankingDetailItemMsg itemMsg = itemGameObject.GetComponent<RankingDetailItemMsg>();
        totalAItem.Add(itemMsg);
        return itemMsg;
    }

    /// <summary>
    /// index picks the title text (1 or 2) and becomes typeFlag only when hasRank is non-null; with
    /// null the no-data tip is shown, and typeFlag and typeId keep their previous values.
    /// </summary>
    public void Init(int index, int typeId, PBRanker hasRank)
    {
        if (RankTitleName != null)
        {
            RankTitleName.text = ExlField_Stats.GetRankTitleName(typeId);
        }
        if (index == 1)
        {
            if (RankTitleType != null)
            {
                RankTitleType.text = ExlDataMgr.GetText(3410);
            }
        }
        else if (index == 2)
        {
            if (RankTitleType != null)
            {
                RankTitleType.text = ExlDataMgr.GetText(3411);
            }
        }
        if (hasRank != null)
        {
            typeFlag = index;
            this.typeId = typeId;
            NoneTips.SetActive(false);
        }
        else
        {
            NoneTips.SetActive(true);
        }
        // Resets the rank label to its bare text until InitRankList fills in the actual rank.
        TopMyLabel.text = ExlDataMgr.GetText(3403);
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlField_Stats.GetNameByStatsID(typeId), 0, false);
    }

  
}
