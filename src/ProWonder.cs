/// <summary>
/// Six states numbered 0 to 5 in declaration order; NORMAL is the default.
/// </summary>
public enum ProWonder
{
	NORMAL,
	IMPLORE,
	PROSPERITY,
	BAD,
	INTONE,
	DECAY
}
