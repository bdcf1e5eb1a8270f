using System.Linq;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 15-20: carriers, planes and equipment, from the request the screen sends to the event it
/// subscribes to and the manager data it shows.
/// </summary>
public class CarriersJobsTests
{
	/// <summary>
	/// The city scene's harbour: CVMgr lays out a new carrier there (CityOutSortMgr.InitCV) with the
	/// city prefabs of a carrier model and its resource holder.
	/// </summary>
	static GameObject Harbor()
	{
		StandIn.RegisterPrefab("Prefabs/CityPrefab/CityOutPlane", () =>
		{
			GameObject plane = new GameObject("CityOutPlane");
			plane.AddComponent<BoxCollider>();
			plane.AddComponent<CityOutControl>();
			return plane;
		});
		StandIn.RegisterPrefab("Prefabs/ResourceMgr/ResourceMgr", () =>
		{
			GameObject res = new GameObject("ResourceMgr");
			res.AddComponent<ResourceMgr>();
			return res;
		});
		GameObject harbor = new GameObject("CityOut");
		harbor.AddComponent<CityOutSortMgr>().CVParent = harbor;
		return harbor;
	}

	/// <summary>Claims a carrier as CVResearchList does and returns it.</summary>
	static S2CAirCraftCarrier ClaimCarrier(int infoId)
	{
		GameObject harbor = Harbor();
		int got = 0;
		Game.OnS2CGetCV getCV = id => got = id;
		Game.Instance.S2CGetCVEvent += getCV;
		try
		{
			GameSendMsg.C2SGetCV(infoId);
			Client.Pump(() => got == infoId);
		}
		finally
		{
			Game.Instance.S2CGetCVEvent -= getCV;
			Object.DestroyImmediate(harbor);
		}
		return Game.CVMgr.CVInfoList.Last(cv => cv.infoId == infoId);
	}

	/// <summary>Makes a plane from a chip with gold, as AirChipMakeUI does, and returns it.</summary>
	static PBItem MakePlane(int chipId)
	{
		PBItem made = null;
		Game.OnAirItemAdd add = item => made = item;
		Game.Instance.AirItemAdd += add;
		try
		{
			GameSendMsg.C2SSendComBinAirItem(chipId, 1);
			Client.Pump(() => made != null);
		}
		finally
		{
			Game.Instance.AirItemAdd -= add;
		}
		return made;
	}

	/// <summary>Forges gear from a recipe with gold, as EquipmentComBinUI does, and returns it.</summary>
	static PBItem Forge(int recipeId)
	{
		PBItem forged = null;
		Game.OnEquipmentAdd add = item => forged = item;
		Game.Instance.EquipmentAdd += add;
		try
		{
			GameSendMsg.SendC2S_EQUIP_CONBINE(recipeId, 1);
			Client.Pump(() => forged != null);
		}
		finally
		{
			Game.Instance.EquipmentAdd -= add;
		}
		return forged;
	}

	// job 15
	[Fact]
	public void AClaimedCarrierJoinsTheCarrierListWithASkillPointAndNoRepair()
	{
		Client.LogIn();
		int before = Game.CVMgr.CVInfoList.Count;

		S2CAirCraftCarrier carrier = ClaimCarrier(101);

		Assert.Equal(before + 1, Game.CVMgr.CVInfoList.Count);
		Assert.Equal(1, carrier.level);
		Assert.Equal(1, carrier.skillPoint);
		Assert.Equal(-1, carrier.needTime);
		Assert.Equal(3, carrier.battlePlane.Count);
	}

	// job 15: a skill level costs the carrier's skill point
	[Fact]
	public void RaisingACarrierSkillSpendsItsSkillPoint()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = ClaimCarrier(102);
		int level = 0;
		Game.OnCVSkillUpdate skillUp = (cv, skill, lv) => { if (cv == carrier.produceId && skill == 7) level = lv; };
		Game.Instance.CVSkillUpdateEvent += skillUp;
		try
		{
			GameSendMsg.C2SCVSkillUP(carrier.produceId, 7);
			Client.Pump(() => level == 1);
			Client.Settle();
		}
		finally
		{
			Game.Instance.CVSkillUpdateEvent -= skillUp;
		}
		Assert.Equal(0, Game.CVMgr.CVInfoList.First(cv => cv.produceId == carrier.produceId).skillPoint);
	}

	// job 15: a dismantled carrier leaves the list for gold
	[Fact]
	public void SellingACarrierRemovesItAndPaysGold()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = ClaimCarrier(103);
		long gold = Game.Instance.ClientRoleInfo.gold;
		int removed = 0;
		Game.OnS2CCVAddDelete addDelete = id => removed = id;
		Game.Instance.CVAddDeleteEvent += addDelete;
		try
		{
			GameSendMsg.C2SSellCV(carrier.produceId);
			Client.Pump(() => removed == 103);
		}
		finally
		{
			Game.Instance.CVAddDeleteEvent -= addDelete;
		}
		Assert.True(Game.CVMgr.IsDeleteCV);
		Assert.DoesNotContain(Game.CVMgr.CVInfoList, cv => cv.produceId == carrier.produceId);
		Assert.True(Game.Instance.ClientRoleInfo.gold > gold);
	}

	// job 16: the gold upgrade (BuyType 1); the store purchase answers unpaid and runs no further
	[Fact]
	public void UpgradingACarrierWithGoldTurnsItIntoTheNextCarrierAndUsesUpTheOffer()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = ClaimCarrier(201);
		long gold = Game.Instance.ClientRoleInfo.gold;
		S2CAirCraftCarrier upgraded = null;
		Game.OnS2CCVBuyAndUp buyAndUp = info => upgraded = info;
		Game.Instance.S2CCVBuyAndUpEvt += buyAndUp;
		try
		{
			GameSendMsg.C2SUpGradeCV(carrier.produceId);
			Client.Pump(() => upgraded != null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.S2CCVBuyAndUpEvt -= buyAndUp;
		}
		Assert.Equal(202, upgraded.infoId);
		Assert.Equal(202, Game.CVMgr.CVInfoList.First(cv => cv.produceId == carrier.produceId).infoId);
		Assert.True(Game.Instance.ClientRoleInfo.gold < gold);
		Assert.True(Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime < 0);
	}

	// job 17
	[Fact]
	public void AMadePlaneArrivesInTheHangar()
	{
		Client.LogIn();

		PBItem plane = MakePlane(301);

		Assert.Equal(301, plane.plane.plane_id);
		Assert.Contains(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == plane.item_id);
	}

	// job 17: a scrapped plane leaves the hangar and gives its chip back (chip bag 6)
	[Fact]
	public void ScrappingAPlaneRemovesItAndReturnsItsChip()
	{
		Client.LogIn();
		PBItem plane = MakePlane(302);
		int deleted = 0;
		Game.OnAirItemDelete delete = id => deleted = id;
		Game.Instance.AirItemDelete += delete;
		try
		{
			GameSendMsg.C2SSendBreakAirItem(plane.item_id);
			Client.Pump(() => deleted == plane.item_id && Game.AirPlaneMgr.AirChipList.Exists(chip => chip.item_id == 302));
		}
		finally
		{
			Game.Instance.AirItemDelete -= delete;
		}
		Assert.DoesNotContain(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == plane.item_id);
		Assert.Equal(1, Game.AirPlaneMgr.AirChipList.Find(chip => chip.item_id == 302).num);
	}

	// job 18
	[Fact]
	public void LevellingUpAPlaneRaisesItsLevelInTheHangar()
	{
		Client.LogIn();
		PBItem plane = MakePlane(401);
		PBItem changed = null;
		Game.OnAirItemAdd add = item => changed = item;
		Game.Instance.AirItemAdd += add;
		try
		{
			GameSendMsg.C2SPlaneLevelUp(plane.plane.produce_id);
			Client.Pump(() => changed != null);
		}
		finally
		{
			Game.Instance.AirItemAdd -= add;
		}
		Assert.Equal(2, changed.plane.level);
		Assert.Equal(2, Game.AirPlaneMgr.AirPlaneList.First(item => item.item_id == plane.item_id).plane.level);
	}

	// job 18: a plane put on a carrier's grid leaves the hangar
	[Fact]
	public void APlaneDeployedOnACarrierGridLeavesTheHangar()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = ClaimCarrier(402);
		PBItem plane = MakePlane(403);
		int grid = carrier.battlePlane[0].gridId;
		S2CAirCraftCarrier updated = null;
		Game.OnS2CCVInfoUpdate update = info => updated = info;
		Game.Instance.S2CCVInfoUpdateEvent += update;
		try
		{
			GameSendMsg.C2SArrangePlane(carrier.produceId, grid, plane.item_id);
			Client.Pump(() => updated != null && updated.produceId == carrier.produceId);
		}
		finally
		{
			Game.Instance.S2CCVInfoUpdateEvent -= update;
		}
		Assert.Equal(plane.item_id, updated.battlePlane.First(g => g.gridId == grid).info.produce_id);
		Assert.DoesNotContain(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == plane.item_id);
		Assert.Contains(AirPlaneMgr.GetPlaneOnAC(), item => item.plane.produce_id == plane.item_id);
	}

	// job 19
	[Fact]
	public void ForgedGearJoinsTheEquipmentList()
	{
		Client.LogIn();

		PBItem gear = Forge(501);

		Assert.Equal(501, gear.equip_info.equip_id);
		Assert.Contains(Game.EquipmentMgr.EquipmentList, item => item.item_id == gear.item_id);
	}

	// job 20: decomposed gear
	[Fact]
	public void DecomposedGearLeavesTheEquipmentList()
	{
		Client.LogIn();
		PBItem gear = Forge(601);
		int deleted = 0;
		Game.OnEquipmentDelete delete = id => deleted = id;
		Game.Instance.EquipmentDelete += delete;
		try
		{
			GameSendMsg.C2SSendBreakItem(gear.item_id);
			Client.Pump(() => deleted == gear.item_id);
		}
		finally
		{
			Game.Instance.EquipmentDelete -= delete;
		}
		Assert.DoesNotContain(Game.EquipmentMgr.EquipmentList, item => item.item_id == gear.item_id);
	}

	// job 20: gear worn on a grid of the loadout in use (S2C_ROLE_EQUIP at login)
	[Fact]
	public void GearPutOnAGridOfTheLoadoutInUseIsWorn()
	{
		Client.LogIn();
		PBItem gear = Forge(602);
		int worn = 0;
		Game.OnEquipmentChange change = (state, grid, equip) => { if (state == 1 && grid == 2) worn = equip; };
		Game.Instance.EquipmentChange += change;
		try
		{
			GameSendMsg.C2SEquipmentPuton(2, gear.item_id);
			Client.Pump(() => worn == gear.item_id);
		}
		finally
		{
			Game.Instance.EquipmentChange -= change;
		}
		Assert.True(Game.EquipmentMgr.EquipmentCheck(gear.item_id));
	}
}
