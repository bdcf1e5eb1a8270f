/*
 * Shows one requirement in a material list. It holds either a material row, set by Init with a
 * tick or InitMaterial with a cross, or a silver amount, set by InitSilver and ticked when local
 * silver covers it. BtnMaterialProperty opens the material info window only for row entries.
 */
using UnityEngine;

public class EquipMentItemUI : MonoBehaviour
{
    private ExlRow Line;
    public UILabel NameLab;
    public UITexture Icon;
    private string stricon;



    public UISprite gouchaSprite;

    private const string gouStr = "TY-gouxuan";
    private const string chaStr = "TY-cuo";

    public void Init(ExlRow line)
    {
        Line = line;

        stricon = null;

        gouchaSprite.spriteName = gouStr;

        NameLab.text =  ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());

        string res = line.GetRowField(ExlField_EquipMaterial.Res).ToString();

        Icon.mainTexture = Resources.Load(res) as Texture;
    }

    public void InitSilver(string silverCount)
    {
        // A non-null stricon marks the silver entry and blocks BtnMaterialProperty, even if Line
        // still holds an earlier row.
        stricon = "Textures/CommonIcons/TY-yinbi-da";

        NameLab.text = GameCoinUtil.ToQianFenHaoString(int.Parse(silverCount));

        Icon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-yinbi-da", true, true, true);

        long yinbbi = Game.LocalResMgr.GetLocalSilver();

        // Equal counts as enough: 500 needed with 500 held gives a tick.
        if (int.Parse(silverCount) <= yinbbi)
        {
            gouchaSprite.spriteName = gouStr;
        }
        else
        {
            gouchaSprite.spriteName = chaStr;
        }
    }

    public void InitMaterial(ExlRow line)
    {
        Line = line;

        stricon = null;

        gouchaSprite.spriteName = chaStr;

        NameLab.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());

        string res = line.GetRowField(ExlField_EquipMaterial.Res).ToString();

        Icon.mainTexture = Resources.Load(res) as Texture;
    }

    /// <summary>
    /// 装备材料属性
    /// </summary>
    public  void BtnMaterialProperty()
    {
        
        string des = string.Empty;
        if (Line != null && stricon == null)
        {
            des = Line.GetRowField(ExlField_EquipMaterial.Describe).ToString();


            ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation", 0);
            // If the window cannot be opened, nothing more happens.
            if (com == null) return;

            GemMateralInformation information = com as GemMateralInformation;
            // Passes the icon texture and color, localized text 3202, the shown name, an empty
            // string and the description.
            information.InitGemMateralInformation(Icon.mainTexture, ExlDataMgr.GetText(3202), NameLab.text, "", des, Icon.color, 1);
        }
    }
}
