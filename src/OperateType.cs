/// <summary>
/// Rows of the AllianceLimit table (its Limits ids are the C2SAllianceOperate codes of AllianceOPT:
/// OPT_RANK_UP, OPT_RANK_DOWN, OPT_KICK_MEMBER, OPT_TRANSFER_LEADER).
/// </summary>
public enum OperateType
{
	OP_DESIGNATE_OFFICER = 4,
	OP_REMOVE_OFFICER = 5,
	OP_DEAL_OUT_MEMBER = 6,
	OP_TRANSFER_LEADER = 7
}
