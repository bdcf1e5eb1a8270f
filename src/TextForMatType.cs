/// <summary>
/// Text ids, named by their number.
/// </summary>
public enum TextForMatType
{
	GlobalTextID_1041 = 1041,
	AlianceTeamName1082 = 1082,
	GlobalTextID_1084 = 1084
}
