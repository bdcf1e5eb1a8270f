/// <summary>
/// OpRally is 0 and OpBattle is 1, in declaration order.
/// </summary>
public enum MarchOperation
{
	OpRally,
	OpBattle
}
