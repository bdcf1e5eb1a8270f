/*
 * Resolves the CitySpace table's column indices once and offers three row lookups. One scans for
 * the first row whose BuildingId matches. One parses a click-effect id. One turns a two-part
 * position offset into a Vector3.
 */
using System;
using UnityEngine;

public class ExlField_CitySpace
{
	public static readonly int ID;
	public static readonly int SpaceType;
	public static readonly int BuildingId;
	public static readonly int CoordinateX;
	public static readonly int CoordinateY;
	public static readonly int BuildingTextPos;
	public static readonly int BuildingTimePos;
	public static readonly int NeedBuildingId;
	public static readonly int NeedBuildingLv;
	public static readonly int NeedQuest;
	public static readonly int Depth;
	public static readonly int AnimIds;
	public static readonly int ClickEffectId;
	public static readonly int PosDeviation;

	static ExlField_CitySpace()
	{
		ExlData _data = ExlDataMgr.CitySpace;
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ID);
			_data.GetFieldByName("SpaceType", out SpaceType);
			_data.GetFieldByName("BuildingId", out BuildingId);
			_data.GetFieldByName("CoordinateX", out CoordinateX);
			_data.GetFieldByName("CoordinateY", out CoordinateY);
			_data.GetFieldByName("BuildingTextPos", out BuildingTextPos);
			_data.GetFieldByName("BuildingTimePos", out BuildingTimePos);
			_data.GetFieldByName("NeedBuildingId", out NeedBuildingId);
			_data.GetFieldByName("NeedBuildinglv", out NeedBuildingLv);
			_data.GetFieldByName("NeedQuest", out NeedQuest);
			_data.GetFieldByName("Depth", out Depth);
			_data.GetFieldByName("AnimIds", out AnimIds);
			// The column read here is named ClickEffect, while the field is named ClickEffectId.
			_data.GetFieldByName("ClickEffect", out ClickEffectId);
			_data.GetFieldByName("PosDeviation", out PosDeviation);
		}
	}

	/// <summary>
	/// Walks rows by index from 0 upward and returns the first whose BuildingId cell equals type.
	/// </summary>
	public static ExlRow GetLineByBuildingType(int type)
	{
		ExlRow temp = null;
		for (int i = 0; i < ExlDataMgr.CitySpace.GetRowCount(); i++)
		{
			temp = ExlDataMgr.CitySpace.GetRowByIndex(i);
			// The second test means a type of -1 never matches, even when rows hold -1.
			if ((int)temp.GetRowField(BuildingId) == type && (int)temp.GetRowField(BuildingId) != -1)
			{
				return temp;
			}
		}
		// With no match, or an empty table, this returns null.
		return null;
	}
	
	public static int GetClickEffectId(int buildId)
	{
		ExlRow temp = ExlDataMgr.CitySpace.GetRowById(buildId);
		if (temp != null)
		{
			// Parsing the cell's string form accepts either an int or numeric text. Non-numeric
			// text throws FormatException, while an id with no row returns 0.
			return int.Parse( temp.GetRowField(ClickEffectId).ToString());
		}
		return 0;
	}
	
	public static Vector3 GetV3ForCanUnlockEffect(int buildId)
	{
		ExlRow temp = ExlDataMgr.CitySpace.GetRowById(buildId);
		if (temp != null)
		{
			// Expects text such as "1.5,-2", which becomes (1.5, -2, 0). Any other number of
			// comma-separated parts, or an id with no row, gives Vector3.zero. A non-numeric part
			// throws from float.Parse.
			string str = temp.GetRowField(PosDeviation).ToString();
			string[] strs= str.Split(',');
			if (strs.Length == 2)
			{
				return new Vector3(float.Parse(strs[0]), float.Parse(strs[1]),0);
			}
		}
		return Vector3.zero;
	}
}
