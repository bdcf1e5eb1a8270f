/// <summary>
/// Event object kinds numbered 0 to 5, from Resource to Alliance.
/// </summary>
public enum EnumEventObject
{
	Resource,
	PK,
	Monster,
	Fight,
	Quest,
	Alliance
}
