/*
 * Builds a scrollable list of text rows inside a common window. Each public Set method loads a row
 * layout by resource path through GetPrefab, adds an instance of it under Grid, and writes the
 * given strings into the row's labels. SetDragObj then links the row to the scroll view on Grid's
 * parent, gives it a numbered name and re-lays out the UITable, so rows appear in the order the
 * Set methods are called. Grid must carry a UITable, and its parent must carry a UIScrollView. The
 * prefab cache lives only as long as the window.
 */
using UnityEngine;
using System.Collections.Generic;


public class CmWinMainUI : ComponentBase
{
    /// <summary>
    /// Resource paths passed to GetPrefab. Each one names a row layout whose labels the matching
    /// Set method fills: one label for the One layouts, two for the others.
    /// </summary>
    public const string CmWinKeyOneCt = "Prefabs/CommonWindowPrefab/CmWinKeyOneCt";
    public const string CmWinKeyTwoCt = "Prefabs/CommonWindowPrefab/CmWinKeyTwoCt";
    public const string CmWinValOneCt = "Prefabs/CommonWindowPrefab/CmWinValOneCt";
    public const string CmWinValTwoCt = "Prefabs/CommonWindowPrefab/CmWinValTwoCt";
    public const string CmWinValTwoCtLeft0 = "Prefabs/CommonWindowPrefab/CmWinValTwoLeft(0)";
    public const string CmWinValTwoCtLineD = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineD";
    public const string CmWinValTwoCtLineU = "Prefabs/CommonWindowPrefab/CmWinValTwoCtLineU";
    public GameObject Grid;
    public UILabel Title;
    /// <summary>
    /// Maps a resource path to its loaded prefab, so each layout is loaded at most once per window.
    /// OnDestroy clears it.
    /// </summary>
    Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Suffix for row names, raised after each row. The first row is named "CmWinItem100", the
    /// second "CmWinItem101", and so on. For the first 900 rows (100 to 999) every name has the
    /// same number of digits.
    /// </summary>
    private int index = 100;


     void Start()
    {
        // Asks the scroll view that owns Grid to reposition later, after the rows added before
        // Start have been laid out.
        Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }
    
     /// <summary>
     /// 获取UI资源  从cachedItemPrefabList入手
     /// </summary>
     GameObject GetPrefab(string name)
    {
        GameObject go = null;
        // A cache hit returns the same prefab object every time, and no load is made.
        if (cachedItemPrefabList.TryGetValue(name, out go)) return go;
        // On a miss the prefab is loaded through GameAssetCache and stored under its path. A null
        // result is stored too, so later calls for that path return null without trying to load
        // again.
        go = (GameObject)GameAssetCache.LoadPrefab(name, false, true, true);
        cachedItemPrefabList.Add(name, go);
        return go;
    }
     /// <summary>
     /// UI销毁
     /// </summary>
     void OnDestroy()
     {
         cachedItemPrefabList.Clear();
     }

     /// <summary>
     /// 设置滑动界面
     /// </summary>
     /// <param name="go"></param>
     void SetDragObj(GameObject go)
     {
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         UIDragScrollView udsv = go.GetComponent<UIDragScrollView>();
         // Dragging the row then scrolls the whole list. The row prefab must have a
         // UIDragScrollView on its root, or this line throws a NullReferenceException.
         udsv.scrollView = Grid.transform.parent.GetComponent<UIScrollView>();
         go.name = "CmWinItem" + index;
         index++;
         // The table is re-laid out after every added row, so each new row takes its place below
         // the rows already added.
         this.Grid.GetComponent<UITable>().Reposition();
     }
     /// <summary>
     /// 设置标题
     /// </summary>
     /// <param name="val"></param>
    public void SetTitle(string val)
     {
         Title.text = val;
     }


    /// <summary>
    ///  一项文字
    /// </summary>
    /// <param name="val0"></param>
     public void SetCmWinKeyOneCt(string val0)
     {
         GameObject goCt = GetPrefab(CmWinKeyOneCt);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         // GetComponentInChildren returns the first UILabel it finds, checking the root first.
         // One-label layouts must contain a label, or the next line throws.
         UILabel uls = go.GetComponentInChildren<UILabel>();
         uls.text = val0;
         SetDragObj(go);
     }
     /// <summary>
     ///  两项文字
     /// </summary>
     /// <param name="val0"></param>
     /// <param name="val1"></param>
     public void SetCmWinKeyTwoCt(string val0,string val1)
     {
         GameObject goCt = GetPrefab(CmWinKeyTwoCt);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         // uls[0] and uls[1] follow hierarchy order. The layout must hold at least two UILabels,
         // or this throws IndexOutOfRangeException.
         uls[0].text = val0;
         uls[1].text = val1;
         SetDragObj(go);
     }

     /// <summary>
     /// 一项数字文本
     /// </summary>
     /// <param name="val0"></param>
     public void SetCmWinValOneCt(string val0)
     {
         GameObject goCt = GetPrefab(CmWinValOneCt);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel uls = go.GetComponentInChildren<UILabel>();
         uls.text = val0;
         SetDragObj(go);
     }

     /// <summary>
     /// Same two-label pattern as the other two-value setters, using the Left(0) layout.
     /// </summary>
     public void SetCmWinValTwoCtLeft0(string val0, string val1)
     {
         GameObject goCt = GetPrefab(CmWinValTwoCtLeft0);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         uls[0].text = val0;
         uls[1].text = val1;
         SetDragObj(go);
     }

    /// <summary>
     /// 两项数字文本
     /// </summary>
     /// <param name="val0"></param>
     /// <param name="val1"></param>
     public void SetCmWinValTwoCt(string val0, string val1)
     {
         GameObject goCt = GetPrefab(CmWinValTwoCt);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         uls[0].text = val0;
         uls[1].text = val1;
         SetDragObj(go);
     }
     /// <summary>
      /// 两项数字文本 下滑线
      /// </summary>
      /// <param name="val0"></param>
      /// <param name="val1"></param>
     public void SetCmWinValTwoCtLineD(string val0, string val1)
     {
         GameObject goCt = GetPrefab(CmWinValTwoCtLineD);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         uls[0].text = val0;
         uls[1].text = val1;
         SetDragObj(go);
     }
     /// <summary>
      /// 两项数字文本 上滑线
      /// </summary>
      /// <param name="val0"></param>
      /// <param name="val1"></param>
     public void SetCmWinValTwoCtLineU(string val0, string val1)
     {
         GameObject goCt = GetPrefab(CmWinValTwoCtLineU);
         GameObject go = NGUITools.AddChild(Grid, goCt);
         UILabel[] uls = go.GetComponentsInChildren<UILabel>();
         uls[0].text = val0;
         uls[1].text = val1;
         SetDragObj(go);
     }
}
