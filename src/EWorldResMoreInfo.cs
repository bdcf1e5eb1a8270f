/// <summary>
/// Info keys starting at 8178 for TITLE, with WONDER at 8179.
/// </summary>
public enum EWorldResMoreInfo
{
	TITLE = 8178,
	WONDER
}
