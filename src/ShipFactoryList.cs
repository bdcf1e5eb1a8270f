/*
 * Shows one ship in a list: its icon, name, type, the total count owned, and weapon slots. Info
 * and description requests are forwarded to an optional ShipFactoryUI. InitWarShipList reads a
 * ship table row, resets the row to a locked look, parses weapon ids and then calls
 * InitS2CBarrackListInfo. A ship counts as unlocked once barrack data holds an entry with its id.
 * While the row is enabled, UnlockOk handles unlock events: it clears matching weapon particles
 * and, for unlocks of this ship type, re-evaluates this ship and the next one. When no
 * ShipFactoryUI is passed, as from DockyardUI, the forwarding calls are skipped.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 战舰列表
/// </summary>
public class ShipFactoryList : MonoBehaviour
{
    public UITexture WarshipHeadIcon;
    public UILabel WarshipNum;
    public UILabel ShipNameLabel;
    public UILabel ShipTypeNameLabel;
    public UISprite ShipTypeIcon;
    public GameObject AllWeaponsParent;
    public GameObject[] Weapons;
    public GameObject questBtn;

    /// <summary>
    /// ShipId from the table row, matched against barrack entry ids.
    /// </summary>
    public int warShipId;
    public int warShipType;
    private int warShipRank;
    /// <summary>
    /// Comes from GetShipNextLvId. The value 0 or -1 is treated as "no next ship" throughout.
    /// </summary>
    private int nextWarShipId;
    public int curShipUnlockId;
    private string shipDetail;
    /// <summary>
    /// The barrack entry whose id equals warShipId; it stays null while the ship is locked.
    /// </summary>
    private S2CTroopInfo thisInfo;
    private bool thisIsUnLock;
    private bool nextIsUnLock;
    private int NeedStone;                                //石料
    private int NeedWood;                                 //木材
    private int NeedOre;                                  //矿石
    private int NeedFood;                                 //食物
    private int NeedSilver;                               //巨金量
    private int TroopType;             //兵种类别
    private int Own;                                     //拥有数量
    private int Upkeep;              //维持耗费
    private string trooptypeName;

    private ExlRow _shipline;
    private ExlRow nextline;
    private int weaponCount;

    /// <summary>
    /// These stay at -1 until SetWeaponValue parses them and are not reset when a later row lists
    /// fewer ids.
    /// </summary>
    private int weaponId1 = -1;
    private int weaponId2 = -1;
    private int weaponId3 = -1;
    /// <summary>
    /// 战舰信息UI
    /// </summary>
    private ShipFactoryUI shipFactoryUI;

    private Camera camera;
    private int LastPositionX = 0;
    private int CurrentPositionX = 0;
    private float scale;
    private float CountDown = 0;
    private bool StartCountDown = false;
    private string _ShipName;
    private string _ShipDes;

    void OnEnable()
    {
        Singleton<Game>.Instance.UnlockOK += UnlockOk;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.UnlockOK -= UnlockOk;
    }

    /// <summary>
    /// 解锁成功
    /// </summary>
    /// <param name="id"></param>
    private void UnlockOk(int id)
    {
        // Non-positive ids are ignored. The info panel is flagged for refresh before any further
        // checks run.
        if (id <= 0)
        {
            return;
        }

        if (shipFactoryUI != null)
        {
            shipFactoryUI.shipRefresh = true;
        }

        ExlRow line = ExlDataMgr.Unlock.GetRowById(id);
        if (line == null)
        {
            return;
        }

        // A weapon slot loses its particle children when its need id matches the unlock's
        // Necessary3ID. The two are compared as strings.
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (line.GetRowField(ExlField_Unlock.Necessary3ID).ToString() == Weapons[i].GetComponent<WarshipWeapon>().getNeedID().ToString())
            {
                NGUITools.DestroyChildren(Weapons[i].GetComponent<WarshipWeapon>().WeaponParticleParent.transform);
            }
        }

        // Only unlock type "1" for this ship's type group goes further.
        if (line.GetRowField(ExlField_Unlock.UnlockType).ToString() != "1")
        {
            return;
        }
        if (line.GetRowField(ExlField_Unlock.UnlockGroup).ToString() != warShipType.ToString())
        {
            return;
        }

        int uwarShipId = int.Parse(line.GetRowField(ExlField_Unlock.SorWID).ToString());
        // The event may unlock the next ship instead, so its state is re-checked even if this ship
        // is not the target.
        if (nextWarShipId > 0 && nextWarShipId == uwarShipId)
        {
            nextIsUnLock = JudgeIsUnLock(nextWarShipId);
        }
        if (uwarShipId != warShipId)
        {
            return;
        }
        // From here the unlocked ship is this one. The matching barrack entry is adopted and the
        // count starts at "0" until InitS2CBarrackListInfo writes the real total.
        nextIsUnLock = false;
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == warShipId)
            {
                thisInfo = info;
                thisIsUnLock = true;
                WarshipNum.gameObject.SetActive(true);

                WarshipNum.text = "0";
                WarshipHeadIcon.color = Color.white;

                break;
            }
        }

        // SetWeaponValue hides all slots first, and InitS2CBarrackListInfo then shows them again
        // for rank 4 and above.
        SetWeaponValue(_shipline);

        InitS2CBarrackListInfo();

        // The next ship's state is recomputed after the refresh so the info panel receives current
        // values.
        nextIsUnLock = false;
        if (nextWarShipId > 0)
        {
            nextIsUnLock = JudgeIsUnLock(nextWarShipId);
        }

        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetInfoShow(_shipline, thisInfo, thisIsUnLock, nextIsUnLock);
        }
    }

    public void InitWarShipList(ExlRow line, ShipFactoryUI shipFactory = null)
    {
        this._shipline = line;
        this.shipFactoryUI = shipFactory;
        warShipId = (int)line.GetRowField(ExlField_Ship.ShipId);
        _ShipName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
        _ShipDes = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipDetail).ToString());
        warShipType = (int)line.GetRowField(ExlField_Ship.ShipType);
        warShipRank = (int)line.GetRowField(ExlField_Ship.ShipRank);
        nextWarShipId = ExlField_Ship.GetShipNextLvId(warShipRank, warShipType);

        // Ships with an id below 4 have no quest button.
        if (warShipId < 4)
        {
            questBtn.SetActive(false);
        }
        ShipNameLabel.text = ExlField_Ship.GetShipName(warShipId);

        ShipTypeNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipTypeName).ToString());

        int shipType = int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString());
        setShipType(shipType);
        curShipUnlockId = int.Parse(line.GetRowField(ExlField_Ship.NeedSkill).ToString());

        if (nextWarShipId != -1 && nextWarShipId != 0)
        {
            nextline = ExlDataMgr.Ship.GetRowById(nextWarShipId);
        }
        string res = line.GetRowField(ExlField_Ship.Res).ToString();
        WarshipHeadIcon.mainTexture = GameAssetCache.LoadTexture(res, true, true, true);
        // A black icon marks the ship as locked. InitS2CBarrackListInfo sets it to white when a
        // barrack entry matches.
        WarshipHeadIcon.color = Color.black;
        thisIsUnLock = false;
        nextIsUnLock = false;
        WarshipNum.gameObject.SetActive(false);

        trooptypeName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipTypeName).ToString());
        shipDetail = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipDetail).ToString());

        SetWeaponValue(line);

        InitS2CBarrackListInfo();
    }

    /// <summary>
    /// Type 1 and type 2 get their own icon and colour; any other value falls back to the third
    /// style.
    /// </summary>
    private void setShipType(int type)
    {
        if (type == 1)
        {
            ShipTypeIcon.spriteName = "TY-zhanliejianpao";
            ShipTypeNameLabel.color = new Color(234f / 255, 79f / 255, 72f / 255);
        }
        else if (type == 2)
        {
            ShipTypeIcon.spriteName = "TY-xunyangjianpao";
            ShipTypeNameLabel.color = new Color(83f / 255, 201f / 255, 72f / 255);
        }
        else
        {
            ShipTypeIcon.spriteName = "TY-quzhujianpao";
            ShipTypeNameLabel.color = new Color(226f / 255, 194f / 255, 97f / 255);
        }
    }

    public void SetWeaponValue(ExlRow line)
    {
        // The field is split on commas, and only counts of 1, 2 or 3 assign ids. For example,
        // "101,102" sets weaponId1 = 101 and weaponId2 = 102. An empty field gives one empty
        // piece, which makes int.Parse throw.
        string[] id_s = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',');
        weaponCount = id_s.Length;
        if (weaponCount == 1)
        {
            weaponId1 = int.Parse(id_s[0]);
        }
        if (weaponCount == 2)
        {
            weaponId1 = int.Parse(id_s[0]);
            weaponId2 = int.Parse(id_s[1]);
        }
        if (weaponCount == 3)
        {
            weaponId1 = int.Parse(id_s[0]);
            weaponId2 = int.Parse(id_s[1]);
            weaponId3 = int.Parse(id_s[2]);
        }

        SetWeaponActive(false);
    }

    public void InitS2CBarrackListInfo()
    {
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == warShipId)
            {
                thisInfo = info;
                thisIsUnLock = true;
                WarshipHeadIcon.color = Color.white;
                WarshipNum.gameObject.SetActive(true);

                // The displayed total is barrack count + prepared count + formation count, summed
                // as long. For example, 120 + 30 + 50 shows 200 as formatted by GameCoinUtil. Own
                // keeps only the barrack count.
                WarshipNum.text = GameCoinUtil.ToQianFenHaoString((long)info.count + (long)Game.DockMgr.GetAllPrepare(warShipId) + Game.DockMgr.GetAllWarShipFormationByID(warShipId));
                Own = info.count;
                // Weapons appear only from rank 4 up. Two weapons fill slots 1 and 2, three fill
                // slots 0 to 2, and a single weapon stays hidden.
                if (warShipRank >= 4)
                {
                    SetWeaponActive(false);

                    if (weaponCount == 2)
                    {
                        SetWeapon(weaponId1, 1);
                        SetWeapon(weaponId2, 2);
                    }
                    if (weaponCount == 3)
                    {
                        SetWeapon(weaponId1, 0);
                        SetWeapon(weaponId2, 1);
                        SetWeapon(weaponId3, 2);
                    }
                }
            }

            // This marks the next ship as unlocked but never resets the flag to false; callers
            // reset it beforehand.
            if (nextWarShipId != -1 && nextWarShipId != 0 && info.id == nextWarShipId)
            {
                nextIsUnLock = true;
            }
        }
    }

    /// <summary>
    /// Static, so other code can test any ship id. It returns true as soon as any barrack entry has
    /// that id.
    /// </summary>
    public static bool JudgeIsUnLock(int shipId)
    {
        foreach (S2CTroopInfo info in Game.BarrackMgr.BarrackInfo)
        {
            if (info.id == shipId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requires the Weapons array to have at least three elements.
    /// </summary>
    private void SetWeaponActive(bool isActive)
    {
        Weapons[0].gameObject.SetActive(isActive);
        Weapons[1].gameObject.SetActive(isActive);
        Weapons[2].gameObject.SetActive(isActive);
    }

    public void SetWeapon(int weaponId, int index)
    {
        // The slot is shown even if no weapon row exists for the id; only the weapon's
        // initialisation is skipped.
        Weapons[index].SetActive(true);
        ExlRow weaponline = ExlDataMgr.ShipWeapon.GetRowById(weaponId);
        if (weaponline != null)
        {
            WarshipWeapon component = Weapons[index].GetComponent<WarshipWeapon>();
            component.InitWeapon(weaponline, _shipline);
        }
    }

    public void GetInfo()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetInfoShow(_shipline, thisInfo, thisIsUnLock, nextIsUnLock);
        }
    }

    public void SetBgColor()
    {
        // There is no null check on shipFactoryUI here. A locked ship passes 0, and an unlocked
        // one passes its ship type.
        if (thisIsUnLock)
        {
            int shipType = int.Parse(_shipline.GetRowField(ExlField_Ship.ShipType).ToString());
            shipFactoryUI.SetBgColor(shipType);
        }
        else
        {
            shipFactoryUI.SetBgColor(0);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// A press shows the name and description panel, and releasing the button hides it again.
    /// </summary>
    public void OnClickShipDown()
    {
        ShowDes(_ShipName, _ShipDes);
    }

    public void OnClickShipUp()
    {
        HideDes();
    }

    private void ShowDes(string shipname, string des)
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel(true, shipname, des);
        }
    }

    private void HideDes()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel(false, string.Empty, string.Empty);
        }
    }

    public void clickQuestDown()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel_kezhi(true);
        }
    }

    /// <summary>
    /// A release hides the counter panel by clearing the regular description panel.
    /// </summary>
    public void clickQuestUp()
    {
        if (shipFactoryUI != null)
        {
            shipFactoryUI.SetDesPanel(false, string.Empty, string.Empty);
        }
    }
}
