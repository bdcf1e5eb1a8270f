/// <summary>
/// Role data key; its number is not known, 218 follows the RoleDataType keys.
/// </summary>
public enum m_PlayerProperty
{
	PlayerPropertyUnion = 218
}
