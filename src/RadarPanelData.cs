/// <summary>
/// 雷达面板
/// </summary>
public class RadarPanelData
{
	/// <summary>
	/// WorldUIMain.CloseUIWindow 的关闭方式
	/// </summary>
	public class PanelType
	{
		public const int LevelDifference = 0;//平移关闭 (同LevelDiffPanel)
	}
}
