/// <summary>
/// Three members numbered 0 to 2 by declaration order; NORMAL is the default.
/// </summary>
public enum GuardStage
{
	NORMAL,
	ADD,
	LOSE
}
