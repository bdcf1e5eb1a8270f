/*
 * Fills one cell of a plane list and opens the detail window for that plane. Init draws the icon,
 * stars, quality-colored frame and level, and marks whether the plane is on a carrier. It also
 * picks BtnState, which ClickRadioBtn later passes to AirInfoUI.InitAirInfoState as the starting
 * tab.
 */
using UnityEngine;
using net_pb;

public class AirItemList : MonoBehaviour
{
	public UITexture FJIcon;

	public UISprite QualitySpr;

	public UILabel Level;

	public UISprite AirDot;

	public UISprite QualityLineSpr;

	public UISprite State;

	public GameObject Effect;

	[HideInInspector]
	public int ProduceId;

	private ExlRow AirRow;

	private net_pb.PBPlaneInfo curPlaneInfo;

	private net_pb.PBItem airItem;

	private bool IsOnAC;

	private int BtnState;

	/// <summary>
	/// AirRow is read directly, so a row is required here even though the parameter defaults to
	/// null.
	/// </summary>
	public void Init(net_pb.PBItem airItem, net_pb.PBPlaneInfo plane, ExlRow AirRow = null, bool isonac = false)
	{
		this.ProduceId = airItem.plane.produce_id;
		this.BtnState = 0;
		this.State.gameObject.SetActive(false);
		this.IsOnAC = isonac;
		this.airItem = airItem;
		this.curPlaneInfo = plane;
		this.AirRow = AirRow;


		this.FJIcon.mainTexture = (GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID)), true, true, true));

		this.FJIcon.MakePixelPerfect();
		this.FJIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		this.QualitySpr.spriteName = Game.DockMgr.GetqualityIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
		this.QualitySpr.gameObject.SetActive(false);
		int count = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneStart);
		PlaneStarsManager.AddPlanStars(count, 28, base.gameObject, new Vector2(0f, -86.52f), 1f, PlaneStarsManager.AlignType.Center);
		this.QualityLineSpr.spriteName = "FJ-zhanshikuangdi_hui";
		this.QualityLineSpr.color = AirItemList.GetqualityLineIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
		this.Level.color = AirItemList.GetqualityLineIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
		this.Level.text = ExlDataMgr.GetText(2000173) + airItem.plane.level;
		if (this.IsOnAC)
		{
			this.AirDot.spriteName = "TY-hongdian";
		}
		else
		{
			this.AirDot.spriteName = "TY-lvdian";
		}
		// Quality-up takes priority: BtnState 2 needs the quality check plus factory level 6 or
		// more, matching the lock in ClickQualityBtn. Otherwise it is 1 if an upgrade is possible,
		// or stays 0 with the badge hidden.
		if (AirQuality.CanQualityUp(airItem, true) && Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) >= 6)
		{
			this.BtnState = 2;
			this.State.gameObject.SetActive(true);
			this.State.spriteName = "DL-shengpinzhi";
		}
		else if (AirUpgrade.CanUpgraade(airItem, true))
		{
			this.BtnState = 1;
			this.State.gameObject.SetActive(true);
			this.State.spriteName = "DL-shengji";
		}
	}

	/// <summary>
	/// Maps quality 1 to 5 to a text tint, and any other value to white. AirInfoUI also uses it for
	/// its level label.
	/// </summary>
	public static Color GetqualityLineIcon(int quality)
	{
		Color white = Color.white;
		switch (quality)
		{
		case 1:
			white = new Color(1f, 1f, 1f);
			break;
		case 2:
			white = new Color(0.60784316f, 1f, 0.4862745f);
			break;
		case 3:
			white = new Color(0.48235294f, 0.8117647f, 1f);
			break;
		case 4:
			white = new Color(1f, 0.47843137f, 0.89411765f);
			break;
		case 5:
			white = new Color(1f, 0.90588236f, 0.27058825f);
			break;
		}
		return white;
	}

	public void ClickRadioBtn()
	{
		// The opened window is cast straight to AirInfoUI, so the prefab at this path must carry
		// that component. The cell's BtnState becomes the window's starting tab.
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", false);
		AirInfoUI airInfoUI = (AirInfoUI)((object)componentBase);
		airInfoUI.InitAirInfoState(this.airItem, this.AirRow, this.BtnState, this.IsOnAC);
		WorldUIMain.Instance.HideWeakGuide();
	}
}
