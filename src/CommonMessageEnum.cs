public enum CommonMessageEnum
{
	DebrisCantRepair,
	ResOptCantResOpt,
	SelfChoose
}
