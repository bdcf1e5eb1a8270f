/*
 * Lets the player choose a new alliance colour. Start shows the gold cost, paints both previews
 * with the current colour and lays out one swatch for each AllianceColor row. Clicking a swatch
 * repaints the second preview and sets ColorId from the text stored on that swatch. The change
 * button sends ColorId to the server, and the reply repaints both previews from the updated
 * alliance info.
 */
using System;
using UnityEngine;

public class AllianceChangeColor : MonoBehaviour
{
    public UITexture Color1;              //颜色1
    public UITexture Color2;              //颜色2
    public GameObject ColorParents;       //物体父物体
    public UISprite BgSpr;                //背景图
    public UILabel CostGold;
    /// <summary>
    /// Colour id sent by the change button. It starts at 1 and each swatch click replaces it.
    /// </summary>
    int ColorId = 1;
    // Use this for initialization
    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().InitChangeColor(ExlDataMgr.GetText(23));
    }
    void Start()
    {
        InitAllianceChangeColor();
    }
    void OnEnable()
    {
        // Added in OnEnable and removed in OnDisable, so colour-change replies reach the screen
        // whenever it is enabled.
        Singleton<Game>.Instance.AllianceChangeColor += S2CChangeColorSuccess;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeColor -= S2CChangeColorSuccess;
    }
    // Update is called once per frame
    void Update()
    {

    }
    void S2CChangeColorSuccess()
    {
        LittleLoading.Close();
        AllianceColor(Game.AlliancesMgr.AllianceInfo.color);
    }
    void ClickChangeColorBtn()
    {

        GameSendMsg.C2SAllianceOperate((int)(OptType.ALLIANCE_OPT_MODIFY_COLOR), 0, ColorId.ToString(), string.Empty, null, string.Empty, null);
        LittleLoading.Open(10f);
    }

    /// <summary>
    /// Table RGB values run from 0 to 255 and are divided by 255 into Unity's 0–1 range; for
    /// example, 255,128,0 becomes (1, 0.502, 0). An id with no row leaves both previews unchanged.
    /// </summary>
    void AllianceColor(int colorId)
    {
        ExlRow line = ExlDataMgr.AllianceColor.GetRowById(colorId);
        if (line != null)
        {
            int R_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_R);
            int G_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_G);
            int B_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_B);
            Color1.color = new Color(R_Z / 255f, G_Z / 255f, B_Z / 255f);
            Color2.color = new Color(R_Z / 255f, G_Z / 255f, B_Z / 255f);
        }
    }
    /// <summary>
    /// Expects "R,G,B,id" in the format InitAllianceChangeColor writes to each swatch's Name label.
    /// For example, "255,0,0,7" gives a red preview and ColorId 7.
    /// </summary>
    void ClickSelectIcon(string ColorStr)
    {
        string[] ColorStrs = ColorStr.Split(',');
        float R_Z = float.Parse(ColorStrs[0]);
        float G_Z = float.Parse(ColorStrs[1]);
        float B_Z = float.Parse(ColorStrs[2]);
        Color2.color = new Color(R_Z / 255f, G_Z / 255f, B_Z / 255f);
        ColorId = int.Parse(ColorStrs[3]);
    }
    void GoldNum()
    {
        CostGold.text = ExlField_AllianceLimit.GetAllianceLimitArg1((int)OptType.ALLIANCE_OPT_MODIFY_COLOR);
    }
    /// <summary>
    /// 联盟颜色集合
    /// </summary>
    void InitAllianceChangeColor()
    {
        GoldNum();
        AllianceColor(Game.AlliancesMgr.AllianceInfo.color);
        GameObject Color = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceChangeColorSingle", false, true);
        for (int i = 0; i < ExlDataMgr.AllianceColor.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.AllianceColor.GetRowByIndex(i);
            if (line != null)
            {
                GameObject objchild = NGUITools.AddChild(ColorParents, Color);
                // Swatches sit five to a row, 105 units apart, starting at (-209, -225). With n =
                // i + 1, a multiple of 5 goes to x = 209 in row n/5 - 1; otherwise it goes to
                // column n%5 - 1 in row n/5. For example, i = 6 gives (-104, -330) and i = 4 gives
                // (209, -225).
                if ((i + 1) % 5 == 0)
                {
                    objchild.transform.localPosition = new Vector3(209, -225 - 105 * (((i + 1) / 5) - 1), 0);
                }
                else
                {
                    objchild.transform.localPosition = new Vector3(-209 + 105 * (((i + 1) % 5) - 1), -225 - 105 * ((i + 1) / 5), 0);
                }
                UIDragScrollView dsr = objchild.GetComponent<UIDragScrollView>();
                dsr.scrollView = ColorParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                AllianceSelectIconSingle scr = objchild.GetComponent<AllianceSelectIconSingle>();
                int ColorID = (int)line.GetRowField(ExlField_AllianceColor.ColorID);
                UITexture IconTex = objchild.GetComponentInChildren<UITexture>();
                int R_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_R);
                int G_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_G);
                int B_Z = (int)line.GetRowField(ExlField_AllianceColor.RGB_B);
                IconTex.color = new UnityEngine.Color(R_Z / 255f, G_Z / 255f, B_Z / 255f);
          
                scr.Name.text = R_Z.ToString() + "," + G_Z.ToString() + "," + B_Z.ToString() + "," + ColorID.ToString();
                // The background height uses the total row count: a multiple of 5 allows 113 per
                // full row, so 10 colours give 226; otherwise 125 per full row, so 12 colours give
                // 250. The value is recomputed for each swatch and comes out the same every time.
                int counnet = ExlDataMgr.AllianceColor.GetRowCount();
                if (counnet % 5 == 0)
                {
                    BgSpr.height = (counnet / 5) * 113;
                }
                else
                {
                    BgSpr.height = (counnet / 5) * 125;
                }
            }
        }
    }
}
