/*
 * Drives the VIP panel. InitVIP loads prefabs, adds the title, fills labels from ClientRoleInfo,
 * and on first use creates one VIPItem and one slider mark per nonzero level in VIPLimit. It then
 * sets the progress slider and centers the scroll on the current level after 0.1 s. While enabled,
 * the VIP time, point and level events run InitVIP2, which refreshes the same values but only
 * updates items that already exist. When centering finishes, ShowDetaiel compares the new level
 * with the previous one and slides the two VipDetailUI panels left or right. Update refreshes the
 * remaining-time label every frame. InitVIP must have run before the navigation and detail methods
 * find any items.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP购买，显示页面
/// </summary>
public class VIPUI : ComponentBase
{
    public GameObject TableOb;
    public GameObject Effect;
    public GameObject VIPEffect;
    public UIScrollView Scrollview;
    public UISlider slider;
    public UITexture MyHeadImg;
    public UILabel ThisLevelLabel;
    public UILabel ThisPointLable;
    public UILabel Remaintime;
    public UILabel totalPoints;
    public UILabel NextLogin;
    public UILabel currentStreak;
    public GameObject ItemParent;
    public GameObject SilderParent;
    public UIButton AddPointBtn;
    public UILabel AddPointBtnLabel;
    public UILabel ActiveBtnLabel;
    public UICenterOnChild CenterOnChild;
    public VipDetailUI DetailUI1;
    public VipDetailUI DetailUI2;
    private GameObject Item;
    private GameObject VipLevelMark;
    private GameObject titlePrefab;
    /// <summary>
    /// Holds the remaining active time read from VIPMgr on each refresh.
    /// </summary>
    private double countdown;
    /// <summary>
    /// After a refresh loop, this holds NeedPt of the last non-null VIPLimit row. ShowButton
    /// compares the role's points against it.
    /// </summary>
    private int maxPoint;
    private int ThisLevel;
    /// <summary>
    /// The level centered last time. A value of 0 means no detail has been shown yet, which
    /// ShowDetaiel treats as the first display.
    /// </summary>
    private int OldLevel;
    private CommonUITitleSmall uiTitle;
    /// <summary>
    /// Maps VIP level to its created item. Filled only by InitVIP, and used for updates, centering
    /// and neighbour lookup.
    /// </summary>
    private Dictionary<int, VIPItem> vititemlist = new Dictionary<int, VIPItem>();
    private static readonly int Height = 130;
    private static readonly int Width = 120;


    /// <summary>
    /// Awakes this instance.
    /// </summary>
    private void Awake()
    {
        // The head icon is set at Awake from the current avatar and is not refreshed by InitVIP or
        // InitVIP2.
        HeadIconInit(Singleton<Game>.Instance.ClientRoleInfo.avatar);
    }

    /// <summary>
    /// 初始化Awake
    /// </summary>
    private void InitAwake()
    {
        // Each prefab is loaded at most once. Effect is hidden again on every InitVIP.
        Effect.SetActive(false);
        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
        }
        if (Item == null)
        {
            Item = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItem", false, true) as GameObject;
        }
        if (VipLevelMark == null)
        {
            VipLevelMark = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPLevelMark", false, true) as GameObject;
        }
        
    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
    {
        // The subscriptions made here are matched by unsubscriptions in OnDisable, so a hidden
        // panel receives no refresh calls. All three VIP events share InitVIP2.
        CenterOnChild.onFinished += ShowDetaiel;
        Singleton<Game>.Instance.VIPTime += InitVIP2;
        Singleton<Game>.Instance.VIPPoint += InitVIP2;
        Singleton<Game>.Instance.VIPLevel += InitVIP2;
        Singleton<Game>.Instance.ShowEffect += ShowEffect;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    private void OnDisable()
    {
        CenterOnChild.onFinished -= ShowDetaiel;
        Singleton<Game>.Instance.VIPTime -= InitVIP2;
        Singleton<Game>.Instance.VIPPoint -= InitVIP2;
        Singleton<Game>.Instance.VIPLevel -= InitVIP2;
        Singleton<Game>.Instance.ShowEffect -= ShowEffect;
    }

    /// <summary>
    /// Shows the effect.
    /// </summary>
    /// <param name="ifshow">If set to <c>true</c> ifshow.</param>
    private void ShowEffect(bool ifshow)
    {
        if (Effect != null)
        {
            Effect.SetActive(ifshow);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        ShowCountDown();
    }

    /// <summary>
    /// Heads the icon init.
    /// </summary>
    /// <param name="avatar">Avatar.</param>
    private void HeadIconInit(string avatar)
    {
        string texturename = "Textures/HeadIcons/" + avatar;
        MyHeadImg.mainTexture = GameAssetCache.LoadTexture(texturename, true, true);
    }

    /// <summary>
    /// Inits the vip.
    /// </summary>
    public void InitVIP()
    {
        // Must come first, because the title, item and mark prefabs used below are loaded there.
        InitAwake();
       
        ShowCountDown();

        // The title is created only once and then re-initialised on each call.
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitleSmall>();
        }
        uiTitle.Init(ExlDataMgr.GetText(2612), ExlField_StrategyId.GetUIToStrategyId("VIPUI"));
            

        int thislevel = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        ThisLevelLabel.text = "VIP " + thislevel;
        ShowNestLogin(thislevel);
        int totalpoint = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(totalpoint));
        ThisPointLable.text =  "(" + GameCoinUtil.ToQianFenHaoString(totalpoint) + ")";
        if (Game.VIPMgr.GetifActive())
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        
        // Items and marks are created only when ItemParent has no children. Later calls update the
        // items held in vititemlist instead. A level repeated in the table would make
        // Dictionary.Add throw.
        bool ifchild = true;
        if (ItemParent.transform.childCount != 0)
        {
            ifchild = false;
        }
        // Rows are read by index, and any null row is skipped. After the loop, maxPoint holds the
        // last row's NeedPt.
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.VIPLimit.GetRowByIndex(i);
            if (row != null)
            {
                int level = (int)row.GetRowField(ExlField_VIPLimit.VIP);
                int point = (int)row.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = point;
                if (level != 0 && ifchild != false )
                {
                    GameObject item = NGUITools.AddChild(ItemParent, Item);   
                    item.name = "VIP" + level;
                    VIPItem VItem = item.GetComponent<VIPItem>();
                    vititemlist.Add(level, VItem);
                    VItem.InitVIPItem(level, thislevel);
                    UIDragScrollView ds = item.GetComponent<UIDragScrollView>();
                    ds.scrollView = Scrollview;
                    GameObject mark = NGUITools.AddChild(SilderParent, VipLevelMark);
                    // Marks are spaced 63 units apart: level 1 sits at x = −285 and level 10 at x
                    // = 282.
                    mark.transform.localPosition = new Vector3((float)(level * 63 - 348), -47f, 0f);
                    VIPLevelMark VipMark = mark.GetComponent<VIPLevelMark>(); 
                    VipMark.InitVIPLevelMark(level, point);
                }
                else if (level != 0 && vititemlist.ContainsKey(level))
                {
                    vititemlist[level].InitVIPItem(level, thislevel);
                }

                // The slider is split into 9 equal segments from level 1 to level 10. For a level
                // between them, the fraction of the way to the next row's NeedPt is added to the
                // segment start. For example, level 3 with point 1000, next 3000 and total 2000
                // gives 1000/(2000·9) ≈ 0.056, plus 2/9 ≈ 0.222, for about 0.278. Levels 0 and 10
                // are pinned to 0 and 1.
                if (level != 0 && level != 10 && thislevel == level)
                {
                    ExlRow nextRow = ExlDataMgr.VIPLimit.GetRowByIndex(i + 1);
                    int nextPoint = (int)nextRow.GetRowField(ExlField_VIPLimit.NeedPt);
                    float progress = (float)(totalpoint - point) / (float)((nextPoint - point) * 9);
                    this.slider.value = progress + (thislevel - 1f) / 9f;
                }
                else if (thislevel == 0)
                {
                    this.slider.value = 0f;
                }
                else if (thislevel == 10)
                {
                    this.slider.value = 1f;
                }
            }
        }
        // ShowButton runs after the loop so maxPoint is final. ResetPosition is invoked by name
        // after 0.1 s, so renaming that method breaks centering.
        ShowButton();
        Invoke("ResetPosition",0.1f);
    }

    /// <summary>
    /// Inits the vip2.
    /// </summary>
    private void InitVIP2()
    {
        // Repeats InitVIP's refresh without loading prefabs, adding the title or creating items.
        // If InitVIP has not run, no items are updated and centering finds nothing.
        ShowCountDown();

        int thislevel = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        ThisLevelLabel.text = "VIP " + thislevel;       
        ShowNestLogin(thislevel);

        int totalpoint = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(totalpoint));
        ThisPointLable.text = "(" + GameCoinUtil.ToQianFenHaoString(totalpoint) + ")";

        if (Game.VIPMgr.GetifActive())
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.VIPLimit.GetRowByIndex(i);

            if (row != null)
            {
                int level = (int)row.GetRowField(ExlField_VIPLimit.VIP);
                int point =  (int)row.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = point;

                if (vititemlist.ContainsKey(level))
                {
                    vititemlist[level].InitVIPItem(level, thislevel);                   
                }

                if (level != 0 && level != 10 && thislevel == level)
                {
                    ExlRow nextRow = ExlDataMgr.VIPLimit.GetRowByIndex(i + 1);
                    int nextPoint = (int)nextRow.GetRowField(ExlField_VIPLimit.NeedPt);
                    float progress = (float)(totalpoint - point) / (float)((nextPoint - point) * 9);
                    this.slider.value = progress + (thislevel - 1f) / 9f;
                }
                else if (thislevel == 0)
                {
                    this.slider.value = 0f;
                }
                else if (thislevel == 10)
                {
                    this.slider.value = 1f;
                }
            }
        }
        ShowButton();
        Invoke("ResetPosition", 0.1f);
    }

    /// <summary>
    /// Resets the position.
    /// </summary>
    private  void ResetPosition ()
    {
        // Level 0 has no item in the dictionary, so nothing is centered for it.
        int level = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        if (vititemlist.ContainsKey(level))
        {
            CenterOnChild.CenterOn(vititemlist[level].transform);
        }
    }

    /// <summary>
    /// Shows the button.
    /// </summary>
    private  void ShowButton()
    {
        // The add-points button is disabled only when the role's points exactly equal maxPoint.
        if ((Singleton<Game>.Instance.ClientRoleInfo.vip_point == maxPoint))
        {
            AddPointBtn.isEnabled = false;
            AddPointBtnLabel.color = Color.gray;
        }
        else
        {
            AddPointBtn.isEnabled = true;
            AddPointBtnLabel.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows the count down.
    /// </summary>
    private void ShowCountDown()
    {
        // Runs every frame from Update, so its VIPEffect and button label override the values set
        // in InitVIP and InitVIP2 whenever VIPMgr.CountDown says otherwise. Fractional seconds are
        // truncated.
        countdown = Game.VIPMgr.CountDown;
        if (countdown <= 0)
        {
            Remaintime.text = DateTimeExtend.ToSmartTimeFormatString(0);
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        else
        {
            Remaintime.text = DateTimeExtend.ToSmartTimeFormatString((int)countdown);
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
    }

    /// <summary>
    /// Shows the nest login.
    /// </summary>
    /// <param name="thislevel">Thislevel.</param>
    private void ShowNestLogin(int thislevel)
    {
        // Starts with "0" and keeps it if no VIPPt row matches the level.
        NextLogin.text = string.Format(ExlDataMgr.GetText(2614), "0");

        // RoleData[115] chooses between text 2615 (exactly 1) and 2616 (any other value), and is
        // also the multiplier below.
        if (Singleton<Game>.Instance.RoleData[115] == 1L)
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2615), Singleton<Game>.Instance.RoleData[115]);
        }
        else
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2616), Singleton<Game>.Instance.RoleData[115]);
        }
        for (int i = 0; i <= ExlDataMgr.VIPPt.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.VIPPt.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_VIPPt.VIP) == thislevel)
                {
                    // Next-login points are BasePt + ExtraAdd × RoleData[115]. For example, BasePt
                    // 100, ExtraAdd 10 and a value of 3 give 130. If several rows match, the last
                    // one wins.
                    string nextlogin = GameCoinUtil.ToQianFenHaoString((int)row.GetRowField(ExlField_VIPPt.BasePt) + (int)row.GetRowField(ExlField_VIPPt.ExtraAdd) * Singleton<Game>.Instance.RoleData[115]);
                    NextLogin.text = string.Format(ExlDataMgr.GetText(2614), nextlogin);
                }
            }
        }
    }

    /// <summary>
    /// Shows the detaiel.
    /// </summary>
    public void ShowDetaiel()
    {
        // Reads the level of the centered item. The first call after OldLevel is 0 shows it in
        // DetailUI1 with no slide. Later, a higher level slides left and a lower one slides right.
        ThisLevel = CenterOnChild.centeredObject.GetComponent<VIPItem>().ThisLevel;

        if (OldLevel == 0)
        {
            OldLevel = ThisLevel;
            DetailUI1.ShowDetaiel(ThisLevel);
        }
        if (ThisLevel > OldLevel && OldLevel != 0)
        {
            MoveLeft(ThisLevel);
        }
        if (ThisLevel < OldLevel)
        {
            MoveRight(ThisLevel);
        }
        OldLevel = ThisLevel;
    }

    /// <summary>
    /// Moves the left.
    /// </summary>
    /// <param name="level">Level.</param>
    private void MoveLeft(int level)
    {
        // The panel that is empty or parked off-centre (|x| ≥ 320) receives the new level and
        // slides in from the right (state 4). The other panel slides from center to left (state
        // 3). Otherwise DetailUI1 is the incoming panel.
        if (DetailUI2.DetailParent.transform.childCount == 0 || ((DetailUI2.transform.localPosition.x >= 320f)
            || (DetailUI2.transform.localPosition.x <= -320f)))
        {
            DetailUI2.ShowDetaiel(level);
            DetailUI2.Move(4);
            DetailUI1.Move(3);
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(3);
            DetailUI1.Move(4);
        }
        
    }

    /// <summary>
    /// Moves the right.
    /// </summary>
    /// <param name="level">Level.</param>
    private void MoveRight(int level)
    {
        // Mirrors MoveLeft: the incoming panel enters from the left (state 1) and the outgoing one
        // leaves to the right (state 2).
        if (DetailUI2.DetailParent.transform.childCount == 0 || ((DetailUI2.transform.localPosition.x >= 320f)
            || (DetailUI2.transform.localPosition.x <= -320f)))
        {
            DetailUI2.ShowDetaiel(level);
            DetailUI2.Move(1);
            DetailUI1.Move(2);
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(2);
            DetailUI1.Move(1);
        }
    }

    /// <summary>
    /// Clicks the left.
    /// </summary>
    public void ClickLeft()
    {
        // GetIndex returns −100 when nothing centered matches, so no key exists and no centering
        // happens. The same applies at the lowest and highest levels.
        int level = GetIndex();

        if (vititemlist.ContainsKey(level - 1))
        {
            CenterOnChild.CenterOn(vititemlist[level - 1].transform);
        }     
    }

    /// <summary>
    /// Clicks the right.
    /// </summary>
    public void ClickRight()
    {
        int level = GetIndex();

        if (vititemlist.ContainsKey(level + 1))
        {
            CenterOnChild.CenterOn(vititemlist[level + 1].transform);
        }     
    }

    /// <summary>
    /// Gets the index.
    /// </summary>
    /// <returns>The index.</returns>
    private int GetIndex()
    {
        // Checks keys 0 through the child count, which covers levels 1 to N when each level has
        // one child item.
        for (int i = 0; i <= ItemParent.transform.childCount; i++)
        {
            if (vititemlist.ContainsKey(i) && vititemlist[i].gameObject == 
                CenterOnChild.centeredObject)
            {
                return i;
            }
        }
        return -100;
    }

    /// <summary>
    /// Presses the icon.
    /// </summary>
    public void PressIcon()
    {
        // Opens the tip at a fixed offset from this panel. RelaseIcon closes it when the press
        // ends.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2654), gameObject, new Vector3(-250f, 240f, 0));
    }

   
    /// <summary>
    /// Relases the icon.
    /// </summary>
    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Clicks the get point.
    /// </summary>
    public void ClickGetPoint()
    {
        // Opens the shared item window in mode 1. ClickActive opens the same window in mode 2.
        ComponentBase getpoint = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (getpoint == null)
        {
            return;
        }
        (getpoint as ItemCommon).InitItemCommon(1, null,null);
    }

    /// <summary>
    /// Clicks the active.
    /// </summary>
    public void ClickActive()
    {
        ComponentBase getpoint = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (getpoint == null)
        {
            return;
        }
        (getpoint as ItemCommon).InitItemCommon(2, null,null);
    }
}
