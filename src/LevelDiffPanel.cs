/*
 * Switches between four background panel groups of the radar detail window and recolors their
 * header strips. Each Show method hides the other three groups before activating its own, so at
 * most one group is visible. Each Close helper calls SetActive only when the state would change.
 * SetRedBgTitleColor and SetGreenBgTitleColor paint the up and down background sprites of all four
 * groups with one shared color.
 */
using UnityEngine;

public class LevelDiffPanel : MonoBehaviour 
{
    //1级 和 4 级信息面板
    public GameObject fivePanel;
    public UISprite fiveCenterBg;
    public UISprite fiveCenterDown;
    public UISprite fiveCenterUp;
    public UISprite fiveCenterUpBg;
    public UISprite fiveCenterDownBg;

    //15级攻击信息面板
    public GameObject fifteenAttackPanel;
    public UISprite fifteenInfoCenterBg;
    public UISprite fifteenInfoCenterDown;
    public UISprite fifteenInfoCenterUp;

    public UISprite fifteenCenterBg;
    public UISprite fifteenCenterDown;
    public UISprite fifteenCenterUp;
    public UISprite fifteenCenterIcons;

    public UISprite fifteenCenterUpBg;
    public UISprite fifteenCenterDownBg;

    //11级部队增援
    public GameObject elevenTroopSuppPanel;
    public UISprite elevenTroopInfoCenterBg;
    public UISprite elevenTroopInfoCenterDown;
    public UISprite elevenTroopInfoCenterUp;

    public UISprite elevenTroopInfoUpBg;
    public UISprite elevenTroopInfoDownBg;

    //11级 资源运输
    public GameObject elevenResourceSuppPanel;
    public UISprite elevenResourceSuppCenterBg;
    public UISprite elevenResourceSuppCenterDown;
    public UISprite elevenResourceSuppCenterUp;

    public UISprite elevenResourceSuppInfoCenterBg;
    public UISprite elevenResourceSuppInfoCenterDown;
    public UISprite elevenResourceSuppInfoCenterUp;

    public UISprite elevenResourceSuppInfoUpBg;
    public UISprite elevenResourceSuppInfoDownBg;

    private int _cityType;
    private int _RaderLevel;

    public WatchTowerDetailTroop RadarActtrkShipList = null;
    public WatchTowerDetailTroop RadarTroopShipList = null;

    /// <summary>
    /// This only stores the type and radar level.
    /// </summary>
    public void levelDiffPanelInit(int type, int level)
    {
        _cityType = type;
        _RaderLevel = level;
    }

    /// <summary>
    /// Both color methods write the same eight sprites, so whichever is called last decides the
    /// header color for every group, including hidden ones.
    /// </summary>
    public void SetRedBgTitleColor()
    {
        // Components on a 0 to 255 scale are divided by 255, which gives about (1, 0, 0.02) for
        // this color.
        Color color = new Color((float)255/255,(float)0,(float)5/255,1) ;
        fiveCenterUpBg.color = color;
        fiveCenterDownBg.color = color;

        fifteenCenterUpBg.color = color;
        fifteenCenterDownBg.color = color;

        fifteenCenterUpBg.color = color;
        fifteenCenterDownBg.color = color;

        elevenTroopInfoUpBg.color = color;
        elevenTroopInfoDownBg.color = color;

        elevenTroopInfoUpBg.color = color;
        elevenTroopInfoDownBg.color = color;

        elevenResourceSuppInfoUpBg.color = color;
        elevenResourceSuppInfoDownBg.color = color;
    }

    public void SetGreenBgTitleColor()
    {
        // The same scaling turns (19, 255, 5) into about (0.075, 1, 0.02).
        Color color = new Color((float)19 / 255, (float)1, (float)5 / 255, 1);
        fiveCenterUpBg.color = color;
        fiveCenterDownBg.color = color;

        fifteenCenterUpBg.color = color;
        fifteenCenterDownBg.color = color;

        fifteenCenterUpBg.color = color;
        fifteenCenterDownBg.color = color;

        elevenTroopInfoUpBg.color = color;
        elevenTroopInfoDownBg.color = color;

        elevenTroopInfoUpBg.color = color;
        elevenTroopInfoDownBg.color = color;

        elevenResourceSuppInfoUpBg.color = color;
        elevenResourceSuppInfoDownBg.color = color;
    }

    /// <summary>
    /// The other three groups are closed first. The Show methods below follow the same pattern,
    /// each with its own group.
    /// </summary>
    public void ShowfivePanel()
    {
        ClosefifteenAttackPanel();
        ColseelelevenTroopSuppPanel();
        ColseelevenResourceSuppPanel();
        if (!fivePanel.gameObject.activeSelf)
        {
            fivePanel.gameObject.SetActive(true);
        }
    }
    private void ClosefivePanel()
    {
        if (fivePanel.gameObject.activeSelf)
        {
            fivePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The three other groups are closed before this one is activated.
    /// </summary>
    public void ShowfifteenAttackPanel()
    {
        ClosefivePanel();
        ColseelelevenTroopSuppPanel();
        ColseelevenResourceSuppPanel();
        if (!fifteenAttackPanel.gameObject.activeSelf)
        {
            fifteenAttackPanel.gameObject.SetActive(true);
        }
    }
    private void ClosefifteenAttackPanel()
    {
        if (fifteenAttackPanel.gameObject.activeSelf)
        {
            fifteenAttackPanel.gameObject.SetActive(false);
        }
    }

    public void ShowelelevenTroopSuppPanel()
    {
        ClosefivePanel();
        ClosefifteenAttackPanel();
        ColseelevenResourceSuppPanel();
        if (!elevenTroopSuppPanel.gameObject.activeSelf)
        {
            elevenTroopSuppPanel.gameObject.SetActive(true);
        }
    }
    private void ColseelelevenTroopSuppPanel()
    {
        if (elevenTroopSuppPanel.gameObject.activeSelf)
        {
            elevenTroopSuppPanel.gameObject.SetActive(false);
        }
    }

    public void ShowelevenResourceSuppPanel()
    {
        ClosefivePanel();
        ClosefifteenAttackPanel();
        ColseelelevenTroopSuppPanel();
        if (!elevenResourceSuppPanel.gameObject.activeSelf)
        {
            elevenResourceSuppPanel.gameObject.SetActive(true);
        }
    }
    private void ColseelevenResourceSuppPanel()
    {
        if (elevenResourceSuppPanel.gameObject.activeSelf)
        {
            elevenResourceSuppPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This closes window 0 through WorldUIMain rather than closing every panel.
    /// </summary>
    public void OnColse()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
