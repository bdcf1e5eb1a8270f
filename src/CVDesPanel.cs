/*
 * Fills a carrier captain detail panel from a server carrier message and its CVData table row, and
 * animates six stat sliders toward their ratios. Init stores the message, row, level, exp and
 * quality, then clears every label and slider, computes base values and slider targets, applies
 * boost values and fills the text panel. SetDesActive(true) repeats the compute steps and sets
 * isChange, which lets Update step each slider by 0.1 per frame until all six reach their targets.
 * Only then are the boost ratios passed to the sliders, once. The six *_Max fields are shared
 * state: the bonus ratios divide by them, so base values must be computed first.
 */
using UnityEngine;

/// <summary>
/// 舰长信息界面
/// </summary>
public class CVDesPanel : MonoBehaviour {

    /// <summary>
    /// 头像
    /// </summary>
    public UITexture CVDesHeadIcon;
    /// <summary>
    /// 舰长名称
    /// </summary>
    public UILabel CVDesNameLabel;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel CVDesLabel;
    /// <summary>
    /// 舰长等级
    /// </summary>
    public UILabel CVDesLvLabel;
    /// <summary>
    /// 当前经验值
    /// </summary>
    public UILabel CVDesExpLabel;
    /// <summary>
    /// 特性描述
    /// </summary>
    public UILabel CVSpecialDetLab;

    /// <summary>
    /// 耐久战斗数值显示
    /// </summary>
    public UILabel HealthAttLab;
    /// <summary>
    /// 舰载机占比
    /// </summary>
    public UISlider HealthSlider;
    /// <summary>
    /// 舰载机加成值显示
    /// </summary>
    public UILabel HealthAddAttLab;
    /// <summary>
    /// 炮击战数值显示标签
    /// </summary>
    public UILabel DefValueLabel;
    /// <summary>
    /// 炮击战占比
    /// </summary>
    public UISlider DefSlider;
    /// <summary>
    /// 炮击战数值值显示
    /// </summary>
    public UILabel DefAddValueLabel;

    /// <summary>
    /// 雷击战数值显示
    /// </summary>
    public UILabel SpeedValueLabel;
    /// <summary>
    /// 雷击战占比
    /// </summary>
    public UISlider SpeedSlider;
    /// <summary>
    /// 雷击战数值显示
    /// </summary>
    public UILabel SpeedAddValueLabel;

    /// <summary>
    /// 夜战值数值显示
    /// </summary>
    public UILabel ZhiHuiLiValueLab;
    /// <summary>
    /// 夜战占比显示
    /// </summary>
    public UISlider ZhiHuiLiSlider;
    /// <summary>
    /// 夜战数值显示
    /// </summary>
    public UILabel ZhiHuiLiAddValueLab;

    /// <summary>
    /// 航行数值显示
    /// </summary>
    public UILabel LoadValueLabel;
    /// <summary>
    /// 航行占比
    /// </summary>
    public UISlider LoadSlider;
    /// <summary>
    /// 航行数值显示
    /// </summary>
    public UILabel LoadAddValueLabel;

    /// <summary>
    /// 索敌数值显示
    /// </summary>
    public UILabel GatherValueLabel;
    /// <summary>
    /// 索敌占比
    /// </summary>
    public UISlider GatherSlider;
    /// <summary>
    /// 索敌数值显示
    /// </summary>
    public UILabel GatherAddValueLabel;

    //舰长生产ID
    private int curCVProduceId;
    //舰长id
    private int curCVInfoId;
    /// <summary>
    /// 舰长品质
    /// </summary>
    private int curCVQuality;
    /// <summary>
    /// 耐久战进度条百分比
    /// </summary>
    private float HealthValue;
    /// <summary>
    /// 耐久战特性百分比
    /// </summary>
    private float HealthAddValue;
    /// <summary>
    /// 耐久战最大值
    /// </summary>
    private int Health_Max;
    /// <summary>
    /// 延展防御百分比
    /// </summary>
    private float DefValue;
    /// <summary>
    /// 延展防御特性百分比
    /// </summary>
    private float DefAddValue;
    /// <summary>
    /// 延展防御最大值
    /// </summary>
    private int Def_Max;
    /// <summary>
    /// 雷击战进度条百分比
    /// </summary>
    private float SpeedValue;
    /// <summary>
    /// 雷击战特性百分比
    /// </summary>
    private float SpeedAddValue;
    /// <summary>
    /// 雷击战最大值
    /// </summary>
    private int Speed_Max;
    /// <summary>
    /// 夜战进度条百分比
    /// </summary>
    private float ZhiHuiValue;
    /// <summary>
    /// 夜战特性百分比
    /// </summary>
    private float ZhiHuiAddValue;
    /// <summary>
    /// 夜战最大值
    /// </summary>
    private int ZhiHui_Max;
    /// <summary>
    /// 航行进度条百分比
    /// </summary>
    private float LoadValue;
    /// <summary>
    /// 航行特性百分比
    /// </summary>
    private float LoadAddValue;
    /// <summary>
    /// 航行最大值
    /// </summary>
    private int Load_Max;
    /// <summary>
    /// 索敌进度条百分比
    /// </summary>
    private float GatherValue;
    /// <summary>
    /// 索敌特性百分比
    /// </summary>
    private float GatherAddValue;
    /// <summary>
    /// 索敌最大值
    /// </summary>
    private int Gather_Max;

    //表当前航母行
    private ExlRow curCVLine;
    //当前航母等级
    private int curCVLv;
    //当前航母经验值
    private long curCVExp;
    //当前航母信息
    private net_pb.S2CAirCraftCarrier curCVInfo;

    //控制耐久战进度条
    private bool flag1 = false;
    //控制炮击战进度条
    private bool flag2 = false;
    //控制雷击战进度条
    private bool flag3 = false;
    //控制索敌进度条
    private bool flag4 = false;
    //控制夜战进度条
    private bool flag5 = false;
    //控制航程进度条
    private bool flag6 = false;
    //判断是否跳转
    private bool isChange;

    /// <summary>
    /// Empty; the panel is filled only through Init and SetDesActive.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 初始化航母信息
    /// </summary>
    /// <param name="cvInfo"></param>
    public void Init(net_pb.S2CAirCraftCarrier cvInfo)
    {
        // The row is looked up by infoId before any Set* call, since every later method reads its
        // fields from curCVLine.
        curCVInfo = cvInfo;
        curCVLine = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
        curCVLv = cvInfo.level;
        curCVExp = cvInfo.exp;
        // Quality is kept for SetDesPanel, which uses it with the level to look up the max exp.
        curCVQuality = (int)curCVLine.GetRowField(ExlField_CVData.CVQuality);

        //初始化为0所有的值和所有默认进度条进度
        SetCVNullData();
        //设置基础数值
        SetCVAttribute();
        //设置加成数值
        SetAddProfileValue();
        //设置描述
        SetDesPanel();
    }


    /// <summary>
    /// 设置舰长的基础属性
    /// </summary>
    private void SetCVAttribute()
    {
        //设置耐久战战数值
        int healthValue = ExlField_CVData.GetHpRealValue(curCVInfo.infoId, curCVLv);
        // Health_Max is parsed from the field's string form, while the other maxima are cast
        // directly; either way it is the denominator for both the health target and the health
        // bonus ratio.
        Health_Max = int.Parse(curCVLine.GetRowField(ExlField_CVData.CV_HP_Z).ToString());
        HealthAttLab.text = GameCoinUtil.ToQianFenHaoString(healthValue);
        // The exponent comes from a GameConfig argument as a string; float.Parse throws if that
        // string is not numeric.
        float powerValue = float.Parse(ExlField_GameConfig.GetArg1(83));
        // The target raises both value and max to the same power, so it equals (value/max)^power:
        // value 2500, max 10000 and power 0.5 give 50/100 = 0.5, while power 1 would give the
        // plain ratio used by the other stats.
        HealthValue = (Mathf.Pow(healthValue, powerValue) * 1f) / (Mathf.Pow(Health_Max, powerValue) * 1f);
        //设置炮击战数值
        DefValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetDefRealValue(curCVInfo.infoId, curCVInfo.level));
        // Def_Max is stored in a field because AddValueByAttId later divides the defense bonus by
        // it.
        Def_Max = (int)curCVLine.GetRowField(ExlField_CVData.CVDef_Z);
        // The ratio is computed in float so integer division cannot truncate it to 0; a zero max
        // gives infinity or NaN instead of an exception.
        DefValue = (ExlField_CVData.GetDefRealValue(curCVInfo.infoId, curCVInfo.level) * 1f) / (Def_Max * 1f);
        //设置雷击战数值
        SpeedValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetSpeedRealValue(curCVInfo.infoId, curCVInfo.level)) + " " + ExlDataMgr.GetText(4901);
        Speed_Max = (int)curCVLine.GetRowField(ExlField_CVData.Speed_Z);
        // Each real-value getter is called twice, once for the label and once for the ratio, with
        // curCVInfo.level; curCVLv was copied from that same field in Init.
        SpeedValue = (ExlField_CVData.GetSpeedRealValue(curCVInfo.infoId, curCVInfo.level) * 1f) / (Speed_Max * 1f);
        //设置夜战数值
        int commandValue = ExlField_CVData.GetCommandRealValue(curCVInfo.infoId, curCVInfo.level);
        // The command value is fetched once here for the label, but fetched again below for the
        // ratio.
        ZhiHuiLiValueLab.text = GameCoinUtil.ToQianFenHaoString(commandValue);
        ZhiHui_Max = (int)curCVLine.GetRowField(ExlField_CVData.Command_Z);
        ZhiHuiValue = (ExlField_CVData.GetCommandRealValue(curCVInfo.infoId, curCVInfo.level) * 1f) / (ZhiHui_Max * 1f);
        //设置航程数值
        LoadValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetLoadRealValue(curCVInfo.infoId, curCVInfo.level)) + " " + ExlDataMgr.GetText(4900);
        // The load max is read from the Cargo_Z column.
        Load_Max = (int)curCVLine.GetRowField(ExlField_CVData.Cargo_Z);
        LoadValue = (ExlField_CVData.GetLoadRealValue(curCVInfo.infoId, curCVInfo.level) * 1f) / (Load_Max * 1f);
        //设置索敌数值
        GatherValueLabel.text = GameCoinUtil.ToQianFenHaoString(ExlField_CVData.GetGatherRealValue(curCVInfo.infoId, curCVInfo.level)) + " " + ExlDataMgr.GetText(4904);
        Gather_Max = (int)curCVLine.GetRowField(ExlField_CVData.Gather_Z);
        // The gather ratio is the plain value/max, the same form as defense, speed, command and
        // load.
        GatherValue = (ExlField_CVData.GetGatherRealValue(curCVInfo.infoId, curCVInfo.level) * 1f) / (Gather_Max * 1f);
    }

    /// <summary>
    /// 设置描述界面
    /// </summary>
    private void SetDesPanel()
    {
        // Every field below comes from curCVLine, so a null row leaves all text and the head
        // texture as they were.
        if (curCVLine != null)
        {
            //设置头像
            string headName = curCVLine.GetRowField(ExlField_CVData.HeadRes).ToString();
            // The head texture is loaded by the name stored in the row's HeadRes column.
            CVDesHeadIcon.mainTexture = GameAssetCache.LoadTexture(headName, true, true, true);
            //设置姓名
            CVDesNameLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString()) + ExlDataMgr.GetText(5018);
            //设置描述
            CVDesLabel.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVDescription).ToString());
            //设置等级标签
            CVDesLvLabel.text = curCVLv.ToString();
            //设置经验标签
            //回复的经验有小数点需要去掉小数点造成显示出错
            long maxValue = ExlField_CVLevel.GetMaxExpByLv(curCVQuality, curCVLv);
            // Shows current exp over the max exp for this quality and level, both formatted by
            // ToQianFenHaoString; curCVExp is the long copied in Init.
            CVDesExpLabel.text = GameCoinUtil.ToQianFenHaoString(curCVExp) + "/" + GameCoinUtil.ToQianFenHaoString(maxValue);
            //设置特性描述
            CVSpecialDetLab.text = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVSpecial).ToString());
        }
    }

    /// <summary>
    /// 设置描述界面加成
    /// </summary>
    private void SetAddProfileValue()
    {
        // With no row, no bonus is set and the bonus ratios keep whatever SetCVNullData or an
        // earlier call left.
        if (curCVLine != null)
        {
            //设置特性1加成数值
            int roleBoosID1 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_1);
            // A slot counts only when its boost id is not -1 and is below 200; any other id is
            // skipped without touching a bonus.
            if (roleBoosID1 != -1 && roleBoosID1 < 200)
            {
                // If the RoleBoosts row is missing, the attribute id stays 0, which matches no
                // case in AddValueByAttId, so the slot has no effect.
                ExlRow addBosstRow = ExlDataMgr.RoleBoosts.GetRowById(roleBoosID1);
                int roleBoostRowAttributeId = 0;
                if (addBosstRow != null)
                {
                    roleBoostRowAttributeId = (int)addBosstRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                // The bonus amount is read from the CV row's own value column, not from the boost
                // row.
                int roleBoosAddValue1 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_1);
                // Each call overwrites the bonus for its attribute, so if two slots name the same
                // attribute, the later slot's value wins.
                AddValueByAttId(roleBoostRowAttributeId, roleBoosAddValue1);
            }

            //设置特性2加成数值
            int roleBoosID2 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_2);
            // Same filter and lookup as slot 1, reading the second slot's id and value columns.
            if (roleBoosID2 != -1 && roleBoosID2 < 200)
            {
                ExlRow addBosstRow = ExlDataMgr.RoleBoosts.GetRowById(roleBoosID2);
                int roleBoostRowAttributeId = 0;
                if (addBosstRow != null)
                {
                    roleBoostRowAttributeId = (int)addBosstRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int roleBoosAddValue2 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_2);
                AddValueByAttId(roleBoostRowAttributeId, roleBoosAddValue2);
            }

            //设置特性3加成数值
            int roleBoosID3 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostID_3);
            // Same filter and lookup again for the third slot; this is the last slot, so it
            // overrides slots 1 and 2 for a shared attribute.
            if (roleBoosID3 != -1 && roleBoosID3 < 200)
            {
                ExlRow addBosstRow = ExlDataMgr.RoleBoosts.GetRowById(roleBoosID3);
                int roleBoostRowAttributeId = 0;
                if (addBosstRow != null)
                {
                    roleBoostRowAttributeId = (int)addBosstRow.GetRowField(ExlField_RoleBoosts.AttributeID);
                }
                int roleBoosAddValue3 = (int)curCVLine.GetRowField(ExlField_CVData.SpecialBoostVal_3);
                AddValueByAttId(roleBoostRowAttributeId, roleBoosAddValue3);
            }
        }
    }

    /// <summary>
    /// 根据属性加载相应的特性加成
    /// </summary>
    /// <param name="attributeId"></param>
    /// <param name="val"></param>
    private void AddValueByAttId(int attributeId, int val)
    {
        // Maps a RoleBoosts attribute id to one stat: 2 defense, 3 health, 4 speed, 5 load, 11
        // command, 12 gather; any other id does nothing. The ratio is val over the max set in
        // SetCVAttribute, e.g. val 500 with Def_Max 10000 gives 0.05, and the label shows "+ 500".
        // For health this ratio is linear, although the health target itself is a power ratio.
        switch (attributeId)
        {
            //炮击战
            case 2:
                DefAddValue = val * 1f / (Def_Max * 1f);
                DefAddValueLabel.text = "+ " + val;
                break;
            //耐久战
            case 3:
                HealthAddValue = val * 1f / (Health_Max * 1f);
                HealthAddAttLab.text = "+ " + val;
                break;
            //雷击战
            case 4:
                SpeedAddValue = val * 1f / (Speed_Max * 1f);
                SpeedAddValueLabel.text = "+ " + val;
                break;
            //航行
            case 5:
                LoadAddValue = val * 1f / (Load_Max * 1f);
                LoadAddValueLabel.text = "+ " + val;
                break;
            //夜战
            case 11:
                ZhiHuiAddValue = val * 1f / (ZhiHui_Max * 1f);
                ZhiHuiLiAddValueLab.text = "+ " + val;
                break;
            //索敌
            case 12:
                GatherAddValue = val * 1f / (Gather_Max * 1f);
                GatherAddValueLabel.text = "+ " + val;
                break;
        }
    }

    /// <summary>
    /// 舰长数值所有产初始化0
    /// </summary>
    private void SetCVNullData()
    {
        // Clearing the six flags makes Update wait until every slider reaches its new target again
        // before the bonuses are applied.
        flag1 = false;
        flag2 = false;
        flag3 = false;
        flag4 = false;
        flag5 = false;
        flag6 = false;
        // Bonus ratios are zeroed because AddValueByAttId sets only the attributes named by the
        // current row; without this, a previous carrier's bonus would remain.
        DefAddValue = 0;
        HealthAddValue = 0;
        SpeedAddValue = 0;
        LoadAddValue = 0;
        ZhiHuiAddValue = 0;
        GatherAddValue = 0;
        DefAddValueLabel.text = string.Empty;
        HealthAddAttLab.text = string.Empty;
        SpeedAddValueLabel.text = string.Empty;
        LoadAddValueLabel.text = string.Empty;
        ZhiHuiLiAddValueLab.text = string.Empty;
        GatherAddValueLabel.text = string.Empty;
        HealthAttLab.text = string.Empty;
        // Sliders restart from 0, so the next animation climbs up from empty.
        HealthSlider.value = 0;
        HealthAddAttLab.text = string.Empty;
        DefValueLabel.text = string.Empty;
        DefSlider.value = 0;
        DefAddValueLabel.text = string.Empty;

        SpeedValueLabel.text = string.Empty;
        SpeedSlider.value = 0;
        SpeedAddValueLabel.text = string.Empty;

        ZhiHuiLiValueLab.text = string.Empty;
        ZhiHuiLiSlider.value = 0;
        ZhiHuiLiAddValueLab.text = string.Empty;

        LoadValueLabel.text = string.Empty;
        LoadSlider.value = 0;
        LoadAddValueLabel.text = string.Empty;

        GatherValueLabel.text = string.Empty;
        GatherSlider.value = 0;
        GatherAddValueLabel.text = string.Empty;
    }

    void Update()
    {
        // Runs only while isChange is set, which SetDesActive(true) does; Init alone does not
        // start the animation.
        if (isChange)
        {
            //设置耐久战进度
            if (HealthSlider.value < HealthValue)
            {
                // Each slider moves 0.1 per frame toward its target and is clamped onto it once it
                // passes. For example, a target of 0.35 from 0 goes 0.1, 0.2, 0.3, then 0.4
                // clamped to 0.35, with flag1 set on the fourth frame.
                HealthSlider.value += 0.1f;
                if (HealthSlider.value >= HealthValue)
                {
                    HealthSlider.value = HealthValue;
                    flag1 = true;                   
                }
            }
            else
            {
                // The else branch also covers a slider already at its target: it drops 0.1, lands
                // at or below the target and snaps back, so a finished slider stays put while the
                // others catch up.
                HealthSlider.value -= 0.1f;
                if (HealthSlider.value <= HealthValue)
                {
                    HealthSlider.value = HealthValue;
                    flag1 = true; 
                }
            }
            //设置炮击战进度
            if (DefSlider.value < DefValue)
            {
                DefSlider.value += 0.1f;
                if (DefSlider.value >= DefValue)
                {
                    DefSlider.value = DefValue;
                    flag2 = true;
                }
            }
            else
            {
                DefSlider.value -= 0.1f;
                if (DefSlider.value <= DefValue)
                {
                    DefSlider.value = DefValue;
                    flag2 = true;                  
                }
            }
            //设置雷击战进度
            if (SpeedSlider.value < SpeedValue)
            {
                SpeedSlider.value += 0.1f;
                if (SpeedSlider.value >= SpeedValue)
                {
                    SpeedSlider.value = SpeedValue;
                    flag3 = true;                  
                }
            }
            else
            {
                SpeedSlider.value -= 0.1f;
                if (SpeedSlider.value <= SpeedValue)
                {
                    SpeedSlider.value = SpeedValue;
                    flag3 = true;                   
                }
            }
            //设置索敌进度
            if (GatherSlider.value < GatherValue)
            {
                // Gather sets flag4 and command sets flag5, following the flag field comments
                // rather than the order of the stats.
                GatherSlider.value += 0.1f;
                if (GatherSlider.value >= GatherValue)
                {
                    GatherSlider.value = GatherValue;
                    flag4 = true;
                }
            }
            else
            {
                GatherSlider.value -= 0.1f;
                if (GatherSlider.value <= GatherValue)
                {
                    GatherSlider.value = GatherValue;
                    flag4 = true;                   
                }
            }
            //设置夜战进度
            if (ZhiHuiLiSlider.value < ZhiHuiValue)
            {
                ZhiHuiLiSlider.value += 0.1f;
                if (ZhiHuiLiSlider.value >= ZhiHuiValue)
                {
                    ZhiHuiLiSlider.value = ZhiHuiValue;
                    flag5 = true;                  
                }
            }
            else
            {
                ZhiHuiLiSlider.value -= 0.1f;
                if (ZhiHuiLiSlider.value <= ZhiHuiValue)
                {
                    ZhiHuiLiSlider.value = ZhiHuiValue;
                    flag5 = true; 
                }
            }

            //设置航程进度
            if (LoadSlider.value < LoadValue)
            {
                LoadSlider.value += 0.1f;
                if (LoadSlider.value >= LoadValue)
                {
                    LoadSlider.value = LoadValue;
                    flag6 = true; 
                }
            }
            else
            {
                LoadSlider.value -= 0.1f;
                if (LoadSlider.value <= LoadValue)
                {
                    LoadSlider.value = LoadValue;
                    flag6 = true; 
                }
            }
            // Bonuses are applied only after all six sliders have landed; isChange then clears, so
            // Update stops and each ratio is passed to UISlider.AddValue exactly once, as zero
            // where no boost matched.
            if (flag1 && flag2 && flag3 && flag4 && flag5 && flag6)
            {
                isChange = false;
                //设置附加值

                DefSlider.AddValue(DefAddValue);
                HealthSlider.AddValue(HealthAddValue);
                SpeedSlider.AddValue(SpeedAddValue);
                LoadSlider.AddValue(LoadAddValue);
                ZhiHuiLiSlider.AddValue(ZhiHuiAddValue);
                GatherSlider.AddValue(GatherAddValue);
            }
        }
    }

    /// <summary>
    /// 判断面板是否激活
    /// </summary>
    /// <param name="isActive"></param>
    public void SetDesActive(bool isActive)
    {
        // The object is activated first, then the values are recomputed, with SetCVAttribute ahead
        // of SetAddProfileValue because the bonus ratios divide by the maxima it sets.
        gameObject.SetActive(isActive);
        if (isActive)
        {
            // Bonus ratios and sliders are not reset here, so the sliders animate from their
            // current values in either direction, and stale bonuses are cleared only by an earlier
            // Init or SetDesActive(false).
            SetCVAttribute();
            SetAddProfileValue();
            SetDesPanel();
            isChange = true;
        }
        else{
            // Deactivation stops the animation and clears all values and flags, so the next
            // activation climbs from 0.
            isChange = false;
            //所有数值初始化为0
            SetCVNullData();
        }
    }
}
