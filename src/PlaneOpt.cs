/// <summary>
/// Plane queue operation in planeInfo.opt: 1 makes a plane, 2 upgrades one (QueueTimeBuildList).
/// </summary>
public enum PlaneOpt
{
	LEVEL_UP = 2
}
