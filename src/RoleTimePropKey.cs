/// <summary>
/// Role data key 209: when it is nonzero the player is asked before gold is spent.
/// </summary>
public static class RoleTimePropKey
{
	public const int HasUseImmedately = 209;
}
