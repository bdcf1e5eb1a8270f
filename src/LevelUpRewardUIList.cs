/*
 * One reward entry: loads the item's icon, renames its GameObject after the zero-padded item id,
 * and fills in the name and count labels.
 */
using UnityEngine;
using net_pb;

public class LevelUpRewardUIList : MonoBehaviour {
	public UITexture ItemIcon;
	public UILabel ItemName;
	public UILabel ItemCount;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitLevelUpRewardUIList(int itemId,int itemCount){
        if(itemId == -1)
            Destroy(gameObject);
		string resIcon = ExlField_Item.GetItemRes(itemId);
		ItemIcon.mainTexture = GameAssetCache.LoadTexture(resIcon, true,true);

		gameObject.name = "Item" + string.Format("{0:d3}",itemId);
		int itemType = ExlField_Item.GetItemType(itemId);
		// For these item types, the count goes into GetItemName and the count label reads "x1".
		// Otherwise the name is built with 0 and the label shows the count, e.g. "x5".
		if(itemType == 101 || itemType == 102 
		   || itemType == 103 || itemType == 104 
		   || itemType == 105 || itemType == 106 
		   || itemType == 108 || itemType == 109 
		   || itemType == 111 ){
			ItemName.text = ExlField_Item.GetItemName(itemId,itemCount);
			ItemCount.text = "x1";
		}else{
			ItemName.text = ExlField_Item.GetItemName(itemId,0);
			ItemCount.text = "x"+ itemCount;
		}
	}
}
