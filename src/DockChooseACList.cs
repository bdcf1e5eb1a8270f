/// <summary>
/// Draws one carrier slot in a selection list: name with level, icon, state label, quality tints
/// and an HP bar, or an empty placeholder when given null. InitDockChooseACList does all the
/// drawing and is run again from the Game carrier-update event while enabled. Update polls CVMgr's
/// list once a second to move the HP bar while it is below full. Clicking the slot asks the shared
/// DockFormationInfo to reload its current carrier one frame later.
/// </summary>
public class DockChooseACList : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Slot position given by the caller and kept so UpdateCV can redraw with the same index.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int Index;

    public UILabel ACName;

    public UITexture ACIcon;

    public UnityEngine.GameObject ACNo;

    public UISprite ACClass;

    public UISprite Nember;

    public UILabel ACstate;

    public UISprite BloodFront;

    public UISlider BoodSider;

    public UISprite CVPinZhiDi;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;

    /// <summary>
    /// Null means the slot is empty; UpdateCV and the polling in Update then do nothing.
    /// </summary>
    public net_pb.S2CAirCraftCarrier ThsiAC;

    /// <summary>
    /// Seconds until the next HP poll; it starts at zero, so the first poll happens on the first
    /// eligible frame.
    /// </summary>
    private float CountDown;

    private void Awake()
    {
        Nember.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += this.UpdateCV;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= this.UpdateCV;
    }

    private void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        if (this.ThsiAC != null)
        {
            // Any carrier update redraws this slot, from the update itself when it is for this
            // carrier. Update later swaps that reference for the newest list entry.
            net_pb.S2CAirCraftCarrier ac = (info != null && info.produceId == this.ThsiAC.produceId) ? info : this.ThsiAC;
            this.InitDockChooseACList(ac, this.Index);
        }
    }

    public void InitDockChooseACList(net_pb.S2CAirCraftCarrier AC, int index)
    {
        Index = index;
        ThsiAC = AC;
        if (AC != null)
        {
            // With no CVData row for infoId nothing is redrawn, so the slot keeps whatever it
            // showed before.
            ExlRow mrow = ExlDataMgr.CVData.GetRowById(AC.infoId);
            if (mrow != null)
            {
                this.ACName.gameObject.SetActive(true);
                this.ACName.text = ExlDataMgr.GetText(2147) + AC.level + " " + ExlDataMgr.GetTranslation(mrow.GetRowField(ExlField_CVData.CVName).ToString());
                this.ACName.color = Game.DockMgr.GetQualityColor((int)mrow.GetRowField(ExlField_CVData.CVQuality));

                this.ACIcon.gameObject.SetActive(true);
                string resourcepath = mrow.GetRowField(ExlField_CVData.BodyRes).ToString();

                this.ACIcon.mainTexture = GameAssetCache.LoadTexture(resourcepath, true, true, true);
                this.ACIcon.MakePixelPerfect();
                // The scale is applied after MakePixelPerfect, so the icon shows at 80% of the
                // texture's native size.
                this.ACIcon.gameObject.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);

                this.ACNo.SetActive(false);
                Game.DockMgr.GetState(AC.state, 0, this.ACstate);
                int quality = (int)mrow.GetRowField(ExlField_CVData.CVQuality);
                Setquality(quality);
                this.BoodSider.gameObject.SetActive(true);
                // HP fraction against the real maximum for this level; for example, 600 of 1200
                // gives 0.5.
                this.BoodSider.value = (float)AC.currentHp / (float)ExlField_CVData.GetHpRealValue(AC.infoId, AC.level);
                // Carriers in the DAMAGE_NOT_UPDATE state get a different bar sprite from all
                // other states.
                if (AC.state == (int)AirCraftCarrierState.DAMAGE_NOT_UPDATE)
                {
                    this.BloodFront.spriteName = "MT-hangmuxuetiao";
                }
                else
                {
                    this.BloodFront.spriteName = "MT-hangmuxuetiao_lv";
                }
            }
        }
        else
        {
            ACName.gameObject.SetActive(false);
            this.ACIcon.gameObject.SetActive(false);
            this.ACNo.SetActive(true);
            this.BoodSider.gameObject.SetActive(false);
            // Empty slots reset the three tints that Setquality would otherwise leave from an
            // earlier carrier.
            CVPinZhiDi.color = new UnityEngine.Color(0.19607843f, 0.27450982f, 0.31764707f);
            CVPinZhiBgXiao1.color = new UnityEngine.Color(0.5882353f, 0.74509805f, 1f);
            CVPinZhiBgXiao2.color = new UnityEngine.Color(0.5882353f, 0.74509805f, 1f);
        }
    }

    private void Setquality(int quality)
    {
        // Only qualities 2 to 5 have tints; any other value keeps the current colors.
        if (quality == 2)
        {
            CVPinZhiDi.color = new UnityEngine.Color(0.17254902f, 0.3019608f, 0.1254902f);
            CVPinZhiBgXiao1.color = new UnityEngine.Color(0.13333334f, 0.54901963f, 0f);
            CVPinZhiBgXiao2.color = new UnityEngine.Color(0.13333334f, 0.54901963f, 0f);
        }
        if (quality == 3)
        {
            CVPinZhiDi.color = new UnityEngine.Color(0.14901961f, 0.26666668f, 0.3764706f);
            CVPinZhiBgXiao1.color = new UnityEngine.Color(0.17254902f, 0.5019608f, 0.8f);
            CVPinZhiBgXiao2.color = new UnityEngine.Color(0.17254902f, 0.5019608f, 0.8f);
        }
        if (quality == 4)
        {
            CVPinZhiDi.color = new UnityEngine.Color(0.37254903f, 0.20784314f, 0.36862746f);
            CVPinZhiBgXiao1.color = new UnityEngine.Color(1f, 0f, 0.92941177f);
            CVPinZhiBgXiao2.color = new UnityEngine.Color(1f, 0f, 0.92941177f);
        }
        if (quality == 5)
        {
            CVPinZhiDi.color = new UnityEngine.Color(0.32941177f, 0.24705882f, 0.09803922f);
            CVPinZhiBgXiao1.color = new UnityEngine.Color(1f, 0.49411765f, 0.03529412f);
            CVPinZhiBgXiao2.color = new UnityEngine.Color(1f, 0.49411765f, 0.03529412f);
        }
    }

    private void Update()
    {
        // Polling stops once the bar reaches 1 and resumes only when a later redraw sets it below
        // 1.
        if (this.BoodSider.gameObject.activeSelf && this.BoodSider.value < 1)
        {
            if (this.CountDown > 0f)
            {
                this.CountDown -= RealTime.deltaTime;
            }
            else
            {
                this.CountDown = 1f;
                if (this.ThsiAC != null)
                {
                    foreach (net_pb.S2CAirCraftCarrier a in Game.CVMgr.CVInfoList)
                    {
                        // Takes the newest entry with the same produceId; if the carrier is no
                        // longer listed, the old reference is kept.
                        if (a.produceId == this.ThsiAC.produceId)
                        {
                            this.ThsiAC = a;
                            SetBloodSlider();
                            break;
                        }
                    }
                }
            }
        }
    }

    private void SetBloodSlider()
    {
        if (this.ThsiAC == null)
        {
            return;
        }

        this.BoodSider.value = (float)this.ThsiAC.currentHp / (float)ExlField_CVData.GetHpRealValue(this.ThsiAC.infoId, this.ThsiAC.level);
    }

    private void OnClick()
    {
        // NGUI sends OnClick to this object, and selection runs through the coroutine below.
        this.StartCoroutine(DoInitCurrentAC());
    }

    /// <summary>
    /// 选中一个航母
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator DoInitCurrentAC()
    {
        // Waits one frame before calling into DockFormationInfo.
        yield return 1;
        if (DockFormationInfo.instatnce != null)
        {
            // The call is skipped when the static instance is null.
            DockFormationInfo.instatnce.InitCurrentAC();
        }
    }
}
