/*
 * Builds and updates a scrolling quest panel under Grid: a recommended quest with its header, then
 * a header and a single quest widget for each of five quest groups that has any quests. OnEnable
 * subscribes to the game's mission response event and rebuilds the list. ClearItems only hides
 * cached widgets; AddRecommonedItems and AddOtherItems2 reactivate or create them and Init them
 * from Game.QuestMgr and the EmpireQuest table. Later updates arrive through UpdateItem, which
 * either re-Inits slots in place or collapses one group's widget with a TweenScale, refills it in
 * the finish callback, then expands it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;

public class EmpireQuestListMgr : MonoBehaviour
{
    /// <summary>
    /// Besides being the parent of every created item, it must carry a UITable, and its own parent
    /// is expected to carry the UIScrollView that gets reset.
    /// </summary>
    public GameObject Grid; //绑定父容器
    GameObject categoryPrefab; 
    GameObject questPrefab; 
    GameObject recommendPrefab; 
    /// <summary>
    /// Slot 0 holds the recommended-quest header; slot i + 1 holds the header for group index i, so
    /// the six slots cover the recommended header plus five groups.
    /// </summary>
    GameObject[] CategoryItemList = new GameObject[6]; //定义序号快捷方式

    /// <summary>
    /// Indexed by the 0-based group index in AddOtherItems2, so the order of these five texts must
    /// match the group index values passed in.
    /// </summary>
    string[] TitleStr;

    /// <summary>
    /// Single widget for the recommended quest; it is hidden by ClearItems and destroyed by
    /// RefreshRecommonedItems when no quest qualifies.
    /// </summary>
    EmpireQuestItemMgr RecommendQuest;

    /// <summary>
    /// Name counters used by SetItemName: recommended items get names from 1000 up and group items
    /// from 3000 up. InitQuest resets them on every rebuild.
    /// </summary>
    int recommonedIndex = 1000;
    int finishedIndex = 2000;
    int otherIndex = 3000;

    UIScrollView SV;

    /// <summary>
    /// Upper limit on how many quests are fed to a group's widget per pass. Each group has only one
    /// widget slot in Quest, so with a value above 1 the same widget is re-Inited again and the
    /// last quest fed to it is the one shown.
    /// </summary>
    int questcount = 1;

    /// <summary>
    /// One widget per 0-based group index, reused across rebuilds rather than recreated.
    /// </summary>
    EmpireQuestItemMgr[] Quest = new EmpireQuestItemMgr[5];

    /// <summary>
    /// Kept in a field so that RefreshOtherQuest2 can remove the same delegate instance that
    /// RefreshOtherQuest registered.
    /// </summary>
    List<EventDelegate> tweenEvtList;

    Vector3 ParentSVV3 = new Vector3(0, -1327, 0);

    /// <summary>
    /// Group index waiting to be refreshed when the collapse tween finishes; a second
    /// RefreshOtherQuest call before then overwrites it.
    /// </summary>
    int temp;

    /// <summary>
    /// Used for both halves of the refresh animation, so one group refresh takes about twice this
    /// value.
    /// </summary>
    public float TweenDuration = 0.15f;
    /// <summary>
    /// TweenScale of the widget currently being animated; the collapse and the expand phases share
    /// it.
    /// </summary>
    TweenScale Ts;

    List<EventDelegate> tweenEvtList2;

    #region NewVersion

    /// <summary>
    /// Maps an EmpireQuestType value to an icon texture path; any other value gives an empty
    /// string. Group headers call it with the group index plus 2, so group index 0 asks for type
    /// value 2.
    /// </summary>
    public static string GetQuestIcon(int type)
    {
        if (type == (int)EmpireQuestType.Main)
        {
            return "Textures/NewCommonIcons/RW-tuijinrenwu";
        }
        else if (type == (int)EmpireQuestType.Daily)
        {
            return "Textures/NewCommonIcons/RW-yiwanchengrenwu";
        }
        else if (type == (int)EmpireQuestType.Build)
        {
            return "Textures/NewCommonIcons/RW-jianzaorenwu";
        }
        else if (type == (int)EmpireQuestType.Resource)
        {
            return "Textures/NewCommonIcons/RW-yanjiurenwu";
        }
        else if (type == (int)EmpireQuestType.ShipMakeQuest)
        {
            return "Textures/NewCommonIcons/RW-zaochuanrenwu";
        }
        else if (type == (int)EmpireQuestType.ShipQuest)
        {
            return "Textures/NewCommonIcons/RW-chuzhengrenwu";
        }
        else if (type == (int)EmpireQuestType.SpecialQuest)
        {
            return "Textures/NewCommonIcons/RW-teshurenwu";
        }
        return string.Empty;
    }

    #endregion

    #region Init

    void Awake()
    {
        // Texts 2311, 2312, 2315, 2316 and 2308 become the titles for group indexes 0 to 4 in that
        // order.
        TitleStr = new string[]
                 {
                     ExlDataMgr.GetText(2311),
                     ExlDataMgr.GetText(2312),
                     ExlDataMgr.GetText(2315),
                     ExlDataMgr.GetText(2316),
                     ExlDataMgr.GetText(2308)};

        LoadItemPrefab();
    }

    /// <summary>
    /// Full rebuild. The name counters are reset before Init so that created items are numbered
    /// from the start of each range again.
    /// </summary>
    void InitQuest()
    {
        recommonedIndex = 1000;
        finishedIndex = 2000;
        otherIndex = 3000;
        Init();

        if (SV == null)
        {
            SV = Grid.transform.parent.GetComponent<UIScrollView>();
        }
        if (SV != null)
        {
            SV.ResetPosition();
        }
        // Invoke looks the method up by its name string, so renaming InitPosition silently stops
        // this second reset, which runs 0.3 seconds later.
        Invoke("InitPosition", 0.3f);
    }

    /// <summary>
    /// Looks the scroll view up lazily in case InitQuest ran before it was cached, then snaps it
    /// back to its start position.
    /// </summary>
    void InitPosition()
    {
        if (SV == null)
        {
            SV = Grid.transform.parent.GetComponent<UIScrollView>();
        }
        if (SV != null)
        {
            SV.ResetPosition();
        }
    }

    /// <summary>
    /// Order matters: everything is hidden first, then only the entries that still have quests are
    /// re-shown, and the table lays out the active children last.
    /// </summary>
    void Init()
    {
        ClearItems();
        AddRecommonedItems();
        AddOtherItems();
        Grid.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Each prefab is loaded only once and kept for the component's lifetime; later calls skip the
    /// ones already cached.
    /// </summary>
    void LoadItemPrefab()
    {
        if (categoryPrefab == null)
        {
            categoryPrefab = GameAssetCache.LoadPrefab("Prefabs/Quest/QuestCategory", false, true, true) as GameObject;
        }
        if (questPrefab == null)
        {
            questPrefab = GameAssetCache.LoadPrefab("Prefabs/Quest/EmpireQuestItem", false, true, true) as GameObject;
        }
        if (recommendPrefab == null)
        {
            recommendPrefab = GameAssetCache.LoadPrefab("Prefabs/Quest/RecommendQuestItem", false, true, true) as GameObject;
        }
    }

    /// <summary>
    /// Only deactivates the widgets so they can be reused. Widgets that were destroyed elsewhere
    /// compare equal to null in Unity and are skipped here, then recreated by the Add methods.
    /// </summary>
    void ClearItems()
    {

        for (int i = 0; i < CategoryItemList.Length; i++)
        {
            if (CategoryItemList[i] != null)
            {
                CategoryItemList[i].SetActive(false);
            }
        }
        if (RecommendQuest != null && RecommendQuest.gameObject != null)
        {
            RecommendQuest.gameObject.SetActive(false);
        }
        for (int i = 0; i < Quest.Length; i++)
        {
            if (Quest[i] != null && Quest[i].gameObject != null)
            {
                Quest[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// The handler is added before the rebuild, and OnDisable removes it, so updates reach this
    /// panel only while it is enabled.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt += UpdateItem;
        InitQuest();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= UpdateItem;
    }

    /// <summary>
    /// state 1 means the recommended quest changed, so the recommended slot and every group slot
    /// are re-Inited without animation. state 2 means one group changed; info.group is 1-based, and
    /// subtracting 1 gives the slot index.
    /// </summary>
    void UpdateItem(S2CMissionInfo info)
    {
        if (info.state == 1) //推荐任务 变更
        {
            RefreshRecommonedItems();
            RefreshOtherQuest3();
        }
        if (info.state == 2)//NPC任务 变更
        {
            RefreshOtherQuest(info.group - 1);           
        }
        // During the main invade guide step, if the next guide detail row targets "QuestWidget",
        // the list is scrolled to 80% of its vertical drag range.
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == (int)GUIDE_STEP.MAIN_INVADE)
        {
            ExlRow tExlGuideDetailRow = ExlDataMgr.GuideDetail.GetRowById(UIGuideMgr.Instance.GuidetailID + 1);
            if (tExlGuideDetailRow != null && tExlGuideDetailRow.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "QuestWidget")
            {
                Grid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, .8f, false);
            }
        }
    }

    #region 添加变量

    /// <summary>
    /// Picks the recommended quest as the lowest Sort value among the first unfinished quest of
    /// every group. 999999 marks that nothing was picked yet.
    /// </summary>
    void AddRecommonedItems()
    {
        int sortValue = 999999;
        foreach (List<EmpireQuest> list in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!list.Count.Equals(0))
            {
                EmpireQuest Item = list[0];
                // Ordinary quest types win whenever their Sort is lower. Fire and pirate main
                // quests win only if their derived level is at least the pirate minimum level.
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort) < sortValue &&
                   (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.FireQuest &&
                   (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.PirateMainQuest)
                {
                    sortValue = (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.FireQuest ||
                    (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.PirateMainQuest
                    )
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort) < sortValue)
                    {
                        // Arg1 is folded into the range 1 to 21: for example Arg1 45 gives 45 % 21
                        // = 3, and Arg1 42 gives 0, which becomes 21.
                        int tLv = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (tLv == 0)
                        {
                            tLv = 21;
                        }
                        if (tLv >= ExlField_PirateRnd.GetMinLevel())
                        {
                            sortValue = (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }

        // The recommended header and widget are only shown when some quest qualified; otherwise
        // they stay hidden from ClearItems.
        if (sortValue != 999999)
        {
            if (CategoryItemList[0] == null)
            {
                GameObject go = NGUITools.AddChild(Grid, categoryPrefab);
                go.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
                go.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon((int)EmpireQuestType.Main), true, true, true);
                // On a reused header the label and icon are left as set at creation; only a newly
                // created header is filled in here.
                go.GetComponent<QuestTypeUI>().setWidgetFalse();
                CategoryItemList[0] = go;
                SetItemName(go, 0);
            }
            else
            {
                CategoryItemList[0].SetActive(true);
            }
            EmpireQuest Item = new EmpireQuest();
            // Maps the chosen Sort value back to a quest ID by scanning the whole table; if
            // several rows share that Sort value, the last one scanned wins.
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == sortValue)
                {
                    Item.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            // The recommended quest is always shown in the Common state, whatever its real state
            // is.
            Item.state = EmpireQuestState.Common;
            if (RecommendQuest == null)
            {
                GameObject go = NGUITools.AddChild(Grid, recommendPrefab);
                RecommendQuest = go.GetComponent<EmpireQuestItemMgr>();
                SetItemName(go, 0);
            }
            else
            {
                RecommendQuest.gameObject.SetActive(true);
            }
            RecommendQuest.Init(this, Item, true);
        }
    }

    /// <summary>
    /// Groups are added in this fixed order. Together with the increasing 3000-range names, this
    /// keeps each header just before its own widget.
    /// </summary>
    void AddOtherItems()
    {
        AddOtherItems2((int)EmpireQuestGroupType.Main);
        AddOtherItems2((int)EmpireQuestGroupType.Special);
        AddOtherItems2((int)EmpireQuestGroupType.Daily);
        AddOtherItems2((int)EmpireQuestGroupType.Achi);
        AddOtherItems2((int)EmpireQuestGroupType.System);
    }

    /// <summary>
    /// i is the 0-based group index; table rows store the group as i + 1. A group is shown if it
    /// has unfinished quests or at least one finished quest that IsNotInFinishQuest does not
    /// exclude.
    /// </summary>
    void AddOtherItems2(int i)
    {
        ExlRow row = null;
        //包含列表中的任务加上已经全部完成的任务
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            bool tIsFinishedState = false;
            List<EmpireQuest> list = Game.QuestMgr.EmpireQuestUnfinished[i];
            foreach (EmpireQuest ieq in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(ieq.id);
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(ieq.id))
                {
                    tIsFinishedState = true;
                    break;
                }
            }
            // A group with nothing to show gets no header at all, so its hidden widgets stay
            // hidden.
            if (list.Count == 0 && !tIsFinishedState)
            {
                return;
            }

            if (CategoryItemList[i + 1] == null)
            {
                GameObject go = NGUITools.AddChild(Grid, categoryPrefab);
                go.GetComponentInChildren<UILabel>().text = TitleStr[i];
                // The group icon type is the group index plus 2, for example group index 1 uses
                // type value 3.
                go.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon(i + 2), true, true, true);
                CategoryItemList[i + 1] = go;
                // The header is named before the group's quest widget, so the header's number is
                // one lower than the widget's.
                SetItemName(go, 2);
            }
            else
            {
                CategoryItemList[i + 1].SetActive(true);
            }
            // Finished quests are fed first. With questcount 1, a group that has an eligible
            // finished quest shows that one and its unfinished list is skipped.
            int index = 0;
            foreach (EmpireQuest ieq in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(ieq.id);
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) &&
                    !ExlField_GameConfig.IsNotInFinishQuest(ieq.id))
                {
                    GameObject go;
                    if (Quest[i] == null)
                    {
                        go = NGUITools.AddChild(Grid, questPrefab);
                        Quest[i] = go.GetComponent<EmpireQuestItemMgr>();
                        SetItemName(go, 2);
                    }
                    else
                    {
                        Quest[i].gameObject.SetActive(true);
                    }
                    Quest[i].Init(this, ieq);
                    index++;
                    if (index >= questcount)
                    {
                        break;
                    }
                }
            }
            foreach (EmpireQuest Item in list)
            {
                if (index >= questcount)
                {
                    break;
                }
                // In the Special group, fire and pirate main quests below the pirate minimum level
                // are skipped and do not count toward questcount.
                if (i == (int)EmpireQuestGroupType.Special)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.FireQuest ||
                        (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.PirateMainQuest)
                    {
                        int tLv = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (tLv == 0)
                        {
                            tLv = 21;
                        }
                        if (tLv < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }

                    }
                }

                if (Quest[i] == null)
                {
                    GameObject go = NGUITools.AddChild(Grid, questPrefab);
                    Quest[i] = go.GetComponent<EmpireQuestItemMgr>();
                    SetItemName(go, 2);
                }
                else
                {
                    Quest[i].gameObject.SetActive(true);
                }
                Quest[i].Init(this, Item);

                index++;
                if (index >= questcount)
                {
                    break;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Uses the same selection rule as AddRecommonedItems but updates in place. It only re-Inits an
    /// existing recommended widget and never creates one.
    /// </summary>
    void RefreshRecommonedItems()
    {
        int sortValue = 999999;
        foreach (List<EmpireQuest> list in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!list.Count.Equals(0))
            {
                EmpireQuest Item = list[0];
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort) < sortValue &&
                   (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.FireQuest &&
                   (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)EmpireQuestType.PirateMainQuest)
                {
                    sortValue = (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.FireQuest ||
                    (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.PirateMainQuest
                    )
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort) < sortValue)
                    {
                        int tLv = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (tLv == 0)
                        {
                            tLv = 21;
                        }
                        if (tLv >= ExlField_PirateRnd.GetMinLevel())
                        {
                            sortValue = (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }

        if (sortValue != 999999)
        {
            // The header may have been destroyed by an earlier pass with no recommended quest. In
            // that case it is recreated here, and its name counter starts again at 1000.
            if (CategoryItemList[0] == null)
            {
                CategoryItemList[0] = NGUITools.AddChild(Grid, categoryPrefab);
                recommonedIndex = 1000;
                SetItemName(CategoryItemList[0], 0);
            }
            CategoryItemList[0].GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2310);
            CategoryItemList[0].GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(GetQuestIcon((int)EmpireQuestType.Main), true, true, true);
            CategoryItemList[0].GetComponent<QuestTypeUI>().setWidgetFalse();

            EmpireQuest Item = new EmpireQuest();
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == sortValue)
                {
                    Item.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            Item.state = EmpireQuestState.Common;
            if (RecommendQuest != null)
            {
                RecommendQuest.Init(this, Item, true);
            }
        }
        else
        {
            // With no qualifying quest, the header and widget are destroyed rather than hidden.
            // The references then compare equal to null, so a later rebuild creates them again.
            if (CategoryItemList[0] != null)
            {
                GameObject.Destroy(CategoryItemList[0]);
            }
            if (RecommendQuest != null)
            {
                GameObject.Destroy(RecommendQuest.gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// First half of the animated group refresh: it collapses the group's widget to zero height,
    /// and the finish callback does the actual refill. If the group has no widget, nothing is
    /// refreshed.
    /// </summary>
    void RefreshOtherQuest(int i)
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(RefreshOtherQuest2));

        temp = i;
        if (Quest[i] != null)
        {
            Ts = Quest[i].gameObject.GetComponent<TweenScale>();
            if (Ts == null)
            {                
                // The TweenScale component is added on first use and kept on the widget for later
                // refreshes.
                Ts = Quest[i].gameObject.AddComponent<TweenScale>();
            }

            Ts.from = Vector3.one;
            Ts.to = new Vector3(1, 0, 1);
            Ts.duration = TweenDuration;
            Ts.ResetToBeginning();
            Ts.SetOnFinished(tweenEvtList[0]);
            Ts.PlayForward();
            GUIDebugger.AddDebugString("刷新任务缩小\t" + i);
        }
    }

    /// <summary>
    /// Runs when the collapse tween ends. It detaches itself first so that the expand tween on the
    /// same component does not call it again, then refills group temp.
    /// </summary>
    void RefreshOtherQuest2()
    {
        Ts.RemoveOnFinished(tweenEvtList[0]);

        int i = temp;
        ExlRow row = null;
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            GUIDebugger.AddDebugString("刷新任务");
            //包含列表中的任务加上已经全部完成的任务
            bool tIsFinishedState = false;
            foreach (EmpireQuest ieq in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(ieq.id);
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) && !ExlField_GameConfig.IsNotInFinishQuest(ieq.id))
                {
                    tIsFinishedState = true;
                    break;
                }
            }
            List<EmpireQuest> list = Game.QuestMgr.EmpireQuestUnfinished[i];
            // The group became empty, so its header and widget are destroyed and the table closes
            // the gap. No expand animation runs in this case.
            if (list.Count == 0 && !tIsFinishedState)
            {
                if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
                {
                    GameObject.Destroy(CategoryItemList[i + 1]);
                }
                if (Quest[i] != null)
                {
                    GameObject.Destroy(Quest[i].gameObject);
                }
                Grid.GetComponent<UITable>().Reposition();
                return;
            }

            int index = 0;
            // Same precedence as AddOtherItems2, finished quest first, but it only re-Inits the
            // existing widget and never creates one.
            foreach (EmpireQuest ieq in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(ieq.id);
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) &&
                    !ExlField_GameConfig.IsNotInFinishQuest(ieq.id) && Quest[i] != null)
                {
                    Quest[i].Init(this, ieq);
                    index++;
                    if (index >= questcount)
                    {
                        break;
                    }
                }
            }
            foreach (EmpireQuest Item in list)
            {
                if (index >= questcount)
                {
                    break;
                }
                if (i == (int)EmpireQuestGroupType.Special)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.FireQuest ||
                        (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.PirateMainQuest)
                    {
                        int tLv = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (tLv == 0)
                        {
                            tLv = 21;
                        }
                        if (tLv < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }
                    }
                }

                if (Quest[i] != null)
                {
                    Quest[i].Init(this, Item);
                    index++;
                    if (index >= questcount)
                    {
                        break;
                    }
                }
            }
            // Second half: the widget is expanded from zero height back to full size, and
            // TweenOver is registered to detach that callback at the end.
            if (Quest[i] != null)
            {
                if (Ts == null)
                {
                    Ts = Quest[i].gameObject.AddComponent<TweenScale>();
                }

                tweenEvtList2 = new List<EventDelegate>();
                tweenEvtList2.Add(new EventDelegate(TweenOver));

                Ts.ResetToBeginning();
                Ts.SetOnFinished(tweenEvtList2[0]);

                Ts.from = new Vector3(1, 0, 1);
                Ts.to = Vector3.one;
                Ts.duration = TweenDuration;
                Ts.PlayForward();
                // Turning the effect off and on again re-enables it, so whatever it starts on
                // enable plays again for the refreshed quest.
                if (Quest[i].Effect != null)
                {
                    Quest[i].Effect.SetActive(false);
                    Quest[i].Effect.SetActive(true);
                }
                GUIDebugger.AddDebugString("刷新任务放大");
            }
        }
        else
        {
            GUIDebugger.AddDebugString("不刷新任务");
            if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
            {
                GameObject.Destroy(CategoryItemList[i + 1]);
            }
            if (Quest[i] != null)
            {
                GameObject.Destroy(Quest[i].gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Re-Inits all five group slots in place without animation, in the same order as
    /// AddOtherItems.
    /// </summary>
    void RefreshOtherQuest3()
    {
        RefreshOtherQuest4((int)EmpireQuestGroupType.Main);
        RefreshOtherQuest4((int)EmpireQuestGroupType.Special);
        RefreshOtherQuest4((int)EmpireQuestGroupType.Daily);
        RefreshOtherQuest4((int)EmpireQuestGroupType.Achi);
        RefreshOtherQuest4((int)EmpireQuestGroupType.System);
    }

    /// <summary>
    /// Same refill as RefreshOtherQuest2 without the tween or the empty-group removal: a group that
    /// became empty keeps its last content. It never creates widgets.
    /// </summary>
    void RefreshOtherQuest4(int i)
    {
        ExlRow row = null;
        if (i < Game.QuestMgr.EmpireQuestUnfinished.Length)
        {
            List<EmpireQuest> list = Game.QuestMgr.EmpireQuestUnfinished[i];

            int index = 0;
            foreach (EmpireQuest ieq in Game.QuestMgr.EmpireQuestFinished)
            {
                row = ExlDataMgr.EmpireQuest.GetRowById(ieq.id);
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup) == (i + 1) &&
                    !ExlField_GameConfig.IsNotInFinishQuest(ieq.id) && Quest[i] != null)
                {
                    Quest[i].Init(this, ieq);
                    index++;
                    if (index >= questcount)
                    {
                        break;
                    }
                }
            }
            foreach (EmpireQuest Item in list)
            {
                if (index >= questcount)
                {
                    break;
                }

                if (i == (int)EmpireQuestGroupType.Special)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.FireQuest ||
                        (int)ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)EmpireQuestType.PirateMainQuest)
                    {
                        int tLv = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(Item.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (tLv == 0)
                        {
                            tLv = 21;
                        }
                        if (tLv < ExlField_PirateRnd.GetMinLevel())
                        {
                            continue;
                        }
                    }

                }

                if (Quest[i] != null)
                {
                    Quest[i].Init(this, Item);
                    index++;
                    if (index >= questcount)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            if (i + 1 < CategoryItemList.Length && CategoryItemList[i + 1] != null)
            {
                GameObject.Destroy(CategoryItemList[i + 1]);
            }
            if (Quest[i] != null)
            {
                GameObject.Destroy(Quest[i].gameObject);
            }
            Grid.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Detaches the expand callback so that a later collapse on the same TweenScale does not call
    /// it.
    /// </summary>
    void TweenOver()
    {
        GUIDebugger.AddDebugString("刷新完了任务");
        Ts.RemoveOnFinished(tweenEvtList2[0]);
    }

    /// <summary>
    /// Forwards to Game.C2CGuide; nothing in this class calls it.
    /// </summary>
    public void SendToGuide()
    {
        Game.C2CGuide();
    }
    /// <summary>
    /// 是否存在正在加载任务
    /// </summary>
    /// <returns></returns>
    public bool JudgeQuest()
    {
        for (int i = 0; i < 5; i++)
        {
            if (Quest[i] != null)
            {
                if (Quest[i].transform.localScale.y < 0.1)
                {
                    return true;
                }
            }
            TweenPosition tp;
            if (Quest[i] != null)
            {
                tp = Quest[i].GetComponent<TweenPosition>();
                if (tp != null && tp.enabled)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gives each created item a name from one of three counters: type 0 from 1000, type 1 from
    /// 2000 and type 2 from 3000. Each counter goes up by one per item, so names from one range
    /// keep their creation order.
    /// </summary>
    void SetItemName(GameObject go, int type)
    {
        if (type == 0)
        {
            go.name = "Item" + recommonedIndex;
            recommonedIndex++;
        }
        else if (type == 1)
        {
            go.name = "Item" + finishedIndex;
            finishedIndex++;
        }
        else if (type == 2)
        {
            go.name = "Item" + otherIndex;
            otherIndex++;
        }
    }
}
