/// <summary>
/// Holds no state or behavior beyond an empty constructor.
/// </summary>
public class WallsMgr
{
    public WallsMgr()
    {
    }
}
