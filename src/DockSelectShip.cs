/*
 * Shows a carousel of ship types in groups of three, with names, counts and colours for the group
 * at the front. InitSelectShip fills the DockSelectShipList children from the Ship table, starting
 * at the group that holds the given ship id and wrapping past id 15, then labels the front group.
 * After each drag of sv, SetLabels maps the first child's x position to a group index and
 * refreshes the labels and colours through SetLabels2 and SetColor. The Effect object appears 0.8
 * s after Start and is hidden again by CloseUIWindow.
 */
using UnityEngine;

public class DockSelectShip : MonoBehaviour
{
    public UILabel Name1;
    public UILabel Name2;
    public UILabel Name3;
    public UILabel Num1;
    public UILabel Num2;
    public UILabel Num3;
    public UIRepeatScrollView sv;
    public GameObject Tip;
    public UILabel TipLabel;
    /// <summary>
    /// 特效GO
    /// </summary>
    public GameObject Effect;
    
   
    /// <summary>
    /// 特效组
    /// </summary>
    public GameObject[] EffectChild;
    /// <summary>
    /// 界面组
    /// </summary>
    public UITexture[] Bg;
    public UISprite[] LeftLight;
    public UISprite[] RightLight;
    public UISprite[] LiftLittleBg;
    public UISprite[] RightLittleBg;
    public DockSelectShipList[] Children;
    
    /// <summary>
    /// Colours for slots 0, 1 and 2 of the front group when that ship is unlocked.
    /// </summary>
    private Color Zhanlie = new Color(0.91764706f, 0.30980393f, 0.28235295f, 1.0f);
    private Color Xunyang = new Color(0.3254902f, 0.7882353f, 0.34509805f, 1.0f);
    private Color QuzhuBg = new Color(1.0f, 0.8117647f, 0.011764706f, 1.0f);
    private DockFormationInfo Formationinfo;

    private GameObject ListPrefab;
    private int GridID;
    private int Commond;
    /// <summary>
    /// Index of the group whose labels are currently shown; Awake sets it to -1 so the first
    /// SetLabels2 call always refreshes.
    /// </summary>
    private int State;
    private float PanelX;
    private int Width;
    private int ShipID;
    /// <summary>
    /// Group index of ShipID; e.g. ids 1-3 give 0 and id 7 gives 2.
    /// </summary>
    private int ShipNum;

    void Awake()
    {
        ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectShipList");
        Tip.SetActive(false);
        Width = 180;
        State = -1;
        Effect.SetActive(false);
    }

    void Start()
    {
        Invoke("ShowEffect", 0.8f);
    }

    private void ShowEffect()
    {
        Effect.SetActive(true);
    }

    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a hidden panel ignores drags and
        // re-enabling does not add the handler twice.
        sv.onDragFinished += this.SetLabels;
    }

    void OnDisable()
    {
        sv.onDragFinished -= this.SetLabels;
    }
    public void InitSelectShip(int gridID, DockFormationInfo info, int commond, int shipID)
    {
        Commond = commond;
        GridID = gridID;
        ShipID = shipID;
        Formationinfo = info;
        ShipNum = ((ShipID - 1) / 3);
        AddShips();
        SetLabels();
    }
    /// <summary>
    /// Walks 15 consecutive ids starting at ShipNum*3+1 and folds ids above 15 back by 15, so the
    /// selected ship's group comes first; e.g. ShipNum 2 visits 7..15 and then 1..6. Ids without a
    /// row are skipped, so children fill from index 0 with no gaps.
    /// </summary>
    private void AddShips()
    {
        ExlRow row = null;
        int i = ShipNum * 3 +1;
        int End = ShipNum * 3 + 16;
        int NewID =0;
        int NewNum = 0;
        for (i = ShipNum * 3 + 1; i < End; i++)
        {
            NewID = i;
            if (NewID > 15)
            {
                NewID -= 15;
            }

            row = ExlDataMgr.Ship.GetRowById(NewID);
            if (row != null)
            {
                Children[NewNum].InitSelectShipList(row, Formationinfo, this, GridID, Commond);
                NewNum++;
            }
        }
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        Effect.SetActive(false);
    }
    private void SetLabels()
    {

        // Exact float comparison against five snapped positions; any other x, such as a position
        // that has not settled, leaves the labels unchanged. The mapping is 0 to offset 0, -180 to
        // 1, -100 to 2, 100 to 3 and 180 to 4, each offset added to ShipNum.
        if (Children[0].transform.localPosition.x == 0f)
        {
            SetLabels2(0 + ShipNum);
        }
        else if (Children[0].transform.localPosition.x == 180f)
        {
            SetLabels2(4 + ShipNum);
        }
        else if (Children[0].transform.localPosition.x == 100f)
        {
            SetLabels2(3 + ShipNum);
        }
        else if (Children[0].transform.localPosition.x == -100f)
        {
            SetLabels2(2 + ShipNum);
        }
        else if (Children[0].transform.localPosition.x == -180f)
        {
            SetLabels2(1 + ShipNum);
        }
    }
    private void SetLabels2(int index)
    {
        // With ShipNum at most 4 for ids 1-15, the index is at most 8, so one subtraction wraps it
        // into 0-4; e.g. ShipNum 3 at x=180 gives 7, which becomes 2.
        if (index >= 5)
        {
            index -= 5;
        }
        // Skips the refresh when the front group has not changed.
        if (State == index)
        {
            return;
        }
        State = index;
        Name1.text = ExlField_Ship.GetShipName(State * 3 + 1);
        Name2.text = ExlField_Ship.GetShipName(State * 3 + 2);
        Name3.text = ExlField_Ship.GetShipName(State * 3 + 3);
        // Counts come from the formation for this grid, are formatted by GameCoinUtil and get a
        // leading "+".
        Num1.text = "+" + GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 1, GridID, true));
        Num2.text = "+" + GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 2, GridID, true));
        Num3.text = "+" + GameCoinUtil.ToQianFenHaoString(Formationinfo.GetAllNumByID(State * 3 + 3, GridID, true));
        // The tip appears only when all three DockMgr conditions hold, and its text depends on
        // whether this formation is the alert formation.
        if (Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
        {
            Tip.SetActive(true);
            if (Formationinfo.FormationID == Game.DockMgr.AlertFormationID)
            {
                TipLabel.text = ExlDataMgr.GetText(2153);
            }
            else
            {
                TipLabel.text = ExlDataMgr.GetText(2154);
            }
        }
        SetColor(State);
    }
	/// <summary>
	/// 颜色设置
	/// </summary>
    private void SetColor(int index)
    {
        // Slot k of the group takes the unlock state of ship id index*3+k+1.
        SetColor2(0, Game.BarrackMgr.GetIfUnlock(index * 3 + 1));
        SetColor2(1, Game.BarrackMgr.GetIfUnlock(index * 3 + 2));
        SetColor2(2, Game.BarrackMgr.GetIfUnlock(index * 3 + 3));
    }
    /// <summary>
    /// Locked ships get white widgets and no effect; unlocked ones get the effect and their slot
    /// colour. Each widget array needs at least three entries.
    /// </summary>
    private void SetColor2(int index, bool unlock)
    {
        if (!unlock)
        {
            Bg[index].color = Color.white;
            LeftLight[index].color = Color.white;
            RightLight[index].color = Color.white;
            LiftLittleBg[index].color = Color.white;
            RightLittleBg[index].color = Color.white;
            EffectChild[index].SetActive(false);
            return;
        }
        EffectChild[index].SetActive(true);
        switch (index)
        {
            case 0:
                Bg[index].color = Zhanlie;
                LeftLight[index].color = Zhanlie;
                RightLight[index].color = Zhanlie;
                LiftLittleBg[index].color = Zhanlie;
                RightLittleBg[index].color = Zhanlie;
                break;
            case 1:
                Bg[index].color = Xunyang;
                LeftLight[index].color = Xunyang;
                RightLight[index].color = Xunyang;
                LiftLittleBg[index].color = Xunyang;
                RightLittleBg[index].color = Xunyang;
                break;
            case 2:
                Bg[index].color = QuzhuBg;
                LeftLight[index].color = QuzhuBg;
                RightLight[index].color = QuzhuBg;
                LiftLittleBg[index].color = QuzhuBg;
                RightLittleBg[index].color = QuzhuBg;
                break;
        }
    }
}
