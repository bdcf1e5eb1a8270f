/// <summary>
/// Alliance rank of the leader: rank 5 (AllianceMgr.ChangeLeaderId).
/// </summary>
public enum ALLIANCEJOB
{
	MENGZHU = 5
}
