/// <summary>
/// LimitLev is fixed at -128006; no member of this enum is zero.
/// </summary>
public enum BehaviorTipType
{
	LimitLev = -128006
}
