public enum WatchInfoType
{
	WATCH_NPC_PATROL_INFO,
	WATCH_NPC_TRACK_INFO
}
