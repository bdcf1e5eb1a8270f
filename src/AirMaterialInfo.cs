/*
 * Shows a combine dialog for one material and sends the combine request. Init loads the icon, name
 * and quality frame of the material and of the material named by its CombineID, then fills the
 * labels through SetItemInfo and the amounts through SetNum. The add and cut buttons and the
 * slider change ChooseNum, which is capped at half the owned count, and they refresh the two
 * amount labels from GameConfig row 55 and the OK button state. ClickOK sends the request and sets
 * ClickDown, so the next ItemUpdate runs PlayAnimation, which hides the panels and closes the
 * window two seconds later through CloseWindowImediately.
 */
using UnityEngine;
using System.Security.Cryptography;
using net_pb;
public class AirMaterialInfo : ComponentBase
{
    /// <summary>
    /// Colors are given as 0–255 components and divided by 255 to get Unity's 0–1 range; SetColor
    /// picks among them by quality level.
    /// </summary>
    Color ColorS = new Vector4(216, 149, 43, 255) / 255;
    Color ColorA = new Vector4(201, 14, 218, 255) / 255;
    Color ColorB = new Vector4(15, 135, 218, 255) / 255;
    Color ColorC = new Vector4(0, 201, 19, 255) / 255;
    Color ColorD = Color.gray;

    public UILabel titie;

    public UITexture Icon;
    public UITexture nextIcon;
    public UILabel Quality1;
    public UILabel Quality2;

    public UISprite[] QualityKT;
    public UISprite QualityStr;
    public UISprite NextQualityStr;

    public UISlider ChooseSlider;
    public UILabel ChooseNumLabel;
    public UILabel Num1;
    public UILabel Num2;

    public UIButton OKBtn;
    public UILabel OKBtnLabel;

    public GameObject Back;
    public GameObject Front;
    public GameObject AnimationBack;
    public GameObject LineEffect;

    /// <summary>
    /// ChooseNum is the selected number of combines, kept within 0..AllCanChoose by SetNum;
    /// AllCanChoose is set once per Init.
    /// </summary>
    private int MaterialID;
    private int ChooseNum;
    private int AllCanChoose;
    /// <summary>
    /// Set by ClickOK and cleared by PlayAnimation, so only the first ItemUpdate after a click
    /// starts the closing animation.
    /// </summary>
    private bool ClickDown;
    AirPlaneUI AirPlaneUIPanel;
    string _materiaName;
    string _materiaNextName;
    int _Itemnum;
    int _nextId;
    string qualitysprname;
    string nextqualitysprname;

    void Awake()
    {
        
    }

    void OnEnable()
    {
        // Reset on every show; Init then clamps it through SetNum, so with a single item it
        // becomes 0.
        ChooseNum = 1;
        ClickDown = false;
        // Subscribed only while enabled and removed in OnDisable, so a hidden dialog does not
        // react to item updates.
        Game.Instance.ItemUpdate += PlayAnimation;
    }

    void OnDisable()
    {
        Game.Instance.ItemUpdate -= PlayAnimation;
        // Restores the panels that PlayAnimation hid, so the next opening starts from the normal
        // layout.
        Back.SetActive(true);
        Front.SetActive(true);
    }

    public void Init(AirPlaneUI panel, ExlRow AirMat_Row, int itemid, int itemnum)
    {
        AirPlaneUIPanel = panel;
        MaterialID = itemid;
        _Itemnum = itemnum;

        // Integer division caps the choice at half the owned count: 7 items give 3, and 1 item
        // gives 0.
        AllCanChoose = itemnum / 2;
        Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)AirMat_Row.GetRowField(ExlField_Material.ID)));
        // nextIcon starts with the current material's texture and is replaced below only when the
        // CombineID row exists.
        nextIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)AirMat_Row.GetRowField(ExlField_Material.ID)));
        titie.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.Name).ToString());

        // Quality is looked up in the Item table under the same id; without a row, qualitysprname
        // keeps whatever value it had before.
        ExlRow ql = ExlDataMgr.Item.GetRowById(itemid);
        if (ql != null)
        {
            qualitysprname = GetItemBgName((int)ql.GetRowField(ExlField_Item.ItemQuality));
        }

        _materiaName = titie.text;
        _nextId = 0;
        // _nextId is also used by ClickOK, which publishes it as the selected material id after
        // the request is sent.
        _nextId = (int)AirMat_Row.GetRowField(ExlField_Material.CombineID);
        ExlRow exl = ExlDataMgr.Material.GetRowById(_nextId);
        if (exl != null)
        {
            nextIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Material.GetRes((int)exl.GetRowField(ExlField_Material.ID)));
            _materiaNextName = ExlDataMgr.GetTranslation(exl.GetRowField(ExlField_Material.Name).ToString());
        }

        ql = ExlDataMgr.Item.GetRowById(_nextId);
        if (ql != null)
        {
            nextqualitysprname = GetItemBgName((int)ql.GetRowField(ExlField_Item.ItemQuality));
        }

        // Order matters: SetItemInfo needs the names and sprite names set above, and SetNum needs
        // AllCanChoose.
        SetItemInfo();
        SetNum();
    }

    /// <summary>
    /// The argument is a quality level, as read from ItemQuality in Init; levels 1 to 5 map to a
    /// frame sprite, and any other value returns null.
    /// </summary>
    string GetItemBgName(int itemId)
    {
        string r = null;
        switch (itemId)
        {
            case 1:
                r = "FJ-tongyong_bai"; 
                break;
            case 2:
                r = "FJ-tongyong_lv"; 
                break;
            case 3:
                r ="FJ-tongyong_lan"; 
                break;
            case 4:
                r = "FJ-tongyong_zi"; 
                break;
            case 5:
                r = "FJ-tongyong_jin";
                break;
        }

        return r;
    }

    void SetItemInfo()
    {
        QualityKT[0].spriteName = qualitysprname;
        QualityKT[1].spriteName = nextqualitysprname;

        Quality1.text = _materiaName;
        Quality2.text = _materiaNextName;
    }
    /// <summary>
    /// Picks both frames from one quality level, with the next frame one level higher; levels
    /// outside 1–4 leave both sprite names null. The locals shadow the fields of the same names, so
    /// the fields are not changed.
    /// </summary>
    void ShowQualitySpr(int qualityId = 1)
    {
        string qualityStr = null;
        string nextQualityStr = null;
        string qualitySpr = null;
        string nextQualitySpr = null;
        string qualitysprname = null;
        string nextqualitysprname = null;
        switch (qualityId)
        {
            case 1:
                qualitySpr = "FJ-baisejiao_01";
                nextQualitySpr = "FJ-lvsejiao_01";
                qualityStr = "D";
                nextQualityStr = "C";
                qualitysprname = "FJ-tongyong_bai";
                nextqualitysprname = "FJ-tongyong_lv";
                break;
            case 2:
                qualitySpr = "FJ-lvsejiao_01";
                nextQualitySpr = "FJ-lansejiao_01";
                qualityStr = "C";
                nextQualityStr = "B";
                qualitysprname = "FJ-tongyong_lv";
                nextqualitysprname = "FJ-tongyong_lan";
                break;
            case 3:
                qualitySpr = "FJ-lansejiao_01";
                nextQualitySpr = "FJ-zisejiao_01";
                qualityStr = "B";
                nextQualityStr = "A";
                qualitysprname = "FJ-tongyong_lan";
                nextqualitysprname = "FJ-tongyong_zi";
                break;
            case 4:
                qualitySpr = "FJ-zisejiao_01";
                nextQualitySpr = "FJ-jinsejiao_01";
                qualityStr = "A";
                nextQualityStr = "S";
                qualitysprname = "FJ-tongyong_zi";
                nextqualitysprname = "FJ-tongyong_jin";
                break;
        }

        QualityKT[0].spriteName = qualitysprname;
        QualityKT[1].spriteName = nextqualitysprname;

        Quality1.text = _materiaName;
        Quality2.text = _materiaNextName;
    }

    /// <summary>
    /// Quality 1 maps to ColorD and 5 to ColorS; any other value returns white.
    /// </summary>
    Color SetColor(int quality)
    {
        switch (quality)
        {
            case 1:
                return ColorD;
            case 2:
                return ColorC;
            case 3:
                return ColorB;
            case 4:
                return ColorA;
            case 5:
                return ColorS;
        }
        return Color.white;
    }
    
    public void CloseWindow()
    {
        // Closes with argument 0 and skips the effect and layout reset that CloseWindowImediately
        // performs.
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    /// <summary>
    /// Runs through Invoke two seconds after PlayAnimation. It closes with argument 1, asks the
    /// owning panel to play its effect and resets the layout objects for the next opening.
    /// </summary>
    public void CloseWindowImediately()
    {
        Game.C2CShowEffect(true);
        WorldUIMain.Instance.CloseUIWindow(1); 
        AirPlaneUIPanel.PlayEffect();

        Back.SetActive(true);
        Front.SetActive(true);
        AnimationBack.SetActive(false);
        LineEffect.SetActive(true);
    }


    /// <summary>
    /// Sends the combine for the chosen count, then stores _nextId in both static ids that
    /// AirMaterialList.ShowEffect compares. ClickDown arms PlayAnimation for the following item
    /// update.
    /// </summary>
    public void ClickOK()
    {
        GameSendMsg.C2SSendComBineAll(MaterialID, ChooseNum);

        AirMaterialList.MateraiID =   _nextId;
        AirPlaneUI.CB.AirCombleId = _nextId;
        ClickDown = true;
    }

    /// <summary>
    /// The id argument is not used. ClickDown is cleared before anything else, so repeated updates
    /// trigger this only once per click.
    /// </summary>
    void PlayAnimation(int id)
    {
        if (ClickDown)
        {
            ClickDown = false;
            Back.SetActive(false);
            Front.SetActive(false);
            AnimationBack.SetActive(true);
            // Invoke by method name: the line effect turns off after 1 second and the window
            // closes after 2 seconds.
            Invoke("SetLineFalse", 1);
            Invoke("CloseWindowImediately", 2);
        }
    }

    void SetLineFalse() { LineEffect.SetActive(false); }

    public void ClickAddBtn()
    {
        ChooseNum++;
        SetNum();
    }

    public void ClickCutBtn()
    {
        ChooseNum--;
        SetNum();
    }
    /// <summary>
    /// Clamping first means cut at 0 or add at the cap leaves the value unchanged; for example,
    /// with AllCanChoose 3, add from 3 goes to 4 and comes back to 3.
    /// </summary>
    void SetNum()
    {
        if (ChooseNum <= 0)
        {
            ChooseNum = 0;
        }
        if (ChooseNum > AllCanChoose)
        {
            ChooseNum = AllCanChoose;
        }
        ChooseNumLabel.text = GameCoinUtil.ToQianFenHaoString(ChooseNum);

        // Arg1 and Arg2 of this config row are parsed as integers and multiplied by ChooseNum for
        // the two amounts, so Arg1 = 2 with ChooseNum = 3 shows "x6".
        ExlRow exl = ExlDataMgr.GameConfig.GetRowById(55);
      

        // With exactly one item AllCanChoose is 0, so fixed labels are shown, the slider is held
        // at 0 and the division by AllCanChoose below is never reached.
        if (_Itemnum == 1)
        {
            Num1.text = "x" + _Itemnum.ToString();
            Num2.text = "x" + 0;
            ChooseSlider.value = 0;
        }
        else
        {
            Num1.text = "x" + (ChooseNum * int.Parse(exl.GetRowField(ExlField_GameConfig.Arg1).ToString()));
            Num2.text = "x" + (ChooseNum * int.Parse(exl.GetRowField(ExlField_GameConfig.Arg2).ToString()));
            // The slider shows the fraction of the cap: 2 of 4 gives 0.5.
            ChooseSlider.value = (float)(ChooseNum) / (AllCanChoose);
        }

        SetBtn();
    }

    /// <summary>
    /// Converts the slider back to a count by rounding value × AllCanChoose, so 0.6 × 4 = 2.4
    /// becomes 2. In the multi-item branch the slider value is not rewritten, so the handle moves
    /// freely while the count snaps.
    /// </summary>
    public void SliderChange()
    {
        ChooseNum = Mathf.RoundToInt(ChooseSlider.value * AllCanChoose);
        ChooseNumLabel.text = GameCoinUtil.ToQianFenHaoString(ChooseNum);

        ExlRow exl = ExlDataMgr.GameConfig.GetRowById(55);
        if (_Itemnum == 1)
        {
            Num1.text = "x" + _Itemnum.ToString();
            Num2.text = "x" + 0;
            ChooseSlider.value = 0;
        }
        else
        {
            Num1.text = "x" + (ChooseNum * int.Parse(exl.GetRowField(ExlField_GameConfig.Arg1).ToString()));
            Num2.text = "x" + (ChooseNum * int.Parse(exl.GetRowField(ExlField_GameConfig.Arg2).ToString()));
        }

        SetBtn();
    }

    /// <summary>
    /// OK is disabled with grey text whenever the count is 0.
    /// </summary>
    void SetBtn()
    {
        if (ChooseNum == 0)
        {
            OKBtn.isEnabled = false;
            OKBtnLabel.color = Color.gray;
        }
        else
        {
            OKBtn.isEnabled = true;
            OKBtnLabel.color = Color.white;
        }
    }


}
