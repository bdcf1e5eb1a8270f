public enum ExlField_MsgString
{
	NoAllianceName,
	NotWatchTowerInfo,
	WatchTowerInfo1,
	WatchTowerInfo2,
	WatchTowerInfo3,
	WatchTowerMonsterName,
	WatchTowerGatherName,
	WatchTowerCollingName,
	WatchTowerAidName,
	AddWatchTowerTrackInfo
}
