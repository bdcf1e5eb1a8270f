/*
 * Resolves the RoleBoosts column handles once and looks up a boost's translated name or its value
 * type by row id. Both lookups return a sentinel instead of throwing when the id has no row.
 */
using System;


public class ExlField_RoleBoosts
{
	public static readonly int ID;
	public static readonly int BoostsName;
	public static readonly int If_Show;
	public static readonly int BoostType;
	public static readonly int BoostTypeName;
	public static readonly int ValueType;
	public static readonly int BattleType;
	public static readonly int AttributeID;
	
	static ExlField_RoleBoosts()
	{
		ExlData _data = ExlDataMgr.RoleBoosts;

		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_RoleBoosts.ID);
			_data.GetFieldByName("BoostsName", out ExlField_RoleBoosts.BoostsName);
			_data.GetFieldByName("If_Show", out ExlField_RoleBoosts.If_Show);
			_data.GetFieldByName("BoostType", out ExlField_RoleBoosts.BoostType);
			_data.GetFieldByName("BoostTypeName", out ExlField_RoleBoosts.BoostTypeName);
			_data.GetFieldByName("ValueType", out ExlField_RoleBoosts.ValueType);
			_data.GetFieldByName("BattleType", out ExlField_RoleBoosts.BattleType);
			_data.GetFieldByName("AttributeID", out ExlField_RoleBoosts.AttributeID);
		}
	}

	/// <summary>
	/// Passes the text of the BoostsName cell through ExlDataMgr.GetTranslation, so the result is
	/// the translation of what is stored.
	/// </summary>
	public static string GetBoostsName(int id)
	{
		ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(id);
		if (row != null)
		{
			return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
		}
		else
		{
			// A missing row yields the four-letter string "null", not a null reference, so a null
			// check by the caller will not catch it.
			return "null";
		}
	}

	public static int GetValueType(int id)
	{
		ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(id);
		if (row != null)
		{
			return (int)row.GetRowField(ExlField_RoleBoosts.ValueType);
		}
		else
		{
			// -1 marks a missing row, which keeps it apart from a stored ValueType of 0.
			return -1;
		}
	}
}
