/*
 * Shows the detail window for one equipment: name, description, icon, a quality background and one
 * row for each stat bonus. InitEquipMentInforMation finds the equipment row, ShowBoost draws the
 * rows for the chosen quality, and GetQualityMethod selects that quality's radio button. Click1 to
 * Click6 redraw the window for another quality with the same row and level. BtnCloseWindow
 * destroys the window object.
 */
using UnityEngine;

/// <summary>
/// 装备显示介绍界面，查看界面等
/// 只负责界面对象的生成逻辑，具体的填充可以在具体对象中进行实现
/// </summary>
public class EquipMentInforMation : MonoBehaviour
{
    /// <summary>
    /// Indexed by quality minus one, so it needs an entry for every quality passed to
    /// InitEquipMentInforMation.
    /// </summary>
    public UIRadioButton[] Btn;

    /// <summary>
    /// 当前界面预制体对象
    /// </summary>
    public GameObject Prefabs;

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel title;

    /// <summary>
    /// 道具名称
    /// </summary>
    public UILabel equipmentname;

    /// <summary>
    /// 装备描述
    /// </summary>
    public UILabel des;

    /// <summary>
    /// 装备物品的图标
    /// </summary>
    public UITexture icon;

    /// <summary>
    /// 装备背景贴图--为了适应不同的品阶
    /// </summary>
    public UITexture bg;

    /// <summary>
    /// 属性详情节点
    /// </summary>
    public GameObject Alldes;

    /// <summary>
    /// 每等级的提升时间
    /// </summary>
    private int prompttime;

    /// <summary>
    /// 当前等级
    /// </summary>
    private int thislevel;

    /// <summary>
    /// 装备品质
    /// </summary>
    private int quality;

    /// <summary>
    /// The equipment row found by InitEquipMentInforMation, reused by every Click handler.
    /// </summary>
    private ExlRow thisline;

    /// <summary>
    /// prefab
    /// </summary>
    GameObject equipInfoList;
  

	
    private void Awake()
	{
        // The row prefab and the per-level step prompttime are read once. prompttime is config
        // 54's second argument parsed as an int.
        equipInfoList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentInfoList",false,true,true);
        prompttime = int.Parse(ExlField_GameConfig.GetArg2(54).ToString());
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="id"></param>
    public void InitEquipMentInforMation(int id, int level, int UpQualityID)
    {
        thislevel = level;
        ExlRow line = null;

        quality = UpQualityID;

        // Ids 20001 to 20022 are checked in turn, and the last row whose EquipID equals id wins.
        // If none match, the labels and thisline keep their earlier values.
        for (int index = 20001; index <= 20022; index++)
        {
            line = ExlDataMgr.Equipment.GetRowById(index);

            if (line != null && (int)line.GetRowField(ExlField_EquipMent.EquipID) == id)
            {
                thisline = line;
                equipmentname.text = line.GetRowField(ExlField_EquipMent.EquipName).ToString();
                title.text = equipmentname.text;
                des.text = line.GetRowField(ExlField_EquipMent.EquipTip).ToString();
                icon.mainTexture = Resources.Load(line.GetRowField(ExlField_EquipMent.Res).ToString()) as Texture;


            }

        }

        if (line != null)
        {
            ShowBoost(thisline, quality);
        }
        // Quality 1 selects Btn[0].
        GetQualityMethod(quality - 1);

    }


    /// <summary>
    /// 设置装备的品阶
    /// </summary>
    /// <param name="quality"></param>
    void GetQualityMethod(int quality)
    {

        Btn[quality].Set(true);
    }

    /// <summary>
    /// 展示信息
    /// </summary>
    /// <param name="line"></param>
    void ShowBoost(ExlRow line, int quality)
    {
        if (line != null)
        {

            // A quality outside 1 to 6 leaves bg unchanged.
            if (quality == 1)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu01") as Texture;
               
            }
            else if (quality == 2)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu02") as Texture;
                
            }
            else if (quality == 3)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu03") as Texture;
              
            }
            else if (quality == 4)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu04") as Texture;
                
            }
            else if (quality == 5)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu05") as Texture;


            }
            else if (quality == 6)
            {
                bg.mainTexture = Resources.Load("Textures/CommonIcons/DJ-ditu06") as Texture;

            }



            //默认配置表中的强化次数
            int promotNum = 0;
            int Ctime = 0;

            // promotNum comes from the last LevelLimit row with this quality, or 0 if none. Ids 0
            // through the row count inclusive are tried.
            for (Ctime = 0; Ctime <= ExlDataMgr.LevelLimit.GetRowCount(); Ctime++)
            {

                ExlRow tline = ExlDataMgr.LevelLimit.GetRowById(Ctime);
                if (tline != null && (int)tline.GetRowField(ExlField_LevelLimit.Quality) == quality)
                {
                    promotNum = (int)tline.GetRowField(ExlField_LevelLimit.QualityPromote);
                }
            }

            // Old rows are removed first, so switching quality does not stack rows.
            NGUITools.ClearChildren(Alldes.transform, false);

            int boostCount = 0;
            for (int index = 0; index < 5; index++)
            {
                //设置里面产生的bostid
                int boostID = (int)line.GetRowField(ExlField_EquipMent.BoostsID[index]);
                // -1 marks an empty bonus slot. boostCount counts only shown rows, so the stripes
                // alternate without gaps.
                if (boostID != -1)
                {
                    boostCount++;
                    string name = string.Empty;

                    // name stays empty if no RoleBoosts row has this id; otherwise the last match
                    // wins.
                    for (int i = 0; i <= ExlDataMgr.RoleBoosts.GetRowCount(); i++)
                    {

                        ExlRow BSline = ExlDataMgr.RoleBoosts.GetRowByIndex(i);
                        //从role boosts表里面取值
                        if (BSline != null && (int)BSline.GetRowField(ExlField_RoleBoosts.ID) == boostID)
                        {
                            name = ExlDataMgr.GetTranslation(BSline.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());

                        }

                    }

                    //基本数值
                    int Baseboosts = (int)line.GetRowField(ExlField_EquipMent.BoostsNUM[index]);

                    GameObject obj = NGUITools.AddChild(Alldes, equipInfoList);

                    UILabel[] lables = obj.GetComponentsInChildren<UILabel>();


                    lables[0].text = name;  //添加属性名称
                    // Value = base * (level * prompttime + promotNum) / 1000000. Example: base
                    // 500, level 3, prompttime 100 and promotNum 200 give 500 * 500 / 1000000 =
                    // 0.25, shown as "0.25%".
                    lables[1].text = (((float)Baseboosts * (thislevel * prompttime + promotNum)) / 1000000f) + "%";

                    UISprite spr = obj.GetComponent<UISprite>();
                    // Odd rows use stripe 01, even rows stripe 02.
                    if (boostCount % 2 == 0)
                    {
                        spr.spriteName = "TY-biaogetiao02";
                    }
                    else
                    {
                        spr.spriteName = "TY-biaogetiao01";
                    }
                }

            }
            // Lays out the rows added above.
            Alldes.GetComponent<UIGrid>().Reposition();
        }
    }

    void Click1()
    {
        // Each Click handler changes only the quality; thislevel and thisline stay as Init set
        // them.
        quality = 1;
        ShowBoost(thisline, quality);
    }
    void Click2()
    {
        quality = 2;
        ShowBoost(thisline, quality);
    }
    void Click3()
    {
        quality = 3;
        ShowBoost(thisline, quality);
    }
    void Click4()
    {
        quality = 4;
        ShowBoost(thisline, quality);
    }
    void Click5()
    {
        quality = 5;
        ShowBoost(thisline, quality);
    }

    void Click6()
    {
        quality = 6;
        ShowBoost(thisline, quality);
    }

    public void BtnCloseWindow()
    {
        // Nothing happens if no window object was assigned.
        if (Prefabs != null)
        {
            Destroy(Prefabs);
        }
    }
}
