/*
 * Builds and maintains the panel that lists the player's battle marches, one `WorldMarchItemUI`
 * row per march that has not ended. `Start` and later `OnEnable` calls rebuild the whole grid from
 * `Game.MyMarchListMgr`. Between rebuilds, march-change events update or remove single rows
 * through the id-keyed dictionary. An empty-state object is shown whenever the dictionary holds no
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WorldMarchsUI : MonoBehaviour
{
    public GameObject Grid;
    private bool hasInit = false;

    public GameObject NoneMarchGO;

    /// <summary>
    /// Rows keyed by march id. Only rows created by `Init` are here, so change events can only
    /// touch marches that existed at the last rebuild.
    /// </summary>
    private Dictionary<int, WorldMarchItemUI> list = new Dictionary<int, WorldMarchItemUI>();

    void Awake()
    {
        GameObject temp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
        NGUITools.AddChild(this.gameObject, temp).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1085), 0, false);

        // Subscribed in `Awake` and removed in `OnDestroy`, so hidden panels still keep their rows
        // current.
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += OnMarcheChange;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= OnMarcheChange;
    }

    void OnEnable()
    {
        // On first activation `OnEnable` runs before `Start`. This flag leaves that first build to
        // `Start` and rebuilds only on later re-enables.
        if (hasInit)
            Init();
    }

    // Use this for initialization
    void Start()
    {
        hasInit = true;
        Init();
    }

    private void CheckMarchList()
    {
        if (list.Count == 0)
        {
            NoneMarchGO.SetActive(true);
        }
        else
        {
            NoneMarchGO.SetActive(false);
        }
    }


    void Init()
    {
        // Old row objects are destroyed and the dictionary is cleared together, so the two stay in
        // step.
        NGUITools.ClearChildren(Grid.transform, true);
        list.Clear();

        GameObject temp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldMarchItem", false, true, true);

        foreach (var march in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            // Ended marches (state 100) get no row and are kept out of the dictionary.
            if (march.Value.state != 100)
            {
                WorldMarchItemUI wui = NGUITools.AddChild(Grid, temp).GetComponent<WorldMarchItemUI>();
                wui.Init(march.Value);
                list.Add(march.Value.marchId, wui);
            }
        }
        CheckMarchList();
        Grid.GetComponent<UITable>().RepositionLate();;
        Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Marches not already in the dictionary are ignored here and only appear on the next full
    /// rebuild.
    /// </summary>
    private void OnMarcheChange(PBMarchInfo info)
    {
        foreach (var march in list)
        {
            if (info.marchId == march.Key)
            {

                //如果行军结束，则删除它
                if (info.state == 100)
                {
                    // The row is destroyed at once, so the table reposition that follows no longer
                    // counts it.
                    DestroyImmediate(list[march.Key].gameObject);
                    list.Remove(march.Key);
                }
                else
                {
                    list[march.Key].Init(info);
                }
                if (list.Count == 0)
                {
                    NoneMarchGO.SetActive(true);
                }
                else
                {
                    NoneMarchGO.SetActive(false);
                }

                Grid.GetComponent<UITable>().RepositionLate();
                Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();

                // Leaving right after the dictionary is changed is required, because continuing a
                // `foreach` over a modified `Dictionary` throws.
                break;
            }
        }


    }
}
