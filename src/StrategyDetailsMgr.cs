/*
 * Fills the right-hand detail list of the strategy screen. Init must run first, because it loads
 * the label prefab that ShowNull and CreateLabel instantiate; it then shows the default title and
 * text. ShowTheDetail clears the table and gathers every Strategy row whose StrategyID matches
 * into a title-to-text map. It then adds a heading label and a body label per entry before
 * repositioning the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrategyDetailsMgr : MonoBehaviour {

    /// <summary>
    /// Maps each entry title to "Text#IfInterlinkage#InterlinkageStrategyID"; it is cleared on
    /// every lookup, and a later row with the same title replaces the earlier value.
    /// </summary>
    private Dictionary<string, string> strategyEntryDic = new Dictionary<string, string>();

    public UILabel DetailsNameLabel;
    public UITable DetailTable;

    private GameObject DetailLabelPrefab;
   
    /// <summary>
    /// Suffix for child object names; it keeps counting across calls.
    /// </summary>
    private int index = 1;

    public void Init()
    {
        // 条目点击加载的预置
        DetailLabelPrefab = GameAssetCache.LoadPrefab("Prefabs/Strategy/StrategyDetailLabel", false, true) as GameObject;
        ShowNull(); 
    }

    /// <summary>
    /// 显示详情
    /// </summary>
    public void ShowTheDetail(int id, string name)
    {
        ClearTable();
        DetailsNameLabel.text = name;
        GetDatilsTitle(id);
        CreateLabel(strategyEntryDic);
    }

    /// <summary>
    /// 默认显示
    /// </summary>
    public void ShowNull()
    {
        if (DetailsNameLabel != null)
        {
            DetailsNameLabel.text = ExlDataMgr.GetText(4000);
        }

        ClearTable();

        GameObject child = NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab);
        child.GetComponent<UILabel>().text = ExlDataMgr.GetText(4001); ;

        return;
    }

    /// <summary>
    /// 得到详情里的所有文本
    /// </summary>
    private void GetDatilsTitle(int id)
    {

        strategyEntryDic.Clear();

        if (id != 0)
        {
            ExlRow row = null;

            // Rows are fetched by ids 0 to GetRowCount()-1, and the StrategyID match is done by
            // comparing strings.
            for (int i = 0; i < ExlDataMgr.Strategy.GetRowCount(); i++)
            {
                row = ExlDataMgr.Strategy.GetRowById(i);
                if (row != null)
                {
                    if (row.GetRowField(ExlField_Strategy.StrategyID).ToString().Equals(id.ToString()))
                    {
                        string title = row.GetRowField(ExlField_Strategy.TextTitle).ToString();
                        string val = row.GetRowField(ExlField_Strategy.Text).ToString() + "#" + row.GetRowField(ExlField_Strategy.IfInterlinkage) + "#" + row.GetRowField(ExlField_Strategy.InterlinkageStrategyID);

                        if (!strategyEntryDic.ContainsKey(title))
                        {
                            strategyEntryDic.Add(title, val);
                        }
                        else
                        {
                            strategyEntryDic[title] = val;
                        }
                    }
                }
            }
        }
    }

    private void CreateLabel(Dictionary<string,string> dic)
    {
        foreach (KeyValuePair<string,string> kvp in dic)
        {
            string key = kvp.Key;
			string val = kvp.Value; 
			
            if (dic.ContainsKey(key))
            {
                // A title of "0" gets no heading label, only its body label.
                if (!key.Equals("0"))
                {
                    GameObject tag = SetName(NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab));

                    tag.GetComponent<StrategyDetailLabel>().SetTheLabel(key);
                    
                }

                // The body label is added only when the value splits into exactly three parts.
                // "Text#1#12" passes "Text", "1" and "12", while a text containing its own '#'
                // yields more parts and gets no body label.
                string[] b = dic[key].Split('#');

                if (b.Length == 3)
                {
                    GameObject b1 = SetName(NGUITools.AddChild(DetailTable.gameObject, DetailLabelPrefab));

                    b1.GetComponent<StrategyDetailLabel>().SetTheLabel(b[0], b[1],b[2]);
                }
            }
        }
        DetailTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// 设置obj的名字
    /// </summary>
    private GameObject SetName(GameObject obj)
    {
        obj.name = "label" + index;
        index++;

        return obj;
    }

    /// <summary>
    /// 清空DetailTable
    /// </summary>
    private void ClearTable()
    {
        for (int i = 0; i < DetailTable.gameObject.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the children stay in place and this
            // count-based loop reaches each of them.
            GameObject.Destroy(DetailTable.gameObject.transform.GetChild(i).gameObject);
        }
        GetComponent<UIScrollView>().RepositionLate();
    }

}
