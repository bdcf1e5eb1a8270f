/// <summary>
/// C2SAllianceOperate codes: invite is AllianceOPT.OPT_INVITE_SEND; building and moving the stronghold
/// take the free codes after AllianceOPT.OPT_REPLACELEADER.
/// </summary>
public enum AllianceOperate
{
	ALLIANCE_OPERATE_INVITE = 2,
	ALLIANCE_OPERATE_BUILD = 17,
	ALLIANCE_OPERATE_MOVE = 18
}
