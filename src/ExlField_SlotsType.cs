/// <summary>
/// Resolves column indexes for the table held in ExlDataMgr.Slots and reads display data for one
/// slot row at a time. Icon and background come back as raw cell text, show type and show info are
/// translated first, and support help is cast to int. A missing row gives the string "0" for the
/// text getters and -1 for support help.
/// </summary>
public class ExlField_SlotsType
{
	public static readonly int SlotsType;
	public static readonly int SlotsNum;
	public static readonly int ShowType;
	public static readonly int ShowInfo;
	public static readonly int SupportHelp;
	public static readonly int Icon;
	public static readonly int Background;

	static ExlField_SlotsType()
	{
        ExlData exlTable = ExlDataMgr.Slots;
		if (exlTable != null) {
			exlTable.GetFieldByName ("SlotsType", out SlotsType);
			exlTable.GetFieldByName ("SlotsNum", out SlotsNum);
			exlTable.GetFieldByName ("SlotsNum", out SlotsNum);
			exlTable.GetFieldByName ("ShowType", out ShowType);
			exlTable.GetFieldByName ("ShowInfo", out ShowInfo);
			exlTable.GetFieldByName ("SupportHelp", out SupportHelp);
			exlTable.GetFieldByName ("Icon", out Icon);
			exlTable.GetFieldByName ("Background", out Background);

		}
	}

	static public string GetSlotsIcon(int index)
	{
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
		if (null != row)
		{
			return row.GetRowField(Icon).ToString();
		}
		return "0";

	}

	static public string GetBackground(int index)
	{
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
		if (null != row)
		{
			return row.GetRowField(Background).ToString();
		}
		return "0";
		
	}

	static public string GetSlotsShowType(int index)
	{
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
		if (null != row)
		{
            // The cell text is passed to ExlDataMgr.GetTranslation, so what the ShowType column
            // stores is the input to translation, not the displayed string.
            return ExlDataMgr.GetTranslation(row.GetRowField(ShowType).ToString());
		}
		return "0";
	}

	static public string GetSlotsShowInfo(int index)
	{
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
		if (null != row)
		{
            return ExlDataMgr.GetTranslation(row.GetRowField(ShowInfo).ToString());
		}
		return "0";
	}

	static public int GetSlotsSupportHelp(int index)
	{
        ExlRow row = ExlDataMgr.Slots.GetRowById(index);
		if (null != row)
		{
			return (int)row.GetRowField(SupportHelp);
		}
		// A missing row returns -1 rather than 0.
		return -1;
	}
}
