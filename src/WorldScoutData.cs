/// <summary>
/// Target of a scout order, handed through the protection confirmation as an object.
/// </summary>
public struct WorldScoutData
{
    public int x;

    public int y;

    public int level;
}
