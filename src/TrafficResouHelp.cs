/*
 * Drives a panel for sending stone, wood and silver to another player. InitMarket stores the
 * target's ids, zeroes the three sliders, reads the load capacity from a boost value and asks the
 * server for the march time, which comes back through the MarketHelpTime event. Each slider
 * callback turns its slider position into an amount. ResourcesLodUpdate then trims the other two
 * amounts when the combined load passes the capacity, and TaxRateResLodUpdate refreshes the load
 * label and the help button. In the combined load, silver counts Rate times its amount. The
 * _changeType field, set by drag presses and the slider callbacks, tells the trimming step which
 * resource the player is moving, and ClickHelpBtn packs the non-zero amounts into a resource-help
 * march request.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class TrafficResouHelp : ComponentBase
{
    #region SerializeField

    /// <summary>
    /// Ids of the player receiving the help, set by InitMarket. They are sent with both the time
    /// request and the march request, and the role id is also looked up on alliance changes.
    /// </summary>
    public long AHelpRoleId;
    public long AHelpUserId;

    public UITexture Bg;

    public UIButton HelpBtn;
    public UILabel HelpBtnLabel;
    public UILabel TimeLab;
    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    public UILabel ResourcesLoadNum;
    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;

	public UISlider StoneSlider;
	public UISlider WoodSlider;
	public UISlider SilverSlider;

    #endregion SerializeInfo

    #region PrivateVariable

    private int BuildLevel;

    /// <summary>
    /// Read from boost 50 in InitTaxRate and shown as the right-hand side of the load label.
    /// </summary>
    private float ResourcesHelpCapacity;

    /// <summary>
    /// Read as parts per ten thousand: TaxRateResLodUpdate multiplies the total by MarketTax/10000.
    /// </summary>
    private float MarketTax;

    private int StoneNum;

    private int WoodNum;

    private int SilverNum;

    private int OldStoneNum;

    private int OldWoodNum;

    private int OldSilverNum;
    #endregion


    /// <summary>
    /// 0 means no resource is marked as moving, and ResourcesLodUpdate trims nothing. 1, 2 and 3
    /// mark stone, wood and silver.
    /// </summary>
    private int _changeType;

    /// <summary>
    /// Combined load: stone + wood + silver*Rate.
    /// </summary>
    private int resAllnum;

    private Color Blue = new Color(0.29411766f, 0.7137255f, 0.94509804f, 1.0f);

    private float MaxTaxRate = 1;

    /// <summary>
    /// Stays 1 until InitTaxRate copies the capacity into it, so slider callbacks that run before
    /// InitMarket work against a capacity of 1.
    /// </summary>
    private int MaxResourcesLoad = 1;

    /// <summary>
    /// Load weight of one silver unit: 3 silver add 3000 to the combined load.
    /// </summary>
    private int Rate = 1000;

    private void Awake()
    {
    }

    /// <summary>
    /// Handlers added here are removed in OnDisable. A hidden panel gets no slider or server
    /// events, and re-enabling does not register them twice.
    /// </summary>
    private void OnEnable()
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

    private void OnDisable()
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
    /// Runs on every alliance member change. flag stays true only if no member's role_id matches
    /// AHelpRoleId, and in that case the panel closes.
    /// </summary>
    private void Instance_AllianceChangeMember()
    {
        bool flag = true;
        foreach(PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if(member.role_id.Equals(this.AHelpRoleId))
            {
                flag = false;
                break;
            }
        }

        if(flag)
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }

    /// <summary>
    /// Server reply to the time request sent by InitMarket; it closes the loading indicator opened
    /// there.
    /// </summary>
    private void S2CMarketHelpTime(int time)
    {
        LittleLoading.Close();
        TimeLab.text = time.ToSmartTimeFormatString();
    }

    /// <summary>
    /// When turnGray is false and Bg is set, Bg is resized to its texture's pixel size. The loading
    /// indicator stays up until S2CMarketHelpTime arrives.
    /// </summary>
    public void InitMarket(long userId,long roleId,bool turnGray = true)
    {
        if (!turnGray && Bg != null)
        {
            Bg.MakePixelPerfect();
        }
        AHelpUserId = userId;
        AHelpRoleId = roleId;
        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;
        InitMyResource();
        InitTaxRate();

        LittleLoading.Open(10);
        GameSendMsg.C2SMarketHelpTime(AHelpUserId,AHelpRoleId);
    }

    /// <summary>
    /// Needs at least one positive amount; otherwise it shows text 1908 and sends nothing. Each
    /// positive amount becomes one PBNeedResource, so the list has one to three entries. After the
    /// march request, the world UI closes its panels and moves to the player's own position.
    /// </summary>
    private void ClickHelpBtn()
    {
        if(StoneNum <= 0 && WoodNum <= 0 && SilverNum <= 0)
        {
            MessageCase case2 = new MessageCase();
            case2.ShowSingleBtn(ExlDataMgr.GetText(1908), null);
            return;
        }

        List<PBNeedResource> list = new List<PBNeedResource>();

        if(StoneNum > 0)
        {
            PBNeedResource res = new PBNeedResource();
            res.resource_id = (int)FacilityEnum.Stone;
            res.value = StoneNum;
            list.Add(res);
        }
        
        if(WoodNum > 0)
        {
            PBNeedResource res = new PBNeedResource();
            res.resource_id = (int)FacilityEnum.Wood;
            res.value = WoodNum;
            list.Add(res);
        }
        if(SilverNum > 0)
        {
            PBNeedResource res = new PBNeedResource();
            res.resource_id = (int)FacilityEnum.Silver;
            res.value = SilverNum;
            list.Add(res);
        }
        
        GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, AHelpRoleId, AHelpUserId, 0, 0, null, 0, -1, list);

        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> relatInfo = new List<int>();
        relatInfo.Add(1);
        relatInfo.Add(0);
        WorldUIMain.Instance.OnSceneChange(relatInfo, true);
        World.Instance.GotoMyPosition();
    }

    /// <summary>
    /// Releasing any slider resets _changeType to 0; pressing one marks which resource is being
    /// dragged.
    /// </summary>
    private void SliderFinish()
    {
        _changeType = 0;
    }
    private void onDragPressedStone()
    {
        _changeType = 1;
    }
    private void onDragPressedWood()
    {
        _changeType = 2;
    }
    private void onDragPressedSilver()
    {
        _changeType = 3;
    }

    /// <summary>
    /// Acts only when resAllnum exceeds MaxResourcesLoad. The overflow is taken from the two
    /// resources not being dragged, in proportion to their share of their combined load, and then
    /// the dragged one is clamped to what remains. Example with capacity 10000, wood 3000 and
    /// silver 2: dragging stone to 8000 gives a total of 13000 and an overflow of 3000. Wood loses
    /// 3000*0.6 and drops to 1200. Silver drops to 800 load, which integer division turns into 0
    /// units. Stone stays 8000, and the new total is 9200.
    /// </summary>
    private void ResourcesLodUpdate()
    {
        //max load
        float maxResOverNum = resAllnum - MaxResourcesLoad;

        if (resAllnum <= MaxResourcesLoad)
        {
            return;
        }
        maxResOverNum = resAllnum - MaxResourcesLoad;
        switch (_changeType)
        {
            case 1:
                ProcessResExceptStone(maxResOverNum);
                // The dragged resource keeps its value unless trimming left less capacity, so the
                // total stays within the limit.
                StoneNum = Mathf.Min(StoneNum, MaxResourcesLoad - WoodNum - SilverNum*Rate);
                break;
            case 2:
                ProcessResExceptWood(maxResOverNum);
                WoodNum = Mathf.Min(WoodNum, MaxResourcesLoad - StoneNum - SilverNum*Rate);
                break;
            case 3:
                ProcessResExceptSilver(maxResOverNum);
                // Silver is set to the whole units that fit in the capacity left after stone and
                // wood, rounding down. With capacity 10000, stone 4000 and wood 3500, that is 2
                // units.
                SilverNum = (MaxResourcesLoad - StoneNum-WoodNum)/Rate;
                break;
            default:
                break;
        }

        // Recomputed so later steps see the trimmed total.
        resAllnum = StoneNum + WoodNum + SilverNum*Rate;
    }
    /// <summary>
    /// The shares dSum and sSum add up to 1, so wood and silver together lose overNum load. Each
    /// slider is rewritten on the same scale the matching Select callback uses (the smaller of
    /// local stock and capacity), so the handles match the trimmed amounts.
    /// </summary>
    private void ProcessResExceptStone(float overNum)
    {
        float allNum = WoodNum + SilverNum*Rate;
        float dSum = WoodNum / allNum;
        float sSum = SilverNum * Rate / allNum;

        WoodNum = (int)(WoodNum - overNum * dSum);
        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);

        if(Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Game.LocalResMgr.GetLocalWood();
        }


        // The cast applies before the division by Rate, so silver is reduced in load units and
        // then rounded down to whole units.
        SilverNum = (int)(SilverNum*Rate - overNum * sSum)/Rate;
        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);
        
        if (Game.LocalResMgr.GetLocalSilver()*Rate >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum*Rate / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Game.LocalResMgr.GetLocalSilver();
        }

        InitMyResource();
    }
    /// <summary>
    /// Same proportional trim as ProcessResExceptStone, taken from stone and silver while wood is
    /// being dragged.
    /// </summary>
    private void ProcessResExceptWood(float overNum)
    {
        
        float allNum = StoneNum + SilverNum * Rate;
        float sSum = StoneNum / allNum;
        float dSum = SilverNum * Rate / allNum;

        StoneNum = (int)(StoneNum - overNum * sSum);
        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);

        if(Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Game.LocalResMgr.GetLocalStone();
        }

        SilverNum = (int)(SilverNum*Rate - overNum * dSum)/Rate;
        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= MaxResourcesLoad)
        {
            SilverSlider.value = SilverNum * Rate / (float)MaxResourcesLoad;
        }
        else
        {
            SilverSlider.value = SilverNum / (float)Game.LocalResMgr.GetLocalSilver();
        }

        InitMyResource();
    }
    /// <summary>
    /// Silver is left out of the shares here, so the whole overflow comes off stone and wood.
    /// </summary>
    private void ProcessResExceptSilver(float overNum)
    {
        
        float allNum = StoneNum + WoodNum;
        float sSum = StoneNum / allNum;
        float dSum = WoodNum / allNum;

        StoneNum = (int)(StoneNum - overNum * sSum);
        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);

        if(Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
        {
            StoneSlider.value = StoneNum / (float)MaxResourcesLoad;
        }
        else
        {
            StoneSlider.value = StoneNum / (float)Game.LocalResMgr.GetLocalStone();
        }

        WoodNum = (int)(WoodNum - overNum * dSum);
        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);
       
        if(Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
        {
            WoodSlider.value = WoodNum / (float)MaxResourcesLoad;
        }
        else
        {
            WoodSlider.value = WoodNum / (float)Game.LocalResMgr.GetLocalWood();
        }

        InitMyResource();
    }

    /// <summary>
    /// Tax is the total times MarketTax/10000, truncated. With a total of 9200 and MarketTax 500,
    /// the label shows 8740 over the capacity. The help button is disabled only when the load after
    /// tax is exactly zero.
    /// </summary>
    private void TaxRateResLodUpdate()
    {
        resAllnum = StoneNum + WoodNum + SilverNum*Rate;

        MaxTaxRate = resAllnum*(MarketTax/10000f);
      
        ResourcesLoadNum.text = (GameCoinUtil.CoinFormat(resAllnum -(int)MaxTaxRate) + "/[96FF7C]" + GameCoinUtil.CoinFormat((int)ResourcesHelpCapacity));

        if(resAllnum - (int)MaxTaxRate == 0)
        {
            HelpBtn.isEnabled = false;
            HelpBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
        }
        else
        {
            HelpBtn.isEnabled = true;
            HelpBtnLabel.color = Color.white;
        }
    }

    /// <summary>
    /// The slider range is the smaller of local stone and capacity: with 5000 stone and capacity
    /// 10000, a slider at 0.5 selects 2500. resAllnum must include the new amount before
    /// ResourcesLodUpdate trims, and the tax label is then drawn from the trimmed values.
    /// </summary>
    public void SelectStoneSlider()
    {
        _changeType = 1;

        if(Game.LocalResMgr.GetLocalStone() >= MaxResourcesLoad)
        {
            StoneNum = (int)(StoneSlider.value * MaxResourcesLoad);
        }
        else
        {
            StoneNum = (int)(StoneSlider.value * (float)Game.LocalResMgr.GetLocalStone());
        }

        SelectStoneNum.text = GameCoinUtil.CoinFormat(StoneNum);

        resAllnum = StoneNum + WoodNum + SilverNum*Rate;
      
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();

    }

    public void SelectWoodSlider()
    {
        _changeType = 2;
        
        if (Game.LocalResMgr.GetLocalWood() >= MaxResourcesLoad)
        {
            WoodNum = (int)(WoodSlider.value * MaxResourcesLoad);
        }
        else
        {
            WoodNum = (int)(WoodSlider.value * (float)Game.LocalResMgr.GetLocalWood());
        }

        SelectWoodNum.text = GameCoinUtil.CoinFormat(WoodNum);

        resAllnum = StoneNum + WoodNum + SilverNum*Rate;
        
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }

    /// <summary>
    /// Silver is scaled by Rate when compared with the capacity. With capacity 10000 and enough
    /// silver, the slider spans 10 units, so 0.5 selects 5.
    /// </summary>
    public void SelectSilverSlider()
    {
        _changeType = 3;
       
        if (Game.LocalResMgr.GetLocalSilver()*Rate >= MaxResourcesLoad)
        {
            SilverNum = (int)(SilverSlider.value * MaxResourcesLoad/Rate);
        }
        else
        {
            SilverNum = (int)(SilverSlider.value * (float)Game.LocalResMgr.GetLocalSilver());
        }

        SelectSilverNum.text = GameCoinUtil.CoinFormat(SilverNum);

        resAllnum = StoneNum + WoodNum + SilverNum*Rate;
        
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }

    /// <summary>
    /// The capacity comes from the total of boost 50 and also becomes MaxResourcesLoad, the limit
    /// the trimming enforces. The button starts disabled until a slider gives a non-zero load after
    /// tax.
    /// </summary>
    private void InitTaxRate()
    {
        int val = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(50);
        ResourcesHelpCapacity = val;
        MaxResourcesLoad = (int)ResourcesHelpCapacity;

        ResourcesLoadNum.text = "0/[3DDB29]" + GameCoinUtil.CoinFormat((int)ResourcesHelpCapacity);
        HelpBtn.isEnabled = false;
        HelpBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);

    }


    /// <summary>
    /// Shows the player's current stock of each resource; it is called after each slider change and
    /// trim so the numbers stay current.
    /// </summary>
    private void InitMyResource()
    {
        MyStoneNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());

    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    void Update () {
	
	}

    
   
}
