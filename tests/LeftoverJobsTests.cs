using System.Collections.Generic;
using net_pb;
using Xunit;

/// <summary>
/// The requests left over from the feature groups: combining materials and gems (the gem and
/// material bags a new role has), dismissing ships, each through GameSendMsg, the
/// GameServer stand-in and the dispatcher to the Game event and the manager state the screens read.
/// </summary>
public class LeftoverJobsTests
{
	// the new role's bags: gem 50101 (Gem.tsv, GemID 501 level 1) and material 30101 (Material.tsv)
	const int Gem = 50101;
	const int NextGem = 50102;
	const int Material = 30101;

	static int Count(List<PBItem> bag, int itemId)
	{
		PBItem item = bag.Find(i => i.item_id == itemId);
		return item != null ? item.num : 0;
	}

	[Fact]
	public void CombiningMaterialsMakesTheMaterialTheirRowCombinesInto()
	{
		Client.LogIn();
		// AirMaterialInfo.Init: the result is the row's CombineID
		int next = (int)ExlDataMgr.Material.GetRowById(Material).GetRowField(ExlField_Material.CombineID);
		List<PBItem> bag = Game.AirPlaneMgr.AirMaterialList;
		int owned = Count(bag, Material);
		int made = Count(bag, next);
		Assert.True(owned >= 2);
		bool updated = false;
		Game.OnS2CItemUpdate handler = id => updated |= id == next;
		Game.Instance.ItemUpdate += handler;
		try
		{
			// AirMaterialInfo.ClickOK: one pair
			GameSendMsg.C2SSendComBineAll(Material, 1);
			Client.Pump(() => updated);
		}
		finally
		{
			Game.Instance.ItemUpdate -= handler;
		}
		Assert.Equal(owned - 2, Count(bag, Material));
		Assert.Equal(made + 1, Count(bag, next));
	}

	[Fact]
	public void CombiningAGemMakesOneGemOfTheNextLevel()
	{
		Client.LogIn();
		// the next level of the same gem in the table the gem list reads
		Assert.Equal(ExlDataMgr.Gem.GetRowById(Gem).GetRowField(ExlField_EquipGem.GemID), ExlDataMgr.Gem.GetRowById(NextGem).GetRowField(ExlField_EquipGem.GemID));
		Assert.Equal((int)ExlDataMgr.Gem.GetRowById(Gem).GetRowField(ExlField_EquipGem.GemLv) + 1, (int)ExlDataMgr.Gem.GetRowById(NextGem).GetRowField(ExlField_EquipGem.GemLv));
		int owned = Count(Game.EquipmentMgr.EquipmentGemList, Gem);
		int made = Count(Game.EquipmentMgr.EquipmentGemList, NextGem);
		Assert.True(owned >= 2);
		GameSendMsg.C2SSendCombine(Gem);
		Client.Pump(() => Count(Game.EquipmentMgr.EquipmentGemList, NextGem) == made + 1);
		Assert.Equal(owned - 2, Count(Game.EquipmentMgr.EquipmentGemList, Gem));
	}

	[Fact]
	public void CombiningAllGemsCombinesEveryPair()
	{
		Client.LogIn();
		int owned = Count(Game.EquipmentMgr.EquipmentGemList, Gem);
		int made = Count(Game.EquipmentMgr.EquipmentGemList, NextGem);
		Assert.True(owned >= 2);
		GameSendMsg.C2SSendComBineAll(Gem);
		Client.Pump(() => Count(Game.EquipmentMgr.EquipmentGemList, NextGem) == made + owned / 2);
		Assert.Equal(owned % 2, Count(Game.EquipmentMgr.EquipmentGemList, Gem));
	}

	[Fact]
	public void DismissingShipsTakesThemFromTheBarracks()
	{
		Client.LogIn();
		// the ships in the barracks: those in no formation
		WorldJobsTests.GiveBack(0);
		const int destroyer = 3;
		int ships = Game.BarrackMgr.GetShipNumById(destroyer);
		S2CTroopInfo updated = null;
		Game.OnS2CBarracksTroopUpdate handler = s => updated = s;
		Game.Instance.BarracksTroopUpdate += handler;
		try
		{
			GameSendMsg.C2STroopDestroy(destroyer, 1);
			Client.Pump(() => updated != null);
		}
		finally
		{
			Game.Instance.BarracksTroopUpdate -= handler;
		}
		Assert.Equal(destroyer, updated.id);
		Assert.Equal(ships - 1, Game.BarrackMgr.GetShipNumById(destroyer));
	}
}
