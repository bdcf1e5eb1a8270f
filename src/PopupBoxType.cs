/// <summary>
/// Single member CV_AVC_GoldUp, which is 0 and the default.
/// </summary>
public enum PopupBoxType
{
	CV_AVC_GoldUp
}
