/*
 * Drives a ship-count picker. InitShipNum must be called first: it stores the formation, grid and
 * command limit, registers this panel on the formation, and builds one grid entry per unlocked
 * ship id from 1 to 15. It then schedules the first centering. Each time the centering component
 * settles on an entry, InitShipID refreshes that ship's type colors, stat bars, available troops
 * and OK button. SetWeaponValue fills the addShip* bonus fields before SetState turns them into
 * bar fractions. SetNum keeps the chosen count within both the command limit and the available
 * troops, and ClickOK hands that count to the formation.
 */
using System.Collections.Generic;
using UnityEngine;

public class DockSelectShipNum : ComponentBase
{
    float Speed = 0.04f;
    public UISprite TypeBg;
    public UISprite TypeGun;
    public UILabel TypeLabel;
    public UILabel Name;
    public UILabel TroopNum;

    public UISlider ChoiceSlider;//出征数量滑动条
    public UILabel ChoiceNumLabel;//出战数量
    public SliderValueAndAddValue AttackSlider;
    public SliderValueAndAddValue DefenceSlider;
    public SliderValueAndAddValue BloodSlider;
    public SliderValueAndAddValue SpeedSlider;
    public SliderValueAndAddValue LoadSlider;
    public UISprite SpAttack;
    public UISprite SpDefence;
    public UISprite SpBlood;
    public UISprite SpSpeed;
    public UISprite SpLoad;

    public UILabel AttackLabel;
    public UILabel DefenceLabel;
    public UILabel BloodLabel;
    public UILabel SpeedLabel;
    public UILabel LoadLabel;

    public UIButton OKBtn;

    /// <summary>
    /// Type colors chosen in SetColor from the ship id modulo 3. QuzhuBg, not Quzhu, tints the icon
    /// background and side lights for remainder 0.
    /// </summary>
    Color Zhanlie = new Color(234 / 255f, 79 / 255f, 72 / 255f, 1);
    Color Xunyang = new Color(83 / 255f, 201 / 255f, 88 / 255f, 1);
    Color Quzhu = new Color(226 / 255f, 194 / 255f, 97 / 255f, 1);
    Color QuzhuBg = new Color(255 / 255f, 207 / 255f, 3 / 255f, 1);

    /// <summary>
    /// Label color of the OK button while it is enabled; gray is used otherwise.
    /// </summary>
    Color Blue = new Color(75 / 255f, 182 / 255f, 241 / 255f);

    /// <summary>
    /// NGUI color tags put in front of stat labels. "[-]" closes the blue base value before the
    /// green bonus starts.
    /// </summary>
    string BlueText = "[478BB1]";
    string GreenText = "[7EC45C]";
    /// <summary>
    /// Entry prefab loaded in Awake and instantiated once per unlocked ship in AddAllShips.
    /// </summary>
    GameObject Child;
    /// <summary>
    /// Keys are 1-based positions among unlocked ships, not ship ids. If only ids 2 and 5 are
    /// unlocked, the keys are 1 and 2, so ClickLeft and ClickRight can step by one.
    /// </summary>
    Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();
    public UIGrid uigrid;
    public UIScrollView scrowview;
    public UITexture IconBg;
    public UISprite LeftLight;
    public UISprite RightLight;
    public UICenterOnChild CenterOnChild;
    public GameObject LeftObj;
    public GameObject RightObj;

    public GameObject Effect;
    public GameObject EffectHong;
    public GameObject EffectHuang;
    public GameObject EffectLv;

    DockFormationInfo Formationinfo;
    DockSelectShip SecetShip;
    int GridId;
    /// <summary>
    /// Ship id currently shown. It starts at 0, so the first centered id causes a full refresh
    /// unless it is 0.
    /// </summary>
    int ShipId;
    /// <summary>
    /// Holds a ship id when set in InitShipNum. AddAllShips rewrites it to that ship's Children
    /// key, which InitPosition then centers on.
    /// </summary>
    int InitID;

    /// <summary>
    /// Num is the chosen count, AllCanAdd the command limit, and troopNum the troops this formation
    /// reports for the shown ship.
    /// </summary>
    int Num;
    int AllCanAdd;
    int troopNum;

    private int Commond;
    /// <summary>
    /// First and last unlocked ship ids, used to hide the arrows at the ends. Both stay 0 when
    /// nothing is unlocked.
    /// </summary>
    private int Frist = 0;
    private int Last = 0;

    /// <summary>
    /// Base stat as a fraction of its table maximum, used as the bar's main fill.
    /// </summary>
    private float AttackValue;
    private float DefenceValue;
    private float BloodValue;
    private float SpeedValue;
    private float LoadValue;

    /// <summary>
    /// Weapon bonus as a fraction of the same maximum, cut so that base plus bonus never exceeds 1.
    /// </summary>
    private float AttackValue2;
    private float DefenceValue2;
    private float BloodValue2;
    private float SpeedValue2;
    private float LoadValue2;

    /// <summary>
    /// Raw weapon bonuses summed by SetAddAtrributeValue and reset in SetWeaponValue for each ship.
    /// </summary>
    private float addShipAtk;
    private float addShipDef;
    private float addShipHealth;
    private float addShipSpeed;
    private float addShipLoad;

    private void Awake()
    {
        Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectShipList", false,true, true);
        // The effect stays hidden until ShowEffect runs 0.8 s after Start.
        Effect.SetActive(false);
    }
    private void Start()
    {
        Invoke("ShowEffect", 0.8f);
    }
    private void ShowEffect()
    {
        Effect.SetActive(true);
    }
    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so a disabled panel ignores centering
        // events and is not subscribed twice.
        CenterOnChild.onFinished += CenTer;
    }

    void OnDisable()
    {
        CenterOnChild.onFinished -= CenTer;
    }
    /// <summary>
    /// commond becomes AllCanAdd, the upper limit for the chosen count of any ship.
    /// </summary>
    public void InitShipNum(DockFormationInfo formationinfo, DockSelectShip info, int Shipid,int gridid,int commond)
    {
        Commond = commond;
        Formationinfo = formationinfo;
        // Registers this panel on the formation object that ClickOK later reports to.
        Formationinfo.SelectShipNum = this;
        SecetShip = info;
        GridId = gridid;
        InitID = Shipid;
        AddAllShips();
        // Delayed so the grid, flagged for repositioning in AddAllShips, has time to lay out the
        // new entries before one is centered.
        Invoke("InitPosition",0.1f);
    }
    private void AddAllShips()
    {
        GameObject Chil = null;
        int Id = 0;
        for (int i = 1; i <= 15; i++)
        {
            // Locked ids are skipped without taking a key, which keeps the Children keys
            // contiguous.
            if (!Game.BarrackMgr.GetIfUnlock(i))
                continue;
            if (Frist == 0)
            {
                Frist = i;
                
            }
            Last = i;
            Chil = NGUITools.AddChild(uigrid.gameObject, Child);
            Id = Id + 1;
            // Converts the requested ship id to its grid position. For example, with ids 2 and 5
            // unlocked, an InitID of 5 becomes 2.
            if(InitID == i)
            {
                InitID = Id;
            }
            Children.Add(Id, Chil);
            UIDragScrollView DragGrid = Chil.GetComponent<UIDragScrollView>();
            DragGrid.scrollView = scrowview;
            DockSelectShipList shipList = Chil.GetComponent<DockSelectShipList>();
            ExlRow row = ExlDataMgr.Ship.GetRowById(i);
            shipList.InitSelectShipList(row, Formationinfo,SecetShip,GridId,Commond,this);
        }
        // Turning the scroll view off and on again fires its disable and enable callbacks with the
        // new entries already attached.
        scrowview.gameObject.SetActive(false);
        scrowview.gameObject.SetActive(true);
        uigrid.repositionNow = true;
    }
    private void CenTer()
    {
        // The centered entry's ID is passed on as the ship id to display.
        InitShipID(CenterOnChild.centeredObject.GetComponent<DockSelectShipList>().ID);
    }

    /// <summary>
    /// 初始化ShipID
    /// </summary>
    /// <param name="Shipid"></param>
    public void InitShipID(int Shipid)
    {
       
        // Skips the refresh when centering lands on the ship already shown, so the count chosen
        // for it is kept.
        if (ShipId == Shipid)
            return;
        ShipId = Shipid;
        SetColor(Shipid);
        // The arrows follow the ship id's place among unlocked ids. With one unlocked ship or
        // none, Frist equals Last and both arrows are hidden.
        if (Frist == Last)
        {
            LeftObj.SetActive(false);
            RightObj.SetActive(false);
        }
        else if (Shipid == Frist)
        {
            LeftObj.SetActive(false);
            RightObj.SetActive(true);
        }
        else if (Shipid == Last)
        {
            LeftObj.SetActive(true);
            RightObj.SetActive(false);
        }
        else
        {
            LeftObj.SetActive(true);
            RightObj.SetActive(true);
        }
        ExlRow row = ExlDataMgr.Ship.GetRowById(Shipid);
        SetState(row);
        troopNum = Formationinfo.GetAllNumByID(Shipid,GridId,false);
        AllCanAdd = Commond;
        // The starting count is the smaller of the troops and the limit. For example, 300 troops
        // with a limit of 200 starts at 200.
        if (troopNum >= AllCanAdd)
        {
            Num = AllCanAdd;
        }
        else
        {
            Num = troopNum;
        }
        // The OK button depends on the lock state and on the formation state checked in SetBtn.
        if (!Game.BarrackMgr.GetIfUnlock(Shipid))
            SetBtn(false);
        else
        {
            SetBtn(true);
        }
        // SetNum applies the clamps and moves the slider to match Num.
        SetNum();
    }

    /// <summary>
    /// Picks the type look from the ship id modulo 3. Remainder 2 uses Xunyang, remainder 1 uses
    /// Zhanlie, and remainder 0 uses Quzhu. For example, id 4 gets Zhanlie, 5 gets Xunyang and 6
    /// gets Quzhu. Exactly one of the three effects stays active.
    /// </summary>
    private void SetColor(int Shipid)
    {
        if (Shipid % 3 == 2)
        {
            TypeBg.spriteName = "TY-xunyangjiang_wenbendi";
            TypeGun.spriteName = "TY-xunyangjianpao";
            TypeLabel.color = Xunyang;
            IconBg.color = Xunyang;
            LeftLight.color = Xunyang;
            RightLight.color = Xunyang;
            EffectHong.gameObject.SetActive(false);
            EffectHuang.gameObject.SetActive(false);
            EffectLv.gameObject.SetActive(true);
        }
        else if (Shipid % 3 == 1)
        {
            TypeBg.spriteName = "TY-zhanliejiang_wenbendi";
            TypeGun.spriteName = "TY-zhanliejianpao";
            TypeLabel.color = Zhanlie;
            IconBg.color = Zhanlie;
            LeftLight.color = Zhanlie;
            RightLight.color = Zhanlie;
            EffectHong.gameObject.SetActive(true);
            EffectHuang.gameObject.SetActive(false);
            EffectLv.gameObject.SetActive(false);
        }
        else
        {
            TypeBg.spriteName = "TY-quzhujiang_wenbendi";
            TypeGun.spriteName = "TY-quzhujianpao";
            TypeLabel.color = Quzhu;
            IconBg.color = QuzhuBg;
            LeftLight.color = QuzhuBg;
            RightLight.color = QuzhuBg;
            EffectHong.gameObject.SetActive(false);
            EffectHuang.gameObject.SetActive(true);
            EffectLv.gameObject.SetActive(false);
        }

        // Locked ships override the tint with white, but keep the type sprites and the label
        // color.
        if (!Game.BarrackMgr.GetIfUnlock(Shipid))
        {
            IconBg.color = Color.white;
            LeftLight.color = Color.white;
            RightLight.color = Color.white;
        }
    }

    /// <summary>
    /// A null row returns at once, leaving the previous ship's display in place.
    /// </summary>
    private void SetState(ExlRow line)
    {
        if (line == null)
        {
            return;
        }
        Name.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
        TypeLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipTypeName).ToString());

        // Must run before the bonus fractions below, because it resets and refills the addShip*
        // fields for this ship.
        SetWeaponValue(line);

        // The float cast avoids integer division. For example, Attack 30 with Attack_Max 120 gives
        // 0.25.
        AttackValue = (int)line.GetRowField(ExlField_Ship.Attack) / (float)(int)line.GetRowField(ExlField_Ship.Attack_Max);
        DefenceValue = (int)line.GetRowField(ExlField_Ship.Defense) / (float)(int)line.GetRowField(ExlField_Ship.Defense_Max);
        BloodValue = (int)line.GetRowField(ExlField_Ship.Health) / (float)(int)line.GetRowField(ExlField_Ship.Health_Max);
        SpeedValue = (int)line.GetRowField(ExlField_Ship.Speed) / (float)(int)line.GetRowField(ExlField_Ship.Speed_Max);
        LoadValue = (int)line.GetRowField(ExlField_Ship.Load) / (float)(int)line.GetRowField(ExlField_Ship.Load_Max);

        // The bonus is cut to the room left in the bar. With a base of 0.25 and a bonus of 100 out
        // of 120 (0.83), the bonus becomes 0.75.
        AttackValue2 = addShipAtk / (int)line.GetRowField(ExlField_Ship.Attack_Max);
        if ((AttackValue + AttackValue2) > 1)
            AttackValue2 = 1 - AttackValue;
        DefenceValue2 = addShipDef / (int)line.GetRowField(ExlField_Ship.Defense_Max);
        if ((DefenceValue + DefenceValue2) > 1)
            DefenceValue2 = 1 - DefenceValue;
        BloodValue2 = addShipHealth / (int)line.GetRowField(ExlField_Ship.Health_Max);
        if ((BloodValue + BloodValue2) > 1)
            BloodValue2 = 1 - BloodValue;
        SpeedValue2 = addShipSpeed / (int)line.GetRowField(ExlField_Ship.Speed_Max);
        if ((SpeedValue + SpeedValue2) > 1)
            SpeedValue2 = 1 - SpeedValue;
        LoadValue2 = addShipLoad / (int)line.GetRowField(ExlField_Ship.Load_Max);
        if ((LoadValue + LoadValue2) > 1)
            LoadValue2 = 1 - LoadValue;

        // Only a positive bonus is written, in green after a plus sign. Without one, the label
        // shows just the blue base value.
        if (addShipAtk > 0)
        {
            AttackLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Attack)).ToString() + "[-]" + GreenText + "+" + addShipAtk;
        }
        else
        {
            AttackLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Attack)).ToString();
        }
        if (addShipDef > 0)
        {
            DefenceLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Defense)).ToString() + "[-]" + GreenText + "+" + addShipDef;
        }
        else
        {
            DefenceLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Defense)).ToString();
        }
        if (addShipHealth > 0)
        {
            BloodLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Health)).ToString() + "[-]" + GreenText + "+" + addShipHealth;
        }
        else
        {
            BloodLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Health)).ToString();
        }
        if (addShipSpeed > 0)
        {
            // Speed and load labels add a table text after the value, and before the bonus when
            // there is one.
            SpeedLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Speed)).ToString() + " " + ExlDataMgr.GetText(4901) + "[-]" + GreenText + "+" + addShipSpeed;
        }
        else
        {
            SpeedLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Speed)).ToString() + " " + ExlDataMgr.GetText(4901);
        }
        if (addShipLoad > 0)
        {
            LoadLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Load)).ToString() + " " + ExlDataMgr.GetText(4900)+ "[-]" + GreenText + "+" + addShipLoad;
        }
        else
        {
            LoadLabel.text = BlueText + ((int)line.GetRowField(ExlField_Ship.Load)).ToString() + " " + ExlDataMgr.GetText(4900);
        }

        // A bar that reaches full switches to the yellow sprite and its bonus is fixed at the
        // remaining space. Otherwise it uses the green sprite.
        if ((AttackValue2 + AttackValue) >= 1)
        {
            SpAttack.spriteName = "TY-shuxingtiao_huangse";
            AttackValue2 = 1 - AttackValue;
        }
        else
        {
            SpAttack.spriteName = "TY-shuxingtiao_lvse";
        }
        if ((DefenceValue2 + DefenceValue) >= 1)
        {
            SpDefence.spriteName = "TY-shuxingtiao_huangse";
            DefenceValue2 = 1 - DefenceValue;
        }
        else
        {
            SpDefence.spriteName = "TY-shuxingtiao_lvse";
        }
        if ((BloodValue + BloodValue2) >= 1)
        {
            SpBlood.spriteName = "TY-shuxingtiao_huangse";
            BloodValue2 = 1 - BloodValue;
        }
        else
        {
            SpBlood.spriteName = "TY-shuxingtiao_lvse";
        }
        if ((SpeedValue + SpeedValue2) >= 1)
        {
            SpSpeed.spriteName = "TY-shuxingtiao_huangse";
            SpeedValue2 = 1 - SpeedValue;
        }
        else
        {
            SpSpeed.spriteName = "TY-shuxingtiao_lvse";
        }
        if ((LoadValue + LoadValue2)>= 1)
        {
            SpLoad.spriteName = "TY-shuxingtiao_huangse";
            LoadValue2 = 1 - LoadValue;
        }
        else
        {
            SpLoad.spriteName = "TY-shuxingtiao_lvse";
        }
        // Each bar receives its base fraction, its capped bonus fraction and the label built
        // above.
        AttackSlider.Init(AttackValue, AttackValue2, AttackLabel);
        DefenceSlider.Init(DefenceValue, DefenceValue2, DefenceLabel);
        BloodSlider.Init(BloodValue, BloodValue2, BloodLabel);
        SpeedSlider.Init(SpeedValue, SpeedValue2, SpeedLabel);
        LoadSlider.Init(LoadValue, LoadValue2, LoadLabel);
    }

    /// <summary>
    /// Maps a stat index from 1 to 5 and the current ship's type (ShipId modulo 3, as in SetColor)
    /// to a boost total. Any other index returns 0.
    /// </summary>
    private int GetAddOn(int index)
    {
        int o = 0;
        if (ShipId % 3 == 2)
        {
            switch (index)
            {
                case 1:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(131);
                    break;
                case 2:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(132);
                    break;
                case 3:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(133);
                    break;
                case 4:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(134);
                    break;
                case 5:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(135);
                    break;
            }
        }
        else if (ShipId % 3 == 1)
        {
            switch (index)
            {
                case 1:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(121);
                    break;
                case 2:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(122);
                    break;
                case 3:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(123);
                    break;
                case 4:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(124);
                    break;
                case 5:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(125);
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 1:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(141);
                    break;
                case 2:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(142);
                    break;
                case 3:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(143);
                    break;
                case 4:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(144);
                    break;
                case 5:
                    o = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(145);
                    break;
            }
        }
        return o;
    }

    /// <summary>
    /// Reads up to three weapon ids from the comma-separated field, in the order fixed, unitary,
    /// range. For example, "11,12" sets fixed to 11 and unitary to 12. Any other count of parts
    /// leaves all three at 0.
    /// </summary>
    public void SetWeaponValue(ExlRow line)
    {
        if (line == null)
        {
            return;
        }

        string[] wp = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',');
        int len = wp.Length;
        #region 装备属性加成
        // Cleared for each ship so that bonuses do not carry over from the ship shown before.
        addShipAtk = 0;
        addShipDef = 0;
        addShipHealth = 0;
        addShipLoad = 0;
        addShipSpeed = 0;
        int _shipFixedWeapon = 0;
        int _shipUnitaryWeapon = 0;
        int _shipRangeWeapon = 0;
        if (len == 1)
        {
            _shipFixedWeapon = int.Parse(wp[0]);
        }
        if (len == 2)
        {
            _shipFixedWeapon = int.Parse(wp[0]);
            _shipUnitaryWeapon = int.Parse(wp[1]);
        }
        if (len == 3)
        {
            _shipFixedWeapon = int.Parse(wp[0]);
            _shipUnitaryWeapon = int.Parse(wp[1]);
            _shipRangeWeapon = int.Parse(wp[2]);
        }

        // A weapon id that the academy manager does not contain is set to 0, which SetAddAttribute
        // then skips.
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(_shipFixedWeapon))
            _shipFixedWeapon = 0;
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(_shipUnitaryWeapon))
            _shipUnitaryWeapon = 0;
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(_shipRangeWeapon))
            _shipRangeWeapon = 0;

        SetAddAttribute(_shipFixedWeapon);
        SetAddAttribute(_shipUnitaryWeapon);
        SetAddAttribute(_shipRangeWeapon);
        #endregion
    }

    /// <summary>
    /// Adds a weapon's five attribute id and amount pairs to the bonus fields. An id of 0 or less,
    /// or a missing row, adds nothing. float.Parse throws if an amount is not numeric.
    /// </summary>
    private void SetAddAttribute(int weaponId)
    {
        if (weaponId <= 0)
            return;

        ExlRow ShipWeaponRow = ExlDataMgr.ShipWeapon.GetRowById(weaponId);
        if (ShipWeaponRow == null)
            return;
        SetAddAtrributeValue(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeId_1).ToString(), float.Parse(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeNum_1).ToString()));
        SetAddAtrributeValue(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeId_2).ToString(), float.Parse(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeNum_2).ToString()));
        SetAddAtrributeValue(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeId_3).ToString(), float.Parse(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeNum_3).ToString()));
        SetAddAtrributeValue(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeId_4).ToString(), float.Parse(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeNum_4).ToString()));
        SetAddAtrributeValue(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeId_5).ToString(), float.Parse(ShipWeaponRow.GetRowField(ExlField_ShipWeapon.AttributeNum_5).ToString()));
    }

    /// <summary>
    /// 当前装备的加成值；
    /// </summary>
    /// <param name="attType">加成战舰属性类型；</param>
    /// <param name="addValue">加成值</param>
    private void SetAddAtrributeValue(string attType, float addValue)
    {
        // Type codes "1" to "5" add to attack, defense, health, speed and load. Empty, "-1", "0"
        // and unknown codes are ignored. Bonuses add up, so matching attributes on several weapons
        // stack.
        if (string.IsNullOrEmpty(attType) || attType == "-1" || attType == "0")
            return;

        if (attType == "1")
        {
            addShipAtk += addValue;
        }
        else if (attType == "2")
        {
            addShipDef += addValue;

        }
        else if (attType == "3")
        {
            addShipHealth += addValue;

        }
        else if (attType == "4")
        {
            addShipSpeed += addValue;
        }
        else if (attType == "5")
        {
            addShipLoad += addValue;

        }
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        // The effect is hidden as the window closes.
        Effect.SetActive(false);
    }

    //滑动条被滑动方法
    public void SliderChange()
    {
        // Converts the slider position to a count of the limit. For example, 0.5 of 200 gives 100.
        // If only 80 troops exist, SetNum clamps the count to 80 and moves the slider back to 0.4.
        Num = Mathf.RoundToInt(ChoiceSlider.value * AllCanAdd);
        if (Num > troopNum)
        {
            SetNum();
            return;
        }

        ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(Num);
        TroopNum.text = GameCoinUtil.ToQianFenHaoString((troopNum - Num));        
    }

    //增加按钮被摁到
    public void ClickAddBtn()
    {
        // SetNum reapplies the limits, so a press at the maximum leaves the count unchanged.
        Num++;
        SetNum();
    }

    //减少按钮被摁到
    public void ClickCutBtn()
    {
        // SetNum keeps the count from going below 0.
        Num--;
        SetNum();
    }

    /// <summary>
    /// Clamps in order to 0, then to the limit, then to the troops, so the result is never above
    /// either one. It then syncs both labels and the slider. With a limit of 0, the slider is set
    /// to full to avoid dividing by zero.
    /// </summary>
    private void SetNum()
    {
        if (Num <= 0)
        {
            Num = 0;
        }
        if (Num > AllCanAdd)
        { 
            Num = AllCanAdd;
        }
        if (Num > troopNum)
        {
            Num = troopNum;      
        }
        ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(Num);
        TroopNum.text = GameCoinUtil.ToQianFenHaoString((troopNum - Num));
        if (AllCanAdd != 0)
        {
            ChoiceSlider.value = (float)Num / AllCanAdd;
        }
        else
        {
            ChoiceSlider.value = 1;
        }
    }

    //编队按钮按了
    public void ClickOK()
    {
        // The chosen count for the shown ship is added to this grid before the formation confirms.
        Formationinfo.AddShipList(GridId, ShipId, Num, true);
        Formationinfo.ClickAddOK();
    }

    //关闭窗口
    public void CloseAllTwoPanel()
    {
        // Two close requests are issued in a row, one for each of two windows.
        WorldUIMain.Instance.CloseWindowsBase(null);
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    //向左按钮
    public void ClickLeft()
    {
        // GetIndex returns -100 when no entry is centered, a key that never exists, so nothing
        // moves.
        int num = GetIndex();
        if (Children.ContainsKey(num - 1))
            CenterOnChild.CenterOn(Children[num - 1].transform);
    }
    //向右
    public void ClickRight()
    {
        int num = GetIndex();
        if (Children.ContainsKey(num + 1))
            CenterOnChild.CenterOn(Children[num + 1].transform);
    }
    /// <summary>
    /// Searches the Children keys for the entry that is currently centered and returns its key.
    /// </summary>
    private int GetIndex()
    {
        for (int i = 0; i <= uigrid.transform.childCount; i++)
        {
            if (Children.ContainsKey(i))
                if (Children[i] == CenterOnChild.centeredObject)
                    return i;
        }
        return -100;
    }
    private void InitPosition()
    {
        InitPosition(InitID);
    }
    /// <summary>
    /// By the time this runs, InitID holds a Children key, not a ship id.
    /// </summary>
    private void InitPosition(int index)
    {
        if (Children.ContainsKey(index))
            CenterOnChild.CenterOn(Children[index].transform);
    }

    /// <summary>
    /// The button is enabled only when temp is true and the formation is in none of the three
    /// listed states. The label color follows the enabled state.
    /// </summary>
    private void SetBtn(bool temp)
    {
        if (temp && Formationinfo.State != Common.DockBattleState.AssAssembling && Formationinfo.State != Common.DockBattleState.Marching && Formationinfo.State != Common.DockBattleState.OutPost)
        {
            OKBtn.isEnabled = true;
            OKBtn.gameObject.GetComponentInChildren<UILabel>().color = Blue;
        }
        else
        {
            OKBtn.isEnabled = false;
            OKBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
        }
    }
}
