/*
 * Shows one material needed for an aircraft upgrade: its icon, the owned/needed count in green or
 * red depending on whether enough is held, a quality frame, and a name-and-sources tip while the
 * icon is held down.
 */
using UnityEngine;
public class AirUpgradeMaterItem : MonoBehaviour
{
	public UITexture MaterIcon;
	public UILabel MaterNum;
	public UISprite QualityStr;
	[HideInInspector]
	public int Times;
	[HideInInspector]
	public int Exp;
	private Color Green = new Color (0.23921569f, 0.85882354f, 0.16078432f, 1f);
	private Color Red = new Color (0.7607843f, 0.05490196f, 0.0627451f, 1f);
	int MaterialId;
	/// <summary>
	/// Times is how many whole needNum lots the owned stock covers, and Exp is the material's
	/// per-unit experience times needNum; e.g. owning 7 with a need of 3 shows "7/3" in green and
	/// sets Times to 2.
	/// </summary>
	public void InitAirUpgradeMaterItem (int materialId, int needNum)
	{
		MaterialId = materialId;
		MaterIcon.mainTexture = GameAssetCache.LoadTexture (ExlField_Material.GetRes (materialId));
		int thisNum = Game.AirPlaneMgr.GetAirMaterialNum (materialId);
		Exp = ExlField_Material.GetExp (materialId) * needNum;
		MaterNum.text = thisNum + "/" + needNum;
		Times = thisNum / needNum;
		if (thisNum >= needNum) {
			MaterNum.color = Green;
		} else {
			MaterNum.color = Red;
		}
		ExlRow row = ExlDataMgr.Item.GetRowById (MaterialId);
		// The quality frame is left unchanged when the material id has no row in the item table.
		if (row != null) {
			QualityStr.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr ((int)row.GetRowField (ExlField_Item.ItemQuality));
		}
	}
	public void ClickIconDown ()
	{
		// The tip is anchored to this item's object at a fixed offset and stays open until
		// ClickIconUp closes it on release.
		DesTipMgr.OnenTip (ExlField_Material.GetName (MaterialId), AirPlaneUI.GetPathWays (ExlDataMgr.Material.GetRowById(MaterialId)), this.gameObject, new Vector3 (-48f, 100f, 0f), true, true);
		Game.C2CGuide ();
		AirInfoUI.HideWeakGuide ();
	}
	public void ClickIconUp ()
	{
		DesTipMgr.CloseTip ();
	}
}
