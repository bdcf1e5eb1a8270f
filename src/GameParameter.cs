/// <summary>
/// GameConfig row id: the wishing well's row, whose Arg2 is the base level it opens at.
/// </summary>
public enum GameParameter
{
	LottoryLevel = 64
}
