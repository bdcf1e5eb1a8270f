/*
 * Shows one aircraft carrier's main panel from a server carrier record. Init stores the record's
 * produce and info ids and writes the skill-point label. It then looks up the carrier's CVData
 * row, recolours the quality sprites, and hands the record to the list and description children.
 * While enabled, the panel listens for carrier updates and re-runs Init only for the record whose
 * produceId matches the one shown, so Init must run once before updates can refresh it. The
 * strengthen button opens a skill panel keyed by the two stored ids.
 */
using UnityEngine;

public class CVMainCityPanel : ComponentBase
{
    public CVList CurCVlist;

    public UISprite CVPinZhiDi;
    public UISprite PinzhiTiao1;
    public UISprite PinzhiTiao2;

    public UILabel StrengthenBtnLabel;

    public CVDesPanel CVDesObj;

    /// <summary>
    /// Set by Init and compared in UpdateCV to filter incoming updates; stays 0 until Init receives
    /// a non-null record.
    /// </summary>
    private int curCVProduceId = 0;
    private int curCVInfoId = 0;
    /// <summary>
    /// Read from the CVData row; only values 2 through 5 change any colour in SetLv.
    /// </summary>
    private int curCVQuality = 0;

    /// <summary>
    /// Assigned only when still null, so it keeps pointing at the first panel that ran Init, even
    /// after that panel is disabled.
    /// </summary>
    private static CVMainCityPanel _instance;

    public static CVMainCityPanel Instance
    {
        get
        {
            return _instance;
        }
    }

    void OnEnable()
    {
        // Removed again in OnDisable, so a hidden panel does not re-initialize on server pushes.
        Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }

    void OnDisable()
    {
        // Hides the description before unsubscribing, so reopening the panel starts with it
        // closed.
        HideDes();
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    void Start()
    {

    }

    #region UI事件
    /// <summary> 初始化 </summary>
    public void Init(net_pb.S2CAirCraftCarrier cvInfo)
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // A null record returns after only the instance assignment, leaving the previous ids and
        // visuals untouched.
        if (cvInfo == null)
        {
            return;
        }

        // The ids are stored before the row lookup, so when the CVData row is missing, later
        // updates and the strengthen button use the new ids while colours, list and description
        // still show the old carrier.
        curCVProduceId = cvInfo.produceId;
        curCVInfoId = cvInfo.infoId;
        // For example, skillPoint 3 gives the text for id 5011, a space, then "3".
        StrengthenBtnLabel.text = ExlDataMgr.GetText(5011) + " " + cvInfo.skillPoint.ToString();
        ExlRow cvRow = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);
        if (cvRow == null)
        {
            return;
        }
        curCVQuality = (int)cvRow.GetRowField(ExlField_CVData.CVQuality);

        SetLv(curCVQuality);

        CurCVlist.Init(cvInfo, -1, 2);
        CVDesObj.Init(cvInfo);
    }

    /// <summary> C2S的回调:CV有Update，重启 </summary>
    private void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        // The loading indicator closes for every update, including ones for other carriers, before
        // the produceId filter.
        LittleLoading.Close();
        if (info.produceId == curCVProduceId)
        {
            Init(info);
        }
    }


    /// <summary> 根据CV质量设置样式 </summary>
    private void SetLv(int lv)
    {
        // Each handled quality sets the base sprite colour, the pin and base colours on its
        // CVSortSpColor, and both bar colours; any other value leaves the previous colours in
        // place. Channels are 0–255 values divided by 255, e.g. 44/255f ≈ 0.173.
        if (lv == 2)
        {
            CVPinZhiDi.color = new Color(44/255f, 77/255f, 32/255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(109/255f, 246/255f, 60/255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(99 / 255f, 219 / 255f, 52 / 255f));
            PinzhiTiao1.color = new Color(58 / 255f, 255 / 255f, 87 / 255f);
            PinzhiTiao2.color = new Color(58 / 255f, 255 / 255f, 87 / 255f);
        }
        if (lv == 3)
        {
            CVPinZhiDi.color = new Color(38 / 255f, 68 / 255f, 96 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(105 / 255f, 200 / 255f, 246 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(15 / 255f, 146 / 255f, 1f));
            PinzhiTiao1.color = new Color(96 / 255f, 222 / 255f, 1f);
            PinzhiTiao2.color = new Color(96 / 255f, 222 / 255f, 1f);
        }
        if (lv == 4)
        {
            CVPinZhiDi.color = new Color(95 / 255f, 53 / 255f, 94 / 255f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(243 / 255f, 105 / 255f, 246 / 255f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(1f, 68 / 255f, 250 / 255f));
            PinzhiTiao1.color = new Color(1f, 0f, 237 / 255f);
            PinzhiTiao2.color = new Color(1f, 0f, 237 / 255f);
        }
        if (lv == 5)
        {
            CVPinZhiDi.color = new Color(144 / 255f, 51 / 255f, 0f);
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetPinColor(new Color(1f, 142 / 255f, 0f));
            CVPinZhiDi.GetComponent<CVSortSpColor>().SetDiColor(new Color(214 / 255f, 66 / 255f, 0f));
            PinzhiTiao1.color = new Color(1f, 181 / 255f, 49 / 255f);
            PinzhiTiao2.color = new Color(1f, 181 / 255f, 49 / 255f);
        }
    }


    /// <summary> 打开描述界面 </summary>
    public void ShowDes()
    {
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(true);
        }
    }

    /// <summary> 关闭描述界面 </summary>
    public void HideDes()
    {
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(false);
        }
    }

    /// <summary> UI按键--关闭按钮 </summary>
    public void OnClickCloseBtn()
    {
        HideDes();
        // Hides the description before closing so it is not left active behind the window.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary> UI按键--强化事件 </summary>
    public void OnClickStrengthBtn()
    {
        // Assumes the opened window's component is a CVSkillPanel; the skill tree is keyed by the
        // produce and info ids stored by Init.
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", false);
        (c as CVSkillPanel).InitCVSkillTree(curCVProduceId, curCVInfoId);
    }
    #endregion
}
