/// <summary>
/// Target of an attack order, handed through the protection confirmation as an object.
/// </summary>
public struct WorldAttackData
{
    public net_pb.PBRss rss;

    public int x;

    public int y;
}
