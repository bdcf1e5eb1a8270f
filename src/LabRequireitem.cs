/*
 * Fills one requirement row. InitRequireItem sets the text, an icon picked by the condition kind,
 * green or red colouring and a tick or cross sprite, and decides whether the action button shows.
 * InitQueueTime turns the row into a busy-queue notice instead. ClickGoTo then acts on what those
 * calls stored: it opens the queue speed-up window or the resource item window, or it scrolls and
 * highlights a skill in the StrengthenAcademyUI given at init and closes the current window.
 */
using UnityEngine;

public class LabRequireitem : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite gouchaSprite;
    public GameObject getMoreBtn;
    public UITexture logo;
    const string gouStr = "TY-shengjitiaojia_lv";
    const string chaStr = "TY-shengjitiaojia_hong";

    Color Green = new Color(155f / 255f, 1f, 124f / 255f);
    Color Red = new Color(194f / 255f, 14f / 255f, 16f / 255f);

    public StrengthenOneSkill OneSkill;
    private StrengthenAcademyUI AcademyUI;

    /// <summary>
    /// Kept for ClickGoTo, which treats 3 as a resource and every other value as a SkillType row
    /// lookup by ResId.
    /// </summary>
    int Condition;
    int Restype;
    int ResId;

    /// <summary>
    /// Set only by InitQueueTime and cleared only in the unsatisfied button branch below. When it
    /// is true, ClickGoTo tries the speed-up window first.
    /// </summary>
    bool SpeedUp;

    /// <param name="Restype">资源类型 1 石头  2 木头  3 原油</param>
    public void InitRequireItem(string text, bool satisfy, int condition, int Restype=0,int resID=0,StrengthenAcademyUI AcademyUI=null)
    {
        this.AcademyUI = AcademyUI;

        ResId = resID;

        gameObject.SetActive(true);
        nameLabel.text = text;

        Condition = condition;

        this.Restype = Restype;

        if (condition == 3)//资源需求
        {
            // Restype 1 and 2 get their own icons. Every other value, including the default 0,
            // falls to the third icon.
            if (Restype == 1)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-shiyou");
            }
            else if (Restype == 2)
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-dianli");
            }
            else
            {
                logo.mainTexture = GameAssetCache.LoadTexture("Textures/Item/ICON-DJ-you");
            }
        }
        else if (condition == 2)//学府等级需求
        {
            // For condition 2, resID is read as a SkillType id; otherwise it is read as a building
            // id.
            logo.mainTexture = GameAssetCache.LoadTexture(ExlField_SkillType.GetSkillIcon(resID));
        }
        else//主城最低等级
        {
            logo.mainTexture = GameAssetCache.LoadTexture(ExlField_Building.GetBuildingIcon(resID));
        }

        // A met requirement hides the button whatever the condition is.
        if (satisfy)
        {
            nameLabel.color = Green;
            getMoreBtn.SetActive(false);
            gouchaSprite.spriteName = gouStr;
        }
        else
        {
            nameLabel.color = Red;

            if (condition != 1)//主城最低等级满足时不显示按钮  不满足时显示按钮
            {
                SpeedUp = false;
                getMoreBtn.SetActive(true);
                getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1622);
            }
            else
            {
                getMoreBtn.SetActive(false);
            }

            gouchaSprite.spriteName = chaStr;
        }
    }

    /// <summary>
    /// Shows the row as blocked by a running research queue and sets SpeedUp, so the button opens
    /// the speed-up window.
    /// </summary>
    public void InitQueueTime()
    {
        logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-jinzhi");
        gouchaSprite.spriteName = chaStr;
        nameLabel.text = ExlDataMgr.GetText(1611);
        nameLabel.color = Red;
        getMoreBtn.SetActive(true);
        getMoreBtn.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1623);
        SpeedUp = true;
    }

    public void ClickGoTo()
    {
        if (SpeedUp)
        {
            // Only the first science queue entry is used. If the list holds none, control falls
            // through to the Condition branch below, using whatever Condition was last set.
            foreach (net_pb.PBQueueTimeInfo temp in Game.QueTimeMgr.QueueTimeList)
            {
                if (temp.type == (int)QueueTimeType.QUEUE_SCIENCE)
                {
                    ComponentBase win1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0);
                    if (win1 == null)
                    {
                        return;
                    }

                    QueueTimeSpeedUp m_Query1 = win1 as QueueTimeSpeedUp;
                    m_Query1.InitQueueSpeedUp(temp.type, temp.index);
                    return;
                }

            }
        }

        if (Condition == 3)//需求资源
        {
            ComponentBase win = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0);
            if (win == null)
            {
                return;
            }

            ItemCommon m_ResourceQuery = win as ItemCommon;

            // Restype values other than 1 to 3 open the window without calling InitItemResources.
            switch (Restype)
            {
                case 1:
                    m_ResourceQuery.InitItemResources(ItemBox.ResourcesStone);
                    break;
                case 2:
                    m_ResourceQuery.InitItemResources(ItemBox.ResourcesWood);
                    break;
                case 3:
                    m_ResourceQuery.InitItemResources(ItemBox.ResourcesSilver);
                    break;
            }
        }
        else
        {
            // Every condition other than 3 reads ResId as a SkillType row id and relies on the
            // AcademyUI passed to InitRequireItem.
            ExlRow researchData = ExlDataMgr.SkillType.GetRowById(ResId);
            if (researchData != null)
            {
                if ((int)researchData.GetRowField(ExlField_SkillType.SkillType) == 1)//SkillType 1 战争 类型，其他 解锁类型
                {
                    AcademyUI.ClickWarSkill();
                }
                else
                {
                    AcademyUI.ClickDevelopSkill();
                }

                // SkillPlace is split on commas and its second element is the scroll position. For
                // "2,7", PositionY is 7, which ChangDragAmount turns into 1080 on the war tab or
                // 600 on the develop tab.
                string mAcademyPlace1 = researchData.GetRowField(ExlField_SkillType.SkillPlace).ToString();
                string[] mAcademy = mAcademyPlace1.Split(',');
                float PositionY = float.Parse(mAcademy[1]);
                AcademyUI.ChangDragAmount(PositionY);

                AcademyUI.SetLightEffect((int)researchData.GetRowField(ExlField_SkillType.SkillID));
            }
            // Runs even when no row is found, so the current window closes either way.
            WorldUIMain.Instance.CloseUIWindow();
        }
    }
}
