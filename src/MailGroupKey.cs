/// <summary>
/// Key of a mail thread in MailMgr.MailGroupList: the mail group and the argument (a player or
/// alliance id) that together name one thread. Two keys with the same ids are equal.
/// </summary>
public class MailGroupKey
{
    public int GroupId;

    public long ArgId;

    public MailGroupKey(int groupId, long argId)
    {
        GroupId = groupId;
        ArgId = argId;
    }

    public override bool Equals(object obj)
    {
        MailGroupKey key = obj as MailGroupKey;
        return key != null && key.GroupId == GroupId && key.ArgId == ArgId;
    }

    public override int GetHashCode()
    {
        return GroupId.GetHashCode() ^ ArgId.GetHashCode();
    }
}
