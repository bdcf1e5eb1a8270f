/*
 * Drives an academy screen with three ship-class tabs (State 1 to 3) and an upgrade tab (State 4).
 * Each tab click hides every panel and shows its own. A ship tab fills its scroll list from Unlock
 * rows of type 1 whose group equals State, and each click marks only the chosen radio button with
 * 0. SetSlider and SetWeapon are public entry points that display a ship row's stats as slider
 * fractions and its weapon slots. The upgrade tab passes on the building info stored by Init, and
 * the queue-time bar is created once and re-initialised on each ship tab.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class WarshipAcademyUI : ComponentBase
{
    public UIScrollView BattleshipPanel;

    public UIScrollView CruiserPanel;

    public UIScrollView DestroyerPanel;

    public GameObject UpPanel;

    public GameObject BattleshipParent;

    public GameObject CruiserParent;

    public GameObject DestroyerParent;

    public GameObject BattleshipPic;

    public GameObject CruiserPic;

    public GameObject DestroyerPic;

    public GameObject SliderSuo;

    public UISlider AttackSlider;
    public UISlider DefenseSlider;
    public UISlider HealthSlider;
    public UISlider SpeedSlider;
    public UISlider LoadSlider;

    public UILabel AttackNum;
    public UILabel DefenseNum;
    public UILabel HealthNum;
    public UILabel SpeedNum;
    public UILabel LoadNum;

    public GameObject AllWeapons;
    public GameObject[] Weapons;

    public GameObject CenterWarShip;

    public GameObject[] Buttons;

    public GameObject WarshipBottom;

    /// <summary>
    /// False from Awake until StartInitSlider sets it, half a second after Start.
    /// </summary>
    public bool IfStartSetSlider;

    /// <summary>
    /// Lock state last shown. Together with SliderLine it lets SetSlider skip a redraw when the
    /// same row and state arrive again.
    /// </summary>
    private bool UnlockState;

    /// <summary>
    /// Current tab: 1 battleship, 2 cruiser, 3 destroyer, 4 upgrade. Addchild also uses it as the
    /// Unlock group filter.
    /// </summary>
    private int State;

    private long AllTime;

    /// <summary>
    /// Collects the list items from every tab built so far; nothing here clears it.
    /// </summary>
    private List<WarshipSkillList> SkillList = new List<WarshipSkillList>();

    private S2CBuildingInfo info;

    private GameObject WarshipSkillListPrefab;

    private ExlRow SliderLine;

    private QueueTimeBuildList QueueTimeBottom;

    private PBQueueTimeInfo QueueTimeInfo;

    private void Start()
    {
        AddQueueTime();
        ClickBattleShipBtn();
        AllWeapons.SetActive(false);
        base.Invoke("StartInitSlider", 0.5f);
    }

    private void StartInitSlider()
    {
        IfStartSetSlider = true;
    }

    private new void Awake()
    {
        IfStartSetSlider = false;
        UnlockState = false;
        // Awake runs before Start, so the list item prefab is ready before the first tab builds
        // its list.
        WarshipSkillListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LabWarship/WarshipSkillList");
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Update()
    {
    }

    private void AddQueueTime()
    {
        // The bar is instantiated on the first call; later calls only re-initialise it for the
        // science queue.
        if (QueueTimeBottom == null)
        {
            GameObject gameObject = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
            GameObject gameObject2 = NGUITools.AddChild(base.gameObject, gameObject);
            QueueTimeBottom = gameObject2.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE);
        }
        else
        {
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE);
        }
    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        // The title prefab and its instance are created once and reused on later Init calls.
        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
        }
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(base.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("AcademyUI"));
    }

    public void ClickBattleShipBtn()
    {
        State = 1;
        HideAll();
        BattleshipPanel.gameObject.SetActive(true);
        BattleshipPic.SetActive(true);
        CenterWarShip.SetActive(true);
        Addchild(BattleshipPanel, BattleshipParent);
        AddQueueTime();
        // ChangeRadioButton gets 0 for the selected tab's button and 1 for the rest, so Buttons
        // needs at least four entries.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3]);
    }

    public void ClickCruiserBtn()
    {
        State = 2;
        HideAll();
        CruiserPanel.gameObject.SetActive(true);
        CruiserPic.SetActive(true);
        CenterWarShip.SetActive(true);
        Addchild(CruiserPanel, CruiserParent);
        AddQueueTime();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3]);
    }

    public void ClickDestroyerBtn()
    {
        State = 3;
        HideAll();
        DestroyerPanel.gameObject.SetActive(true);
        DestroyerPic.SetActive(true);
        CenterWarShip.SetActive(true);
        Addchild(DestroyerPanel, DestroyerParent);
        AddQueueTime();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3]);
    }

    private BuildingUpItemList upList;

    private CommonUITitle uiTitle;

    private GameObject titlePrefab;

    public void ClickUpGradeBtn()
    {
        State = 4;
        HideAll();
        // The upgrade tab hides the ship view and weapons and closes the queue bar. The ship tabs
        // call AddQueueTime again when selected.
        CenterWarShip.SetActive(false);
        AllWeapons.SetActive(false);
        UpPanel.gameObject.SetActive(true);
        AddUpGride();
        QueueTimeBottom.Close();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1]);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2]);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3]);
    }

    private void AddUpGride()
    {
        if (upList == null)
        {
            GameObject gameObject = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
            GameObject gameObject2 = NGUITools.AddChild(UpPanel, gameObject);
            upList = gameObject2.GetComponent<BuildingUpItemList>();
        }
        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    private void HideAll()
    {
        BattleshipPanel.gameObject.SetActive(false);
        CruiserPanel.gameObject.SetActive(false);
        DestroyerPanel.gameObject.SetActive(false);
        UpPanel.gameObject.SetActive(false);
        BattleshipPic.SetActive(false);
        CruiserPic.SetActive(false);
        DestroyerPic.SetActive(false);
    }

    private void Addchild(UIScrollView scrowview, GameObject parent)
    {
        // A parent that already has children was filled on an earlier visit, so each tab's list is
        // built only once and reused afterwards.
        if (parent.transform.childCount > 0)
        {
            return;
        }
        int num = 1;
        // Scans indexes 0 through GetRowCount and skips null rows. Rows of type 1 in the current
        // State group become list items.
        for (int i = 0; i <= ExlDataMgr.Unlock.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.Unlock.GetRowByIndex(i);
            if (rowByIndex != null && (int)rowByIndex.GetRowField(ExlField_Unlock.UnlockType) == 1 && (int)rowByIndex.GetRowField(ExlField_Unlock.UnlockGroup) == State)
            {
                GameObject gameObject = NGUITools.AddChild(parent, WarshipSkillListPrefab);
                // The first matching item keeps full scale; every later one is drawn at 0.8.
                if (num != 1)
                {
                    gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                UIDragScrollView component = gameObject.GetComponent<UIDragScrollView>();
                // Linking the item to its scroll view lets a drag that starts on the item scroll
                // the list.
                component.scrollView = scrowview;
                WarshipSkillList component2 = gameObject.GetComponent<WarshipSkillList>();
                SkillList.Add(component2);
                component2.InitList(this, rowByIndex);
                num++;
            }
        }

        // After HideAll only the current tab's panel is active. Toggling it off and on before the
        // grid and scroll repositioning lays out the newly added items.
        if (BattleshipPanel.gameObject.activeSelf)
        {
            BattleshipPanel.gameObject.SetActive(false);
            BattleshipPanel.gameObject.SetActive(true);
            BattleshipParent.GetComponent<UIGrid>().Reposition();
            BattleshipPanel.RepositionLate();
        }
        if (CruiserPanel.gameObject.activeSelf)
        {
            CruiserPanel.gameObject.SetActive(false);
            CruiserPanel.gameObject.SetActive(true);
            CruiserParent.GetComponent<UIGrid>().Reposition();
            CruiserPanel.RepositionLate();
        }
        if (DestroyerPanel.gameObject.activeSelf)
        {
            DestroyerPanel.gameObject.SetActive(false);
            DestroyerPanel.gameObject.SetActive(true);
            DestroyerParent.GetComponent<UIGrid>().Reposition();
            DestroyerPanel.RepositionLate();
        }
    }

    public void SetSlider(ExlRow line, bool unlockstate)
    {
        if (line == null)
        {
            return;
        }
        // The same row with the same lock state was already shown, so nothing is redrawn.
        if (SliderLine == line && UnlockState == unlockstate)
        {
            return;
        }
        UnlockState = unlockstate;
        // The lock overlay is shown while the ship is locked.
        SliderSuo.SetActive(!unlockstate);
        SliderLine = line;
        // Each slider shows value divided by max in float arithmetic; for example, Attack 30 with
        // Attack_Max 120 gives 0.25.
        AttackSlider.value = (float)(int)line.GetRowField(ExlField_Ship.Attack) / (float)(int)line.GetRowField(ExlField_Ship.Attack_Max);
        DefenseSlider.value = (float)(int)line.GetRowField(ExlField_Ship.Defense) / (float)(int)line.GetRowField(ExlField_Ship.Defense_Max);
        HealthSlider.value = (float)(int)line.GetRowField(ExlField_Ship.Health) / (float)(int)line.GetRowField(ExlField_Ship.Health_Max);
        SpeedSlider.value = (float)(int)line.GetRowField(ExlField_Ship.Speed) / (float)(int)line.GetRowField(ExlField_Ship.Speed_Max);
        LoadSlider.value = (float)(int)line.GetRowField(ExlField_Ship.Load) / (float)(int)line.GetRowField(ExlField_Ship.Load_Max);
        AttackNum.text = ((int)line.GetRowField(ExlField_Ship.Attack)).ToString();
        DefenseNum.text = ((int)line.GetRowField(ExlField_Ship.Defense)).ToString();
        HealthNum.text = ((int)line.GetRowField(ExlField_Ship.Health)).ToString();
        SpeedNum.text = ((int)line.GetRowField(ExlField_Ship.Speed)).ToString();
        LoadNum.text = ((int)line.GetRowField(ExlField_Ship.Load)).ToString();
        SetWeapon(line);
    }

    public void SetWeapon(ExlRow line)
    {
        string text = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString();
        // ShipWeaponID is a comma-separated list of ids. A single -1 means the ship has no
        // weapons, and the weapon panel is hidden.
        string[] array = text.Split(',');
        if (array.Length == 1 && int.Parse(array[0]) == -1)
        {
            AllWeapons.SetActive(false);
            return;
        }
        AllWeapons.SetActive(true);
        // All five slots are hidden first, so Weapons needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            Weapons[i].SetActive(false);
        }
        // Two ids fill slots 0 and 1, and three ids fill slots 2 to 4; "7,8,9" puts 7 in slot 2, 8
        // in slot 3 and 9 in slot 4. Any other count leaves every slot hidden while the panel
        // stays visible.
        if (array.Length == 2)
        {
            for (int j = 0; j < 2; j++)
            {
                SetWeaponDetail(Weapons[j], int.Parse(array[j]));
            }
        }
        else if (array.Length == 3)
        {
            for (int k = 2; k < 5; k++)
            {
                SetWeaponDetail(Weapons[k], int.Parse(array[k - 2]));
            }
        }
    }

    private void SetWeaponDetail(GameObject obj, int id)
    {
        // The slot is activated whether or not a matching row exists. The loop then looks for
        // Unlock rows of type 2 whose SorWID equals the id.
        obj.SetActive(true);
        for (int i = 0; i <= ExlDataMgr.Unlock.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.Unlock.GetRowByIndex(i);
            if (rowByIndex != null && (int)rowByIndex.GetRowField(ExlField_Unlock.UnlockType) == 2 && (int)rowByIndex.GetRowField(ExlField_Unlock.SorWID) == id)
            {
                WarshipWeapon component = obj.GetComponent<WarshipWeapon>();
            }
        }
    }
}
