// Game.ConnectState: the connection state that BattleUICtl and
// BattleResultUICtl compare with the int Game.SocketState.
public partial class Game
{
    public static class ConnectState
    {
        public const int Close = (int)SocketNetWorkMgr.SocketNetState.State_DisConnect;
    }
}
