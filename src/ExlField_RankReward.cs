/*
 * Resolves the RankReward column handles once and finds the reward row for a ranking type and rank
 * position. Each row carries three reward argument groups of three values each. It also has a
 * RankingRange text that the lookup parses into inclusive bounds.
 */
using System;


public class ExlField_RankReward
{
	public static readonly int ID;
	public static readonly int Object;
	public static readonly int RankingRange;
	public static readonly int RewardGift;
	public static readonly int RewardArg1_1;
	public static readonly int RewardArg1_2;
	public static readonly int RewardArg1_3;
	public static readonly int RewardArg2_1;
	public static readonly int RewardArg2_2;
	public static readonly int RewardArg2_3;
	public static readonly int RewardArg3_1;
	public static readonly int RewardArg3_2;
	public static readonly int RewardArg3_3;
	
	static ExlField_RankReward()
	{
		ExlData _data = ExlDataMgr.RankReward;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_RankReward.ID);
			_data.GetFieldByName("Object", out ExlField_RankReward.Object);
			_data.GetFieldByName("RankingRange", out ExlField_RankReward.RankingRange);
			_data.GetFieldByName("RewardGift", out ExlField_RankReward.RewardGift);
			_data.GetFieldByName("RewardArg1_1", out ExlField_RankReward.RewardArg1_1);
			_data.GetFieldByName("RewardArg1_2", out ExlField_RankReward.RewardArg1_2);
			_data.GetFieldByName("RewardArg1_3", out ExlField_RankReward.RewardArg1_3);
			_data.GetFieldByName("RewardArg2_1", out ExlField_RankReward.RewardArg2_1);
			_data.GetFieldByName("RewardArg2_2", out ExlField_RankReward.RewardArg2_2);
			_data.GetFieldByName("RewardArg2_3", out ExlField_RankReward.RewardArg2_3);
			_data.GetFieldByName("RewardArg3_1", out ExlField_RankReward.RewardArg3_1);
			_data.GetFieldByName("RewardArg3_2", out ExlField_RankReward.RewardArg3_2);
			_data.GetFieldByName("RewardArg3_3", out ExlField_RankReward.RewardArg3_3);
		}
	}
	
	/// <summary>
	/// Returns the first row, in table order, whose Object column equals type and whose range
	/// contains rank. For range text "11,20", ranks 11 through 20 match and 21 does not.
	/// </summary>
	public static ExlRow GetActivityRankRewardLine(int type, int rank)
	{
		for (int i = 0; i < ExlDataMgr.RankReward.GetRowCount(); i++)
		{
			var rankInfo = ExlDataMgr.RankReward.GetRowByIndex(i);
			int rankType = (int)rankInfo.GetRowField(Object);
			// RankingRange must be text of the form min,max. The split runs for every row, but the
			// bounds are parsed only after the type matches, because && short-circuits. A part
			// that is not a number, or a missing comma, throws instead of skipping the row.
			var range = rankInfo.GetRowField(RankingRange).ToString().Split(',');
			if (rankType == type && rank >= int.Parse(range[0]) && rank <= int.Parse(range[1]))
			{
				return rankInfo;
			}
		}

		// Null means no row covers this type and rank.
		return null;
	}
}
