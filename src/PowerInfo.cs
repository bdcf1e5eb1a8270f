/*
 * Fills a table grid with one attribute row for each of role-stats rows 11 to 14 whose If_Show_1
 * field is 1, then repositions the table once after all rows are added; CLoseBtn closes the window
 * registered under SceneUIWindowType.RewardUI.
 */
using UnityEngine;

public class PowerInfo : ComponentBase
{
    public GameObject Grid;
    // Use this for initialization
    public void Init()
    {
        NGUITools.ClearChildren(Grid.transform, true);
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/HeroRoleAttrbuteList", false, true) as GameObject;
		// Counts only the rows that are shown: if row 12 is hidden, rows 11, 13 and 14 get 1, 2
		// and 3.
		int _Index = 1; //从上往下钢次序号
        for (int i = 11; i <= 14; i++)
        {
            ExlRow _RowData = ExlDataMgr.RoleStats.GetRowByIndex(i);
            if (_RowData != null)
            {
                if ((int)_RowData.GetRowField(ExlField_RoleStats.If_Show_1) == 1)
                {
                    GameObject go = NGUITools.AddChild(Grid, obj);
                    RoleAttrbuteList _RoleAttrbuteList = go.GetComponent<RoleAttrbuteList>();
                    _RoleAttrbuteList.InitRoleAttrbuteList(_RowData, _Index, (int)AttributeListType.PowerID);
                    _Index++;
                }
            }
        }
        Grid.gameObject.GetComponent<UITable>().RepositionLate();

    }
    public void CLoseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow((int)SceneUIWindowType.RewardUI);
    }
}
