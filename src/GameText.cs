public enum GameText
{
	RallyProgress,
	RallyRetreat,
	RallyCancle,
	RetreatNow,
	RaditReserveRefuse,
	BtnRecall,
	CancleRallyText,
	BackAllTroopsMessage
}
