/// <summary>
/// Explicit values BLOCK 4 and BLOCK_REQ 3; no member has the value zero.
/// </summary>
public enum AlliancBlocktType
{
	BLOCK = 4,
	BLOCK_REQ = 3
}
