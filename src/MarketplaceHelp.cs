/*
 * Lets the player pick amounts of three resources to send to another alliance member. InitMarket
 * resets the picks, reads the player's own stock and the help capacity, and asks the server for
 * the march time, which S2CMarketHelpTime shows when it arrives. Dragging a slider marks which
 * resource is being changed in _changeType, and the matching Select*Slider handler turns the
 * slider position into an amount. ResourcesLodUpdate then shrinks the other two picks so the total
 * stays within MaxResourcesLoad, and TaxRateResLodUpdate refreshes the tax and load labels.
 * ClickHelpBtn reads the picked amounts back from the labels and sends a ResourceHelp march.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MarketplaceHelp : MonoBehaviour
{
    /// <summary>
    /// Role and user of the member being helped, set by InitMarket; both are sent with the march
    /// and the role is checked against the alliance roster.
    /// </summary>
    public long AHelpRoleId = 0;
    public long AHelpUserId = 0;

    public UIButton HelpBtn;
    public UILabel TimeLab;
    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    public UILabel TaxRateNum;
    public UILabel TaxRateResNum;
    public UILabel ResourcesLoadNum;
    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;

    public UISlider StoneSlider;
    public UISlider WoodSlider;
    public UISlider SilverSlider;

    /// <summary>
    /// Current picked amounts; each also appears as grouped text in the matching Select*Num label,
    /// which ClickHelpBtn parses back.
    /// </summary>
    private int BuildLevel;
    private float ResourcesHelpCapacity;
    private float MarketTax;

    /// <summary>
    /// Receives the tax amount, not a rate, from TaxRateResLodUpdate.
    /// </summary>
    private float MaxTaxRate = 1.0f;
    /// <summary>
    /// Shared upper bound on the picked total and the slider scale when the player owns at least
    /// that much; stays 1 until InitTaxRate runs.
    /// </summary>
    private int MaxResourcesLoad = 1;

    private int StoneNum;
    private int WoodNum;
    private int SilverNum;

    private int OldStoneNum;
    private int OldWoodNum;
    private int OldSilverNum;

    /// <summary>
    /// 0 when no slider is held; 1, 2 or 5 name the stone, wood or silver slider being dragged, and
    /// the Select*Slider handlers act only when it matches.
    /// </summary>
    private int _changeType = 0;
    /// <summary>
    /// Running total of the three picks, kept equal to their sum after each slider change.
    /// </summary>
    private int resAllnum;

    void Awake()
    {
        // Adds a small title bar as a child of this panel, with text entry 148.
        GameObject objT = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        GameObject temp = NGUITools.AddChild(gameObject, objT);
        temp.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(148));
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so the two lists must stay mirrored or a
    /// hidden panel keeps reacting to events.
    /// </summary>
    void OnEnable()
    {
        StoneSlider.onDragFinished += SliderFinish;
        WoodSlider.onDragFinished += SliderFinish;
        SilverSlider.onDragFinished += SliderFinish;

        StoneSlider.onDragPressed += onDragPressedStone;
        WoodSlider.onDragPressed += onDragPressedWood;
        SilverSlider.onDragPressed += onDragPressedSilver;

        Game.Instance.MarketHelpTime += S2CMarketHelpTime;

        Game.Instance.AllianceChangeMember += Instance_AllianceChangeMember;
    }


    void OnDisable()
    {
        StoneSlider.onDragFinished -= SliderFinish;
        WoodSlider.onDragFinished -= SliderFinish;
        SilverSlider.onDragFinished -= SliderFinish;

        StoneSlider.onDragPressed -= onDragPressedStone;
        WoodSlider.onDragPressed -= onDragPressedWood;
        SilverSlider.onDragPressed -= onDragPressedSilver;

        Game.Instance.MarketHelpTime -= S2CMarketHelpTime;

        Game.Instance.AllianceChangeMember -= Instance_AllianceChangeMember;
    }

    /// <summary>
    /// Closes the top panel when the helped role is no longer among the alliance members; isHave is
    /// true exactly when no member matched.
    /// </summary>
    void Instance_AllianceChangeMember()
    {
        bool isHave = true;
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id.Equals(AHelpRoleId))
            {
                isHave = false;
                break;
            }
        }

        if (isHave)
        {
            WorldUIMain.Instance.CloseLastUIPanel();
        }
    }

    /// <summary>
    /// Server reply to the time request made in InitMarket; it also ends the loading indicator
    /// opened there.
    /// </summary>
    void S2CMarketHelpTime(int time)
    {
        LittleLoading.Close();
        TimeLab.text = DateTimeExtend.ToSmartTimeFormatString(time);
    }

    /// <summary>
    /// Resets every slider, pick and label to zero before reading fresh data. InitTaxRate must run
    /// before any slider is used, because it sets MaxResourcesLoad.
    /// </summary>
    public void InitMarket(long userId,long roleId)
    {
        AHelpUserId = userId;
        AHelpRoleId = roleId;

        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;

        StoneNum = 0;
        WoodNum = 0;
        SilverNum = 0;
        resAllnum = 0;
        SelectStoneNum.text = "0";
        SelectWoodNum.text = "0";
        SelectSilverNum.text = "0";

        InitMyResource();
        InitTaxRate();

        // The loading indicator stays up until S2CMarketHelpTime closes it.
        LittleLoading.Open(10);
        GameSendMsg.C2SMarketHelpTime(AHelpUserId, AHelpRoleId);
    }


    void ClickHelpBtn()
    {
        // The labels hold thousands-grouped text, so commas are stripped before parsing; with all
        // three picks at zero a message box is shown and nothing is sent.
        if (int.Parse(SelectStoneNum.text.Replace(",", string.Empty)) <= 0 && int.Parse(SelectWoodNum.text.Replace(",", string.Empty)) <= 0 && int.Parse(SelectSilverNum.text.Replace(",", string.Empty)) <= 0)
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1908), null);
            return;
        }

        // Only resources with a positive pick are added, so the list has one to three entries.
        List<PBNeedResource> _needResource = new List<PBNeedResource>();
        if (int.Parse(SelectStoneNum.text.Replace(",", string.Empty)) > 0 )
        {
            PBNeedResource _res_1 = new PBNeedResource();
            //oil
            _res_1.resource_id = 4;
            _res_1.value = long.Parse(SelectStoneNum.text.Replace(",", string.Empty));
            _needResource.Add(_res_1);
        }

        if (int.Parse(SelectWoodNum.text.Replace(",", string.Empty)) > 0)
        {
            PBNeedResource _res_2 = new PBNeedResource();
            //electric
            _res_2.resource_id = 3;
            _res_2.value = long.Parse(SelectWoodNum.text.Replace(",", string.Empty));
            _needResource.Add(_res_2);
        }

        if (int.Parse(SelectSilverNum.text.Replace(",", string.Empty)) > 0)
        {
            PBNeedResource _res_3 = new PBNeedResource();
            //uranium
            _res_3.resource_id = 2;
            _res_3.value = long.Parse(SelectSilverNum.text.Replace(",", string.Empty));
            _needResource.Add(_res_3);
        }

        // After the march request goes out, every panel is closed and the scene is switched using
        // the list [1, 0].
        GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, AHelpRoleId, AHelpUserId, 0, 0, null, 0, -1,_needResource);

        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> _enList = new List<int>();
        _enList.Add(1);
        _enList.Add(0);
        WorldUIMain.Instance.OnSceneChange(_enList);
    }


    /// <summary>
    /// Ends a drag, so no Select*Slider handler reacts until another slider is pressed.
    /// </summary>
    void SliderFinish()
    {
        _changeType = 0;
    }

    void onDragPressedStone()
    {
        _changeType = 1;
    }

    void onDragPressedWood()
    {
        _changeType = 2;
    }

    void onDragPressedOre()
    {
        _changeType = 3;
    }

    void onDragPressedFood()
    {
        _changeType = 4;
    }

    void onDragPressedSilver()
    {
        _changeType = 5;
    }


    /// <summary>
    /// Runs only when the total exceeds the cap. The excess is taken from the two other resources
    /// in proportion to their size, then the dragged one is set to the cap minus the others, so the
    /// total lands exactly on the cap despite truncation. Example: cap 1000, wood 400, silver 200,
    /// stone dragged to 700: excess 300, wood loses 200 and silver 100, stone = 1000 - 200 - 100 =
    /// 700.
    /// </summary>
    void ResourcesLodUpdate()
    {
        float _overNum = resAllnum - MaxResourcesLoad;
        if (resAllnum <= MaxResourcesLoad)
        {
            return;
        }

        _overNum = resAllnum - MaxResourcesLoad;

        switch (_changeType)
        {
            case 1:
                ProcessResExceptStone(_overNum);
                StoneNum = MaxResourcesLoad - WoodNum - SilverNum;
                break;
            case 2:
                ProcessResExceptWood(_overNum);
                WoodNum = MaxResourcesLoad - StoneNum - SilverNum;
                break;
            case 5:
                ProcessResExceptSilver(_overNum);
                SilverNum = MaxResourcesLoad - StoneNum - WoodNum;
                break;
            default:
                break;
        }

        // Recomputed because the branch above changed the picks.
        resAllnum = StoneNum + WoodNum + SilverNum;
    }

    /// <summary>
    /// Both shares are taken before either amount changes, so each resource loses its share of
    /// overNum. Each slider is then set back from its new amount using the same scale as
    /// SelectWoodSlider and SelectSilverSlider: the cap if the player owns at least that much,
    /// otherwise the amount owned.
    /// </summary>
    void ProcessResExceptStone(float overNum)
    {
        float resAllnum = WoodNum + SilverNum;

        float p1 = (float)WoodNum / resAllnum;
        float p2 = (float)SilverNum / resAllnum;

        WoodNum = (int)(WoodNum - overNum * p1);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Game.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = (float)WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = (float)WoodNum / (float)Game.Instance.ClientRoleInfo.electric;
        }

        SilverNum = (int)(SilverNum - overNum * p2);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Game.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = (float)SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = (float)SilverNum / (float)Game.Instance.ClientRoleInfo.uranium;
        }
    }

    /// <summary>
    /// Same proportional cut as ProcessResExceptStone, applied to stone and silver while wood is
    /// being dragged.
    /// </summary>
    void ProcessResExceptWood(float overNum)
    {
        float resAllnum = StoneNum + SilverNum;

        float p1 = StoneNum / resAllnum;
        float p2 = SilverNum / resAllnum;

        StoneNum = (int)(StoneNum - overNum * p1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Game.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = (float)StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = (float)StoneNum / (float)Game.Instance.ClientRoleInfo.oil;
        }

        SilverNum = (int)(SilverNum - overNum * p2);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Game.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = (float)SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = (float)SilverNum / (float)Game.Instance.ClientRoleInfo.uranium;
        }
    }

    /// <summary>
    /// Spreads overNum over all three resources by their share of the total, updating each label
    /// and slider the same way.
    /// </summary>
    void ProcessResExceptOre(float overNum)
    {
        float resAllnum = StoneNum + WoodNum + SilverNum;

        float p1 = StoneNum / resAllnum;
        float p2 = WoodNum / resAllnum;
        float p5 = SilverNum / resAllnum;

        StoneNum = (int)(StoneNum - overNum * p1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Game.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = (float)StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = (float)StoneNum / (float)Game.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * p2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Game.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = (float)WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
           WoodSlider.value = (float)WoodNum / (float)Game.Instance.ClientRoleInfo.electric;
        }

        SilverNum = (int)(SilverNum - overNum * p5);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Game.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = (float)SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = (float)SilverNum / (float)Game.Instance.ClientRoleInfo.uranium;
        }
    }

    /// <summary>
    /// Same three-way proportional cut as ProcessResExceptOre.
    /// </summary>
    void ProcessResExceptFood(float overNum)
    {
        float resAllnum = StoneNum + WoodNum + SilverNum;

        float p1 = StoneNum / resAllnum;
        float p2 = WoodNum / resAllnum;
        float p3 = SilverNum / resAllnum;

        StoneNum = (int)(StoneNum - overNum * p1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Game.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = (float)StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = (float)StoneNum / (float)Game.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * p2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Game.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = (float)WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = (float)WoodNum / (float)Game.Instance.ClientRoleInfo.electric;
        }

        SilverNum = (int)(SilverNum - overNum * p3);
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        if (Game.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverSlider.value = (float)SilverNum / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = (float)SilverNum / (float)Game.Instance.ClientRoleInfo.uranium;
        }
    }

    /// <summary>
    /// Same proportional cut, applied to stone and wood while silver is being dragged.
    /// </summary>
    void ProcessResExceptSilver(float overNum)
    {
        float resAllnum = StoneNum + WoodNum;

        float p1 = StoneNum / resAllnum;
        float p2 = WoodNum / resAllnum;

        StoneNum = (int)(StoneNum - overNum * p1);
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        if (Game.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneSlider.value = (float)StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = (float)StoneNum / (float)Game.Instance.ClientRoleInfo.oil;
        }

        WoodNum = (int)(WoodNum - overNum * p2);
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        if (Game.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodSlider.value = (float)WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = (float)WoodNum / (float)Game.Instance.ClientRoleInfo.electric;
        }
    }


    void TaxRateResLodUpdate()
    {
        resAllnum = StoneNum + WoodNum + SilverNum;

        // MarketTax is in ten-thousandths, so 500 means 5%: a total of 2000 gives a tax of 100,
        // and the load label shows 1900 over the capacity.
        MaxTaxRate = resAllnum * (MarketTax / 10000);
        TaxRateResNum.text = "-" + GameCoinUtil.ToQianFenHaoString((int)MaxTaxRate);
        ResourcesLoadNum.text = GameCoinUtil.ToQianFenHaoString(resAllnum - (int)MaxTaxRate) + "/" + GameCoinUtil.ToQianFenHaoString((int)ResourcesHelpCapacity);
    }

    /// <summary>
    /// Slider position maps onto the cap, or onto the oil owned if that is smaller. Example: cap
    /// 10000, oil 4000, slider at 0.5 gives 2000.
    /// </summary>
    public void SelectStoneSlider()
    {
        // Returns unless the stone slider is the one being dragged, so a call while another slider
        // is held leaves the picks alone.
        if (_changeType != 1) return;

        if(Game.Instance.ClientRoleInfo.oil >= MaxResourcesLoad)
        {
            StoneNum = (int)(StoneSlider.value * MaxResourcesLoad);
        }
        else
        {
            StoneNum = (int)(StoneSlider.value * Game.Instance.ClientRoleInfo.oil);
        }
        
        SelectStoneNum.text = GameCoinUtil.ToQianFenHaoString(StoneNum);
        resAllnum = StoneNum + WoodNum + SilverNum;
        // The clamp must run before the label update so the tax is computed on the clamped total.
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }

    /// <summary>
    /// Same steps as SelectStoneSlider, scaled by electric owned.
    /// </summary>
    public void SelectWoodSlider()
    {
        if (_changeType != 2) return;

        if (Game.Instance.ClientRoleInfo.electric >= MaxResourcesLoad)
        {
            WoodNum = (int)(WoodSlider.value * MaxResourcesLoad);
        }
        else
        {
            WoodNum = (int)(WoodSlider.value * Game.Instance.ClientRoleInfo.electric);
        }
        
        SelectWoodNum.text = GameCoinUtil.ToQianFenHaoString(WoodNum);
        resAllnum = StoneNum + WoodNum + SilverNum;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }

    /// <summary>
    /// Same steps as SelectStoneSlider, scaled by uranium owned.
    /// </summary>
    public void SelectSilverSlider()
    {
        if (_changeType != 5) return;

        if(Game.Instance.ClientRoleInfo.uranium >= MaxResourcesLoad)
        {
            SilverNum = (int)(SilverSlider.value * MaxResourcesLoad);
        }
        else
        {
            SilverNum = (int)(SilverSlider.value * Game.Instance.ClientRoleInfo.uranium);
        }
        
        SelectSilverNum.text = GameCoinUtil.ToQianFenHaoString(SilverNum);
        resAllnum = StoneNum + WoodNum + SilverNum;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
    }

    /// <summary>
    /// Boost 50 gives the help capacity, which is shown here and is also used as the shared slider
    /// cap, MaxResourcesLoad.
    /// </summary>
    void InitTaxRate()
    {
        int num = Game.RoleBoostsBufferMgr.CommonBufferBoosts(50);

        ResourcesHelpCapacity = num;
        MaxResourcesLoad = num;
        
        ResourcesLoadNum.text = "0/" + GameCoinUtil.ToQianFenHaoString((int)ResourcesHelpCapacity);
    }

    /// <summary>
    /// Shows the player's current oil, electric and uranium, which also set the slider scales.
    /// </summary>
    void InitMyResource()
    {
        MyStoneNum.text = GameCoinUtil.CoinFormat(Game.Instance.ClientRoleInfo.oil);
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.Instance.ClientRoleInfo.electric);
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.Instance.ClientRoleInfo.uranium);
    }

    // Update is called once per frame
    void Update()
    {
    }

}
