/*
 * Draws one skill node of a CV skill tree: its icon, quality frame, level label, grid position and
 * the connector lines to its prerequisite skills. InitSkillList reads the node's config, places it
 * on the grid, shapes one connector per prerequisite and then calls Refresh. Refresh uses
 * CheckLinkSkillLv to decide locked, unlocked or maxed from the prerequisites' current levels.
 * SetSkillState then recolours the node, lighting only the connectors that CheckLinkSkillLv
 * flagged. While enabled, every CVSkillUpdateEvent re-runs Refresh, and clicking the node opens
 * CVSkillBox with the state computed last.
 */
using UnityEngine;

public class CVSkillList : MonoBehaviour {
    /// <summary>
    /// Grid spacing in local units; a node at column x, row y sits at (-200 + OffsetX*x, 200 -
    /// OffsetY*y).
    /// </summary>
    public float OffsetX=165;
    public float OffsetY=200;

    public UITexture SkillIcon;
    public UILabel SkillLvLabel;
    public UILabel SkillNameLabel;
    public UISprite SkillMaxFlag;
    public UISprite SkillQualityBg1;
    public UISprite SkillQualityBg2;

    /// <summary>
    /// Indexed in parallel with the prerequisite ids, so entry i is shaped for prerequisite i. Both
    /// arrays need at least as many entries as ids, and three when any liangLine flag is set.
    /// </summary>
    public UISprite[] TopIconPoints;
    public UISprite[] SkillTopXians;

    public UISprite BottomIconPoint;
    public UISprite SkillBottomXian;

    public UISprite LeftIconPoint;
    public UISprite SkillLeftXian;

    public UISprite RightIconPoint;
    public UISprite SkillRightXian;

    int curCVProduceId;
    [HideInInspector]
    public int curCVSkillId;
    int curSkillLv;
    int curCVSkillMaxLv;
    int skillState;

    float PlaceX;
    float PlaceY;

    /// <summary>
    /// Prerequisite ids, where -1 means none; with a single id only LinkSkillID is set.
    /// </summary>
    [HideInInspector]
    public int LinkSkillID;
    [HideInInspector]
    public int LinkSkillID2;
    [HideInInspector]
    public int LinkSkillID3;

    /// <summary>
    /// Level each prerequisite must reach before this node unlocks.
    /// </summary>
    [HideInInspector]
    public int UnlockSkillLevel;
    bool isMultiLink;

    float LinkPlaceX;
    float LinkPlaceY;

    SKILLSTATE curSkillState;

    GameObject CVSkillBoxPrefab;

    /// <summary>
    /// Which connectors to light; CheckLinkSkillLv only ever sets these to true, so once lit a
    /// connector stays lit for this component.
    /// </summary>
    bool liangLine1 = false;
    bool liangLine2 = false;
    bool liangLine3 = false;

	void Awake () {
        CVSkillBoxPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVSkillBox");
	}
	
	void Start () {
	
	}

    void OnEnable()
    {   
        Singleton<Game>.Instance.CVSkillUpdateEvent += InitRefreshLater;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.CVSkillUpdateEvent -= InitRefreshLater;   
    }

    /// <summary>
    /// The level is taken only from events for this node, but the state is recomputed for every
    /// event because a prerequisite's level may have changed.
    /// </summary>
    void InitRefreshLater(int cvproduceId, int skillId, int skilllv)
    {
        if (cvproduceId == curCVProduceId && skillId == curCVSkillId)
        {
            curSkillLv = skilllv;
        }
        Refresh(curSkillLv);
    }

    /// <summary>
    /// curInfoId selects the tree layout row, and CVProduceId selects the owned entry whose levels
    /// are read. All connection points are hidden first so that only those listed in LinkPoint
    /// reappear.
    /// </summary>
    public void InitSkillList(int curInfoId, int CVProduceId, int skillId, int skilllv)
    {
        curCVProduceId = CVProduceId;
        curCVSkillId = skillId;
        curSkillLv = skilllv;
        for (int i = 0; i < TopIconPoints.Length; i++)
        {
            TopIconPoints[i].gameObject.SetActive(false);
        }
        BottomIconPoint.gameObject.SetActive(false);
        LeftIconPoint.gameObject.SetActive(false);
        RightIconPoint.gameObject.SetActive(false);

        ExlRow row = ExlDataMgr.CVSkillType.GetRowById(skillId);
        ExlRow line = ExlField_CVSkill.GetSkillLine(curInfoId, skillId);

        //刷新技能的名称
        if (row != null)
        {
            SkillNameLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_CVSkillType.SkillName).ToString());
        }
        //刷新技能框的品质底框
        if (row != null)
        {
            int qua = (int)row.GetRowField(ExlField_CVSkillType.SkillQuality);
            SkillQualityBg2.spriteName = GameAssetCache.GetQualityBg(qua);
            SkillQualityBg1.spriteName = GameAssetCache.GetQualityFrame(qua);
        }
        //刷新技能的图标
        if (row != null)
        {
            string SkillIconPath = row.GetRowField(ExlField_CVSkillType.Res).ToString();
            Texture tempTex = GameAssetCache.LoadTexture(SkillIconPath);
            if (tempTex != null)
            {
                SkillIcon.mainTexture = tempTex;
            }
        }
        //刷新技能的最大等级
        if (row != null)
        {
            // With no config row the max level keeps its previous value; while that is 0, Refresh
            // treats any level as max.
            curCVSkillMaxLv = int.Parse(row.GetRowField(ExlField_CVSkillType.SkillMaxLv).ToString());
        }
        //解出的技能等级
        if (line != null)
        {
            UnlockSkillLevel = (int)line.GetRowField(ExlField_CVSkill.UnlockLv);
        }
        //是否有多条前置技能链接
        string[] linkStr = null;
        if (line != null)
        {
            // A count other than 1 is read as up to three ids; a missing third repeats the
            // first.
            linkStr = line.GetRowField(ExlField_CVSkill.LinkSkillId).ToString().Split(',');
            if (linkStr.Length == 1)
            {
                isMultiLink = false;
                LinkSkillID = int.Parse(linkStr[0]);
            }
            else
            {
                isMultiLink = true;
                LinkSkillID = int.Parse(linkStr[0]);
                LinkSkillID2 = int.Parse(linkStr[1]);
                LinkSkillID3 = linkStr.Length > 2 ? int.Parse(linkStr[2]) : LinkSkillID;
            }
        }
        //显示前置链接的连接点
        if (line != null)
        {
            string LinkPointStr = line.GetRowField(ExlField_CVSkill.LinkPoint).ToString();
            string[] linkSprite = LinkPointStr.Split(',');
            // Codes 1 to 4 show the top, bottom, left and right points; code 1 shows every top
            // point, and other codes are ignored.
            foreach (string linkStr2 in linkSprite)
            {
                int linkstr = int.Parse(linkStr2);       
                if (linkstr == 1)
                {
                    for(int i=0;i<TopIconPoints.Length;i++)
                    {
                        TopIconPoints[i].gameObject.SetActive(true); 
                    }
                    
                }
                else if (linkstr == 2)
                {
                    BottomIconPoint.gameObject.SetActive(true);
                }
                else if (linkstr == 3)
                {
                    LeftIconPoint.gameObject.SetActive(true);
                }
                else if (linkstr == 4)
                {
                    RightIconPoint.gameObject.SetActive(true);
                }
            }
        }
        //刷新技能在技能界面的坐标
        if (line != null)
        {
            string PlaceXStr = line.GetRowField(ExlField_CVSkill.SkillPlace).ToString();
            string[] PlaceXY = PlaceXStr.Split(',');
            // SkillPlace is stored as row,column: "2,1" gives PlaceY 2 and PlaceX 1, so the node
            // lands at (-35, -200) with the default offsets.
            PlaceX = float.Parse(PlaceXY[1]);
            PlaceY = float.Parse(PlaceXY[0]);

            gameObject.transform.localPosition = new Vector3(-200f + OffsetX * PlaceX,
                200f - OffsetY * PlaceY, 0);
        }
        if (linkStr != null && line!=null)
        {
            for (int i = 0; i < linkStr.Length;i++ )
            {
                int skillid = int.Parse(linkStr[i]);
                ExlRow line2 = ExlField_CVSkill.GetSkillLine(curInfoId, skillid);
                if (line2 != null)
                {
                    string PlaceXStr2 = line2.GetRowField(ExlField_CVSkill.SkillPlace).ToString();
                    string[] PlaceXY2 = PlaceXStr2.Split(',');
                    // If a prerequisite has no layout row, the coordinates from the previous
                    // iteration, or from the previous call, are reused.
                    LinkPlaceX = float.Parse(PlaceXY2[1]);
                    LinkPlaceY = float.Parse(PlaceXY2[0]);
                }

                // Rows grow downward, so a larger PlaceY means the prerequisite is above. Diagonal
                // lines lengthen with the row gap and tilt less: a gap of 1 gives height 180 and
                // 75 degrees, and a gap of 2 gives 240 and 37.5.
                if (PlaceY > LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)//在正上方
                    {
                        SkillTopXians[i].height = 140;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)//在左上方
                    {
                        SkillTopXians[i].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, -75 / (PlaceY - LinkPlaceY));
                    }
                    else if (PlaceX > LinkPlaceX)//在右上方
                    {
                        SkillTopXians[i].height = (int)((2 + (PlaceY - LinkPlaceY)) * 60);
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 75 / (PlaceY - LinkPlaceY));
                    }
                }
                else if (PlaceY < LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)//在正下方
                    {
                        SkillTopXians[i].height = 70;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)//在左下方
                    {
                        SkillTopXians[i].height = 180;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, -75 / (PlaceY - LinkPlaceY));
                    }
                    else if (PlaceX > LinkPlaceX)//在右下方
                    {
                        SkillTopXians[i].height = 180;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 75 / (PlaceY - LinkPlaceY));
                    }
                }
                else if (PlaceY == LinkPlaceY)
                {
                    if (PlaceX == LinkPlaceX)//同一行同一列
                    {
                        SkillTopXians[i].height = 70;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX < LinkPlaceX)//左边
                    {
                        SkillTopXians[i].height = 200;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (PlaceX > LinkPlaceX)//右边
                    {
                        SkillTopXians[i].height = 200;
                        TopIconPoints[i].transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
        }
        Refresh(skilllv);
    }

    /// <summary>
    /// The max check runs after the lock check and overrides it, even when prerequisites are unmet.
    /// UNLOCK_MAX does not write the label text, so the text from the first call remains: "lv/max"
    /// when unlocked, "0/max" when locked.
    /// </summary>
    public void Refresh(int lv)
    {
        if (CheckLinkSkillLv())
        {
            //如果检查能解出技能则将状态设置为解开未满级
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            SetSkillState(curSkillState, lv);
        }
        else
        {
            //如果检查不能解出技能则将状态设置为Lock
            curSkillState = SKILLSTATE.LOCK;
            SetSkillState(curSkillState, 0);
        }

        if (lv >= curCVSkillMaxLv)
        {
            curSkillState = SKILLSTATE.UNLOCK_MAX;
            SetSkillState(curSkillState, lv);
        }
    }

    /// <summary>
    /// With several prerequisites, any single one reaching UnlockSkillLevel, or being -1, unlocks
    /// the node. The checks stop at the first match, so only that connector's flag is set. With one
    /// prerequisite, its connector flag is set before the level is checked.
    /// </summary>
    bool CheckLinkSkillLv()
    {
        if (isMultiLink)
        {
            int tempLv1 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID);
            int tempLv2 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID2);
            int tempLv3 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID3);
            if (tempLv1 >= UnlockSkillLevel || LinkSkillID == -1)
            {
                liangLine1 = true;
                return true;
            }
            if (tempLv2.CompareTo(UnlockSkillLevel) >= 0 || LinkSkillID2 == -1)
            {
                liangLine2 = true;
                return true;
            }
            if (tempLv3.CompareTo(UnlockSkillLevel) >= 0 || LinkSkillID3 == -1)
            {
                liangLine3 = true;
                return true;
            }
        }
        else
        {
            liangLine1 = true;
            int tempLv1 = Game.CVMgr.GetSkillLv(curCVProduceId, LinkSkillID);
            if (tempLv1 >= UnlockSkillLevel||LinkSkillID==-1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets level 0 without reading prerequisite levels: a node without a prerequisite stays
    /// unlocked, and any other node locks.
    /// </summary>
    public void ResetSkill()
    {
        if (LinkSkillID != -1)
        {
            curSkillState = SKILLSTATE.LOCK;
            curSkillLv = 0;
            SetSkillState(curSkillState, curSkillLv);
        }
        else
        {
            curSkillState = SKILLSTATE.UNLOCK_UNMAX;
            curSkillLv = 0;
            SetSkillState(curSkillState, curSkillLv);
        }
    }

    /// <summary>
    /// LOCK greys every connector and point, blacks out the icon and shows a "0/max" label. Both
    /// unlocked states whiten everything but light only flagged connectors, leaving the others'
    /// sprites as they were. Only UNLOCK_UNMAX writes the level text.
    /// </summary>
    void SetSkillState(SKILLSTATE state, int lv)
    {
        if (state == SKILLSTATE.LOCK)
        {
            for (int i = 0; i < SkillTopXians.Length;i++ )
            {
                SkillTopXians[i].spriteName = "TY-qianghuaguangtiao_huise";
            }
             
            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = new Color(155f / 255f, 155f / 255f, 155f / 255f);
            }

            SkillQualityBg1.color = Color.black;
            SkillQualityBg2.color = Color.black;
            SkillIcon.color = Color.black;
            SkillLvLabel.text = "0/" + curCVSkillMaxLv;
            SkillLvLabel.color = new Color(121f/255f,132f/255f,137f/255f);
        }
        else if (state == SKILLSTATE.UNLOCK_MAX)
        {
            if (liangLine1)
            {
                SkillTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                SkillTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                SkillTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }
            
            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = new Color(1, 1, 1);
            }

            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
            SkillLvLabel.color = new Color(61f/255f,219f/255f,41f/255f,1);
        }
        else if (state == SKILLSTATE.UNLOCK_UNMAX)
        {
            if (liangLine1)
            {
                SkillTopXians[0].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine2)
            {
                SkillTopXians[1].spriteName = "TY-qianghuaguangtiao";
            }
            if (liangLine3)
            {
                SkillTopXians[2].spriteName = "TY-qianghuaguangtiao";
            }

            for (int i = 0; i < TopIconPoints.Length; i++)
            {
                TopIconPoints[i].color = new Color(1, 1, 1);
            }

            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
            SkillLvLabel.text = lv.ToString() + "/" + curCVSkillMaxLv;
            SkillLvLabel.color = new Color(61f / 255f, 219f / 255f, 41f / 255f, 1);
        }
    }

    /// <summary>
    /// Passes the state from the last Refresh so the box uses the same lock decision; the returned
    /// window is cast to CVSkillBox.
    /// </summary>
    void OnClick()
    {
        ComponentBase cvSkillBox = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillBox");
        if (cvSkillBox != null)
        {
            ((CVSkillBox)cvSkillBox).InitRefresh(curCVProduceId, curCVSkillId, curSkillLv, curSkillState);
        }
    }

    /// <summary>
    /// Tints the icon and frames white when active and black otherwise, like SetSkillState but
    /// without touching labels or connectors.
    /// </summary>
    void setSkillLock(bool active)
    {
        if (active)
        {

            SkillQualityBg1.color = Color.white;
            SkillQualityBg2.color = Color.white;
            SkillIcon.color = Color.white;
        }
        else
        {
            SkillQualityBg1.color = Color.black;
            SkillQualityBg2.color = Color.black;
            SkillIcon.color = Color.black;
        }
    }
}
