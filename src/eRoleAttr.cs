/// <summary>
/// Role data key 110, the free lottery count.
/// </summary>
public enum eRoleAttr
{
	LotteryFreeCount = 110
}

/// <summary>
/// Role data key 209: when it is nonzero the player is asked before gold is spent.
/// </summary>
public enum ERoleAttr
{
	EAD_cost_gold_comfirm = 209
}
