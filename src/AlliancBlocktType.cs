public enum AlliancBlocktType
{
	BLOCK,
	BLOCK_REQ
}
