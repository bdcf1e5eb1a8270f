/// <summary>
/// Fixed negative codes for three client-side message cases.
/// </summary>
public enum CommonMessageEnum
{
	DebrisCantRepair = -128001,
	ResOptCantResOpt = -128002,
	SelfChoose = -128003
}
