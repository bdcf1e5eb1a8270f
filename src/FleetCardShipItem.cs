/*
 * Fills one ship-type card in the fleet card list and sends a click on it to a shipyard window.
 * SetFlags must run once TypeId is set. It reads the ship row and shows unlocked weapon icons. It
 * then picks one of three groups by TypeId, storing a building type in shipYardType and a shipyard
 * index in _shipYardType. updateUpgradeBtn later reads _shipYardType to toggle RepairButton.
 * OnClickBt reads shipYardType, finds the matching building in the main city through HasBuildInfo
 * and opens the matching shipyard window in upgrade mode. If SetFlags returns early or TypeId is
 * outside the three groups, both fields stay -1 and a click does nothing.
 */
using System;
using UnityEngine;

public class FleetCardShipItem : MonoBehaviour
{
    public GameObject RepairButton;
    public GameObject ShowType;
    public GameObject ShowBottom;
    public UILabel NumCount;
    public UILabel PrepareCount;
    public UILabel WoundCount;
    public UILabel ShipName;
    public UILabel TypeName;
    public UITexture ShipTexue;
    public UISprite Typeweapon;
    public UIRect UpChangeBG;
    public UIRect UpChangeYinYing;
    public UISprite TypeIcon;
    public UISprite Bgcolor;
    /// <summary>
    /// Ship table row id that SetFlags looks up and switches on, so it must be assigned before
    /// SetFlags runs.
    /// </summary>
    public int TypeId;

    public GameObject weaponOne;
    public GameObject weaponTwo;
    public GameObject weaponThree;

    private int _barrackCount;
    private int _shipsCount;
    private int _woundCount;
    private int _prepareCount;
    /// <summary>
    /// Building type compared against the city's building_info types in OnClickBt; it stays -1
    /// until SetFlags sets it to 31, 32 or 33.
    /// </summary>
    private int shipYardType = -1;
    /// <summary>
    /// Shipyard index 1, 2 or 3 passed to ShipFactoryWarShipUnLock.CheckUpgrade; it stays -1 until
    /// SetFlags sets it.
    /// </summary>
    private int _shipYardType = -1;
    private int FleetToShip = -1;
    private GameObject BbshipyardUI;
    private GameObject CcshipyardUI;
    private GameObject DdshipyardUI;
    private void OnEnable()
    {
    }
    /// <summary>
    /// Hides RepairButton before anything else, so it stays hidden until updateUpgradeBtn decides
    /// otherwise. A missing ship row returns here and leaves every label, texture and weapon slot
    /// as it was.
    /// </summary>
    public void SetFlags()
    {
        RepairButton.gameObject.SetActive(false);
        ExlRow rowById = ExlDataMgr.Ship.GetRowById(TypeId);
        if (rowById == null)
        {
            return;
        }
        // ShipWeaponID holds comma-separated ids, and position i in that list selects weapon slot
        // i (weaponOne, weaponTwo, weaponThree).
        string[] text = rowById.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',');
        // A list with a single id skips the weapon slots entirely, so only lists of two or more
        // ids can show weapon icons.
        if (text != null && text.Length > 1)
        {
            for (int i = 0; i < text.Length; i++)
            {
                // For each listed id, every unlocked entry is scanned. An entry counts only when
                // its Unlock row has UnlockType 2 and its SorWID equals the parsed id, and
                // int.Parse throws on a non-numeric list entry.
                foreach (int current in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                {
                    ExlRow rowById2 = ExlDataMgr.Unlock.GetRowById(current);
                    if (rowById2 == null)
                    {
                        continue;
                    }
                    int num = (int)rowById2.GetRowField(ExlField_Unlock.UnlockType);
                    if (num == 2)
                    {
                        // Re-anchors the background to ShipName as soon as any type-2 unlock entry
                        // is seen, whether or not it matches the current id; repeated calls set
                        // the same target.
                        SetBgChange(ShipName.transform);
                        if (int.Parse(text[i]) == (int)rowById2.GetRowField(ExlField_Unlock.SorWID))
                        {
                            // Example: for ShipWeaponID "5,9" with one type-2 unlock whose SorWID
                            // is 9, only i = 1 matches, so only weaponTwo is activated and
                            // textured from that unlock row's Res path. List positions 3 and
                            // beyond have no slot and are ignored.
                            if (i == 0)
                            {
                                weaponOne.SetActive(true);
                                UISprite[] componentsInChildren = weaponOne.GetComponentsInChildren<UISprite>();
                                string path = rowById2.GetRowField(ExlField_Unlock.Res).ToString();
                                weaponOne.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
                            }
                            if (i == 1)
                            {
                                weaponTwo.SetActive(true);
                                UISprite[] componentsInChildren = weaponOne.GetComponentsInChildren<UISprite>();
                                string path = rowById2.GetRowField(ExlField_Unlock.Res).ToString();
                                weaponTwo.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
                            }
                            if (i == 2)
                            {
                                weaponThree.SetActive(true);
                                UISprite[] componentsInChildren = weaponOne.GetComponentsInChildren<UISprite>();
                                string path = rowById2.GetRowField(ExlField_Unlock.Res).ToString();
                                weaponThree.GetComponentInChildren<UITexture>().mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
                            }
                        }
                    }
                }
            }
        }
        // TypeIds fall into three groups by remainder mod 3 (1,4,7,10,13 / 2,5,8,11,14 /
        // 3,6,9,12,15). Each group fills the same labels but sets its own building type, sprites
        // and colors. Any other TypeId leaves the texture, counts and names unset and both yard
        // fields at -1.
        switch (TypeId)
        {
            case 1:
            case 4:
            case 7:
            case 10:
            case 13:
                shipYardType = 31;
                _shipYardType = 1;
                // The path from ExlField_Ship.GetShipIcon is loaded with Resources.Load, and the
                // "as Texture" cast leaves mainTexture null when the asset is not a Texture.
                ShipTexue.mainTexture = Resources.Load(ExlField_Ship.GetShipIcon(TypeId)) as Texture;
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                // Unlike the total and wounded counts, this value is read without TypeId, so cards
                // of every type show the same figure.
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-zhanliejianpao";
                TypeIcon.spriteName = "TY-zhanliejiang_wenbendi";
                Bgcolor.color = Color.red;
                this.TypeName.color = new Color(0.91764706f, 0.30980393f, 0.28235295f, 1f);
                this.TypeName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                this.ShipName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipName).ToString());
                break;
            case 2:
            case 5:
            case 8:
            case 11:
            case 14:
                shipYardType = 32;
                _shipYardType = 2;
                ShipTexue.mainTexture = Resources.Load(ExlField_Ship.GetShipIcon(TypeId)) as Texture;
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-xunyangjianpao";
                TypeIcon.spriteName = "TY-xunyangjiang_wenbendi";
                Bgcolor.color = Color.green;

                this.TypeName.color = new Color(0.3254902f, 0.7882353f, 0.34509805f, 1f);

                this.TypeName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                this.ShipName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipName).ToString());
                break;
            case 3:
            case 6:
            case 9:
            case 12:
            case 15:
                shipYardType = 33;
                _shipYardType = 3;
                ShipTexue.mainTexture = Resources.Load(ExlField_Ship.GetShipIcon(TypeId)) as Texture;
                NumCount.text = Game.FleetCardMgr.GetAllCount(TypeId).ToString();
                PrepareCount.text = Game.FleetCardMgr.PrepareCount.ToString();
                WoundCount.text = Game.FleetCardMgr.GetShipWound(TypeId).ToString();
                Typeweapon.spriteName = "TY-quzhujianpao";
                TypeIcon.spriteName = "TY-quzhujiang_wenbendi";
                Bgcolor.color = Color.yellow;
                this.TypeName.color = new Color(0.8862745f, 0.7607843f, 0.38039216f, 1f);

                this.TypeName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipTypeName).ToString());
                this.ShipName.text = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_Ship.ShipName).ToString());
                break;
        }
    }

    /// <summary>
    /// Relies on SetFlags having set _shipYardType; before that, CheckUpgrade receives -1.
    /// </summary>
    public void updateUpgradeBtn()
    {
        if (ShipFactoryWarShipUnLock.CheckUpgrade(this._shipYardType, TypeId))
        {
            RepairButton.gameObject.SetActive(true);
        }
        else
        {
            RepairButton.gameObject.SetActive(false);
        }
    }

    public void SetTypeIconShow(bool setB)
    {
        ShowType.SetActive(setB);
    }

    public void SetTypeIconBottom(bool setB)
    {
        ShowBottom.SetActive(setB);
    }

    /// <summary>
    /// Points UpChangeBG's bottom anchor and UpChangeYinYing's left anchor at the given transform.
    /// ResetAnchors re-reads each target and UpdateAnchors applies the new layout immediately.
    /// </summary>
    void SetBgChange(Transform oldTransForm)
    {
        UpChangeBG.bottomAnchor.target = oldTransForm;
        UpChangeBG.ResetAnchors();
        UpChangeBG.UpdateAnchors();

        UpChangeYinYing.leftAnchor.target = oldTransForm;
        UpChangeYinYing.ResetAnchors();
        UpChangeYinYing.UpdateAnchors();
    }

    /// <summary>
    /// Each branch opens its shipyard window only when the city has a building of that type, and
    /// otherwise ignores the click. Before the window's OpenUpgrade receives this TypeId and the
    /// building info, the fleet card window is hidden.
    /// </summary>
    public void OnClickBt()
    {
        //戰列
        if (shipYardType == 31)
        {
            net_pb.S2CBuildingInfo bbBuildInfo = this.HasBuildInfo(shipYardType);
            if (bbBuildInfo != null)
            {
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/BBShipyardUI", false);
                FleetCardMain.Intance.gameObject.SetActive(false);
                (componentBase as ShipFactoryUI).OpenUpgrade(this.TypeId, bbBuildInfo);
            }
        }
            //巡洋
        else if (shipYardType == 32)
        {
            net_pb.S2CBuildingInfo ccBuildInfo = this.HasBuildInfo(shipYardType);
            if (ccBuildInfo != null)
            {
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/CCShipyardUI", false);
                FleetCardMain.Intance.gameObject.SetActive(false);
                (componentBase as ShipFactoryUI).OpenUpgrade(this.TypeId, ccBuildInfo);
            }
        }
           //驱逐
        else if (shipYardType == 33)
        {
            net_pb.S2CBuildingInfo ddBuildInfo = this.HasBuildInfo(shipYardType);
            if (ddBuildInfo != null)
            {
                ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Shipyard/DDShipyardUI", false);
                FleetCardMain.Intance.gameObject.SetActive(false);
                (componentBase as ShipFactoryUI).OpenUpgrade(this.TypeId, ddBuildInfo);
            }
        }
    }

    /// <summary>
    /// Linear search of the main city's building list that returns the first building whose type
    /// equals the argument, or null when none matches.
    /// </summary>
    private net_pb.S2CBuildingInfo HasBuildInfo(int type)
    {
        foreach (var current in Game.CityMgr.MainCityInfo.building_info)
        {
            if (type == current.type)
            {
                return current;
            }
        }
        return null;
    }

}
