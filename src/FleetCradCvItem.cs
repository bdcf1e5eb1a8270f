/*
 * Shows one aircraft carrier on the fleet card. SetCvinfo takes a server carrier record and looks
 * up its table row. From these it fills the name, level, quality colors, body texture, country
 * banner and health bar, then sets the status icon through setState. If no row exists for infoId,
 * only prodoucId is stored and the view keeps its earlier contents.
 */
using UnityEngine;

public class FleetCradCvItem : MonoBehaviour
{
    public UISprite CvZheZhao;
    public UISprite CvZheZhaoTiao;
    public UISprite CvZheZhaoTiaoDown;
    public UISlider CVHealthBar;
    public UILabel CurHealthVal;
    public UILabel MaxHealthVal;
    public GameObject CvTitleShow;
    public UITexture CvTexture;
    public UISprite CvStrctIcon;
    public UITexture CvFlagIcon;
    public UILabel CvLvLable;
    public UILabel CvName;
    public UISprite CvQuality;
    public UISprite CvBiaozhi;
    public UISprite PressBg;

    /// <summary>
    /// Copied from the record's produceId before the table lookup, so it is set even when SetCvinfo
    /// returns early.
    /// </summary>
    public int prodoucId;
    private net_pb.S2CAirCraftCarrier _warShipInfo;
    private int _warShipId;
    public void SetCvinfo(net_pb.S2CAirCraftCarrier _warShipInfo)
    {
        this.prodoucId = _warShipInfo.produceId;
        ExlRow rowById = ExlDataMgr.CVData.GetRowById(_warShipInfo.infoId);
        if (rowById == null)
        {
            return;
        }
        string path = rowById.GetRowField(ExlField_CVData.BodyRes).ToString();
        int quality = ExlField_CVData.GetQuality(_warShipInfo.infoId);
        // The bar fraction is currentHp divided by the level-scaled maximum HP from the table; for
        // example, 300 of 1200 gives 0.25. A maximum of 0 makes the float division yield Infinity
        // or NaN.
        int num = _warShipInfo.currentHp;
        long hpRealValue = ExlField_CVData.GetHpRealValue(_warShipInfo.infoId, _warShipInfo.level);
        this.CvName.text = ExlField_CVData.GetName(_warShipInfo.infoId);
        this.CvName.color = Game.DockMgr.GetQualityColor(quality);
        this.CvZheZhao.color = GameAssetCache.GetQualityPlaneBgColor(quality);
        this.CvZheZhaoTiao.color = GameAssetCache.GetQualityPlaneBoundColor(quality);
        this.CvZheZhaoTiaoDown.color = GameAssetCache.GetQualityPlaneBoundColor(quality);
        this.CvTexture.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
        this.CvLvLable.text = ExlDataMgr.GetText(2000173) + _warShipInfo.level.ToString();
        this.CvLvLable.color = Game.DockMgr.GetQualityColor(quality);
        this.CvFlagIcon.mainTexture = ExlField_CVData.GetCountryBanner((int)rowById.GetRowField(ExlField_CVData.CVCountry));
        this.CvQuality.spriteName = Game.DockMgr.GetqualityIcon(quality);
        this.CVHealthBar.value = ((float)num * 1f) / ((float)hpRealValue * 1f);
        // The int current HP is widened to long for this comparison. Only a carrier below full HP
        // in state DAMAGE_NOT_UPDATE gets the alternate bar sprite, and every other case keeps the
        // default sprite.
        if (num == hpRealValue)
        {
            PressBg.spriteName = "MT-hangmuxuetiao_lv";
        }
        else
        {
            PressBg.spriteName = "MT-hangmuxuetiao_lv";
            if (_warShipInfo.state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE)
            {
                PressBg.spriteName = "MT-hangmuxuetiao";
            }
        }
        this.setState(_warShipInfo.state);
    }

    /// <summary>
    /// Each state from 0 to 5 selects its own status sprite. Any other value still shows the icon
    /// but keeps whatever sprite it already had.
    /// </summary>
    private void setState(int state)
    {
        this.CvStrctIcon.gameObject.SetActive(true);
        if (state == 0)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_fuxianzhong";
        }
        else if (state == 1)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_daimingzhong";
        }
        else if (state == 2)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_zhufangzhong";
        }
        else if (state == 3)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_weixiuzhong";
        }
        else if (state == 4)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_waichuzhong";
        }
        else if (state == 5)
        {
            this.CvStrctIcon.spriteName = "MT-zhuangtai_jijiezhong";
        }
    }

    /// <summary>
    /// Ids of zero or less hide the marker, and ids 1 to 5 show the matching numbered sprite. Ids
    /// above 5 show the marker with whatever sprite it already had.
    /// </summary>
    private void setBianDui(int bianduiId)
    {
        CvBiaozhi.gameObject.SetActive(true);
        if (bianduiId <= 0)
        {
            this.CvBiaozhi.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            this.CvBiaozhi.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            this.CvBiaozhi.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            this.CvBiaozhi.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            this.CvBiaozhi.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            this.CvBiaozhi.spriteName = "TY-biandui_5";
        }
    }

}
