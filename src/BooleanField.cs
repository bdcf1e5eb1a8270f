/// <summary>
/// Role data key; its number is not known, 217 follows the RoleDataType keys.
/// </summary>
public enum BooleanField
{
	SHOW_ALERTARMY = 217
}
