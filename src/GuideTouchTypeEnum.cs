/// <summary>
/// Guide touch triggers count from ENTER_HALL at one up to Get_Quest at fifteen.
/// </summary>
public enum GuideTouchTypeEnum
{
	ENTER_HALL = 1,
	IS_BUILDING,
	IS_UPGRADING,
	REMOVE_BUILDING,
	AFTER_GRADE,
	ACCEPT_QUEST,
	FINISH_QUEST,
	FINISH_TRAIN,
	JOINED_ALLIANCE,
	VIP_Level,
	Special,
	Fix,
	BattleTip,
	GoToCVP,
	Get_Quest
}
