/// <summary>
/// Four members, Xingjun to Jijie, numbered 0 to 3.
/// </summary>
public enum WorldAnimationEnum
{
	Xingjun,
	Yunshu,
	Zhencha,
	Jijie
}
