public enum AllianceFunctionNum
{
	KickOut,
	AllianceBuildingCost
}
