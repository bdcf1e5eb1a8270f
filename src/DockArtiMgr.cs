/// <summary>
/// 要塞类
/// </summary>
public class DockArtiMgr
{
    public DockArtiMgr() {}
}
