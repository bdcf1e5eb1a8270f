/*
 * Plain data holder implementing IMiracleName: the owner's attribute info, two PBTitle records for
 * a name title and the king title, and a long time value, each behind an unchecked get/set
 * property.
 */
using net_pb;

public class MiracleNameData : IMiracleName
{
    //拥有者信息
    private S2COtherAttbrInfo _otherInfo;

    //名标信息
    private PBTitle _miracleNameInfo;

    //王权信息
    private PBTitle _miracleKingInfo;

    //奇迹信息
    private long _miracleSingleTime;

    public S2COtherAttbrInfo OtherInfo
    {
        get { return _otherInfo; }
        set { _otherInfo = value; }
    }

    public PBTitle MiracleNameInfo
    {
        get { return _miracleNameInfo; }
        set { _miracleNameInfo = value; }
    }

    public PBTitle MiracleKingInfo
    {
        get { return _miracleKingInfo; }
        set { _miracleKingInfo = value; }
    }

    public long MiracleSingleTime
    {
        get { return _miracleSingleTime; }
        set { _miracleSingleTime = value; }
    }
}
