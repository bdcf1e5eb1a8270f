/// <summary>
/// DeleteRow is -1, so DownRank becomes 0, UpRank 1 and ChangeLeader 2.
/// </summary>
public enum RoleClick
{
	DeleteRow = -1,
	DownRank,
	UpRank,
	ChangeLeader
}
