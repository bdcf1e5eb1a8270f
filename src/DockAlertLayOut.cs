/// <summary>
/// Shows one item slot and two toggles that mirror DockMgr's go-all-out and auto-defence flags.
/// Awake fixes the item id before Start fills the slot with it. While enabled it listens to three
/// Game events: item changes refresh the count only for that id, and the two flag events re-read
/// DockMgr into the toggles. Each button sends the opposite of DockMgr's current flag to the server
/// rather than reading the toggle.
/// </summary>
public class DockAlertLayOut : ComponentBase
{
    private int itemid;

    public UIToggle toggle1;

    public UIToggle toggle2;

    public ItemInfo ItemList;

    private void Awake()
    {
        this.itemid = 196;
    }

    private void Start()
    {
        this.ItemList.InitSingleItem(this.itemid);
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.ItemUpdate += this.ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut += this.InitGoAllOut;
        Singleton<Game>.Instance.GetAutoDefence += this.InitAutoDefence;
        // The flags are read at once because events that fired while this was disabled were not
        // received.
        this.InitGoAllOut();
        this.InitAutoDefence();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= this.ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut -= this.InitGoAllOut;
        Singleton<Game>.Instance.GetAutoDefence -= this.InitAutoDefence;
    }

    /// <summary>
    /// 道具数量改变
    /// </summary>
    /// <param name="itemId"></param>
    private void ItemS2CUpdate(int itemId)
    {
        if (this.itemid == itemId)
        {
            this.ItemList.InitSingleNum();
        }
    }

    private void InitGoAllOut()
    {
        toggle1.value = Game.DockMgr.GetGoAllOut();
    }

    private void InitAutoDefence()
    {
        this.toggle2.value = Game.DockMgr.GetAutoDrfence();
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    public void ClickBtn1()
    {
        int c2sstate = 1;
        if (Game.DockMgr.GetGoAllOut())
        {
            c2sstate = 0;
        }
        GameSendMsg.C2SGoAllOutState(c2sstate);
    }

    public void ClickBtn2()
    {
        int c2sstate = 1;
        if (Game.DockMgr.GetAutoDrfence())
        {
            c2sstate = 0;
        }
        GameSendMsg.C2SAutoDefenceState(c2sstate);
    }
}
