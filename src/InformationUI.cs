/*
 * Builds an information panel by adding row prefabs as children of Grid, which carries a UITable.
 * Each public Set* row method gets a prefab by resource path through GetPrefab, which caches it
 * per path. It then adds an instance under Grid and fills the instance's UILabels by their order
 * in the hierarchy. Some methods restyle the row through CommonInfoList or by changing sprite
 * names, and each row is finally renamed by SetDragObj from a counter that only grows. SetTitle
 * switches between four header widgets, and ClearChild removes every row and hides all headers.
 * After adding rows, callers use Repositionlater so the UITable lays out the new children a moment
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class InformationUI : ComponentBase
{
    /// <summary>
    /// Parent of every generated row. It must have a UITable, because Start and Repositionlater2
    /// fetch one with GetComponent.
    /// </summary>
    public GameObject Grid;
    public UILabel InfoHeading;
    public UILabel DesBottom;

    public InfoTitleItem Title2;
    public InfoTitleItem Title3;
    public InfoTitleItem Title4;
    public InfoTitleItem TitleRandar;

    /// <summary>
    /// Prefab cache keyed by resource path, so each path is loaded from GameAssetCache only once
    /// while the panel lives. OnDestroy empties it.
    /// </summary>
    private Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();

    /// <summary>
    /// Resource paths passed to GetPrefab. Each one names a row layout, and the matching Set*
    /// method fills that layout's labels by index.
    /// </summary>
    public const string InfoTitle = "Prefabs/InformationUI/InfoTitle";
    public const string InfoValueLabelRadarThreeCenter = "Prefabs/InformationUI/InfoValueLabelRadarThreeCenter";
    public const string InfoKeyLabelOneCenter = "Prefabs/InformationUI/InfoKeyLabelOneCenter";
    public const string InfoKeyLabelTwoCenter = "Prefabs/InformationUI/InfoKeyLabelTwoCenter";
    public const string InfoValueLabelOneCenter = "Prefabs/InformationUI/InfoValueLabelOneCenter";
    public const string InfoValueLabelOneLeft = "Prefabs/InformationUI/InfoValueLabelOneLeft";
    public const string InfoValueLabelOneResizeHeight = "Prefabs/InformationUI/InfoValueLabelOneResizeHeight";
    public const string InfoValueLabelTwoCenter = "Prefabs/InformationUI/InfoValueLabelTwoCenter";
    public const string InfoValueLableTwoBgTwoLevel = "Prefabs/InformationUI/InfoValueLableTwoBgTwoLevel";
    public const string InfoValueLabelTwoLevel = "Prefabs/InformationUI/InfoValueLabelTwoLevel";

    public const string InfoValueLabelTwoLevelAndDesResize =
        "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResize";

    public const string InfoValueLabelThreeCenter = "Prefabs/InformationUI/InfoValueLabelThreeCenter";
    public const string InfoValueLabelFourCenter = "Prefabs/InformationUI/InfoValueLabelFourCenter";
    public const string InfoValueLabelTwoColumn = "Prefabs/InformationUI/InfoValueLabelTwoColumn";
    public const string InfoValueLabelTwoLevelAndDesResizeHeight = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResizeHeight";

    /// <summary>
    /// Returns the cached prefab for a path and loads and stores it on first use. If the load
    /// yields null, that null is cached too, and later calls return it without loading again.
    /// </summary>
    private GameObject GetPrefab(string name)
    {
        GameObject itemPrefab = null;
        if (cachedItemPrefabList.TryGetValue(name, out itemPrefab))
            return itemPrefab;

        itemPrefab = (GameObject)GameAssetCache.LoadPrefab(name);
        // Add cannot hit a duplicate key here, because TryGetValue has just missed this key.
        cachedItemPrefabList.Add(name, itemPrefab);
        return itemPrefab;
    }

    void Start()
    {
        // Lays out whatever children Grid has when the panel starts. Rows added later need
        // Repositionlater.
        Grid.GetComponent<UITable>().repositionNow = true;
    }


    /// <summary>
    /// Counter for row names, starting at 100 (InfoItem100, InfoItem101, ...). Nothing shown resets
    /// it, including ClearChild.
    /// </summary>
    int index = 100;

    /// <summary>
    /// Gives the new row a name built from the counter, then advances the counter. Every row
    /// builder calls this last.
    /// </summary>
    void SetDragObj(GameObject go)
    {
        go.name = "InfoItem" + index;
        index++;
    }

    /// <summary>
    /// Removes all rows, then hides every header widget through the count 0 branch of SetTitle.
    /// </summary>
    public void ClearChild()
    {
        if (Grid != null)
        {
            if (Grid.transform.childCount > 0)
                NGUITools.ClearChildren(Grid.transform);
        }
        SetTitle(0, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Shows the header that matches count: 2 uses Title2, 3 uses Title3 (or TitleRandar when
    /// isRodar is set), and 4 uses Title4. Any other count hides only TitleRandar and leaves Title2
    /// to Title4 as they were. Title strings past the chosen count are not used.
    /// </summary>
    public void SetTitle(int count, string title1 = "", string title2 = "", string title3 = "", string title4 = "",
        bool isRodar = false)
    {
        // The radar header is hidden first, so only the count 3 radar branch can show it. This is
        // also why the count 2 and count 4 branches leave it alone.
        TitleRandar.gameObject.SetActive(false);
        if (count == 0)
        {
            Title2.gameObject.SetActive(false);
            Title3.gameObject.SetActive(false);
            Title4.gameObject.SetActive(false);
            TitleRandar.gameObject.SetActive(false);
        }
        else if (count == 2)
        {
            Title3.gameObject.SetActive(false);
            Title4.gameObject.SetActive(false);
            Title2.gameObject.SetActive(true);
            Title2.InitTitle(title1, title2);
        }
        else if (count == 3)
        {
            if (isRodar)
            {
                Title2.gameObject.SetActive(false);
                Title3.gameObject.SetActive(false);
                Title4.gameObject.SetActive(false);
                TitleRandar.gameObject.SetActive(true);
                TitleRandar.InitTitle(title1, title2, title3);
            }
            else
            {
                Title2.gameObject.SetActive(false);
                Title3.gameObject.SetActive(true);
                Title4.gameObject.SetActive(false);
                TitleRandar.gameObject.SetActive(false);
                Title3.InitTitle(title1, title2, title3);
            }
        }
        else if (count == 4)
        {
            Title2.gameObject.SetActive(false);
            Title3.gameObject.SetActive(false);
            Title4.gameObject.SetActive(true);
            Title4.InitTitle(title1, title2, title3, title4);
        }
    }

    /// <summary>
    /// Row with two labels. val0 and val1 go to the first and second UILabel in the order
    /// GetComponentsInChildren returns them, so the prefab needs at least two.
    /// </summary>
    public void SetInfoValueLabelTwoLevel(string val0, string val1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelTwoLevel);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        SetDragObj(item);
    }


    /// <summary>
    /// Two-label row with CommonInfoList styling. The index parameter (default -1) goes to Init and
    /// hides the name-counter field, but SetDragObj still uses the field. ChangeBg and isTitle are
    /// applied after Init.
    /// </summary>
    public void SetInfoValueLabelTwoCenter(string val0, string val1, bool ChangeBg = false, bool isTitle = false,
        int index = -1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelTwoCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        CommonInfoList itemList = item.GetComponent<CommonInfoList>();
        itemList.Init(index);
        if (ChangeBg)
        {
            itemList.ChangBg();
        }

        if (isTitle)
        {
            itemList.SetTitleColor();
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Same label filling as SetInfoValueLabelTwoLevel, but with the two-background prefab and no
    /// CommonInfoList styling.
    /// </summary>
    public void SetInfoValueLableTwoBgTwoLevel(string val0, string val1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLableTwoBgTwoLevel);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        SetDragObj(item);
    }

    /// <summary>
    /// Three-label version of SetInfoValueLabelTwoCenter, with the same Init, background and
    /// title-color steps.
    /// </summary>
    public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2, bool ChangeBg = false,
        bool isTitle = false, int index = -1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelThreeCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        ll[2].text = val2;
        CommonInfoList itemList = item.GetComponent<CommonInfoList>();
        itemList.Init(index);
        if (ChangeBg)
        {
            itemList.ChangBg();
        }

        if (isTitle)
        {
            itemList.SetTitleColor();
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Same steps as SetInfoValueLabelThreeCenter, using the radar row prefab.
    /// </summary>
    public void SetInfoValueLabelRadarThreeCenter(string val0, string val1, string val2, bool ChangeBg = false,
        bool isTitle = false, int index = -1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelRadarThreeCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);

        UILabel[] ll = item.GetComponentsInChildren<UILabel>();

        ll[0].text = val0;
        ll[1].text = val1;
        ll[2].text = val2;
        CommonInfoList itemList = item.GetComponent<CommonInfoList>();
        itemList.Init(index);
        if (ChangeBg)
        {
            itemList.ChangBg();
        }

        if (isTitle)
        {
            itemList.SetTitleColor();
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Four-label version. The prefab must have at least four UILabels.
    /// </summary>
    public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3, bool ChangeBg = false,
        bool isTitle = false, int index = -1)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelFourCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        ll[2].text = val2;
        ll[3].text = val3;
        CommonInfoList itemList = item.GetComponent<CommonInfoList>();
        itemList.Init(index);
        if (ChangeBg)
        {
            itemList.ChangBg();
        }

        if (isTitle)
        {
            itemList.SetTitleColor();
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Two-label row. ChangeBg replaces the first UISprite's sprite only when the row has at least
    /// three UISprites. setCenter re-pivots the second label to Center.
    /// </summary>
    public void SetInfoValueLabelTwoLevelAndDesResize(string val0, string val1, bool ChangeBg = false,
        bool setCenter = false)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelTwoLevelAndDesResize);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);

        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        if (ChangeBg)
        {
            // If the prefab has fewer than three sprites, the row keeps its default background
            // even when ChangeBg is set.
            var bgs = item.GetComponentsInChildren<UISprite>();
            if (bgs.Length >= 3)
            {
                bgs[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }

        if (setCenter)
        {
            ll[1].pivot = UIWidget.Pivot.Center;
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Same steps as SetInfoValueLabelTwoLevelAndDesResize, applied to the ResizeHeight variant
    /// prefab.
    /// </summary>
    public void SetInfoValueLableTwoLevelAndDesResizeHeight(string val0, string val1, bool changeBg = false,
        bool setCenter = false)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelTwoLevelAndDesResizeHeight);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);

        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = val0;
        ll[1].text = val1;
        if (changeBg)
        {
            var bgs = item.GetComponentsInChildren<UISprite>();
            if (bgs.Length >= 3)
            {
                bgs[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }

        if (setCenter)
        {
            ll[1].pivot = UIWidget.Pivot.Center;
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Single-text row from the resize-height prefab. Only the first UILabel found gets the text.
    /// </summary>
    public void SetInfoValueLabelOneChange(string val)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelOneResizeHeight);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel ll = item.GetComponentInChildren<UILabel>();
        ll.text = val;

        SetDragObj(item);
    }
    /// <summary>
    /// Single-text row using the left-aligned prefab. Only the first label found is set.
    /// </summary>
    public void SetInfoValueLabelOneLeft(string val)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelOneLeft);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel ll = item.GetComponentInChildren<UILabel>();
        ll.text = val;

        SetDragObj(item);
    }

    /// <summary>
    /// Single-text row using the centered value prefab.
    /// </summary>
    public void SetInfoValueLabelOneCenter(string val)
    {
        GameObject itemPrefab = GetPrefab(InfoValueLabelOneCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel ll = item.GetComponentInChildren<UILabel>();
        ll.text = val;

        SetDragObj(item);
    }

    public void SetInfoKeyLabelTwoCenter(string keyName0, string keyName1, bool ChangeBg = false, bool isTitle = false,
        int index = -1)
    {
        GameObject itemPrefab = GetPrefab(InfoKeyLabelTwoCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = keyName0;
        ll[1].text = keyName1;
        CommonInfoList itemList = item.GetComponent<CommonInfoList>();
        itemList.Init(index);
        if (ChangeBg)
        {
            itemList.ChangBg();
        }

        if (isTitle)
        {
            itemList.SetTitleColor();
        }

        SetDragObj(item);
    }

    /// <summary>
    /// Single-text row using the key-style prefab rather than the value style.
    /// </summary>
    public void SetInfoKeyLabelOneCenter(string keyName)
    {
        GameObject itemPrefab = GetPrefab(InfoKeyLabelOneCenter);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel ll = item.GetComponentInChildren<UILabel>();
        ll.text = keyName;
        SetDragObj(item);
    }

    /// <summary>
    /// Adds a title row inside Grid. This is separate from the header widgets that SetTitle
    /// switches.
    /// </summary>
    public void SetInfoTitle(string title)
    {
        GameObject itemPrefab = GetPrefab(InfoTitle);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel ll = item.GetComponentInChildren<UILabel>();
        ll.text = title;
        SetDragObj(item);
    }

    /// <summary>
    /// Writes straight to the fixed heading label and adds no row.
    /// </summary>
    public void SetInfoHeading(string headingStr)
    {
        InfoHeading.text = headingStr;
    }

    public void SetDesBottom(string des)
    {
        DesBottom.text = des;
    }

    /// <summary>
    /// 等级升级表格
    /// </summary>
    public void SetInfoValueTwoColumn(string column1, string column2, S2CBuildingInfo info, ExlRow row = null)
    {
        // Each label must have a child named Sprite, and the first label's parent must have a
        // UISprite. All three backgrounds first get the default sprites.
        GameObject itemPrefab = GetPrefab(InfoValueLabelTwoColumn);
        GameObject item = NGUITools.AddChild(Grid, itemPrefab);
        UILabel[] ll = item.GetComponentsInChildren<UILabel>();
        ll[0].text = column1;
        ll[1].text = column2;

        var labelBg = ll[0].transform.FindChild("Sprite").GetComponent<UISprite>();
        labelBg.spriteName = "TY-tanchu(biaoge)";
        var labelBg1 = ll[1].transform.FindChild("Sprite").GetComponent<UISprite>();
        labelBg1.spriteName = "TY-tanchu(biaoge)";
        var labelBg2 = ll[0].transform.parent.GetComponent<UISprite>();
        labelBg2.spriteName = "a0";

        // The row is highlighted when the ID field of the table row equals info.level. Both column
        // backgrounds then become "a0" and the row background takes the 02 sprite, the reverse of
        // the defaults. Example: level 5 with a row ID of 5 is highlighted, and ID 4 is not. info
        // is read only when row is non-null.
        if (row != null && (int) row.GetRowField(ExlField_Gymnos.ID) == info.level)
        {
            labelBg.spriteName = "a0";
            labelBg1.spriteName = "a0";
            labelBg2.spriteName = "TY-tanchu(biaoge)02";
        }

        SetDragObj(item);
    }

    void OnDestroy()
    {
        // Drops this panel's references to the cached prefabs.
        cachedItemPrefabList.Clear();
    }

    /// <summary>
    /// Lays out the table after 0.1 seconds. Invoke finds Repositionlater2 by its name string, so
    /// renaming that method breaks this call without a compile error.
    /// </summary>
    public void Repositionlater()
    {
        Invoke("Repositionlater2", 0.1f);
    }

    private void Repositionlater2()
    {
        // Asks the table to reposition through NGUI's deferred RepositionLate rather than at once.
        Grid.GetComponent<UITable>().RepositionLate();
    }

    public void CloseWindow()
    {
        // Closes the window through the WorldUIMain singleton, passing 0.
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
