// Key for a WatchTowerItem in  Dictionary .
public class WatchTowerKey
{
    // long类型id
    public long id;
    // int 类型
    public int type;
}
