/// <summary>
/// Holds the game session id, which starts at long.MaxValue as the no-session marker, and a server
/// clock object that clear() resets.
/// </summary>
public class GameBase
{
    public static readonly long INVALID_SESSION = 9223372036854775807L;
    private SynchronousServerInfor _ServerTime = new SynchronousServerInfor();
    private long _Session = INVALID_SESSION;
    public void clear()
    {
        _ServerTime.ClearGame();
    }
    public SynchronousServerInfor ServerTime
    {
        get { return _ServerTime; }
    }
    public long Session
    {
        get { return _Session; }
        set { _Session = value; }
    }
}
