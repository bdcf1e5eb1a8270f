/*
 * Builds a vertical list of information rows under Objs. Each public setter loads a row prefab by
 * resource path, adds it as a child, writes its strings into the row's UILabels in hierarchy order
 * and can swap one background sprite. SetDragObj then names and stacks the row. GetPrefab loads
 * each prefab only once and reuses it after that. Rows stack in call order, so callers must add
 * them top to bottom. index is never reset in this class, so a second batch continues below the
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingInfoUI : MonoBehaviour
{

    /// <summary>
    /// Resource paths handed to GetPrefab; each one names a single row layout.
    /// </summary>
    public const string InfoTitle = "Prefabs/InformationUI/InfoTitle";
    public const string InfoKeyLabelOneCenter = "Prefabs/InformationUI/InfoKeyLabelOneCenter";
    public const string InfoKeyLabelTwoCenter = "Prefabs/InformationUI/InfoKeyLabelTwoCenter";
    public const string InfoValueLabelOneCenter = "Prefabs/InformationUI/InfoValueLabelOneCenter";
    public const string InfoValueLabelOneLeft = "Prefabs/InformationUI/InfoValueLabelOneLeft";
    public const string InfoValueLabelOneResizeHeight = "Prefabs/InformationUI/InfoValueLabelOneResizeHeight";
    public const string InfoValueLabelTwoCenter = "Prefabs/InformationUI/InfoValueLabelTwoCenter";
    public const string InfoValueLableTwoBgTwoLevel = "Prefabs/InformationUI/InfoValueLableTwoBgTwoLevel";
    public const string InfoValueLabelTwoLevel = "Prefabs/InformationUI/InfoValueLabelTwoLevel";
    public const string InfoValueLabelTwoLevelAndDesResize = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResize";
    public const string InfoValueLabelThreeCenter = "Prefabs/InformationUI/InfoValueLabelThreeCenter";
    public const string InfoValueLabelFourCenter = "Prefabs/InformationUI/InfoValueLabelFourCenter";
    public const string InfoValueLabelTwoColumn = "Prefabs/InformationUI/InfoValueLabelTwoColumn";
    public const string InfoValueLabelTwoLevelAndDesResizeHeight = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResizeHeight";

    public GameObject Objs;

    /// <summary>
    /// Count of rows added so far; it sets both the row's name and its vertical offset.
    /// </summary>
    private int index = 0;
    private Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();

    /// <summary>
    /// Returns the prefab for a path and loads it through GameAssetCache only on the first request;
    /// later calls return the cached reference. Because TryGetValue runs first, Add never sees a
    /// duplicate key.
    /// </summary>
    private GameObject GetPrefab(string name)
    {
        GameObject prefab = null;
        if (cachedItemPrefabList.TryGetValue(name, out prefab))
        {
            return prefab;
        }
        prefab = (GameObject)GameAssetCache.LoadPrefab(name, false, true, true); ;
        cachedItemPrefabList.Add(name, prefab);
        return prefab;
    }

    /// <summary>
    /// 设置拖拽物体
    /// </summary>
    /// <param name="go"></param>
    private void SetDragObj(GameObject go)
    {
        // Example: the first row becomes InfoItem0 at y 0 and the third becomes InfoItem2 at y
        // -60, because index is raised before the offset (index - 1) * -30 is taken.
        go.name = "InfoItem" + index;
        index++;
        go.transform.localPosition = new Vector3(0, (index - 1) * -30, 0);
    }
    /// <summary>
    /// KeyLabel，只有左侧的key，其余均N/A
    /// </summary>
    /// <param name="keyName"></param>
    public void SetInfoKeyLabelOneCenter(string keyName)
    {
        GameObject prefab = GetPrefab(InfoKeyLabelOneCenter);
        GameObject go = NGUITools.AddChild(Objs, prefab);
        // Only the first UILabel found in the row gets the key text.
        UILabel u = go.GetComponentInChildren<UILabel>();
        u.text = keyName;
        SetDragObj(go);
    }
    /// <summary>
    /// 表中展示三个值
    /// </summary>
    /// <param name="val0"></param>
    /// <param name="val1"></param>
    /// <param name="val2"></param>
    public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2, bool ChangeBg = false)
    {
        GameObject prefab = GetPrefab(InfoValueLabelThreeCenter);
        GameObject go = NGUITools.AddChild(Objs, prefab);
        // Labels come back in hierarchy order, so val0 to val2 fill the first three labels; the
        // prefab must hold at least three or indexing throws.
        UILabel[] u = go.GetComponentsInChildren<UILabel>();
        u[0].text = val0;
        u[1].text = val1;
        u[2].text = val2;

        if (ChangeBg)
        {
            UISprite[] i = go.GetComponentsInChildren<UISprite>();
            // The background swap changes the third sprite and is skipped unless the row has at
            // least four sprites.
            if (i.Length >= 4)
            {
                i[2].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(go);
    }

    /// <summary>
    /// 等级信息 一级带背景框，另一级无背景框
    /// </summary>
    /// <param name="val0"></param>
    /// <param name="val1"></param>
    public void SetInfoValueLabelTwoLevel(string val0, string val1)
    {
        GameObject prefab = GetPrefab(InfoValueLabelTwoLevel);
        GameObject go = NGUITools.AddChild(Objs, prefab);
        // Expects at least two labels; val0 goes to the first one in hierarchy order.
        UILabel[] u = go.GetComponentsInChildren<UILabel>();
        u[0].text = val0;
        u[1].text = val1;
        SetDragObj(go);
    }

    /// <summary>
    /// 表中信息展示四个值
    /// </summary>
    /// <param name="val0"></param>
    /// <param name="val1"></param>
    /// <param name="?"></param>
    public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3, bool ChangeBg = false)
    {
        GameObject prefab = GetPrefab(InfoValueLabelFourCenter);
        GameObject go = NGUITools.AddChild(Objs, prefab);
        UILabel[] u = go.GetComponentsInChildren<UILabel>();
        u[0].text = val0;
        u[1].text = val1;
        u[2].text = val2;
        u[3].text = val3;
        if (ChangeBg)
        {
            UISprite[] i = go.GetComponentsInChildren<UISprite>();
            // This layout swaps the first sprite, and only when the row has five or more sprites.
            if (i.Length >= 5)
            {
                i[0].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(go);
    }

    /// <summary>
    /// 两侧文字对齐
    /// </summary>
    /// <param name="val0"></param>
    /// <param name="val1"></param>
    public void SetInfoValueLabelTwoCenter(string val0, string val1, bool ChangeBg = false)
    {
        GameObject prefab = GetPrefab(InfoValueLabelTwoCenter);
        GameObject go = NGUITools.AddChild(Objs, prefab);
        UILabel[] u = go.GetComponentsInChildren<UILabel>();
        u[0].text = val0;
        u[1].text = val1;
        if (ChangeBg)
        {
            UISprite[] i = go.GetComponentsInChildren<UISprite>();
            // The third sprite is swapped only when at least three sprites exist, which keeps
            // index 2 in range.
            if (i.Length >= 3)
            {
                i[2].spriteName = "TY-tanchu(biaoge)02";
            }
        }
        SetDragObj(go);
    }
}
