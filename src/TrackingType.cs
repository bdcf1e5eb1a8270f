/// <summary>
/// Tracking type of C2SAddTrackingPosRoleId. Type 2 tracks a role by id (RoleOtherAttrbute); a
/// point is tracked by x and y, here given 1, which is not confirmed.
/// </summary>
public static class TrackingType
{
	public const int City = 1;
}
