/// <summary>
/// Rows of the AllianceLimit table: the stronghold's cost is row 18 (ExlField_AllianceLimit.GetAllianceBuildingCost's
/// default, the code AllianceOperate.ALLIANCE_OPERATE_MOVE sends); expelling from it takes the next free id.
/// </summary>
public enum AllianceFunctionNum
{
	KickOut = 19,
	AllianceBuildingCost = 18
}
