/// <summary>
/// Values count up by one from 8130, so BackAllTroopsMessage equals 8137.
/// </summary>
public enum GameText
{
	RallyProgress = 8130,
	RallyRetreat,
	RallyCancle,
	RetreatNow,
	RaditReserveRefuse,
	BtnRecall,
	CancleRallyText,
	BackAllTroopsMessage
}
