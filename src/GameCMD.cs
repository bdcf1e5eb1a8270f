/// <summary>
/// 发给服务器的操作类型
/// </summary>
public class GameCMD
{
	/// <summary>
	/// C2SBuild.opt_type
	/// </summary>
	public enum EBuildFuncType
	{
		BUILD_FUNC_OP = 0,//正常建造
		BUILD_FUNC_SPEED_GOLD = 1,//金币建造
	}
}
