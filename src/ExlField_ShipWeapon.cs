/// <summary>
/// Resolves the ShipWeapon table's column handles once, in the static constructor, and offers no
/// lookups of its own. A row holds a weapon id, a WeaponQua value, an unlock id, a resource, five
/// attribute id and Num pairs, and a way-to-get column. A null table leaves every handle at 0.
/// </summary>
public class ExlField_ShipWeapon
{
	public static readonly int WeaponID;
	public static readonly int WeaponQua;
	public static readonly int WeaponUnlockId;
	public static readonly int Res;
	public static readonly int AttributeId_1;
	public static readonly int AttributeNum_1;
	public static readonly int AttributeId_2;
	public static readonly int AttributeNum_2;
	public static readonly int AttributeId_3;
	public static readonly int AttributeNum_3;
	public static readonly int AttributeId_4;
	public static readonly int AttributeNum_4;
	public static readonly int AttributeId_5;
	public static readonly int AttributeNum_5;
	public static readonly int WayToGet;
	
	static ExlField_ShipWeapon()
	{
		ExlData _data = ExlDataMgr.ShipWeapon;
		
		if (_data != null)
		{
			_data.GetFieldByName("WeaponID", out ExlField_ShipWeapon.WeaponID);
			_data.GetFieldByName("WeaponQua", out ExlField_ShipWeapon.WeaponQua);
			// Several headers differ from the fields they fill. UnlockID goes to WeaponUnlockId,
			// Num_1 to Num_5 go to AttributeNum_1 to AttributeNum_5, and Waytoget goes to
			// WayToGet. Match the string, not the field, to the table.
			_data.GetFieldByName("UnlockID", out ExlField_ShipWeapon.WeaponUnlockId);
			_data.GetFieldByName("Res", out ExlField_ShipWeapon.Res);
			// Each AttributeId_n pairs with AttributeNum_n by suffix, so keep the two in step when
			// adding or removing a pair.
			_data.GetFieldByName("AttributeID_1", out ExlField_ShipWeapon.AttributeId_1);
			_data.GetFieldByName("Num_1", out ExlField_ShipWeapon.AttributeNum_1);
			_data.GetFieldByName("AttributeID_2", out ExlField_ShipWeapon.AttributeId_2);
			_data.GetFieldByName("Num_2", out ExlField_ShipWeapon.AttributeNum_2);
			_data.GetFieldByName("AttributeID_3", out ExlField_ShipWeapon.AttributeId_3);
			_data.GetFieldByName("Num_3", out ExlField_ShipWeapon.AttributeNum_3);
			_data.GetFieldByName("AttributeID_4", out ExlField_ShipWeapon.AttributeId_4);
			_data.GetFieldByName("Num_4", out ExlField_ShipWeapon.AttributeNum_4);
			_data.GetFieldByName("AttributeID_5", out ExlField_ShipWeapon.AttributeId_5);
			_data.GetFieldByName("Num_5", out ExlField_ShipWeapon.AttributeNum_5);
			_data.GetFieldByName("Waytoget", out ExlField_ShipWeapon.WayToGet);
		}
	}
}
