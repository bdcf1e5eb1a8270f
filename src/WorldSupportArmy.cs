/*
 * Fills a display of one march's ships: each slot takes its ship id and count from the march's
 * ship and troop lists, matched by grid id, and the labels then show the speed and the summed
 * troop count.
 */
using UnityEngine;

public class WorldSupportArmy : ComponentBase
{
	public UILabel Speed;

	public UILabel ArmNum;

	public DockFormationShip[] Ships;

	public void Close()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}

	public void InitSupportArmy(net_pb.PBMarchInfo info)
	{
		int num = 0;
		for (int i = 0; i < Ships.Length; i++)
		{
			foreach (net_pb.PBIntKeyValue current in info.ship)
			{
				if (current.key == Ships[i].GridID)
				{
					Ships[i].ShipId = current.value;
					break;
				}
			}
		}
		// Every ship id is set first, so InitWarShipDetail sees each slot's id.
		for (int j = 0; j < Ships.Length; j++)
		{
			foreach (net_pb.PBIntKeyValue current2 in info.troop)
			{
				if (current2.key == Ships[j].GridID)
				{
					Ships[j].ShipNum = current2.value;
					num += current2.value;
					Ships[j].InitWarShipDetail(false);
					break;
				}
			}
		}
		Speed.text = GameCoinUtil.ToQianFenHaoString(Mathf.RoundToInt(info.speed / float.Parse(ExlField_GameConfig.GetArg2(17)))) + " " + ExlDataMgr.GetText(4901);
		ArmNum.text = GameCoinUtil.ToQianFenHaoString(num);
	}
}
