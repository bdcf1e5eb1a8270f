/// <summary>
/// C2SAllianceOperate codes, the values of AllianceOPT (OPT_BLACK_LIST_MANAGE, OPT_CHANGE_COLOR, OPT_CHANGE_SIGN).
/// </summary>
public enum OptType
{
	ALLIANCE_OPT_BLOCKED = 11,
	ALLIANCE_OPT_MODIFY_COLOR = 110,
	ALLIANCE_OPT_MODIFY_SYMBOL = 10
}
