/// <summary>
/// Award values whose numbers, 3 and 4, are set explicitly.
/// </summary>
public enum EBillboardAwards
{
	EBA_GOLD_3 = 3,
	EBA_GOLD_4 = 4
}
