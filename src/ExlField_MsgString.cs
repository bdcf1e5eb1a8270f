/// <summary>
/// Message string keys counting up from 8140 and ending with AddWatchTowerTrackInfo at 8149.
/// </summary>
public enum ExlField_MsgString
{
	NoAllianceName = 8140,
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
