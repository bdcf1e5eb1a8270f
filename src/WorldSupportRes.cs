/*
 * Shows what a march carries: its speed scaled by a config factor, the amount of each resource
 * type, and a load total, all formatted with GameCoinUtil.
 */
using System;
using UnityEngine;
using net_pb;

public class WorldSupportRes : ComponentBase
{
	public UILabel SpeedLabel;

	public UILabel LoadNum;

	public UILabel OilNum;

	public UILabel ElecNum;

	public UILabel uraniumNum;

	public void InitSupportRes(PBMarchInfo info)
	{
		this.SpeedLabel.text = GameCoinUtil.ToQianFenHaoString(Mathf.RoundToInt(info.speed / float.Parse(ExlField_GameConfig.GetArg2(17)))) + " " + ExlDataMgr.GetText(4901);
		long num = 0L;
		this.OilNum.text = GameCoinUtil.ToQianFenHaoString(0L);
		this.ElecNum.text = GameCoinUtil.ToQianFenHaoString(0L);
		this.uraniumNum.text = GameCoinUtil.ToQianFenHaoString(0L);
		// True when any type 2, 3 or 4 entry is nonzero. For marchType 23 in state 6, the amounts
		// are read only in that case; otherwise the labels stay at 0.
		Func<PBMarchInfo, bool> hasResources = delegate(PBMarchInfo item)
		{
			for (int i = 0; i < item.rss.Count; i++)
			{
				PBReward pBReward = item.rss[i];
				if (pBReward.type == 4 || pBReward.type == 3 || pBReward.type == 2)
				{
					if (pBReward.arg1 != 0L)
					{
						return true;
					}
				}
			}
			return false;
		};
		if (info.marchType != 23 || info.state != 6 || hasResources(info))
		{
			foreach (PBReward current in info.rss)
			{
				if (current.type == 4)
				{
					num += current.arg1;
					this.OilNum.text = GameCoinUtil.ToQianFenHaoString(current.arg1);
				}
				else if (current.type == 3)
				{
					num += current.arg1;
					this.ElecNum.text = GameCoinUtil.ToQianFenHaoString(current.arg1);
				}
				else if (current.type == 2)
				{
					// Type 2 counts 1000 per unit toward the load, while its label shows the raw
					// amount: 500 of type 4 and 3 of type 2 give a load of 3,500.
					num += current.arg1 * 1000L;
					this.uraniumNum.text = GameCoinUtil.ToQianFenHaoString(current.arg1);
				}
			}
		}
		this.LoadNum.text = GameCoinUtil.ToQianFenHaoString(num) + " " + ExlDataMgr.GetText(4900);
	}

	public void Close()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
