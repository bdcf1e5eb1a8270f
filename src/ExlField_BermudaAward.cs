/*
 * Reads the BermudaAward table's column keys once and uses them to turn a row into five reward
 * tiers. Each tier pairs a target point value with a reward given as type, id and count. It also
 * finds the smallest power value listed in any row's PowerRange cell. Each tier becomes a nested
 * RewardInfoResult, which fetches a display name only for reward type 7. All numeric cells go
 * through ToString and then Parse, so a cell whose text is not a whole number throws.
 */
using System.Collections.Generic;

public class ExlField_BermudaAward
{
    public static readonly int ID;
    public static readonly int AreaStart;
    public static readonly int PowerRange;
    public static readonly int Target_1;
    public static readonly int Arg1_1;
    public static readonly int Arg1_2;
    public static readonly int Arg1_3;
    public static readonly int Target_2;
    public static readonly int Arg2_1;
    public static readonly int Arg2_2;
    public static readonly int Arg2_3;
    public static readonly int Target_3;
    public static readonly int Arg3_1;
    public static readonly int Arg3_2;
    public static readonly int Arg3_3;
    public static readonly int Target_4;
    public static readonly int Arg4_1;
    public static readonly int Arg4_2;
    public static readonly int Arg4_3;
    public static readonly int Target_5;
    public static readonly int Arg5_1;
    public static readonly int Arg5_2;
    public static readonly int Arg5_3;

    /// <summary>
    /// Runs once on first access; if ExlDataMgr.BermudaAward is null then, every key stays 0 for
    /// the rest of the run. Each Target_n is grouped with its three ArgN_ columns.
    /// </summary>
    static ExlField_BermudaAward()
    {
        ExlData temp = ExlDataMgr.BermudaAward;
        if (temp != null) {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("AreaStart", out AreaStart);
            temp.GetFieldByName("PowerRange", out PowerRange);

            temp.GetFieldByName("Target_1", out Target_1);
            temp.GetFieldByName("Arg1_1", out Arg1_1);
            temp.GetFieldByName("Arg1_2", out Arg1_2);
            temp.GetFieldByName("Arg1_3", out Arg1_3);

            temp.GetFieldByName("Target_2", out Target_2);
            temp.GetFieldByName("Arg2_1", out Arg2_1);
            temp.GetFieldByName("Arg2_2", out Arg2_2);
            temp.GetFieldByName("Arg2_3", out Arg2_3);

            temp.GetFieldByName("Target_3", out Target_3);
            temp.GetFieldByName("Arg3_1", out Arg3_1);
            temp.GetFieldByName("Arg3_2", out Arg3_2);
            temp.GetFieldByName("Arg3_3", out Arg3_3);

            temp.GetFieldByName("Target_4", out Target_4);
            temp.GetFieldByName("Arg4_1", out Arg4_1);
            temp.GetFieldByName("Arg4_2", out Arg4_2);
            temp.GetFieldByName("Arg4_3", out Arg4_3);

            temp.GetFieldByName("Target_5", out Target_5);
            temp.GetFieldByName("Arg5_1", out Arg5_1);
            temp.GetFieldByName("Arg5_2", out Arg5_2);
            temp.GetFieldByName("Arg5_3", out Arg5_3);
        }
    }

    /// <summary>
    /// Builds exactly five results in the order of tiers 1 to 5. Tier n takes targetPoint from
    /// Target_n, type from ArgN_1, id from ArgN_2 and num from ArgN_3. A null row, or a cell that
    /// does not parse, throws instead of yielding a partial list.
    /// </summary>
    public static List<RewardInfoResult> GetResultByRow(ExlRow row)
    {
        List<RewardInfoResult> resultList = new List<RewardInfoResult>(); ;
        RewardInfoResult startResult = new RewardInfoResult();
        startResult.targetPoint = long.Parse(row.GetRowField(Target_1).ToString());
        startResult.id = int.Parse(row.GetRowField(Arg1_2).ToString());
        startResult.num = int.Parse(row.GetRowField(Arg1_3).ToString());
        startResult.type = int.Parse(row.GetRowField(Arg1_1).ToString());
        // Levels count down as the tiers go up: tier 1 gets level 4 and tier 5 gets level 0, so
        // level equals 5 minus the tier number.
        startResult.level = 4;
        startResult.SetItemName();
        resultList.Add(startResult);

        startResult = new RewardInfoResult();
        startResult.targetPoint = long.Parse(row.GetRowField(Target_2).ToString());
        startResult.id = int.Parse(row.GetRowField(Arg2_2).ToString());
        startResult.num = int.Parse(row.GetRowField(Arg2_3).ToString());
        startResult.type = int.Parse(row.GetRowField(Arg2_1).ToString());
        startResult.level = 3;
        startResult.SetItemName();
        resultList.Add(startResult);

        startResult = new RewardInfoResult();
        startResult.targetPoint = long.Parse(row.GetRowField(Target_3).ToString());
        startResult.id = int.Parse(row.GetRowField(Arg3_2).ToString());
        startResult.num = int.Parse(row.GetRowField(Arg3_3).ToString());
        startResult.type = int.Parse(row.GetRowField(Arg3_1).ToString());
        startResult.level = 2;
        startResult.SetItemName();
        resultList.Add(startResult);

        startResult = new RewardInfoResult();
        startResult.targetPoint = long.Parse(row.GetRowField(Target_4).ToString());
        startResult.id = int.Parse(row.GetRowField(Arg4_2).ToString());
        startResult.num = int.Parse(row.GetRowField(Arg4_3).ToString());
        startResult.type = int.Parse(row.GetRowField(Arg4_1).ToString());
        startResult.level = 1;
        startResult.SetItemName();
        resultList.Add(startResult);

        startResult = new RewardInfoResult();
        startResult.targetPoint = long.Parse(row.GetRowField(Target_5).ToString());
        startResult.id = int.Parse(row.GetRowField(Arg5_2).ToString());
        startResult.num = int.Parse(row.GetRowField(Arg5_3).ToString());
        startResult.type = int.Parse(row.GetRowField(Arg5_1).ToString());
        startResult.level = 0;
        startResult.SetItemName();
        resultList.Add(startResult);

        return resultList;
    }

    /// <summary>
    /// One reward tier. nameStr stays empty unless SetItemName finds type 7.
    /// </summary>
    public class RewardInfoResult
    {
        public long targetPoint;
        public int num;
        public int id;
        public int level;
        public string nameStr = string.Empty;
        public int type;
        /// <summary>
        /// Fills nameStr only when type is 7; for any other type the name stays the empty string it
        /// was given.
        /// </summary>
        public void SetItemName()
        {
            if (type == 7) {
                nameStr = RewardText(type, id, num);
                nameStr = RewardText(type, id, num);
            }
        }

        /// <summary>
        /// Wraps the three values in a net_pb.PBReward message and asks
        /// RewardTools.GetRewardNameLab for its label. The int id widens to the long arg1.
        /// </summary>
        string RewardText(int type, long arg1, int arg2)
        {
            net_pb.PBReward temp = new net_pb.PBReward();
            temp.type = type;
            temp.arg1 = arg1;
            temp.arg2 = arg2;
            return RewardTools.GetRewardNameLab(temp);
        }
    }

    /// <summary>
    /// Collects every comma-separated number from every row's PowerRange, drops all -1 entries,
    /// sorts ascending and returns the first. For example, rows "100,500" and "-1,300" give
    /// [100,500,-1,300], then [100,300,500], and the result is 100. It returns -1 when nothing is
    /// left.
    /// </summary>
    public static long GetMinPower()
    {
        List<long> powerList = new List<long>();
        for (int i = 0; i < ExlDataMgr.BermudaAward.GetRowCount(); i++) {
            ExlRow temp = ExlDataMgr.BermudaAward.GetRowByIndex(i);
            // An empty cell or a piece with spaces or other text makes long.Parse throw, which
            // ends the whole scan.
            string[] powerArray = temp.GetRowField(PowerRange).ToString().Split(',');
            if (powerArray != null && powerArray.Length > 0) {
                for (int j = 0; j < powerArray.Length; j++) {
                    powerList.Add(long.Parse(powerArray[j]));
                }
            }
        }
        // Removes every -1 entry, not just the first, before the minimum is taken.
        powerList.RemoveAll(
            delegate(long item)
            {
                return item == -1;
            }
            );
        powerList.Sort(SortByNum); 
        if (powerList.Count > 0)
        {
            return powerList[0];
        }
        return -1;
    }

    /// <summary>
    /// Ascending comparison for List.Sort, so index 0 holds the smallest value.
    /// </summary>
    static int SortByNum(long a, long b)
    {
        return a.CompareTo(b);
    }
}
