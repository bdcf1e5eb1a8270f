/// <summary>
/// Single member RewardUI, with value 0, which is also the default.
/// </summary>
public enum SceneUIWindowType
{
	RewardUI
}
