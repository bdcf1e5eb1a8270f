/*
 * Confirmation box for curing one carrier with gold. Init stores the produce id and price and
 * fills the label, quality sprite, body texture and country banner from the CVData row.
 * OnClickOkBtn checks the price, may ask for confirmation, then sends the cure request. Any
 * carrier update while enabled closes the window.
 */
using net_pb;
using UnityEngine;

public class CVCureBox : ComponentBase
{
    public UILabel NeedNumLabel;
    public UISprite CVPinzhiSpr;
    public UITexture CVHeadTexture;

    public UITexture CVCountryBanner;

    private int curNeed;
    private int curCVProduceId = -1;



    /// <summary>
    /// Any S2CCVInfoUpdateEvent, not only one for this carrier, triggers CloseThis.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += CloseThis;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= CloseThis;
    }


    public void Init(int CVProduceId, int price, ExlRow line)
    {
        curCVProduceId = CVProduceId;
        curNeed = price;
        NeedNumLabel.text = GameCoinUtil.ToQianFenHaoString(price);
        if (line != null)
        {
            int quality = (int)line.GetRowField(ExlField_CVData.CVQuality);
            SetLv(quality);
            string headTxtName = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headTxtName, true, true);

            int countryId = (int)line.GetRowField(ExlField_CVData.CVCountry);
            CVCountryBanner.mainTexture = ExlField_CVData.GetCountryBanner(countryId);
        }
    }

    /// <summary>
    /// Maps qualities 2, 3, 4 and 5 to the C, B, A and S sprites; other values keep the current
    /// sprite.
    /// </summary>
    private void SetLv(int lv)
    {
        if (lv == 2)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_S";
        }
    }


    /// <summary>
    /// A non-positive price or one above the role's gold stops with a message. After that, a
    /// non-zero cure-cue flag shows text 222 with the price and runs OnClickOkBtn2 as the dialog
    /// callback.
    /// </summary>
    public void OnClickOkBtn()
    {
        if (curNeed <= 0)
        {

            Singleton<MessageTotalMgr>.Instance.PushMessage(-20004);
            return;
        }
        else if (curNeed > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        if (Singleton<Game>.Instance.RoleData[(int)net_pb.E_DataKey.game_cure_cue_state] != 0L)
        {
            MessageCase messageTemp = new MessageCase();
            messageTemp.Show(string.Format(ExlDataMgr.GetText(222),GameCoinUtil.ToQianFenHaoString(curNeed)), WorldUIMain.Instance.CenterCityUI, OnClickOkBtn2);
            return;
        }

        OnClickOkBtn2(null);
    }

    private void OnClickOkBtn2(object obj)
    {
        // The loading indicator closes in CloseThis when the carrier update arrives.
        LittleLoading.Open(10.0f);
        GameSendMsg.C2SCureByMoney(curCVProduceId);
    }

    private void CloseThis(S2CAirCraftCarrier info)
    {
        LittleLoading.Close();
        Singleton<MessageTotalMgr>.Instance.PushMessage(223);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }



}
