/// <summary>
/// World title 1 is the king (MiracleNameKing).
/// </summary>
public enum ProWorldTitle
{
	KING = 1
}
