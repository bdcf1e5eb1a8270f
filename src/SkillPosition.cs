/// <summary>
/// LEFT is 0 and the default; RIGHT is 1.
/// </summary>
public enum SkillPosition
{
	LEFT,
	RIGHT
}
