/*
 * Creates ResourceMgr instances from a prefab under a given parent and looks up rows in the
 * resources table by function type and level. Each lookup scans ExlDataMgr.ResourcesData in row
 * order and takes the first row whose function type matches and whose level range contains the
 * level; GetResId also requires a matching state type. The AddRes overloads instantiate the prefab
 * and then pass the chosen id or row to ResourceMgr.SetRes with state E_Normal.
 */
using UnityEngine;


/// <summary>
/// 资源表里
/// </summary>
public class ResourceAddMgr
{
    /// <summary>
    /// 添加资源
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent)
    {
        // The prefab comes from a fixed path, and NGUITools.AddChild instantiates it under parent.
        // The result is the ResourceMgr component on the new instance, which is null if the prefab
        // carries none, or null when no instance was created.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceMgr", false, true, true) as GameObject;
        GameObject obj = NGUITools.AddChild(parent, prefab);

        if (obj != null)
        {
            return obj.GetComponent<ResourceMgr>();
        }
        return null;
    }

    /// <summary>
    /// 添加资源
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent, int resId,int defaultDepth = 0)
    {
        // A null from the parameterless overload is returned unchanged, so callers must check the
        // result before use.
        ResourceMgr resMgr = AddRes(parent);
        if (resMgr != null)
        {
            resMgr.SetRes(resId, defaultDepth, EResourceState.E_Normal);
        }
        return resMgr;
    }

    /// <summary>
    /// 查找配置表资源资料
    /// </summary>
    public static ExlRow GetResRow(GameObject parent, EReFunctionType functionType, int level, int defaultDepth = 0)
    {
        // Rows are scanned in table order and the first match wins, so when level ranges overlap
        // the earlier row is used.
        int count = ExlDataMgr.ResourcesData.GetRowCount();
        int sType = (int)functionType;

        ExlRow resRow = null;
        ExlRow tmpRow = null;
        for (int i = 0; i < count; i++)
        {
            tmpRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int type = int.Parse(tmpRow.GetRowField(ExlField_Resources.Function).ToString());
            string[] sLevel = tmpRow.GetRowField(ExlField_Resources.Level).ToString().Split(',');

            int minLevel = 0;
            int maxLevel = 0;
            // The Level field is either one number or "min,max". For example, "5" gives min = max
            // = 5 and matches only level 5, while "3,8" matches levels 3 through 8 inclusive.
            // Parts after the second are ignored, and a non-numeric part makes int.Parse throw.
            if (sLevel.Length > 0 && sLevel.Length < 2)
            {
                minLevel = maxLevel = int.Parse(sLevel[0]);
            }
            //如果是数组格式为  数字1,数字2
            else if (sLevel.Length >= 2)
            {
                minLevel = int.Parse(sLevel[0]);
                maxLevel = int.Parse(sLevel[1]);
            }
            if (tmpRow != null && sType == type && level >= minLevel && level <= maxLevel)
            {
                resRow = tmpRow;
                break;
            }
        }
        // Null when no row matches the function type and level.
        return resRow;
    }

    /// <summary>
    /// 添加资源
    /// </summary>
    public static ResourceMgr AddRes(GameObject parent, EReFunctionType functionType, int level, int defaultDepth = 0)
    {
        // Same first-match scan as GetResRow; its result decides whether anything is instantiated.
        int count = ExlDataMgr.ResourcesData.GetRowCount();
        int sType = (int)functionType;

        ExlRow resRow = null;
        ExlRow tmpRow = null;
        for (int i = 0; i < count; i++)
        {
            tmpRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int type = int.Parse(tmpRow.GetRowField(ExlField_Resources.Function).ToString());
            string[] sLevel = tmpRow.GetRowField(ExlField_Resources.Level).ToString().Split(',');

            int minLevel = 0;
            int maxLevel = 0;
            if (sLevel.Length > 0 && sLevel.Length < 2)
            {
                minLevel = maxLevel = int.Parse(sLevel[0]);
            }
            //如果是数组格式为  数字1,数字2
            else if (sLevel.Length >= 2)
            {
                minLevel = int.Parse(sLevel[0]);
                maxLevel = int.Parse(sLevel[1]);
            }
            if (tmpRow != null && sType == type && level >= minLevel && level <= maxLevel)
            {
                resRow = tmpRow;
                break;
            }
        }

        // No object is created when no row matches, so an unmatched type or level returns null
        // without touching parent.
        if (resRow != null)
        {
            ResourceMgr resMgr = AddRes(parent);
            if (resMgr != null)
            {
                // This overload passes the whole row, while the resId overload passes only an id.
                resMgr.SetRes(resRow, defaultDepth, EResourceState.E_Normal);
            }
            return resMgr;
        }

        return null;
    }

    /// <summary>
    /// 获取资源id
    /// </summary>
    public static int GetResId(EReFunctionType functionType, int level, EResStateType type)
    {
        int count = ExlDataMgr.ResourcesData.GetRowCount();


        int id = 0;
        int sType = (int)functionType;
        // The row must match on function type, level range and state type all at once.
        int sType2 = (int)type;

        for (int i = 0; i < count; i++)
        {
            ExlRow row = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            int type1 = int.Parse(row.GetRowField(ExlField_Resources.Function).ToString());
            int type2 = int.Parse(row.GetRowField(ExlField_Resources.ResStateType).ToString());
            string[] sLevel = row.GetRowField(ExlField_Resources.Level).ToString().Split(',');

            int minLevel = 0;
            int maxLevel = 0;
            if (sLevel.Length > 0 && sLevel.Length < 2)
            {
                minLevel = maxLevel = int.Parse(sLevel[0]);
            }
            //如果是数组格式为  数字1,数字2
            else if (sLevel.Length >= 2)
            {
                minLevel = int.Parse(sLevel[0]);
                maxLevel = int.Parse(sLevel[1]);
            }
            if (sType == type1 && level >= minLevel && level <= maxLevel && sType2 == type2)
            {
                // The ID field of the first full match is returned; 0 means no row matched.
                id = int.Parse(row.GetRowField(ExlField_Resources.ID).ToString());
                break;
            }
        }



        return id;
    }
}
