/*
 * Drives one carrier card in a research list. Init reads a table row to fill the portrait, name,
 * quality colors and piece progress, and shows either a gold get/buy section or a paid-purchase
 * section. Refresh then reads the owned piece count from Game.CVMgr.CVPieceList to update the
 * progress bar and the exchange flag isGetThis. While the card is enabled it listens to two Game
 * events: one updates isGetThis and the other re-evaluates the free-claim button. The button
 * handlers open LittleLoading and send get, buy, pay or exchange requests; CanReveice closes the
 * spinner. Init must run before Refresh and the click handlers, since they rely on the ids and the
 * row it stores.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class CVResearchList : MonoBehaviour
{
    public UITexture CVHeadTexture;
    public UILabel CVNameLabel;
    public UISprite CVNameTiaoSpr;
    public UISprite CVPinZhiSpr;
    
    
    public CVDesPanel CVDesObj;
    public CVSortSpColor cvResearchBgColor;
    public UISprite CVPinZhiBg;
    public UISprite CVPinZhiBgYun;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;

    public GameObject GetBuyObj;
    public UILabel RequireLabel;
    public UIButton GetBtn;
    public UILabel GetBtnLabel;
    public UILabel HaveGetBtnLabel;

    public GameObject OnlyBuyObj;
    public UIButton PayButBtn;
    public UILabel PayBuyBtnLabel;
    public UILabel HavePayBtnLabel;

    public UISlider PatchNumSlider;
    public UILabel CurPatchNumLabel;
    public GameObject ResearchEffectParent;
     public GameObject ResearchEffect;
    public GameObject GuideTarget;
    /// <summary>
    /// Loaded once and kept; GetResearchEffect instantiates it under ResearchEffectParent and
    /// caches the resulting animation in _UIResearchEffect.
    /// </summary>
    private GameObject ResearchEffectPrefab;
    private UISpriteAnimation _UIResearchEffect;

    /// <summary>
    /// Owned piece count, reset to 0 in Init and changed only by Refresh, so a card shows 0 / N
    /// until Refresh runs.
    /// </summary>
    private int curPatchNum = 0;
    private string name;
    private string detailStr;
    private Texture bannerTexture;
    private string GetNeedBaseLv = string.Empty;
    #region 提交表格使用字段

    /// <summary>
    /// Stays -1 until Init reads a row; OnClick2 refuses to exchange while it is -1 or 0.
    /// </summary>
    private int _CVInfoId = -1;
    private int _CVNeedPieceId = 0;
    private int _CVNeedPieceNum = 0;
    private int readyGetCount = 0;//已经领取的次数
    private int canGetCount = 0;//可以领取的次数
    /// <summary>
    /// Set only for buyWay 1; OnClickBuyBtn compares it with the role's gold.
    /// </summary>
    private int GoldCost;
    /// <summary>
    /// True once owned pieces reach the required count; OnClick2 only exchanges while it is set.
    /// </summary>
    private bool isGetThis = false;
    private float CountDown = 0;
    private bool StartCountDown = false;

    private CVBaseUI cvBase;
    #endregion

    private Product_Pay payItemInfo;
    /// <summary>
    /// 1 selects the gold section with optional free claims, 2 the paid section; any other value
    /// leaves both sections as the prefab has them.
    /// </summary>
    private int buyWay;

    private ExlRow _line;
    /// <summary>
    /// Paired with the unsubscriptions in OnDisable, so hidden cards stop reacting to these events.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent += CanReveice;
    }
    /// <summary>
    /// Every card listens to this event and the id is never checked, so each enabled card sets
    /// isGetThis from its own piece count.
    /// </summary>
    private void GetCV(int infoId) 
    {
        isGetThis = curPatchNum >= _CVNeedPieceNum;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent -= CanReveice;
    }
    public void Init(ExlRow line, CVBaseUI cvUI)
    {
        cvBase = cvUI;
        curPatchNum = 0;
        if (line != null)
        {
            _line = line;
            // Provisional product lookup by the row's Goods_ID; the buyWay 2 branch may replace
            // it, and OnClickPayBuyBtn uses whatever remains.
            payItemInfo = Game.PayMsg.getProductItem(line.GetRowField(ExlField_CVData.Goods_ID).ToString());
            // Numeric columns go through int.Parse, so a blank or non-numeric cell throws a
            // FormatException here.
            _CVInfoId = int.Parse(line.GetRowField(ExlField_CVData.CVImageID).ToString());
            _CVNeedPieceId = int.Parse(line.GetRowField(ExlField_CVData.CVPieceID).ToString());
            _CVNeedPieceNum = int.Parse(line.GetRowField(ExlField_CVData.CVPieceNum).ToString());
            string headpath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headpath, true, true, true);
            name = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());
            CVNameLabel.text = name;
            int lv = int.Parse(line.GetRowField(ExlField_CVData.CVQuality).ToString());
            SetLv(lv);
            CVNameLabel.color = Game.DockMgr.GetQualityColor(lv);
            CVNameTiaoSpr.color = Game.DockMgr.GetQualityColor(lv);
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());

            // curPatchNum was just reset, so this shows an empty bar and 0 / N until Refresh
            // supplies the real count.
            PatchNumSlider.value = (curPatchNum * 1.0f) / (_CVNeedPieceNum * 1.0f);
            CurPatchNumLabel.text = curPatchNum + " / " + _CVNeedPieceNum;
            CurPatchNumLabel.color = new Color(205.0f / 255.0f, 240.0f / 255.0f, 1.0f);

            buyWay = int.Parse(line.GetRowField(ExlField_CVData.BuyWay).ToString());
            canGetCount = int.Parse(line.GetRowField(ExlField_CVData.GetNum).ToString());
            // CanReveice is called directly with this card's own id, so the claim button reflects
            // the current claim count without waiting for the event. With no free claims
            // configured, only the buy section is shown.
            if (buyWay == 1)//金币购买
            {
                GoldCost = ExlField_CVData.GetReceiveCVPriceGold(_CVInfoId);

                CanReveice(_CVInfoId);

                if (canGetCount > 0)
                {
                    GetBuyObj.SetActive(true);
                    OnlyBuyObj.SetActive(false);
                }
                else
                {
                    RequireLabel.gameObject.SetActive(false);
                    GetBuyObj.SetActive(false);
                    OnlyBuyObj.SetActive(true);
                }
            }
            else if (buyWay == 2)//Pay购买
            {
                RequireLabel.gameObject.SetActive(false);
                GetBuyObj.SetActive(false);
                OnlyBuyObj.SetActive(true);

                if (FunPlus_SDK.isPayUsed)
                {
                    payItemInfo = Game.PayMsg.getProductItem(ExlField_CVData.GetPayIDbyCVID(_CVInfoId));
                    if (payItemInfo != null)
                    {
                        PayBuyBtnLabel.text = payItemInfo.GetPrice_amount_micros();
                    }
                    else
                    {
                        PayBuyBtnLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                    }
                }
                else
                {
                    PayBuyBtnLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                }
                CanPayBuy(_CVInfoId);
            }

            // Cleared here; Refresh or the GetCV event sets it again once pieces suffice.
            isGetThis = false;

            // A temporary level-1, zero-exp record for this info id lets CVDesObj show the base
            // description without an owned carrier.
            S2CAirCraftCarrier CV = new S2CAirCraftCarrier();
            CV.exp=0;
            CV.infoId = _CVInfoId;
            CV.level=1;
            CVDesObj.Init(CV);
            
            //设置底部技能描述的位置
            Vector3 v;
            // Info id 10001 places the description panel at local y 380 and every other id at y
            // 140, keeping x and z.
            if(_CVInfoId == 10001)
            {
                v = CVDesObj.transform.localPosition;
                v = new Vector3(v.x,380f,CVDesObj.transform.localPosition.z);
                CVDesObj.transform.localPosition = v;
            }
            else
            {
                v = CVDesObj.transform.localPosition;
                v = new Vector3(v.x,140f,CVDesObj.transform.localPosition.z);
                CVDesObj.transform.localPosition = v;
            }
        }
    }
    /// <summary>
    /// Updates the free-claim button. Every enabled card closes LittleLoading on any receive event
    /// before filtering by id, so the spinner from OnClickGetBtn closes even when this card is not
    /// the target.
    /// </summary>
    private void CanReveice(int infoId)
    {
        LittleLoading.Close();

        if (_CVInfoId != infoId)
        {
            return;
        }
        RequireLabel.gameObject.SetActive(false);
        

        readyGetCount = Game.CVMgr.GetCVReceiveCount(infoId);
        
        // BaseLevel is a comma list of required levels per claim: level[0] for the first claim and
        // level[1] for the second. Example: "5,10" with canGetCount 2, readyGetCount 1 and
        // building 1 at level 12 gives baseL 10; 12 >= 10 and 2 - 1 > 0, so the button is enabled.
        string[] level = _line.GetRowField(ExlField_CVData.BaseLevel).ToString().Split(',');
        int baseL = 0;
        
        if (canGetCount > 0)
        {
            // Level of the building with id 1, compared against the BaseLevel entries.
            int needBaseLv = Game.CityMgr.GetBuildingInfoById(1).level;
            // The button starts disabled and grey; only a branch below whose level check passes
            // turns it back on.
            GetBtn.isEnabled = false;
            GetBtnLabel.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
            // First claim: the requirement label is shown whether or not the level is met.
            if (readyGetCount == 0)
            {
                baseL = int.Parse(level[0]);
                if (needBaseLv >= baseL)
                {
                    if (canGetCount - readyGetCount <= 0)
                    {
                        GetBtn.isEnabled = false;
                        GetBtnLabel.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
                        GetBtn.gameObject.SetActive(false);
                        HaveGetBtnLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        GetBtn.isEnabled = true;
                        GetBtnLabel.color = Color.white;
                        GetBtn.gameObject.SetActive(true);
                        HaveGetBtnLabel.gameObject.SetActive(false);
                    }
                }
                RequireLabel.gameObject.SetActive(true);
            }
            else if (readyGetCount == 1 && needBaseLv >= baseL)
            {
                RequireLabel.gameObject.SetActive(true);
                if (canGetCount == 1)
                {
                    baseL = int.Parse(level[0]);
                }
                else if (canGetCount == 2)
                {
                    baseL = int.Parse(level[1]);
                }
                if (needBaseLv >= baseL)
                {
                    if (canGetCount - readyGetCount <= 0)
                    {
                        GetBtn.isEnabled = false;
                        GetBtnLabel.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
                        GetBtn.gameObject.SetActive(false);
                        HaveGetBtnLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        GetBtn.isEnabled = true;
                        GetBtnLabel.color = Color.white;
                        GetBtn.gameObject.SetActive(true);
                        HaveGetBtnLabel.gameObject.SetActive(false);
                    }
                }
            }
            else if (readyGetCount == 2 && needBaseLv >= baseL)
            {
                RequireLabel.gameObject.SetActive(false);
            }
            else
            {
                RequireLabel.gameObject.SetActive(false);
            }
            // Text 5055 is a format string filled with baseL; a branch that never set baseL shows
            // 0.
            RequireLabel.text = string.Format(ExlDataMgr.GetText(5055), baseL);
        }
        else
        {
            RequireLabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Owning any carrier with this info id in CVInfoList hides the pay button and shows the
    /// already-bought label; otherwise the button is enabled. The scan stops at the first match.
    /// </summary>
    private void CanPayBuy(int infoId)
    {
        bool iscanGet = false;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (infoId == Game.CVMgr.CVInfoList[i].infoId)
            {
                iscanGet = true;
                break;
            }
        }
        if (iscanGet == true)
        {
            PayButBtn.isEnabled = false;
            PayBuyBtnLabel.color = new Color(142.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
            PayButBtn.gameObject.SetActive(false);
            HavePayBtnLabel.gameObject.SetActive(true);
        }
        else
        {
            PayButBtn.isEnabled = true;
            PayBuyBtnLabel.color = Color.white;
            PayButBtn.gameObject.SetActive(true);
            HavePayBtnLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Finds this card's piece id in CVPieceList and touches the UI only when the count changed.
    /// Example: 7 of 10 gives slider 0.7 and white text, while 10 or more pins the slider at 1,
    /// turns the text green and sets isGetThis. An absent piece id changes nothing.
    /// </summary>
    public void Refresh()
    {
        
        foreach(KeyValuePair<int,int>pair in Game.CVMgr.CVPieceList)
        {
            if(pair.Key == _CVNeedPieceId)
            {
                if(pair.Value != curPatchNum)
                {
                    curPatchNum = pair.Value;
                    CurPatchNumLabel.text = curPatchNum + " / " + _CVNeedPieceNum;
                    if(curPatchNum >= _CVNeedPieceNum)
                    {
                        isGetThis = true;
                        PatchNumSlider.value = 1;
                        CurPatchNumLabel.color = Color.green;
                    }
                    else
                    {
                        isGetThis = false;
                        PatchNumSlider.value = curPatchNum *1.0f / (_CVNeedPieceNum * 1.0f);
                        CurPatchNumLabel.color = Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the effect once and returns the cached UISpriteAnimation afterwards; returns null
    /// when no parent is assigned. The prefab's local transform is copied onto the child because
    /// NGUITools.AddChild resets it.
    /// </summary>
    private UISpriteAnimation GetResearchEffect()
    {
        if (_UIResearchEffect != null)
        {
            return _UIResearchEffect;
        }
        if (ResearchEffectParent == null)
        {
            return null;
        }
        if (ResearchEffectPrefab == null)
        {
		    ResearchEffectPrefab =
			    GameAssetCache.LoadPrefab("Prefabs/Base/CVStrongEffect", false, true, true) as GameObject;
        }
        GameObject go = NGUITools.AddChild(ResearchEffectParent, ResearchEffectPrefab);
        go.transform.localPosition = ResearchEffectPrefab.transform.localPosition;
        go.transform.localRotation = ResearchEffectPrefab.transform.localRotation;
        go.transform.localScale = ResearchEffectPrefab.transform.localScale;
        _UIResearchEffect = go.GetComponent<UISpriteAnimation>();
        return _UIResearchEffect;
    }
   

    #region 品质颜色

    /// <summary>
    /// Tints the quality backgrounds for qualities 1 to 5; any other value leaves the current
    /// colors as they were. Above quality 1 the cloud sprite uses alpha 180/255.
    /// </summary>
    private void SetLv(int quality)
    {
        int lv = quality;

        switch (lv)
        {
            case 1:
                CVPinZhiBg.color = Color.white;
                cvResearchBgColor.SetPinColor(Color.white);
                cvResearchBgColor.SetDiColor(Color.white);
                CVPinZhiBgYun.color = Color.white;
                break;
            case 2:
                CVPinZhiBg.color =new Color(44f / 255, 77f / 255f, 32f / 255);
                cvResearchBgColor.SetPinColor(new Color(109f / 255, 246f / 255, 60f / 255));
                cvResearchBgColor.SetDiColor(new Color(99f / 255, 219f / 255f, 52f / 255f));
                CVPinZhiBgYun.color = new Color(33f / 255, 150f / 255f, 41f / 255f, 180f / 255);
                break;
            case 3:
                CVPinZhiBg.color = new Color(38f / 255, 68f / 255, 96f / 255);
                cvResearchBgColor.SetPinColor(new Color(105f / 255, 200f / 255, 246f / 255));
                cvResearchBgColor.SetDiColor(new Color(15f / 255, 146f / 255, 1));
                CVPinZhiBgYun.color = new Color(35f / 255, 99f / 255, 163f / 255, 180f / 255);
                break;
            case 4:
                CVPinZhiBg.color = new Color(95f / 255, 53f / 255, 94f / 255);
                cvResearchBgColor.SetPinColor(new Color(243f / 255, 105f / 255, 246f / 255));
                cvResearchBgColor.SetDiColor(new Color(1, 68f / 255, 250f / 255));
                CVPinZhiBgYun.color = new Color(185f / 255, 55f / 255, 188f / 255, 180f / 255);
                break;
            case 5:
                CVPinZhiBg.color = new Color(144f / 255, 51f / 255, 0f);
                cvResearchBgColor.SetPinColor(new Color(1, 142f / 255, 0f));
                cvResearchBgColor.SetDiColor(new Color(214f / 255, 66f / 255, 0));
                CVPinZhiBgYun.color = new Color(1, 142f / 255, 0, 180f / 255);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Sends the claim request; LittleLoading stays open until a receive event reaches CanReveice.
    /// </summary>
    public void OnClickGetBtn()
    {
        LittleLoading.Open();
        GameSendMsg.C2SGetCV(_CVInfoId);
    }

    /// <summary>
    /// Short gold gives message -10100. Otherwise a nonzero RoleData[209] asks for confirmation,
    /// showing GoldCost formatted by GameCoinUtil.ToQianFenHaoString, before OnClickBuyBtn2 runs; 0
    /// buys at once.
    /// </summary>
    public void OnClickBuyBtn()
    {
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
        else
        {
            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                MessageCase message = new MessageCase();
                message.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)),
                            WorldUIMain.Instance.CenterCityUI,
                             OnClickBuyBtn2,
                             null, null
                            , null, string.Empty);
            }
            else
            {
                OnClickBuyBtn2(null);
            }
        }
    }
    /// <summary>
    /// Shaped as a MessageCase confirm callback; the argument is ignored.
    /// </summary>
    private void OnClickBuyBtn2(System.Object obj)
    {
        LittleLoading.Open();
        GameSendMsg.C2SBuyCV(_CVInfoId);
    }
    /// <summary>
    /// Prefers the product resolved in Init and falls back to the raw Goods_ID column of the stored
    /// row.
    /// </summary>
    public void OnClickPayBuyBtn()
    {
        if (payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(_line.GetRowField(ExlField_CVData.Goods_ID).ToString());
        }
    }

    /// <summary>
    /// Exchanges collected pieces for the carrier. It needs isGetThis, a set info id and fewer than
    /// 20 owned carriers; otherwise it shows -19310, or -19304 without enough pieces. Clearing
    /// isGetThis blocks a resend until Refresh or GetCV sets it again.
    /// </summary>
    private void OnClick2()
    {
        if (isGetThis)
        {
            if (_CVInfoId == -1 || _CVInfoId == 0)
            {
                return;
            }
            if (Game.CVMgr.CVInfoList.Count < 20)
            {
                LittleLoading.Open();

                GameSendMsg.C2SExchangeCV(_CVInfoId);
                cvBase.exchangeCVId = _CVInfoId;
                isGetThis = false;
            }
            else {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19310);
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19304);
        }
    }

    public void ClickWidget()
    {
        
    }
   

    /// <summary>
    /// Press-and-hold: pressing shows the description and releasing hides it.
    /// </summary>
    public void  OnClickCVDown()
    {
        ShowDes(detailStr, name);
    }
    public void OnClickCVUp()
    {
        HideDes();
    }

    /// <summary>
    /// Closes any tip on CVBaseUI.Instane before revealing this card's description panel.
    /// </summary>
    private void ShowDes(string des, string cvname)
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.SetCVRTipsClose();
        }
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(true);
        }
    }
    private void HideDes()
    {
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(false);
        }
    }
}
