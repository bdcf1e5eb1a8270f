/*
 * Renders the carrier part of a scouting mail and reveals more as the scout level rises. Below 5
 * only the head icon and quality frame show. From 5 the name and body picture appear, from 8 the
 * name gains a level and an hp bar, and from 11 three plane slots replace the body picture. Start
 * seeds a dictionary with slots 1 to 3. Init overlays the mail's battle planes by grid id and
 * fills each slot from the airplane table. SetPlaneStar draws each slot's stars, reusing hidden
 * star objects from a pool shared by all slots before creating new ones.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MailInfoSpyOnCVInfo : MonoBehaviour
{
	//航母信息
	public UITexture CVHeadIcon;

	public UITexture CVBodyIcon;

	public UILabel CVNameLabel;
	//航母hp 未装配飞机
	public UISlider CVHpSlider;

	public UILabel CVHpLabel;

	public UISprite CVPinzhi;

	//飞机装配信息
	public GameObject PlaneParent;

	public UITexture Plane1_Head;

	public UILabel Plane1_Name;

	public UILabel Plane1_Lv;

	public GameObject Plane1_Null;

	public UISprite Plane1_Kuang;

	public GameObject Plane1Stars;


	public UITexture Plane2_Head;
	
	public UILabel Plane2_Name;
	
	public UILabel Plane2_Lv;
	
	public GameObject Plane2_Null;
	
	public UISprite Plane2_Kuang;
	
	public GameObject Plane2Stars;

	
	public UITexture Plane3_Head;
	
	public UILabel Plane3_Name;
	
	public UILabel Plane3_Lv;
	
	public GameObject Plane3_Null;

	public UISprite Plane3_Kuang;
	
	public GameObject Plane3Stars;
	
	private GameObject starSprPrefab;

	/// <summary>
	/// Holds every star object ever created, across all three slots. An inactive entry is free for
	/// reuse by any slot.
	/// </summary>
	private List<GameObject> totalSpr = new List<GameObject>();

	/// <summary>
	/// Placeholder records that Start puts under keys 1 to 3 so each slot key exists.
	/// </summary>
	PBPlaneInfo plane1_Info = new PBPlaneInfo();
	PBPlaneInfo plane2_Info = new PBPlaneInfo();
	PBPlaneInfo plane3_Info = new PBPlaneInfo();
	private Dictionary<int, PBPlaneInfo> currentPlaneDic =new Dictionary<int, PBPlaneInfo>();
	
	void Start ()
	{
		// The guards keep any entry Init already wrote if Init runs before Start, which Unity
		// calls just before the first frame update.
		if (!currentPlaneDic.ContainsKey(1))
		{
			currentPlaneDic.Add(1, plane1_Info);
		}
		if (!currentPlaneDic.ContainsKey(2))
		{
			currentPlaneDic.Add(2, plane2_Info);
		}
		if (!currentPlaneDic.ContainsKey(3))
		{
			currentPlaneDic.Add(3, plane3_Info);
		}
	}

	public void Init(S2CMaillInfo mailInfo)
	{
		// The star prefab is loaded once and kept for later calls.
		if (starSprPrefab == null)
		{
			starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr",false,true,true) as GameObject;
		}
		
		//加载场景信息
		int cvLv = mailInfo.accessory.watchMail.watch_level;
		int cv_id = mailInfo.accessory.watchMail.defend.infoId;
		int cvQuality = ExlField_CVData.GetQuality(cv_id);
		
		string cvHeadStr = ExlField_CVData.GetHeadRes(cv_id);
		CVHeadIcon.mainTexture = GameAssetCache.LoadTexture(cvHeadStr, true, true, true);
		
		// Everything optional is hidden first, and the level checks below switch parts back on.
		// This lets the same view be refilled for a lower level.
		CVBodyIcon.gameObject.SetActive(false);
		PlaneParent.gameObject.SetActive(false);
		CVNameLabel.gameObject.SetActive(false);
		
		CVPinzhi.spriteName = Game.DockMgr.GetqualityIcon(cvQuality);
		
		CVHpSlider.gameObject.SetActive(false);
		
		// For example, level 7 shows the name and body but no hp, level 9 adds the level suffix
		// and hp, and level 12 also swaps the body picture for the plane slots.
		if (cvLv >= 5)
		{
			//加载航母名称，航母探视上 加载名称和身体图片
			CVNameLabel.gameObject.SetActive(true);
			CVNameLabel.text = ExlField_CVData.GetName(cv_id);
			CVNameLabel.color = Game.DockMgr.GetQualityColor(cvQuality);
			
			string cvBodyStr = ExlField_CVData.GetBodyRes(cv_id);
			CVBodyIcon.mainTexture = GameAssetCache.LoadTexture(cvBodyStr, true, true, true);
			
			CVBodyIcon.gameObject.SetActive(true);
			
			if (cvLv >= 8)
			{
				//加载名称等级和hp信息
				int cvBodyLevel = mailInfo.accessory.watchMail.defend.level;

				// Replaces the plain name from the level 5 branch with the name, a space, text
				// 2000051 and the carrier level.
				CVNameLabel.text = ExlField_CVData.GetName(cv_id) + " " + ExlDataMgr.GetText(2000051) + cvBodyLevel;

				CVNameLabel.color = Game.DockMgr.GetQualityColor(cvQuality);
				
				CVHpSlider.gameObject.SetActive(true);
				int cvBodyHp = mailInfo.accessory.watchMail.defend.currentHp;
				
				int hp = ExlField_CVData.GetHpRealValue(cv_id,cvBodyLevel);
				
				// Both values are made float before dividing, so current hp 1500 against a table
				// hp of 3000 gives 0.5 rather than integer 0.
				CVHpSlider.value = cvBodyHp*1.0f/(hp*1.0f);
				
				CVHpLabel.text = cvBodyHp.ToQianFenHaoString() + "/" + hp.ToQianFenHaoString();
			}
		}
		
		if (cvLv >= 11)
		{
			//加载装备信息
			CVBodyIcon.gameObject.SetActive(false);
			PlaneParent.gameObject.SetActive(true);
			
			List<PBIntPlaneInfo> planes = mailInfo.accessory.watchMail.defend.battlePlane;
		
			
			// Each listed plane with info replaces or adds the entry for its grid id. A plane with
			// no info gets a new record with plane_id 0. Grid ids outside 1 to 3 are stored but
			// never displayed.
			foreach (PBIntPlaneInfo plane in planes)
			{
				if (plane.info != null)
				{
					if (currentPlaneDic.ContainsKey(plane.gridId))
					{
						// The dictionary is a field, so a slot missing from a later mail keeps the
						// plane from the previous Init call.
						currentPlaneDic[plane.gridId] = plane.info;
					}
					else
					{
						currentPlaneDic.Add(plane.gridId, plane.info);
					}
				}
				else
				{
					PBPlaneInfo info = new PBPlaneInfo();
					info.plane_id = 0;
					currentPlaneDic[plane.gridId] = info;
				}
			}
			
			if (currentPlaneDic.ContainsKey(1))
			{
				plane1_Info = currentPlaneDic[1];
				
				// When no row exists for the id, the slot keeps the empty look set below.
				ExlRow airPlaneRow = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
				
				// The slot is first set to its empty look and then to filled only when the
				// plane has a table row.
				Plane1_Head.gameObject.SetActive(false);
				Plane1_Null.SetActive(true);
				
				Plane1_Lv.gameObject.SetActive(false);
				Plane1_Name.gameObject.SetActive(false);
				Plane1_Kuang.color = Color.white;
				
				if (airPlaneRow != null)
				{
					Plane1_Head.gameObject.SetActive(true);
					Plane1_Null.SetActive(false);
					Plane1_Lv.gameObject.SetActive(true);
					Plane1_Name.gameObject.SetActive(true);
				}
				
				if (airPlaneRow != null)
				{
					Plane1_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane1_Info.plane_id),true, true, true);
					
					Plane1_Name.text = ExlField_AirPlane.GetPlaneName(plane1_Info.plane_id);
					
					if (airPlaneRow != null)
					{
						Plane1_Name.color = Game.DockMgr.GetQualityColor((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					}
					
					// The level comes from the dictionary entry, which is the same record as
					// plane1_Info.
					Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
					
					int planeQua = 0;
					
					if (airPlaneRow != null)
					{
						planeQua = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality);
					}
					
					// GetqualityLineIcon returns a color, applied here to the level text and below
					// to the frame.
					Plane1_Lv.color = AirItemList.GetqualityLineIcon(planeQua);
					
					if (airPlaneRow != null)
					{
						Plane1_Kuang.color = AirItemList.GetqualityLineIcon((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					}
					
					// The star count is read from the PlaneStart field of the table row.
					int plane1Star = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneStart);
					
					SetPlaneStar(1, plane1Star);
				}
			}
			// Slots 2 and 3 repeat the slot 1 steps with their own widgets and star parents.
			if (currentPlaneDic.ContainsKey(2))
			{
				plane2_Info = currentPlaneDic[2];
				
				ExlRow airPlaneRow = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
				
				Plane2_Head.gameObject.SetActive(false);
				Plane2_Null.SetActive(true);
				
				Plane2_Lv.gameObject.SetActive(false);
				Plane2_Name.gameObject.SetActive(false);
				Plane2_Kuang.color = Color.white;
				
				if (airPlaneRow != null)
				{
					Plane2_Head.gameObject.SetActive(true);
					Plane2_Null.SetActive(false);
					Plane2_Lv.gameObject.SetActive(true);
					Plane2_Name.gameObject.SetActive(true);
				}
				
				if (airPlaneRow != null)
				{
					Plane2_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane2_Info.plane_id),true, true, true);
					
					Plane2_Name.text = ExlField_AirPlane.GetPlaneName(plane2_Info.plane_id);
					
					Plane2_Name.color = Game.DockMgr.GetQualityColor((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					
					Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
					
					int planeQua = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality);
					
					Plane2_Lv.color = AirItemList.GetqualityLineIcon(planeQua);
					
					Plane2_Kuang.color = AirItemList.GetqualityLineIcon((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					
					int plane2Star = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneStart);
					
					SetPlaneStar(2, plane2Star);
				}
			}
			if (currentPlaneDic.ContainsKey(3))
			{
				plane3_Info = currentPlaneDic[3];
				
				ExlRow airPlaneRow = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
				
				Plane3_Head.gameObject.SetActive(false);
				Plane3_Null.SetActive(true);
				
				Plane3_Lv.gameObject.SetActive(false);
				Plane3_Name.gameObject.SetActive(false);
				Plane3_Kuang.color = Color.white;
				
				if (airPlaneRow != null)
				{
					Plane3_Head.gameObject.SetActive(true);
					Plane3_Null.SetActive(false);
					Plane3_Lv.gameObject.SetActive(true);
					Plane3_Name.gameObject.SetActive(true);
				}
				
				if (airPlaneRow != null)
				{
					Plane3_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane3_Info.plane_id),true, true, true);
					
					Plane3_Name.text = ExlField_AirPlane.GetPlaneName(plane3_Info.plane_id);
					
					Plane3_Name.color = Game.DockMgr.GetQualityColor((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					
					Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
					
					int planeQua = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality);
					
					Plane3_Lv.color = AirItemList.GetqualityLineIcon(planeQua);
					
					Plane3_Kuang.color = AirItemList.GetqualityLineIcon((int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneQuality));
					
					int plane3Star = (int)airPlaneRow.GetRowField(ExlField_AirPlane.PlaneStart);
					
					SetPlaneStar(3, plane3Star);
				}
				
			}
		}
	}

	/// <summary>
	/// qua is the number of stars to show. The slot's old stars are hidden first, then qua stars
	/// are taken from the pool and placed in a row.
	/// </summary>
	private void SetPlaneStar(int grid, int qua)
	{
		if (grid == 1)
		{
			ClearChild(Plane1Stars);
		}
		else if (grid == 2)
		{
			ClearChild(Plane2Stars);
		}
		else if (grid == 3)
		{
			ClearChild(Plane3Stars);
		}
		
		int starIndex = 0;
		// A qua of zero or less shows no stars, and the hidden ones stay hidden.
		for (int i = 0; i < qua; i++)
		{
			// Init passes only 1, 2 or 3, so work is set on every pass.
			GameObject work = null;
			if (grid == 1)
			{
				work = GetFreeStarSpr(Plane1Stars);
			}
			else if (grid == 2)
			{
				work = GetFreeStarSpr(Plane2Stars);
			}
			else if (grid == 3)
			{
				work = GetFreeStarSpr(Plane3Stars);
			}
			
			// Stars sit 32 apart, centered on 0. For qua 3 the x values are -32, 0 and 32, and for
			// qua 2 they are -16 and 16.
			Vector3 v3 = new Vector3((-16) * (qua - 1) + starIndex * 32, 0, 0);
			work.transform.localPosition = v3;
			starIndex ++;
		}
	}
	
	private void ClearChild(GameObject parent)
	{
		if (parent == null)
		{
			return;
		}
		
		// Children are only deactivated, not destroyed, so they stay in totalSpr and can be
		// reused.
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			parent.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	private GameObject GetFreeStarSpr(GameObject parent)
	{
		// The first inactive pooled star is reused and moved under this slot, so a star once shown
		// in one slot can later appear in another.
		for (int i = 0; i < totalSpr.Count; i++)
		{
			if (totalSpr[i] != null)
			{
				if (!totalSpr[i].activeSelf)
				{
					totalSpr[i].SetActive(true);
					// Assigning parent keeps the world position, but the caller sets localPosition
					// right after, so the old position does not carry over.
					totalSpr[i].transform.parent = parent.transform;
					return totalSpr[i];
				}
			}
		}
		
		// A new star is created only when no pooled one is free, and it joins the pool for later
		// calls.
		GameObject starSprObj = NGUITools.AddChild(parent, starSprPrefab);
		totalSpr.Add(starSprObj);
		return starSprObj;
	}
}
