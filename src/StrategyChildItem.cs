/*
 * One clickable entry in a strategy list table. It shows its name and swaps between selected and
 * unselected sprites. On click it clears every sibling's selection, selects itself, and asks the
 * strategy details manager to show its detail.
 */
using UnityEngine;


public class StrategyChildItem : MonoBehaviour 
{
    private int _thisItemId;
    private string _thisItemName;
    public UILabel StrategyNameLabel;
    public UISprite UnSelectStateSprite;
    public UISprite SelectStateSprite;
    private Transform ParentTable;
    private StrategyDetailsMgr _strategyDetailsMgr;
    public int StrategyChildItemID
    {
        get { return _thisItemId; }
        set { _thisItemId = value; }
    }

    public string StrategyChildItemName
    {
        get { return _thisItemName; }
        set { _thisItemName = value; }
    }
	
    public void SetChildItem(int id,string itemName)
    {
        StrategyChildItemID = id;
        StrategyChildItemName = itemName;

        ParentTable = transform.parent;
        if (StrategyNameLabel!= null)
        {
            StrategyNameLabel.text = itemName;
        }

        //设置选中状态
        SetSelectSprite(id,false);

        // Finds StrategyUI five levels above the parent table, so the item must sit in exactly
        // that hierarchy.
        _strategyDetailsMgr = ParentTable.parent.parent.parent.parent.parent.GetComponent<StrategyUI>().strategyDetailsMgr;
    }

    public void SetSelectSprite(int selectid, bool isActive)
    {
        if (SelectStateSprite == null || UnSelectStateSprite == null)
        {
            return;
        }
        UnSelectStateSprite.spriteName = "HP-biaoqian01";
        SelectStateSprite.spriteName = "HP-biaoqian02";
        // Both names are reset first, then whichever sprite should not show is renamed a0;
        // selection needs both isActive and a matching id.
        if (isActive&&selectid == StrategyChildItemID)
        {
            UnSelectStateSprite.spriteName = "a0";
        }
        else
        {
            SelectStateSprite.spriteName = "a0";
        }
    }

    void OnClick()
    {
        if (ParentTable!=null)
        {
            for (int i = 0; i < ParentTable.childCount; i++)
            {
                // Passing false unselects each sibling whatever index is passed; every child of
                // the table must carry this component.
                ParentTable.GetChild(i).GetComponent<StrategyChildItem>().SetSelectSprite(i,false);
            }
        }

        SetSelectSprite(StrategyChildItemID,true);

        if (_strategyDetailsMgr != null)
        {
            _strategyDetailsMgr.ShowTheDetail(StrategyChildItemID,StrategyChildItemName);
        }
    }
}
