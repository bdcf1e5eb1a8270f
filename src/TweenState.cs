/// <summary>
/// Single member TWEENDOWN, with value 0, which is also the default.
/// </summary>
public enum TweenState
{
	TWEENDOWN
}
