/// <summary>
/// Nine button kinds, numbered 0 to 8 in declaration order.
/// </summary>
public enum MiracleBtnType
{
	Btn_Detail,
	Btn_Reward,
	Btn_Defense,
	Btn_Attack,
	Btn_Explanation,
	Btn_Honhor,
	Btn_Lanhor,
	Btn_FightInfo,
	Btn_Ordain
}
