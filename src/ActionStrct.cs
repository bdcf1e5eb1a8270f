/// <summary>
/// Three action states, numbered 1 to 3: none, waiting, result.
/// </summary>
public enum ActionStrct
{
	NoAction = 1,
	Waiting  = 2,
	Result   = 3,
}
