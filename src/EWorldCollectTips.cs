public enum EWorldCollectTips
{
	STOP_PROTECT
}
