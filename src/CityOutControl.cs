/*
 * Shows a ship or carrier resource at a city slot and, for qualifying carriers, a countdown label
 * with a button. SetRes sets scale, collider and resource id by type, creating the ResourceMgr
 * through ResourceAddMgr on first use and reusing it later. SetGoldCV decides whether to show the
 * extra UI, reads the remaining time from Game.CVMgr through CheckTime, builds or reactivates a
 * CityBuildingText child, points its state button and this object's UIButtonMessage at GoldCv, and
 * may queue a popup. Update then lowers ResTime once per real second and writes it to the label.
 */
using UnityEngine;

public class CityOutControl : MonoBehaviour
{
    public int ResID;
    /// <summary>
    /// Set by CheckTime when GoldUpGradeTime is positive; selects the state icon and is passed to
    /// the CvGoldBuyItem window.
    /// </summary>
    private bool _IsUpGrard;
    private ResourceMgr _ResourceMgr;
    private int resId;
    private string timeRes = "00:00:00";
    /// <summary>
    /// 刷新频率
    /// </summary>
    float delayCuredTime = 1f;

    float buyEndTime;
    public float CureTime = -1f;
    bool updateBool = false;
    private net_pb.S2CAirCraftCarrier curCVinfo;

    CityBuildingText CityBt;
    BoxCollider CvBoxCollider;
    UIButtonMessage BtMes;
    UIButtonMessage BtCtMes;
    float ResTime;
    bool _IsShow = false;
    float nextCuredTime = 0;
    // Use this for initialization
    void Start()
    {
       
    }

    //资源采用addmgr添加
    public void SetRes(int type, int id, net_pb.S2CAirCraftCarrier cvInfo = null)
    {

        // Type 1 scales to 1.25, enables the collider and keeps cvInfo for OnClickCV; any other
        // type resets scale and disables the collider.
        if (type == 1)
        {
            gameObject.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
            gameObject.GetComponent<BoxCollider>().enabled = true;
            curCVinfo = cvInfo;
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1f,1f,1f);
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        
        ResID = id;

        // When an existing ResourceMgr object is inactive, only scale, collider and ResID are
        // updated and the resource id is not reapplied.
        if (_ResourceMgr != null)
        {
            if (!_ResourceMgr.gameObject.activeSelf)
                return;
        }

        resId = GetResId(type, id);
        if (_ResourceMgr == null)
        {
            _ResourceMgr = ResourceAddMgr.AddRes(gameObject, resId, 0);
            _ResourceMgr.IsSortRender = true;
        }
        else
        {
            _ResourceMgr.SetRes(resId, 0, EResourceState.E_Normal);
        }
    }
    void OnClickCV()
    {
        // Does nothing unless SetRes last ran with type 1 and a non-null cvInfo.
        if (curCVinfo == null) return;
        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVMainCityPanel");
        if (c as CVMainCityPanel != null)
        {
            (c as CVMainCityPanel).Init(curCVinfo);
        }
    }

    /// <summary>
    /// Type 1 reads ExlField_CVData, type 2 reads ExlField_Ship, and any other type yields 0.
    /// </summary>
    private int GetResId(int type, int id)
    {
        int resId = 0;
        if (type == 1)
        {
            resId = ExlField_CVData.GetSquareResId(id);
        }
        if (type == 2)
        {
            resId = ExlField_Ship.GetSquareResId(id);
        }
        return resId;
    }

    public void SetResActive(bool isactive)
    {
        if (_ResourceMgr != null)
        {
            _ResourceMgr.SetActive(EResourceState.E_Normal, isactive);
        }
    }

    public void GoldCv()
    {
        if (_IsShow == false)
        {
            return;
        }

        ComponentBase c = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CvGoldBuyItem");
        if (c as CvGoldBuyItem != null)
        {
            (c as CvGoldBuyItem).CvGoldInit(ResID, _IsUpGrard);
        }
    }
    void CheckTime()
    {
        // When both times are positive the upgrade time wins because it is checked second:
        // GoldBuyTime 30 and GoldUpGradeTime 90 give ResTime 90 and _IsUpGrard true. When neither
        // is positive, both fields keep their previous values.
        if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime > 0)
        {
            ResTime = Mathf.Abs(Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime);
            _IsUpGrard = false;
        }
        if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0)
        {
            _IsUpGrard = true;
            ResTime = Mathf.Abs(Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime);
        }
    }

    public void SetGoldCV(bool IsShow = false)
    {
        // A show request is honored only when the buy way for ResID is 3 or 4.
        if (IsShow)
        {
            int vyWay = ExlField_CVData.GetCvBuyWay(ResID);
            if (vyWay == 3 || vyWay == 4)
            {
                IsShow = true;
            }
            else
            {
                IsShow = false;
            }
        }
        CheckTime();
        _IsShow = IsShow;
        if (IsShow)
        {
            // Passing null here clears curCVinfo, so OnClickCV does nothing afterward.
            SetRes(1, ResID, null);
            updateBool = true;
            if (CityBt == null)
            {
                GameObject BuildingStateObj = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingText", false) as GameObject;
                CityBt = NGUITools.AddChild(gameObject, BuildingStateObj).GetComponent<CityBuildingText>();
            } else if (!CityBt.gameObject.activeSelf)
            {
                CityBt.gameObject.SetActive(true);
            }
            if (CityBt != null)
            {
                if (BtCtMes == null)
                {
                    BtCtMes = CityBt.BuildingStateBtn.GetComponent<UIButtonMessage>();
                    BtCtMes.target = this.gameObject;
                    BtCtMes.functionName = "GoldCv";
                } else
                {
                    BtCtMes.target = this.gameObject;
                    BtCtMes.functionName = "GoldCv";
                    if (!BtCtMes.gameObject.activeSelf)
                    {
                        BtCtMes.gameObject.SetActive(true);
                    }
                }
                CityBt.gameObject.transform.localPosition = new Vector3(-6,18,0);
                CityBt.GoldBuyCvInterface();

                if (!CityBt.LvText.gameObject.activeSelf)
                {
                    CityBt.LvText.gameObject.SetActive(true);
                }
                if (_IsUpGrard)
                {
                    CityBt.BuildingStateIcon.spriteName = "DL-shengpinzhi_01";
                } else {
                    CityBt.BuildingStateIcon.spriteName = "HM-fufeihangmu";
                }

                // Disabled again right after SetRes enabled it.
                gameObject.GetComponent<BoxCollider>().enabled = false;

                // ui事件监听

                if(BtMes == null)
                {
                    BtMes = gameObject.AddComponent<UIButtonMessage>();
                    BtMes.target = this.gameObject;
                    BtMes.functionName = "GoldCv";
                } else
                {
                    BtMes.target = this.gameObject;
                    BtMes.functionName = "GoldCv";
                    if (!BtMes.gameObject.activeSelf)
                    {
                        BtMes.gameObject.SetActive(true);
                    }
                }
                // 采取触发式打开窗口

                if (UIGuideMgr.gettype() == false && Game.CVMgr.IsPopWindow == false && Game.PopupControlMgr.IsOpen == true)
                {
                    // IsPopWindow set to true makes later SetGoldCV calls skip the popup; nowID
                    // and isUPdate record which carrier and mode it concerns.
                    Game.CVMgr.IsPopWindow = true;
                    Game.CVMgr.nowID = ResID;
                    Game.CVMgr.isUPdate = _IsUpGrard;
                    Game.PopupControlMgr.SetPopInfo(new object[] { (int)PopupBoxType.CV_AVC_GoldUp });
                }
            }

        }
        else {
            // Hiding stops the countdown, hides the label and state button, and empties
            // BtMes.functionName while leaving the component in place.
            updateBool = false;
            if (CityBt != null && CityBt.gameObject.activeSelf)
            {
                CityBt.gameObject.SetActive(false);
            }
            if (CvBoxCollider != null)
            {
                CvBoxCollider.enabled = false;
            }
            if (BtCtMes != null && BtCtMes.gameObject.activeSelf)
            {
                BtCtMes.gameObject.SetActive(false);
            }
            if (BtMes != null)
            {
                BtMes.functionName = string.Empty;
            }
        }
    }
    void Update()
    {
        if (updateBool == false)
        {
            return;
        }

        // Counts once per real second: ResTime 3 shows 2, then 1, then at 0 writes 00:00:00 and
        // stops updating.
        if (Time.realtimeSinceStartup > nextCuredTime)
        {
            nextCuredTime = Time.realtimeSinceStartup + delayCuredTime;
            ResTime--;
            if (ResTime <= 0)
            {
                timeRes = "00:00:00";
                updateBool = false;
            } else {
                timeRes = DateTimeExtend.ToDayHourMinuteSecondString((int)ResTime);
            }
            // CityBt exists here because updateBool is set only on the SetGoldCV path that creates
            // it.
            CityBt.LvText.text = timeRes;
        }
    }
}
