/*
 * Loads the loading-screen tip table, keeps its column indices in static fields, and serves tips
 * from it. It returns either one random tip or every tip unlocked by the current CVBase level.
 * InitTipsText must run first, since the other methods read the loaded table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginTipsText : Singleton<LoginTipsText>
{
    private ExlData loginTipsText;

    public static ExlData Exl_LoginTipsText
    {
        get
        {
            return instance.loginTipsText;
        }
    }

    #region 列名

    /// <summary>
    /// Column indices, filled by InitTipsText from the column names.
    /// </summary>
    public static int TipID;
    public static int Text;
    /// <summary>
    /// 最小CV建筑等级
    /// </summary>
    public static int CVLevel_Min;

    #endregion 列名

    public void InitTipsText()
    {
        loginTipsText = InitExldata("Data/LoadingTips");

        if (loginTipsText != null)
        {
            loginTipsText.GetFieldByName("TipID", out TipID);
            loginTipsText.GetFieldByName("Text", out Text);
            loginTipsText.GetFieldByName("CVLevel_Min",out  CVLevel_Min);
        }
        // The data bundle is released after parsing; the parsed table stays in memory.
        Singleton<GameDataLoader>.Instance.UnloadDataBundle();    // 解析后释放AB
    }

    /// <summary>
    /// 随机Tips
    /// </summary>
    /// <returns>Tips</returns>
    public string RandomText()
    {

        // Row ids run from 1 to the row count. Integer Random.Range excludes its max, so 10 rows
        // give ids 1 to 10. A missing row falls back to text 10008.
        int rowCout = loginTipsText.GetRowCount() + 1;
        int index = UnityEngine.Random.Range(1, rowCout);
        ExlRow row = loginTipsText.GetRowById(index);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(loginTipsText.GetRowById(index).GetRowField(Text).ToString());
        }
        else
        {
            return ExlDataMgr.GetText(10008);
        }
    }

    public List<string> GetTipsByLevel()
    {
        int rowCout = loginTipsText.GetRowCount() + 1;
      
        ExlRow row;
        List<string> TipText = new List<string>();
        for (int i = 1; i < rowCout; i++)
        {
            row = loginTipsText.GetRowById(i);
            // Keeps tips whose minimum level is at most the current CVBase level; a tip with
            // minimum 3 shows at level 5 but not at level 2.
            if (row != null && int.Parse(row.GetRowField(CVLevel_Min).ToString()) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
            {
                TipText.Add(ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString()));
            }
            
        }

        return TipText;
    }

    #region Method

    /// <summary>
    /// 初始化表格文件
    /// </summary>
    private ExlData InitExldata(string name)
    {
        var asset = Singleton<GameDataLoader>.Instance.Load(name) as ExlDataAsset;

        if (asset != null)
        {
            return asset.GetExlData();
        }
        return null;
    }
    #endregion Method
}
