//航母界面所需碎片和材料
using UnityEngine;

public class CvComItem : MonoBehaviour {
	public UISprite ItemBg;
	public UITexture ItemIcon;
	public UILabel ItemTex;
	public int NeedItemNum;
	public int OwnItemNum;
	private int _ItemId;
	public void InitItem(int ItemId = 0){
		this._ItemId = ItemId;
		// Icon and quality background change only when the Item table has a row; otherwise the
		// previous ones stay.
		ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
		if(row!=null){
			ItemIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Item.Res).ToString());
			int _IndentQuality = (int)row.GetRowField(ExlField_Item.ItemQuality);
			ItemBg.spriteName = GameAssetCache.GetQualityBgItem(_IndentQuality);
		}
		OwnItemNum = Game.AirPlaneMgr.GetAirMaterialNum(ItemId);
		Color own = new Color(155f/255f,1f,124f/255f,1f);
		// NeedItemNum must be set before this call. Owning 3 of 5 shows red "3/5", while owning 5
		// or more shows green.
		if(OwnItemNum<NeedItemNum){
			own = new Color(1f,83f/255f,83f/255f,1f);
		}
		ItemTex.color = own;
		ItemTex.text = OwnItemNum+"/"+NeedItemNum;
	}

	//点击物品
	public void ClickIconDown(){
		// The tip opens on press and is closed by ClickIconUp on release.
		DesTipMgr.OnenTip(ExlField_Material.GetName(_ItemId)
		                        ,AirPlaneUI.GetPathWays(ExlDataMgr.Material.GetRowById(_ItemId))
		                        ,base.gameObject,new Vector3(-48,-150f,0f),true,true);
	}

	public void ClickIconUp(){
		DesTipMgr.CloseTip();
	}
	
	void Update () {
	
	}
}
