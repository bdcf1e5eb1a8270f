/// <summary>
/// Holds a buy time and an upgrade time as stored. Each getter returns the stored value minus
/// GetServerTimeSeconds()/1000, so a passed time reads negative. SetIsBuy sets isBuy true for a
/// positive buy time, otherwise false for a positive upgrade time, and otherwise leaves it
/// unchanged.
/// </summary>
public class GoldCvStrctInfo
{
    private bool isBuy = false;
    private long _goldBuyTime = 0;
    private long _goldUpGradeTime = 0;
    public int BuyType = 1;
    public int UpdataCount = 0;

    public bool IsBuy
    {
        get { return isBuy; }
    }
    public long GoldBuyTime
    {
        get
        {
            return _goldBuyTime - Game.GetServerTimeSeconds() / 1000;
        }
        set
        {
            _goldBuyTime = value;
        }
    }
    public long GoldUpGradeTime
    {
        get { return _goldUpGradeTime - Game.GetServerTimeSeconds() / 1000; }
        set { _goldUpGradeTime = value; }
    }

    public void SetIsBuy()
    {
        if (_goldBuyTime > 0)
        {
            isBuy = true;
        }
        else if (_goldUpGradeTime > 0)
        {
            isBuy = false;
        }
    }
}
