public enum EWorldResMoreInfo
{
	TITLE,
	WONDER
}
