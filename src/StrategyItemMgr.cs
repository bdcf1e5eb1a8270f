/*
 * Builds the left-hand strategy list from the StrategyID table, one child item per existing row,
 * and highlights the item matching a given id. Init clears the table, instantiates items from the
 * prefab loaded in Awake, names them and repositions the table.
 */
using UnityEngine;

public class StrategyItemMgr : MonoBehaviour {

    public GameObject StrategyTable;

    private GameObject chileItemObj;

    private int index = 1;

    void Awake()
    {
        //加载item预置
        chileItemObj = GameAssetCache.LoadPrefab("Prefabs/Strategy/StrategyChildItem", false, true) as GameObject;
    }

    /// <summary>
    /// 动态生成列表
    /// </summary>
    public void Init(int selectId =0)
    {
        NGUITools.DestroyChildren(StrategyTable.transform);
        ExlRow row = null;
        // The bound is inclusive and missing ids are skipped, so ids 0 up to the row count itself
        // are tried.
        for (int i = 0; i <= ExlDataMgr.StrategyID.GetRowCount(); i++)
        {
            row = ExlDataMgr.StrategyID.GetRowById(i);
            if (row != null)
            {
                GameObject child = NGUITools.AddChild(StrategyTable.gameObject,chileItemObj);
                child.GetComponent<StrategyChildItem>().SetChildItem(i,ExlField_StrategyId.GetStrategyName(i));
                if (selectId != 0 && row.GetRowField(ExlField_StrategyId.StrategyID).ToString().Equals(selectId.ToString()))
                {
                    // Called inside the creation loop, so only the children present at that point
                    // are visited.
                    SetSelectState(selectId,true);
                }

                SetObjName(child);
            }
        }

        StrategyTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// 取名字
    /// </summary>
    private GameObject SetObjName(GameObject obj)
    {
        obj.name = "Item" + index;
        index++;

        return obj;
    }

    

    public void SetSelectState(int id,bool flag)
    {
        for (int i = 0; i < StrategyTable.transform.childCount; i++)
        {
            // Every child is unselected first; the one whose StrategyChildItemID equals id then
            // gets the flag.
            StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(i,false);
            
            if (StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().StrategyChildItemID == id)
            {
                StrategyTable.transform.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(id,flag);
            }
        }
    }


}
