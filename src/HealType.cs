/// <summary>
/// Two modes: STANDARD is 0 and the default, IMMEDIATELY is 1.
/// </summary>
public enum HealType
{
	STANDARD,
	IMMEDIATELY
}
