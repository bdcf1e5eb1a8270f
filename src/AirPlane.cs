/// <summary>
/// 飞机的常量
/// </summary>
public class AirPlane
{
	/// <summary>
	/// planeInfo.opt 飞机正在进行的操作
	/// </summary>
	public class AirPlaneOpt
	{
		public const int INAC_NOTHING = 0;//没有操作
	}
}
