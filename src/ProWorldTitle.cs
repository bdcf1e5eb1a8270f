public enum ProWorldTitle
{
	KING
}
