/*
 * Resolves the PushGroup, GroupName and GroupTip column handles of the PushType table once, in the
 * static constructor. The class derives from MonoBehaviour, but all of its members are static.
 */
using UnityEngine;

public class ExlField_PushType : MonoBehaviour
{
	public static readonly int PushGroup;
	public static readonly int GroupName;
	public static readonly int GroupTip;
	
	static ExlField_PushType()
	{
		ExlData _data = ExlDataMgr.PushType;
		
		if (_data != null)
		{
			_data.GetFieldByName("PushGroup", out ExlField_PushType.PushGroup);
			_data.GetFieldByName("GroupName", out ExlField_PushType.GroupName);
			_data.GetFieldByName("GroupTip", out ExlField_PushType.GroupTip);
		}
	}
}
