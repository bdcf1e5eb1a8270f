/// <summary>
/// One target type, TargetEnemy, with the default value zero.
/// </summary>
public enum ETargetType
{
	TargetEnemy
}
