/*
 * Two-step confirmation box for dismantling a carrier. Init fills the title, refund amount,
 * quality badge, portrait and country banner. OnClickOkBtn swaps to the second panel, and
 * OnClickAgainCancel swaps back. OnClickAgainOkBtn sends the sell request only for an idle carrier
 * with no planes aboard. While enabled, any CVAddDeleteEvent closes the window through
 * WorldUIMain.
 */
using UnityEngine;
using net_pb;

public class CVSellMsgBox : MonoBehaviour {
    
    public GameObject OKPanel;
    public UILabel TitleLabel;
    public UILabel CanGetNumLabel;
    public UISprite CVPinzhiSpr;
    public UITexture CVHeadTexture;
    public UITexture CVCountryBanner;

    public GameObject AgainOKPanel;
    public UILabel AgainTitleLabel;

    private int curCVProduceId = -1;
    private int curCVState = -1;//0空闲，1使用中
    private void OnEnable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent += CloseThis;
    }

    private void OnDisable()
     {
         Singleton<Game>.Instance.CVAddDeleteEvent -= CloseThis;
     }
    /// <summary>
    /// The price is shown with a leading "+"; state 0 counts as idle and any other value as in use.
    /// </summary>
    public void Init(int CVProduceId, string title, int price, ExlRow line, int state)
    {
        curCVState = state;
        curCVProduceId = CVProduceId;
        TitleLabel.text = title;
        CanGetNumLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(price);
        if (line != null)
        {
            int lv = (int)line.GetRowField(ExlField_CVData.CVQuality);
            SetLv(lv);
            TitleLabel.color = Game.DockMgr.GetQualityColor(lv);
            string headpath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headpath, true, true, true);
            int country = (int)line.GetRowField(ExlField_CVData.CVCountry);
            CVCountryBanner.mainTexture = ExlField_CVData.GetCountryBanner(country);
        }
    }
    /// <summary>
    /// Qualities 2 to 5 map to badges C, B, A and S; quality 1 or any other value leaves the sprite
    /// unchanged.
    /// </summary>
    private void SetLv(int lv)
    {
        if (lv == 2)//C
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
    /// Refuses with message -120006 when exactly one carrier is owned; otherwise it shows the
    /// second panel with text 5020.
    /// </summary>
    public void OnClickOkBtn()
    {
        if (Game.CVMgr.CVInfoList != null && Game.CVMgr.CVInfoList.Count == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120006);
            return;
        }
        
        if (AgainOKPanel != null)
        {
            OKPanel.gameObject.SetActive(false);
            AgainOKPanel.gameObject.SetActive(true);
        }
        AgainTitleLabel.text = ExlDataMgr.GetText(5020);
    }

    /// <summary>
    /// An unset produce id (-1) does nothing, and an idle carrier still carrying a plane gets
    /// -120007. Any non-idle state gets -120008.
    /// </summary>
    public void OnClickAgainOkBtn()
    {
        if (curCVState == 0)//空闲
        {
            if (curCVProduceId != -1)
            {
                if (CheckCVHavePlane(curCVProduceId))
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120007);
                }
                else
                {

                    LittleLoading.Open();

                    GameSendMsg.C2SSellCV(curCVProduceId);
                }
            }
        }
        else//使用中，无法拆解
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120008);
        }
    }

    public void OnClickAgainCancel()
    {
        if (AgainOKPanel != null)
        {
            OKPanel.gameObject.SetActive(true);
            AgainOKPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// True when the carrier with this produce id has a battle plane slot whose info is set and
    /// whose plane_id is nonzero; slots with plane_id 0 are treated as empty.
    /// </summary>
    private bool CheckCVHavePlane(int cvproduceId)
    {
        foreach(S2CAirCraftCarrier cv in Game.CVMgr.CVInfoList)
        {
            if (cv.produceId == cvproduceId)
            {
                foreach (PBIntPlaneInfo plane in cv.battlePlane)
                {
                    if (plane.info != null && plane.info.plane_id != 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The carrier id is ignored, so adding or deleting any carrier closes the window.
    /// </summary>
    private void CloseThis(int cvId)
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
