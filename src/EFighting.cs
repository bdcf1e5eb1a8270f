/// <summary>
/// Fight message kinds count from attack at one up to updateList at seven.
/// </summary>
public enum EFighting
{
	attack = 1,
	guard,
	addMarch,
	delMarch,
	addList,
	delList,
	updateList
}
