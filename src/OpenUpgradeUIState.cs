/// <summary>
/// Four outcomes; EReady is 0 and the default, and the others count up.
/// </summary>
public enum OpenUpgradeUIState
{
	EReady,
	ENeedMoreRes,
	ENoEnoughItem,
	ENotIdleForQueneTime
}
