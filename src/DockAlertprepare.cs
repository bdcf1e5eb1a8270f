/// <summary>
/// Fills one dock panel in either of two modes: the player's alert-prepare formation, or a support
/// march sent by another player. InitDockAlertprepare and InitDockSupport each record the scroll
/// view, switch the matching header on, resize the background and then push the alert formation's
/// ships into every DockFormationShip slot. Support mode also hands the march troops to each slot.
/// isPrepare and MarchID remember which mode and which march the panel shows.
/// </summary>
public class DockAlertprepare : UnityEngine.MonoBehaviour
{
    private UIScrollView SV;

    public UISprite RedBg;

    public UIButton SendBackBtn;

    public UISprite OpenSprite;

    public DockFormationShip[] Ships;

    public UnityEngine.GameObject AlertObj;
    public UnityEngine.GameObject SupportBg;
    public UILabel AlertNum;

    public UILabel SupportName;
    public UILabel SupportNum;

    private int MarchID;
    private bool isPrepare;

    private void Start()
    {

    }

    private void PrepareFormation()
    {
        if (!isPrepare)
        {
            return;
        }
        AlertNum.text = "+" + GameCoinUtil.ToQianFenHaoString(Game.DockMgr.GetAllPrepare(0));
        InitPrepareNum();
    }

    public void InitDockAlertprepare(UIScrollView sv)
    {
        SV = sv;
        AlertObj.SetActive(true);
        SupportBg.SetActive(false);
        isPrepare = true;

        // Prepare mode uses the shorter background because the send-back button is hidden.
        RedBg.height = 286;
        SendBackBtn.gameObject.SetActive(false);
        AlertNum.text = "+" + GameCoinUtil.ToQianFenHaoString(Game.DockMgr.GetAllPrepare(0));
        InitPrepareNum();
        InitAllShipBg();
    }

    public void InitDockSupport(UIScrollView sv, net_pb.PBMarchInfo item)
    {
        SV = sv;
        MarchID = item.marchId;
        AlertObj.SetActive(false);
        SupportBg.SetActive(true);


        for (int i = 0; i < this.Ships.Length; i++)
        {
            Ships[i].InitShipInSupportNum(item.troop);
        }

        SupportName.text = "(" + item.originAllianceTag + ")" + item.heroName;
        // Total of all troop values; for example, values 100 and 250 show as "+" followed by 350
        // in the formatted style.
        int num = 0;
        foreach (var a in item.troop)
        {
            num += a.value;
        }

        isPrepare = false;
        SupportNum.text = "+" + GameCoinUtil.ToQianFenHaoString(num);


        RedBg.height = 350;
        SendBackBtn.gameObject.SetActive(true);
        InitAllShipBg();
    }


    private void InitAllShipBg()
    {
        System.Collections.Generic.List<net_pb.S2CGridWarShip> warShipset = new System.Collections.Generic.List<net_pb.S2CGridWarShip>();
        // Only the first formation whose id matches AlertFormationID is used; with no match every
        // slot gets an empty list.
        foreach (var a in Game.DockMgr.WarShipFormation)
        {
            if (a.formationId == Game.DockMgr.AlertFormationID)
            {
                warShipset.AddRange(a.ship);
                break;
            }
        }

        for (int i = 0; i < this.Ships.Length; i++)
        {
            Ships[i].InitShipInAlertPrepare(warShipset);
        }
    }

    private void InitPrepareNum()
    {
        for (int i = 0; i < this.Ships.Length; i++)
        {
            Ships[i].InitShipInAlertPrepareNum();
        }
    }

    public void OnClickOpenSprite()
    {
        // Flips between the two arrow sprites; any other current name becomes the first one.
        if (OpenSprite.spriteName == "TY-ANxiala_xia")
        {
            OpenSprite.spriteName = "TY-ANxiala_shang";
        }
        else
        {
            OpenSprite.spriteName = "TY-ANxiala_xia";
        }
    }

    public void TweenFinish()
    {
        // Clipping is reset once the tween ends; content that no longer needs vertical scrolling
        // is also repositioned.
        this.SV.ResetClipping();

        if (!this.SV.shouldMoveVertically)
        {
            this.SV.RepositionLate();
        }
    }

    public void ClickSendBack()
    {
        MessageCase m = new MessageCase();
        // On confirm, SendBack asks the server to send home the march whose id InitDockSupport
        // stored.
        m.Show(ExlDataMgr.GetText(2188), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.SendBack), null, null, null, string.Empty, 0);
    }

    public void SendBack(object obj)
    {
        GameSendMsg.EmbassySendOneHome(MarchID);
    }
}
