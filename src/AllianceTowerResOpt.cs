/*
 * Lets the player choose amounts of three resources with sliders to send to the alliance tower,
 * keeps their weighted total under a transport limit, and sends a march that carries them. Each
 * slider handler turns its slider position into an amount; ResourcesLodUpdate then cuts the other
 * two resources in proportion when the total is over the limit, and TaxRateResLodUpdate refreshes
 * the amount and time labels and the send button. UraniumNum counts Rate times toward the total,
 * the other two count one for one. Start must run before InitMarket and the sliders, since the
 * limit and time rate come from config row 97 there.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceTowerResOpt : ComponentBase
{
    /// <summary>
    /// Holds the tax amount taken from the current total, worked out in TaxRateResLodUpdate.
    /// </summary>
    float MaxTaxRate = 1.0f;
    /// <summary>
    /// Weight of one UraniumNum unit in the total: 2 units count as 2000.
    /// </summary>
    int Rate = 1000;

    public UILabel ResNumLimitLab;
    public UILabel ResTimeLimitLab;
    public UIButton HelpBtn;
    public UILabel HelpBtnLabel;
    public UILabel TimeLab;
    //资源余额
    public UILabel MyStoneNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    //运输量哪
    public UILabel SelectStoneNum;
    public UILabel SelectWoodNum;
    public UILabel SelectSilverNum;
    public UISlider StoneSlider;
    public UISlider WoodSlider;
    public UISlider SilverSlider;


    /// <summary>
    /// Weighted total of the three chosen amounts, recalculated by each slider handler.
    /// </summary>
    private long resAllnum;     //资源总量

    int BuildLevel;
    long _resNumLimit;//运输上限
    int _resTimeLimitRate;
    float MarketTax;
    long OilNum;
    long ElectricNum;
    long UraniumNum;
    /// <summary>
    /// Which slider is being dragged: 1 OilNum, 2 ElectricNum, 3 UraniumNum, 0 none;
    /// ResourcesLodUpdate keeps the dragged one and trims the rest.
    /// </summary>
    int _changeType = 0;
    UnityEngine.Color Blue = new UnityEngine.Color(0.2941176593f, 0.7137255073f, 0.9450980425f, 1);

    /// <summary>
    /// Drag press marks the active slider and drag finish clears it; OnDisable removes the same six
    /// handlers.
    /// </summary>
    private void OnEnable()
    {
        StoneSlider.onDragFinished += SliderFinish;
        WoodSlider.onDragFinished += SliderFinish;
        SilverSlider.onDragFinished += SliderFinish;
        StoneSlider.onDragPressed += onDragPressedOil;
        WoodSlider.onDragPressed += onDragPressedElectric;
        SilverSlider.onDragPressed += onDragPressedUranium;
    }
    private void OnDisable()
    {
        StoneSlider.onDragFinished -= SliderFinish;
        WoodSlider.onDragFinished -= SliderFinish;
        SilverSlider.onDragFinished -= SliderFinish;
        StoneSlider.onDragPressed -= onDragPressedOil;
        WoodSlider.onDragPressed -= onDragPressedElectric;
        SilverSlider.onDragPressed -= onDragPressedUranium;
    }

    void Start()
    {
        _resNumLimit = int.Parse(ExlField_GameConfig.GetArg1(97));
        _resTimeLimitRate = int.Parse(ExlField_GameConfig.GetArg2(97));
    }

    public void InitMarket()
    {
        StoneSlider.value = 0;
        WoodSlider.value = 0;
        SilverSlider.value = 0;
        ResNumLimitLab.text = 0 + "/" + _resNumLimit;
        // The time limit shown is the amount limit divided by the time rate, e.g. 100000 / 50 =
        // 2000 seconds, with the current time starting at 00:00.
        ResTimeLimitLab.text = "00:00/[96FF7C]" + DateTimeExtend.ToMinuteSecondString((int)((float)_resNumLimit / (float)_resTimeLimitRate * 1f));
        InitMyResource();
        SetMarketHelpTime();
    }

    /// <summary>
    /// Travel time from the player's position to the alliance tower, found by turning both land
    /// points into world units and passing a speed made of config arg 98 times config arg 17.
    /// </summary>
    void SetMarketHelpTime()
    {
        int num = int.Parse(ExlField_GameConfig.GetArg1(98));
        WorldUnit staPos1 = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
        Singleton<Game>.Instance.ClientRoleInfo.point.y);

        WorldUnit staPos2 = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);

        float moveTimes = WorldMarchMgr.GetMoveTotalTime(new UnityEngine.Vector2(staPos1.x, staPos1.y),
                        new UnityEngine.Vector2(staPos2.x, staPos2.y), num * float.Parse(ExlField_GameConfig.GetArg2(17)));

        TimeLab.text = DateTimeExtend.ToMinuteSecondString(Mathf.RoundToInt(moveTimes));

    }

    void SliderFinish()
    {
        _changeType = 0;
    }

    void onDragPressedOil()
    {
        _changeType = 1;
    }

    void onDragPressedElectric()
    {
        _changeType = 2;
    }

    void onDragPressedUranium()
    {
        _changeType = 3;
    }

    /// <summary> 资源量超出后 按比例处理各项资源 </summary>
    void ResourcesLodUpdate()
    {
        // Nothing changes while the total is within the limit; otherwise overNum is how far over
        // it is.
        float overNum = (resAllnum - _resNumLimit);
        if (resAllnum <= _resNumLimit) return;

        overNum = resAllnum - _resNumLimit;

        switch (_changeType)
        {
            case 0:
                break;
            case 1:
                // Example with limit 10000: OilNum dragged to 8000 with ElectricNum 3000 and
                // UraniumNum 1 (weight 1000) gives 12000, 2000 over; ElectricNum drops by 1500 to
                // 1500 and UraniumNum falls to 0, then OilNum becomes 10000 - 1500 - 0 = 8500,
                // capped by what is held.
                ProcessResExceptStone(overNum);     //除了石油
                //得到最终资源量 为运输上限数量
                OilNum = _resNumLimit - ElectricNum - UraniumNum * Rate;
                // The dragged resource takes whatever room the limit has left after the others are
                // cut, but never more than is held, so the total can end below the limit.
                if (OilNum > Game.LocalResMgr.GetLocalStone())
                {
                    OilNum = (int)Game.LocalResMgr.GetLocalStone();
                }
                break;
            case 2:
                ProcessResExceptWood(overNum);      //除了木头
                ElectricNum = _resNumLimit - OilNum - UraniumNum * Rate;
                if (ElectricNum > Game.LocalResMgr.GetLocalWood())
                {
                    ElectricNum = (int)Game.LocalResMgr.GetLocalWood();
                }
                break;
            case 3:
                ProcessResExceptSilver(overNum);        //除了金银
                // Whole division by Rate, so room under 1000 buys no UraniumNum unit.
                UraniumNum = (_resNumLimit - OilNum - ElectricNum) / Rate;
                if (UraniumNum > Game.LocalResMgr.GetLocalSilver())
                {
                    UraniumNum = (int)Game.LocalResMgr.GetLocalSilver();
                }
                // Whatever branch ran, resAllnum is then recomputed from the three amounts; with
                // _changeType 0 it is left over the limit.
                break;
        }

        //得到最终资源量 为运输上限数量
        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;
    }


    /// <summary>
    /// Splits the excess over ElectricNum and UraniumNum by their shares of the weighted sum, e.g.
    /// 3000 and 1000 give 75% and 25%, then moves their labels and sliders to match.
    /// </summary>
    void ProcessResExceptStone(float overNum)
    {

        //超过资源量后转化为剩余数量等比例原资源
        float sumResNum = ElectricNum + UraniumNum * Rate;
        float percent1 = (ElectricNum / sumResNum);
        float percent2 = (UraniumNum * Rate / sumResNum);

        //处理木材
        ElectricNum = (int)(ElectricNum - overNum * percent1);
        if (ElectricNum > Game.LocalResMgr.GetLocalWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetLocalWood();

        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);
        // The slider scale must match SelectWoodSlider: it spans the limit when holdings reach it,
        // otherwise the holdings.
        if (Game.LocalResMgr.GetLocalWood() >= _resNumLimit)
        {
            WoodSlider.value = (ElectricNum) / (float)(_resNumLimit);
        }
        else
        {
            WoodSlider.value = (ElectricNum) / (float)(Game.LocalResMgr.GetLocalWood());
        }

        //处理白银
        UraniumNum = (int)(UraniumNum * Rate - overNum * percent2) / Rate;
        // UraniumNum is cut in weighted units and divided back by Rate, so a cut of 500 from one
        // unit (1000) leaves 0.
        if (UraniumNum > Game.LocalResMgr.GetLocalSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetLocalSilver();
        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= _resNumLimit)
        {
            SilverSlider.value = (UraniumNum * Rate) / (float)(_resNumLimit);
        }
        else
        {
            SilverSlider.value = (UraniumNum) / (float)(Game.LocalResMgr.GetLocalSilver());
        }
        InitMyResource();
    }


    /// <summary>
    /// Same proportional cut as ProcessResExceptStone, applied to OilNum and UraniumNum while
    /// ElectricNum is being dragged.
    /// </summary>
    void ProcessResExceptWood(float overNum)
    {
        //超过资源量后转化为剩余数量等比例原资源
        float sumResNum = OilNum + UraniumNum * Rate;
        float percent1 = (OilNum / sumResNum);
        float percent2 = (UraniumNum * Rate / sumResNum);

        //处理石油
        OilNum = (int)(OilNum - overNum * percent1);
        if (OilNum > Game.LocalResMgr.GetLocalStone())
        {
            OilNum = (int)Game.LocalResMgr.GetLocalStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);
        if (Game.LocalResMgr.GetLocalStone() >= _resNumLimit)
        {
            StoneSlider.value = (OilNum) / (float)(_resNumLimit);
        }
        else
        {
            StoneSlider.value = (OilNum) / (float)(Game.LocalResMgr.GetLocalStone());
        }


        //处理白银
        UraniumNum = (int)(UraniumNum * Rate - overNum * percent2) / Rate;
        if (UraniumNum > Game.LocalResMgr.GetLocalSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetLocalSilver();

        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= _resNumLimit)
        {
            SilverSlider.value = (UraniumNum * Rate) / (float)(_resNumLimit);
        }
        else
        {
            SilverSlider.value = (UraniumNum) / (float)(Game.LocalResMgr.GetLocalSilver());
        }
        InitMyResource();
    }


    /// <summary>
    /// Same proportional cut applied to OilNum and ElectricNum while UraniumNum is being dragged;
    /// UraniumNum is left to SelectSilverSlider.
    /// </summary>
    void ProcessResExceptSilver(float overNum)
    {
        //超过资源量后转化为剩余数量等比例原资源
        float sumResNum = OilNum + ElectricNum;
        float percent1 = (OilNum / sumResNum);
        float percent2 = (ElectricNum / sumResNum);

        //处理石油
        OilNum = (int)(OilNum - overNum * percent1);
        if (OilNum > Game.LocalResMgr.GetLocalStone())
        {
            OilNum = (int)Game.LocalResMgr.GetLocalStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);
        if (Game.LocalResMgr.GetLocalStone() >= _resNumLimit)
        {
            StoneSlider.value = (OilNum) / (float)(_resNumLimit);
        }
        else
        {
            StoneSlider.value = (OilNum) / (float)(Game.LocalResMgr.GetLocalStone());
        }

        //处理木材
        ElectricNum = (int)(ElectricNum - overNum * percent2);
        if (ElectricNum > Game.LocalResMgr.GetLocalWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetLocalWood();

        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);
        if (Game.LocalResMgr.GetLocalWood() >= _resNumLimit)
        {
            WoodSlider.value = (ElectricNum) / (float)(_resNumLimit);
        }
        else
        {
            WoodSlider.value = (ElectricNum) / (float)(Game.LocalResMgr.GetLocalWood());
        }

        InitMyResource();
    }

    void TaxRateResLodUpdate()
    {
        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;
        // MarketTax is in units of 1/10000: a total of 10000 with MarketTax 500 gives a tax of 500
        // and a net of 9500.
        MaxTaxRate = resAllnum * (MarketTax / 10000f);
        // The amount and time labels are coloured on the side that binds: the current side once
        // the net total reaches the limit, the limit side otherwise.
        if ((resAllnum - (int)MaxTaxRate) >= _resNumLimit)
        {
            ResNumLimitLab.text = "[96FF7C]" + GameCoinUtil.ToQianFenHaoString((resAllnum - (int)MaxTaxRate)) + "/" + GameCoinUtil.ToQianFenHaoString((int)_resNumLimit);
            // Current time is the net amount divided by 50, e.g. 9500 gives 190 seconds.
            ResTimeLimitLab.text = "[96FF7C]" + DateTimeExtend.ToMinuteSecondString((int)((resAllnum - MaxTaxRate) / 50f))
                + "/" + DateTimeExtend.ToMinuteSecondString((int)((float)_resNumLimit / (float)_resTimeLimitRate * 1f));
        }
        else
        {
            ResNumLimitLab.text = GameCoinUtil.ToQianFenHaoString((resAllnum - (int)MaxTaxRate)) + "/[96FF7C]" + GameCoinUtil.ToQianFenHaoString((int)_resNumLimit);
            ResTimeLimitLab.text = DateTimeExtend.ToMinuteSecondString((int)((resAllnum - MaxTaxRate) / 50f)) + "/[96FF7C]"
                + DateTimeExtend.ToMinuteSecondString((int)((float)_resNumLimit / (float)_resTimeLimitRate * 1f));
        }

        // The send button works only when the net total is nonzero, and its label is greyed while
        // it is disabled.
        if (resAllnum - (int)MaxTaxRate == 0)
        {
            HelpBtn.isEnabled = false;
            //运输按钮标题颜色
            HelpBtnLabel.color = new UnityEngine.Color(0.5568627567f, 0.5568627567f, 0.5568627567f);

        }
        else
        {
            HelpBtn.isEnabled = true;
            HelpBtnLabel.color = UnityEngine.Color.white;
        }
    }


    //石油滑动条 [0-1]
    public void SelectStoneSlider()
    {
        // The amount is the slider fraction of the limit, or of the holdings when they are below
        // it, e.g. 0.5 of 10000 gives 5000; it is then capped at the holdings.
        _changeType = 1;
        if (Game.LocalResMgr.GetLocalStone() >= _resNumLimit)
        {
            OilNum = (int)(StoneSlider.value * _resNumLimit);
        }
        else
        {
            OilNum = (int)(StoneSlider.value * Game.LocalResMgr.GetLocalStone());
        }
        if (OilNum > Game.LocalResMgr.GetLocalStone())
        {
            OilNum = (int)Game.LocalResMgr.GetLocalStone();
        }
        SelectStoneNum.text = GameCoinUtil.CoinFormat(OilNum);

        // Total is recomputed before trimming so ResourcesLodUpdate sees the new amount; the
        // labels are refreshed afterwards from the trimmed values.
        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }

    //木头滑动条
    public void SelectWoodSlider()
    {
        // Same mapping as SelectStoneSlider, for ElectricNum and the wood holdings.
        _changeType = 2;
        if (Game.LocalResMgr.GetLocalWood() >= _resNumLimit)
        {
            ElectricNum = (int)(WoodSlider.value * _resNumLimit);
        }
        else
        {
            ElectricNum = (int)(WoodSlider.value * Game.LocalResMgr.GetLocalWood());
        }
        if (ElectricNum > Game.LocalResMgr.GetLocalWood())
        {
            ElectricNum = (int)Game.LocalResMgr.GetLocalWood();
        }
        SelectWoodNum.text = GameCoinUtil.CoinFormat(ElectricNum);

        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }

    //白银滑动条
    public void SelectSilverSlider()
    {
        _changeType = 3;
        // Holdings are compared in weighted units; when they reach the limit the slider spans
        // limit / Rate units, e.g. 10000 / 1000 = 10.
        if (Game.LocalResMgr.GetLocalSilver() * Rate >= _resNumLimit)
        {
            UraniumNum = (int)(SilverSlider.value * _resNumLimit / Rate);
        }
        else
        {
            UraniumNum = (int)(SilverSlider.value * Game.LocalResMgr.GetLocalSilver());
        }
        if (UraniumNum > Game.LocalResMgr.GetLocalSilver())
        {
            UraniumNum = (int)Game.LocalResMgr.GetLocalSilver();
        }
        SelectSilverNum.text = GameCoinUtil.CoinFormat(UraniumNum);

        resAllnum = OilNum + ElectricNum + UraniumNum * Rate;
        ResourcesLodUpdate();
        TaxRateResLodUpdate();
        InitMyResource();
    }

    /// <summary>
    /// Shows what the player currently holds of each resource, not the chosen amounts.
    /// </summary>
    void InitMyResource()
    {
        MyStoneNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }

    /// <summary> 帮助按钮-C2SMarch </summary>
    void OnClickHelpBtn()
    {
        // With nothing chosen, a message box with text 1908 is shown and no march is sent.
        if (OilNum <= 0 && ElectricNum <= 0 && UraniumNum <= 0)
        {
            MessageCase MCase = new MessageCase();
            MCase.ShowSingleBtn(ExlDataMgr.GetText(1908), null);
            return;
        }

        // Only positive amounts go into the march's resource list, each under its own resource id.
        List<PBNeedResource> needRes = new List<PBNeedResource>();
        if (OilNum > 0)
        {
            PBNeedResource Res = new PBNeedResource();
            Res.resource_id = 4;
            Res.value = OilNum;
            needRes.Add(Res);
        }
        if (ElectricNum > 0)
        {
            PBNeedResource Res = new PBNeedResource();
            Res.resource_id = 3;
            Res.value = ElectricNum;
            needRes.Add(Res);
        }
        if (UraniumNum > 0)
        {
            PBNeedResource Res = new PBNeedResource();
            Res.resource_id = 2;
            Res.value = UraniumNum;
            needRes.Add(Res);

        }

        WorldUnit toUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x,
            Game.AlliancesMgr.AllianceInfo.towerPoint.y);
        // Sends a CVPResOptTo march to the tower's world cell carrying the chosen resources, then
        // closes the panels and returns the view to the player's position.
        GameSendMsg.C2SMarch(WorldMarchEnum.CVPResOptTo, toUnit.x,
            toUnit.y, 0, 0, 0, 0, null, 0, -1, needRes);
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> heads = new List<int>() { 1, 0 };
        WorldUIMain.Instance.OnSceneChange(heads, true);
        World.Instance.GotoMyPosition();
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
