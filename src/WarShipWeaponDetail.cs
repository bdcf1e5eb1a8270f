/*
 * Fills the detail panel for one ship weapon unlock and keeps it current. InitOneSkill reads the
 * unlock, weapon and ship rows into the labels, fragment counter and quality background, then
 * builds requirement rows and attribute sliders under NeedItemParent. Rows come from two pools of
 * children that are hidden and handed out again on each rebuild. While enabled, the panel rebuilds
 * requirements when city data or fragments change, closes on its own unlock, and shows a glow on
 * the guide event. The Activate button is enabled only when the building, prerequisite-unlock and
 * fragment requirements all pass, and it sends the unlock request.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarShipWeaponDetail : ComponentBase
{
    public UILabel NameTitleLabel;

    public UITexture WeaponIconTex;

    public MeshRenderer WeaponIcon;

    public GameObject WeaponParticleParent;

    public float WeaponParticleScale;

    private ParticleSystem _ParticleSys;

    public UILabel WeaponPatchNumLab;

    public UILabel ProduceDetailLab;

    public UILabel WeaponDesLabel;

    public UISprite WeaponPinzhiBg;

    public UISprite WeaponPinzhiFg;

    public GameObject NeedItemParent;

    public GameObject NeedTitle;

    public GameObject GetTitle;

    public GameObject NeedFlag;

    public GameObject ActivitePanel;

    public GameObject UnActivitePanel;

    public UIButton ActiveBtn;

    public UILabel ActiveBtnLabel;

    /// <summary>
    /// Requirement row prefab loaded in Awake and instantiated by GetFreeItem.
    /// </summary>
    private GameObject needItem;

    /// <summary>
    /// Pool of requirement rows; inactive ones are reused before new ones are made.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();

    /// <summary>
    /// Counter for row names, starting at Item101; it is never reset.
    /// </summary>
    private int index = 101;

    /// <summary>
    /// Requirement ids and levels read from the unlock row. An id of -1 means the requirement is
    /// absent, and CheckIsOk treats it as met; a level is only updated when its id is not -1.
    /// </summary>
    private int needBuildID_1;

    private int needBuildinglv_1;

    private int needUnlockId_2;

    private int needUnlockLv_2;

    private int needPatchId;

    private int needPatchNum;

    private int curWeaponId;

    /// <summary>
    /// Owned fragment count read in InitOneSkill for the counter label.
    /// </summary>
    private int curWeaponPathNum;

    private string _IconName;

    /// <summary>
    /// Seconds left before a held icon shows its description.
    /// </summary>
    private float CountDown;

    private bool StartCountDown;

    /// <summary>
    /// Counter for attribute row names, starting at Item200.
    /// </summary>
    private int productIndex = 200;

    /// <summary>
    /// True from InitOneSkill until TweenPositionOver; while it is set, an activatable weapon's
    /// glow is restarted but kept hidden.
    /// </summary>
    private bool _Initing;

    /// <summary>
    /// Result of the last CheckIsOk run in SetUnlockItem; it gates the glow in playPar and
    /// TweenPositionOver.
    /// </summary>
    private bool _IsCanActive;

    private GameObject SliderValuePrefab;

    private ExlRow _unlockLine;

    private ExlRow _weaponLine;

    private ExlRow _shipLine;

    /// <summary>
    /// True when the weapon is already unlocked; event refreshes leave such a panel alone.
    /// </summary>
    private bool _IsActivite;

    private List<SliderAndValue> SliderAndValueList;

    private void OnEnable()
    {
        // All four subscriptions are removed in OnDisable, so a hidden panel does not react to
        // events.
        Singleton<Game>.Instance.MainCityDataEvt += new Game.OnS2CMainCityDel(this.DeribsUpdate);
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent += new Game.OnS2CWeaponDebris(this.DeribsUpdate);
        Singleton<Game>.Instance.UnlockOK += new Game.OnS2CUnlockOk(this.UnlockOk);
        Singleton<Game>.Instance.Guide += new Game.OnC2CGuide(this.playPar);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= new Game.OnS2CMainCityDel(this.DeribsUpdate);
        Singleton<Game>.Instance.OnS2CWeaponDebrisEvent -= new Game.OnS2CWeaponDebris(this.DeribsUpdate);
        Singleton<Game>.Instance.UnlockOK -= new Game.OnS2CUnlockOk(this.UnlockOk);
        Singleton<Game>.Instance.Guide -= new Game.OnC2CGuide(this.playPar);
    }

    private void Awake()
    {
        this.needItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipWeaponReqItem", false, true, true);
    }

    private void Update()
    {
        // Press-and-hold: OnClickIconDown starts a 0.5 s countdown on NGUI's RealTime.deltaTime,
        // and if HideDes has not cancelled it by then, the description label appears. Releasing
        // after 0.3 s never shows the label.
        if (this.StartCountDown)
        {
            if (this.CountDown > 0f)
            {
                this.CountDown -= RealTime.deltaTime;
            }
            else
            {
                this.ShowDes();
                this.CountDown = 0.5f;
                this.StartCountDown = false;
            }
        }
    }

    /// <summary>
    /// Created on first access under WeaponParticleParent, with the parent's layer, a
    /// ParticleScaler set to WeaponParticleScale and a screen-effect sort layer; later accesses
    /// return the cached system.
    /// </summary>
    private ParticleSystem ParticleSys
    {
        get
        {
            if (this._ParticleSys == null)
            {
                GameObject original = GameAssetCache.LoadPrefab("WSParticleEffect/t_huangseguangyun", false, true, true) as GameObject;
                GameObject gameObject = NGUITools.AddChild(this.WeaponParticleParent, original);
                base.SetGameObjectLayerInChild(gameObject.transform, this.WeaponParticleParent.layer);
                this._ParticleSys = base.GetComponentInChild<ParticleSystem>(gameObject);
                ParticleScaler particleScaler = gameObject.AddComponent<ParticleScaler>();
                particleScaler.ParticleScale = this.WeaponParticleScale;
                ResourceSortLayer resourceSortLayer = gameObject.AddComponent<ResourceSortLayer>();
                resourceSortLayer.InitLayer(LayerTarget.ScreenEffect);
            }
            return this._ParticleSys;
        }
    }

    private void UnlockOk(int unlockId)
    {
        // Activating this weapon closes the window. Any other unlock may satisfy a locked weapon's
        // prerequisite, so the requirements are rebuilt and the locked panel is shown again.
        if (unlockId == this.curWeaponId)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        else if (!this._IsActivite)
        {
            this.DeribsUpdate();
            this.SetUnlock(false);
        }
    }

    private void DeribsUpdate()
    {
        // Rebuilds from the row stored by InitOneSkill. This handler can fire before InitOneSkill
        // runs; in that case the row is null, SetUnlockItem only hides the old rows, and the
        // button state is left as it was. An already unlocked weapon is left as it is.
        if (this._IsActivite)
        {
            return;
        }
        this.SetUnlockItem(this._unlockLine);
        this.SetGetAttribute(this._weaponLine, this._shipLine);
        this.NeedItemParent.GetComponent<UITable>().Reposition();
    }

    public void InitOneSkill(bool isactivite, ExlRow unlockline, ExlRow weaponline, ExlRow shipline, int curNum)
    {
        this._unlockLine = unlockline;
        this._weaponLine = weaponline;
        this._shipLine = shipline;
        this._IsActivite = isactivite;
        this._Initing = true;
        this.curWeaponId = (int)unlockline.GetRowField(ExlField_Unlock.UnlockID);
        this.NameTitleLabel.text = ExlDataMgr.GetTranslation(unlockline.GetRowField(ExlField_Unlock.UnlockName).ToString());
        this._IconName = unlockline.GetRowField(ExlField_Unlock.Res).ToString();
        if (isactivite)
        {
            this.WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(this._IconName, true, true, true);
        }
        // -1 means no fragment requirement; needPatchNum then keeps its previous value, and the
        // counter compares against that value.
        this.needPatchId = int.Parse(unlockline.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
        if (this.needPatchId != -1)
        {
            this.needPatchNum = int.Parse(unlockline.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
        }
        this.curWeaponPathNum = Game.BarrackMgr.ItemOwnCount(this.needPatchId);
        if (this.WeaponPatchNumLab != null)
        {
            // The counter is capped at the need: owning 12 of 10 shows 10/10 in green, and owning
            // 4 shows 4/10 in white.
            if (this.curWeaponPathNum >= this.needPatchNum)
            {
                this.WeaponPatchNumLab.text = this.needPatchNum + "/" + this.needPatchNum;
                this.WeaponPatchNumLab.color = Color.green;
            }
            else
            {
                this.WeaponPatchNumLab.text = this.curWeaponPathNum + "/" + this.needPatchNum;
                this.WeaponPatchNumLab.color = Color.white;
            }
        }
        int qualId = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.WeaponQua).ToString());
        this.WeaponPinzhiBg.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr(qualId);
        this.ProduceDetailLab.text = ExlDataMgr.GetTranslation(weaponline.GetRowField(ExlField_ShipWeapon.WayToGet).ToString());
        this.WeaponDesLabel.text = ExlDataMgr.GetTranslation(unlockline.GetRowField(ExlField_Unlock.UnlockTip).ToString());
        // Locked weapons rebuild requirements before attributes. SetUnlockItem hides every child
        // of NeedItemParent, slider rows included, and SetGetAttribute then reactivates the rows
        // it needs; swapping the two calls would hide the sliders just filled.
        if (!isactivite)
        {
            this.SetUnlockItem(unlockline);
        }
        this.SetGetAttribute(weaponline, shipline);
        // Only locked weapons switch panels here; an unlocked weapon keeps whatever panel state it
        // already had.
        if (!isactivite)
        {
            this.SetUnlock(isactivite);
        }
        // Lays out the table after all rows are active, so it positions the final set.
        this.NeedItemParent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Hides every child under NeedItemParent, then takes one pooled row for each requirement whose
    /// id is not -1: building level, prerequisite unlock and fragment count. With a null row only
    /// the hiding and the title display happen.
    /// </summary>
    public void SetUnlockItem(ExlRow line)
    {
        for (int i = 0; i < this.NeedItemParent.transform.childCount; i++)
        {
            this.NeedItemParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.NeedTitle.SetActive(true);
        this.GetTitle.SetActive(true);
        this.NeedFlag.SetActive(true);
        if (line != null)
        {
            this.needBuildID_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1ID).ToString());
            if (this.needBuildID_1 != -1)
            {
                this.needBuildinglv_1 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary1_Lv).ToString());
                CityBUildingRequireItemMgr freeItem = this.GetFreeItem();
                freeItem.InitBuildingRequire(this.needBuildID_1, this.needBuildinglv_1);
                this.SetName(freeItem.gameObject);
            }
            this.needUnlockId_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2ID).ToString());
            if (this.needUnlockId_2 != -1)
            {
                this.needUnlockLv_2 = int.Parse(line.GetRowField(ExlField_Unlock.Necessary2_Lv).ToString());
                CityBUildingRequireItemMgr freeItem2 = this.GetFreeItem();
                freeItem2.InitNeedSkill(this.needUnlockId_2, this.needUnlockLv_2, 1);
                this.SetName(freeItem2.gameObject);
            }
            this.needPatchId = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
            ResourceType itemType = ResourceType.RallyBook;
            if (this.needPatchId != -1)
            {
                this.needPatchNum = int.Parse(line.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString());
                CityBUildingRequireItemMgr freeItem3 = this.GetFreeItem();
                freeItem3.InitItemRequire(this.needPatchId, this.needPatchNum, itemType, 8, false);
                this.SetName(freeItem3.gameObject);
            }
            // All requirements met: the button is enabled and the background turns white. During
            // the opening phase the glow is reset and left hidden, to be shown later by playPar or
            // TweenPositionOver.
            if (this.CheckIsOk())
            {
                this.ActiveBtn.isEnabled = true;
                this.ActiveBtnLabel.color = new Color(1f, 1f, 1f);
                this.WeaponPinzhiBg.color = Color.white;
                this.WeaponIcon.material.color = Color.white;
                this.WeaponIconTex.color = Color.black;
                this.WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(this._IconName, true, true, true);
                this.WeaponIconTex.gameObject.SetActive(true);
                this._IsCanActive = true;
                if (this._Initing && this.ParticleSys != null)
                {
                    this.ParticleSys.Clear(true);
                    this.ParticleSys.Stop(true);
                    this.ParticleSys.Play(true);
                    this.ParticleSys.gameObject.SetActive(false);
                }
            }
            else
            {
                // A requirement is missing: the button is disabled with a grey label, the
                // background and icon texture are black, the mesh icon is hidden and the glow is
                // stopped.
                this._IsCanActive = false;
                this.ActiveBtn.isEnabled = false;
                this.ActiveBtnLabel.color = new Color(0.69803923f, 0.69803923f, 0.69803923f);
                this.WeaponPinzhiBg.color = Color.black;
                this.WeaponIconTex.color = Color.black;
                this.WeaponIconTex.mainTexture = GameAssetCache.LoadTexture(this._IconName, true, true, true);
                this.WeaponIconTex.gameObject.SetActive(true);
                this.WeaponIcon.gameObject.SetActive(false);
                if (this.ParticleSys != null)
                {
                    this.ParticleSys.Clear(true);
                    this.ParticleSys.Stop(true);
                    this.ParticleSys.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Guide event handler; it shows the glow only for a weapon whose requirements passed.
    /// </summary>
    public void playPar()
    {
        if (this._IsCanActive)
        {
            this.ParticleSys.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clears _Initing. For an activatable weapon it gives the mesh icon a material built from the
    /// icon name with the named shader, shows it, restarts the glow visibly, and tells WorldUIMain
    /// the move is over.
    /// </summary>
    private void TweenPositionOver()
    {
        this._Initing = false;
        if (!this._IsCanActive)
        {
            return;
        }
        this.WeaponIcon.material = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial(this._IconName, true, "Unlit/Transparent Colored Hui");
        this.WeaponIcon.gameObject.SetActive(true);
        if (this.ParticleSys != null)
        {
            this.ParticleSys.Clear(true);
            this.ParticleSys.Stop(true);
            this.ParticleSys.Play(true);
            this.ParticleSys.gameObject.SetActive(true);
        }
        WorldUIMain.Instance.TweenPositionOver();
    }

    /// <summary>
    /// Returns the first inactive pooled row after reactivating it; otherwise it instantiates a new
    /// row under NeedItemParent and adds it to the pool. Reuse works because SetUnlockItem hides
    /// rows before each rebuild.
    /// </summary>
    private CityBUildingRequireItemMgr GetFreeItem()
    {
        foreach (CityBUildingRequireItemMgr current in this.totalItem)
        {
            if (current != null && !current.gameObject.activeSelf)
            {
                current.gameObject.SetActive(true);
                return current;
            }
        }
        GameObject gameObject = NGUITools.AddChild(this.NeedItemParent, this.needItem);
        if (gameObject == null)
        {
            Debug.LogError("Load itemList is null...");
        }
        CityBUildingRequireItemMgr component = gameObject.GetComponent<CityBUildingRequireItemMgr>();
        this.totalItem.Add(component);
        return component;
    }

    /// <summary>
    /// Each call renames with the next counter value, so a reused row gets a new, higher name:
    /// Item101, Item102, and so on.
    /// </summary>
    private void SetName(GameObject go)
    {
        go.name = "Item" + this.index;
        this.index++;
    }

    /// <summary>
    /// Reads five id/value pairs from the weapon row and makes one slider row for each valid pair,
    /// appending the slot digit to its name. For example, slot 1 on the first row made gives
    /// Item2001. Nothing happens unless both rows are present.
    /// </summary>
    private void SetGetAttribute(ExlRow weaponline, ExlRow shipline)
    {
        if (weaponline != null && shipline != null)
        {
            SliderAndValue sliderAndValue = null;
            int num = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_1).ToString());
            int num2 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_1).ToString());
            int num3 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_2).ToString());
            int num4 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_2).ToString());
            int num5 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_3).ToString());
            int num6 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_3).ToString());
            int num7 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_4).ToString());
            int num8 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_4).ToString());
            int num9 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeId_5).ToString());
            int num10 = int.Parse(weaponline.GetRowField(ExlField_ShipWeapon.AttributeNum_5).ToString());
            sliderAndValue = this.SetProductItem(num, num2, shipline);
            if (sliderAndValue != null)
            {
                sliderAndValue.gameObject.name += "1";
            }
            sliderAndValue = this.SetProductItem(num3, num4, shipline);
            if (sliderAndValue != null)
            {
                sliderAndValue.gameObject.name += "2";
            }
            sliderAndValue = this.SetProductItem(num5, num6, shipline);
            if (sliderAndValue != null)
            {
                sliderAndValue.gameObject.name += "3";
            }
            sliderAndValue = this.SetProductItem(num7, num8, shipline);
            if (sliderAndValue != null)
            {
                sliderAndValue.gameObject.name += "4";
            }
            sliderAndValue = this.SetProductItem(num9, num10, shipline);
            if (sliderAndValue != null)
            {
                sliderAndValue.gameObject.name += "5";
            }
        }
    }

    /// <summary>
    /// Pairs with an id below 1, or a value of 0 or less, make no row. Ids 1 to 5 take the slider's
    /// full value from the ship row's attack, defense, health, speed or load maximum; any higher id
    /// still makes a row, with a full value of 0.
    /// </summary>
    private SliderAndValue SetProductItem(int id, float addValue, ExlRow shipline)
    {
        if (id < 1 || addValue <= 0f)
        {
            return null;
        }
        float sliderFulValue = 0f;
        if (id == 1)
        {
            sliderFulValue = float.Parse(shipline.GetRowField(ExlField_Ship.Attack_Max).ToString());
        }
        else if (id == 2)
        {
            sliderFulValue = float.Parse(shipline.GetRowField(ExlField_Ship.Defense_Max).ToString());
        }
        else if (id == 3)
        {
            sliderFulValue = float.Parse(shipline.GetRowField(ExlField_Ship.Health_Max).ToString());
        }
        else if (id == 4)
        {
            sliderFulValue = float.Parse(shipline.GetRowField(ExlField_Ship.Speed_Max).ToString());
        }
        else if (id == 5)
        {
            sliderFulValue = float.Parse(shipline.GetRowField(ExlField_Ship.Load_Max).ToString());
        }
        SliderAndValue freeSliderVal = this.GetFreeSliderVal();
        if (freeSliderVal == null)
        {
            return null;
        }
        freeSliderVal.gameObject.name = "Item" + this.productIndex;
        this.productIndex++;
        freeSliderVal.SetValue(id, shipline, addValue, sliderFulValue, true);
        return freeSliderVal;
    }

    /// <summary>
    /// A pool of slider rows under NeedItemParent, as in GetFreeItem: an inactive row is reused,
    /// otherwise one is built from the prefab, which is loaded on first need. Returns null when the
    /// prefab or its SliderAndValue is missing.
    /// </summary>
    private SliderAndValue GetFreeSliderVal()
    {
        if (this.SliderAndValueList != null)
        {
            foreach (SliderAndValue current in this.SliderAndValueList)
            {
                if (!current.gameObject.activeSelf)
                {
                    current.gameObject.SetActive(true);
                    return current;
                }
            }
        }
        if (this.SliderValuePrefab == null)
        {
            this.SliderValuePrefab = (GameAssetCache.LoadPrefab("Prefabs/Shipyard/WarShipWeaponDetailItemNew", false, true, true) as GameObject);
        }
        if (this.SliderValuePrefab == null)
        {
            return null;
        }
        GameObject gameObject = NGUITools.AddChild(this.NeedItemParent, this.SliderValuePrefab);
        this.SetName(gameObject);
        SliderAndValue component = gameObject.GetComponent<SliderAndValue>();
        if (component == null)
        {
            return null;
        }
        if (this.SliderAndValueList == null)
        {
            this.SliderAndValueList = new List<SliderAndValue>();
        }
        this.SliderAndValueList.Add(component);
        return component;
    }

    /// <summary>
    /// ActivitePanel may be unassigned, so it is null-checked; the locked panel and the fragment
    /// label are always switched.
    /// </summary>
    private void SetUnlock(bool isActivite)
    {
        if (isActivite)
        {
            this.WeaponPatchNumLab.gameObject.SetActive(false);
            if (this.ActivitePanel != null)
            {
                this.ActivitePanel.SetActive(true);
            }
            this.UnActivitePanel.SetActive(false);
        }
        else
        {
            this.WeaponPatchNumLab.gameObject.SetActive(true);
            if (this.ActivitePanel != null)
            {
                this.ActivitePanel.SetActive(false);
            }
            this.UnActivitePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Absent requirements (id -1) leave their flag true, so a row with no requirements is always
    /// ready.
    /// </summary>
    private bool CheckIsOk()
    {
        bool flag = true;
        bool flag2 = true;
        bool flag3 = true;
        if (this.needBuildID_1 != -1)
        {
            flag = CityBuildNeedChecker.CheckNeedBuilding(this.needBuildID_1, this.needBuildinglv_1);
        }
        if (this.needUnlockId_2 != -1)
        {
            flag2 = CityBuildNeedChecker.CheckNeedUnlock(this.needUnlockId_2);
        }
        if (this.needPatchId != -1)
        {
            flag3 = this.CheckWeaponPath(this.needPatchId, this.needPatchNum);
        }
        return flag && flag2 && flag3;
    }

    /// <summary>
    /// Met once the owned count reaches the need: owning 10 of 10 passes, and owning 9 does not.
    /// </summary>
    private bool CheckWeaponPath(int id, int num)
    {
        bool result = false;
        int num2 = Game.BarrackMgr.ItemOwnCount(id);
        if (num2 >= num)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Sends the unlock request for this weapon; the result comes back through the UnlockOK event,
    /// which UnlockOk handles.
    /// </summary>
    public void ClickActive()
    {
        GameSendMsg.C2SUnlockSkill(1, this.curWeaponId);
    }

    public void OnClickIconDown()
    {
        // The overload with arguments ignores them and only starts the hold countdown that Update
        // runs.
        this.ShowDes(string.Empty, string.Empty);
    }

    public void OnClickIconUp()
    {
        this.HideDes();
    }

    private void ShowDes()
    {
        this.WeaponDesLabel.gameObject.SetActive(true);
    }

    private void ShowDes(string des, string cvname)
    {
        this.CountDown = 0.5f;
        this.StartCountDown = true;
    }

    /// <summary>
    /// Cancels any pending countdown and hides the label; resetting to 0.5 makes the next press
    /// wait the full time.
    /// </summary>
    private void HideDes()
    {
        this.CountDown = 0.5f;
        this.StartCountDown = false;
        this.WeaponDesLabel.gameObject.SetActive(false);
    }
}
