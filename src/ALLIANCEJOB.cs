public enum ALLIANCEJOB
{
	MENGZHU
}
