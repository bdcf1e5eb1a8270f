/// <summary>
/// Side of a march at a miracle: 1 attacker, 2 defender (MiracleActionInfoPop). MarchOK and BACK_OK
/// are march states compared with PBMarchInfo.state; their numbers are not known and count on from
/// 3.
/// </summary>
public enum Fight
{
	NULL = 0,
	ACTION = 1,
	GUARD = 2,
	MarchOK,
	BACK_OK
}
