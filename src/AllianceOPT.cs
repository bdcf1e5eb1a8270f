public enum AllianceOPT
{
	OPT_VIEW_LIMITS = 1,//查看管理权限
	OPT_INVITE_SEND = 2,//邀请
	OPT_INVETE_MANAGE = 3,//邀请管理
	OPT_RANK_UP = 4,//升阶
	OPT_RANK_DOWN = 5,//降阶
	OPT_KICK_MEMBER = 6,//踢人
	OPT_TRANSFER_LEADER = 7,//转让盟主
	OPT_RECRUIT_BUTTON = 8,//招募按钮
	OPT_CHANGE_NAME = 9,//修改名字
	OPT_CHANGE_SIGN = 10,//修改标志
	OPT_BLACK_LIST_MANAGE = 11,//黑名单管理
	OPT_DISMISS = 12,//解散
	OPT_LEAVE = 13,//离开
	OPT_CHANGEINFO = 14,//修改联盟信息
	/// <summary>
	/// Numbers skip 15 and jump to 110 and 120; keep the gaps, the values are fixed codes.
	/// </summary>
	OPT_REPLACELEADER = 16,//弹劾
	OPT_CHANGE_COLOR = 110,//修改联盟颜色
	OPT_RECIEVE_GIFT = 120,        
}
