/*
 * Shows one material entry in a list and reports clicks on it. Init shows the item's quality
 * sprites, icon and count and keeps the table row and item. A click, through OnClick or RadionBtn,
 * passes both to AirPlaneUI.CB.ShowMaterial and records the item id in the static MateraiID. The
 * public ShowEffect turns on this entry's Effect only when its item id equals MateraiID and also
 * equals AirCombleId found in CheckItemIs.
 */
using UnityEngine;
using net_pb;
public class AirMaterialList : MonoBehaviour
{
    public UITexture Icon;
    public UILabel num;
    public UISprite[] QualitySpr;
    public UISprite QualityStr;
    public UISprite Quality;
    [HideInInspector]
    public UIRadioButton RadioButton;
    public GameObject Effect;

    ExlRow AirMat_Row;
    PBItem airItem;
    /// <summary>
    /// Static, so every entry shares one selected id; AirMaterialInfo.ClickOK also writes it.
    /// </summary>
    public static int MateraiID;
    bool ShowSpecialEffect;
    void Awake()
    {
        RadioButton = gameObject.GetComponent<UIRadioButton>();
        ShowSpecialEffect = true;
    }

    void OnEnable() 
    {
        // The event is bound to the bool overload of ShowEffect. The effect object starts hidden
        // on every enable.
        Game.Instance.ShowEffect += ShowEffect;
        Effect.SetActive(false);
    }

    void OnDisable()
    {
        Game.Instance.ShowEffect -= ShowEffect;
    }

    public void Init(PBItem airItem, ExlRow AirMaterial_Row)
    {
        ExlRow iTemEx = ExlDataMgr.Item.GetRowById(airItem.item_id);
        if (iTemEx != null)
        {
            QualityStr.spriteName = (Game.AirPlaneMgr.ShowQualForegroundSpr((int)iTemEx.GetRowField(ExlField_Item.ItemQuality)));
            Quality.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)iTemEx.GetRowField(ExlField_Item.ItemQuality));
        }
        AirMat_Row = AirMaterial_Row;
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)AirMaterial_Row.GetRowField(ExlField_Material.ID)));
        num.text = airItem.num.ToString();
        this.airItem = airItem;
    }

    void OnClick()
    {
        AirPlaneUI.CB.ShowMaterial(AirMat_Row, airItem);
        AirMaterialList.MateraiID = airItem.item_id;
    }

    public void RadionBtn()
    {
        AirPlaneUI.CB.ShowMaterial(AirMat_Row, airItem);
        AirMaterialList.MateraiID = airItem.item_id;
    }

    void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
    }
    /// <summary>
    /// id stays 0 unless some entry in CheckItemIs has item_id equal to AirCombleId. For example,
    /// AirCombleId 3005 present in CheckItemIs, MateraiID 3005 and this entry's item 3005 turn the
    /// effect on, and every other entry stays off.
    /// </summary>
    public void ShowEffect()
    {
        int id = 0;
        Effect.SetActive(false);
        if (AirPlaneUI.CB.CheckItemIs != null)
        {
            ShowSpecialEffect = false;
            for (int i = 0; i < AirPlaneUI.CB.CheckItemIs.Count; i++)
            {
                if (AirPlaneUI.CB.CheckItemIs[i].item_id == AirPlaneUI.CB.AirCombleId)
                {
                    ShowSpecialEffect = true;
                    id = AirPlaneUI.CB.AirCombleId;
                }
            }
        }
        if (id == AirMaterialList.MateraiID)
        {
            if (AirMaterialList.MateraiID == airItem.item_id)
            {
                Effect.SetActive(true); 
            }
        }
    }

}
