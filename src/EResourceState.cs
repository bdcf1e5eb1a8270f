/// <summary>
/// Resource states start at E_None minus one, so E_Normal is zero, E_AddFriendBuff eight.
/// </summary>
public enum EResourceState
{
	E_None = -1,
	E_Normal,
	E_Attacking,
	E_Moving,
	E_NoLife2,
	E_NoLife,
	E_Stand,
	E_Hit,
	E_Hiting,
	E_AddFriendBuff
}
