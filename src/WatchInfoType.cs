/// <summary>
/// Starts at 1, so WATCH_NPC_TRACK_INFO is 2 and 0 matches no member.
/// </summary>
public enum WatchInfoType
{
	WATCH_NPC_PATROL_INFO = 1,
	WATCH_NPC_TRACK_INFO
}
