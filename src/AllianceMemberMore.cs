using net_pb;

/// <summary>
/// 联盟成员的更多操作窗口 (Prefabs/Alliance/AllianceMemberMore)
/// </summary>
public class AllianceMemberMore : ComponentBase
{
	/// <summary>
	/// 从成员列表请求的援助详情, 由这个窗口处理 (WorldResInfo不处理)
	/// </summary>
	public static bool AllianceHelp;

	//选中的成员
	private PBAllianceMember _member;
	//是否是自己的联盟
	private bool _isMyAlliance;

	public void InitMemberMoreUI(PBAllianceMember member, bool isMyAlliance)
	{
		_member = member;
		_isMyAlliance = isMyAlliance;
	}
}
