/*
 * Lists the player's bookmarks, filtered by a category tab. OnEnable subscribes SetItems to the
 * bookmark event. It then either requests the list from the server, if the manager has not been
 * initialised, or renders the cached list at once. Radio clicks change the filter and render the
 * cached list again. Rows come from a pool that grows and never shrinks, and every render hides
 * all rows first.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldCollectUI : ComponentBase
{
    public UIScrollView ScrollView;
    public GameObject Grid;
    public UILabel None;
    public UIRadioButton[] RadionBtn;

    private int type;
    private GameObject prefab;
    /// <summary>
    /// Pool of every row ever created under Grid. Inactive rows are free for reuse.
    /// </summary>
    private List<WorldCollectItemUI> totalItem = new List<WorldCollectItemUI>();

    void OnEnable()
    {
        Game.Instance.BookMarkInfoEvt += SetItems;
        // Before the first load, the list arrives later through BookMarkInfoEvt, which then calls
        // SetItems.
        if (!Game.BookMarkMgr.hasInit)
        {
            GameSendMsg.C2SBookMarkInfo();
        }
        else
        {
            OnRadioBtnClick(0);
        }
    }

    void OnDisable()
    {
        Game.Instance.BookMarkInfoEvt -= SetItems;
    }
    void Start()
    {

    }

    private void SetItems(List<S2CBookMarkInfo> bookMarkInfoList)
    {
        SetRadioBtn();

        int i;
        for (i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        int j = 0;
        foreach (S2CBookMarkInfo info in bookMarkInfoList)
        {
            // Filter value 0 shows every bookmark; any other value shows only that type.
            if (info.type == type || type == 0)
            {
                WorldCollectItemUI itemUI = GetFreeItemList();
                itemUI.gameObject.name = info.time.ToString();
                // j counts only the shown rows, so rows sit 95 units apart with no gaps. For
                // example, the third shown row goes to y -190.
                itemUI.gameObject.transform.localPosition = new Vector3(0, -95f * j, 0);
                j++;
                itemUI.Init(info);
            }
        }

        if (Grid.transform.childCount > 0)
        {
            None.gameObject.SetActive(false);
        }
        else
        {
            None.gameObject.SetActive(true);
        }

        ScrollView.RepositionLate();
        Grid.GetComponent<UITable>().Reposition();
    }

    private WorldCollectItemUI GetFreeItemList()
    {
        if (prefab == null)
        {
            // The row prefab is loaded once and kept for later calls.
            prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldCollectItemUI");
        }
        for (int i = 0; i < totalItem.Count; ++i)
        {

            // Destroyed entries compare equal to null in Unity and are skipped. The first inactive
            // row is reactivated and reused.
            if (totalItem[i] != null && totalItem[i].gameObject.activeSelf == false)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        // No free row was found, so a new one is created under Grid and added to the pool.
        GameObject createObj = NGUITools.AddChild(Grid, prefab);
        WorldCollectItemUI listItem = createObj.GetComponent<WorldCollectItemUI>();
        totalItem.Add(listItem);
        return listItem;
    }

    void SetRadioBtn()
    {
        for (int i = 0; i < RadionBtn.Length; i++)
        {
            // The button whose index equals type is selected, so index 0 is the show-all tab.
            if (i == type)
            {
                RadionBtn[i].Set(true);
                Game.Instance.ChangResItemRadioButton(0, RadionBtn[i].gameObject, null, null);
            }
            else
            {
                RadionBtn[i].Set(false);
                Game.Instance.ChangResItemRadioButton(1, RadionBtn[i].gameObject, null, null);
            }
        }
    }

    void OnRadioBtnClick(int id)
    {
        type = id;
        // Renders again from the manager's cached list without a server request.
        SetItems(Game.BookMarkMgr.bookMarkInfoList);
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
