using UnityEngine;

/// <summary>
/// Label over a building of the city: level or countdown text, the state button (collect, build,
/// heal...) with its icon, the upgrade mark and the name and time of an activity or gift.
/// </summary>
public class CityBuildingText : MonoBehaviour
{
    public UILabel LvText = null;
    public UILabel NameText = null;
    public UILabel TimeText = null;
    public GameObject BuildingStateBtn = null;
    public UISprite BuildingStateIcon = null;
    public GameObject UpgradeObj = null;
    public GameObject Box = null;

    /// <summary>
    /// 1 while the building has something to collect.
    /// </summary>
    public int CanGetFlag = 0;

    /// <summary>
    /// Set from a collect click until the server has had time to answer, so the button is not shown
    /// again meanwhile.
    /// </summary>
    public bool IsClickGet = false;

    private int _Type = 0;
    private int _Id = 0;

    /// <summary>
    /// Shows the building's level; an empty plot (isSpace) shows no level.
    /// </summary>
    public void Init(net_pb.S2CBuildingInfo info, int type, int level, int unlock, bool isSpace = false)
    {
        _Type = type;
        _Id = info != null ? info.id : 0;
        if (LvText != null)
        {
            bool show = !isSpace && unlock != 0 && level > 0;
            LvText.gameObject.SetActive(show);
            LvText.text = level.ToString();
        }
        SetActive(BuildingStateBtn, false);
        SetActive(UpgradeObj, false);
    }

    public void InitBuildingState(bool show, int type, int id)
    {
        _Type = type;
        _Id = id;
        SetActive(BuildingStateBtn, show);
    }

    /// <summary>
    /// Shows or hides the collect button of a resource building.
    /// </summary>
    public void InitResState(bool canGet)
    {
        CanGetFlag = canGet ? 1 : 0;
        SetActive(BuildingStateBtn, canGet);
    }

    public void InitUpgrede(bool canUpgrade)
    {
        SetActive(UpgradeObj, canUpgrade);
    }

    public void InitGiftTime(int id, string time)
    {
        if (TimeText != null)
        {
            TimeText.gameObject.SetActive(true);
            TimeText.text = time;
        }
    }

    public void InitActivityTime(int kind, string name, string time)
    {
        if (NameText != null)
        {
            NameText.gameObject.SetActive(true);
            NameText.text = name;
        }
        if (TimeText != null)
        {
            TimeText.gameObject.SetActive(true);
            TimeText.text = time;
        }
    }

    /// <summary>
    /// Layout of the carrier that is bought with gold: the state button and the countdown in
    /// LvText, without name or upgrade mark.
    /// </summary>
    public void GoldBuyCvInterface()
    {
        SetActive(BuildingStateBtn, true);
        SetActive(UpgradeObj, false);
        if (NameText != null)
        {
            NameText.gameObject.SetActive(false);
        }
    }

    public void SetBox(bool show)
    {
        SetActive(Box, show);
    }

    /// <summary>
    /// A resource building collects what it has made; any other building passes the click to the
    /// state button's own handler.
    /// </summary>
    public void OnClickStateBtn()
    {
        if (_Type == (int)BuildingType.NuclearReactor || _Type == (int)BuildingType.OilRig || _Type == (int)BuildingType.PowerPlant)
        {
            IsClickGet = true;
            CanGetFlag = 0;
            SetActive(BuildingStateBtn, false);
            GameSendMsg.C2SCollect(_Id, _Type);
            CancelInvoke("ResetClickGet");
            Invoke("ResetClickGet", 1f);
            return;
        }
        if (BuildingStateBtn != null)
        {
            UIButtonMessage message = BuildingStateBtn.GetComponent<UIButtonMessage>();
            if (message != null)
            {
                message.OnClick();
            }
        }
    }

    void ResetClickGet()
    {
        IsClickGet = false;
    }

    void SetActive(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
