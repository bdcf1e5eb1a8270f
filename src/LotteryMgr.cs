using System.Collections.Generic;
using net_pb;

/// <summary>
/// 抽奖(许愿转盘)管理: 服务器发来的转盘格子和宝箱
/// </summary>
public class LotteryMgr
{
	//转盘的格子
	public List<S2CTunTable> LotteryList = new List<S2CTunTable>();
	//转盘的宝箱
	public List<S2CTurnChest> LotteryBoxList = new List<S2CTurnChest>();

	/// <summary>
	/// 转盘信息返回 (S2C_WISH_TUNTABLE_INFO)
	/// </summary>
	public void SetLotteryInfo(S2CTunTables info)
	{
		LotteryList = info.tunTable;
		Game.S2CLotteryInfo();
	}

	/// <summary>
	/// 宝箱信息返回 (S2C_WISH_BOX_INFO)
	/// </summary>
	public void SetLotteryBoxInfo(S2CTurnChests info)
	{
		LotteryBoxList = info.turnChest;
		Game.S2CLotteryBoxInfo();
	}
}
