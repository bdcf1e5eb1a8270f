/// <summary>
/// 联盟界面的公用方法
/// </summary>
public class AllianceUI
{
	/// <summary>
	/// 联盟成员阶级(R1-R5)的图标
	/// </summary>
	public static void SelectRankIcon(UITexture rankIcon, int rank)
	{
		// A missing texture widget makes the call do nothing.
		if (rankIcon == null)
		{
			return;
		}
		// The rank is appended to the path, so rank 3 loads Textures/AllianceIcon/LM-R3.
		rankIcon.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/LM-R" + rank, true, true, true);
	}
}
