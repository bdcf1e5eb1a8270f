/// <summary>
/// Lists animation trigger conditions as consecutive values counting from zero, with Normal first.
/// </summary>
public enum EAnimTriggerCondition
{
	Normal,
	MakingPlane,
	MakingBBShip,
	MakingCCShip,
	MakingDDShip,
	Researching,
	RadarRad,
	RadarGreen,
	GiftsGetBefore,
	GiftsGetting,
	GetCarrier,
	UnLock,
	JoinedAlliance,
	LotteryBlue,
	LotteryPurple
}
