/// <summary>
/// A single state, ON_GOLD, with the default value zero.
/// </summary>
public enum ECVState
{
	ON_GOLD
}
