/*
 * Resolves the EmpireQuest table's column indices once in a static constructor and provides three
 * lookups by quest id. GetGroup returns the group cell as an int. GetWeakGuideID picks one entry
 * from a '|'-separated WeakGuide list. GetReferralguide returns the Referralguide cell as text.
 * Each lookup has a fixed fallback for an id with no row: 0, 0 and "0".
 */
using System;

public class ExlField_EmpireQuest
{
	public static readonly int EmpireQuestID;
	public static readonly int Sort;
	public static readonly int EmpireQuestName;
	public static readonly int EmpireQuestDescription;
	public static readonly int EmpireQuestType;
	public static readonly int EmpireQuestGroup;
	public static readonly int Referralguide;
	public static readonly int QuestIcon;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int RewardGold;
	public static readonly int RewardEnergy;
	public static readonly int RewardOil;
	public static readonly int RewardUranium;
	public static readonly int RewardHeroXP;
	public static readonly int RewardPower;
	public static readonly int RewardItem;
	public static readonly int Num;
	
	public static readonly int EmpireQuestName2;
	public static readonly int Quest_Qua;
	public static readonly int WeakGuide;

	static ExlField_EmpireQuest()
	{
		ExlData _data = ExlDataMgr.EmpireQuest;
		
		 if(_data != null)
		 {
			// If ExlDataMgr.EmpireQuest is null, none of these run and every index stays 0.
			_data.GetFieldByName("EmpireQuestID" , out EmpireQuestID);
			_data.GetFieldByName("Sort" , out Sort);
			_data.GetFieldByName("EmpireQuestName" , out EmpireQuestName);
			_data.GetFieldByName("EmpireQuestDescription" , out EmpireQuestDescription);
			_data.GetFieldByName("EmpireQuestType" , out EmpireQuestType);
			_data.GetFieldByName("EmpireQuestGroup" , out EmpireQuestGroup);
			_data.GetFieldByName("Referralguide" , out Referralguide);
			_data.GetFieldByName("QuestIcon" , out QuestIcon);
			_data.GetFieldByName("Arg1" , out Arg1);
			_data.GetFieldByName("Arg2" , out Arg2);
			_data.GetFieldByName("Arg3" , out Arg3);
			_data.GetFieldByName("RewardGold" , out RewardGold);
			_data.GetFieldByName("RewardEnergy" , out RewardEnergy);
			_data.GetFieldByName("RewardOil" , out RewardOil);
			_data.GetFieldByName("RewardUranium" , out RewardUranium);
			_data.GetFieldByName("RewardHeroXP" , out RewardHeroXP);
			_data.GetFieldByName("RewardPower" , out RewardPower);
			_data.GetFieldByName("RewardItem" , out RewardItem);
			_data.GetFieldByName("Num" , out Num);
			_data.GetFieldByName("EmpireQuestName2" , out EmpireQuestName2);
			
			_data.GetFieldByName("Quest_Qua" , out Quest_Qua);
			_data.GetFieldByName("WeakGuide" , out WeakGuide);
		 }
	}

    public static int GetGroup(int id)
    {
        ExlRow _row = ExlDataMgr.EmpireQuest.GetRowById(id);

        if (_row != null)
        {
            // The cell must hold a boxed int for this unboxing cast; no row gives 0.
            return (int)_row.GetRowField(EmpireQuestGroup);
        }
        return 0;

    }
    public static int GetWeakGuideID(int id, int index = 0)
    {
        ExlRow _row = ExlDataMgr.EmpireQuest.GetRowById(id);

        if (_row != null)
        {
            string str = _row.GetRowField(WeakGuide).ToString();
            // WeakGuide holds ids separated by '|'. For example, "301|302" yields 301 for index 0,
            // 302 for index 1, and 0 for index 2 because the length test fails. A non-numeric
            // entry makes int.Parse throw.
            string[] s = str.Split('|');
            if (s.Length > index)
            {
                return int.Parse(s[index]);
            }
        }
        return 0;
    }

	public static string GetReferralguide(int id)
	{
		ExlRow _row = ExlDataMgr.EmpireQuest.GetRowById(id);

		if (_row != null)
		{
			// Returned as text, so the caller gets whatever the cell holds. The fallback is the
			// text "0", not null.
			return _row.GetRowField(Referralguide).ToString();
		}
		return "0";
	}
}
