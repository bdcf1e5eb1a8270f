/// <summary>
/// Skill level 1.
/// </summary>
public enum YaSuoSkillLv
{
	LEVEL1 = 1
}
