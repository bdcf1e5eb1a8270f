/// <summary>
/// Bullet run directions: None is zero, Top is one and Bottom is two.
/// </summary>
public enum EBulletRunDir
{
	None,
	Top,
	Bottom
}
