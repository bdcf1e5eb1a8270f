/// <summary>
/// 提示消息的id (Cue表)
/// </summary>
public class Message
{
	public enum MsgID
	{
		ALLIANCE_MASTER_ASSIGN_CONDITION_ERROR = -120003,//搜索玩家输入的字数不够 (同PlayerAddAllianceSearchPanel)
	}
}
