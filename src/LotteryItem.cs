using UnityEngine;
using net_pb;

/// <summary>
/// One cell of the lottery wheel: the prize's icon on its quality background with its count, or a
/// treasure box; the check frame marks the cell the light is on, and three fading lights trail it.
/// </summary>
public class LotteryItem : MonoBehaviour
{
    public UITexture Icon;
    public UISprite IconBg;
    public UILabel Num;
    public GameObject Box;
    public GameObject Check;
    public GameObject Light;
    public GameObject Light2;
    public GameObject Light3;

    /// <summary>
    /// True when the cell's prize is a treasure box.
    /// </summary>
    public bool IsBox = false;

    /// <summary>
    /// Side of the wheel the cell sits on, 0 to 3.
    /// </summary>
    public int Side = 0;

    public void Init(int side, S2CTunTable info)
    {
        Side = side;
        IsBox = info.ifchest == 1;
        if (Box != null)
        {
            Box.SetActive(IsBox);
        }
        if (IsBox)
        {
            Icon.enabled = false;
        }
        else
        {
            Icon.enabled = true;
            Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(info.itemId));
            IconBg.spriteName = GameAssetCache.GetQualityBgItem(ExlField_Item.GetItemQua(info.itemId));
        }
        if (Num != null)
        {
            Num.text = IsBox ? string.Empty : info.commonNum.ToString();
        }
        SetCheck(false);
        SetLight(false);
        SetLight2(false);
        SetLight3(false);
    }

    public void SetCheck(bool show)
    {
        SetActive(Check, show);
    }

    public void SetLight(bool show)
    {
        SetActive(Light, show);
    }

    public void SetLight2(bool show)
    {
        SetActive(Light2, show);
    }

    public void SetLight3(bool show)
    {
        SetActive(Light3, show);
    }

    void SetActive(GameObject go, bool show)
    {
        if (go != null && go.activeSelf != show)
        {
            go.SetActive(show);
        }
    }
}
