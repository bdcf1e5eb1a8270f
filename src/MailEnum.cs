/// <summary>
/// Mail enums: a read state counting from zero, then group types, inbox or reports, and player or
/// alliance sender, those three counting from one.
/// </summary>
public enum MState
{
	UnRead,
	HaveRead
}

public enum MailGroupType
{
	SYSTEM_GROUP = 1,
	ACTIVITY_GROUP,
	GATH_GROUP,
	MARCH_GROUP,
	TRADIN_GROUP,
	HELP_GROUP,
	CRAFT_GROUP,
	ALLIANCE_NOTICE_GROUP,
	CHARGE_GROUP,
	WONDER_GROUP,
	PLAYER_GROUP,
	PLAYER_ALLIANCE_GROUP
}

public enum MailEnum
{
	InboxMail = 1,
	ReportsMail
}

public enum MailSendType
{
	MailPlayerSend = 1,
	MailAllianceSend
}
