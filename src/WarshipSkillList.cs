/*
 * Drives one entry in a horizontally scrolling academy list. InitList binds the entry to its
 * academy UI and unlock row, loads its icon and translated name, finds the matching ship row and
 * checks its unlock state. Once both this entry and the academy UI are ready, each frame maps the
 * entry's screen position to 0–90. Near the centre it pushes its ship row and unlock state to the
 * academy slider, and its scale peaks there. While enabled, unlock events from the game singleton
 * re-run the unlock check.
 */
using UnityEngine;

public class WarshipSkillList : MonoBehaviour
{
    #region Unity

    private void Awake()
    {
        GameObject uigo = GameObject.Find("UICamera");
        if (uigo != null)
        {
            this.camera = uigo.GetComponent<Camera>();
        }
        UnlockState = false;
        // Update does nothing until this fires, 0.1 seconds after Awake.
        this.Invoke("StartInitSlider", 0.1f);
    }

    private void StartInitSlider()
    {
        IfStartSetSlider = true;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // -10 lies outside both position windows, so TryToUnlock will not push to the slider until
        // Update has measured a real position.
        CurrentPositionX = -10;
        Singleton<Game>.Instance.UnlockOK += UnlockOK;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOK;
    }

    void UnlockOK(int id)
    {
        // Unlock events with ids above 15 are ignored.
        if (id > 15)
        {
            return;
        }
        TryToUnlock();
    }

    // Update is called once per frame
    void Update()
    {
        if (camera != null && IfStartSetSlider && Warshipacademy.IfStartSetSlider)
        {
            LastPositionX = CurrentPositionX;
            // Screen x is scaled to 0–90 across the screen width and truncated, so the screen
            // centre gives 45.
            CurrentPositionX = (int)(90 * camera.WorldToScreenPoint(this.gameObject.transform.position).x / Screen.width);
            if (LastPositionX != CurrentPositionX)
            {
                if (CurrentPositionX <= 59 && CurrentPositionX >= 29)
                {
                    Warshipacademy.SetSlider(ShipLine, UnlockState);
                }

                if (CurrentPositionX <= 74 && CurrentPositionX >= 14)
                {
                    // Scale is 1 at 44 and falls off quadratically. At 14 or 74, 30*30/3600 = 0.25
                    // gives 1/1.25 = 0.8, the same value used outside the window, so the size does
                    // not jump at the edges.
                    scale = 1 / (1 + (CurrentPositionX - 44) * (CurrentPositionX - 44) / 3600f);
                    this.gameObject.transform.localScale = new Vector3(scale, scale, scale);
                }
                else
                {
                    this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
            }
        }
    }
    #endregion

    #region Func
    //初始化列表项目
    public void InitList(WarshipAcademyUI obj, ExlRow line)
    {
        Warshipacademy = obj;
        UnlockLine = line;
        string na = line.GetRowField(ExlField_Unlock.Res).ToString();
        Icon.mainTexture = GameAssetCache.LoadTexture(("Textures/City/AcademyIcons/") + na, true, true, true);
        WarshipName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Unlock.UnlockName).ToString());
        FindShipLine();
        TryToUnlock();
    }

    public void TryToUnlock()
    {
        // This only unlocks and never re-locks. The slider is refreshed only while the entry sits
        // in the 29–59 window.
        if (Game.WarshipAcademyMgr.CanIfUnlock(UnlockLine))
        {
            Unlock();
            if (CurrentPositionX <= 59 && CurrentPositionX >= 29)
            {
                Warshipacademy.SetSlider(ShipLine, UnlockState);
            }
        }
    }

    //初始化对应的战舰信息
    void FindShipLine()
    {
        int shipId = (int)UnlockLine.GetRowField(ExlField_Unlock.SorWID);
        // Takes the first Ship row whose ShipId equals this row's SorWID. Null rows are skipped,
        // and ShipLine is left unchanged if nothing matches.
        for (int row = 0; row <= ExlDataMgr.Ship.GetRowCount(); row++)
        {
            ExlRow Line = ExlDataMgr.Ship.GetRowByIndex(row);
            if (Line != null && (int)Line.GetRowField(ExlField_Ship.ShipId) == shipId)
            {
                ShipLine = Line;
                break;
            }
        }

    }

    //解锁方法
    private void Unlock()
    {
        UnlockState = true;
        Suo.SetActive(false);
    }

    //打开 详情
    public void OnClick()
    {
        ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/WarShipWeaponDetail", false);
        WarShipWeaponDetail w = com.GetComponent<WarShipWeaponDetail>();
        // Only the first id in the comma-separated ShipWeaponID field is used, and int.Parse
        // throws if it is not an integer.
        w.InitOneSkill(UnlockState, UnlockLine, ExlDataMgr.ShipWeapon.GetRowById(int.Parse(ShipLine.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',')[0])), ShipLine, 0);
    } 

    #endregion
    #region Player

    public GameObject Suo;
    public UITexture Icon;
    public UILabel WarshipName;

    #endregion
    #region Data-field

    private WarshipAcademyUI Warshipacademy;
    private ExlRow UnlockLine;                  //自己
    private ExlRow ShipLine;                    //对应的舰船Exl

    private Camera camera;
    private int LastPositionX;
    public int CurrentPositionX;
    private bool IfStartSetSlider;

    float scale;

    private bool UnlockState;
    #endregion
}
