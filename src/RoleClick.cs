public enum RoleClick
{
	DeleteRow,
	UpRank,
	DownRank,
	ChangeLeader
}
