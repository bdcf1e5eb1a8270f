public enum BehaviorTipType
{
	LimitLev
}
