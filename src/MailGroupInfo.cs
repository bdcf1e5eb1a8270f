/// <summary>
/// One mail thread of MailMgr.MailGroupList: the mails the server sent for it.
/// </summary>
public class MailGroupInfo
{
    public net_pb.S2CGroupMail GroupMail = new net_pb.S2CGroupMail();
}
