/// <summary>
/// Bullet motion kinds count from None at zero to LinearPlaneLineMotion at seven.
/// </summary>
public enum EBulletRunType
{
	None,
	LinearMotion,
	HorizontalParabolaMotion,
	HorizontalBrokenLineMotion,
	ParabolaMotion,
	BrokenLineMotion,
	PlaneLineMotion,
	LinearPlaneLineMotion
}
