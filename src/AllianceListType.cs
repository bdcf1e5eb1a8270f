/// <summary>
/// Five alliance list kinds, numbered 0 to 4, from the plain list to the un-black list.
/// </summary>
public enum AllianceListType
{
	AllianceList  	    = 0,      
	AllianceSentList    = 1,      
	AllianceInvitesList = 2,
	AllianceBlackList   = 3,
	AllianceUnBlackList = 4,
}
