/// <summary>
/// A collect-tip key fixed at 8177 for STOP_PROTECT.
/// </summary>
public enum EWorldCollectTips
{
	STOP_PROTECT = 8177
}
