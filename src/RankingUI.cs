/*
 * Ranking window with a world (player) tab and an alliance tab, each backed by its own table. On
 * enable it subscribes to both ranking events, picks a tab, and sends a rankings request behind a
 * loading indicator. The responses reach the handlers, which clear and rebuild the matching table
 * from stats rows and RankingMgr's dictionaries. clickType remembers the chosen tab while the
 * window is open, and OnDisable sets it to -1.
 */
using UnityEngine;

public class RankingUI : ComponentBase
{
    /// <summary>
    /// The three top ranks, which get their own sprites.
    /// </summary>
    public const int FIRST = 1;
    public const int SECOND = 2;
    public const int THIRD = 3;

    public UIRadioButton WorldBtn;
    public UILabel WorldBtnLabel;
    public UIRadioButton AllianceBtn;
    public UILabel AllianceBtnLabel;
    public GameObject WorldRankPanel;
    public GameObject AllianceRankPanel;
    public GameObject worldTalbe;
    public GameObject allianceTable;

    private GameObject itemPrefab;
    private int index = 0;
    /// <summary>
    /// 1 for world and 2 for alliance; with 0 before any choice or -1 after disabling, OnEnable
    /// selects no tab unless IsOpenRank is set.
    /// </summary>
    private int clickType;

    void Awake()
    {
        itemPrefab = GameAssetCache.LoadPrefab("Prefabs/Ranking/RankingItem", false, true) as GameObject;
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3400), 0, false);
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CAllianceRankingEvt += InitAllianceRank;
        Singleton<Game>.Instance.OnS2CPlayerRankingEvt += new Game.OnS2CPlayerRankingDel(Instance_OnS2CRankingEvt);

        // IsOpenRank is a one-shot request to open on the world tab; it is cleared here, so later
        // enables fall back to clickType.
        if (Game.RankingMgr.IsOpenRank)
        {
            Game.RankingMgr.IsOpenRank = false;
            OnClickWorld();
        }
        else
        {
            if (clickType == 1)
            {
                OnClickWorld();
            }
            else if (clickType == 2)
            {
                OnClickAlliance();
            }
        }
        // The request is sent on every enable, after both handlers are subscribed, so the response
        // is not missed.
        Init();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CAllianceRankingEvt -= InitAllianceRank;
        Singleton<Game>.Instance.OnS2CPlayerRankingEvt -= new Game.OnS2CPlayerRankingDel(Instance_OnS2CRankingEvt);
        clickType = -1;
    }

    void Start()
    {

    }

    public void Init()
    {
        // The loading indicator opened here is closed by either ranking handler.
        LittleLoading.Open(10f);
        GameSendMsg.C2SSendRankings();
        
    }

    void OnClickWorld()
    {
        clickType = 1;
        WorldBtn.Set(true);
        AllianceBtn.Set(false);
        WorldRankPanel.SetActive(true);
        AllianceRankPanel.SetActive(false);
        // The selected button is passed with 0 and the other with 1; OnClickAlliance uses the same
        // pattern reversed.
        Singleton<Game>.Instance.ChangeRadioButton(0, WorldBtn.gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, AllianceBtn.gameObject, 120);
        ResetWorldTable();
    }

    void OnClickAlliance()
    {
        // Players without an alliance stay on the world tab: the buttons are reset and a join tip
        // is added to the city UI, while clickType and the panels are left unchanged.
        if (!Game.AlliancesMgr.AllianceState)
        {
            WorldBtn.Set(true);
            AllianceBtn.Set(false);
            GameObject go = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true) as GameObject;
            GameObject obj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);

            return;
        }
        clickType = 2;
        WorldBtn.Set(false);
        AllianceBtn.Set(true);
        AllianceRankPanel.SetActive(true);
        WorldRankPanel.SetActive(false);        
        Singleton<Game>.Instance.ChangeRadioButton(1, WorldBtn.gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, AllianceBtn.gameObject, 120);
        ResetAllianceTable();
    }

    private void InitAllianceRank()
    {
        LittleLoading.Close();
        index = 0;
        // Each alliance event rebuilds from scratch by clearing the table first; index is shared
        // with the world rebuild and reset by both.
        NGUITools.ClearChildren(allianceTable.transform, false);
        ExlRow row = null;

        for (int j = 0; j < ExlDataMgr.Stats.GetRowCount(); j++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(j);
            if (row != null)
            {
                // Only rows with Alliance_Rank 1 are listed; those without a stored alliance
                // ranker get an item with null.
                if (int.Parse(row.GetRowField(ExlField_Stats.Alliance_Rank).ToString()).Equals(1))
                {
                    if (Game.RankingMgr.allianceDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {

                        SetObjName(NGUITools.AddChild(allianceTable.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().
                                 Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), 
                                 Game.RankingMgr.allianceDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 2);
                    }

                    else
                    {
                        SetObjName(NGUITools.AddChild(allianceTable.gameObject, itemPrefab)).GetComponent<RankingDetailClick>().
                                Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 2);
                    }
                }
            }
        }
        ResetAllianceTable();
    }

    private void Instance_OnS2CRankingEvt()
    {
        LittleLoading.Close();
        index = 0;
        NGUITools.ClearChildren(worldTalbe.transform, false);
        ExlRow row = null;

        for (int j = 0; j < ExlDataMgr.Stats.GetRowCount(); j++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(j);
            if (row != null)
            {
                // The world list uses the If_Rank flag and userDict, and its items get type 1
                // where alliance items get type 2.
                if (int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()).Equals(1) )
                {
                    if (Game.RankingMgr.userDict.ContainsKey(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())))
                    {
                        GameObject  obj = NGUITools.AddChild(worldTalbe.gameObject, itemPrefab);
                        obj.GetComponent<RankingDetailClick>().
                           Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()),
                           Game.RankingMgr.userDict[int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString())], 1);
                        obj.name = "Item" + index;
                        index++;
                    }
                    else
                    {
                        GameObject  obj= NGUITools.AddChild(worldTalbe.gameObject, itemPrefab);
                        obj.GetComponent<RankingDetailClick>().
                              Init(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()), null, 1);
                        obj.name = "Item" + index;
                        index++;
                    }
                }
            }
        }
        ResetWorldTable();
    }

    public void ResetWorldTable()
    {
        worldTalbe.GetComponent<UITable>().Reposition();
        // The table's parent must carry a UIScrollView; ResetPosition scrolls the view back after
        // the table is repositioned.
        worldTalbe.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    public void ResetAllianceTable()
    {
        allianceTable.GetComponent<UITable>().Reposition();
        allianceTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }



    /// <summary>
    /// Names an object with the shared counter and returns it, so the alliance rebuild can chain
    /// the call.
    /// </summary>
    GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;
        return obj;
    }
}
