/*
 * Resolves column indexes for the Troop table and reads troop data by row id, returning 0 or the
 * string "null" for a missing row. Type names come from fixed text ids rather than from the table.
 * GetTroopNextId finds the following troop by reading the row at id + 1 unless the current rank
 * ends the chain.
 */
using System;

public class ExlField_Troop
{
	public static readonly int TroopID;
	public static readonly int TroopName;
	public static readonly int TroopType;
	public static readonly int TroopTypeName;      
	public static readonly int RestrainInfantry;
	public static readonly int RestrainRanger;
	public static readonly int RestrainCavalry;
	public static readonly int RestrainSiege;
	public static readonly int RestrainDefanse;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int NeedSilver;
	public static readonly int Upkeep;
	public static readonly int Power;
	public static readonly int Load;
	public static readonly int Attack;
	public static readonly int Defense;
	public static readonly int Health;
	public static readonly int TrainingSpeed;
	public static readonly int Speed;
	public static readonly int HealTime;
	public static readonly int Res;
	public static readonly int TroopRank;
	public static readonly int BoostsShow;


	static ExlField_Troop()
	{
        ExlData exlTable = ExlDataMgr.Troop;
		if (exlTable != null) {
			exlTable.GetFieldByName ("TroopID", out TroopID);
			exlTable.GetFieldByName ("TroopName", out TroopName);
			exlTable.GetFieldByName ("TroopTypeName", out TroopTypeName);
			exlTable.GetFieldByName ("RestrainInfantry", out RestrainInfantry);
			exlTable.GetFieldByName ("RestrainRanger", out RestrainRanger);
			exlTable.GetFieldByName ("RestrainCavalry", out RestrainCavalry);
			exlTable.GetFieldByName ("RestrainSiege", out RestrainSiege);
			exlTable.GetFieldByName ("RestrainDefanse", out RestrainDefanse);
			exlTable.GetFieldByName ("TroopType", out TroopType);
			exlTable.GetFieldByName ("NeedStone", out NeedStone);
			exlTable.GetFieldByName ("NeedWood", out NeedWood);
			exlTable.GetFieldByName ("NeedOre", out NeedOre);
			exlTable.GetFieldByName ("NeedFood", out NeedFood);
			exlTable.GetFieldByName ("NeedSilver", out NeedSilver);
			exlTable.GetFieldByName ("Upkeep", out Upkeep);
			exlTable.GetFieldByName ("Power", out Power);
			exlTable.GetFieldByName ("Load", out Load);
			exlTable.GetFieldByName ("Attack", out Attack);
			exlTable.GetFieldByName ("Defense", out Defense);
			exlTable.GetFieldByName ("Health", out Health);
			exlTable.GetFieldByName ("TrainingSpeed", out TrainingSpeed);
			exlTable.GetFieldByName ("Speed", out Speed);
			exlTable.GetFieldByName ("HealTime", out HealTime);
			exlTable.GetFieldByName ("Res", out Res);
			exlTable.GetFieldByName ("TroopRank", out TroopRank);
			exlTable.GetFieldByName ("BoostsShow", out BoostsShow);
		}
	}

	static public int GetUpkeep(int TroopId)
	{
        ExlRow row = ExlDataMgr.Troop.GetRowById(TroopId);
		if (null != row)
		{
			return (int)row.GetRowField(Upkeep);
		}
		return 0;
	}

	static public string GetTroopName(int TroopId)
	{
        ExlRow row = ExlDataMgr.Troop.GetRowById(TroopId);
		if (null != row)
		{
			return row.GetRowField(TroopName).ToString();
		}
		return "null";
	}

	static public string GetTroopIcon(int TroopId)
	{
        ExlRow row = ExlDataMgr.Troop.GetRowById(TroopId);
		if (null != row)
		{
			return row.GetRowField(Res).ToString();
		}
		return "null";
	}

	/// <summary>
	/// Types 1 to 5 map in order onto text ids 1137 to 1141, fetched through ExlDataMgr.GetText;
	/// any other type returns the string "null".
	/// </summary>
	static public string GetTroopsType(int Type){
		string name = "null";
		int index = Type;
		switch(index){
		case 1:
			return name = ExlDataMgr.GetText(1137);
		case 2:
			return name = ExlDataMgr.GetText(1138);
		case 3:
			return name = ExlDataMgr.GetText(1139);
		case 4:
			return name = ExlDataMgr.GetText(1140);
		case 5:
			return name = ExlDataMgr.GetText(1141);
		default:
			return name;
		}
	}

	/// <summary>
	/// Returns the next troop's id, or a marker. It returns -1 when the troop's TroopRank is 5, 10
	/// or 15, and 0 when its TroopType differs from type or no row id + 1 exists. The type check
	/// reads the cell through GetField by column name instead of through the resolved TroopType
	/// index.
	/// </summary>
	static public int GetTroopNextId(int id, int type)
	{
		int nextId = 0;
		int rank = 0;

		if (int.Parse (ExlDataMgr.Troop.GetField (id, "TroopType").ToString ()) == type) {
            ExlRow row = ExlDataMgr.Troop.GetRowById(id);
			rank = int.Parse(row.GetRowField (TroopRank).ToString ());

			switch (rank) {
			case 5:
                nextId = -1;
				break;
			case 10:
                nextId = -1;
				break;
			case 15:
                nextId = -1;
				break;
			default:
				// Example: for id 1003 with a matching type and rank 3, this looks up row 1004 and
				// returns that row's TroopID; at rank 5 it would have returned -1 instead.
				ExlRow row1 = ExlDataMgr.Troop.GetRowById(id + 1);
				if (row1 != null)
				{
					nextId = int.Parse(row1.GetRowField (TroopID).ToString ());
				}
				break;
			}

			
		}
		return nextId;			
	}
}
