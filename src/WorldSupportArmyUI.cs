/*
 * Runs the panel for reinforcing another player's position. InitSupportArmyUI stores the
 * defender's formation, the marches already reinforcing it, and the target ids and point, then
 * fills the counter, sets each slot's limit and shows the travel time. InitNums, which also reruns
 * ShowTime, refreshes the panel whenever counts change. ClickAutoAddOK fills slots from stock one
 * ship type at a time, and ClickAddOK checks range before sending one Reinforce march that lists
 * every slot.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WorldSupportArmyUI : ComponentBase
{
	public UILabel Name;

	public UILabel Num;

	public UIButton AutoAddBtn;

	public UIButton OkBtn;

	public UILabel TimeLabel;

	public WorldsupportShip[] Ships;

	/// <summary>
	/// Source of reinforceCapacity, the per-slot limit before other marches' troops are subtracted.
	/// </summary>
	private net_pb.S2CDefendWarshipFormation Defencer;

	private long RoleID;

	private long UserID;

	/// <summary>
	/// Marches already reinforcing the target; their troop entries are keyed by grid id.
	/// </summary>
	private List<net_pb.PBMarchInfo> MarchInfo = new List<net_pb.PBMarchInfo>();

	private net_pb.PBPoint Point = new net_pb.PBPoint();

	/// <summary>
	/// Scratch map used by ClickAutoAddOK: the slots of the ship type being filled, keyed by grid
	/// id.
	/// </summary>
	private Dictionary<int, WorldsupportShip> tempships = new Dictionary<int, WorldsupportShip>();

	private int Lessnum;

	private string Green = "[45F72E]";

	private string Red = "[C20E10]";

	private string Blue = "[0F87DA]";

	private void Start()
	{
	}

	public void InitSupportArmyUI(net_pb.S2CDefendWarshipFormation Defencer, List<net_pb.PBMarchInfo> MarchInfo, string name, long roleid, long userid, net_pb.PBPoint Point)
	{
		this.Defencer = Defencer;
		this.MarchInfo = MarchInfo;
		this.RoleID = roleid;
		this.UserID = userid;
		this.Point = Point;
		this.Name.text = name;
		this.InitNums();
		this.InitShip(Defencer.defendWarShipFormation.ship);
		this.ShowTime();
	}

	private void ShowTime()
	{
		// Picks the lowest speed among slots that hold ships; num stays 0 until the first such
		// slot, so an empty panel leaves shipId at 0.
		int num = 0;
		int num2 = 0;
		int shipId = 0;
		for (int i = 0; i < this.Ships.Length; i++)
		{
			if (this.Ships[i].Count > 0)
			{
				num2 = ExlField_Ship.GetShipSpeed(this.Ships[i].ShipId);
				if (num == 0)
				{
					shipId = this.Ships[i].ShipId;
					num = num2;
				}
				else if (num > num2)
				{
					shipId = this.Ships[i].ShipId;
					num = num2;
				}
			}
		}
		// Flat bonuses come first, then a percentage in parts of 10000 with integer division:
		// speed 100, flat 20 and percent 1500 give 120 * 11500 / 10000 = 138.
		num = num + RallyDefendInfo.GetAddSpeedByShipID(shipId) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_104);
		num = num * (10000 + RallyDefendInfo.GetAddSpeedBufferByShipID(shipId) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_204)) / 10000;
		WorldUnit worldUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		WorldUnit worldUnit2 = World.TransformLandToUnit(this.Point.x, this.Point.y);
		// Travel time runs from the player's own point to the target, in world units, with speed
		// scaled by the same config factor that WorldSupportArmy divides by.
		float moveTotalTime = WorldMarchMgr.GetMoveTotalTime(new Vector2((float)worldUnit.x, (float)worldUnit.y), new Vector2((float)worldUnit2.x, (float)worldUnit2.y), (float)num * float.Parse(ExlField_GameConfig.GetArg2(17)));
		this.TimeLabel.text = DateTimeExtend.ToMinuteSecondString(Mathf.RoundToInt(moveTotalTime));
	}

	private void InitShip(List<net_pb.S2CGridWarShip> ships)
	{
		GameDebug.Log("Ships.Length " + this.Ships.Length, "MyDebug=");
		GameDebug.Log("ships Count " + ships.Count, "MyDebug=");
		for (int i = 0; i < this.Ships.Length; i++)
		{
			foreach (net_pb.S2CGridWarShip current in ships)
			{
				GameDebug.Log("ship.gridId " + current.gridId, "MyDebug=");
				if (this.Ships[i].GridID == current.gridId)
				{
					// The slot's limit is reinforceCapacity minus what other marches hold in that
					// grid: a capacity of 1000 with 300 already there leaves 700.
					this.Ships[i].InitShip(this, current.warShipId, this.Defencer.reinforceCapacity - this.OtherSupportShipNunm(current.gridId), null);
				}
			}
		}
	}

	/// <summary>
	/// Grid id 0 sums every troop entry of every march; any other id sums only the entries with
	/// that key.
	/// </summary>
	private int OtherSupportShipNunm(int GridID = 0)
	{
		int num = 0;
		foreach (net_pb.PBMarchInfo current in this.MarchInfo)
		{
			if (GridID == 0)
			{
				foreach (net_pb.PBIntKeyValue current2 in current.troop)
				{
					num += current2.value;
				}
			}
			else
			{
				foreach (net_pb.PBIntKeyValue current3 in current.troop)
				{
					if (current3.key == GridID)
					{
						num += current3.value;
					}
				}
			}
		}
		return num;
	}

	public void InitNums()
	{
		int num = 0;
		for (int i = 0; i < this.Ships.Length; i++)
		{
			num += this.Ships[i].Count;
		}
		if (num > 0)
		{
			this.OkBtn.isEnabled = true;
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
		}
		else
		{
			this.OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
			this.OkBtn.isEnabled = false;
		}
		// The counter shows own troops plus other marches' troops over six times the slot
		// capacity, e.g. 200 + 300 against a capacity of 1000 reads 500/6000.
		this.Num.text = this.Blue + (num + this.OtherSupportShipNunm(0)) + "/" + this.Defencer.reinforceCapacity * 6 + "[-]";
		this.ShowTime();
	}

	private void ShowTip()
	{
		int num = 0;
		for (int i = 0; i < this.Ships.Length; i++)
		{
			num += this.Ships[i].Count;
		}
		if (num == 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-120023, false, new object[0]);
		}
	}

	public void ClickAddOK()
	{
		WorldUnit worldUnit = World.TransformLandToUnit(this.Point.x, this.Point.y);
		WorldUnit worldUnit2 = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		int distance = World.GetDistance(worldUnit2.x, worldUnit2.y, worldUnit.x, worldUnit.y);
		// When the target is too far, the player is told the limit and the panel closes without
		// sending anything.
		if (distance > int.Parse(ExlField_GameConfig.GetArg1(10)))
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
			{
				int.Parse(ExlField_GameConfig.GetArg1(10))
			});
			this.CloseUiWindow();
			return;
		}
		List<net_pb.PBArg3> list = new List<net_pb.PBArg3>();
		// Every slot is sent as grid, ship and count, including slots with a count of 0.
		for (int i = 0; i < this.Ships.Length; i++)
		{
			net_pb.PBArg3 pBArg = new net_pb.PBArg3();
			pBArg.arg1 = this.Ships[i].GridID;
			pBArg.arg2 = this.Ships[i].ShipId;
			pBArg.arg3 = this.Ships[i].Count;
			list.Add(pBArg);
		}
		GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, worldUnit.x, worldUnit.y, this.RoleID, this.UserID, 0, 0, list, 0, -1, null);
		WorldUIMain.Instance.CloseAllUIPanel();
		List<int> list2 = new List<int>();
		list2.Add(1);
		list2.Add(0);
		WorldUIMain.Instance.OnSceneChange(list2, true);
		World.Instance.GotoMyPosition();
	}

	public void ClickAutoAddOK()
	{
		int num = 0;
		// Ship ids 1 to 15 are filled one type at a time; slots whose ShipId is outside that range
		// keep their count.
		for (int i = 1; i <= 15; i++)
		{
			num = 0;
			foreach (net_pb.S2CTroopInfo current in Game.BarrackMgr.BarrackInfo)
			{
				if (current.id == i)
				{
					num = current.count;
					break;
				}
			}
			// Prepared ships count as stock unless all three dock checks hold; SetUnlock in
			// WorldSupportShipDetail applies the same rule.
			if (!Game.DockMgr.GetGoAllOut() || !Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome(0))
			{
				num += Game.DockMgr.GetAllPrepare(i);
			}
			this.tempships.Clear();
			int num2 = 0;
			for (int j = 0; j < this.Ships.Length; j++)
			{
				if (this.Ships[j].ShipId == i)
				{
					num2 += this.Ships[j].All;
					this.tempships.Add(this.Ships[j].GridID, this.Ships[j]);
				}
			}
			if (this.tempships.Count != 0)
			{
				if (num >= num2)
				{
					using (Dictionary<int, WorldsupportShip>.Enumerator enumerator2 = this.tempships.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							KeyValuePair<int, WorldsupportShip> current2 = enumerator2.Current;
							this.tempships[current2.Key].Count = this.tempships[current2.Key].All;
						}
					}
				}
				else
				{
					// When stock is short, the shortfall is split evenly across the slots. A slot
					// that would go negative is zeroed, its All leaves the shortfall, and the pass
					// restarts. With slots of All 100 and 20 and stock 40, the shortfall is 80. A
					// share of 40 zeroes the second slot, then 60 is taken from the first, leaving
					// 40.
					this.Lessnum = num2 - num;
					int num3 = 0;
					for (int k = 0; k < 6; k++)
					{
						if (this.tempships.Count == 0)
						{
							break;
						}
						num3 = this.Lessnum / this.tempships.Count;
						using (Dictionary<int, WorldsupportShip>.Enumerator enumerator2 = this.tempships.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								KeyValuePair<int, WorldsupportShip> current2 = enumerator2.Current;
								this.tempships[current2.Key].Count = this.tempships[current2.Key].All - num3;
								if (this.tempships[current2.Key].Count < 0)
								{
									this.Lessnum -= this.tempships[current2.Key].All;
									this.tempships[current2.Key].Count = 0;
									this.tempships.Remove(current2.Key);
									break;
								}
							}
						}
					}
					// The remainder of the integer split is taken one ship at a time from grids 6,
					// 5, 4, 9, 8 and 7, in that order, where present: a shortfall of 10 over three
					// slots leaves 1.
					int num4 = this.Lessnum - num3 * this.tempships.Count;
					if (this.tempships.ContainsKey(6) && num4 > 0)
					{
						this.tempships[6].Count = this.tempships[6].Count - 1;
						num4--;
					}
					if (this.tempships.ContainsKey(5) && num4 > 0)
					{
						this.tempships[5].Count = this.tempships[5].Count - 1;
						num4--;
					}
					if (this.tempships.ContainsKey(4) && num4 > 0)
					{
						this.tempships[4].Count = this.tempships[4].Count - 1;
						num4--;
					}
					if (this.tempships.ContainsKey(9) && num4 > 0)
					{
						this.tempships[9].Count = this.tempships[9].Count - 1;
						num4--;
					}
					if (this.tempships.ContainsKey(8) && num4 > 0)
					{
						this.tempships[8].Count = this.tempships[8].Count - 1;
						num4--;
					}
					if (this.tempships.ContainsKey(7) && num4 > 0)
					{
						this.tempships[7].Count = this.tempships[7].Count - 1;
						num4--;
					}
				}
			}
		}
		// Pushes each slot's new count to its display before the counter and the time refresh.
		for (int l = 0; l < this.Ships.Length; l++)
		{
			this.Ships[l].SetNum(this.Ships[l].Count, false);
		}
		this.InitNums();
		this.ShowTip();
	}

	public void CloseUiWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
