/*
 * Shows a reward item's icon and quality frame and, while pressed, a tip with the item's
 * translated name and description.
 */
using UnityEngine;

public class PirateGetDetail : MonoBehaviour 
{
    public UITexture GetIcon;
    public UISprite QualityStr;

    private ExlRow Line;
    private string Title;
    private string Dec;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void InitPirateGetDetail(int id)
    {
        // If the id has no item row, only a log is written and the fields keep their earlier
        // values.
        Line = ExlDataMgr.Item.GetRowById(id);
        if (Line != null)
        {
            GetIcon.mainTexture = GameAssetCache.LoadTexture(Line.GetRowField(ExlField_Item.Res).ToString(),true,true,true);
            QualityStr.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)Line.GetRowField(ExlField_Item.ItemQuality));
            Title = ExlDataMgr.GetTranslation(Line.GetRowField(ExlField_Item.ItemName).ToString());
            Dec = ExlDataMgr.GetTranslation(Line.GetRowField(ExlField_Item.ItemDescription).ToString());
        }
        else
        {
            GameDebug.Log("为空了 " + id , "MyDebug=");
        }
    }

    public void ClickPhotoDown()
    {
        // When the translated description is the string "0", the tip opens with an empty heading
        // and the title as its body, offset further left.
        if (Dec == "0")
        {
            DesTipMgr.OnenTip(string.Empty, Title, this.gameObject, new Vector3(-50f, -50f, 0f),false, true);
        }
        else
        {
            DesTipMgr.OnenTip(Title, Dec, this.gameObject, new Vector3(0f, -50f, 0f),true,true);   
        }
    }

    public void ClickPhotoUP()
    {
        // Releasing the press closes the tip opened in ClickPhotoDown.
        DesTipMgr.CloseTip();
    }
}
