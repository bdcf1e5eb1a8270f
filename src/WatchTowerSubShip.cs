/*
 * Shows one ship in a watch tower entry, revealing its icon, name and count according to the watch
 * tower level. Init decides what is visible, and SetSprActivity toggles a separate disabled
 * overlay.
 */
using UnityEngine;
using net_pb;
public class WatchTowerSubShip: MonoBehaviour {
	public UITexture ShipHead;
	public UILabel ShipNum;
	public UILabel ShipName;
	public UISprite ShipNumBg;
	public UISprite ShipDisableSpr;
	private int warShipId;
	
	public void Init(S2CGridWarShip ship, int level, int type = 0)
	{
		// The count elements are hidden first, so a reused row shows a count only when this call's
		// checks allow it.
		ShipNumBg.gameObject.SetActive(false);
		ShipNum.gameObject.SetActive(false);
		// Above the SHIPBORN level the ship icon and translated name are shown; otherwise both are
		// cleared.
		if (level > (int)WatchTowerData.SHIPBORN)
		{
			string shipIcon = ExlField_Ship.GetShipIcon(ship.warShipId);
			ShipHead.mainTexture = GameAssetCache.LoadTexture(shipIcon, true, true, true);
			ShipName.text = ExlDataMgr.GetTranslation(ExlField_Ship.GetShipName(ship.warShipId));
			SetShipNameColor(ship.warShipId);
		}
		else
		{
			ShipHead.mainTexture = null;
			ShipName.text = string.Empty;
		}
		// The count appears above the SHIPNUM level, or at any level for TRANSPORTSUBTYPE entries.
		if (level > (int)WatchTowerData.SHIPNUM || (int)WatchTowerType.TRANSPORTSUBTYPE == type)
		{
			ShipNumBg.gameObject.SetActive(true);
			ShipNum.gameObject.SetActive(true);
			ShipNum.text = ship.num.ToString();
		}
	}
	
	/// <summary>
	/// Ship type ids fall into three groups of five, each with its own name colour. Ids outside
	/// these groups keep the label's current colour.
	/// </summary>
	private void SetShipNameColor(int TypeId)
	{
		switch (TypeId)
		{
		case (int)ComponentData.SHIPTYPE1:
		case (int)ComponentData.SHIPTYPE4:
		case (int)ComponentData.SHIPTYPE7:
		case (int)ComponentData.SHIPTYPE10:
		case (int)ComponentData.SHIPTYPE13:
			{
				ShipName.color = new Color32(234, 79, 72, 255);
			}
			break;
		case (int)ComponentData.SHIPTYPE2:
		case (int)ComponentData.SHIPTYPE5:
		case (int)ComponentData.SHIPTYPE8:
		case (int)ComponentData.SHIPTYPE11:
		case (int)ComponentData.SHIPTYPE14:
			{
				ShipName.color = new Color32(83, 201, 88, 255);
			}
			break;
		case (int)ComponentData.SHIPTYPE3:
		case (int)ComponentData.SHIPTYPE6:
		case (int)ComponentData.SHIPTYPE9:
		case (int)ComponentData.SHIPTYPE12:
		case (int)ComponentData.SHIPTYPE15:
			{
				ShipName.color = new Color32(226, 194, 97, 255);
			}
			break;
		default:
			break;
		}
	}
	
	public void SetSprActivity(bool flag)
	{
		ShipDisableSpr.gameObject.SetActive(flag);
	}
}
