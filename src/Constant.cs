/// <summary>
/// 行军的常量 (服务器的行军状态和行军类型)
/// </summary>
public class Constant
{
	/// <summary>
	/// Server march state values, kept as int constants.
	/// </summary>
	public class MarchState
	{
		public const int MARCH_STATE_OUTGOING = 1;//行军中
	}

	public class MarchType
	{
		/// <summary>
		/// Tied to WorldMarchEnum.Scout, so the two always agree.
		/// </summary>
		public const int MARCH_TYPE_DETECT = (int)WorldMarchEnum.Scout;//侦查
	}
}
