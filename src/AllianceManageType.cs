/// <summary>
/// Member management actions: delete is -1, rank down 0, rank up 1, leader transfer 2.
/// </summary>
public enum AllianceManageType
{
	Delete 	   = -1,		//删掉
	DownRank   = 0,
	UpRank 	   = 1,
	TransterLeader = 2,     // 转移盟主权限给position
}
