/// <summary>
/// Four states numbered by declaration order: Link 0, Build 1, Upgrade 2, All 3.
/// </summary>
public enum ActionState
{
	Link,
	Build,
	Upgrade,
	All
}
