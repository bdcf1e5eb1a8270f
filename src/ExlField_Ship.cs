/*
 * Resolves the Ship table's column handles once and wraps common row lookups: name, icon, type,
 * speed, load, square resource id and rank by ship id. It also has searches that scan every row by
 * type and rank. Id lookups return a sentinel, the string "null" or 0, when no row exists, and
 * GetShipNextLvId adds -1 for the top rank. The scans keep the last matching row. GetShipType
 * turns a type number into text from ExlDataMgr.GetText, and setTypeColor picks one of three
 * colours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Several field names differ from the column headers they are read from, so changing a header
/// means editing the string in the constructor.
/// </summary>
public class ExlField_Ship
{
	public static readonly int ShipId;
	public static readonly int ShipName;
	public static readonly int ShipDetail;
	public static readonly int ShipCountry;
	public static readonly int ShipWeaponID;
	public static readonly int ShipType;
	public static readonly int ShipTypeName;
	public static readonly int ShipRank;
	public static readonly int RestrainB;
	public static readonly int RestrainC;
	public static readonly int RestrainD;
	public static readonly int NeedSkill;
	public static readonly int NeedOil;
	public static readonly int NeedEnergy;
	public static readonly int NeedUranium;
	public static readonly int HealOil;
	public static readonly int HealEnergy;
	public static readonly int HealUranium;
	public static readonly int CVPHealTime;
	public static readonly int CVPHealOil;
	public static readonly int CVPHealEnergy;
	public static readonly int CVPHealUranium;
	public static readonly int MakeShipSpeed;
	public static readonly int Power;
	public static readonly int Attack;
	public static readonly int Defense;
	public static readonly int Health;
	public static readonly int Speed;
	public static readonly int Load;
	public static readonly int SquareResId;
	public static readonly int Res;
	public static readonly int HealTime;
	public static readonly int Attack_Max;
	public static readonly int Defense_Max;
	public static readonly int Health_Max;
	public static readonly int Speed_Max;
	public static readonly int Load_Max;
	public static readonly int AnimResMaked;
	public static readonly int AnimResArgs;
	
	static ExlField_Ship()
	{
		ExlData _data = ExlDataMgr.Ship;
		
		if (_data != null)
		{
			// The ShipId field reads the header ShipID. Likewise WeaponID, TypeName, the CVP
			// columns and SquareRes below are read under names that differ from their fields.
			_data.GetFieldByName("ShipID", out ExlField_Ship.ShipId);
			_data.GetFieldByName("ShipName", out ExlField_Ship.ShipName);
			_data.GetFieldByName("ShipDetail", out ExlField_Ship.ShipDetail);
			_data.GetFieldByName("ShipCountry", out ExlField_Ship.ShipCountry);
			_data.GetFieldByName("WeaponID", out ExlField_Ship.ShipWeaponID);
			_data.GetFieldByName("ShipType", out ExlField_Ship.ShipType);
			_data.GetFieldByName("TypeName", out ExlField_Ship.ShipTypeName);
			_data.GetFieldByName("ShipRank", out ExlField_Ship.ShipRank);
			_data.GetFieldByName("RestrainB", out ExlField_Ship.RestrainB);
			_data.GetFieldByName("RestrainC", out ExlField_Ship.RestrainC);
			_data.GetFieldByName("RestrainD", out ExlField_Ship.RestrainD);
			_data.GetFieldByName("NeedSkill", out ExlField_Ship.NeedSkill);
			_data.GetFieldByName("NeedOil", out ExlField_Ship.NeedOil);
			_data.GetFieldByName("NeedEnergy", out ExlField_Ship.NeedEnergy);
			_data.GetFieldByName("NeedUranium", out ExlField_Ship.NeedUranium);
			_data.GetFieldByName("HealOil", out ExlField_Ship.HealOil);
			_data.GetFieldByName("HealEnergy", out ExlField_Ship.HealEnergy);
			_data.GetFieldByName("HealUranium", out ExlField_Ship.HealUranium);
			_data.GetFieldByName("CVPTime", out ExlField_Ship.CVPHealTime);
			_data.GetFieldByName("CVPOil", out ExlField_Ship.CVPHealOil);
			_data.GetFieldByName("CVPEnergy", out ExlField_Ship.CVPHealEnergy);
			_data.GetFieldByName("CVPUranium", out ExlField_Ship.CVPHealUranium);
			_data.GetFieldByName("MakeShipSpeed", out ExlField_Ship.MakeShipSpeed);
			_data.GetFieldByName("Power", out ExlField_Ship.Power);
			_data.GetFieldByName("Attack", out ExlField_Ship.Attack);
			_data.GetFieldByName("Defense", out ExlField_Ship.Defense);
			_data.GetFieldByName("Health", out ExlField_Ship.Health);
			_data.GetFieldByName("Speed", out ExlField_Ship.Speed);
			_data.GetFieldByName("Load", out ExlField_Ship.Load);
			_data.GetFieldByName("SquareRes", out ExlField_Ship.SquareResId);
			_data.GetFieldByName("Res", out ExlField_Ship.Res);
			_data.GetFieldByName("HealTime", out ExlField_Ship.HealTime);
			_data.GetFieldByName("Attack_Max", out ExlField_Ship.Attack_Max);
			_data.GetFieldByName("Defense_Max", out ExlField_Ship.Defense_Max);
			_data.GetFieldByName("Health_Max", out ExlField_Ship.Health_Max);
			_data.GetFieldByName("Speed_Max", out ExlField_Ship.Speed_Max);
			_data.GetFieldByName("Load_Max", out ExlField_Ship.Load_Max);
			_data.GetFieldByName("AnimResMaked", out ExlField_Ship.AnimResMaked);
			_data.GetFieldByName("AnimResArgs", out ExlField_Ship.AnimResArgs);
		}
	}

	/// <summary>
	/// Returns the translation of the ShipName cell, or the literal text "null" when no row has
	/// this id.
	/// </summary>
	public static string GetShipName(int Shipid)
	{
		ExlRow row = ExlDataMgr.Ship.GetRowById(Shipid);
		if(row != null)
		{
			return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Ship.ShipName).ToString());
		}
		else
		{
			return "null";
		}
	}

	/// <summary>
	/// Returns the Res cell untranslated; a missing ship also gives the text "null".
	/// </summary>
	public static string GetShipIcon(int shipId)
	{
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			return row.GetRowField(ExlField_Ship.Res).ToString();
		}
		else
		{
			return "null";
		}
	}
	/// <summary>
	/// Based on type of boats
	/// </summary>
	/// <param name="shipId"></param>
	/// <returns>1:DD 2:CL 3:BB 4:CV 5:SS</returns>
	public static int GetShipTypeInt(int shipId)
	{
		// 0 marks a missing row here, outside the 1 to 5 range listed above.
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			return (int)row.GetRowField(ExlField_Ship.ShipType);
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// The speed and load getters return the cell cast to int, with 0 for a missing ship, which
	/// cannot be told apart from a stored 0.
	/// </summary>
	public static int GetShipSpeed(int shipId)
	{
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			return (int)row.GetRowField(ExlField_Ship.Speed);
		}
		else
		{
			return 0;
		}
	}

	public static int GetShipLoad(int shipId)
	{
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			return (int)row.GetRowField(ExlField_Ship.Load);
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Maps types 1 to 5 to text ids 1137 to 1141 in order. Any other value, including the 0 that
	/// GetShipTypeInt gives for a missing ship, returns the text "null". The assignment inside each
	/// return only matters for the default branch.
	/// </summary>
	public static string GetShipType(int Type)
	{
		string str = "null";
		switch (Type)
		{
			case 1:
				return str = ExlDataMgr.GetText(1137);
			case 2:
				return str = ExlDataMgr.GetText(1138);
			case 3:
				return str = ExlDataMgr.GetText(1139);
			case 4:
				return str = ExlDataMgr.GetText(1140);
			case 5:
				return str = ExlDataMgr.GetText(1141);
			default:
				return str;
		}
	}
	/// <summary>
	/// 通过BoatRank与BoatType查询下一个ID,如果已达最高阶段，返回-1
	/// </summary>
	/// <param name="rank"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	public static int GetShipNextLvId(int rank,int type)
	{
		// Starts at 0, which is returned when no row has this type, even for rank 5 or above, so 0
		// and -1 mean different things.
		int ShipID = 0;
		// Every row is visited with no early exit, so when several rows of the type have rank + 1,
		// the last one in table order wins.
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
		{
			var row = ExlDataMgr.Ship.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_Ship.ShipType) == type)
			{
				// Ranks of 5 or above count as the top, and any row of the type then sets -1.
				// Example: type 2 with rank 3 returns the ShipId of a type-2 row with rank 4, or 0
				// if there is none. Type 2 with rank 5 returns -1 if any type-2 row exists.
				if (rank < 5)
				{
					if ((int)row.GetRowField(ExlField_Ship.ShipRank) == rank + 1)
					{
						ShipID = (int)row.GetRowField(ExlField_Ship.ShipId);
					}
				}
				else
				{
					ShipID = -1;
				}
			}
		}
		return ShipID;
	}
	/// <summary>
	/// 根据阶级与种类获取唯一ID
	/// </summary>
	/// <param name="type"></param>
	/// <param name="rank"></param>
	/// <returns></returns>
	public static int GetIdByTypeRank(int type,int rank)
	{
		// Scans all rows like GetShipNextLvId; the last row matching both type and rank wins, and
		// 0 means none matched.
		int ShipID = 0;
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
		{
			var row = ExlDataMgr.Ship.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_Ship.ShipType) == type && (int)row.GetRowField(ExlField_Ship.ShipRank) == rank)
			{
				ShipID = (int)row.GetRowField(ExlField_Ship.ShipId);
			}
		}
		return ShipID;
	}
	public static List<int> GetIdByType(int type)
	{
		// Collects the ShipId of every row of the type in table order; an unknown type gives an
		// empty list.
		List<int> ShipID = new List<int>();
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
		{
			var row = ExlDataMgr.Ship.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_Ship.ShipType) == type)
			{
				ShipID.Add((int)row.GetRowField(ExlField_Ship.ShipId));
			}
		}
		return ShipID;
	}
	public static int GetSquareResId(int shipId)
	{
		int res = 0;
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			// The cell is turned into text and parsed, so int.Parse throws if the SquareRes value
			// is not a whole number; a missing row returns 0.
			res = int.Parse(row.GetRowField(ExlField_Ship.SquareResId).ToString());
		}
		return res;
	}

	/// <summary>
	/// Type 1 and type 2 get their own colours, and every other value, including 0 and negatives,
	/// gets the third. Each branch assigns, so the white start value is never returned. The
	/// three-argument Color constructor sets alpha to 1.
	/// </summary>
	public static Color setTypeColor(int type)
	{
		Color color = Color.white;
		if (type == 1)
		{
			color = new Color(0.91764706f, 0.30980393f, 0.28235295f);
		}
		else if (type == 2)
		{
			color = new Color(0.3254902f, 0.7882353f, 0.28235295f);
		}
		else
		{
			color = new Color(0.8862745f, 0.7607843f, 0.38039216f);
		}
		return color;
	}

	/// <summary>
	/// 通过ShipId获取等级Rank
	/// </summary>
	/// <param name="shipId"></param>
	/// <returns></returns>
	public static int GetShipRank(int shipId)
	{
		int shiprank = 0;
		ExlRow row = ExlDataMgr.Ship.GetRowById(shipId);
		if (row != null)
		{
			// Parsed from text like GetSquareResId, so a non-numeric rank throws; a missing ship
			// returns 0.
			shiprank = int.Parse(row.GetRowField(ExlField_Ship.ShipRank).ToString());
		}
		return shiprank;
	}
}
