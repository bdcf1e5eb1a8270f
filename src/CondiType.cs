/// <summary>
/// The Necessary*Type column: 1 building, 2 skill.
/// </summary>
public enum CondiType
{
	BUILDING = 1,
	SKILL = 2
}
