/*
 * Resolves the game config table's Type and Arg1 to Arg4 column indexes and returns a config row's
 * arguments as text, keyed by row id. The rule helpers below fetch a fixed row, split its argument
 * text on '|' and parse the pieces. A missing row makes each GetArg method return the string
 * "null", which the helpers either test for or pass to the parser.
 */
using UnityEngine;

public class ExlField_GameConfig 
{
	public static readonly  int 	Type;
    public static readonly  int 	Arg1;
    public static readonly  int 	Arg2;
    public static readonly  int 	Arg3;
    public static readonly  int 	Arg4;

	static ExlField_GameConfig()
	{
		ExlData data = ExlDataMgr.GameConfig;
		if (data != null)
		{
			data.GetFieldByName ( "Type", out  Type );
			data.GetFieldByName ( "Arg1", out  Arg1 );
			data.GetFieldByName ( "Arg2", out  Arg2 );
			data.GetFieldByName ( "Arg3", out  Arg3 );
			data.GetFieldByName ( "Arg4", out  Arg4 );
		}
	}

    /// <summary>
    /// The argument cell is returned through ToString, whatever type it is stored as.
    /// </summary>
    public static string GetArg1(int Type)
    {
        ExlRow row = ExlDataMgr.GameConfig.GetRowById(Type);
        if (row != null)
        {
            return row.GetRowField(Arg1).ToString();
        }
        return "null";
    }
    public static string GetArg2(int Type)
    {
        ExlRow row = ExlDataMgr.GameConfig.GetRowById(Type);
        if (row != null)
        {
            return row.GetRowField(Arg2).ToString();
        }
        return "null";
    }

    public static string GetArg3(int Type)
    {
        ExlRow row = ExlDataMgr.GameConfig.GetRowById(Type);
        if (row != null)
        {
            return row.GetRowField(Arg3).ToString();
        }
        return "null";
    }

    public static string GetArg4(int Type)
    {
        ExlRow row = ExlDataMgr.GameConfig.GetRowById(Type);
        if (row != null)
        {
            return row.GetRowField(Arg4).ToString();
        }
        return "null";
    }


    public static bool CanKickOut(int lefttime, long power)
    {
        GUIDebugger.AddDebugString("离线时间：" + lefttime + " 战力：" + power);
        string str1 = GetArg1(127);
        string str2 = GetArg2(127);
        // If row 127 is missing, the text "null" reaches int.Parse, which throws a
        // FormatException.
        string[] lefttimeArray = str1.Split('|');
        string[] powerArray = str2.Split('|');
        // Row 127 pairs offline-time bound i in Arg1 with power limit i in Arg2. Entry i covers
        // times from bound i to bound i+1 inclusive and kicks when power is under limit i; the
        // last bound kicks at or above it regardless of power. With "0|10|20" and "100|200|300",
        // time 15 with power 150 returns true, with power 250 false; time 25 returns true.
        for (int i = 0; i < lefttimeArray.Length; ++i)
        {
            if (i < powerArray.Length)
            {
                if (i + 1 < lefttimeArray.Length)
                {
                    if (lefttime >= int.Parse(lefttimeArray[i]) && lefttime <= int.Parse(lefttimeArray[i + 1]))
                    {
                        if (power < long.Parse(powerArray[i]))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (lefttime >= int.Parse(lefttimeArray[i]))
                    {
                        return true;
                    }
                }
            }

        }
        return false;
    }


    /// <summary>
    /// Row 128's Arg1 is a '|'-separated id list. An entry that fails to parse counts as 0, so
    /// "12|x|30" gives 12, 0 and 30. Id 0 also matches when the row is missing and the text is
    /// "null".
    /// </summary>
    public static bool IsNotInFinishQuest(int id)
    {
        string str = GetArg1(128);
        string[] idArray = str.Split('|');
        for (int i = 0; i < idArray.Length; ++i)
        {
            int identity = 0;
            try
            {
                identity = int.Parse(idArray[i]);
            }catch{}
            if (id == identity)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The same test, applied to Arg2 of row 128.
    /// </summary>
    public static bool IsNotAutoFinishQuest(int id)
    {
        string str = GetArg2(128);
        string[] idArray = str.Split('|');
        for (int i = 0; i < idArray.Length; ++i)
        {
            int identity = 0;
            try
            {
                identity = int.Parse(idArray[i]);
            }catch{}
            if (id == identity)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Row 132's Arg1 holds '|'-separated entries, each an inclusive "lo,hi" level range or a
    /// single level, and the 1-based position of the first match is returned. With "1,10|11,20|21",
    /// level 15 gives 2 and level 21 gives 3; level 30 falls through to 5, as does a missing row.
    /// </summary>
    public static int GetWantedPirateCount(int lv)
    {
        string str = GetArg1(132);
        if (str != "null")
        {
            string[] stringArray = str.Split('|');
            for (int i = 0; i < stringArray.Length; ++i)
            {
                string[] lvArray = stringArray[i].Split(',');
                if (lvArray.Length == 2)
                {
                    if (lv >= int.Parse(lvArray[0]) && lv <= int.Parse(lvArray[1]))
                    {
                        return i + 1;
                    }
                }
                else if (lvArray.Length == 1)
                {
                    if (lv == int.Parse(lvArray[0]))
                    {
                        return i + 1;
                    }
                }
            }
        }
        return 5;
    }

}
