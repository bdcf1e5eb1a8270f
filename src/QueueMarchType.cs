/// <summary>
/// Six kinds numbered 0 to 5 in declaration order.
/// </summary>
public enum QueueMarchType
{
	MarchTypeReckonRally,
	MarchTypeBuildRailgun,
	MarchTypeRailgunRally,
	MarchTypeDefenceDock,
	MarchTypeRaiders,
	MarchTypeRaidersReinforce
}
