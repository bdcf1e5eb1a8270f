/// <summary>
/// Tem_upgrade is 0 and the default; Permanent_upgrade is 1.
/// </summary>
public enum QueueTimeSpeedUpType
{
	Tem_upgrade,
	Permanent_upgrade
}
