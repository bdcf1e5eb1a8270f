/*
 * Lists watch-tower warnings in a Unity NGUI table: InitDockRedLightTip shows entries with intent
 * 1 or 3, and InitGreenLightTip shows those with intent 2 or 4. Both hide and reuse the same
 * position-keyed rows. While the component is enabled, the watch-tower update and removal events
 * always rebuild the red list. Either list closes every UI panel when it has nothing to show or
 * when it meets an entry with intent 1 and target 1.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class DockRedLightTip : ComponentBase
{
    public UIScrollView SV;

    public UITable Table;

    private GameObject Child;

    /// <summary>
    /// Rows keyed by their 1-based display position; they are hidden and reused instead of
    /// destroyed.
    /// </summary>
    private Dictionary<int, WatchTowerItem> WatchTowerItemList = new Dictionary<int, WatchTowerItem>();

    private static GameObject ThisObj;

    private void Awake()
    {
        Child = (GameObject) GameAssetCache.LoadPrefab(
            "Prefabs/Radar/WatchTowerItem", false, true, true);
        ThisObj = gameObject;
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }

    /// <summary>
    /// Both event handlers ignore their argument and rebuild the red list, even if the green list
    /// was the one shown.
    /// </summary>
    private void OnWatchTowerUpdate(S2CWatchInfo watch)
    {
        InitDockRedLightTip();
    }

    private void RemoveWatchTowerItem(S2CWatchInfo watch)
    {
        InitDockRedLightTip();
    }

    private void OnUpdateCityEffectByWatchTowerState(S2CWatchInfo w = null)
    {
        InitDockRedLightTip();
    }

    /// <summary>
    /// Only type 1 entries count. An intent 1 entry is added as a row first, and if its target is 1
    /// the method then closes every panel and returns at once, even though rows were already added.
    /// </summary>
    public void InitDockRedLightTip()
    {
        var isShowRed = false;
        var index = -1;
        var icount = 0;

        foreach (var kvp in WatchTowerItemList)
        {
            WatchTowerItemList[kvp.Key].gameObject.SetActive(false);
        }

        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (item.type == 1)
            {
                index = item.hint.target.intent;
                if ((index == 1 || index == 3))
                {
                    icount++;
                    AddList(item, icount);
                    isShowRed = true;
                }

                // Intent 1 with target 1 is the case DockRedLightAlert lists.
                if (index == 1)
                {
                    if (item.hint.target.target == 1)
                    {
                        this.CloseUIWindow();
                        return;
                    }
                }
            }
        }

        // With no qualifying entry, every panel is closed instead of leaving an empty list.
        if (!isShowRed)
        {
            this.CloseUIWindow();
            return;
        }

        this.ReSetPosition();
        // The delayed second pass resets the scroll view after the deferred table layout.
        Invoke("ReSetPosition", 0.3f);
    }

    /// <summary>
    /// Same loop as InitDockRedLightTip but selecting intents 2 and 4; an intent 1, target 1 entry
    /// still closes everything.
    /// </summary>
    public void InitGreenLightTip()
    {
        var isShowRed = false;
        var index = -1;
        var icount = 0;

        foreach (var kvp in WatchTowerItemList)
        {
            WatchTowerItemList[kvp.Key].gameObject.SetActive(false);
        }

        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (item.type == 1)
            {
                index = item.hint.target.intent;
                if ((index == 2 || index == 4))
                {
                    icount++;
                    AddList(item, icount);
                    isShowRed = true;
                }

                if (index == 1)
                {
                    if (item.hint.target.target == 1)
                    {
                        this.CloseUIWindow();
                        return;
                    }
                }
            }
        }

        if (!isShowRed)
        {
            this.CloseUIWindow();
            return;
        }

        this.ReSetPosition();
        Invoke("ReSetPosition", 0.3f);
    }

    private void ReSetPosition()
    {
        Table.RepositionLate();
        SV.ResetPosition();
    }

    /// <summary>
    /// Reuses and re-initialises the row at this position, or instantiates Child under Table and
    /// registers it.
    /// </summary>
    private void AddList(S2CWatchInfo watch, int index)
    {
        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, watch);
            return;
        }

        var obj = NGUITools.AddChild(Table.gameObject, Child);
        var item = obj.GetComponent<WatchTowerItem>();
        item.Init(null, watch);
        WatchTowerItemList.Add(index, item);
    }

    /// <summary>
    /// Closes every UI panel, not only this one.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public static void CloseRedLight()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
