/// <summary>
/// Bullet run states; no member takes two, since ChangeDir is three and FlyTarget four.
/// </summary>
public enum EBulletRunState
{
	None = 0,
	Top,
	ChangeDir = 3,
	FlyTarget,
	FlyBack,
	FlyLanding,
	EndWaiting,
}
