/// <summary>
/// Popup window ids are all explicit, and no member takes the value three.
/// </summary>
public enum EPopWindow
{
	CvBase = 1,
	GetCv = 2,
	PayReward = 4,
	GoldCv = 5
}
